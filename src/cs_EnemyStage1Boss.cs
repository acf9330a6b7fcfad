using UnityEngine;

/// <summary>
/// Stage boss: never moves, fires every second from 2 s after start, and clears the stage on death.
/// </summary>
public class cs_EnemyStage1Boss : MonoBehaviour
{
    //#####################################################
    //#
    //#   cs_Stage1Boss 기본 변수 값 표시
    //#
    //#
    //#
    //# 0. anim  : 애니모이션 컨트롤러
    //# 1. HP : HP
    //# 2. Number : 데미지를 표시해줄 텍스트
    //# 3. S_HitEFF : 쳐맞는 효과음
    //# 4. hitEff : 쳐 맞을때 나오는 이펙트
    //#
    //#####################################################

    GameObject GM;

    private int stageNum;
    private int EnemyNum;
	private int ShowNum = 0;            //데미지 숫자를 보여줄 때 사용하기 위한 변수

    public Transform Enemy1;
    public Transform bullet;
    public Transform Eff_meteorite;
    public Transform hitEff;
	public Transform MKPoint;
	public Transform firePoint1;
	public Transform firePoint2;
	public Transform firePoint3;
    public Transform HPBar;
	public tk2dTextMesh Number; //데미지를 표시해줄 텍스트
    public AudioClip S_HitEFF; // 맞을 때 소리

    public Animator anim;

    public bool IsPause;
    bool IsDie;
    private float HP = 100;
    private float HPAmount = 100;

    private float fireForce = 100;


    void Start()
    {
        GM = GameObject.Find("GM");

        anim = this.GetComponent<Animator>();
        HPAmount = HP;
    	
        anim.SetTrigger("CHANGE");
        InvokeRepeating("fire", 2, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void fire()
    {
		if (!IsPause)
		{
			// rand is 1 to 9: 1 fires three bullets up-left, left and down-left; 3 to 6 fires one
			// bullet left; 2 and 7 to 9 fire one down-left.
			int rand = Random.Range(1, 10);
			if (rand < 2)
			{
				// Bullets are cloned as Transforms, so bullet must be a prefab with a Rigidbody2D.
				Transform divBullet0 = Instantiate(bullet, firePoint1.transform.position, Quaternion.identity) as Transform;
				divBullet0.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 1) * fireForce);

				Transform divBullet1 = Instantiate(bullet, firePoint2.transform.position, Quaternion.identity) as Transform;
				divBullet1.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 0) * fireForce);

				Transform divBullet2 = Instantiate(bullet, firePoint3.transform.position, Quaternion.identity) as Transform;
				divBullet2.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, -1) * fireForce);
			}
			else if (rand > 2 && rand < 7)
			{
				Transform divBullet1 = Instantiate(bullet, firePoint2.transform.position, Quaternion.identity) as Transform;
				divBullet1.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 0) * fireForce);
			}
			else
			{
				Transform divBullet2 = Instantiate(bullet, firePoint3.transform.position, Quaternion.identity) as Transform;
				divBullet2.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, -1) * fireForce);
			}
		}
    }

	void hited(float [] DamArr)
	{
		if (IsDie) return;
		// Knockback and critical entries in DamArr are ignored; the boss only reads damage.
		HP -= DamArr[0];
		ShowNum = (int)DamArr[0];

		//체력이 0일 경우(죽는 조건)
		if (HP <= 0)
		{
			IsDie = true;
			showDamageNumber();

			Vector2 pos = this.transform.position;
			pos.x = pos.x + 0.7f;
			pos.y = pos.y + 0.5f;
			// Three meteors are placed around the boss: (+0.7,+0.5), (0,+1.0) and (0,+0.5) from
			// its position.
			Instantiate(Eff_meteorite, pos, Quaternion.identity);
			pos.x = pos.x - 0.7f;
			pos.y = pos.y + 0.5f;
			Instantiate(Eff_meteorite, pos, Quaternion.identity);
			pos.y = pos.y - 0.5f;
			Instantiate(Eff_meteorite, pos, Quaternion.identity);
			// GM is used without a null check, so a scene without "GM" throws here; IsDie keeps
			// further hits within the 0.1 s from sending it again.
			GM.SendMessage("stageClearResult");
			Destroy(gameObject, 0.1f);
		}
		else
		{
			Vector2 pos = this.transform.position;
			pos.y += 0.5f;
			Instantiate(hitEff, pos, Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();

			showDamageNumber();

			//체력바 설정
			float tempA = HP / HPAmount;
			Vector3 tempScale = this.transform.localScale;
			tempScale.x = tempA;
			HPBar.gameObject.transform.localScale = tempScale;
		}
	}
	void showDamageNumber()
	{
		Vector2 pos = this.transform.position;
		pos.y = this.transform.position.y + 1;
		tk2dTextMesh divNumber = Instantiate(Number, pos, Quaternion.identity) as tk2dTextMesh;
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
