/*
 * A destructible machine that, once started, asks GM for a coin every coinSpeed seconds and shows
 * damage as floating numbers and a shrinking HP bar. startCoinEFF waits 1.5 s and then runs
 * makeEff, which spawns the start effect, makes the rigidbody kinematic and starts the coin timer.
 * Death by damage, or by colliding with an object tagged UFO, tells GM through
 * setCoinMachineDestroy before the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class cs_coinMachine : MonoBehaviour {

	private float HP =1000;
	public Transform HPBar;
	private float[] DamArr = new float[4];
	public float HPAmount;
	public float HPBarNum;

	public GameObject startEff;
	public GameObject hitEff;
	public GameObject desEff;
	public AudioClip S_HitEFF;
	public GameObject GM;
	public tk2dTextMesh Number;
	private int ShowNum;

	private Vector2 POS;
	private bool IsDie;
	// Level 1's 0.9 s coin interval, until GM sends the machine's level.
	private float coinSpeed = 0.9f;

	void Start () {
		GM = GameObject.Find ("GM");
		HPAmount = HP;
		POS = transform.position;
		// Slot 0 holds the 1000 damage this machine sends to a colliding UFO.
		DamArr [0] = 1000;
	}

	/// <summary>
	/// Levels 0 to 4 map to intervals of 1.0 s down to 0.6 s in 0.1 s steps. Any other value keeps
	/// the current interval.
	/// </summary>
	void setCoinSpeedLevel(int num){
		if (num == 0) {
			coinSpeed=1;
		} else if (num == 1) {
			coinSpeed=0.9f;
		} else if (num == 2) {
			coinSpeed=0.8f;
		} else if (num == 3) {
			coinSpeed=0.7f;
		} else if (num == 4) {
			coinSpeed=0.6f;
		} else {
			Debug.Log("out of Range coinMachine-coinSpeedLevel");
		}
	}

	void startCoinEFF(){
		StartCoroutine ("startEFF");
	}

	IEnumerator startEFF(){
		yield return new WaitForSeconds (1.5f);
		makeEff ();
	}

	void makeEff(){
		Vector3 POS = transform.position;
		POS.y += -0.7f ;
		Instantiate (startEff, POS, Quaternion.identity);
		transform.GetComponent<Rigidbody2D> ().isKinematic = true;

		// InvokeRepeating reads coinSpeed once, here, so a level set after this call does not
		// change the running timer. The zero delay makes the first coin arrive immediately.
		InvokeRepeating ("getCoin", 0, coinSpeed);
	}
	
	void getCoin(){
		GM.SendMessage ("coinMachineGetCoin");
		Debug.Log ("coinMachine getCoin");
	}

	// Update is called once per frame
	void Update () {
	
	}

	void hited(float[] DamArr){
		if (IsDie) return;
		HP -= DamArr [0];
		ShowNum = (int)DamArr[0];
		if (HP <= 0) {
			IsDie = true;
			// Stops the getCoin timer so no coins arrive during the 0.3 s before removal.
			CancelInvoke();
			Vector3 POS =transform.position;
			POS.y += -0.8f;
			GameObject.Find("GM").SendMessage("setCoinMachineDestroy");
			Instantiate(desEff, POS, Quaternion.identity);
			Destroy (gameObject,0.3f);
		} else {
			Vector2 POS = transform.position;
			POS.y += 0.5f;
			Instantiate (hitEff, POS, Quaternion.identity);
			this.gameObject.GetComponent<AudioSource>().clip =S_HitEFF;
			GetComponent<AudioSource> ().Play ();
			
			ShowNum = (int) DamArr[0];
			Vector2 POS1 = transform.position;
			POS1.y = transform.position.y + 1;
			tk2dTextMesh NumS = Instantiate (Number, POS1, Quaternion.identity)as tk2dTextMesh;
			NumS.text =ShowNum.ToString();
			NumS.Commit ();
			
			// The bar width is the remaining fraction, so 1000 HP after a 250 hit gives 0.75. y
			// and z are copied from the machine's own scale, not from HPBar's.
			float num =HP/HPAmount;
			Vector3 setBar=transform.localScale;
			setBar.x = num;
			HPBar.transform.localScale = setBar;
		}
	}

	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "UFO") {
			// IsDie makes any hits during the 0.1 s destroy delay return early.
			IsDie = true;
			other.gameObject.SendMessage("hited",DamArr);
			GameObject.Find("GM").SendMessage("setCoinMachineDestroy");
			Destroy (gameObject,0.1f);
		}
	}
}
