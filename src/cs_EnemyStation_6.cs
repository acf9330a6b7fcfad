/* float[]
 * [0] Demage
 * 
 * */
using UnityEngine;

/// <summary>
/// A stationary enemy whose shooting runs through its Animator. Update only sets the FIRE or IDEL
/// trigger. fire1 to fire5 each launch one bullet, and fireFinish clears the target flags.
/// </summary>
public class cs_EnemyStation_6 : MonoBehaviour {
	//check
	public bool IsTarget1;
	public bool IsTarget2;
	public bool IsFire;
	
	private float FireTime;
	private float FireDelay = 2;
	private float FireForce = 150;

	public int stageNum;
	
	private int ShowNum;
	private float HP;
	private float HPAmount;

	private GameObject GM;
	
	//col
	
	public tk2dSprite eyeSprite1;
	public tk2dSprite eyeSprite2;
	public tk2dSprite eyeSprite3;
	
	//trans
	public Transform Bullet;
	public Transform Eff_meteorite;
	public Transform hitEff;
	public Transform fireEff;
	public Transform FirePoint1;
	public Transform FirePoint2;
	public Transform FirePoint3;
	public Transform FirePoint4;
	public Transform FirePoint5;
	public Transform StartRay;
	public Transform EndRay;
	public Transform head;
	public Transform HPBar;
	
	//text
	public tk2dTextMesh Number;
	
	//Audio
	public AudioClip S_HitEFF;
	public AudioClip s_Fire;
	
	public string[] EnemyArr = new string[100];
	
	public Animator anim;
	
	//Pause
	public bool IsPause;
	bool IsDie;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		GM = GameObject.Find("GM");
		// Stages 54 to 62 set HP from 2500 to 3000 along with a FireTime. Any other stage leaves
		// HP and HPAmount at 0, so the first hit takes HP below zero and destroys the station.
		stageNum = PlayerPrefs.GetInt("currentStage");
		
