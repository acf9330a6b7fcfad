/*
 * Like the inner bullet but reacting only to layer 10: it switches on Range without passing it a
 * damage value and lingers 0.5 seconds, with IsBreak limiting the effect and sound to one play.
 */
using UnityEngine;

public class cs_EnemyBigBullet_innerBulletBody : MonoBehaviour {
	public GameObject Range;
	public Transform DesEFF;
	public AudioClip S_DesEFF;
	bool IsBreak = false;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 10) {
			Range.SetActive(true);
			Destroy(this.gameObject,0.5f);
			if(!IsBreak) {
				Instantiate(DesEFF,transform.position,Quaternion.identity);
				GetComponent<AudioSource>().clip = S_DesEFF;
				GetComponent<AudioSource>().Play();
				IsBreak = true;
			}
		}
	}
	void hited(float dam){
		Destroy(this.gameObject);
	}
}
