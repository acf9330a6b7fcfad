/*
 * Tank that drives along its x until a linecast from StartRay to EndRay finds something on the
 * Enemy layer, then stops and fires on a repeat for as long as the line stays blocked. fire only
 * sets the FIRE trigger, while fireEFF and sendDMG make the muzzle effect and send the damage
 * array to the object the latest linecast hit. Incoming hited messages cut HP, show numbers and
 * effects, may knock it back, and shrink the HP bar until death.
 */
using UnityEngine;

public class cs_forkTank : MonoBehaviour {
	public Transform StartRay;
	public Transform EndRay;
	public GameObject CriticalText;

	public GameObject HPBar;
	float HPAmount;
	float HPBarNum;
	bool IsTarget;
	bool IsFire;
	bool IsMove;
	bool IsDie;
	public string Target;
	GameObject TargetObject;
	float MoveForce=0.012f;
	float fireDelay=2;
	Animator anim;
	public tk2dSprite head;

	float fireTime=2;
	float HP=100;

	float Damage=15;
	public float DamForceRandom = 0.1f;
	public float[] DamArr = new float[4];
	public AudioClip S_fireEFF;
	public AudioClip S_HitEFF;

	public GameObject fireEff;
	public GameObject hitEff;
	public GameObject desEff;
	public tk2dTextMesh Number;
	int ShowNum;
	public int Item1;
	public tk2dSprite _body;
	public tk2dSprite _head;
	public tk2dSprite _fork;
	public tk2dSprite _tire1;
	public tk2dSprite _tire2;

	public tk2dSlicedSprite HPbarSprite;

	public bool IsPause=false;
	/// <summary>
	/// Stacks draw order from num: head at num, fork and body at num+1, tires and HP bar at num+2,
	/// e.g. 5 gives 5, 6 and 7.
	/// </summary>
	void setTeamLayerNum(int num){
		_head.SortingOrder = num;
		num++;
		_fork.SortingOrder = num;
		_body.SortingOrder = num;
		num++;
		_tire1.SortingOrder = num;
		_tire2.SortingOrder = num;
		HPbarSprite.SortingOrder = num;
	}
	void Start () {

		ItemInit ();
		anim = GetComponent<Animator> ();
		HPAmount = HP;
		// Shifts the ray end by up to 0.3 units either way, so the stopping distance varies per
		// unit.
		EndRay.position = new Vector2(EndRay.position.x + Random.Range(-0.3f,0.3f), EndRay.position.y);
		// ItemInit may already have raised Damage, which is why the array is filled after it.
		DamArr [0] = Damage;
		DamArr [1] = DamForceRandom;
		DamArr [3] = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (IsPause == false) {
			// LineCast can run twice a frame and refreshes TargetObject each time; while IsFire is
			// set, neither branch runs and fire takes over.
			if (!LineCast () && !IsFire) {
				move ();
			} else if (LineCast () && !IsFire) {
				firePros ();
			}
		}
	}

	void ItemInit(){
		// A saved item0 of 1 recolours the parts and raises Damage from 15 to 19; any other value
		// keeps the defaults.
		Item1 = PlayerPrefs.GetInt ("item0");
		if (Item1 == 1) {
			_body.color = new Color (0.32f, 0.21f, 0.02f);
			_head.color = new Color (0.95f, 0.73f, 0.00f);
			_fork.color = new Color (1.00f, 1.00f, 1.00f);
			_tire1.color = new Color (0.32f, 0.32f, 0.32f);
			_tire2.color = new Color (0.32f, 0.32f, 0.32f);
			Damage = 19;
		} else {

		}
	}

	void changeHead0(){
		head.SetSprite ("31");

	}

	void changeHead1(){
		head.SetSprite ("3");
		
	}

	void changeHead2(){
		head.SetSprite ("2");
		
	}

	void changeHead3(){
		head.SetSprite ("1");
		
	}

