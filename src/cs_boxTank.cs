/*
 * Controls a tank that advances until a line cast toward EndRay finds a collider on the Enemy
 * layer, then fires on a repeating timer while the cast keeps hitting. It deals damage directly:
 * LineCast remembers the hit object, and sendDMG sends that object a four-value array through
 * SendMessage("hited"). This tank's own hited reads the same array layout to subtract HP, perhaps
 * knock the tank back, show effects and numbers, and destroy it at zero HP. Update, firePros and
 * fire share IsFire so that only one fire timer runs at a time.
 */
using UnityEngine;
using System;

/// <summary>
/// BoxTank control.
/// </summary>
public class cs_boxTank : MonoBehaviour
{	
	public int Item2;
	public tk2dSprite _body;
	public tk2dSprite _outter;
	public tk2dSprite _head;
	public tk2dSprite _tire1;
	public tk2dSprite _tire2;
	public tk2dSprite _gun;
	
	//胎-Raycast 起始位置
	public Transform StartRay;
	//胎-Raycast 終點位置
	public Transform EndRay;
	//HP條
	public Transform HPBar;
	private float HPAmount; //HP的數量
	private float HPBarNum; //血條Bar的數量
	private bool IsTarget; //是否有目標
	private bool IsFire; //是否射擊
	private bool IsMove; //是否移動
	private bool IsDie;
	public string Target; //目標的名字
	private GameObject TargetObject;
	private Animator anim;  //動畫

	//射擊音效
	public AudioClip S_fireEFF;	
	//摧毀音效
	public AudioClip S_DesEFF;
	//受攻音效
	public AudioClip S_HitEFF;
	//射擊特效
	public GameObject fireEff;
	//受傷特效
	public GameObject hitEff;
	//受攻特效
	public GameObject desEff;
	//爆擊用的文案
	public GameObject CriticalText;
	//受攻時所顯示的文字大小與數字
	public tk2dTextMesh Number;
	private int ShowNum;
	//數值用
 	private float MoveForce = 0.012f;	//移動力
	private float fireDelay = 1f;		//攻擊等待
	private float fireTime = 1f;		//第一發攻擊時間	
	private float HP = 300f;
	private float Damage = 18f;
	private float DamForceRandom = 0.1f;
	//所有的動作暫停
	private bool IsPause;
	//回傳建構陣列
	private float[] DamArr = new float[4];
	
	/// <summary> 
	/// Use this for initialization 
	/// </summary> 
	void Start () 
	{		
		// itemInit may set fireDelay to 1.5, which firePros later passes to InvokeRepeating, so it
		// has to run before any firing.
		itemInit();
		anim = GetComponent<Animator>();  //取得角色身上的動畫
		HPAmount = HP;  //血量儲存
		DamArr[0] = Damage;
		DamArr[1] = DamForceRandom;
		DamArr[3] = 0f;//非爆擊
		//射線雷達
		EndRay.position = new Vector2(EndRay.position.x + UnityEngine.Random.Range(-0.3f,0.3f),EndRay.position.y);
    }
	
	/// <summary> 
	/// Update is called once per frame 
	/// </summary> 
	void Update ()
	{		
		//暫停中不予動作
		if(!IsPause){
			if( !LineCast() && !IsFire){
				move();
			}else if( LineCast() && !IsFire ){
				// IsFire is set here, before firePros, so no later frame starts a second timer.
				IsFire = true;
				firePros();
			}
		}
	}
		
	//換層(最遠為3)
	private void setTeamLayerNum(int num)
	{	
		// With num 1, the head and gun get 1, the body 2, the outer shell 3 and the tires 4.
		_head.SortingOrder = num;
		_gun.SortingOrder = num;
		num++;
	
		_body.SortingOrder = num;	
		
		num++;
		
		_outter.SortingOrder = num;	
		
		num++;
		
		
		_tire1.SortingOrder = num;
		_tire2.SortingOrder = num;	
	}
	
	//道具替換
	private void itemInit()
	{		
		// A saved 1 under item2 recolors the tank and slows firing from one call per second to one
		// per 1.5 seconds.
		Item2 = PlayerPrefs.GetInt("item2");
		if(Item2 == 1){
			_body.color = new Color(0.32f,0.21f,0.02f);
			_head.color = new Color(1f,1f,1f);		
			_outter.color = new Color(0.32f,0.32f,0.32f);
			_tire1.color = new Color(0.32f,0.32f,0.32f);
			_tire2.color = new Color(0.32f,0.32f,0.32f);
			fireDelay = 1.5f; //攻擊等待設定
		}else{
		
		}
	}
	
	//往前進
	private void move(){
		transform.Translate(new Vector2(MoveForce,0));
		anim.SetTrigger("MOVE");
		IsMove = true;				
	}
	
