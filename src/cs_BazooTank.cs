/*
 * Drives a ground unit that rolls right until a linecast from StartRay to EndRay finds an object
 * on the Enemy layer, then stops and fires on a timer. Update chooses between move and firePros.
 * firePros sets IsFire, which freezes Update, and schedules fire. fire plays the "FIRE" trigger
 * while the enemy stays on the line, and once the line is empty it cancels itself and clears
 * IsFire. LineCast also sets FireForce by range before fireBullet launches a rigidbody shell, and
 * hited takes the damage array, updates HP, the bar, knockback and popups, and destroys the unit
 * at zero.
 */
using UnityEngine;

public class cs_BazooTank : MonoBehaviour {

    public int Item2;

    public Transform StartRay;
	public Transform EndRay;

    public Transform firePoint;
    public GameObject bullet;
    public Transform HPBar;
    public float HPAmount;
    public float HPBarNum;
    private bool IsTarget;
    private bool IsFire;
    private bool IsMove;
    private bool IsDie;
	public string Target;
	private Animator anim;

    public AudioClip S_fireEFF;
    public AudioClip S_DesEFF;
    public AudioClip S_HitEFF;
    public GameObject fireEff;
	public GameObject hitEff;
    public GameObject desEff;
    public GameObject CriticalText;
    public tk2dTextMesh Number;
    private int ShowNum;
    public tk2dSprite _head;
    public tk2dSprite _body;
    public tk2dSprite _gun;
    public tk2dSprite _tire1;
    public tk2dSprite _tire2;
    public tk2dSlicedSprite  HPbarSprite;

	private float MoveForce = 0.008f;
    private float FireForce = 500f;
	private float fireDelay= 2;
	private float fireTime = 2;

    private float HP = 250f;
    public float Damage = 20f;






    /// <summary>
    /// Layers the sprites from one base value: head at num, body and gun at num+1, tires and HP bar
    /// at num+2. For example, 10 gives 10, 11 and 12, so the tires and bar draw over the head.
    /// </summary>
    void setTeamLayerNum(int num)
    {
        _head.SortingOrder = num;
        num++;
        _body.SortingOrder = num;
        _gun.SortingOrder = num;
         num++;
        _tire1.SortingOrder = num;
        _tire2.SortingOrder = num;
        HPbarSprite.SortingOrder = num;
    }

	/// <summary>
	/// itemInit must run before HPAmount is copied, so the bar's full value includes the item bonus
	/// (280 instead of 250).
	/// </summary>
	void Start () {
        itemInit();
		anim = GetComponent<Animator>();
		HPAmount = HP;
		// Shifts the ray's end by a random amount between -0.3 and 0.3 on x, so each unit's
		// detection reach differs slightly.
		EndRay.position = new Vector2(EndRay.position.x + Random.Range(-0.3f, 0.3f),EndRay.position.y);
	}
	
	
	void Update () {
		// While IsFire is true neither branch runs, so the unit stands still until fire clears the
		// flag.
		if (!LineCast() && !IsFire) {
			move ();
		}
		else if (LineCast() && !IsFire)
        {
            firePros ();
		}	
	}




    void itemInit()
    {
        // A stored 1 under "item18" recolors the parts and adds 30 HP. Any other value, including
        // the 0 that GetInt returns for a missing key, keeps the base look and 250 HP.
        Item2 = PlayerPrefs.GetInt("item18");
        if (Item2 == 1)
        {
            _head.color = new Color(0.32f, 0.21f, 0.02f);
            _body.color = new Color(0.27f, 0.24f, 0.24f);
            _gun.color = new Color(0.96f, 0.78f, 0.52f);
            _tire1.color = new Color(0.32f, 0.32f, 0.32f);
            _tire2.color = new Color(0.32f, 0.32f, 0.32f);
            HP += 30;
        }
        else
        {

        }
    }


    void move()
    {
        // Steps a fixed 0.008 along local x each frame, so travel speed follows the frame rate.
        transform.Translate(new Vector2(MoveForce, 0));
        anim.SetTrigger("MOVE");
        IsMove = true; 
    }

    void firePros()
    {
        IsFire = true;
        anim.SetTrigger("IDEL");
        // The first call comes after fireTime (2 s) and then every fireDelay (2 s). IsFire is set
        // first so Update cannot schedule a second repeat.
        InvokeRepeating("fire", fireTime, fireDelay);
    }

    void fire()
    {
        if (LineCast())
        {
            anim.SetTrigger("FIRE");    
        }
        else
        {
            // CancelInvoke with no arguments stops every pending Invoke on this component,
            // including the repeating fire.
            CancelInvoke();
            anim.SetTrigger("IDEL");
            IsFire = false;
        }
    }

