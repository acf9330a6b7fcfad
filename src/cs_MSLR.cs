/*
 * Drives a missile unit that moves right each frame until a line cast from StartRay to EndRay hits
 * an object on the Enemy layer. It then fires on a repeating timer and stops once the cast finds
 * nothing. The object last found is kept in TargetObject, and sendDMG sends it a four-float array
 * through a hited message, the same layout that this class's own hited reads. In Start, shop flags
 * in PlayerPrefs can recolor the unit and raise its damage and fire rate.
 */
using UnityEngine;

public class cs_MSLR : MonoBehaviour {
	

	//아이템
	public int item14; 
	public int item15;
	public tk2dSprite _body;
	public tk2dSprite _head;
	public tk2dSprite _T_L;
	public tk2dSprite _T_R;
	public tk2dSprite _T_C;
	

	private float fireForce = 150f;
	private float MoveForce = 0.01f;

	public float fireDelay = 5f;
	public float fireTime = 5f;

	public Transform StartRay;
	public Transform EndRay;
	public Transform HPBar;
	public GameObject bullet;
	public GameObject CriticalText;

	public tk2dSprite caterpiller;
	private int ShowNum;

	public float HP = 200f;
	public float HPAmount;
	public float HPBarNum;
	bool IsTarget;
	bool IsFire;
	bool IsMove;
	bool IsDie;
	private float Damage = 20f;

	/// <summary>
	/// Launch direction for the next bullet, set by LineCast from the target's distance and reset
	/// to (1,1) when firing stops.
	/// </summary>
	public Vector2 fireVector = new Vector2(1f,1f);
	public string Target;
	GameObject TargetObject;
	private Animator anim;


	public AudioClip S_fireEFF;
	public AudioClip S_HitEFF;
	public GameObject fireEff;
	public GameObject hitEff;
	public GameObject desEff;

	public tk2dTextMesh Number;

	// Use this for initialization
	void Start () {
		itemInit();
		anim = GetComponent<Animator>();
		HPAmount = HP;
		// Shifts this unit's cast end by up to 0.3 either way, so where units stop varies from one
		// to the next.
		EndRay.position = new Vector2(EndRay.position.x + Random.Range(-.3f,.3f),EndRay.position.y);
	}
	
	// Update is called once per frame
	void Update () {
		// While IsFire is set, neither branch runs, so the unit neither moves nor starts a second
		// timer.
		if (!LineCast() && !IsFire)
		{
			move();
		}


		else if(LineCast() && !IsFire)
		{
			firePros();
		}
	}

	//아이템 세팅
	void setTeamLayerNum(int num)
	{
		// The head is set twice and ends at num+1. With num 10, the tracks get 10, the head and
		// wheels 11 and the body 12, so the body draws on top.
		_head.SortingOrder = num;
		caterpiller.SortingOrder = num;

		num++;
		
		_T_L.SortingOrder = num;
		_T_R.SortingOrder = num;
		_T_C.SortingOrder = num;
		_head.SortingOrder = num;

		num++;
		_body.SortingOrder = num;
	}


	void itemInit()
	{
		// GetInt returns 0 for a missing key, so the upgrade needs both flags stored as exactly 1.
		item14 =PlayerPrefs.GetInt("item14");
		item15 =PlayerPrefs.GetInt("item15");
		if(item14 == 1 && item15 == 1)
		{
			
			_body.color = new Color(0.48f,0.52f,0.15f);
			_head.color = new Color(0.95f,0.73f,0f);
			fireDelay = 3.5f;
			Damage = 26f;
		}
		else
		{
			
		}
	}
	//무브
	void move()
	{
		// Moves a fixed 0.01 per frame, so the speed depends on the frame rate.
		transform.Translate(new Vector2(MoveForce,0));
		anim.SetTrigger("MOVE");
		IsMove = true;
		
	}
	
	void ChageCaterpiller()
	{
		if(caterpiller.spriteId == 17)
		{
			caterpiller.SetSprite("8");
		}
		else
		{
			caterpiller.SetSprite("7");
		}
	}
	//파이어
	void firePros()
	{
		IsFire = true;		
		anim.SetTrigger("IDEL");
		// The first shot comes after fireTime seconds, then one every fireDelay seconds: 5 and 5
		// by default, or 5 then 3.5 with both items.
		InvokeRepeating("fire",fireTime,fireDelay);
	}

	
	void fire()
	{
		if(LineCast())
		{
			anim.SetTrigger("FIRE");
		}
		else
		{
			// CancelInvoke with no name stops every pending Invoke on this component. Clearing
			// IsFire lets Update move the unit again.
			CancelInvoke();
			fireVector = new Vector2(1f,1f);
			anim.SetTrigger("IDEL");
			IsFire = false;
		}
	}

