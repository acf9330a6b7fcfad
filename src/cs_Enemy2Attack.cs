/*
 * Runs a two-armed enemy that walks left until a line cast meets a Team or TeamShield unit, then
 * stands and lobs bullets from two fire points. Update calls LineCast every unpaused frame. On a
 * first sighting it sets IsFire and firePros starts a repeating fire call; losing the target
 * cancels that call and the enemy walks on. fire only raises the animator's FIRE trigger; the
 * launches are in fireEFF1 and fireEFF2, which nothing in this class calls directly. LineCast also
 * records the target's name and picks fireForce from its distance.
 */
using UnityEngine;

public class cs_Enemy2Attack : MonoBehaviour {
	public Transform StartRay;
	public Transform EndRay;
	public Transform FirePoint1;
	public Transform FirePoint2;
	public Transform HPBar;
	public GameObject bullet1;
	public GameObject bullet2;
	public GameObject Eff_meteorite;
	public float HPAmount;
	public float HPBarNum;
	bool IsTarget = false;
	bool IsFire = false;
	float fireForce = 130f;
	float MoveForce = 0.01f;
	bool IsMove = false;
	float fireDelay = 3f;
	float fireTime = 3f;
	bool IsDie = false;
	float HP = 500f;
	float Damage = 30f;
	public string Target;
	
	Animator anim;

	//3arm
	public AudioClip S_fireEFF;
	public AudioClip S_canonFireEFF;
	public AudioClip S_HitEFF;
	public GameObject fireEff;
	public GameObject hitEff;
	public tk2dTextMesh Number;
	int ShowNum;


	public tk2dSprite body;
	public tk2dSprite eye;
	public tk2dSprite arms1;
	public tk2dSprite arms2;
	public tk2dSlicedSprite hpSprite;