		if(stageNum == 54){
			HP= 2500F;
			FireTime = 3;
		}else if(stageNum==55){
			HP = 2600F;
			FireTime = 3;
		}else if(stageNum==56){
			HP=2700F;
			FireTime = 3;
		}else if(stageNum==57){
			HP = 2800F;
			FireTime = 3;
		}else if(stageNum==58){
			HP = 2900F;
			FireTime = 2;
		}else if(stageNum==59){
			HP = 2900F;
			FireTime = 2;
		}else if(stageNum==60){
			HP = 2900F;
			FireTime = 2;
		}else if(stageNum==61){
			HP = 2900F;
			FireTime = 2;
		}else if(stageNum==62){
			HP = 3000F;
			FireTime = 2;
		}
		HPAmount = HP;
	}
	
	// Update is called once per frame
	void Update () {
		if(IsPause == false){
			LineCast();
			// LineCast only ever sets the flags to true. Once a target is seen, FIRE is set on
			// every unpaused frame until fireFinish clears both flags. IDEL is set on every frame
			// while neither flag is set.
			if(IsTarget1 == true || IsTarget2 == true){
				anim.SetTrigger("FIRE");
			}else{
				anim.SetTrigger("IDEL");
			}
		}
	}
	
	/// <summary>
	/// Resets the sighting so the next LineCast decides afresh whether the station keeps firing.
	/// </summary>
	void fireFinish(){
		IsTarget1 = false;
		IsTarget2 = false;
	}
	
	/// <summary>
	/// Shoots from FirePoint5 with damage 12. fire2 to fire5 repeat this from FirePoint4 down to
	/// FirePoint1.
	/// </summary>
	void fire1(){
		Transform BulletPref = Instantiate(Bullet,FirePoint5.transform.position,Quaternion.identity) as Transform;
		BulletPref.SendMessage("setDamage",12f);
		// x is random between -1.5 and -0.5 and y between 0.3 and 1, scaled by FireForce 150. For
		// example, x -1 and y 0.5 give (-150, 75).
		BulletPref.GetComponent<Rigidbody2D>().AddForce((new Vector2(Random.Range(-1.5f,-0.5f),Random.Range(1f,0.3f)))*FireForce);
		Instantiate(fireEff,FirePoint5.transform.position,Quaternion.identity);
		GetComponent<AudioSource>().clip = s_Fire;
		GetComponent<AudioSource>().Play();
	}

	void fire2(){
		Transform BulletPref = Instantiate(Bullet,FirePoint4.transform.position,Quaternion.identity) as Transform;
		BulletPref.SendMessage("setDamage",12f);
		BulletPref.GetComponent<Rigidbody2D>().AddForce((new Vector2(Random.Range(-1.5f,-0.5f),Random.Range(1f,0.3f)))*FireForce);
		Instantiate(fireEff,FirePoint4.transform.position,Quaternion.identity);
		GetComponent<AudioSource>().clip = s_Fire;
		GetComponent<AudioSource>().Play();
	}

	void fire3(){
		Transform BulletPref = Instantiate(Bullet,FirePoint3.transform.position,Quaternion.identity) as Transform;
		BulletPref.SendMessage("setDamage",12f);
		BulletPref.GetComponent<Rigidbody2D>().AddForce((new Vector2(Random.Range(-1.5f,-0.5f),Random.Range(1f,0.3f)))*FireForce);
		Instantiate(fireEff,FirePoint3.transform.position,Quaternion.identity);
		GetComponent<AudioSource>().clip = s_Fire;
		GetComponent<AudioSource>().Play();
	}

	void fire4(){
		Transform BulletPref = Instantiate(Bullet,FirePoint2.transform.position,Quaternion.identity) as Transform;
		BulletPref.SendMessage("setDamage",12f);
		BulletPref.GetComponent<Rigidbody2D>().AddForce((new Vector2(Random.Range(-1.5f,-0.5f),Random.Range(1f,0.3f)))*FireForce);
		Instantiate(fireEff,FirePoint2.transform.position,Quaternion.identity);
		GetComponent<AudioSource>().clip = s_Fire;
		GetComponent<AudioSource>().Play();
	}

	void fire5(){
		// This bullet and its flash take the head's current rotation instead of identity. The
		// pushing force is still given in world axes.
		Transform BulletPref = Instantiate(Bullet,FirePoint1.transform.position,head.transform.rotation) as Transform;
		BulletPref.SendMessage("setDamage",12f);
		BulletPref.GetComponent<Rigidbody2D>().AddForce((new Vector2(Random.Range(-1.5f,-0.5f),Random.Range(1f,0.3f)))*FireForce);
		Instantiate(fireEff,FirePoint1.transform.position,head.transform.rotation);
		GetComponent<AudioSource>().clip = s_Fire;
		GetComponent<AudioSource>().Play();
	}
	void LineCast(){
		// Two casts, one per layer mask: TeamShield units and Team units.
		RaycastHit2D hit = Physics2D.Linecast(StartRay.position,EndRay.position,1<<LayerMask.NameToLayer("TeamShield"));
		RaycastHit2D hit2 = Physics2D.Linecast(StartRay.position,EndRay.position,1<<LayerMask.NameToLayer("Team"));
		
		// Flags are only raised here, never lowered. fireFinish is the one place they go back to
		// false.
		if(hit){
			IsTarget1 = true;
		}
		if(hit2){
			IsTarget2 = true;
		}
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
			
			// 2500 HP after 500 damage gives 0.8 for the bar's x scale. y and z come from this
			// station's own scale.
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
	
	/// <summary>
	/// While IsPause is true, Update skips scanning and leaves the animation triggers untouched.
	/// </summary>
	void setIsPauseTrue(){
		IsPause =true;
	}
	void setIsPauseFalse(){
		IsPause =false;
	}
}
