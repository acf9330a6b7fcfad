/*
 * Drives a melee enemy that walks left and charges at double speed while a line cast from StartRay
 * to EndRay finds a Team or TeamShield object. Damage is dealt on collision during a charge: the
 * other object gets backForce and hited with DamArr, and this body is pushed right, away from the
 * contact. IsSound lets the fire sound play once per charge, and each such collision resets it.
 * Incoming hits go through hited, which can also nudge the enemy away from the attacker.
 */
using UnityEngine;

public class cs_EnemyTanker2_nor : MonoBehaviour {

	public Transform StartRay;			// 射出點T
	public Transform EndRay;			// 射出後的落點		
	public Transform HPBar;
	public GameObject Eff_meteorite;
	
	float HP = 1000.0f , Damage = 20.0f;
	public float HPAmount = 0;
	public float HPBarNum;
	float MoveForce = -0.015f;		//移動距離
	public float fireDelay = 2;			//開火前延遲時間
	public float fireTime = 3;			//每次開火間隔時間
	
	bool IsTarget;				//是否有目標
	bool IsFire;				//是否正在開火
	bool IsMove;
	bool IsDie;
	bool IsSound;
	public string Target;
	GameObject TargetOBJ;
	Animator anim;
	public AudioClip S_HitEFF;
	public AudioClip S_fireEFF;
	
	public GameObject hitEff;
	public tk2dTextMesh Number;
	int ShowNum=0;
	public tk2dSprite body;		//身體
	public tk2dSprite core;		//核心
	public tk2dSprite eyes;		//眼睛
	public tk2dSprite circle1;		//環繞物1
	public tk2dSprite circle2;		//環繞物2
	public tk2dSprite circle3;		//環繞物3
	public tk2dSprite circle4;		//環繞物4
	public tk2dSprite circle5;		//環繞物5
	
	float[] DamArr = new float[4];
	public float DamForceRandom = 0.1f;
	
	public bool IsPause;
	
	void Start () {
		anim = GetComponent<Animator>();
		HPAmount = HP;
		// DamArr is built once here and reused for every outgoing hit: slot 0 is damage, slot 1 is
		// knockback chance, and slot 2 stays zero.
		DamArr[0] = Damage;
		DamArr[1] = DamForceRandom;
		DamArr[3] = Damage;
	}

	void Update () {
		if(!IsPause){
			// This runs every frame, so FIRE is triggered again and the charge step applied on
			// each frame the line finds a target.
			if(LineCast()){
				anim.SetTrigger("FIRE");
				fireMove();
				IsFire = true;
			}else{
				move();
				IsFire = false;
			}
		}
	}
	
	bool LineCast(){
		RaycastHit2D hitTeam = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("Team"));
		RaycastHit2D hitTeam2 = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("TeamShield"));
		if(hitTeam || hitTeam2)
		{
			IsTarget = true;
			Target = hitTeam ? hitTeam.transform.name : hitTeam2.transform.name;
			TargetOBJ = hitTeam ? hitTeam.transform.gameObject : hitTeam2.transform.gameObject;
			return true;
		}else
		{
			IsTarget = false;
			return false;
		}
	}
	
	/// <summary>
	/// For example, num 10 gives body 10, core 11, and eyes and all five circles 12.
	/// </summary>
	void setEnemyLayerNum(int num){
		body.SortingOrder = num;
		num++;
		core.SortingOrder = num;
		num++;
		eyes.SortingOrder= num;
		circle1.SortingOrder = num;
		circle2.SortingOrder = num;
		circle3.SortingOrder = num;
		circle4.SortingOrder = num;
		circle5.SortingOrder = num;
	}
	
	void changeEyes1(){
		eyes.SetSprite("enemy1_eye2");
	}
	
	void changeEyes2(){
		eyes.SetSprite("enemy1_eye1");
	}
	
	void move(){
		transform.Translate(new Vector2(MoveForce,0));
		anim.SetTrigger("MOVE");
		IsMove = true;
	}
	
	void fireMove(){
		if(!IsPause){
			// The charge step is MoveForce*2, i.e. 0.03 left per frame, against 0.015 when
			// walking.
			transform.Translate(new Vector2(MoveForce*2,0));
			anim.SetTrigger("FIRE");
			IsMove = true;
			if(!IsSound){
				fireEFF();
				IsSound = true;
			}
		}
	}
	void fireEFF(){
		GetComponent<AudioSource>().clip = S_fireEFF;
		GetComponent<AudioSource>().Play();
	}
	
	void sendDMG(){
		if(TargetOBJ != null) TargetOBJ.SendMessage("hited",DamArr);
	}
	
	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.layer == 15 || other.gameObject.tag == "Player" || other.gameObject.layer == 21 ){
			if(IsFire){
				// Only contact during a charge deals damage; the recoil below happens on every
				// contact with these objects.
				other.gameObject.SendMessage("backForce",-0.15f);
				other.gameObject.SendMessage("hited",DamArr);
			}
			// Pushes this body right with force (150, 0), bouncing it off the target before the
			// next charge.
			transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(3,0)*50);
			IsSound = false;
		}else{
			Debug.Log("EnemyTanker2 otherGameOBJ");
		}
	}
	
	void hited(float[] DamArr){
		if(IsDie) return;
		HP -= DamArr[0];
		ShowNum = (int)DamArr[0];
		if(HP <=0){
			IsDie = true;
			showDamageNumber();
			Vector2 tmpPos = transform.position;
			GameObject tmpMet = Instantiate(Eff_meteorite,tmpPos,Quaternion.identity)as GameObject;
			tmpMet.SendMessage("setMaxNum",10);
			Destroy(gameObject,0.1f);
		}else{
			Vector2 tmpPos2 = transform.position;
			Instantiate(hitEff,tmpPos2,Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			
			// The knockback chance equals DamArr[1], e.g. 0.2 passes a uniform [0,1] roll about
			// one time in five. The enemy then steps 0.2 away from the attacker's x: right when
			// the attacker is at or left of it.
			if(DamArr[1] >= Random.Range(0f,1.0f)){
				if(DamArr[2] <= transform.position.x){
					transform.Translate(new Vector2(0.2f,0));
				}else{
					transform.Translate(new Vector2(-0.2f,0));
				}
			}
			showDamageNumber();
			float tmp = HP/HPAmount;
			Vector3 TMPS = HPBar.transform.localScale;
			TMPS.x = tmp;
			HPBar.transform.localScale = TMPS;
		}

	}
	
	void showDamageNumber(){
		Vector2 tmppos=transform.position;
		tmppos.y = transform.position.y+1;
		
		tk2dTextMesh obj = (tk2dTextMesh)Instantiate(Number,tmppos,Quaternion.identity);
		obj.text = ShowNum.ToString();
		obj.Commit();
	}
	
	void setIsPauseTrue(){
		IsPause = true;
	}
	
	void setIsPauseFalse(){
		IsPause = false;
	}
	
	/// <summary>
	/// Applies the same rightward push as after a collision.
	/// </summary>
	void backForce(){
		transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(3,0)*50);
	}
}
