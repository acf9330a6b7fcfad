/*
 * Runs a flying enemy with an air attack and a ground attack, chosen each unpaused frame in that
 * order. A Team-layer hit on the air line (StartRay–airRay) stores Target and keeps one repeating
 * AirFire schedule running, which spawns homing bullets aimed at that target. Otherwise, a hit on
 * the ground line (startRayGround–groundRay, Team or TeamShield) plays groundFire. IsGroundFire
 * blocks further ground attacks until fireEnd clears it. With neither line hit, move drifts the
 * enemy left and toward the height band 6.7–7.3. hited shrinks the HP bar or, at zero HP, spawns a
 * meteorite effect and destroys the object after 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class cs_UFO1 : MonoBehaviour {
	public GameObject Bullet;
	public Transform StartRay;
	public Transform startRayGround;
	public Transform airRay;
	public Transform groundRay;

	public Transform Target;
	public tk2dTextMesh Number;
	public tk2dSprite _head1;
	public tk2dSprite _head2;
	public tk2dSprite _head3;
	public tk2dSlicedSprite _hp;
	public tk2dSprite _body;
	public tk2dSprite _sprite;
	public tk2dSprite _under;
	private int ShowNum;
	
	public float HP =300;
	public float FireForce = 20;
	/// <summary>
	/// The bar divides by this fixed 300 rather than by HP, so HP must stay 300 for a full bar to
	/// read 1. With HP 600, one hit of 100 sets the width to 500/300 ≈ 1.67.
	/// </summary>
	private float HPAmount = 300;

	private float FireTime = 1.0f;
	private float FireDelay = 1.0f;

	/// <summary>
	/// Applied once per frame in move, so speed depends on frame rate.
	/// </summary>
	private float MoveForce = -0.02f;
	
	private bool AirTarget = false;
	private bool GroundTarget = false;
	public bool IsAirFire  = false;
	private bool IsGroundFire  = false;
	private bool IsHited = false;
	private bool IsDie = false;
	public GameObject HPBar;
	public GameObject Eff_meteorite;
	public GameObject fireEff;
	public GameObject groundFireEFF;
	public GameObject hitEff;
	public GameObject GameM;
	public string HitedOBJ;
	
	public AudioClip s_Hit;
	public AudioClip s_Fire;
	public AudioClip s_groundFire;
	public AudioClip S_HitEFF;
	
	public Animator anim;
	
	private int price = 20;
	public bool IsPause;
	
	void Start()
	{
		anim =  GetComponent<Animator>();
		GameM = GameObject.Find ("GM");
		IsDie = false;
		groundFireEFF.SetActive (false);
	}

	void setEnemyLayerNum(int num)
	{
		_under.SortingOrder = num;
		num ++;
		_body.SortingOrder = num;
		_sprite.SortingOrder = num;
		num ++;
		_head1.SortingOrder = num;
		_head2.SortingOrder = num;
		_head3.SortingOrder	= num;
		_hp.SortingOrder = num;
	}
	
	void Update () {
		if (!IsPause) {
			if (LineCast ()) {
				// The guard keeps InvokeRepeating from stacking a new schedule every frame. Only
				// move or the ground branch clears it.
				if (!IsAirFire) {
					airFireInvoke();
				} 
			} else if (groundCast ()) {
				groundFireInvoke ();
				// Nothing is on the air line, so its repeating AirFire stops here as well.
				CancelInvoke ();
				IsAirFire = false;
			} else {
				move ();
				// This stops the AirFire schedule. move has already cleared IsAirFire, so a later
				// air hit restarts the schedule.
				CancelInvoke ();
			}
		}
	}
	
	bool LineCast()
	{
		RaycastHit2D Team1 = Physics2D.Linecast (StartRay.position, airRay.position, 1 << LayerMask.NameToLayer ("Team"));
		
		if (Team1) {
			// Stores the hit transform so AirFire can pass its object to the bullet.
			Target = Team1.transform;
			return true;
		} else {			
			return false;
		}
	}
	
	bool groundCast()
	{
		RaycastHit2D Team1 = Physics2D.Linecast (startRayGround.position, groundRay.position,1 << LayerMask.NameToLayer ("Team"));
		RaycastHit2D TeamShield1 = Physics2D.Linecast (startRayGround.position, groundRay.position,1 << LayerMask.NameToLayer ("TeamShield"));
		if (Team1||TeamShield1) {
			return true;
		} else {
			return false;
		}
	}
	
	void move(){
		// Inside the band from 6.7 to 7.3 there is no vertical drift. Above or below it, the enemy
		// moves 0.01 per frame back toward the band, so a y of 8 sinks.
		if (this.transform.position.y > 7.3) {
			transform.Translate (new Vector2 (0, -0.01f));
		} else if (this.transform.position.y < 6.7) {
			transform.Translate (new Vector2 (0, 0.01f));
		}
		IsAirFire = false;
		anim.SetTrigger ("IDEL");

		transform.Translate (new Vector2 (MoveForce, 0));
	}
	
	void airFireInvoke()
	{
		IsAirFire = true;
		// The first bullet comes after 1 s, then one every 1 s, until CancelInvoke runs.
		InvokeRepeating ("AirFire", FireTime, FireDelay);
	}
	
	void AirFire()
	{
		if (!IsDie && !IsPause) {
			GameObject bullet = Instantiate (Bullet, StartRay.position, Quaternion.identity)as GameObject;
			Instantiate (fireEff, StartRay.position, Quaternion.identity);
			
			// The bullet gets the object itself, not its name, which other objects may share.
			bullet.SendMessage ("bulletSetTarget", Target.gameObject);
			GetComponent<AudioSource> ().clip = s_Fire;
			GetComponent<AudioSource> ().Play ();
		}
	}
	
	void groundFireInvoke()
	{
		// IsGroundFire stays true until fireEnd runs, so the ground branch hitting every frame
		// does not restart the attack. fireEFFEnd hides the effect separately.
		if (!IsGroundFire) {
			IsGroundFire = true;
			groundFire ();
		}
	}
	
	void groundFire()
	{
		if (!IsDie && !IsPause) {
			anim.SetTrigger ("FIRE");
			groundFireEFF.SetActive (true);
			GetComponent<AudioSource> ().clip = s_groundFire;
			GetComponent<AudioSource> ().Play ();
		}
	}
	
	void fireEFFEnd()
	{
		groundFireEFF.SetActive (false);
	}
	void fireEnd()
	{
		IsGroundFire = false;
	}
	
	void DestroyEnemy () {
		Destroy (this.gameObject);
	}
	
	IEnumerator isHitedAfter(float time)
	{
		yield return new WaitForSeconds(time);
		IsHited = false;
	}
	
	void setHitedOBJ(string _name)
	{
		HitedOBJ = _name;
	}
	void hited(float[] DamArr)
	{		
		// Hits arriving during the 0.1 s delayed destroy return here, so the death effects spawn
		// only once.
		if (IsDie) return;
		HP -= DamArr [0];
		ShowNum = (int)DamArr[0];

		if (HP <= 0) {
			IsDie = true;
			showDamageNumber();
			Vector2 v1 = transform.position;
			v1.y += 0.5f;
			GameObject meteorite = Instantiate (Eff_meteorite,v1, Quaternion.identity)as GameObject;
			meteorite.SendMessage("setMaxNum",10);
			Destroy (this.gameObject,0.1f);
		} else {
			Vector2 vec1 = transform.position;
			vec1.y += 0.5f;
			Instantiate(hitEff,vec1,Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play ();
			showDamageNumber();
			// For example, 240 HP left of 300 gives a bar width of 0.8.
			float hpPercentage = (HP / HPAmount);
			Vector3 scale = HPBar.transform.localScale;
			scale.x = hpPercentage;
			HPBar.transform.localScale = scale;
		}
	}

	void showDamageNumber()
	{
		Vector2 vec = this.transform.position;
		vec.y = this.transform.position.y + 2.0f;
		tk2dTextMesh _Number = Instantiate(Number,vec,Quaternion.identity)as tk2dTextMesh;
		_Number.text = ShowNum.ToString ();
		_Number.Commit ();
	}

	
	void setIsPauseTrue()
	{
		IsPause = true;
	}
	
	void setIsPauseFalse()
	{
		IsPause = false;
	}
}
