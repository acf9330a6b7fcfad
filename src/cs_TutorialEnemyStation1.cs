/*
 * Plays looping background music from the start. When a Player-tagged object collides with it, the
 * same AudioSource switches to the non-looping end clip and the tutorial-finished panel is shown.
 */
using UnityEngine;

public class cs_TutorialEnemyStation1 : MonoBehaviour {
	public GameObject GM;
	public GameObject finishTutorialInfo;
	public AudioClip S_BackMusic;
	public AudioClip S_End;

	void Start () {
		finishTutorialInfo.SetActive (false);
		GM = GameObject.Find ("GM");
		backMusic ();
	}

	void Update () {
	
	}

	void backMusic()
	{
		GetComponent<AudioSource> ().clip = S_BackMusic;
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().loop = true;
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "Player") {

			GetComponent<AudioSource> ().clip = S_End;
			GetComponent<AudioSource> ().Play ();
			GetComponent<AudioSource> ().loop = false;
			finishTutorialInfo.SetActive (true);
			
		}
	}
}