    void fireBullet()
    {
        var eff = Instantiate(bullet, firePoint.transform.position, Quaternion.identity) as GameObject;
        // The launch vector is (1.2, 0.5 + r) with r between -0.1 and 0.3, scaled by FireForce. At
        // force 200 that gives (240, 80..160).
        eff.GetComponent<Rigidbody2D>().AddForce(new Vector2(1.2f, 0.5f + Random.Range(-0.1f, 0.3f)) * FireForce);
        fireEFF();
    }

    void fireEFF()
    {
        Instantiate(fireEff, firePoint.transform.position, Quaternion.identity);
        GetComponent<AudioSource>().clip = S_fireEFF;
        GetComponent<AudioSource>().Play();
    }

    bool LineCast()
    {
        RaycastHit2D hit = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("Enemy"));
        if (hit)
        {
            IsTarget = true;
			Target = hit.transform.name;
            // Beyond 5.5 the force is 250, between 4.5 and 5.5 it is 200, and under 4.5 it is 150.
            // A distance of exactly 5.5 or 4.5 matches no branch and leaves FireForce at its
            // previous value.
            float distanceToTarget = Vector2.Distance(transform.position, hit.transform.position);
            //적이 가까워질수록 발사체의 힘을 조금씩 약화(탄피가 무게가 있으므로..)
            if (distanceToTarget > 5.5)
            {
                FireForce = 250;
            }
            else if (distanceToTarget < 5.5 && distanceToTarget > 4.5)
            {
                FireForce = 200;
            }
            else if (distanceToTarget < 4.5)
            {
                FireForce = 150;
            }
            return true;
        }
        else
        {
            IsTarget = false;
            return false;
        }
    }

    //sendDamage(DamArr)의 배열변수가 {대미지,흔들림의 확률,흔들림의 방향,치명타}
    //치명타까지 고려했으므로, 치명타 스킬 적용도 가능하다. 
    void hited(float[] DamArr)
    {
        // Destroy below waits 0.1 s, and IsDie keeps hits in that window from repeating the death
        // effects.
        if (IsDie) return;
        HP -= DamArr[0];
        ShowNum = (int)DamArr[0];
        if (HP <= 0.0f)
        {
            IsDie = true;
            showDamageNumber();
            // Slot 3 equal to 1 marks a critical hit, which adds the CriticalText popup.
            if (DamArr[3] == 1)
            {
                Vector2 textvec = transform.position;
                textvec.y = transform.position.y + 1.0f;
                Instantiate(CriticalText, textvec, Quaternion.identity);
            }
            Vector2 vec = transform.position;
            vec.x += 0.5f ;
            Instantiate(desEff, vec, Quaternion.identity);
            Destroy(gameObject, 0.1f);
        }
        else
        {
            Vector2 vec = transform.position;
            vec.y += 1.0f;
            vec.x += 0.5f;
            Instantiate(hitEff, vec, Quaternion.identity);
            GetComponent<AudioSource>().clip = S_HitEFF;
            GetComponent<AudioSource>().Play();
            // Knockback happens with probability DamArr[1], so 0.1 gives roughly one hit in ten.
            // The 0.2 step goes along local +x when the attacker's x in DamArr[2] is at or left of
            // this unit, and along -x otherwise.
            if (DamArr[1] >= Random.Range(0.0f, 1.0f))
            {
                if (DamArr[2] <= transform.position.x)
                {
                    transform.Translate(new Vector2(0.2f, 0));
                }
                else
                {
                    transform.Translate(new Vector2(-0.2f, 0));
                }
            }
            showDamageNumber();
            if (DamArr[3] == 1)
            {
                Vector2 textvec = transform.position;
                textvec.y += 1.5f;
                textvec.x += 0.5f;
                Instantiate(CriticalText, textvec, Quaternion.identity);
            }
            // The bar's x scale is remaining HP over starting HP, e.g. 230 / 250 = 0.92. Its y and
            // z are copied from this unit's own scale.
            float curHP = HP / HPAmount;
            Vector3 localScale = transform.localScale;
            localScale.x = curHP;
            HPBar.transform.localScale = localScale;
        }
    }

    void showDamageNumber()
    {
        Vector2 TextPos = transform.position;
        TextPos.y++;
        TextPos.x += 0.5f;
        // The number spawns 1 up and 0.5 right, and Commit pushes the new text into the mesh.
        var text = Instantiate(Number, TextPos, Quaternion.identity) as tk2dTextMesh;
        text.text = ShowNum.ToString();
        text.Commit();
    }

    void destroy()
    {
    }

    void backForce(float num)
    {
        // Shifts the unit by num along its local x.
        transform.Translate(new Vector2(num, 0));
    }
}
