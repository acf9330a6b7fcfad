/*
 * Runs a gun tank that rolls right until the StartRay–EndRay linecast hits the Enemy layer, then
 * holds position and fires on a timer. It deals damage directly: sendDMG sends its four-slot
 * DamArr to the last object the linecast hit as a "hited" message, the same message its own hited
 * method answers. Update, firePros and fire share IsFire as in the other tanks, and fire plays the
 * sound and "FIRE" trigger each tick until the line is clear. itemInit must run before Start
 * copies HP and Damage into HPAmount and DamArr.
 */
using UnityEngine;

public class cs_GunTank : MonoBehaviour {

    public int item4;
    public int item5;

    public tk2dSprite _body;
    public tk2dSprite _gun;
    public tk2dSprite _ceter;
    public tk2dSprite _tire1;
    public tk2dSprite _tire2;
    public tk2dSprite _tire3;

    public tk2dSlicedSprite HPbarSprite;
   
    public Transform StartRay;
	public Transform EndRay;
    public Transform HPBar;
    public float HPAmount;
    public float HPBarNum;
    private bool IsTarget;
    private bool IsFire;
    private bool IsMove;
    private bool IsDie;
	public string Target;
    private GameObject TargetObject;
	private Animator anim;
    public tk2dSprite Circle;

    public AudioClip S_fireEFF;
    public AudioClip S_HitEFF;
	public GameObject fireEff;
	public GameObject hitEff;
    public GameObject desEff;
    public GameObject CriticalText;
    public tk2dTextMesh Number;
    private int ShowNum;

	private float MoveForce = 0.012f;
	private float fireDelay= 2;
	private float fireTime = 2;

    private float HP = 900;
    private float Damage = 12;
    public float DamForceRandom = 0.1f;

    /// <summary>
    /// Laid out as the hited receivers read it: slot 0 is damage, slot 1 is knockback chance, slot
    /// 2 is this tank's x at the moment of sending, and slot 3 is the critical flag, kept at 0
    /// here.
    /// </summary>
    private float[] DamArr = new float[4];

	void Start () {
        itemInit();
		anim = GetComponent<Animator>();
		HPAmount = HP;
		// Shifts the ray's end by a random amount between -0.3 and 0.3 on x, so each tank's
		// detection reach differs slightly.
		EndRay.position = new Vector2(EndRay.position.x + Random.Range(-0.3f, 0.3f),EndRay.position.y);

        // Set after itemInit, so slot 0 holds 12, or 18 with both upgrades. Later changes to
        // Damage do not reach the array.
        DamArr[0] = Damage;
        DamArr[1] = DamForceRandom;
        DamArr[3] = 0;
	}
	
	
	void Update () {
		if (!LineCast() && !IsFire) {
			move ();
		}
		else if (LineCast() && !IsFire)
        {
            firePros ();
		}	
    }

    /// <summary>
    /// The center sits at num, the three tires at num+1, the body at num+2, and the gun and HP bar
    /// at num+3.
    /// </summary>
    void setTeamLayerNum(int num)
    {
         _ceter.SortingOrder = num;
        num++;
        _tire1.SortingOrder = num;
        _tire2.SortingOrder = num;
        _tire3.SortingOrder = num;
         num++;
        _body.SortingOrder = num;
        num++;
        _gun.SortingOrder = num;
        HPbarSprite.SortingOrder = num;
    }

    void itemInit()
    {
        item4 = PlayerPrefs.GetInt("item4");
        item5 = PlayerPrefs.GetInt("item5");
        // Both "item4" and "item5" must hold 1. That recolors the parts, raises damage to 18 and
        // speed from 0.012 to 0.015.
        if (item4 == 1 && item5 == 1)
        {
            _body.color = new Color(0.48f, 0.52f, 0.15f);
            _gun.color = new Color(0.69f, 0.52f, 0.07f);
            _ceter.color = new Color(0.72f, 0.72f, 0.72f);
            _tire1.color = new Color(0.32f, 0.32f, 0.32f);
            _tire2.color = new Color(0.32f, 0.32f, 0.32f);
            _tire3.color = new Color(0.32f, 0.32f, 0.32f);
            Damage = 18;
            MoveForce = 0.015f;
        }
        else
        {

        }
    }

    void move()
    {
        transform.Translate(new Vector2(MoveForce, 0));
        anim.SetTrigger("MOVE");
        IsMove = true;
    }

    void changeCircle1()
    {
        Circle.SetSprite("8");
    }

    void changeCircle2()
    {
        Circle.SetSprite("7");
    }

    void firePros()
    {
        IsFire = true;
        anim.SetTrigger("IDEL");
        // Uses fixed timings: the first fire after 1 s, then every 3 s.
        InvokeRepeating("fire", 1f, 3f);
    }

    void fire()
    {
        if (LineCast())
        {
            anim.SetTrigger("FIRE");
            // Only sound and animation happen here. The damage itself is sent by sendDMG.
            fireEFFSound();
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
        Vector2 pos = StartRay.transform.position;
        Instantiate(fireEff, pos, Quaternion.identity);
    }

    void fireEFFSound()
    {
        GetComponent<AudioSource>().clip = S_fireEFF;
        GetComponent<AudioSource>().Play();
    }
    
    void sendDMG()
    {
        // IsTarget and TargetObject are from the latest linecast; a target destroyed since then is
        // skipped.
        if(IsTarget && TargetObject != null)
        {
            float thisX = transform.position.x;
            // The receiver compares this x with its own to pick the knockback direction, so it is
            // refreshed at every send.
            DamArr[2]=thisX;
            // The same array instance goes out with every shot, holding the values set just before
            // sending.
            TargetObject.SendMessage("hited", DamArr);
            anim.SetTrigger("IDEL");
        }
    }

    bool LineCast()
    {
        RaycastHit2D hit = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("Enemy"));
        if (hit)
        {
            IsTarget = true;
			Target = hit.transform.name;
            TargetObject = hit.transform.gameObject;
            return true;
        }
        else
        {
            IsTarget = false;
            return false;
        }
    }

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
            vec.y += 0.5f;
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
                    transform.Translate(new Vector2(0.2f,0));
                }
                else
                {
					transform.Translate(new Vector2(-0.2f,0));
                }
            }
            showDamageNumber();
            // Slot 3 equal to 1 marks a critical hit, which adds the CriticalText popup.
            if (DamArr[3] == 1)
            {
                Vector2 textvec = transform.position;
                textvec.y += 2.0f;
                textvec.x +=1.0f;
                Instantiate(CriticalText, textvec, Quaternion.identity);
            }
            // Starting HP is 900, so a hit of 18 from full leaves 882 / 900 = 0.98 as the bar's x
            // scale.
            float curHP = HP / HPAmount;
			Vector3 localScale = transform.localScale;
			localScale.x = curHP;

			HPBar.transform.localScale = localScale;

        }
    }

    void showDamageNumber()
    {
        Vector2 TextPos = transform.position;
        TextPos.y += 2.0f;
        TextPos.x +=1.0f;
        var text = Instantiate(Number, TextPos, Quaternion.identity) as tk2dTextMesh;
       
 		text.text = ShowNum.ToString();
        text.Commit();
    }

    void destroy()
    {
    }

    void backForce(float num)
    {
        // Pushes by num minus 0.1. For example, 0.3 becomes 0.2, and a num under 0.1 reverses the
        // direction.
        float temp = num -0.1f;    
        transform.Translate(new Vector2(temp,0));
    }
}
