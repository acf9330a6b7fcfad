/*
 * Drives one ground unit that rolls forward until a line cast from StartRay to EndRay hits a
 * collider on the Enemy layer. It then stops and fires on a repeating timer until that cast comes
 * up empty again. Each frame, Update chooses between move and firePros, and IsFire holds the unit
 * in the firing state while the timer runs. fireBullet launches three shells whose force LineCast
 * sets from the target's distance. hited takes a four-value damage array, lowers HP, may knock the
 * unit back, shows numbers and effects, and destroys the unit at zero HP.
 */
using UnityEngine;
using System;

/// <summary>
/// BoxBottle control.
/// </summary>
public class cs_boxBottle : MonoBehaviour
{	
	public int Item3;
	public tk2dSprite _body;
	public tk2dSprite _head;
	public tk2dSprite _outter;
	public tk2dSprite _bottle1;
	public tk2dSprite _bottle2;
	public tk2dSprite _bottle3;
	public tk2dSprite _tire1;
	public tk2dSprite _tire2;	
	public tk2dSlicedSprite HPbarSprite;
	
	//胎-Raycast 起始位置
	public Transform StartRay;
	//胎-Raycast 終點位置
	public Transform EndRay;
	//bullet預置物件
	public GameObject bullet;
	//HP條
	public Transform HPBar;
	private float HPAmount; //HP的數量
	private float HPBarNum; //血條Bar的數量
	private bool IsTarget; //是否有目標
	private bool IsFire; //是否射擊
	private bool IsMove; //是否移動
	private bool IsDie;
	public string Target; //目標的名字
	private Animator anim;  //動畫

	//遠方的霰彈的
	public tk2dSprite head;
	public AudioClip S_DesEFF;	//摧毀音效
	//受攻音效
	public AudioClip S_HitEFF;
	//射擊音效
	public AudioClip S_fireEFF; //射擊音效
	//等級設定
	private float MoveForce = 0.01f;	//移動力
	/// <summary>
	/// Every LineCast hit overwrites this with 250, 200 or 150 by distance, so the 200 here only
	/// lasts until the first hit.
	/// </summary>
	private float FireForce = 200f;		//攻擊力
	private float fireDelay = 3f;		//攻擊等待
	private float fireTime = 2f;		//第一發攻擊時間
	private float HP = 200f;
	private float Damage = 10;
	//受傷特效
	public GameObject hitEff;
	//受攻特效
	public GameObject desEff;
	//爆擊用的文案
	public Transform CriticalText;
	//受攻時所顯示的文字大小與數字
	public tk2dTextMesh Number;
	private int ShowNum;
	
	//所有的動作暫停
	private bool IsPause;
	
