/*
 * Runs the player's tractor hero: FixedUpdate moves it by a direction h that setRight, setLeft and
 * setStop store, and other methods handle firing, the MP-costing special, damage, death and
 * level-ups. HP and MP are kept here with their maxima startHP and startMP. Each change redraws
 * the world bars HPBar and MPBar, and the interface bars and text that Start finds by name.
 * Regeneration runs through InvokeRepeating: a 5-second tick, plus HP or MP bursts guarded by
 * IsRecoverHP and IsRecoverMP. A scene object named GM is told through SendMessage about skill and
 * fire delays, skill start and end, the end of a burst and death.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_Hero_Tracktor : MonoBehaviour {

	public float HP;
	public float MP;
	public int level;
	public GameObject HPEffect;
	public GameObject MPEffect;
	/// <summary>
	/// Size of one HP burst started by recoverlyHP, in points, given one per 0.2 s tick, so a full
	/// burst lasts about 20 s.
	/// </summary>
	private float targetHP = 100f;
	/// <summary>
	/// Size of one MP burst started by recoverlyMP, in points, given one per tick.
	/// </summary>
	private float targetMP = 150f;


	/// <summary>
	/// Current maximum MP; init and levelUP change it, and every MP bar is drawn as MP divided by
	/// this.
	/// </summary>
	private float startMP;
	/// <summary>
	/// Current maximum HP; it is an int, but HP/startHP still divides as float because HP is a
	/// float.
	/// </summary>
	private int startHP;
	private float recoverlyHPAmount;
	private float recoverlyMPAmount;
	public float MPCost;
	public float Damage;
	public float Defence;

	public float CriticalProbability;
	public float CriticalDamage;

	/// <summary>
	/// Distance moved per FixedUpdate step while h is nonzero; firing sets it to 0 and the special
	/// multiplies it, and setMoveForce or spacialEnd restore it from SetMoveForece.
	/// </summary>
	private float moveForce = 0.05f;
	private float SetMoveForece = 0.05f;
	private float Speed;
	public bool startUP;
	public bool facingRight = true;
	public bool IsRecoverHP;
	public bool IsRecoverMP;

	private Animator anim;
	private bool IsFire;
	private bool IsSpecial;
	private bool IsMove;

	public GameObject _weapon;
	public GameObject hitCheck;
	public GameObject HPBar;
	public GameObject MPBar;
	public GameObject interfaceHP;
	public GameObject interfaceMP;
	public tk2dTextMesh interfaceHPText;
	public tk2dTextMesh interfaceMPText;
	private float HPBarNum = 1f;
	private float MPBarNum = 1f;
	private float special_delay_time;
	private float fire_delay_time;


	public tk2dTextMesh Number;
	private int ShowNum;
	public GameObject GM;

	/// <summary>
	/// Horizontal input direction, -1, 0 or 1, read by Action on every fixed step.
	/// </summary>
	private float h;
	private float f;

	public GameObject CPos;

	public GameObject FireEff;
	public GameObject hitEFF1;
	public GameObject runSmog;


	public GameObject levelUP_EFF;

	private bool Dead;

	public AudioClip s_Fire;
	public AudioClip s_Spe;
	public AudioClip s_Des;
	public AudioClip s_hited;
	public AudioClip s_levelUP;


	//////아이템


	//몸체
	public Sprite colorBody;
	public Sprite colorArm;
	public Sprite colorHead;
	//타이어
	public Sprite colorTireL;
	public Sprite colorTireR;



	//파티클
	public GameObject body;
	public GameObject arm;
	public GameObject head;
	public GameObject tireL;
	public GameObject tireR;



	//스프라이트 게임오브젝트
	public SpriteRenderer bodySpr;
	public SpriteRenderer armSpr;
	public SpriteRenderer headSpr;
	public SpriteRenderer tireLSpr;
	public SpriteRenderer tireRSpr;


	/// <summary>
	/// Swaps the five part sprites for the colored set; only level 3 of levelUP calls this.
	/// </summary>
	private void setSpriteColor(){
		
		bodySpr = body.GetComponent<SpriteRenderer>();
		bodySpr.sprite = colorBody;

		armSpr = arm.GetComponent<SpriteRenderer>();
		armSpr.sprite = colorArm;

		headSpr = head.GetComponent<SpriteRenderer>();
		headSpr.sprite = colorHead;

		tireLSpr = tireL.GetComponent<SpriteRenderer>();
		tireLSpr.sprite = colorTireL;

		tireRSpr = tireR.GetComponent<SpriteRenderer>();
		tireRSpr.sprite = colorTireR;

	}
	//////////아이템
	void Start () {
		
		// init must run before the two GM messages below, because they send the delay times that
		// init assigns.
		init();
		anim = GetComponent<Animator>();

		GM = GameObject.Find("GM");
		GM.SendMessage("setPlayerSkillTime",special_delay_time);
		GM.SendMessage("setPlayerFireTime",fire_delay_time);

		interfaceHP = GameObject.Find("interfaceHP");
		interfaceMP = GameObject.Find("interfaceMP");
		GameObject HPt = GameObject.Find("HPText");
		GameObject MPt = GameObject.Find("MPText");
		interfaceHPText = HPt.GetComponent<tk2dTextMesh>();
		interfaceMPText = MPt.GetComponent<tk2dTextMesh>();
		interfaceHPText.text = HP.ToString()+"/"+startHP.ToString();
		interfaceMPText.text = MP.ToString()+"/"+startMP.ToString();
		setStartUP();
		levelUP_EFF.SetActive(false);

		// Starts the passive regen tick: the first after 1 s, then every 5 s for the object's
		// lifetime.
		InvokeRepeating("autoRecoveringHPMP",1f,5f);
	}
	//아이템 세팅
	private void setWaponDamage(int num){
		hitCheck.SendMessage("setDamage",num);
	}

	//테스트용
	void init()
	{
		// Sets the level 0 stats: 150 HP, 150 MP, an MP cost of 30 and no Defence; levelUP
		// overwrites the same fields.
		level = 0;
		special_delay_time = 10.0f;
		fire_delay_time = 2.0f;

		Dead = false;

		startHP = 150;
		startMP = 150f;
		MPCost = 30f;
		Defence = 0;

		MP = startMP;
		HP = startHP;
	}

	//레벨업
	void levelUP(int num)
	{

		// Only 1, 2 and 3 do anything. Each level refills HP and MP to its new maxima, redraws the
		// bars, sends the new delays to GM and shows the effect for 3 s. For example, level 2
		// gives 500 HP, 200 MP and Defence 100.
		if(num == 1)
		{
			level = 1;
			special_delay_time = 8.0f;
			fire_delay_time = 1.8f;
			MPCost = 27f;
			Defence = 30f;
			startHP = 300;
			startMP = 180f;
			HP = startHP;
			MP = startMP;
			heroHpMpReset();
			GM.SendMessage("setPlayerSkillTime",special_delay_time);
			GM.SendMessage("setPlayerFireTime",fire_delay_time);
			levelUP_EFF.SetActive(true);
			StartCoroutine("levelUP_EFF_Destroy");
			GetComponent<AudioSource>().clip = s_levelUP;
			GetComponent<AudioSource>().Play();
		}
		else if(num == 2)
		{
			level = 2;
			special_delay_time = 7.0f;
			fire_delay_time = 1.5f;
			MPCost = 25f;
			Defence = 100;
			startHP = 500;
			startMP = 200f;
			HP = startHP;
			MP = startMP;
			heroHpMpReset();
			GM.SendMessage("setPlayerSkillTime",special_delay_time);
			GM.SendMessage("setPlayerFireTime",fire_delay_time);
			levelUP_EFF.SetActive(true);
			StartCoroutine("levelUP_EFF_Destroy");
			GetComponent<AudioSource>().clip = s_levelUP;
			GetComponent<AudioSource>().Play();
		}
		else if(num == 3)
		{
			level = 3;
			special_delay_time = 6.0f;
			fire_delay_time = 1.2f;
			MPCost = 22f;
			Defence = 200;
			startHP = 800;
			startMP = 250f;
			HP = startHP;
			MP = startMP;
			heroHpMpReset();
			GM.SendMessage("setPlayerSkillTime",special_delay_time);
			GM.SendMessage("setPlayerFireTime",fire_delay_time);
			levelUP_EFF.SetActive(true);
			setSpriteColor();
			StartCoroutine("levelUP_EFF_Destroy");
			GetComponent<AudioSource>().clip = s_levelUP;
			GetComponent<AudioSource>().Play();
		}
		else
		{
		}
	}

	IEnumerator levelUP_EFF_Destroy()
	{
		// Hides the level-up effect 3 s after a level-up has shown it.
		yield return new WaitForSeconds(3.0f);
		levelUP_EFF.SetActive(false);
	
	}


	//히어로 hp mp reset
	void heroHpMpReset()
	{
		// The bars copy this object's scale for y and z and set x to 1, which means full.
		Vector3 hpBar = transform.localScale;
		hpBar.x = 1.0f;
		HPBar.transform.localScale=hpBar;
		interfaceHPText.text = HP.ToString()+"/"+startHP.ToString();
		interfaceHP.transform.localScale = hpBar;

		Vector3 mpBar = transform.localScale;
		mpBar.x = 1.0f;
		MPBar.transform.localScale=mpBar;
		interfaceMPText.text = MP.ToString()+"/"+startMP.ToString();
		interfaceMP.transform.localScale = mpBar;
	}


	void Update () {

	}


	float returnHP()
	{
		return HP;
	}
	void FixedUpdate()
	{
		Action();
	}

	void setMoveForce()
	{
		moveForce = SetMoveForece;
	}

	void setRight()
	{
		h = 1f;
	}

	void setLeft()
	{
		h = -1f;
	}

	void setStop()
	{
		h = 0.0f;
	}
		

	/// <summary>
	/// Called from FixedUpdate, so each step moves moveForce times h in local x. With 0.05 and h =
	/// -1, that is 0.05 to the left. Movement only happens after setStartUP and before death or
	/// stage clear.
	/// </summary>
	void Action()
	{

		if(startUP && !Dead){
			
			if(Mathf.Abs(h) > 0.0f)
			{
				transform.Translate(new Vector2(1,0)*moveForce*h);
				anim.SetFloat("MOVE",1f);
				IsMove = true;
				runSmog.SetActive(true);
			}
			if (h > 0 && !facingRight)// If the input is moving the player right and the player is facing left
			{
				Flip();		// ... flip the player.
			}
			else if (h < 0 && facingRight)// Otherwise if the input is moving the player left and the player is facing right...
			{
				Flip();	// ... flip the player.
			}
		}
		// This block sits outside the startUP and Dead check, so stopping still clears the run
		// animation and smoke after death or a clear.
		if(h == 0)
		{
			anim.SetFloat("MOVE",0f);
			IsMove =false;
			runSmog.SetActive(false);
		}
	}


	void setFire1()
	{
		if(!IsSpecial)
		{
			
			anim.SetTrigger("FIRE");
			IsFire = true;
			// Firing freezes movement until something calls setMoveForce to restore the speed.
			moveForce = 0f;
		}

	}

	void setSpecial()
	{
	


		// The special is refused while one is running or when MP is below the cost. With 40 MP and
		// a cost of 30, MP drops to 10 and the bar to 10/150.
		if(!IsSpecial && MP >= MPCost)
		{
			GM.SendMessage("setSkillTime");
			anim.SetTrigger("SPECIAL");
			MP = MP - MPCost;
			float MPBarNum = MP/startMP;

			Vector3 mpBar = transform.localScale;
			mpBar.x = MPBarNum;
			MPBar.transform.localScale=mpBar;
			interfaceMPText.text = MP.ToString()+"/"+startMP.ToString();
			interfaceMP.transform.localScale = mpBar;
		}

	}

	/// <summary>
	/// Starts input handling and sets HP to its maximum, so the world HP bar is at full scale.
	/// </summary>
	void setStartUP()
	{
		startUP = true;
		HP = startHP;

		HPBarNum = HP/startHP;
		Vector3 hpBar = transform.localScale;
		hpBar.x = HPBarNum;
		HPBar.transform.localScale=hpBar;

	}

	void specialStart()
	{
		IsSpecial = true;
		// Scales the current speed by 1.3 from whatever it is now; if a shot has set it to 0, it
		// stays 0 until spacialEnd restores it.
		moveForce = moveForce*1.3f;
		IsMove = false;

		GM.SendMessage("skillRun");
		GetComponent<AudioSource>().clip = s_Spe;
		GetComponent<AudioSource>().Play();
	}

	void spacialEnd()
	{
		moveForce = SetMoveForece;
		anim.SetTrigger("SPECIALEND");
		IsSpecial = false;

		GM.SendMessage("skillEnd");
	}

	void recoverlyHP()
	{
		// The flag stops a second burst from stacking while one is running; a burst only starts
		// below maximum HP.
		if(!IsRecoverHP)
		{
			if(HP < startHP)
			{
				// Ticks start after 0.5 s and repeat every 0.2 s until startRecoveringHP cancels
				// them.
				InvokeRepeating("startRecoveringHP",0.5f,0.2f);
				IsRecoverHP = true;
				recoverlyHPAmount = targetHP;
				HPEffect.SetActive(true);
			}	
		}

	}

	void recoverlyMP()
	{
		
		if(!IsRecoverMP)
		{
			if(MP < startMP)
			{
			InvokeRepeating("startRecoveringMP",0.5f,0.2f);
			IsRecoverMP = true;
			recoverlyMPAmount = targetMP;
			MPEffect.SetActive(true);
			}
		}
	}

	void autoRecoveringHPMP()
	{
		// Regen skips at full, and HP at zero or less; MP regenerates from 0 too. HP gains 1 and MP
		// gains 2 per tick, and MP can go past startMP by 1.
		if(HP < startHP && HP > 0)
		{
			HP++;
		
			HPBarNum = HP/startHP;
			Vector3 hpBar = transform.localScale;
			hpBar.x = HPBarNum;
			HPBar.transform.localScale=hpBar;
			int newHP = (int)HP;
			interfaceHPText.text = newHP.ToString()+"/"+startHP.ToString();
			interfaceHP.transform.localScale = hpBar;

		}


		if(MP < startMP && MP >= 0)
		{
			MP = MP + 2.0f;
		
			float MPBarNum = MP/startMP;
			Vector3 mpBar = transform.localScale;
			mpBar.x = MPBarNum;
			MPBar.transform.localScale=mpBar;
			interfaceMPText.text = MP.ToString()+"/"+startMP.ToString();
			interfaceMP.transform.localScale = mpBar;

		}
	}



	/// <summary>
	/// One burst tick gives 1 HP and uses up 1 of the remaining amount. The burst ends when the
	/// amount runs out or HP reaches startHP, and it then clears the flag, hides the effect and
	/// tells GM.
	/// </summary>
	void startRecoveringHP()
	{
		if(HP < startHP)
		{
			if(recoverlyHPAmount>0)
			{
				HP++;
				HPBarNum = HP/startHP;
				Vector3 hpBar = transform.localScale;
				hpBar.x = HPBarNum;
				HPBar.transform.localScale=hpBar;
				int newHP = (int)HP;
				interfaceHPText.text = newHP.ToString()+"/"+startHP.ToString();
				interfaceHP.transform.localScale = hpBar;
				recoverlyHPAmount--;

			}
			else
			{
			
				CancelInvoke("startRecoveringHP");
				IsRecoverHP=false;
				HPEffect.SetActive(false);
				GM.SendMessage("HPButtonFinish");
			}
		}
		else
		{
			CancelInvoke("startRecoveringHP");
			IsRecoverHP=false;
			HPEffect.SetActive(false);
			GM.SendMessage("HPButtonFinish");
		}

	}

	/// <summary>
	/// Same pattern as startRecoveringHP, for MP and recoverlyMPAmount.
	/// </summary>
	void startRecoveringMP()
	{
		if(MP < startMP)
		{
			if(recoverlyMPAmount>0)
			{
				MP++;
				float MPBarNum = MP/startMP;
				Vector3 mpBar = transform.localScale;
				mpBar.x = MPBarNum;
				MPBar.transform.localScale=mpBar;
				interfaceMPText.text = MP.ToString()+"/"+startMP.ToString();
				interfaceMP.transform.localScale = mpBar;
				recoverlyMPAmount--;
			}
			else
			{
				CancelInvoke("startRecoveringMP");
				IsRecoverMP=false;
				MPEffect.SetActive(false);
				GM.SendMessage("MPButtonFinish");
			}
		}
		else
		{
			CancelInvoke("startRecoveringMP");
			IsRecoverMP=false;
			MPEffect.SetActive(false);
			GM.SendMessage("MPButtonFinish");
		}
	
	}


	/// <summary>
	/// DamArr holds the damage, the knockback chance from 0 to 1, the attacker's x and a crit flag;
	/// slot 3 is not read here.
	/// </summary>
	void hited(float[] DamArr)
	{
		// Damage is scaled by 100/(100+Defence): with Defence 30, a hit of 20 takes 20*100/130,
		// about 15.38 HP, and shows 15.
		float DefBonus = 100/(100+Defence);
		HP = HP - DamArr[0] * DefBonus;
		ShowNum = (int)(DamArr[0] * DefBonus);

		if(DamArr[1] >= UnityEngine.Random.Range(0f,1f))
		{
			// An attacker at or left of the hero pushes it 0.2 in +x, otherwise 0.2 in -x.
			if(DamArr[2] <= transform.position.x){
				transform.Translate(new Vector2(0.2f,0));
			}else{
				transform.Translate(new Vector2(-0.2f,0));
			}
		}


		Vector2 textPos = transform.position;
		textPos.y = transform.position.y+1f;
		tk2dTextMesh getText = Instantiate(Number,textPos,Quaternion.identity) as tk2dTextMesh;
		getText.text =  ShowNum.ToString ();
		getText.Commit ();

		HPBarNum = HP/startHP;
		Vector3 hpBar = transform.localScale;
		hpBar.x = HPBarNum;
		HPBar.transform.localScale=hpBar;
		int newHP = (int)HP;
		interfaceHPText.text = newHP.ToString()+"/"+startHP.ToString();
		interfaceHP.transform.localScale = hpBar;

		Instantiate(hitEFF1,transform.position,Quaternion.identity);
		
		// HP keeps dropping after death or a clear, but only the first hit that takes HP to 0 or
		// below plays the death sound and calls Die.
		if(!Dead){
			if(HP <= 0)
			{
				moveForce = 0f;
				
				GetComponent<AudioSource>().clip = s_Des;
				GetComponent<AudioSource>().Play();
				Die();
				Dead = true;
			}
			else
			{
				GetComponent<AudioSource>().clip = s_hited;
				GetComponent<AudioSource>().Play();
			}
		}	
	}
		

	//체력바를 플립시키는 함수
	void Flip () {
		// Mirrors the hero by negating its x scale, and turns the run smoke to face the new way.
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		Vector3 effScale = levelUP_EFF.transform.localScale;
		theScale.x *= -1;
		// The effect is mirrored on every turn, so it stays in step with the hero's facing.
		effScale.x *= -1;
		transform.localScale = theScale;
		levelUP_EFF.transform.localScale = effScale;

		if(facingRight)
		{
			runSmog.transform.rotation =  Quaternion.Euler (0,270,0);
		}
		else
		{
			runSmog.transform.rotation =  Quaternion.Euler (0,90,0);
		}
	}

	//무기, 특수효과 관련 함수
	void hitCheckStart()
	{
		hitCheck.SetActive(true);
		// Passes the current level, 0 to 3, as the value for the hit checker's setDamage.
		hitCheck.SendMessage("setDamage",level);
	}
	void hitCheckEnd()
	{
		hitCheck.SetActive(false);
	}

	void CreateFireEff()
	{
		Vector2 EffPos = hitCheck.transform.position;
		// The fire effect is placed 0.5 right and 0.5 below the hit checker.
		EffPos.x = EffPos.x + 0.5f;
		EffPos.y = EffPos.y - 0.5f;
		Instantiate(FireEff,EffPos,Quaternion.identity);
	}
	void soundFireEff()
	{
		GetComponent<AudioSource>().clip = s_Fire;
		GetComponent<AudioSource>().Play();
	}

	//죽엇을때
	void Die()
	{
		GM.SendMessage("PlayerDie");
		// The object is destroyed after 0.5 s; hited sets Dead right after this call, so repeated
		// hits do not call Die again.
		Destroy(this.gameObject,0.5f);
	}
	//클리어 됏을때
	void stageClear()
	{
		anim.SetFloat("MOVE",0f);
		// Marking the hero as dead stops movement in Action and death handling in hited.
		Dead = true;
		
	}
	void backForce(float num)
	{
		transform.Translate(new Vector2(num,0));
	}

}
