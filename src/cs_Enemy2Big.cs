/*
 * Runs a large single-cannon enemy that walks left until a line cast meets a Team or TeamShield
 * unit, then raises its animator's FIRE trigger on a repeating timer. Update keeps the loop going:
 * the first sighting sets IsFire and arms the repeat, and losing the target cancels it so walking
 * resumes. The actual launch is fireEFF2, which nothing in this class calls directly. hited
 * applies damage, knockback and the HP bar width. At zero HP it spawns the meteorite effect and
 * destroys the enemy.
 */
using UnityEngine;

public class cs_Enemy2Big : MonoBehaviour {
	public Transform StartRay;
	public Transform EndRay;
	public Transform FirePoint;
	public Transform HPBar;
	public GameObject bullet;
	public GameObject Eff_meteorite;
	public float HPAmount;
	public float HPBarNum;
	bool IsTarget = false;
	public bool IsFire = false;
	float fireForce = 130f;
	float MoveForce = 0.01f;
	bool IsMove = false;
	/// <summary>
	/// Public, so the Inspector can set the timing per instance; the defaults are 2 s before the
	/// first trigger and 2 s between triggers.
	/// </summary>
	public float fireDelay = 2f;
	public float fireTime = 2f;
	bool IsDie = false;
	float HP = 300f;
	public float Damage2 = 30f;
	public string Target;
	
	Animator anim;

	//BIG
	public AudioClip S_fireEFF;
	public AudioClip S_fireEFF2;
	public AudioClip S_HitEFF;
	public GameObject fireEff;
	public GameObject fireEFf2;
	public GameObject hitEff;
	public tk2dTextMesh Number;
	int ShowNum;

	public tk2dSprite body;
	public tk2dSprite eyes;
	public tk2dSprite arms;
	public tk2dSprite canon;

	public bool IsPause = false;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		HPAmount = HP;
		// Shifts the ray's end point by up to 0.3 units in x so instances stop at slightly
		// different ranges.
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
								CancelInvoke ();
								anim.SetTrigger ("MOVE");
								IsFire = false;
						}
				}
	}

	/// <summary>
	/// body sits at num, eyes, canon and arms at num + 1, and both fire particle renderers at num +
	/// 2; num 5 gives 5, 6 and 7.
	/// </summary>
	void setEnemyLayerNum(int num){
		body.SortingOrder = num;

		num ++;
		eyes.SortingOrder = num;
		canon.SortingOrder = num;
		arms.SortingOrder = num;

		num ++;
		fireEff.GetComponent<ParticleSystemRenderer>().sortingOrder = num;
		fireEFf2.GetComponent<ParticleSystemRenderer>().sortingOrder = num;
	}
	
	/// <summary>
	/// Each body swap here also swaps the eyes to the matching pair.
	/// </summary>
	void changeBody1(){
		body.SetSprite ("enemy1_2");
		eyes.SetSprite ("enemy1_eye2");
	}
	
	void changeBody2(){
		body.SetSprite ("enemy1_1");
		eyes.SetSprite ("enemy1_eye1");
	}
	
	void changeEyes1(){
		eyes.SetSprite ("enemy1_eye2");
	}
	
	void changeEyes2(){
		eyes.SetSprite ("enemy1_eye1");
	}
	void changeCanon1(){
		canon.SetSprite ("enemy1_canon2");
	}
	void changeCanon2(){
		canon.SetSprite ("enemy1_canon1");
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

	void fireEFF(){

	}

	void fireEFF2(){
		Random.Range (-0.3f, 0.3f); // unused draw, kept for the random sequence
		float forceJitter = Random.Range (-10f, 10f);
		// fireForce is never changed in this class, so the launch force stays between 120 and 140.
		float T_Force = fireForce + forceJitter;
		Vector2 FirePos = FirePoint.transform.position;
		bullet.SetActive (true);
		// Direction (-1, 0.8) gives a flatter lob than a 45-degree throw; gravityScale 1 makes it
		// fall.
		bullet.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-1, 0.8f) * T_Force);
		bullet.GetComponent<Rigidbody2D> ().gravityScale = 1f;
		bullet.SendMessage ("setDamage", Damage2);
		Instantiate (fireEFf2, FirePos, Quaternion.identity);
		GetComponent<AudioSource> ().clip = S_fireEFF2;
		GetComponent<AudioSource> ().Play ();
	}

	bool LineCast(){
		RaycastHit2D hit = Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("Team"));
		RaycastHit2D hit2 = Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("TeamShield"));
		if (hit || hit2) {
						IsTarget = true;
			return true;
				} else {
						IsTarget = false;
			return false;
				}
	}

	void hited(float[] DamArr){
		if (IsDie) return;
		HP -= DamArr[0];
		// The cast truncates toward zero, so 29.9 damage shows as 29.
		ShowNum = (int)DamArr [0];
		if (HP <= 0) {
						IsDie = true;
						showDamageNumber ();
			Vector2 v2 = transform.position;
			v2.y += 0.5f;
						GameObject meteorite = Instantiate (Eff_meteorite, v2, Quaternion.identity) as GameObject;
			meteorite.SendMessage ("setMaxNum", 5);
						// Destroyed after 0.1 s; IsDie turns away hits in that window.
						Destroy (gameObject, 0.1f);
				} 
		else {
						Vector2 v2 = transform.position;
						v2.y = v2.y + 0.5f;
						Instantiate (hitEff, v2, Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
						if (DamArr [1] >= Random.Range (0f, 1f)) {
								if (DamArr [2] <= transform.position.x) {
										transform.Translate (new Vector2 (0.2f, 0f));
								} else {
										transform.Translate (new Vector2 (-0.2f, 0f));
								}
						}
						showDamageNumber ();

						// For example, 120 HP left of 300 gives a bar width of 0.4.
						float hp = HP / HPAmount;
						Vector3 ScaleX = new Vector3 (hp,HPBar.transform.localScale.y,HPBar.transform.localScale.z);
						HPBar.transform.localScale = ScaleX;
				}
	}
	
	void showDamageNumber(){
		Vector2 num = transform.position;
		// Spawned 2 units above the pivot, higher than the one-unit offset the other enemies use.
		num.y = transform.position.y + 2.0f;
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
