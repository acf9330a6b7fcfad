/*
 * Drives a melee enemy that walks left and attacks while a line cast from StartRay to EndRay finds
 * a Team or TeamShield object. Update starts one FIRE animation per attack, guarded by IsFire, and
 * stops movement. fireEnd clears that flag, and fireEFF and fireRangeEnd switch the attack_Range
 * object on and off. When the line is clear the enemy walks again and its speed builds back up.
 * hited applies damage, knockback and critical text, and on death reports a kill to the GM object.
 */
using UnityEngine;
using System.Collections;

public class cs_Enemy_Stick : MonoBehaviour {
	
	public Transform StartRay;			// 射出點T
	public Transform EndRay;			// 射出後的落點		

	public GameObject Eff_meteorite;
	
	public tk2dTextMesh Number;
	public GameObject CriticalText;
	int ShowNum =0;
	
	
	bool IsTarget1;
	bool IsTarget2;				//是否有目標
	bool IsFire;				//是否正在開火
	bool IsHited;				//是否受到攻擊 
	float HP = 600.0f;
	int price = 20;
	float HPAmount;
	float MoveForce = -0.01f;		//移動距離
	public Animator anim;
	
	public tk2dSprite body;		//身體
	public tk2dSprite head;		//頭
	public tk2dSprite eyes;		//眼睛
	
	public GameObject HPBar;
	public GameObject hitEff;
	public GameObject fireEff;
	
	public GameObject GM;
	public string HitedOBJ;
	
	bool IsDie;
	
	public AudioClip S_HitEFF;
	public AudioClip s_Fire;
	
	public bool IsPause;
	public GameObject attack_Range;
	
	void Start () {
		HPAmount = HP;
		anim = GetComponent<Animator>();
		// GM may be missing; hited checks it for null before reporting a kill.
		GM = GameObject.Find("GM");
		IsDie = false;
		
	}

	void Update () {
		if(!IsPause){
			LineCast();
			if(IsTarget1 || IsTarget2){
				
				if(!IsFire){
					fire();
					// Attacking sets MoveForce to 0; the walk branch then ramps it back.
					MoveForce = 0.0f;
				}
			}else{
				move();
				// Speed returns by 0.0001 per frame, so from a stop it takes about 100 frames to
				// reach -0.01 again.
				if(MoveForce > -0.01f){
					MoveForce -= 0.0001f;
				}
				IsFire = false;
			}
		}
	}
	
	/// <summary>
	/// For example, num 5 gives body 5, and eyes and head 6.
	/// </summary>
	void setEnemyLayerNum(int num){
		body.SortingOrder = num;
		num++;
		eyes.SortingOrder= num;
		head.SortingOrder = num;
	}
	
	void LineCast(){
		IsTarget1 = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("Team"));
		IsTarget2 = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("TeamShield"));
	}
	
	void move(){
		anim.SetTrigger("MOVE");
		transform.Translate(new Vector2(MoveForce,0));
	}
	
	void DestroyEnemy(){
		Destroy(gameObject);
	}
	
	void fire(){
		if(!IsDie){
			if(!IsPause){
				anim.SetTrigger("FIRE");
				IsFire = true;
			}
		}
	}
	
	void fireEnd(){
		IsFire = false;
	}
	
	void fireEFF(){
		// attack_Range stays active until fireRangeEnd turns it off.
		attack_Range.SetActive(true);
		Vector3 tmpEffpos = transform.position;
		tmpEffpos.x += -1.5f;
		tmpEffpos.y += -0.5f;
		Instantiate(fireEff,tmpEffpos,Quaternion.identity);
		GetComponent<AudioSource>().clip = s_Fire;
		GetComponent<AudioSource>().Play();
	}
	
	void fireRangeEnd(){
		attack_Range.SetActive(false);
	}
	
	/// <summary>
	/// When run as a coroutine, clears IsHited after the given number of seconds.
	/// </summary>
	IEnumerator isHitedAfter(float time) {
		yield return new WaitForSeconds(time);
			IsHited = false;
	}
	
	void setHitedOBJ(string _name){
		HitedOBJ = _name;
	}
	
	void hited(float[] DamArr){
		if(IsDie) return;
		HP -= DamArr[0];
		ShowNum = (int)DamArr[0];
		if(HP <=0){
			IsDie = true;
			showDamageNumber();
			// A slot 3 value of 1 marks a critical hit and adds the CriticalText popup.
			if(DamArr[3] == 1){
				Vector2 tmppos=transform.position;
				tmppos.y = transform.position.y+1;
				Instantiate(CriticalText,tmppos,Quaternion.identity);
			}
			Vector2 tmpPos = transform.position;
			GameObject tmpMet = Instantiate(Eff_meteorite,tmpPos,Quaternion.identity)as GameObject;
			tmpMet.SendMessage("setMaxNum",5);
			if(GM != null){
				GM.SendMessage("checkEnemyKill",1);
			}
			// The short delay lets the effects and damage number spawn before removal; IsDie turns
			// away extra hits in this window.
			Destroy(gameObject,0.1f);
		}else{
			
			Vector2 tmpPos2 = transform.position;
			tmpPos2.y +=0.5f;
			Instantiate(hitEff,tmpPos2,Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			
			
			// The knockback chance equals DamArr[1]; the step of 0.2 goes away from the attacker's
			// x in DamArr[2].
			if(DamArr[1] >= Random.Range(0f,1.0f)){
				if(DamArr[2] <= transform.position.x){
					transform.Translate(new Vector2(0.2f,0));
				}else{
					transform.Translate(new Vector2(-0.2f,0));
				}
			}
			showDamageNumber();
			if(DamArr[3] == 1){
				Vector2 tmppos=transform.position;
				tmppos.y = transform.position.y+1;
				Instantiate(CriticalText,tmppos,Quaternion.identity);
			}
			float tmp = HP/HPAmount;
			Vector3 TMPS = HPBar.transform.localScale;
			TMPS.x = tmp;
			HPBar.transform.localScale = TMPS;
		}

	}
	
	void showDamageNumber(){
		Vector2 tmppos=transform.position;
		// Placed 1.5 units up, higher than the 1 unit the other enemies use.
		tmppos.y = transform.position.y+1.5f;
		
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
}
