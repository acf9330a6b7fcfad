/*
 * Moves an enemy left until a target is on its StartRay–EndRay line, then runs a timed blade
 * attack. LineCast hits on the "Team" or "TeamShield" layer. With no hit and no attack running,
 * Update steps the enemy left each frame; with a hit, firePros starts the attack. firePros sets
 * IsFire and schedules fire for 2 s later. IsFire is cleared only by changeBodyColor or by fire
 * finding the game paused, so until then the enemy neither moves nor starts another attack. hited
 * lowers HP, may knock the enemy back, resizes the bar and handles death.
 */
using UnityEngine;

public class cs_Enemytanker2Attack : MonoBehaviour {
	public Transform StartRay;
	public Transform EndRay;
	public Transform HPBar;
	public GameObject Eff_meteorite;
	public GameObject check;

	/// <summary>
	/// Overwritten in Start with HP (1100), so any inspector value is lost; it is the HP bar's
	/// divisor.
	/// </summary>
	public float HPAmount;
	public float HPBarNum;
	public float DIS;

	private bool IsTarget = false;
	private bool IsFire = false;
	private bool IsMove = false;
	private bool IsDie;
	private bool IsSound;
	
	public string Target;
	private Animator anim;
	public AudioClip S_HitEFF;
	public AudioClip S_fireEFF;
	public GameObject hitEff;
	
	public tk2dTextMesh Number;
	private int ShowNum;
	
	public tk2dSprite body;
	public tk2dSprite core;
	public tk2dSprite eyes;
	
	public GameObject blade;
	
	public bool IsPause;
	
	/// <summary>
	/// Applied once per Update, so distance depends on frame rate: at 60 fps that is 0.9 units per
	/// second.
	/// </summary>
	private float MoveForce = -0.015f;
	public float fireDelay = 2.0f;
	public float fireTime = 3.0f;
	private float HP = 1100;
	private float Damage = 20;
	public float DamForceRandom = 0.1f;
	
	private float[] DamArr = new float[4];

	void Start () {
		anim = GetComponent<Animator> ();
		HPAmount = HP;
		DamArr[0] = Damage;
		DamArr[1] = DamForceRandom;
		DamArr[3] = Damage;
	}
	
	void Update () {
		if (!IsPause) {
			// The second LineCast repeats the same two casts, so within one frame it gives the
			// same answer as the first.
			if (!LineCast () && !IsFire) {
				move ();
			} else if (LineCast () && !IsFire) {
				firePros ();
			}
		}
	}
	
	bool LineCast()
	{
		RaycastHit2D Team1 = Physics2D.Linecast (StartRay.position, EndRay.position,1<<LayerMask.NameToLayer ("Team"));
		RaycastHit2D TeamShield = Physics2D.Linecast (StartRay.position, EndRay.position,1<<LayerMask.NameToLayer ("TeamShield"));
		
		if (Team1 || TeamShield) {
			IsTarget = true;
			return true;
		} else {
			IsTarget = false;
			return false;
		}
	}
	
	/// <summary>
	/// Gives body, core and eyes the orders num, num+1 and num+2, so eyes draw over core and core
	/// over body. A caller stepping num by 5, as the tutorial spawner does, keeps neighbouring
	/// enemies' layers from interleaving.
	/// </summary>
	void setEnemyLayerNum(int num)
	{
		body.SortingOrder = num;	
		num ++;
		core.SortingOrder = num;
		num ++;
		eyes.SortingOrder = num;
	}
	void changeEyes1()
	{
		eyes.SetSprite ("enemy1_eye2");	
	}
	void changeEyes2()
	{
		eyes.SetSprite ("enemy1_eye1");	
	}
	void move(){
		transform.Translate (new Vector2 (MoveForce, 0));
		anim.SetTrigger("MOVE");
		IsMove = true;
	}
	
	void firePros()
	{
		// IsFire stays true until changeBodyColor clears it (or fire, finding the game paused),
		// so the enemy neither moves nor re-triggers during the attack.
		IsFire = true;
		anim.SetTrigger("IDEL");
		Invoke ("fire", 2.0f);
	}
	void fire()
	{
		if (!IsPause) {
			anim.SetTrigger ("FIRE");
			blade.SetActive (true);
			// Dark red marks the active blade; changeBodyColor restores the normal green.
			body.color = new Color (0.2f, 0, 0);
		} else {
			IsFire = false;
		}
	}
	
	void fireEFF()
	{
		GetComponent<AudioSource> ().clip = S_fireEFF;
		GetComponent<AudioSource> ().Play ();
	}
	
	void changeBodyColor()
	{
		blade.SetActive (false);
		body.color = new Color (0.43f, 0.69f, 0.13f);	
		anim.SetTrigger("IDEL");
		IsFire = false;
	}
	
	void CheckON()
	{
		check.SetActive(true);
	}
	void CheckOFF()
	{
		check.SetActive(false);
	}
	
	void hited(float[] DamArr)
	{
		// Stops repeat death handling during the 0.1 s delayed destroy.
		if (IsDie) return;
		HP -= DamArr [0];
		ShowNum = (int)DamArr[0];
		
		if (HP <= 0) {
			IsDie = true;
			showDamageNumber ();
			Vector2 v1 = transform.position;
			GameObject meteorite = Instantiate (Eff_meteorite,v1, Quaternion.identity)as GameObject;
			meteorite.SendMessage("setMaxNum",5);
			Destroy (this.gameObject,0.1f);
		} else {
			Vector2 vec1 = transform.position;
			Instantiate(hitEff,vec1,Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play ();

			// Index 1 is a chance from 0 to 1 compared to a uniform draw, so 0.1 knocks the enemy
			// back on about one hit in ten. Index 2 is compared to this x: a value at or left of
			// the enemy pushes it 0.2 right, otherwise 0.2 left. UFO1Bullet never writes index 2,
			// so its hits read 0 there.
			if(DamArr[1] >= Random.Range(0.0f,1.0f))
			{
				if(DamArr[2] <= transform.position.x)
				{
					transform.Translate(new Vector2(0.2f,0));
				}
				else{
					transform.Translate(new Vector2(-0.2f,0));
				}
			}
			showDamageNumber ();
			// For example, 825 HP left of 1100 gives a bar width of 0.75, keeping the bar's own y
			// and z scale.
			float hpPercentage = (HP / HPAmount);
			Vector3 scale = HPBar.localScale;
			scale.x = hpPercentage;
			HPBar.localScale = scale;
		}
	}

	void showDamageNumber()
	{
		Vector2 vec = this.transform.position;
		vec.y = this.transform.position.y + 1.0f;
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
