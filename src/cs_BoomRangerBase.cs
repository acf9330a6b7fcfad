using UnityEngine;

public class cs_BoomRangerBase : MonoBehaviour {

	public AudioClip S_boom;

	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().clip =S_boom;
		GetComponent<AudioSource>().Play();
		// Plays the blast sound, then removes itself one second later.
		Destroy(gameObject,1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
