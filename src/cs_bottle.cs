/*
 * Drives a lobbing unit that walks right until its line cast meets the Enemy layer, then repeats a
 * fire check that sets the FIRE trigger while the line stays blocked. The lob comes from
 * fireBullet, which throws a bullet up and right with a force the last LineCast chose from the
 * target's distance, then plays the muzzle effect and sound. Hits go through hited, which lowers
 * HP, may knock the unit back, shows numbers and rescales the HP bar, or destroys the unit when HP
 * reaches zero.
 */
using UnityEngine;

public class cs_bottle : MonoBehaviour {
	
	public tk2dSprite _body;
	public tk2dSprite _head;
	public tk2dSprite _tire1;
	public tk2dSprite _tire2;
	
	public int Item2;
	
	public Transform StartRay;

	public Transform EndRay;
	
	public Transform FirePoint;
	
	public GameObject bullet;
	
	public Transform HPBar;
	float HPAmount;
	float HPBarNum;
	
	bool IsTarget;
	
	bool IsFire;
	
	bool IsMove;
	bool IsDie;
	
	public string Target;
	
	Animator anim;

	public AudioClip S_fireEFF;
	
	public AudioClip S_DesEFF;
	
	public AudioClip S_HitEFF;
	
	public GameObject fireEff;
	
	public GameObject hitEff;
	public GameObject desEff;
	
	public GameObject CriticalText;
	
	public tk2dTextMesh Number;
	int ShowNum;

	public tk2dSprite head;
	
	float MoveForce = 0.01f;
	
	float FireForce = 200f;
	
	float fireDelay = 2f;
	float fireTime = 2f;
	
	float HP = 100f;
	
	float Damage = 10f;
	
	/// <summary>
	/// e.g. num 5 puts the head at 5, the body at 6 and both tires at 7.
	/// </summary>
	void setTeamLayerNum(int num){
		_head.SortingOrder = num;
		num++;
		_body.SortingOrder = num;
		num++;
		_tire1.SortingOrder = num;
		_tire2.SortingOrder = num;
	}
	
	void Start () {
		
		itemInit();
		anim = GetComponent<Animator>();
		HPAmount = HP;
		// Each instance's ray end moves up to 0.3 either way on x, so these units stop at slightly
		// different ranges.
		EndRay.position = new Vector2(EndRay.position.x + Random.Range(-0.3f, 0.3f), EndRay.position.y);
	}
	
	void Update () {
		
		if(!LineCast() && !IsFire){
			move();
		}else if(LineCast() && !IsFire){
			firePros();
		}
	}
	
	void itemInit(){
		
		Item2 = PlayerPrefs.GetInt("item1");
		if(Item2 == 1){
			_body.color = new Color(0.32f, 0.21f, 0.02f);
			_head.color = new Color(0.95f, 0.73f, 0f);
			_tire1.color = new Color(0.32f, 0.32f, 0.32f);
			_tire2.color = new Color(0.32f, 0.32f, 0.32f);
			// Added before Start records HPAmount, so the bar's full length stands for 130 HP.
			HP += 30f;
			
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
		
		transform.Translate(new Vector2(MoveForce, 0f));
		
		anim.SetTrigger("MOVE");
		
		IsMove = true;
	}
	
	void firePros(){
		
		IsFire = true;
		
		anim.SetTrigger("IDEL");
		
		// First check one second after contact, then every three seconds.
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
	
	void fireBullet(){
		
		Vector2 pos = StartRay.transform.position;
			pos.y += 0.5f;
		GameObject BULLET = Instantiate(bullet, pos, Quaternion.identity) as GameObject;
		
		// The x part ranges from 0.4 to 0.8 and y is 1, e.g. with FireForce 200 the push is 80 to
		// 160 right and 200 up.
		BULLET.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.5f + Random.Range(-0.1f, 0.3f), 1f) * FireForce);
		
		fireEFF();
	}
	
	void fireEFF(){
		
		Vector2 pos = StartRay.transform.position;
		pos.y = pos.y + 0.5f;
		
		Instantiate(fireEff, pos, Quaternion.identity);
		
		GetComponent<AudioSource>().clip = S_fireEFF;
		GetComponent<AudioSource>().Play();
	}
	
	bool LineCast(){
		
		RaycastHit2D hitinfo = Physics2D.Linecast(StartRay.position, EndRay.position, (1 << LayerMask.NameToLayer("Enemy")));
		
		if(hitinfo){
			
			IsTarget = true;
			
			Target = hitinfo.transform.name;
			
			float Distance = Vector2.Distance(transform.position, hitinfo.transform.position);
			
			// Over 4 gives 250 and between 2 and 4 gives 200; everything else, including exactly 4
			// and anything up to 2, gives 150.
			if(Distance > 4f){
				FireForce = 250f;
			}
			
			else if(Distance < 4f &&  Distance > 2f){
				FireForce = 200f;
			}
			
			else{
				FireForce = 150f;
			}
			
			return true;
			
		}else{
			
			IsTarget = false;
			
			return false;
		}
	}

	void hited(float[] DamArr){
		// Stops hits in the 0.1 second before removal from replaying the death effects.
		if(IsDie) return;
		
		HP -= DamArr[0];
		ShowNum = (int)DamArr[0];
		
		if(HP <= 0){
			IsDie = true;
			showDamageNumber();
		
			if(DamArr[3] == 1){
				
				Vector2 critPos = transform.position;
				
				critPos.y = critPos.y + 1f;
				
				Instantiate(CriticalText, critPos, Quaternion.identity);
			}
			
			Vector2 pos = transform.position;
			pos.y += 0.1f;
			pos.x += 0.5f;
			Instantiate(desEff, pos, Quaternion.identity);
			
			Destroy(gameObject, 0.1f);
		}else{
			
			Vector2 pos = transform.position;
			pos.y += 1f;
			pos.x += 0.5f;
			
			Instantiate(hitEff, pos, Quaternion.identity);

			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			
			if(DamArr[1] >= Random.Range(0f, 1f)){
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
			
			// e.g. 130 HP after a 10 hit leaves 120, a bar x scale of about 0.92.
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
	
	void backForce(float num){
		
		transform.Translate(new Vector2(num, 0f));
	}
}
