/*
 * Bottle projectile: touching layer 10 switches on its Range object and schedules removal in 0.5
 * seconds, while IsBreak lets the break effect and sound play only on the first contact. hited
 * destroys it at once.
 */
using UnityEngine;

public class cs_BottleBullet : MonoBehaviour {
	public GameObject Range;
	public Transform DesEFF;
	public AudioClip S_DesEFF;
	bool IsBreak;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 10) {
			Range.SetActive(true);
			Destroy(gameObject,0.5f);
			if(IsBreak==false){
				Instantiate(DesEFF,transform.position,Quaternion.identity);
				this.GetComponent<AudioSource>().clip = S_DesEFF;
				this.GetComponent<AudioSource> ().Play ();
				IsBreak=true;
			}
		}
	}
	void hited(float dam){
		Destroy (gameObject);	
	}
}
