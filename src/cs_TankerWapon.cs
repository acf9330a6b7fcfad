/*
 * Gives an object hit points (500 by default) and a contact weapon. When a layer-20 collider
 * enters or stays in its trigger, it writes its own x into a shared damage array and sends that
 * array as hited. An object tagged enemyTanker2 also gets backForce. Incoming hited arrays
 * subtract slot 0 from HP, which spawns a hit effect or, at zero or below, a destroy effect before
 * removal.
 */
using UnityEngine;

public class cs_TankerWapon : MonoBehaviour {

	public float HP;
	private float Damage;
	public float HPAmount = 500;
	public float DamForceRandom = 0.5f;
	private bool IsDie;
	/// <summary>
	/// Slots hold 0 damage, 1 DamForceRandom, 2 this object's x, and 3 stays 0. The same array
	/// object is sent to every target.
	/// </summary>
	private float[] DamArr =new float[4];
	 
	public AudioClip S_fireEFF;
	public AudioClip S_DesEFF;
	public AudioClip S_HitEFF;
	public Transform fireEff;
	public Transform hitEff;
	public Transform desEff;
 

	void Start () {
		HP = HPAmount;
		// Damage is 0 until setDamage runs, and setDamage also refreshes slot 0.
		DamArr [0] = Damage;
		DamArr [1] = DamForceRandom;
		DamArr [3] = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void setDamage(float num){
		Damage = num;
		DamArr [0] = Damage;
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer==20) {
			var x = transform.position.x;
			DamArr[2] = x;
			other.gameObject.SendMessage("hited",DamArr);
			Debug.Log (other.gameObject.tag);
		}
		if (other.gameObject.tag == "enemyTanker2") {//only stun for moving 
			other.gameObject.SendMessage("backForce");
		}
	}

	void OnTriggerStay2D(Collider2D other){
		// Keeps sending hited on each physics step while the overlap lasts, so contact damage adds
		// up over time.
		if (other.gameObject.layer==20) {
			var x = transform.position.x;
			DamArr[2] = x;
			other.gameObject.SendMessage("hited",DamArr);
		}

	}

	void hited(float[] DamArr){
		// IsDie drops hits that arrive during the 0.1 s before Destroy takes effect, so the
		// destroy effect spawns only once.
		if (IsDie) return;
		HP -= DamArr [0];
		if (HP <= 0) {
			IsDie = true;
			Vector2 POS = transform.position;
			Instantiate (desEff, POS, Quaternion.identity);
			gameObject.GetComponent<AudioSource>().clip =S_DesEFF;
			GetComponent<AudioSource> ().Play ();
			Destroy (gameObject,0.1f);
		} else {
			Vector2 POS = transform.position;
			POS.x += 0.5f;
			Instantiate (hitEff, POS, Quaternion.identity);
			gameObject.GetComponent<AudioSource>().clip =S_HitEFF;
			GetComponent<AudioSource> ().Play ();

		}
	}

		void backForce(float num){//cs_enemyTankerMove 참조 
			transform.Translate(new Vector2(0,0));
		}

}
