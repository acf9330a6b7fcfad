using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy that shoots left while a "Team" object lies on its ray, and on death spawns a meteor
/// effect given a gold range and reports one kill to GM.
/// </summary>
public class cs_EnemyGold : MonoBehaviour
{

    //##############################################
    //            - 기본 변수값 표시 -
    //0. Bullet                     : Bullet
    //1. StartRay                   : 레이 캐스트 시작
    //2. EndRay                     : 레이 캐스트 끝
    //5. Eff_meteorite              : 이펙트 - 메테오
    //6. Number                     : 데미지를 표시해줄 텍스트
    //7. ShowNum                    : 공격을 당했을때 표시해줄 숫자
    //8. CriticalText               : 크리티컬 표시해줄 녀석
    //9.**************************    : --------------------------
    //10. IsTarget                 : 타겟으로 지정된 녀석이 있는지 확인할 변수값
    //11. IsFire                   : 공격을 하고 있는 상태인지 표시해줄 변수값 
    //12. IsHited                  : 데미지가 한번네 두번 들어가는걸 방지하기 위해 체크할 변수값
    //13. MoveForce                : 이동 시킬때 이동해줄 속도
    //14. ArrowForce               : 화살의 질량 FireForce로 수정
    //15. HP                       : 피 까는 변수
    //16. HPAmount                 : 피의 기본값
    //17. HPBar                    : 체력바
    //18. fireTime                 : 공격하기 전 쉬는 시간
    //19. fireDelay                : 공격 후 다음 공격까지 걸리는 시간
    //20. GoldMAX                  : 렙에 따라 생기는 골드 최대값
    //21. GoldMin                  : 렙에 따라 생기는 골드 최소값
    //22. Canon                    : BodyEye에서 캐논으로 이름 바꿈
    //23. Body                     : 몸
    //24. Eye                      : 눈
    //25. HitEff                   : 맞았을때 나올 이펙트
    //26. S_HitEFF                 : 때릴때 나올 효과음
    //27. S_Fire                   : 현재 당장 사용할 수 있는 소리가 없어서 캐논 소리로 대체함
    //29. IsPause                  : 일시 정지를 위한 변수
    //30. anim                     : 애니메이션 실행을 위한 함수

    public GameObject Bullet;
    public Transform StartRay;
    public Transform EndRay;
    public GameObject Eff_meteorite;
    public tk2dTextMesh Number;
    public GameObject CriticalText;

    private int ShowNum = 0;            
    private bool IsTarget = false;
    private bool IsFire = false;
    private bool IsHited = false;
    private float MoveForce = -0.01f;
    private float FireForce = 350f;
    public float HP = 80;
    private float HPAmount;
    private float FireTime = 2;
    private float FireDelay = 2;
    private int goldMin = 0;
    private int goldMax = 0;
    private int price = 20;
    public Animator anim;
    public tk2dSprite body;     // 적 타입01 의 몸
    public tk2dSprite eyes;     // 적 타입01의 눈
    public tk2dSprite canon;    // 적 타입01의 캐논
	public GameObject HPBar;
	public GameObject hitEff;
    public GameObject GM;           // 빈값으로 GM을 찾아줄거임
	public string HitedOBJ;
	private bool IsDie;
    public AudioClip S_HitEFF;
    public AudioClip s_Fire; // 발사 소리
    public bool IsPause;
    void Start()
    {
        //기본 체력값을 변수에 저장
        HPAmount = HP;
        //애니모지션 컨트롤러 가져오기.
        anim = this.GetComponent<Animator>();
        //GM 컴포넌트 가져오기
        GM = GameObject.Find("GM");

		IsDie = false;
        
    }
    void Update()
    {
        // While paused nothing moves or starts firing, but an already running InvokeRepeating
        // keeps calling fire, which checks IsPause itself.
        if (!IsPause)
        {
            // The target flag is refreshed every frame, so losing the target immediately stops
            // firing and resumes walking.
            LineCast();
            //타겟팅 됐다면
            if (IsTarget)
            {
                //파이어 중이 아니라면
                if (!IsFire)
                {
                    //파이어
                    fireInvoke();
                }
                //타겟팅이 아니라면
            }
            else
            {
                //움직이기
                move();
                //파이어 인보크 중지
                CancelInvoke();
                //파이어 중지
                IsFire = false;
            }
        }
    }
    // 레벨단계를 설정해준다.
	void setGoldEnemyLevel(int num)
	{
		// lv1
		if (num == 0 || num == 1)
		{
            // crown must be assigned, or these calls throw.
            crown.SetActive(false);
			// Levels 0 and 1 share the small range 2 to 5; level 2 gives 8 to 12; any other value
			// leaves the previous range, which starts at 0 and 0.
			goldMin = 2;
			goldMax = 5;
		}
		else if (num == 2) // lv2
		{
            crown.SetActive(true);
            goldMin = 8;
			goldMax = 12;
		}
		else
		{
            
        }
    }
    // 몬스터 종류 변경
    public GameObject crown;

