/*
 * Bomb that, on touching layer 10, switches on its Range object, hands it the stored damage and
 * removes itself half a second later. IsBreak limits the break effect and sound to one play even
 * if more contacts arrive in that window.
 */
using UnityEngine;

public class cs_BloomBoom : MonoBehaviour {
	public GameObject Range;
	public GameObject DesEFF;
	public AudioClip S_DesEFF;
	bool IsBreak;
	float damage;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 10) {
			Range.SetActive(true);
			Range.SendMessage("setDamage",damage);
			Destroy(gameObject,0.5f);
			
			if(IsBreak==false){
				Instantiate(DesEFF,transform.position,Quaternion.identity);
				this.GetComponent<AudioSource>().clip = S_DesEFF;
				this.GetComponent<AudioSource> ().Play ();
				IsBreak=true;
			}
		}
	}
	void setDamage(float _damage){
		damage = _damage;
	}
	void hited(float dam){
		Destroy (gameObject);	
	}
}
