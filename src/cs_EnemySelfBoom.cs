using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


/// <summary>
/// Suicide enemy: walks left until a "Team" object is on its ray, then flashes red and explodes.
/// </summary>
public class cs_EnemySelfBoom : MonoBehaviour
{
    //############################################
    //#
    //#   cs_Enemy 기본 변수 값 표시
    //#
    //#
    //#
    //# 0.HPBar_glean  : 체력바
    //# 1. Eff_meteorite : 이펙트 - 메테오
    //# 2. range  : 다 때릴수 있게 태그 추가해서 만들어둠(투사체 공격 바깥에서 피격판정이 없으면 타격을 입지 않게 하기 위한 코드)
    //# 3. animator  : 에니메이션
    //# 5. S_fireEFF : 자폭할때 나올 효과음
    //# 6. S_HitEFF : 맞을때 나올 효과음
    //#     
    //#
    //#
    //#
    //# 7. boom : 전멸 이펙트 및 자폭 효과 
    //# 
    //# 
    //# 
    //#
    //#
    //#
    //#
    //############################################

    public Transform HPBar;
    public string Target;

    public GameObject Eff_meteorite;
    public GameObject range;

    public float HPAmount;
    public float HPBarNum;

    public Animator anim;

    public bool IsMove = false;
    public bool IsFire = false;
    public AudioClip S_HitEFF; // 맞는 이펙트을 낼때 소리
    public AudioClip S_fireEFF; // 자폭할때 소리

    public GameObject	hitEff; // 적 캐릭터가 맞을때 나올 이펙트
    public GameObject	boomEff; // 적 캐릭터가 파괴되었을때 나오는 이펙트
    public GameObject	boomRange; // 적 캐릭터가 파괴되었을때 공격할 범위
	public tk2dTextMesh Number; //데미지를 표시해줄 텍스트

	private int ShowNum = 0;            //데미지 숫자를 보여줄 때 사용하기 위한 변수

    public tk2dSprite body;     // 적 타입01 의 몸
    public tk2dSprite boom; //자폭 여부
    public bool IsPause;   //
    private bool IsDie = false;


    public Transform startRay;
    public Transform endRay;

    private float MoveForce = -0.015f;
    public float HP = 150;
	void Start()
	{
		HPAmount = HP;
		IsFire = false;
		anim = this.GetComponent<Animator>();
	}
	void Update()
	{
		if (!IsPause)
		{
			// LineCast also starts the explosion, so it must run only while not firing; the &&
			// short-circuit skips it once IsFire is set.
			if (!IsFire &&!LineCast())
			{
				move();
			}
        }
    }
    bool LineCast()
	{
		if (!IsFire)
		{
			RaycastHit2D hit = Physics2D.Linecast(startRay.position, endRay.position, 1 << LayerMask.NameToLayer("Team"));
			if (hit)
			{
				// Started once only, because IsFire set right after blocks any further cast.
				StartCoroutine("fire");
				IsFire = true;
				return true;
			}
			else
				return false;
		}
		return false;
	}
	//정해진 레이어 넘버를 가지고(스프라이트의 레이어) 적 타입01에게 부여해준다.
	void setEnemyLayerNum(int num)
	{
		body.SortingOrder = num;
		num = num + 1;
		// The boom sprite is drawn one sorting step above the body.
		boom.SortingOrder = num;
	}

	void move()
	{
		//애니메이션 효과를 가지고 있는 애니메이터한테 이동에 대한 정보를 보내줌 (Move)
		anim.SetTrigger("MOVE");
			transform.Translate(new Vector2(MoveForce, 0));

		IsMove = true;

	}


	void changeBody01(){
		body.SetSprite("enemy1_2");
	}

	void changeBody02(){
		body.SetSprite("enemy1_1");
	}

	IEnumerator fire()
	{
		// The body darkens through three reds 0.1 s apart, then after 0.2 s the explosion appears,
		// 0.5 s after detection.
		yield return new WaitForSeconds(0.1f);
		body.color = new Color (0.32f, 0.15f, 0.08f);

		yield return new WaitForSeconds(0.1f);
		body.color = new Color (0.56f, 0.09f, 0.05f);

		yield return new WaitForSeconds(0.1f);
		body.color = new Color (1f, 0.07f, 0f);

		yield return new WaitForSeconds(0.2f);
		// Here the meteor field is switched on as a child object; on death a copy of it is
		// instantiated and switched on instead.
		Eff_meteorite.SetActive (true);

		GetComponent<AudioSource>().clip = S_fireEFF;
		GetComponent<AudioSource>().Play();

		range.SetActive (true);
		// The object is removed 0.3 s after the damage range turns on, so the range only exists
		// for that window.
		Destroy(gameObject, 0.3f);
	}

	void hited(float [] DamArr)
    {
        if (IsDie) return;
        HP = HP - DamArr[0];

        ShowNum = (int)DamArr[0];

		//체력이 0일 경우(죽는 조건)
		if (HP <= 0)
        {
            IsDie = true;
            showDamageNumber();

			Vector2 C = this.transform.position;
			C.y = C.y + 0.5f;

			GameObject Eff = Instantiate(Eff_meteorite, C, Quaternion.identity) as GameObject;
			Eff.SetActive(true);
			// Being killed before exploding drops a meteor with a maximum of 5.
			Eff.SendMessage("setMaxNum", 5);

			Destroy(gameObject, 0.1f);
		}
		else
		{
			Vector2 C = this.transform.position;
			C.y = C.y + 0.5f;

			Instantiate(hitEff, C, Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();

			//밀려남 수치 보다 0 과 1사이의 랜덤값(실제 타격 수치, 0일경우 미만/1일 경우 이상)이 낮을경우 밀려남이 발생함
			if (DamArr[1] >= Random.Range(0f, 1f))
			{
				//맞은적의 위치에 따라 이동을 다르게 해줌
				if (DamArr[2] <= this.transform.position.x)
				{
					this.transform.Translate(new Vector2(0.2f, 0));
				}
				else
				{
					this.transform.Translate(new Vector2(-0.2f, 0));
				}
			}

			showDamageNumber();

			//체력바 설정
			float tempA = HP / HPAmount;
			Vector3 tempScale = HPBar.transform.localScale;
			tempScale.x = tempA;
			HPBar.gameObject.transform.localScale = tempScale;
		}

	}

	void showDamageNumber()
	{
		Vector2 C = this.transform.position;
		C.y = this.transform.position.y + 1;
		tk2dTextMesh divNumber = Instantiate(Number, C, Quaternion.identity) as tk2dTextMesh;
		divNumber.text = ShowNum.ToString();
		divNumber.Commit();
	}

	void setIsPauseTrue()
	{
		IsPause =  true;
	}
	void setIsPauseFalse()
	{
		IsPause =  false;
	}
}