	public bool IsPause = false;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		HPAmount = HP;
		// Moves the ray's end up to 0.3 units either way in x, so each enemy stops at a slightly
		// different range.
		EndRay.position = new Vector2(EndRay.position.x + Random.Range(-0.3f,0.3f),EndRay.position.y);
	}
	
	// Update is called once per frame
	void Update () {
		if (!IsPause) {
						if (LineCast ()) {
				if(IsFire){
					// Already firing: IDEL is raised again each frame while the repeat keeps
					// running.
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
								CancelInvoke ();
								anim.SetTrigger ("MOVE");
								IsFire = false;
						}
				}
	}

	/// <summary>
	/// body takes num and every other part takes num + 1; no particle renderer is set here.
	/// </summary>
	void setEnemyLayerNum(int num){
		body.SortingOrder = num;

		num ++;
		arms1.SortingOrder = num;
		
		arms2.SortingOrder = num;

		eye.SortingOrder = num;
		hpSprite.SortingOrder = num;
	}
	
	void changeBody1(){
		body.SetSprite ("enemy1_2");
	}
	
	void changeBody2(){
		body.SetSprite ("enemy1_1");
	}
	
	void changeArm1(){
		arms1.SetSprite ("3arm_arm1");
	}
	void changeArm2(){
		arms1.SetSprite ("3arm_arm2");
	}
	void changeArm3(){
		arms1.SetSprite ("3arm_arm3");
	}
	void changeArm2_1(){
		arms2.SetSprite ("3arm_arm1");
	}
	void changeArm2_2(){
		arms2.SetSprite ("3arm_arm2");
	}
	void changeArm2_3(){
		arms2.SetSprite ("3arm_arm3");
	}
	void move(){
		transform.Translate (new Vector2 (-0.01f, 0f));
		anim.SetTrigger ("MOVE");
		IsMove = true;
	}
	void firePros(){
		anim.SetTrigger ("IDEL");
		// The first FIRE trigger comes 3 s after the sighting, then one every 3 s until
		// CancelInvoke.
		InvokeRepeating("fire", fireTime, fireDelay);
	}
	void fire(){
		if(!IsPause)
			anim.SetTrigger ("FIRE");
	}

	void fireEFF1(){
		Random.Range (-0.3f, 0.3f); // unused draw, kept for the random sequence
		// The force varies by up to 10 either way, e.g. fireForce 120 with jitter -4 launches at
		// 116.
		float forceJitter = Random.Range (-10f, 10f);
		float T_Force = fireForce + forceJitter;
		Vector2 FirePos = FirePoint1.transform.position;
		bullet1.SetActive (true);
		// Direction (-1, 1) throws up and to the left at 45 degrees; gravityScale 1 then bends it
		// into an arc.
		bullet1.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-1, 1f) * T_Force);
		bullet1.GetComponent<Rigidbody2D> ().gravityScale = 1f;
		bullet1.SendMessage ("setDamage", Damage);
		Instantiate (fireEff, FirePos, Quaternion.identity);
		GetComponent<AudioSource> ().clip = S_fireEFF;
		GetComponent<AudioSource> ().Play ();
	}
	void fireEFF2(){
		Random.Range (-0.3f, 0.3f); // unused draw, kept for the random sequence
		float forceJitter = Random.Range (-10f, 10f);
		float T_Force = fireForce + forceJitter;
		Vector2 FirePos = FirePoint2.transform.position;		
		bullet2.SetActive (true);
		bullet2.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-1, 1f) * T_Force);
		bullet2.GetComponent<Rigidbody2D> ().gravityScale = 1f;
		bullet2.SendMessage ("setDamage", Damage);
		Instantiate (fireEff, FirePos, Quaternion.identity);
		GetComponent<AudioSource> ().clip = S_fireEFF;
		GetComponent<AudioSource> ().Play ();
	}

	bool LineCast(){
		RaycastHit2D hit = Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("Team"));
		RaycastHit2D hit2 = Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("TeamShield"));
		if (hit || hit2) {
			IsTarget = true;
			float distance = 0;
			// A Team hit takes priority over a TeamShield hit when both lines connect.
			if(hit){
				Target = hit.transform.name;
				distance = Vector2.Distance(transform.position,hit.transform.position);
			}
			else{
				Target = hit2.transform.name;
				distance = Vector2.Distance(transform.position,hit2.transform.position);
			}
							// Distance bands: over 3 gives 150, between 2 and 3 gives 120, under 2
							// gives 80. At exactly 2 or 3 no branch runs and the last fireForce
							// stays, e.g. 2.5 gives 120.
							if(distance > 3){
				fireForce = 150;
			}
			else if (distance < 3 && distance > 2) {
				fireForce = 120;
			}
			else if(distance < 2){
				fireForce = 80;
			}
			return true;
				} else {
						IsTarget = false;
						return false;
				}
	}

	void hited(float[] DamArr){
		if (IsDie) return;
		HP -= DamArr[0];
		ShowNum = (int)DamArr [0];
		if (HP <= 0) {
						IsDie = true;
						showDamageNumber ();
			Vector2 v2 = transform.position;
			v2.y += 0.5f;
						GameObject meteorite = Instantiate (Eff_meteorite, v2, Quaternion.identity) as GameObject;
			meteorite.SendMessage ("setMaxNum", 5);
			// GM is looked up at death time; when none is found the kill goes unreported.
			GameObject GM = GameObject.Find ("GM");
			if (GM != null) GM.SendMessage ("checkEnemyKill", 1);
						Destroy (gameObject, 0.1f);
				} 
		else {
						Vector2 v2 = transform.position;
						v2.y = v2.y + 0.5f;
						Instantiate (hitEff, v2, Quaternion.identity);
						GetComponent<AudioSource> ().clip = S_HitEFF;
						GetComponent<AudioSource> ().Play ();
						// The push is 0.2 units away from DamArr[2] when DamArr[1] is at least a
						// random draw from 0 to 1.
						if (DamArr [1] >= Random.Range (0f, 1f)) {
								if (DamArr [2] <= transform.position.x) {
										transform.Translate (new Vector2 (0.2f, 0f));
								} else {
										transform.Translate (new Vector2 (-0.2f, 0f));
								}
						}
						showDamageNumber ();

						float hp = HP / HPAmount;
						Vector3 ScaleX = new Vector3 (hp, HPBar.transform.localScale.y, HPBar.transform.localScale.z);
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
