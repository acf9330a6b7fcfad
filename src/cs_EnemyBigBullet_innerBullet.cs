/*
 * Fragment that, on touching layer 10 or 21, switches on its Range object, hands it the damage
 * given by setDamage and removes itself 0.1 seconds later.
 */
using UnityEngine;

public class cs_EnemyBigBullet_innerBullet : MonoBehaviour {
	public GameObject Range;
	public float Damage;
	public GameObject DesEFF;
	public AudioClip S_DesEFF;
	bool IsBreak = false;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void setDamage(float _damage){
		Damage = _damage;
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 10 || other.gameObject.layer == 21) {
			Range.SetActive(true);
			Range.SendMessage("setDamage",Damage);
			Destroy(this.gameObject,0.1f);
			// The object lingers 0.1 seconds after a hit, so IsBreak holds the effect and sound to
			// one play.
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
