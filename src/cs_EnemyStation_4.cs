/*
 * Runs a stationary enemy that watches a fixed line for player units, fires at them on timers
 * while any are on it, and takes hits until it is destroyed. Start picks the health pool from the
 * saved current stage. Update casts the line each frame and starts or cancels the two repeating
 * shot routines. hited subtracts damage, updates the health bar and the floating damage number,
 * and on death tells the GM object the stage is cleared. IsPause stops scanning and makes queued
 * shots skip without cancelling them.
 */
using UnityEngine;

public class cs_EnemyStation_4 : MonoBehaviour {
	//check
	bool IsTarget1;
	bool IsTarget2;
	bool IsFire;
	
	private float FireTime = 1;
	private float FireDelay = 1;
	private float FireTime2 = 1;
	private float fireDelay2 = 3;
	private float FireForce = 200;

	public int stageNum;
	
	private int ShowNum;
	private float HP;
	private float HPAmount;

	private GameObject GM;
	
	//col
	public tk2dSprite eyeSprite;
	public tk2dSprite headSprite;
	public tk2dSprite headCanonSprite;
	
	//trans
	public Transform Bullet;
	public Transform Eff_meteorite;
	public Transform hitEff;
	public Transform fireEff;
	public Transform FirePoint1;
	public Transform FirePoint2;
	public Transform FirePoint3;
	public Transform StartRay;
	public Transform EndRay;
	public Transform HPBar;
	
	//text
	public tk2dTextMesh Number;
	
	//Audio
	public AudioClip S_HitEFF;
	public AudioClip s_Fire;
	
	//Pause
	public bool IsPause;
	bool IsDie;



	// Use this for initialization
	void Start () {
		GM = GameObject.Find("GM");
		// Only stages 36 to 44 set HP. Any other stage leaves HP and HPAmount at 0, so the first
		// hit takes HP below zero and destroys the station.
		stageNum = PlayerPrefs.GetInt("currentStage");

		if(stageNum == 36){
			HP= 1500F;
		}else if(stageNum==37){
			HP = 1600F;
		}else if(stageNum==38){
			HP=1700F;
		}else if(stageNum==39){
			HP = 1800F;
		}else if(stageNum==40){
			HP = 1900F;
		}else if(stageNum==41){
			HP = 1900F;
		}else if(stageNum==42){
			HP = 1900F;
		}else if(stageNum==43){
			HP = 1900F;
		}else if(stageNum==44){
			HP = 2000F;
		}
		// HPAmount keeps the starting HP as the full-health reference for the bar ratio in hited.
		HPAmount = HP;
	}
	
	// Update is called once per frame
	void Update () {
		if(IsPause==false){
			LineCast();
			// IsFire stops fireInvoke from stacking new repeating invokes on every frame the line
			// stays blocked. Losing the target cancels both routines and clears the flag, so the
			// next sighting restarts them.
			if(IsTarget1 == true || IsTarget2 == true){
				if(IsFire==false){
					fireInvoke();
				}
			}else{
				CancelInvoke("fire");
				CancelInvoke("secondFire");
				IsFire = false;
			}
		}
	}
	
	void fireInvoke(){
		IsFire = true;
		// After a sighting, both routines first run after 1 second. fire then repeats every 1
		// second and secondFire every 3 seconds.
		InvokeRepeating("fire",FireTime,FireDelay);
		InvokeRepeating("secondFire",FireTime2,fireDelay2);
	}
	
