/*
 * Controls a twin-launcher tank that advances until a line cast toward EndRay hits a collider on
 * the Enemy layer, then fires on a repeating timer. Each volley spawns two projectiles, one at
 * each fire point, with a force that LineCast sets from the target's distance, and a muzzle effect
 * at both points. hited reads a four-value damage array to lower HP, perhaps knock the tank back,
 * show effects and numbers, and destroy the tank at zero HP. Update has no pause check, so it
 * moves or starts firing on every frame where IsFire is false.
 */
using UnityEngine;
using System;

/// <summary>
/// DoubleBazooTank control.
/// </summary>
public class cs_doubleBazooTank : MonoBehaviour
{	
	public tk2dSprite _head;
	public tk2dSprite _body;
	public tk2dSprite _gun;
	public tk2dSprite _engin;
	public tk2dSprite _tire1;
	public tk2dSprite _tire2;
	public int Item2;
	
	//胎-Raycast 起始位置
	public Transform StartRay;
	//胎-Raycast 終點位置
	public Transform EndRay;
	////FirePointer
	public Transform firePoint1;
	public Transform firePoint2;
	//bullet預置物件
	public Transform bullet;//MissileB
	
	//血條參數
	public float HPAmount; //HP的數量
	public float HPBarNum; //血條Bar的數量	
	public Transform HPBar;
	public tk2dSlicedSprite HPbarSprite;
	private bool IsTarget; //是否有目標
	private bool IsFire; //是否射擊
	private bool IsMove; //是否移動
	private bool IsDie;
	public string Target; //目標的名字
	private Animator anim;  //動畫

	//射撃音效
	public AudioClip S_fireEFF;
	//摧毀音效
	public AudioClip S_DesEFF;
	//受攻音效
	public AudioClip S_HitEFF;
	//射擊特效
	public Transform fireEff;
	//受傷特效
	public Transform hitEff;
	//受攻特效
	public Transform desEff;
	//爆擊用的文案
	public Transform CriticalText;
	//受攻時所顯示的文字大小與數字
	public tk2dTextMesh Number;
	private int ShowNum;
	
	//等級設定
	private float MoveForce = 0.008f;	//移動力
	/// <summary>
	/// LineCast hits replace this with 250, 200 or 150, so 500 applies only until the first hit
	/// whose distance is not exactly 4.5 or 5.5.
	/// </summary>
	private float FireForce = 500f;		//攻擊力
	private float fireDelay = 2f;		//攻擊等待
	private float fireTime = 2f;		//第一發攻擊時間	
	private float HP = 250f;
	private float Damage = 20;
	/// <summary> 
	/// Use this for initialization 
	/// </summary> 
	void Start () 
	{		
		// itemInit may add 30 HP (250 to 280), so it comes before the copy into HPAmount.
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
		// IsFire blocks both branches while the fire timer is active; otherwise the tank either
		// moves or starts the timer.
		if( !LineCast() && !IsFire){
			move();
		}else if( LineCast() && !IsFire ){
			firePros();
		}
	}
		
	//換層(最遠為3)
	private void setTeamLayerNum(int num)
	{
		// With num 1, the head gets 1, the gun and body 2, and the tires and HP bar 3.
		_head.SortingOrder = num;
		
		num++;
		
		_gun.SortingOrder = num;
		_body.SortingOrder = num;	
		
		num++;
		
		_tire1.SortingOrder = num;
		_tire2.SortingOrder = num;	
		
		HPbarSprite.SortingOrder = num;
	}
	
	//道具替換
	private void itemInit()
	{		
		// A saved 1 under item19 recolors all six parts and adds 30 HP.
		Item2 = PlayerPrefs.GetInt("item19");
		if(Item2 == 1){
			_head.color = new Color(0.42f,0.4f,0.4f);
			_body.color = new Color(0.95f,0.73f,0f);	
			_gun.color = new Color(0.96f,0.78f,0.52f);	
			_engin.color = new Color(0.95f,0.73f,0f);
			_tire1.color = new Color(0.32f,0.32f,0.32f);
			_tire2.color = new Color(0.32f,0.32f,0.32f);						
			HP += 30;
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
		IsFire = true;			
		anim.SetTrigger("IDEL");		
		// The first volley comes 2 seconds after the target appears, then one every 2 seconds.
		InvokeRepeating("fire",fireTime,fireDelay);	
	}
	
	//開火
	private void fire(){
		if(LineCast()){
			anim.SetTrigger("FIRE");			
		}else{
			// Stops every pending Invoke on this component and clears IsFire so that Update
			// resumes moving.
			CancelInvoke();	
			anim.SetTrigger("IDEL");			
			IsFire = false;
		}
	}
	
	//射出子彈驅動
	private void fireBullet(){		
		
		Transform newBulletPre = Instantiate(bullet,firePoint1.transform.position,Quaternion.identity) as Transform;	
		Transform newBulletAft = Instantiate(bullet,firePoint2.transform.position,Quaternion.identity) as Transform;	

		// Both shells get x 1.2 and a y from 0.4 to 0.8, times FireForce; at 200 that is 240 by
		// 80–160.
		newBulletPre.GetComponent<Rigidbody2D>().AddForce(new Vector2(1.2f,0.5f+UnityEngine.Random.Range(-0.1f,0.3f))*FireForce); 
		newBulletAft.GetComponent<Rigidbody2D>().AddForce(new Vector2(1.2f,0.5f+UnityEngine.Random.Range(-0.1f,0.3f))*FireForce); 

		fireEFF();
	}
	
	//射出特效驅動
	private void fireEFF(){		
		// A muzzle effect appears at each fire point, one for each shell.
		Instantiate(fireEff,firePoint1.transform.position,Quaternion.identity);
		Instantiate(fireEff,firePoint2.transform.position,Quaternion.identity);		
		GetComponent<AudioSource>().clip=S_fireEFF;	
       	GetComponent<AudioSource>().Play();	
	}
			
	//射線偵測
	private bool LineCast(){
		RaycastHit2D hit = Physics2D.Linecast(StartRay.position,EndRay.position,1 << LayerMask.NameToLayer("Enemy"));		
		if( hit ){			
			IsTarget = true;
			Target = hit.transform.name;
			float dis = Vector2.Distance(this.transform.position, hit.transform.position);
			// At 6 FireForce becomes 250, at 5 it becomes 200 and at 3 it becomes 150; at exactly
			// 4.5 or 5.5 no branch matches and the previous value stays.
			if(dis > 5.5){
				FireForce = 250;
			}else if(dis < 5.5 && dis > 4.5){
				FireForce = 200;
			}else if(dis < 4.5){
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
		// Returns at once after death, so a tank waiting for Destroy is not killed twice.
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
			// The death effect is placed 0.5 right of the tank at its own height, lower than the
			// hit effect.
			Vector2 pos = this.transform.position;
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
			// An attacker at or left of this unit moves it +0.2, away from it, otherwise -0.2.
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
			// A 20-damage hit on 250 full HP gives 230/250 = 0.92 as the bar's x scale.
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
       	// Shows the damage truncated to an int; Commit rebuilds the mesh so the new number
       	// appears.
       	textMesh.text = ShowNum.ToString();		
       	textMesh.Commit();
	}
	
	//死亡
	private void destroy(){		
		
	}
}
