/*
 * Runs one enemy that walks left until a line cast finds a unit on the Team or TeamShield layer,
 * then fires one reused bullet object on a repeating timer. Each unpaused Update, LineCast
 * refreshes the two target flags, and fireInvoke arms the repeat once. Losing the target cancels
 * the repeat and resets IsFire. Damage arrives through the hited message, which lowers HP, shows
 * effects and a damage number, and scales the HP bar. At zero HP it reports the kill to the GM
 * object and destroys the enemy.
 */
using UnityEngine;
using System.Collections;

public class cs_Enemy1_Attack : MonoBehaviour {

	public GameObject Bullet;
	public Transform StartRay;
	public Transform EndRay;
	public tk2dTextMesh Number;
	int ShowNum;
	
	bool IsTarget1 = false;
	bool IsTarget2 = false;
	bool IsFire = false;
	bool IsHited = false;
	/// <summary>
	/// Negative so that Translate moves the enemy left, 0.012 units per Update call.
	/// </summary>
	float MoveForce = -0.012f;
	float FireForce = 400f;
	float HP = 100f;
	float HPAmount;
	/// <summary>
	/// Seconds before the first shot after a target appears; FireDelay is the gap between later
	/// shots.
	/// </summary>
	float FireTime      = 1.5f;
	float FireDelay      = 1.5f;
	int price = 20;
	
	public Animator anim;

	public tk2dSprite body;
	public tk2dSprite eye1;
	public tk2dSprite eye2;
	public tk2dSprite canon1;
	public tk2dSprite canon2;
	public tk2dSlicedSprite hpSprite;

	public GameObject HPBar;
	public GameObject hitEff;
	public GameObject Eff_Destroy;
	public GameObject fireEff;
	public GameObject GM;
	public string HitedOBJ;
	
	bool IsDie = false;
	public AudioClip S_HitEFF;
	public AudioClip s_Fire;

	public bool IsPause = false;

	void Start(){
		// Kept as the full-health reference for the HP bar fraction in hited.
		HPAmount = HP;
		anim = GetComponent<Animator> ();


		GM = GameObject.Find ("GM");
		IsDie = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!IsPause){

		LineCast ();
				
				if (IsTarget1 || IsTarget2) {
						//FIRE
						if (!IsFire) {
								fireInvoke ();
						}
				} else {
						//MOVE
						move ();
						// Stops the repeating fire call; clearing IsFire lets the next sighting
						// arm it again instead of being skipped.
						CancelInvoke ();
						IsFire = false;
				}
		}
	}

	/// <summary>
	/// Stacks the parts upward from num: canon1 at num, body one above, eyes, canon2 and the HP
	/// sprite one higher, and the fire particles on top; num 10 gives 10, 11, 12 and 13.
	/// </summary>
	void setEnemyLayerNum(int num){
		canon1.SortingOrder = num;

		num++;
		body.SortingOrder = num;
 
		num++;
		eye1.SortingOrder = num;
		eye2.SortingOrder = num;
		canon2.SortingOrder = num;
		hpSprite.SortingOrder = num;
 
		num ++;
		fireEff.GetComponent<ParticleSystemRenderer>().sortingOrder = num;
	}

	void ChageEyes1(){
		eye1.SetSprite ("enemy1_eye2");
		eye2.SetSprite ("enemy1_eye2");
	}
	
	void ChageEyes2(){
		eye1.SetSprite ("enemy1_eye1");
		eye2.SetSprite ("enemy1_eye1");
	}
	
	void ChangeBody1(){
		body.SetSprite ("enemy1_1");
	}
	
	void ChangeBody2(){
		body.SetSprite ("enemy1_2");
	}

	void LineCast(){
		RaycastHit2D hit  = Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("Team"));
		RaycastHit2D hit2 = Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("TeamShield"));
		if (hit) {
						IsTarget1 = true;
				} else {
						IsTarget1 = false;
				}

		if (hit2) {
						IsTarget2 = true;
				} else {
						IsTarget2 = false;
				}
	}
	void move(){
		anim.SetTrigger ("MOVE");
				transform.Translate (new Vector2 (MoveForce, 0));
	}

	void DestroyEnemy(){
		Destroy(gameObject);
	}
	void fire(){
		if (!IsDie && !IsPause) {
		// The same Bullet object is reactivated and pushed left with 400 units of force on every
		// shot; no new bullet is spawned.
		Bullet.SetActive(true);
		Bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1,0) * FireForce);

		Bullet.SendMessage("setDamage", 15f);
		Bullet.SendMessage("setDestroyTime", 0.5f);
		fireEff.SetActive(true);
		// The coroutine hides the fire effect again one second later.
		StartCoroutine("finishFireEff");

		GetComponent<AudioSource>().clip = s_Fire;
		GetComponent<AudioSource>().Play();
		}
	}

	IEnumerator finishFireEff(){
		yield return new WaitForSeconds(1f);
		fireEff.SetActive (false);
	}

	void fireInvoke(){
		IsFire = true;
		InvokeRepeating("fire", FireTime, FireDelay);
	}

	IEnumerator isHitedAfter(float time){
		yield return new WaitForSeconds (time);
		IsHited = false;
	}

	void setHitedOBJ(string _name){
		HitedOBJ = _name;
	}

	/// <summary>
	/// DamArr holds damage at [0], a knockback chance at [1] and a source x position at [2].
	/// </summary>
	void hited(float[] DamArr){
		if (IsDie) return;
		HP -= DamArr[0];
				// The cast truncates toward zero, so 15.8 damage shows as 15.
				ShowNum = (int)DamArr[0];
		if (HP <= 0) {
						IsDie = true;
						showDamageNumber ();
						Vector2 v2 = transform.position;
						v2.y += 0.5f;
						GameObject destroyEff = Instantiate (Eff_Destroy, v2, Quaternion.identity) as GameObject;
						destroyEff.SendMessage("setMaxNum",2);
						if (GM != null) {
			GM.SendMessage ("checkEnemyKill", 1);
		}
						// The short delay lets the destruction effect and damage number spawn
						// before the object goes; IsDie turns away further hits in that window.
						Destroy (gameObject,0.1f);
					
		} else {
						Vector2 v2 = transform.position;
						v2.y = v2.y + 0.5f;
						Instantiate (hitEff, v2, Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
						// Knockback happens when the chance is at least a draw from 0 to 1, so a
						// chance of 0.3 pushes on about three hits in ten. The push is 0.2 units,
						// to the right if the source x is at or left of this enemy, otherwise to
						// the left.
						if (DamArr [1] >= Random.Range (0f, 1f)) {
								if (DamArr [2] <= transform.position.x) {
										transform.Translate (new Vector2 (0.2f, 0f));
								} else {
										transform.Translate (new Vector2 (-0.2f, 0f));
								}
						}
						showDamageNumber ();
						// HP bar width is the remaining fraction, e.g. 60 of 100 gives 0.6; y and
						// z stay the bar's own.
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