	void fire(){
		if(IsPause != true){
			Transform BulletPref1 = Instantiate(Bullet,FirePoint1.transform.position,Quaternion.identity) as Transform;
			BulletPref1.SendMessage("setDamage",12f);
			BulletPref1.SendMessage("setDestroyTime",5f);
			// The force is a random x drawn from the given bounds and a y of 1, times FireForce
			// 200. A draw of -0.75 gives (-150, 200).
			BulletPref1.GetComponent<Rigidbody2D>().AddForce((new Vector2(Random.Range(-0.5f,-1),1))*FireForce);
			Instantiate(fireEff,FirePoint1.transform.position,Quaternion.identity);
			GetComponent<AudioSource>().clip = s_Fire;
			GetComponent<AudioSource>().Play();
			
			Transform BulletPref2 = Instantiate(Bullet,FirePoint2.transform.position,Quaternion.identity) as Transform;
			BulletPref2.SendMessage("setDamage",12f);
			BulletPref2.SendMessage("setDestroyTime",5f);
			BulletPref2.GetComponent<Rigidbody2D>().AddForce((new Vector2(Random.Range(-1.0f,-1.2f),1))*FireForce);
			Instantiate(fireEff,FirePoint2.transform.position,Quaternion.identity);
			GetComponent<AudioSource>().clip = s_Fire;
			GetComponent<AudioSource>().Play();
		}
	}
	/// <summary>
	/// Like fire, secondFire holds its shot while paused; the pending invoke goes on and fires again
	/// once unpaused.
	/// </summary>
	void secondFire(){
		if(IsPause) return;
		Transform BulletPref3 = Instantiate(Bullet,FirePoint3.transform.position,Quaternion.identity) as Transform;
		BulletPref3.SendMessage("setDamage",30f);
		BulletPref3.SendMessage("setDestroyTime",5f);
		BulletPref3.GetComponent<Rigidbody2D>().AddForce((new Vector2(Random.Range(-0.5f,-0.8f),1.5f))*FireForce);
		Instantiate(fireEff,FirePoint3.transform.position,Quaternion.identity);
		GetComponent<AudioSource>().clip = s_Fire;
		GetComponent<AudioSource>().Play();
	}
	
	void LineCast(){
		// Each cast tests one layer through its bit mask, so a unit on either TeamShield or Team
		// counts as a target.
		IsTarget1 = Physics2D.Linecast(StartRay.position,EndRay.position,1<<LayerMask.NameToLayer("TeamShield"));
		IsTarget2 = Physics2D.Linecast(StartRay.position,EndRay.position,1<<LayerMask.NameToLayer("Team"));
	}
	
	void hited(float[] DamArr){
		// IsDie stops further hits during the 0.1 second destroy delay from sending
		// stageClearResult again.
		if(IsDie) return;
		HP -= DamArr[0];
		
		// The cast drops the fraction, so 12.7 damage shows as 12.
		ShowNum = (int)DamArr[0];
		
		if(HP<=0){
			IsDie = true;
			showDamageNumber();
			Vector2 pos = transform.position;
			pos.y +=0.5f;
			Instantiate(Eff_meteorite,pos,Quaternion.identity);
			
			GM.SendMessage("stageClearResult");
			Destroy(this.gameObject,0.1f);
			
		}else{
			Vector2 pos = transform.position;
			pos.y +=0.5f;
			Instantiate(hitEff,pos,Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			showDamageNumber();
			
			// This is remaining HP over starting HP: 1500 HP after 300 damage gives 0.8. The bar's
			// x scale becomes 0.8, while y and z are copied from this station's own scale.
			float hpPoint = HP / HPAmount;
			
			Vector3 myScale = transform.localScale;
			myScale.x = hpPoint;
			
			HPBar.transform.localScale =myScale;
		
		}
	}
	
	void showDamageNumber(){
		Vector2 pos = transform.position;
		pos.y = transform.position.y + 1f;
		
		tk2dTextMesh num = Instantiate(Number,pos,Quaternion.identity)as tk2dTextMesh;
		num.text = ShowNum.ToString();
		num.Commit();
		
	}

	void setHeadSortingLayer(){

		// Flips the head and the cannon together between order 5 and -5. Any value other than 5
		// moves both to 5.
		if(headSprite.SortingOrder == 5){
			headSprite.SortingOrder=-5;
			headCanonSprite.SortingOrder =-5;
		}else{
			headSprite.SortingOrder=5;
			headCanonSprite.SortingOrder=5;
		}
		
	}
	
	void setIsPauseTrue(){
		IsPause =true;
	}
	void setIsPauseFalse(){
		IsPause =false;
	}
}
