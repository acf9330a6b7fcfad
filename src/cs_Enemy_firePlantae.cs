/*
 * Runs a stationary enemy that shoots while a target lies on its StartRay–EndRay line and takes
 * damage until it dies. Each unpaused frame Update casts that line against the "Team" and
 * "TeamShield" layers. While either hits, one repeating schedule of fire is kept running, guarded
 * by IsFire, and it is cancelled as soon as both miss. Damage arrives as a float array through
 * hited, which updates the HP bar or, at zero HP, spawns a meteorite effect and destroys the
 * object. The setIsPause messages stop both Update and any scheduled shot.
 */
using UnityEngine;

public class cs_Enemy_firePlantae : MonoBehaviour {
	public GameObject Bullet;
	public Transform StartRay;
	public Transform EndRay;
	public Transform firePoint;
	public GameObject Eff_meteorite;
	public tk2dTextMesh Number;
	public GameObject CriticalText;

	/// <summary>
	/// Holds the latest hit's damage, truncated to an int, which hited sets before showDamageNumber
	/// reads it.
	/// </summary>
	private int ShowNum;
	
	private float FireForce = 200;
	private bool IsTarget1 = false;
	private bool IsTarget2 = false;
	
	private bool IsFire = false;
	private bool IsHited = false;
	private float HP = 120;
	/// <summary>
	/// Starting HP, copied in Start and used as the divisor for the HP bar width.
	/// </summary>
	private float HPAmount;

	public Animator anim;

	private float FireTime = 1.5f;
	private float FireDelay = 1.5f;

	public GameObject HPBar;
	public GameObject hitEff;
	public GameObject Eff_fire;
	public GameObject GM;
	private bool IsDie;
	
	public AudioClip S_HitEFF;
	public AudioClip s_Fire;
	
	public bool IsPause;
	
	void Start () {
		HPAmount = HP;
		anim = GetComponent<Animator> ();
		IsDie = false;
	}

	void Update (){
		if (!IsPause) {
			LineCast ();
			if (IsTarget1 || IsTarget2) {
				if (!IsFire) {
					fireInvoke ();
				}
			} else {
				// CancelInvoke with no argument stops every pending Invoke on this behaviour.
				// Clearing IsFire lets the next sighting start a fresh schedule.
				CancelInvoke ();
				IsFire = false;
			}
		}
	}
	
	void LineCast()
	{
		IsTarget1 = Physics2D.Linecast(StartRay.position, EndRay.position,
		                               1 << LayerMask.NameToLayer ("Team"));
		IsTarget2 = Physics2D.Linecast(StartRay.position, EndRay.position,
		                               1 << LayerMask.NameToLayer ("TeamShield"));
	}
	
	void DestroyEnemy () {
		Destroy (this.gameObject);
	}
	
	void fire()
	{
		if (!IsDie && !IsPause) {
			Bullet.SetActive (true);
			// The same Bullet object is reactivated and pushed along -x each shot. With FireForce
			// 200 the force vector is (-200, 0).
			Bullet.GetComponent <Rigidbody2D> ().AddForce (new Vector2 (-1, 0) * FireForce);
			Bullet.SendMessage ("setDamage", 5f);
			Bullet.SendMessage ("setDestroyTime", 0.5f);
			Instantiate (Eff_fire, firePoint.position, Quaternion.identity);
			GetComponent<AudioSource> ().clip = s_Fire;
			GetComponent<AudioSource> ().Play ();
		}
	}
	
	void fireInvoke()
	{
		IsFire = true;
		// The first shot comes after FireTime (1.5 s), then one every FireDelay (1.5 s), until
		// Update cancels it.
		InvokeRepeating ("fire", FireTime, FireDelay);
	}
	
	void hited(float[] DamArr)
	{
		// Hits arriving during the 0.1 s delayed destroy return here, so the death effects spawn
		// only once.
		if (IsDie) return;
		HP -= DamArr [0];
		// The cast truncates, so a hit of 12.7 shows as 12.
		ShowNum = (int)DamArr[0];
		
		if (HP <= 0) {
			IsDie = true;
			showDamageNumber ();
			if(DamArr[3] == 1)
			{
				Vector2 CriticalTextP = transform.position;
				CriticalTextP.y = transform.position.y + 1.0f;
				Instantiate(CriticalText,CriticalTextP,Quaternion.identity);
			}
			
			Vector2 effP = transform.position;
			effP.y += 0.5f;			
			GameObject meteorite = Instantiate (Eff_meteorite, effP, Quaternion.identity)as GameObject;
			meteorite.SendMessage("setMaxNum",2);
			// The short delay still lets the spawned effects appear. Meanwhile IsDie blocks both
			// fire and further hits.
			Destroy (this.gameObject, 0.1f);
		} else {
			Vector2 hitEffPos = this.transform.position;
			hitEffPos.y += 0.5f;
			Instantiate (hitEff, hitEffPos, Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play ();

			showDamageNumber ();
			if (DamArr [3] == 1) {
				Vector2 CriticalTextP = transform.position;
				CriticalTextP.y = transform.position.y + 1.0f;
				Instantiate (CriticalText, CriticalTextP, Quaternion.identity);
			}
			// HP bar width is HP over starting HP, e.g. 90 of 120 gives 0.75; it keeps the bar's
			// own y and z scale.
			float hpPercentage = (HP / HPAmount);
			Vector3 scale = HPBar.transform.localScale;
			scale.x = hpPercentage;
			HPBar.transform.localScale = scale;
		}
	}

	void showDamageNumber()
	{
		Vector2 vec = this.transform.position;
		vec.y = this.transform.position.y + 1.5f;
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