	//開火準備
	private void firePros(){		
		anim.SetTrigger("IDEL");		
		// The first fire call comes after 1 second, then one every fireDelay seconds.
		InvokeRepeating("fire",fireTime,fireDelay);	
	}
	
	//開火
	private void fire(){
		if(LineCast()){
			anim.SetTrigger("FIRE");						
		}else{
			// Stops every pending Invoke on this component, so the timer ends once the target
			// leaves the ray.
			CancelInvoke();	
			anim.SetTrigger("IDEL");			
			IsFire = false;
		}
	}
	
	//射出特效驅動
	private void fireEFF(){		
		Vector2 pos = StartRay.transform.position;
		Instantiate(fireEff,pos,Quaternion.identity);
		//音效
		GetComponent<AudioSource>().clip=S_fireEFF;	
       	GetComponent<AudioSource>().Play();	
	}	
			
	//回傳給目標
	private void sendDMG(){
		// Slot 2 tells the receiver where the attacker stands; hited compares it with its own x to
		// pick the knockback direction.
		float tPosX = this.transform.position.x;
		DamArr[2] = tPosX; //方向的位置 
		// TargetObject is what the ray hit. Once it is destroyed, no damage is sent.
		if(TargetObject!=null){					
			TargetObject.SendMessage("hited",DamArr);	
		}
		anim.SetTrigger("IDEL");
	}
	
	//射線偵測
	private bool LineCast(){
		RaycastHit2D hit = Physics2D.Linecast(StartRay.position,EndRay.position,1 << LayerMask.NameToLayer("Enemy"));		
		if( hit ){			
			IsTarget = true;
			Target = hit.transform.name;
			// TargetObject is only replaced on a hit; a miss leaves the previous object in place.
			TargetObject = hit.transform.gameObject;
			return true;
		}else{			
			IsTarget = false;
			return false;
		}
	}
	
	//受攻
	private void hited(float[] DamArr){		
		// Returns at once after death, so a tank waiting for Destroy takes no further hits or
		// effects.
		if(IsDie) return;
		HP -= DamArr[0];
		ShowNum = (int)DamArr[0];
		if(HP <= 0){							
			IsDie = true;
			showDamageNumber();		
			if(DamArr[3] == 1){					
				Vector2 posc = this.transform.position;
				posc.y = this.transform.position.y + 1f;				
				Instantiate(CriticalText,posc,Quaternion.identity);	
			}
			Vector2 pos = this.transform.position;
			pos.y += 0.5f;
			pos.x += 0.5f;
			Instantiate(desEff,pos,Quaternion.identity);		
			Destroy(this.gameObject,0.1f);
		}else{
			Vector2 pos = this.transform.position;
			pos.y++;	
			pos.x += 0.5f;		
			Instantiate(hitEff,pos,Quaternion.identity);
			GetComponent<AudioSource>().clip=S_HitEFF;	
        	GetComponent<AudioSource>().Play();
			// A DamArr[1] of 0.1 gives roughly a one-in-ten chance of knockback.
			if(DamArr[1] >= UnityEngine.Random.Range(0f,1f)){
				if(DamArr[2] <= this.transform.position.x){
					// An attacker at or left of this unit moves it +0.2, away from it, as in
					// cs_boxBottle.
					transform.Translate(new Vector2(0.2f,0));
				}else{
					transform.Translate(new Vector2(-0.2f,0));					
				}			
			}
			
			showDamageNumber();		
			if(DamArr[3] == 1){					
				Vector2 posc = this.transform.position;
				posc.y += 1.5f;
				posc.x += 0.5f;
				Instantiate(CriticalText,posc,Quaternion.identity);	
			}
			// An 18-damage hit on 300 full HP gives 282/300 = 0.94 as the bar's x scale.
			float Amount = HP /  HPAmount;	            
           	Vector3 scale = this.transform.localScale;
	        scale.x = Amount;	
	        HPBar.transform.localScale = scale;	
		}	
	}

	//顯示傷害數字
	private void showDamageNumber(){
		Vector2 pos = this.transform.position;
		pos.y++;
		pos.x += 0.5f;
		tk2dTextMesh textMesh = Instantiate(Number, pos, Quaternion.identity) as tk2dTextMesh;			
       	textMesh.text = ShowNum.ToString();		
       	textMesh.Commit();
	}
	
	//死亡
	private void destroy(){		
		
	}
		
	//擊退
	private void backForce(float num){
		// Takes 0.05 off the requested push, so 0.2 becomes 0.15 and 0.05 produces no movement.
		float tNum = num-0.05f;
		transform.Translate(new Vector2(tNum,0));		
	}
	
	//暫停
	private void setIsPauseTrue(){
		// Pausing stops Update only; a fire timer already running keeps going.
		IsPause = true;
	}
	
	private void setIsPauseFalse(){
		IsPause = false;
	}
}
