using UnityEngine;

public class cs_EFF_canonSet : MonoBehaviour {
	
	public AudioClip S_EFF;
	/// <summary>
	/// Plays S_EFF once on spawn and removes itself after 1 second.
	/// </summary>
	void Start () {
		Destroy (this.gameObject, 1);
		this.GetComponent<AudioSource>().clip = S_EFF;
		this.GetComponent<AudioSource>().Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