    //정해진 레이어 넘버를 가지고(스프라이트의 레이어) 적 타입01에게 부여해준다.
    void setEnemyLayerNum(int num)
	{
		// Eyes and cannon sit one sorting step above the body, so body at 5 puts eyes and cannon
		// at 6.
		body.SortingOrder = num;
		num = num + 1;
		eyes.SortingOrder = num;
		canon.SortingOrder = num;
	}

	//적 캐릭터 타입01의 눈깜빡임 애니메이션
	void ChageEyes1()
	{
		eyes.SetSprite("enemy1_eye2");
	}
	void ChageEyes2()
	{
		eyes.SetSprite("enemy1_eye1");
	}
	void ChangeBody1()
	{
		body.SetSprite("enemy1_1");
	}
	void ChangeBody2()
	{
		body.SetSprite("enemy1_2");
	}


    //레이 캐스팅 함수
    void LineCast()
    {
        // Casting against only the "Team" layer keeps other enemies from stopping this one.
        IsTarget = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("Team"));
    }
    //이동 함수
    void move()
    {
        //적 타입01의 애니메이션 재생
        anim.SetTrigger("MOVE");
        //이동
        transform.Translate(new Vector2(MoveForce, 0));
    }
    //죽었을 때(소멸시)
    void DestroyEnemy()
    {
        //몬스터를 제거
        Destroy(gameObject);

    }
    //파이어 함수
    void fire()
    {
		// Checked here too because the repeating invoke keeps running after death or pause.
		if (!IsDie && !IsPause)
		{
			GameObject divBullet = Instantiate(Bullet, StartRay.transform.position, Quaternion.identity) as GameObject;
			// Pushes the bullet left with force 350, toward the player's side.
			divBullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 0) * FireForce);

			//발사 소리
			GetComponent<AudioSource>().clip = s_Fire;
			GetComponent<AudioSource>().Play();
		}
    }
    //파이어에 인보크 매서드
    void fireInvoke()
    {
        //파이어 중이라는걸 알려줌
        IsFire = true;
        //지정된 시간뒤에 시작하여 정해진 시간마다 반복
        InvokeRepeating("fire", FireTime, FireDelay);
    }


    //데미지를 입었을때 처리
    IEnumerator isHitedAfter(float time)
    {
        yield return new WaitForSeconds(time);
        // Clears the hit guard after a delay.
        IsHited = false;
    }



	void setHitedOBJ(string _name)
	{
		HitedOBJ = _name;
	}

    void hited(float [] DamArr)
    {
		if (IsDie) return;
		// DamArr layout as used here: [0] damage, [1] knockback chance 0 to 1, [2] attacker x, [3]
		// 1 for a critical.
		HP = HP - DamArr[0];

		ShowNum = (int)DamArr[0];

		//체력이 0일 경우(죽는 조건)
		if (HP <= 0 && !IsHited)
        {

			IsDie = true;
			IsHited = true;
			showDamageNumber();

			if(DamArr[3] == 1)
			{
				Vector2 tmepPosition = this.transform.position;
				tmepPosition.y = this.transform.position.y + 1;
				Instantiate(CriticalText, tmepPosition, Quaternion.identity);
			}
            //메테오 생성
            Vector2 C = this.transform.position;
            C.y = C.y + 0.5f;
            GameObject divEFF = Instantiate(Eff_meteorite, C, Quaternion.identity) as GameObject;
            //메테오에 골드 최대값과 최소값을 보내줌
            divEFF.SendMessage("setMaxNum", goldMax);
			divEFF.SendMessage("setMinNum", goldMin);
            //캐릭터의 스탯 누적
            if (GM != null)
            {
                GM.SendMessage("checkEnemyKill", 1);
            }
            //오브젝트를 제거해준다.
            Destroy(gameObject,0.1f);
		}
        //살아있을경우
		else
        {
            //때리는 타격 포인트
            Vector2 C = this.transform.position;
            C.y = C.y + 0.5f;
            //위치값에 히트 이펙트 생성
            Instantiate(hitEff, C, Quaternion.identity);

            GetComponent<AudioSource>().clip = S_HitEFF;
            GetComponent<AudioSource>().Play();

			//밀려남 수치 보다 0 과 1사이의 랜덤값(실제 타격 수치, 0일경우 미만/1일 경우 이상)이 낮을경우 밀려남이 발생함
			if (DamArr[1] >= Random.Range(0f, 1f))
			{
				//맞은적의 위치에 따라 이동을 다르게 해줌
				if (DamArr[2] <= this.transform.position.x)
				{
					// Knocked right when the attacker is at or left of this enemy, away from the
					// hit.
					this.transform.Translate(new Vector2(0.2f, 0));
				}
				else
				{
					this.transform.Translate(new Vector2(-0.2f, 0));
				}
			}

			showDamageNumber ();

            if(DamArr[3] == 1)
            {
				Vector2 tmepPosition = this.transform.position;
				tmepPosition.y = this.transform.position.y + 1;
				Instantiate(CriticalText, tmepPosition, Quaternion.identity);
            }

			//체력바 설정
			float tempA = HP / HPAmount;

			Vector3 tempScale = HPBar.transform.localScale;
			tempScale.x = tempA;
			HPBar.transform.localScale = tempScale;
		}
    }
    void showDamageNumber()
    {
        Vector2 C = this.transform.position;
        C.y = C.y + 1.5f;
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
