using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Flamethrower enemy: walks left until a "Team" object is on its ray, then runs a fire cycle
/// driven by animation events.
/// </summary>
public class cs_EnemyMotherHelp : MonoBehaviour {


	//##############################################
    //            - 기본 변수값 표시 -
    //0. StartRay                   : 레이 캐스트 시작
    //1. EndRay                     : 레이 캐스트 끝
    //2. FirePoint                  : 발사 위치
    //3. range                      : 공격할 녀석들 체크힐 레이어에 달려서 발사 범위 체크 해줄 곳
    //4. fireEff                    : 화염 이펙트
    //5. HPBar                      : HP
    //6. Number                     : 데미지를 표시해줄 텍스트
    //7. ShowNum                    : 표시를 할 값 
    //10. IsTarget                 : 타겟으로 지정된 녀석이 있는지 확인할 변수값
    //11. IsFire                   : 공격을 하고 있는 상태인지 표시해줄 변수값 
    //13. MoveForce                : 이동 시킬때 이동해줄 속도
    //15. HP                       : 피 까는 변수
    //16. HPAmount                 : 피의 기본값
    //17. HpBarNum                 : 피 까다 이녀석 체력바 키름 ㅡㅡ;;
    //20. fireTime                 : 공격하기 전 쉬는 시간
    //21. fireDelay                : 공격 후 다음 공격까지 걸리는 시간
    //25.anim                      : 애니메이션
    //26. Target                   : 타겟이 설정되면 이름 저장
	//26. S_HitEFF                : 맞을 때 나올 효과음
	//27. S_fireEFF                : 때릴때 나올 효과음
    // hitEff                      : 맞을 때 나올 효과
    // desEff                      : 적의 체력바가 0이 됐을때 나올 이펙트
    // range                       : 공격범위는 쏘는 포스팅으로 변경했음 17.01.01



    public Transform StartRay;
    public Transform EndRay;
      public Transform FirePoint;
    public Transform HPBar;

    public float HPAmount;
    public float HPBarNum;

    private int ShowNum = 0;            //데미지 숫자를 보여줄 때 사용하기 위한 변수
    private bool IsTarget = false;       // 타깃이있는지 체크함
    private bool IsFire = false;         // 발사 중이면 이동 안하게 체크해줌
    private bool IsMove = false;
    private bool IsDie = false;

    public string Target;
    private float fireForce = 150;        //화살 쏠때 튀어나가는 방식의 힘 조절
    private float MoveForce = 0.01f;       //앞으로 나가는 힘
    public float fireDelay = 2;            // 인보크 반복
    public float fireTime = 2;             // 인보크 제작

    private Animator anim;
    public AudioClip S_fireEFF; // 화염방사기 소리
    public AudioClip S_HitEFF; // 맞을 때 소리
	public GameObject fireEff;
    public GameObject fireEff2;
	public GameObject range;
	public Transform hitEff;
	public GameObject desEff;
	public tk2dTextMesh Number;
	public tk2dSprite _sprite;

    public bool IsPause;

	private float HP = 300;
	public float Damage = 30; // 데미지

    // Use this for initialization
    void Start()
	{
        //애니메이션
        anim = this.GetComponent<Animator>();
        
		HPAmount = HP;

        //# 레이 캐스트 끝지점 값 변화(랜덤 값 추가) 
        EndRay.position = new Vector2(EndRay.position.x + Random.Range(-0.3f, 0.3f), EndRay.position.y);
	}

    // Update is called once per frame
    void Update()
	{
        if (!IsPause)
        {
            //화살을 쏠 적이 없을 경우 전진
           
            if (LineCast() == false
				&& IsFire == false)
            {
                move();  //전진 함수
            }
            else if (LineCast () == true
				&& IsFire == false)
            {
                firePros();
            }
        }
    }
    //전진 함수
    void move()
    {
        // Walks at the fixed step -0.01; the MoveForce field is not used here.
        transform.Translate(new Vector2(-0.01f, 0));
        anim.SetTrigger("MOVE");
        IsMove = true;
    }

    void firePros()
    {
		IsFire = true;
		anim.SetTrigger("IDEL");


		// Fires first after 0.5 s, then every 4 s; IsFire blocks a second InvokeRepeating until
		// fire cancels it.
		InvokeRepeating("fire", 0.5f, 4f);
    

    }

    //화염 방사기
    void fire()
    {		
		if (!IsPause)
		{
            if (LineCast())
			{
				anim.SetTrigger("FIRE");
			
			}
			else
			{
				// Once the target is gone the repeat stops and IsFire is cleared so Update can
				// walk again.
				CancelInvoke();
				anim.SetTrigger("IDEL");
				IsFire = false;
			}
		}
    }

	/// <summary>
	/// Called by the FIRE animation; turns on the damage range and flame effects until fireEFF2
	/// turns them off.
	/// </summary>
	void fireEFF()
	{
		range.SetActive(true);

		//생성되는 위치에 이펙트 생성
        fireEff.SetActive(true);
        fireEff2.SetActive(true);

        //발사 소리
        GetComponent<AudioSource>().clip = S_fireEFF;
        GetComponent<AudioSource>().Play();


	}
    void fireEFF2()
    {
        fireEff.SetActive(false);
        fireEff2.SetActive(false);
		range.SetActive(false);
    }

    //레이 캐스팅 함수
    bool LineCast()
    {
        RaycastHit2D pHit = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("Team"));
        //타격대상이 잡혔을 경우
        if (pHit)
        {
            IsTarget = true;
            Target = pHit.transform.name;

            //파이어 VFX 타격 포인터 대략적인 위치 임시 적용
            range.transform.position = pHit.transform.position;

            return true; // 타격 대상이 있다면 true 반환

        }

        IsTarget = false;
        return false;   // 없다면 false 반환
    }


    //HitScript에 의해 호출되는 KillEnemy에서 호출됨
    void hited(float[] DamArr)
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
			GameObject divEFF = Instantiate(desEff, C, Quaternion.identity) as GameObject;
			// The death effect receives only a maximum of 10 and no minimum.
			divEFF.SendMessage("setMaxNum", 10);

			Destroy(gameObject,0.1f);
		}
		else
		{
			Vector2 C = this.transform.position;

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
			HPBar.transform.localScale = tempScale;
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
