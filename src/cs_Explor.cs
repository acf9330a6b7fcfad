using UnityEngine;

public class cs_Explor : MonoBehaviour {
	public AudioClip S_des;
	// Use this for initialization
	void Start () {
		// Plays S_des once on spawn and removes itself after 2 seconds.
		this.GetComponent<AudioSource>().clip = S_des;
		this.GetComponent<AudioSource> ().Play ();
		Destroy (this.gameObject, 2);
		

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
