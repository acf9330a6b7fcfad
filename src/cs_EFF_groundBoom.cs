using UnityEngine;

public class cs_EFF_groundBoom : MonoBehaviour {
	public AudioClip S_des;
	// Use this for initialization
	void Start () {
		// Plays S_des once on spawn and removes itself after 1 second.
		this.GetComponent<AudioSource>().clip = S_des;
		this.GetComponent<AudioSource> ().Play ();
		Destroy (this.gameObject, 1);



	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