	void fireEFF()
	{
		float offsetY = Random.Range(-0.3f,0.3f);
		float forceJitter = Random.Range(-10f,10f);
		// Force is 150 plus or minus 10. With fireVector (0.5,1.4) and a force of 155, the bullet
		// gets (77.5,217).
		float force = fireForce + forceJitter;
		Vector2 EffPos = StartRay.position;
		EffPos.y += offsetY;

		GameObject BULLET = Instantiate(bullet,EffPos,Quaternion.identity) as GameObject;
		BULLET.GetComponent<Rigidbody2D>().AddForce(fireVector*force);

		Instantiate(fireEff,EffPos,Quaternion.identity);
		GetComponent<AudioSource>().clip = S_fireEFF;
		GetComponent<AudioSource>().Play();
		
	}
	void sendDMG()
	{
		// TargetObject is what the last successful line cast hit; once destroyed it is skipped.
		if(TargetObject != null)
			TargetObject.SendMessage("hited", new float[] { Damage, 0f, transform.position.x, 0f });
		anim.SetTrigger("IDEL");
	}

	//LineCast
	bool LineCast()
	{
		
		RaycastHit2D hit = Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("Enemy"));
		if(hit)
		{

			IsTarget = true;
			Target = hit.transform.name;
			TargetObject = hit.transform.gameObject;
			float dist = Vector2.Distance(transform.position,hit.transform.position);
			// Examples: a distance of 7 gives (1,1), 5 gives (0.5,1.4) and 3 gives (0.2,1.5).
			// Exactly 6.5 or 4.5 matches no branch and keeps the previous vector.
			if(dist > 6.5)
			{
				fireVector = new Vector2(1f,1f);
			}
			else if(dist < 6.5 && dist >4.5)
			{
				fireVector = new Vector2(0.5f,1.4f);
			}
			else if(dist < 4.5)
			{
				fireVector = new Vector2(0.2f,1.5f);
			}
			return true;
		}
		IsTarget = false;
		return false;
	}

	//피격당했을때
	void hited(float[] DamArr){
		// Hits after the killing blow are ignored while the 0.1 s destroy is pending.
		if(IsDie) return;

		HP = HP - DamArr[0];

		ShowNum = (int)DamArr[0];

		if(HP <= 0){
			IsDie = true;
			
			showDamageNumber();

			Vector2 EffPos = transform.position;
			EffPos.x = EffPos.x+0.5f;
			Instantiate(desEff,EffPos,Quaternion.identity);
			
			Destroy(gameObject,0.1f);
		
		}
		else
		{
			//힛이펙트
			Vector2 EffPos = transform.position;
			EffPos.y = EffPos.y+1.3f;
			EffPos.x = EffPos.x+1f;
			Instantiate(hitEff,EffPos,Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();


			if(DamArr[1] >= Random.Range(0f,1f))
			{
				if(DamArr[2] <= transform.position.x){
					transform.Translate(new Vector2(0.2f,0));
				}else{
					transform.Translate(new Vector2(-0.2f,0));
				}
			}
			showDamageNumber();

			// The bar's x scale is the remaining share: with 200 HP, a hit of 50 gives 150/200 =
			// 0.75. The bar copies this object's y and z scale.
			float hpp = HP/HPAmount;
			Vector3 scale = transform.localScale;
			scale.x = hpp;
			HPBar.transform.localScale=scale;
		}
	}

	//데미지 표시 보여주는 함수
	void showDamageNumber()
	{
		Vector2 textPos = transform.position;
		textPos.y = transform.position.y+1.3f;
		textPos.x = textPos.x+1f;
		tk2dTextMesh getText = Instantiate(Number,textPos,Quaternion.identity) as tk2dTextMesh;
		getText.text = ShowNum.ToString ();
		getText.Commit ();
	}
	void destroy()
	{
		
	}

	void backForce(float num)
	{
		transform.Translate(new Vector2(num,0));
	}
}
