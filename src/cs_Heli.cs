/*
 * Drives a helicopter that drifts sideways between two scene turn points and stays inside a height
 * band. It stops to fire whenever a linecast from StartRay to airRay hits the Enemy layer. Update
 * polls that linecast every frame. A miss cancels any repeating fire and resumes movement. A hit
 * starts one repeating fire invoke, guarded by IsFire. Incoming damage arrives as a float array
 * through hited, which lowers HP, spawns number, critical and hit or destruction effects, and
 * rescales the HP bar.
 */
using UnityEngine;

/// <summary>
/// Team helicopter that patrols between two turn points, fires at whatever its linecast hits on
/// the "Enemy" layer, and takes damage through the hited message.
/// </summary>
public class cs_Heli : MonoBehaviour {

    private int price = 20;
    private bool IsRight = true;
    private float HP = 300;
    public int item12;
    public int item13;


    private float fireForce = 300;
    /// <summary>
    /// HP is the current health, while HPAmount keeps the starting maximum so the HP bar can be
    /// scaled as a ratio of the two.
    /// </summary>
    private float HPAmount = 300;
    /// <summary>
    /// fireTime is the delay before the first shot and fireDelay the interval between shots, both
    /// in seconds, as passed to InvokeRepeating.
    /// </summary>
    private float fireTime = 1f;
    private float fireDelay = 1f;
    private float moveForce = 0.02f;

    public tk2dSprite _body;
    public tk2dSprite _engin;
    public tk2dSprite _tail;

    public GameObject Bullet;

    public Transform StartRay;

    public Transform airRay;

    public Transform turnPointZero;

    public Transform turnPointMax;

    /// <summary>
    /// Name of the enemy the linecast last hit, or null when nothing is in line; each bullet
    /// receives it through bulletSetTarget.
    /// </summary>
    private string Target;

    public tk2dTextMesh Number;

    private int ShowNum;

    private bool AirTarget;

    private bool GroundTarget;

    public bool IsFire;

    private bool IsHited;

    private bool IsDie;

    public GameObject HPBar;

    public GameObject desEff;

    public GameObject fireEff;

    public GameObject hitEff;

    public GameObject GameM;

    public string HitedOBJ;

    public GameObject CriticalText;

    public AudioClip S_HitEFF;

    public AudioClip s_Fire;

    public Animator anim;

    void Start()
    {
        // itemInit must run before HPAmount is copied from HP below, so that the boosted 390 HP
        // becomes the bar's full value.
        itemInit();

        anim = GetComponent<Animator>();

        GameM = GameObject.Find("GM");

        HPAmount = HP;

        IsDie = false;

        turnPointZero = GameObject.Find("turnPointZero").transform;
        turnPointMax = GameObject.Find("turnPointMax").transform;

        // This setting is global to the physics engine, so no two objects on the Team layer
        // collide, not just this helicopter.
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Team"), LayerMask.NameToLayer("Team"));
    }

    // Update is called once per frame
    void Update()
    {

        // LineCast is evaluated first in this test on every frame, so a lost target cancels firing
        // and clears IsFire even in the middle of an attack, and the next frame moves again.
        if (!LineCast() && !IsFire)
        {
            IsFire = false;
            move();
        }
        else if (LineCast() && !IsFire)
        {
            // IsFire stays true after firePros, so the repeating invoke starts only once per
            // sighting rather than once per frame.
            firePros();
        }

        // Turning is decided by X alone: passing turnPointMax while heading right, or dropping
        // below turnPointZero while heading left, flips the sprite and the travel direction.
        if (IsRight)
        {
            if (transform.position.x > turnPointMax.position.x)
            {
                Flip();
                IsRight = false;
            }
        }

        if (!IsRight)
        {
            if (turnPointZero.position.x > transform.position.x)
            {
                Flip();
                IsRight = true;
            }
        }

    }

    void itemInit()
    {
        // GetInt returns 0 for a missing key, so the set bonus applies only when both keys were
        // stored as 1.
        item12 = PlayerPrefs.GetInt("item12");
        item13 = PlayerPrefs.GetInt("item13");

        //파란 세트
        if (item12 == 1 && item13 == 1)
        {
            _body.color = new Color(0.21f, 0.54f, 0.5f);
            _engin.color = new Color(0.21f, 0.51f, 0.63f);
            _tail.color = new Color(0, 0.51f, 0.82f);

            moveForce = .026f;
            HP = 390;
        }
        else
        {
        }
    }