	/// <summary> 
	/// Use this for initialization 
	/// </summary> 
	void Start () 
	{		
		// itemInit can raise HP to 260, so it runs before HPAmount copies HP; that copy is the
		// full-health value the bar divides by.
		itemInit();
		
		anim = GetComponent<Animator>();  //取得角色身上的動畫
		HPAmount = HP;  //血量儲存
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
			// LineCast runs once or twice per frame; while IsFire is true neither branch runs, so
			// only the repeating fire timer can end firing.
			if( !LineCast() && !IsFire){
				move();
			}else if( LineCast() && !IsFire ){
				firePros();
			}
		}		
	}
		
	//換層(最遠為3)
	private void setTeamLayerNum(int num)
	{
		// Parts are stacked from num upward: with num 1, the bottles get 1, head 2, body 3, and
		// the tires and HP bar 4.
		_bottle1.SortingOrder = num;
		_bottle2.SortingOrder = num;
		_bottle3.SortingOrder = num;
		
		num++;
	
		_head.SortingOrder = num;
		
		num++;
		
		_body.SortingOrder = num;	
		
		num++;
	
		_tire1.SortingOrder = num;
		_tire2.SortingOrder = num;	
		
		HPbarSprite.SortingOrder = num;
	}
	
	//道具替換
	private void itemInit()
	{		
		// GetInt returns 0 for a missing key, so without a saved 1 the default colors and 200 HP
		// stay.
		Item3 = PlayerPrefs.GetInt("item3");
		if(Item3 == 1){
			_body.color = new Color(0.32f,0.21f,0.02f);
			_head.color = new Color(1f,1f,1f);		
			_outter.color = new Color(0.32f,0.32f,0.32f);
			_bottle1.color = new Color(0.47f,0.63f,0.81f);
			_bottle2.color = new Color(0.47f,0.63f,0.81f);
			_bottle3.color = new Color(0.47f,0.63f,0.81f);
			_tire1.color = new Color(0.32f,0.32f,0.32f);
			_tire2.color = new Color(0.32f,0.32f,0.32f);
			HP = 260; //道具血量設定
		}else{
		
		}
	}
	
	//換裝
	private void changeHead(){
		head.SetSprite("28");
	}
	
	private void changeHead1(){
		head.SetSprite("27");
	}
	
	//往前進
	private void move(){
		// Moves a fixed amount along the unit's own x axis each frame, not scaled by frame time.
		transform.Translate(new Vector2(MoveForce,0));
		anim.SetTrigger("MOVE");
		IsMove = true;				
	}
	
	//開火準備
	private void firePros(){	
		IsFire = true;			
		anim.SetTrigger("IDEL");		
		// The first fire call comes fireTime (2) seconds later, then one every fireDelay (3)
		// seconds until CancelInvoke.
		InvokeRepeating("fire",fireTime,fireDelay);	
	}
	
	//開火
	private void fire(){
		if(LineCast()){
			anim.SetTrigger("FIRE");						
		}else{
			// CancelInvoke with no argument stops every pending Invoke on this component; clearing
			// IsFire lets Update move or start firing again.
			CancelInvoke();	
			anim.SetTrigger("IDEL");			
			IsFire = false;
		}
	}
	
	//射出子彈驅動
	private void fireBullet(){		
		Vector2 pos = StartRay.transform.position;
		pos.y++;
		GameObject newBullet = Instantiate(bullet,pos,Quaternion.identity)as GameObject;
		GameObject newBullet1 = Instantiate(bullet,pos,Quaternion.identity)as GameObject;
		GameObject newBullet2 = Instantiate(bullet,pos,Quaternion.identity) as GameObject;
		// Each shell's direction is random, x from 0.4 to 0.8 and y from 0.9 to 1.5, scaled by
		// FireForce; at 200 that is 80–160 by 180–300.
		newBullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.5f+UnityEngine.Random.Range(-0.1f,0.3f),1f + UnityEngine.Random.Range(-0.1f,0.5f))*FireForce); 		
		newBullet1.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.5f+UnityEngine.Random.Range(-0.1f,0.3f),1f + UnityEngine.Random.Range(-0.1f,0.5f))*FireForce); 		
		newBullet2.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.5f+UnityEngine.Random.Range(-0.1f,0.3f),1f + UnityEngine.Random.Range(-0.1f,0.5f))*FireForce); 		
		fireEFF();		
	}
	
	//射出特效驅動
	private void fireEFF(){		
		GetComponent<AudioSource>().clip=S_fireEFF;	
       	GetComponent<AudioSource>().Play();	
	}	
				
	//射線偵測
	private bool LineCast(){
		// The mask keeps only colliders on the Enemy layer, and the first such collider along the
		// line becomes the target.
		RaycastHit2D hit = Physics2D.Linecast(StartRay.position,EndRay.position,1 << LayerMask.NameToLayer("Enemy"));		
		if( hit ){			
			IsTarget = true;
			Target = hit.transform.name;
			float dis = Vector2.Distance(this.transform.position, hit.transform.position);
			// At a distance of 5 FireForce becomes 250, at 3 it becomes 200, and at 1.5 or exactly
			// 4 it falls to 150.
			if(dis > 4){
				FireForce = 250;
			}else if(dis < 4 && dis > 2.0){
				FireForce = 200;
			}else{
				FireForce = 150;
			}
			return true;
		}else{			
			IsTarget = false;
			return false;
		}
	}
	
	//受攻
	private void hited(float[] DamArr){		
		// Keeps a dead unit, still present for the 0.1 second before Destroy, from dying a second
		// time.
		if(IsDie) return;
		// DamArr holds damage at 0, knockback chance at 1, the attacker's x at 2 and a critical
		// flag (1) at 3.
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
			// Knockback happens with a probability of about DamArr[1]: at 0.1 the unit is pushed
			// 0.2 on roughly one hit in ten.
			if(DamArr[1] >= UnityEngine.Random.Range(0f,1f)){
				if(DamArr[2] <= this.transform.position.x){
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
			// The bar's x scale is the HP fraction, so a 10-damage hit on 200 full HP gives 0.95;
			// y and z come from this unit's own scale.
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
       	// ShowNum is the damage cast to int, so 18.7 shows as 18; Commit rebuilds the text mesh
       	// with the new string.
       	textMesh.text = ShowNum.ToString();		
       	textMesh.Commit();
	}
	
	//死亡
	private void destroy(){			
		
	}
		
	//擊退
	private void backForce(float num){
		transform.Translate(new Vector2(num,0));		
	}
	
	//暫停
	private void setIsPauseTrue(){
		// Pausing only stops Update; a fire timer that InvokeRepeating has already started keeps
		// calling fire.
		IsPause = true;
	}
	
	private void setIsPauseFalse(){
		IsPause = false;
	}
}
