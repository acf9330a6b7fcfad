/*
 * Drives one sniper unit: each frame it casts a line toward the Enemy layer, walking right while
 * the line is clear and switching to a repeating fire check once something is hit. The fire check
 * only sets the animator's FIRE trigger, while fireEFF spawns the bullet and passes it this unit's
 * damage and penetration. Hits arrive through hited as a float array. A hit lowers HP, may knock
 * the unit back, shows floating numbers and rescales the HP bar, and at zero HP plays the death
 * effect and removes the object.
 */
using UnityEngine;

public class cs_SniperTank : MonoBehaviour {

	public Transform StartRay;
	public Transform EndRay;

	public Transform firePoint;
	
	public GameObject CriticalText;
	
	public Transform HPBar;
	float HPAmount;
	float HPBarNum;
	
	int penetration;
	
	public tk2dSprite head;
	public tk2dSprite body;
	public tk2dSprite engin;
	public tk2dSprite belt;
	public tk2dSprite gun;
	public tk2dSprite tire1;
	public tk2dSprite tire2;
	public tk2dSprite gunBase;
	
	public tk2dSlicedSprite HPbarSprite;
	
	bool IsTarget;
	bool IsFire;
	bool IsMove;
	bool IsDie;
	public string Target;

	Animator anim;

	public AudioClip S_fireEFF;
	public AudioClip S_HitEFF;

	public GameObject fireEff;
	public GameObject hitEff;
	public GameObject desEff;
	public GameObject bullet;
	
	public tk2dTextMesh Number;
	int ShowNum;

	public int Item1;
	
	/// <summary>
	/// Gives the parts stacked sort orders from num upward, e.g. num 10 puts the head at 10, body
	/// and engine at 11, gun and tires at 12, and gun base and HP bar at 13.
	/// </summary>
	void setTeamLayerNum(int num){
		head.SortingOrder = num;
		num++;
		body.SortingOrder = num;
		engin.SortingOrder = num;
		num++;
		gun.SortingOrder = num;
		tire1.SortingOrder = num;
		tire2.SortingOrder = num;
		num++;
		gunBase.SortingOrder = num;
		HPbarSprite.SortingOrder = num;
	}
		
	float MoveForce = 0.008f;
	
	float fireDelay = 2f;
	float fireTime = 2f;
	
	float HP = 150f;
	
	float Damage = 40f;
	
	public float DamForceRandom = 0.1f;

	/// <summary>
	/// Damage payload in the layout hited reads: [0] damage, [1] knockback chance, [2] attacker x
	/// position, [3] critical flag where 1 means critical.
	/// </summary>
	public float[] DamArr = new float[4];

	void Start () {
		// ItemInit runs first so the boosted Damage is what gets copied into DamArr below.
		ItemInit();
		anim = GetComponent<Animator>();
		HPAmount = HP;
		// Shifts this instance's ray end by up to 0.3 either way on x, so units of this type stop
		// and fire at slightly different ranges.
		EndRay.position = new Vector2(EndRay.position.x + Random.Range(-0.3f, 0.3f), EndRay.position.y);
		DamArr[0] = Damage;
		DamArr[1] = DamForceRandom;
		DamArr[3] = 0;
	}
	
	void Update () {
		
		// Once IsFire is set Update does nothing more; the repeating fire call alone decides when
		// to stop, and it hands control back by clearing IsFire.
		if(!LineCast() && !IsFire){
			move();
		}else if(LineCast() && !IsFire){
			firePros();
		}
	}
	
	void ItemInit(){
		
		Item1 = PlayerPrefs.GetInt("item17");
		if(Item1 == 1){
			body.color = new Color(0.32f, 0.21f, 0.02f);
			head.color = new Color(0.95f, 0.73f, 0f);
			gun.color = new Color(1.0f, 1.0f, 1.0f);
			tire1.color = new Color(0.32f, 0.32f, 0.32f);
			tire2.color = new Color(0.32f, 0.32f, 0.32f);
			// Raises damage by 30%, e.g. 40 becomes 52, and sets the penetration count passed to
			// each bullet to 1.
			Damage += Damage * 0.3f;
			penetration = 1;
			
		}else{}
	}
	
	void changeHead0(){
		head.SetSprite("31");
	}

	void changeHead1(){
		head.SetSprite("3");
	}

	void changeHead2(){
		head.SetSprite("2");
	}

