using UnityEngine;

public class cs_HPRecoverly_Sound : MonoBehaviour {
	public AudioClip S_Eff;
	// Use this for initialization
	void Start () {
		// Plays S_Eff on spawn. This script never removes its object.
		this.GetComponent<AudioSource>().clip = S_Eff;
		this.GetComponent<AudioSource>().Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
