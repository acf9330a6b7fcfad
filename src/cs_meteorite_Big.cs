/*
 * A large meteorite whose HP drops by slot 0 of each hited array. At zero or below it spawns
 * desEff, sends it setMaxNum 5 and destroys itself. Otherwise it plays a hit effect and sound.
 * Colliding with layer 20 destroys it at once.
 */
using UnityEngine;

public class cs_meteorite_Big : MonoBehaviour {

	public tk2dSprite _sprite;
	public float HP;
    public GameObject desEff;
	public Transform hitEff;
	public AudioClip S_HitEFF;
	public bool IsDie=false;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.layer == 20) {//player
			Destroy(gameObject);
		}
	}

	void hited(float[] DamArr){
		HP-=DamArr [0];
		// IsDie keeps further hits before removal from spawning desEff again.
		if (HP<=0&&!IsDie) {
			IsDie=true;
			var DesMeteo=Instantiate (desEff, transform.position, Quaternion.identity)as GameObject;
				DesMeteo.SendMessage("setMaxNum",5);
			Destroy(gameObject);
		} else {
			Vector2 POS = transform.position;
			Instantiate(hitEff,POS,Quaternion.identity);
			
			this.gameObject.GetComponent<AudioSource>().clip =S_HitEFF;
			GetComponent<AudioSource> ().Play ();
		}
	}



}