	void changeHead3(){
		head.SetSprite("1");
	}
	
	void move(){
		
		transform.Translate(new Vector2(0.01f, 0f));
		
		anim.SetTrigger("MOVE");
		
		IsMove = true;
	}
	
	void firePros(){
		
		IsFire = true;
		
		anim.SetTrigger("IDEL");
		
		// First check one second after the target is seen, then every three seconds.
		InvokeRepeating("fire", 1f, 3f);
	}
	
	void fire(){
		
		if(LineCast()){
			anim.SetTrigger("FIRE");
		}else{
			// CancelInvoke with no name stops every pending Invoke on this behaviour, here the
			// repeating fire call.
			CancelInvoke();
			
			anim.SetTrigger("IDEL");
			
			IsFire = false;
		}
	}
	
	void fireEFF(){
		
		Instantiate(fireEff, firePoint.transform.position, Quaternion.identity);
		
		GameObject BULLET = Instantiate(bullet, firePoint.transform.position, Quaternion.identity) as GameObject;
		
		BULLET.SendMessage("setDestroyTime", 0.4f);
		
		BULLET.SendMessage("setDamage", Damage);
		BULLET.SendMessage("setPanetrationNum", penetration);
		
		GetComponent<AudioSource>().clip = S_fireEFF;
		GetComponent<AudioSource>().Play();
	}
	
	bool LineCast(){
		
		// Only colliders on the Enemy layer count, and the one hit becomes the target.
		RaycastHit2D hitinfo = Physics2D.Linecast(StartRay.position, EndRay.position, (1 << LayerMask.NameToLayer("Enemy")));
		
		if(hitinfo){
			
			IsTarget = true;
			
			Target = hitinfo.transform.name;
			
			return true;
			
		}else{
			
			IsTarget = false;
			
			return false;
		}
	}
	
	void hited(float[] DamArr){
		// Once dead, further hits in the 0.1 second before removal are ignored, so the death
		// effects play only once.
		if(IsDie) return;
		
		HP = HP - DamArr[0];
		ShowNum = (int)DamArr[0];
		
		if(HP <= 0){
			IsDie = true;
			
			showDamageNumber();
			
			if(DamArr[3] == 1){
				
				Vector2 critPos = transform.position;
				
				critPos.y = transform.position.y + 1f;
				
				Instantiate(CriticalText, critPos, Quaternion.identity);
			}
			
			Vector2 pos = transform.position;
			pos.x += 0.5f;
		
			Instantiate(desEff, pos, Quaternion.identity);
			
			Destroy(gameObject, 0.1f);
			
		}else{
			
			Vector2 pos = transform.position;
			pos.y += 0.5f;
			pos.x += 0.5f;
			
			Instantiate(hitEff, pos, Quaternion.identity);
			
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			
			// DamArr[1] is the knockback chance, e.g. 0.1 passes for about one roll in ten.
			if(DamArr[1] >= Random.Range(0f, 1f)){
				// An attacker at or left of this unit pushes it right by 0.2, away from it; one
				// to its right pushes it left.
				if(DamArr[2] <= transform.position.x){
					transform.Translate(new Vector2(0.2f, 0f));
				}else{
					transform.Translate(new Vector2(-0.2f, 0f));
				}
			}
			
			showDamageNumber();
			
			if(DamArr[3] == 1){
				
				Vector2 critPos = transform.position;
				
				critPos.y += 1.5f;
				critPos.x += 0.5f;
				Instantiate(CriticalText, critPos, Quaternion.identity);
			}
			
			// e.g. 150 HP after a 52 hit leaves 98, so the bar's x scale becomes about 0.65; its y
			// and z are copied from this unit's own scale.
			float num = HP/HPAmount;
			
			Vector3 scale = transform.localScale;
			
			scale.x = num;
			
			HPBar.transform.localScale = scale;
		}
	}
	
	void showDamageNumber(){
		
		Vector2 pos = transform.position;
		
		pos.y += 1f;
		pos.x += 0.5f; 
		
		tk2dTextMesh text = Instantiate(Number, pos	, Quaternion.identity) as tk2dTextMesh;
		
		text.text = ShowNum.ToString();
		
		text.Commit();
	}
	
	void destroy(){
	}
	
	/// <summary>
	/// Moves the unit along x by num, with negative values moving it left.
	/// </summary>
	void backForce(float num){
		
		transform.Translate(new Vector2(num, 0f));
	}
	
}