	void move(){
		transform.Translate(new Vector2 (0.01f,0));
		anim.SetTrigger ("MOVE");
		IsMove = true;
		
	}
	void firePros(){
		IsFire = true;
		anim.SetTrigger ("IDEL");
		// fire first runs after 1 second and then every 3 seconds until it cancels itself.
		InvokeRepeating ("fire",1,3);

	}
	void fire(){
		// While paused, the repeat keeps ticking but each call does nothing.
		if (IsPause == false) {
			if (LineCast ()) {
				anim.SetTrigger ("FIRE");
			} else {
				// Once the line is clear, the repeat stops, and clearing IsFire lets Update resume
				// moving.
				CancelInvoke ();
				anim.SetTrigger ("IDEL");
				IsFire = false;
			}
		}
	}
	void fireEFF(){
		
		Vector2 eff = StartRay.transform.position;
		eff.y += 0.15f;
		eff.x += 0.5f;
		Instantiate (fireEff,eff, Quaternion.identity);
		this.GetComponent<AudioSource>().clip = S_fireEFF;
		this.GetComponent<AudioSource> ().Play ();
	}

	void sendDMG(){


		float x=transform.position.x;
		DamArr [2] = x;
		// TargetObject is what the last LineCast hit; it is skipped once destroyed.
		if (TargetObject != null) {

			TargetObject.SendMessage ("hited", DamArr);
		}

		anim.SetTrigger ("IDEL");
	}

	bool LineCast(){
		RaycastHit2D hit = Physics2D.Linecast(StartRay.position,EndRay.position,1<<LayerMask.NameToLayer("Enemy"));

		if (hit) {
			IsTarget = true;
			Target=hit.transform.name;
			TargetObject=hit.transform.gameObject;
			return true;
		} else {
			IsTarget=false;
			return false;
		}
	}
	
	void hited(float[] DamArr){
		// After death, further hits are ignored during the 0.1 second removal delay.
		if (IsDie) return;
		HP -= DamArr[0];
		ShowNum = (int)DamArr [0];
		if (HP <= 0) {
			IsDie = true;
			showDamageNumber();
			// Slot 3 equal to exactly 1 marks a critical hit and adds the critical text.
			if(DamArr[3]==1){
				Vector2 crt = transform.position;
				crt.y = transform.position.y + 1;
				Instantiate(CriticalText,crt,Quaternion.identity);
			}
			Vector2 des = transform.position;
			des.y += 0.1f;
			des.x += 0.5f;
			Instantiate(desEff,des,Quaternion.identity);
			Destroy(gameObject,0.1f);
		} else {
			Vector2 eff = StartRay.transform.position;
			Instantiate (hitEff, eff, Quaternion.identity);
			this.GetComponent<AudioSource>().clip = S_HitEFF;
			this.GetComponent<AudioSource> ().Play ();
			// Slot 1 is a knockback chance: 0.5 pushes the tank 0.2 units on about half of hits,
			// away from the attacker's x in slot 2.
			if(DamArr[1]>=Random.Range(0f,1f)){
				if(DamArr[2] <= transform.position.x ){
				transform.Translate(new Vector2 (0.2f,0));
				}else{
				transform.Translate(new Vector2 (-0.2f,0));
				}
			}
			showDamageNumber();
			if(DamArr[3]==1){
				Vector2 crt = transform.position;
				crt.y += 1.5f;
				crt.x += 0.5f;
				Instantiate(CriticalText,crt,Quaternion.identity);
			}
			// HP over starting HP, e.g. 70 of 100 gives 0.7, becomes the bar's x scale, while its
			// y and z come from the tank's own scale.
			float HPBarSize=HP/HPAmount;
			Vector3 tmp=transform.localScale;
			tmp.x=HPBarSize;

			HPBar.transform.localScale=tmp;
		
		}
		}

	void showDamageNumber(){
		Vector2 pos = transform.position;
		pos.y += 1;
		pos.x += 0.5f;
		// ShowNum is the hit's damage cut to an int, so 12.8 shows as 12.
		tk2dTextMesh text = (tk2dTextMesh)Instantiate (Number, pos, Quaternion.identity);
		text.text = ShowNum.ToString();
		text.Commit ();
	}

	void destroy(){

	}

	void setIsPauseTrue(){
		IsPause = true;
	}

	void setIsPauseFalse(){
		IsPause = false;
	}

	void backForce(float num){
		transform.Translate (new Vector2 (num, 0));
	}


}
