/*
 * Drives a walking enemy unit. Each Update it casts a line for Team or TeamShield targets, walking
 * while none is found and starting a repeating fire once one is. Firing pushes a single bullet
 * object left and sends it damage values by message. Damage comes in through hited as a float
 * array carrying amount, push chance, attacker x and a critical flag. Surviving units may be
 * pushed and get effects and an HP bar update, while death spawns an effect, reports a kill to GM
 * and destroys the unit. Pause messages stop Update and firing.
 */
using UnityEngine;
using System.Collections;
using System;

public class cs_Enemy1 : MonoBehaviour {


	public GameObject Bullet;					//총알
	public Transform StartRay;
	public Transform EndRay;
	public GameObject Eff_meteorite;
	public tk2dTextMesh Number;
	public GameObject CriticalText;

	/// <summary>
	/// Applied as a local x Translate on each moving frame, not scaled by time.
	/// </summary>
	private float MoveForce=-0.01f;				//이동속도
	private float FireForce=350;				//미사일 발사힘 
	private int ShowNum;
	private bool IsTarget1;						//거리
	private bool IsTarget2;						//거리
	private bool IsFire;						//발사가능

	private bool IsHited;						//피격뒤쿨타임시간동배에 추가 데미지불가능 switch
	private float HPAmount;						// HPbar;

	/// <summary>
	/// Starting HP; Start copies it to HPAmount as the bar's full value.
	/// </summary>
	public float HP=80;							//HP
	private float FireTime=2;					//미사일 발사속도 
	private float FireDelay=2;					//미사일 발사속도 
	
	public Animator anim;
	public int Speed=4;							//속도 
	public tk2dSprite body;						//몸체 스프라이트
	public tk2dSprite eyes;						//눈 스프라이트
	public tk2dSprite canon;					//대포 스프라이트
	public GameObject HPBar;					//HP 바 
	
	public GameObject hitEff;					//피격시 이펙트 
	public GameObject GM;						//GM
	public string HitedOBJ;						//맞은대상이름
	private int price=20;

	private bool IsDie;
	public AudioClip S_HitEFF;
	public AudioClip s_Fire;

	public bool IsPause;


	void Start () {
		HPAmount=HP;
		anim=GetComponent<Animator>();
		GM=GameObject.Find("GM");
		IsDie=false;

	}
	
	// Update is called once per frame
	void Update () {
		// While paused, target checks stop too. The fire invoke keeps running, but fire returns
		// early.
		if(!IsPause){
			LineCast();
			if(IsTarget1 || IsTarget2)
			{
			
			
				if(!IsFire)
				{
					fireInvoke();
				}
				
			}else{
				// Losing the target cancels every Invoke on this component and clears IsFire, so
				// the next target restarts the 2 s delay.
				move();
				CancelInvoke();
				IsFire=false;
			}
		}
	}
	

	
	private void setEnemyLayerNum(int num){

		// Body takes num while eyes and canon take num+1. With the spawner's step of 5, each
		// unit's parts sit above its body and below the next unit's body.
		body.SortingOrder=num;
		num++;
		eyes.SortingOrder=num;
		canon.SortingOrder=num;
	}
	private void ChageEyes1(){
		eyes.SetSprite("enemy1_eye2");
	}
	private void ChageEyes2(){
		eyes.SetSprite("enemy1_eye1");
	}
	private void ChangeBody1(){
		body.SetSprite("enemy1_1");
	}
	private void ChangeBody2(){
		body.SetSprite("enemy1_2");
	}
	
	private void LineCast(){
		// A target is any Team or TeamShield collider on the segment from StartRay to EndRay.
		IsTarget1=Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("Team"));
		IsTarget2=Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("TeamShield"));
	}

	private void move(){
		anim.SetTrigger("MOVE");
		transform.Translate(new Vector2(MoveForce,0));
	}
	
	private void DestroyEnemy(){
		Destroy(gameObject);
	}

	private void fire(){
	if(!IsDie && !IsPause)
		{
		// Uses the one Bullet object held in the field: it is activated, pushed left with force
		// 350, and given damage 12 and a 0.5 destroy time by message.
		Bullet.SetActive(true);
		Bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1,0) * FireForce);
		Bullet.SendMessage("setDamage",(float)12);
		Bullet.SendMessage("setDestroyTime",0.5f);
				GetComponent<AudioSource>().clip =s_Fire;
		GetComponent<AudioSource>().Play();

		}
	}
	private void fireInvoke(){
		IsFire=true;
		InvokeRepeating("fire", FireTime, FireDelay);
	}
	
	
	
	
	IEnumerator isHitedAfter(float time){
		yield return new WaitForSeconds(time);
		IsHited=false;
	}
	
	private void setHitedOBJ(string _name){
		HitedOBJ=_name;
	}
	private void hited(float[] DamArr){
		// IsDie blocks further damage during the 0.1 s before Destroy.
		if(IsDie) return;
		HP-=DamArr[0];
		ShowNum=(int)DamArr[0];
		if(HP<=0){
			IsDie=true;
			showDamageNumber();

			// A value of exactly 1 in slot 3 marks the hit as critical and shows CriticalText one
			// unit up.
			if(DamArr[3]==1f){
				Vector2 v2=transform.position;
				v2.y=transform.position.y+1;
				Instantiate(CriticalText,v2,Quaternion.identity);
			}

			Vector2 v3=transform.position;
			v3.y+=0.5f;
			GameObject clone=Instantiate(Eff_meteorite,v3,Quaternion.identity) as GameObject;
			clone.SendMessage("setMaxNum",2);
			if(GM!=null){
				// Start finds GM by name, so the reference can be null here.
				GM.SendMessage("checkEnemyKill",1);
			}
			

			Destroy(gameObject,0.1f);
		
		}
		else{

			Vector2 v2=transform.position;
			v2.y+=0.5f;
			Instantiate(hitEff,v2,Quaternion.identity);

			GetComponent<AudioSource>().clip =S_HitEFF;
			GetComponent<AudioSource>().Play();
			// Slot 1 is the push chance, so 0.1 pushes on about one surviving hit in ten. An
			// attacker at or left of this x pushes the unit 0.2 right; otherwise it moves 0.2
			// left.
			if(DamArr[1]>=UnityEngine.Random.Range(0f,1f)){
				if(DamArr[2]<=transform.position.x){
					transform.Translate(new Vector2(0.2f,0));
				}else{
					transform.Translate(new Vector2(-0.2f,0));
				}
			}		
			
			showDamageNumber();

			if(DamArr[3]==1f){
				Vector2 critPos=transform.position;
				critPos.y=transform.position.y+1;
				Instantiate(CriticalText,critPos,Quaternion.identity);
			}

			// Bar width is HP over starting HP: with 80 HP a 12 hit leaves 68, giving 0.85. Here
			// the bar keeps its own y and z scale.
			float hpRatio=HP/HPAmount;
			Vector3 v3= HPBar.transform.localScale;
			v3.x=hpRatio;
			HPBar.transform.localScale = v3;

		}
	
	}

	private void showDamageNumber(){
		Vector2 v2=transform.position;
		// The number appears 1.5 units up, above the critical text at 1 unit.
		v2.y=transform.position.y+1.5f;
		tk2dTextMesh clone=Instantiate(Number,v2,Quaternion.identity) as tk2dTextMesh;
		clone.text=ShowNum.ToString();
		clone.Commit();
	}

	private void setIsPauseTrue(){
		IsPause=true;
	}
	private void setIsPauseFalse(){
		IsPause=false;
	}
}
