/*
 * Drives a shield unit with 600 HP that moves right each frame until a line cast from StartRay to
 * EndRay finds an object on the Enemy layer, then idles in place; this class has no attack. Damage
 * arrives through hited as a float array of damage, knockback chance, attacker x and crit flag. A
 * crit flag of 1 adds the CriticalText popup. An item flag in PlayerPrefs under the key item16
 * recolors the sprites in Start.
 */
using UnityEngine;

public class cs_ShieldTank : MonoBehaviour {
		
	public Transform StartRay;
	public Transform EndRay;
	public GameObject CriticalText;
	public Transform HPBar;

	public float HPAmount;
	private float HP = 600f;
	private float MoveForce = 0.008f;
	private float Damage;

	bool IsTarget;
	bool IsMove;
	bool IsDie;

	public float DamForceRandom = 0.1f;
	public string Target;
	private Animator anim;


	public AudioClip S_HitEFF;
	public GameObject hitEff;
	public GameObject desEff;

	public tk2dTextMesh Number;

	private int ShowNum;

	public  float[] DamArr = new float[4];

	//아이템
	public int Item1;
	public tk2dSprite body;
	public tk2dSprite head;
	public tk2dSprite Belt;
	public tk2dSprite Engin;
	public tk2dSprite Shield;
	public tk2dSprite tire1;
	public tk2dSprite tire2;
	public tk2dSlicedSprite HPbarSprite;


	/// <summary>
	/// With num 10, the head gets 10, the body and engine 11, and the shield, wheels and HP bar 12.
	/// </summary>
	void setTeamLayerNum(int num)
	{
		head.SortingOrder = num;


		num++;
		
		body.SortingOrder = num;
		Engin.SortingOrder = num;


		num++;

		Shield.SortingOrder = num;
		tire1.SortingOrder = num;
		tire2.SortingOrder = num;
		HPbarSprite.SortingOrder = num;
	}

	// Use this for initialization
	void Start () {
		ItemInit();
		anim = GetComponent<Animator>();
		HPAmount = HP;
		// Shifts this unit's cast end by up to 0.3 either way, so where units stop varies from one
		// to the next.
		EndRay.position = new Vector2(EndRay.position.x + Random.Range(-.3f,.3f),EndRay.position.y);

		// Slot 2, the attacker's x, is left at 0 in this field.
		DamArr[0] = Damage;
		DamArr[1] = DamForceRandom;
		DamArr[3] = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		// When the first cast misses, the unit moves; otherwise the second cast runs again and the
		// unit idles, both on every frame.
		if (!LineCast())
		{
			move();
		}
		else if(LineCast())
		{
			idel();
		}
	}
	

	
	void ItemInit()
	{	  
		// GetInt returns 0 for a missing key, so the recolor only happens when the stored value is
		// exactly 1.
		Item1 =PlayerPrefs.GetInt("item16");
		if(Item1 == 1)
		{
			body.color = new Color(0.32f,0.21f,0.02f);
			head.color = new Color(0.95f,0.73f,0f);
			Belt.color = new Color(1f,1f,1f);
			
			Shield.color = new Color(0.32f,0.21f,0.02f);
			tire1.color = new Color(0.32f,0.32f,0.32f);
			tire2.color = new Color(0.32f,0.32f,0.32f);
		}
		else
		{
			
		}
	}
	
	
	
	//무브
	void move()
	{
		transform.Translate(new Vector2(MoveForce,0));
		anim.SetTrigger("MOVE");
		IsMove = true;

	}
	
	void idel()
	{
		anim.SetTrigger("IDEL");
		IsMove = false;
	}
	
	//LineCast
	bool LineCast()
	{
		
		RaycastHit2D hit = Physics2D.Linecast(StartRay.position,EndRay.position, 1 << LayerMask.NameToLayer("Enemy"));
		if(hit)
		{
			IsTarget = true;
			Target = hit.transform.name;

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
		
		//크리티컬 여부에 따라서 DamArr[3] 1f = true - 크리티컬 
		
		if(HP <= 0){		
			IsDie = true;
			
			showDamageNumber();
			
			if(DamArr[3] == 1f)
			{
				Vector2 CritPos = transform.position;
				CritPos.y = transform.position.y+1f;
				Instantiate(CriticalText,CritPos,Quaternion.identity);
			}
			Vector2 EffPos = transform.position;
			EffPos.x = EffPos.x+0.5f;
			Instantiate(desEff,EffPos,Quaternion.identity);
			
			Destroy(gameObject,0.1f);
			
		}
		else
		{
			//힛이펙트
			Vector2 EffPos = transform.position;
			EffPos.y = EffPos.y+0.5f;
			EffPos.x = EffPos.x+0.8f;
			Instantiate(hitEff,EffPos,Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			
			
			// Knockback happens when the chance is at least a random value from 0 to 1: a chance
			// of 0.1 pushes roughly one hit in ten, by 0.2 away from the attacker's x.
			if(DamArr[1] >= Random.Range(0f,1f))
			{
				if(DamArr[2] <= transform.position.x){
					transform.Translate(new Vector2(0.2f,0));
				}else{
					transform.Translate(new Vector2(-0.2f,0));
				}
			}
			
			showDamageNumber();
			
			if(DamArr[3] == 1f)
			{
				Vector2 EffPos2 = transform.position;
				EffPos2.y = transform.position.y+1.5f;
				EffPos2.x = EffPos2.x+0.5f;
				Instantiate(CriticalText,EffPos2,Quaternion.identity);
			}
			
			// With 600 HP, a hit of 150 leaves 450/600 = 0.75 as the bar's x scale.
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
		textPos.y = transform.position.y+1f;
		textPos.x = textPos.x+0.5f;
		tk2dTextMesh getText = Instantiate(Number,textPos,Quaternion.identity) as tk2dTextMesh;
		getText.text = ShowNum.ToString ();
		getText.Commit ();
	}
	void destroy()
	{
		
	}
	
	void backForce(float num)
	{
		// Takes 0.1 off the push, so 0.3 moves 0.2 and -0.3 moves -0.4.
		float push = num - 0.1f;
		transform.Translate(new Vector2(push,0));
	}
}
