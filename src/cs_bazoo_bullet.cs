/*
 * A projectile that, on touching a layer 20 or 10 trigger, turns on its Range object and destroys
 * itself 0.5 s later. A hited message destroys it at once.
 */
using UnityEngine;

public class cs_bazoo_bullet : MonoBehaviour {

	public GameObject Range;
	public Transform DesEFF;
	public AudioClip S_DesEFF;
	private bool IsBreak;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 20 || other.gameObject.layer == 10) {
			Range.SetActive (true);
			Destroy (gameObject,0.5f);
			// IsBreak keeps repeated touches inside that half second from spawning the effect and
			// sound again.
			if (!IsBreak) {
				Instantiate (DesEFF, transform.position, Quaternion.identity);
				gameObject.GetComponent<AudioSource>().clip =S_DesEFF;
				GetComponent<AudioSource> ().Play ();
				IsBreak=true;
			}

		}

	}

	void hited(float dam){
		Destroy (gameObject);
	}

}