    bool LineCast()
    {
        // The mask 1 << layer restricts hits to the Enemy layer; the segment between StartRay and
        // airRay acts as the field of fire.
        RaycastHit2D hit = Physics2D.Linecast(StartRay.position, airRay.position, 1 << LayerMask.NameToLayer("Enemy"));

        if (hit)
        {
            string name = hit.transform.name;
            // The hit object is looked up again by name, so Target ends up as the name of the
            // first scene object that has that name.
            GameObject obj = GameObject.Find(name);

            Target = obj.name;
            return true;
            //목표발견
        }
        else
        {
            CancelInvoke();
            IsFire = false;
            Target = null;
            return false;
        }
    }

    void move()
    {
        // Pulls the altitude back into the 6.7 to 7.3 band by 0.01 per frame, on top of the random
        // vertical jitter added below.
        if (transform.position.y > 7.3)
        {
            transform.Translate(new Vector2(0f, -0.01f));
        }
        else if (transform.position.y < 6.7)
        {
            transform.Translate(new Vector2(0f, 0.01f));
        }

        anim.SetTrigger("MOVE");
        // Flip negates moveForce, so its sign carries the travel direction; the step is applied
        // once per frame.
        transform.Translate(new Vector2(moveForce, Random.Range(-0.01F, 0.01F)));
    }

    void firePros()
    {
        anim.SetTrigger("FIRE");

        IsFire = true;
        InvokeRepeating("fire", fireTime, fireDelay);
    }

    void fire()
    {

        GameObject BulletClone = Instantiate(Bullet, StartRay.transform.position, Quaternion.identity) as GameObject;
        BulletClone.SendMessage("bulletSetTarget", Target);
        GetComponent<AudioSource>().clip = s_Fire;
        GetComponent<AudioSource>().Play();
    }

    void Flip()
    {
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;

        moveForce = moveForce * -1;
    }

    void hited(float[] DamArr)  //데미지 , 넉백확률, 히트 유닛 X좌표, 크리티컬 여부
    {
        if (IsDie) return;
        HP -= DamArr[0];
        ShowNum = (int)DamArr[0];
        //숫자표시
        if (HP <= 0)
        {
            IsDie = true;
            showDamageNumber();
            if (DamArr[3] == 1)
            {
                Vector2 Pos = transform.position;
                Pos.y = transform.position.y + 1f;
                Instantiate(CriticalText, Pos, Quaternion.identity);
            }
            Vector2 pos = transform.position;
            pos.x += 0.5f;
            Instantiate(desEff, pos, Quaternion.identity);
            // The short delay gives the damage number and explosion a frame to spawn before
            // removal; IsDie turns away hits within that window.
            Destroy(gameObject, 0.1f);
        }
        else
        {
            Vector2 Pos = transform.position;
            Pos.x += 0.5f;
            Instantiate(hitEff, Pos, Quaternion.identity);
            GetComponent<AudioSource>().clip = S_HitEFF;
            GetComponent<AudioSource>().Play();

            // Index 1 acts as a knockback chance against a random 0 to 1 value, index 2 is the
            // attacker's X, and index 3 equal to 1 marks a critical hit.
            if (DamArr[1] >= Random.Range(0f, 1f))
            {
                // Pushes away from the attacker: an attacker on the left or at the same X moves
                // the helicopter 0.2 to the right in local space.
                if (DamArr[2] <= transform.position.x)
                {
                    transform.Translate(new Vector2(0.2f, 0f));
                }
                else
                {
                    transform.Translate(new Vector2(-0.2f, 0f));
                }
            }

            showDamageNumber();
            if (DamArr[3] == 1)
            {
                Vector2 critPos = transform.position;
                critPos.y = transform.position.y + 1.5f;
                critPos.x = transform.position.x + 0.5f;
                Instantiate(CriticalText, critPos, Quaternion.identity);
            }

            // Example: 75 damage taken from a full 300 leaves 225, so the bar's X scale becomes
            // 0.75; Y and Z are copied from the helicopter's own scale.
            float HPBarNum = HP / HPAmount;
            Vector3 scale = transform.localScale;
            scale.x = HPBarNum;
            HPBar.transform.localScale = scale;
        }
    }

    void showDamageNumber()
    {
        Vector2 Pos = transform.position;
        // The random vertical offset of 0.5 to 1 keeps numbers from consecutive hits from landing
        // exactly on top of each other.
        Pos.y += Random.Range(.5f,1f);
        Pos.x += .5f;
        tk2dTextMesh maker = Instantiate(Number, Pos, Quaternion.identity) as tk2dTextMesh;
        maker.text = ShowNum.ToString();
        maker.Commit();
    }

    void destroy()
    {
    }
}
