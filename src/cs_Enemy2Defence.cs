/*
 * Runs a high-HP enemy that walks left until a line cast meets a Team or TeamShield unit, then
 * stands and raises its animator's FIRE trigger on a repeating timer. Update arms the repeat once
 * per sighting through IsFire and cancels it when the line is clear. The launch happens in
 * fireEFF2, which nothing in this class calls directly. Damage comes through hited, which knocks
 * the enemy back, updates the HP bar and destroys the enemy when HP reaches zero.
 */
using UnityEngine;

public class cs_Enemy2Defence : MonoBehaviour {
	public Transform StartRay;
	public Transform EndRay;
	public Transform FirePoint;
	public Transform HPBar;
	public GameObject bullet;
	public GameObject Eff_meteorite;
	float HPAmount;
	float HPBarNum;
	bool IsTarget = false;
	bool IsFire = false;
	float fireForce = 130f;
	float MoveForce = 0.01f;
	bool IsMove = false;
	float fireDelay = 2f;
	/// <summary>
	/// The first FIRE trigger comes 1 s after a sighting, then one every fireDelay of 2 s.
	/// </summary>
	float fireTime = 1f;
	bool IsDie = false;
	/// <summary>
	/// Copied into HPAmount in Start, so the bar fraction is measured against 800.
	/// </summary>
	float HP = 800f;
	float Damage = 30f;
	
	Animator anim;

	public AudioClip S_fireEFF;
	public AudioClip S_HitEFF;
	public GameObject fireEff;
	public GameObject hitEff;
	public tk2dTextMesh Number;
	int ShowNum;

	public tk2dSprite body;
	public tk2dSprite arms;
	public tk2dSprite defenceSprite;
	public tk2dSlicedSprite hpSprite;

	public bool IsPause = false;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		HPAmount = HP;
		EndRay.position = new Vector2(EndRay.position.x + Random.Range(-0.3f,0.3f),EndRay.position.y);
	}
	
	// Update is called once per frame
	void Update () {
		if (!IsPause) {
			if (LineCast ()) {
				if(IsFire){
					anim.SetTrigger("IDEL");
				}
				else{
					IsFire = true;
					anim.SetTrigger ("IDEL");
					firePros ();
				}
			} 
			else {
				move ();
				// Cancels the repeating fire call so triggers stop while walking; resetting IsFire
				// lets the next sighting arm it again.
				CancelInvoke ();
				anim.SetTrigger ("MOVE");
				IsFire = false;
			}
		}
	}

	/// <summary>
	/// body sits at num; arms, the defence sprite and the HP sprite all sit at num + 1.
	/// </summary>
	void setEnemyLayerNum(int num){
		body.SortingOrder = num;

		num ++;
		arms.SortingOrder = num;

		defenceSprite.SortingOrder = num;
		hpSprite.SortingOrder = num;
	}

	void changeBody1(){
		body.SetSprite ("enemy1_2");
	}
	
	void changeBody2(){
		body.SetSprite ("enemy1_1");
	}

	void changeArm1(){
		arms.SetSprite ("3arm_arm1");
	}
	void changeArm2(){
		arms.SetSprite ("3arm_arm2");
	}
	void changeArm3(){
		arms.SetSprite ("3arm_arm3");
	}
	void move(){
		transform.Translate (new Vector2 (-0.01f, 0f));
		anim.SetTrigger ("MOVE");
		IsMove = true;
	}
	void firePros(){
		anim.SetTrigger ("IDEL");
		InvokeRepeating("fire", fireTime, fireDelay);
	}
	void fire(){
		if(!IsPause)
			anim.SetTrigger ("FIRE");
	}

	void fireEFF2(){
		Random.Range (-0.3f, 0.3f); // unused draw, kept for the random sequence
		float forceJitter = Random.Range (-10f, 10f);
		float T_Force = fireForce + forceJitter;
		Vector2 FirePos = FirePoint.transform.position;
		bullet.SetActive (true);
		// Launched up and to the left along (-1, 1) with fireForce 130 plus or minus up to 10, so
		// 120 to 140.
		bullet.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-1, 1f) * T_Force);
		bullet.SendMessage ("setDamage", Damage);
		Instantiate (fireEff, FirePos, Quaternion.identity);
		GetComponent<AudioSource> ().clip = S_fireEFF;
		GetComponent<AudioSource> ().Play ();
	}

	bool LineCast(){
		RaycastHit2D hit = Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("Team"));
		RaycastHit2D hit2 = Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("TeamShield"));
		if (hit || hit2) {
			return true;
		} else {
			return false;
		}
	}

	void hited(float[] DamArr){
		if (IsDie) return;
		HP -= DamArr[0];
		ShowNum = (int)DamArr [0];
		// For example, 800 HP minus 30 damage leaves 770 and a bar width of about 0.96; the death
		// branch runs only at 0 or below.
		if (HP <= 0) {
			IsDie = true;
			showDamageNumber ();
			Vector2 v2 = transform.position;
			v2.y += 0.5f;
			GameObject meteorite = Instantiate (Eff_meteorite, v2, Quaternion.identity) as GameObject;
			meteorite.SendMessage ("setMaxNum", 5);
			Destroy (gameObject, 0.1f);
		} 
		else {
			Vector2 v2 = transform.position;
			v2.y = v2.y + 0.5f;
			Instantiate (hitEff, v2, Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			// The push is 0.2 units away from the x in DamArr[2], taken when DamArr[1] is at least
			// a random draw from 0 to 1.
			if (DamArr [1] >= Random.Range (0f, 1f)) {
				if (DamArr [2] <= transform.position.x) {
					transform.Translate (new Vector2 (0.2f, 0f));
				} else {
					transform.Translate (new Vector2 (-0.2f, 0f));
				}
			}
			showDamageNumber ();
			
			float hp = HP / HPAmount;
			Vector3 ScaleX = new Vector3 (hp,HPBar.transform.localScale.y,HPBar.transform.localScale.z);
			HPBar.transform.localScale = ScaleX;
		}
	}

	void showDamageNumber(){
		Vector2 num = transform.position;
		num.y = transform.position.y + 1.0f;
		tk2dTextMesh e = Instantiate (Number, num, Quaternion.identity) as tk2dTextMesh;
		e.text = ShowNum.ToString ();
		e.Commit ();
	}

	void setIsPauseTrue(){
		IsPause = true;
	}
	
	void setIsPauseFalse(){
		IsPause = false;
	}
}
