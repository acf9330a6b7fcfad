/*
 * Drives a heavy unit with 1200 HP that walks right until its line cast meets the Enemy layer,
 * then repeats a fire check that sets the animator's FIRE trigger while the line stays blocked. It
 * fires no bullets of its own; its damage is handed once at start to the attached weapon object.
 * Hits come in through hited, which follows the same steps as the other units but places effects
 * and numbers one unit right and up to two units above.
 */
using UnityEngine;

public class cs_Tanker : MonoBehaviour {
	
	public int item8;
	public tk2dSprite _body;
	public tk2dSprite _head;

	public GameObject wapon;
	
	public Transform StartRay;

	public Transform EndRay;
	
	public Transform HPBar;
	float HPAmount;
	float HPBarNum;
	
	bool IsTarget;
	
	bool IsFire;
	
	bool IsMove;
	bool IsDie;

	Animator anim;

	public AudioClip S_DesEFF;

	public AudioClip S_HitEFF;

	public GameObject hitEff;
	public GameObject desEff;

	public GameObject CriticalText;
	
	
	public tk2dTextMesh Number;
	int ShowNum;
	
	float MoveForce = 0.005f;
	
	float fireDelay = 2f;
	float fireTime = 2f;
	
	float HP = 1200f;
	
	float Damage = 10f;

	void Start () {
		// itemInit must run before the SendMessage below so the weapon receives 15 rather than 10
		// when item8 is owned.
		itemInit();
		anim = GetComponent<Animator>();
		
		HPAmount = HP;
		wapon.SendMessage("setDamage", Damage);
	}

	void Update () {
		if(!LineCast() && !IsFire){
			move();
		}else if(LineCast() && !IsFire){
			firePros();
		}
	}
	
	void itemInit(){
		
		item8 = PlayerPrefs.GetInt("item8");
		
		if(item8 == 1){
			_body.color = new Color(0.52f, 0.45f, 0.15f);
			_head.color = new Color(0.52f, 0.6f, 0.15f);
			Damage = 15;
		}else{}
	}
	
	void move(){
		
		transform.Translate(new Vector2(MoveForce, 0f));
		
		anim.SetTrigger("MOVE");
		
		IsMove = true;
	}
	
	void firePros(){
		
		IsFire = true;
		
		anim.SetTrigger("IDEL");
		
		// First check one second after contact, then every three seconds; a clear line at any
		// check cancels it and lets Update move the tank again.
		InvokeRepeating("fire", 1f, 3f);
	}
	
	void fire(){
		
		if(LineCast()){
			anim.SetTrigger("FIRE");
		}else{
			
			CancelInvoke();
			
			anim.SetTrigger("IDEL");
			
			IsFire = false;
		}
	}
	
	bool LineCast(){
		
		RaycastHit2D hitinfo = Physics2D.Linecast(StartRay.position, EndRay.position, (1 << LayerMask.NameToLayer("Enemy")));
		
		if(hitinfo){
			IsTarget = true;
			return true;
		}else{
			
			return false;
		}
	}
	
	void hited(float[] DamArr){
		// Once dead, later hits during the 0.1 second before removal are ignored.
		if(IsDie) return;
		
		HP = HP - DamArr[0];
		ShowNum = (int)DamArr[0];
		
		if(HP <= 0){
			IsDie = true;
			
			showDamageNumber();
			
			if(DamArr[3] == 1){
				
				Vector2 critPos = transform.position;
				
				critPos.x = critPos.x + 1f;
				
				critPos.y = critPos.y + 2f;
				
				Instantiate(CriticalText, critPos, Quaternion.identity);
			}
			
			Vector2 pos = transform.position;
			pos.x += 1f;
		
			Instantiate(desEff, pos, Quaternion.identity);
			
			Destroy(gameObject, 0.1f);
		}else{
			
			Vector2 pos = transform.position;
			pos.y += 0.5f;
			pos.x += 1f;
			Instantiate(hitEff, pos, Quaternion.identity);
			
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			
			if(DamArr[1] >= Random.Range(0f, 1f)){
				// Knockback runs as in the other units: an attacker at or left of this tank
				// pushes it right.
				if(DamArr[2] <= transform.position.x){
					transform.Translate(new Vector2(0.2f, 0f));
				}else{
					transform.Translate(new Vector2(-0.2f, 0f));
				}
			}
			
			showDamageNumber();
			
			if(DamArr[3] == 1){
				
				Vector2 critPos = transform.position;
				
				critPos.y += 2f;
				critPos.x += 1f;
				Instantiate(CriticalText, critPos, Quaternion.identity);
			}
			
			// e.g. 1200 HP after a 15 hit leaves 1185, giving a bar x scale of about 0.99.
			float num = HP/HPAmount;
			
			Vector3 scale = transform.localScale;
			
			scale.x = num;
			
			HPBar.transform.localScale = scale;
		}
	}
	
	void showDamageNumber(){
		
		Vector2 pos = transform.position;
		
		pos.y += 2f;
		pos.x += 1f; 
		
		tk2dTextMesh text = Instantiate(Number, pos	, Quaternion.identity) as tk2dTextMesh;
		
		text.text = ShowNum.ToString();
		
		text.Commit();
	}
	
	void destroy(){
	}
	
	void backForce(float num){
		
		transform.Translate(new Vector2(0f, 0f));
	}
	
}
