/*
 * Runs a flame tank that rolls right until the StartRay–EndRay linecast hits the Enemy layer, then
 * stops and plays its fire animation on a timer until the line is empty. The Check object is
 * handed the damage value through a setDamage message in itemInit, and setActiveTrue and
 * setActiveFalse switch it on and off. Upgrades read from PlayerPrefs raise damage and HP before
 * Start copies HP into HPAmount and fills DamArr. hited applies incoming damage, random knockback,
 * popups and the bar, and destroys the tank at zero.
 */
using UnityEngine;

public class cs_DragonTank : MonoBehaviour {

    public int item6;
    public int item7;

    public tk2dSprite _body;
    public tk2dSprite _head;
    public tk2dSprite _fire;
    public tk2dSprite _tire1;
    public tk2dSprite _tire2;

    public Transform StartRay;
	public Transform EndRay;
    public Transform HPBar;
    private float HPAmount;
    private float HPBarNum;

    public GameObject Check;

    private bool IsTarget;
    private bool IsFire;
    private bool IsMove;
    private bool IsDie;
    public string Target;
    private Animator anim;

    public AudioClip S_fireEFF;
    public AudioClip S_DesEFF;
    public AudioClip S_HitEFF;

    public GameObject hitEff;
    public GameObject desEff;
    public GameObject CriticalText;
    public tk2dTextMesh Number;
    private int ShowNum;

	private float MoveForce = 0.01f;
    private float fireDelay = 3;
    private float fireTime = 3;

    private float HP = 500;
    private float Damage = 8;
    public float DamForceRandom = 0.1f;


    /// <summary>
    /// Start fills slot 0 with damage and slot 1 with knockback chance. Slot 2 stays 0 in this
    /// class.
    /// </summary>
    public float[] DamArr = new float[3];

    void Start()
    {
        itemInit();
        anim = GetComponent<Animator>();
        HPAmount = HP;
        // Shifts the ray's end by a random amount between -0.3 and 0.3 on x, so each tank's
        // detection reach differs slightly.
        EndRay.position = new Vector2(EndRay.position.x + Random.Range(-0.3f, 0.3f), EndRay.position.y);

        // Filled after itemInit, so slot 0 holds 8, or 11 with "item6".
        DamArr[0] = Damage;
        DamArr[1] = DamForceRandom;
    }

    void Update()
    {
        if (!LineCast() && !IsFire)
        {
            move();
        }
        else if (LineCast() && !IsFire)
        {
            firePros();
        }
    }


    void itemInit()
    {
        item6 = PlayerPrefs.GetInt("item6");
        item7 = PlayerPrefs.GetInt("item7");
        // "item6" raises damage to 11 and "item7" raises HP to 700, each on its own. Both together
        // also recolor the parts.
        if (item6 == 1)
        {
            Damage = 11;
            // Check is switched on just long enough to receive setDamage, then hidden again.
            Check.SetActive(true);
            Check.SendMessage("setDamage", Damage);
            Check.SetActive(false);
        }
        if (item7 == 1)
        {
            HP = 700;
        }
        if (item6 == 1 && item7 == 1)
        {
            _body.color = new Color(0.48f, 0.52f, 0.15f);
            _head.color = new Color(0.52f, 0.45f, 0.15f);
            _fire.color = new Color(0.8f, 0.64f, 0.2f);
            _tire1.color = new Color(0.32f, 0.32f, 0.32f);
            _tire2.color = new Color(0.32f, 0.32f, 0.32f);
            Damage = 11;
            HP = 700;

            Check.SetActive(true);
            Check.SendMessage("setDamage", Damage);
            Check.SetActive(false);
        }
        else
        {
            // Either branch leaves Check told the final Damage. With only "item6" set, it receives
            // 11 twice.
            Check.SetActive(true);
            Check.SendMessage("setDamage", Damage);
            Check.SetActive(false);
        }
    }

    void move()
    {
        transform.Translate(new Vector2(MoveForce, 0));
        anim.SetTrigger("MOVE");
        IsMove = true;
    }

    void firePros()
    {
        IsFire = true;
        anim.SetTrigger("IDEL");
        // Uses fixed timings: the first fire after 1 s, then every 5 s. The fireTime and fireDelay
        // fields are not used here.
        InvokeRepeating("fire", 1f, 5f);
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

    void fireEFF()
    {
        GetComponent<AudioSource>().clip = S_fireEFF;
        GetComponent<AudioSource>().Play();
    }

    void setIdel()
    {
        anim.SetTrigger("IDEL");
    }

    void setActiveTrue()
    {
        Check.SetActive(true);
    }

    void setActiveFalse()
    {
        Check.SetActive(false);
    }

    bool LineCast()
    {
        RaycastHit2D hit = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("Enemy"));
        if (hit)
        {
            IsTarget = true;
            Target = hit.transform.name;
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
            if (DamArr[3] == 1)
            {
                Vector2 textvec = transform.position;
                textvec.y = transform.position.y + 1.0f;
                Instantiate(CriticalText, textvec, Quaternion.identity);
            }
            Vector2 vec = transform.position;
            vec.x += 1.0f;
            Instantiate(desEff, vec, Quaternion.identity);
            Destroy(gameObject, 0.1f);
        }
        else
        {

            Vector2 vec = transform.position;
            vec.y += 1.0f;
            vec.x += 1.0f;
            Instantiate(hitEff, vec, Quaternion.identity);
            GetComponent<AudioSource>().clip = S_HitEFF;
            GetComponent<AudioSource>().Play();
            // Knockback happens with probability DamArr[1]. The 0.2 step goes along local +x when
            // the attacker's x is at or left of this tank, and along -x otherwise.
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
            // Slot 3 equal to 1 marks a critical hit, which adds the CriticalText popup higher up
            // for this larger tank.
            if (DamArr[3] == 1)
            {
                Vector2 textvec = transform.position;
                textvec.y += 2.5f;
                textvec.x += 1.0f;
                Instantiate(CriticalText, textvec, Quaternion.identity);
            }
            // The maximum is 500, or 700 with "item7". For example, 250 left of 500 scales the bar
            // to 0.5 on x.
            float curHP = HP / HPAmount;

			Vector3 localScale = transform.localScale;
			localScale.x = curHP;
			HPBar.transform.localScale = localScale;
        }
    }

    void showDamageNumber()
    {
        Vector2 TextPos = transform.position;
        // The number spawns 2 up and 0.7 right to clear the larger body.
        TextPos.y += 2.0f;
        TextPos.x += 0.7f;
        var text = Instantiate(Number, TextPos, Quaternion.identity) as tk2dTextMesh;
 		text.text = ShowNum.ToString();
        text.Commit();
    }

    void destroy()
    {
    }

    void backForce(float num)
    {
        // Pushes by num minus 0.1. For example, 0.3 becomes 0.2, and 0.05 becomes -0.05, which
        // reverses the direction.
        float temp = num - 0.1f;    
        transform.Translate(new Vector2(temp, 0));
    }
}
