/*
 * A player-side tank drives forward until one of two line casts against the Enemy layer finds
 * something, then attacks on a repeating schedule. The air ray has priority. A hit there makes
 * fire spawn bullets carrying the target's name and Damage. The ground branch runs only while the
 * air ray is clear, and groundFire then hits the found object directly. IsFire and IsGroundFire
 * stop each InvokeRepeating from being scheduled again every frame. When both rays are clear, all
 * schedules are cancelled and the tank moves. hited lowers HP, shows a floating number, rescales
 * the HP bar and destroys the tank at zero.
 */
using UnityEngine;

public class cs_AntiAirTank : MonoBehaviour {
    public int item9;
    public tk2dSprite _body;
    public tk2dSprite _tire1;
    public tk2dSprite _tire2;
    public Transform StartRay;
    public Transform airRayStart;
    public Transform airRayEnd;
    public Transform groundRayStart;
    public Transform groundRayEnd;
    public Transform groundFirePoint;
    public Transform HPBar;
    public GameObject bullet;


    float MoveForce = 0.01f;
    public float fireDelay = 2.0f;
    public float fireTime = 2.0f;
    public float HP = 200;
    public float HPAmount;
    public float Damage = 50;
    public float groundDamage = 20;
    public float HPBarNum;
    /// <summary>
    /// Payload sent with hited for ground attacks: Start puts groundDamage in slots 0 and 3, and
    /// slots 1 and 2 stay 0. In cs_UFO2, slot 1 is the knockback chance and slot 2 the attacker's
    /// x.
    /// </summary>
    float[] DamArr = new float[4];
    bool IsTarget;
    bool IsFire;
    bool IsMove;
    bool IsGroundFire;
    bool IsDie;
    public string Target;
    public string groundTarget;
    GameObject groundEnemy;
    Animator anim;
    public AudioClip S_fireEFF;
    public AudioClip S_DesEFF;
    public AudioClip S_HitEFF;
    public GameObject fireEff;
    public GameObject groundFireEff;
    public GameObject hitEff;
    public GameObject desEff;

    public tk2dTextMesh Number;
    private int ShowNum;

    void Start()
    {
        itemInit();
        anim = GetComponent<Animator>();
        // The starting HP is kept so the bar can show HP / HPAmount, e.g. 150 / 200 gives a width
        // of 0.75.
        HPAmount = HP;
        Target = null;
        // Filled here rather than at declaration, so a groundDamage value set in the Inspector is
        // the one sent.
        DamArr[0] = groundDamage;
        DamArr[3] = groundDamage;
    }

    // Update is called once per frame
    void Update()
    {
        LineCast();
    }
    void itemInit()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes the normal
        // branch.
        item9 = PlayerPrefs.GetInt("item9");

        if (item9 == 1)
        {
            Debug.Log("up Level");
            _body.color = new Color(0.47f, 0.63f, 0.81f);
            _tire1.color = new Color(0.32f, 0.32f, 0.32f);
            _tire2.color = new Color(0.32f, 0.32f, 0.32f);
        // The upgrade raises only the bullet Damage, from 50 to 65; groundDamage is unchanged.
        Damage = 65;
        }
        else
        {
            Debug.Log("normal Level");
        }

    }
    void move()
    {
        // Called every frame the rays are clear, so speed is 0.01 units per frame and depends on
        // frame rate.
        transform.Translate(new Vector2(MoveForce, 0));
        anim.SetTrigger("MOVE");
        IsMove = true;
    }

    void LineCast()
    {
        // 1 << layer index builds a mask that limits both casts to the Enemy layer.
        RaycastHit2D airHit2D = Physics2D.Linecast(airRayStart.position, airRayEnd.position, 1 << LayerMask.NameToLayer("Enemy"));
        RaycastHit2D groundHit2D = Physics2D.Linecast(groundRayStart.position, groundRayEnd.position, 1 << LayerMask.NameToLayer("Enemy"));

        if (airHit2D || groundHit2D)
        {
            if (airHit2D)
            {
                string name = airHit2D.transform.name;
                GameObject enemy = GameObject.Find(name);
                // Only the name is stored; fire passes it to each new bullet.
                Target = enemy.name;
                if (!IsFire)
                {
                    // The first shot comes after 1 s, then one every 2 s, until a CancelInvoke.
                    InvokeRepeating("fire", 1.0f, 2.0f);
                    IsFire = true;
                }
                else {

                }
            }
            else if (groundHit2D)
            {
                // The air target has left the air ray, so its schedule stops.
                CancelInvoke("fire");
                IsFire = false;
                // The object reference is kept so sendGroundDMG can reach the enemy without a name
                // lookup.
                GameObject enemy = groundHit2D.transform.gameObject;
                groundEnemy = enemy;
                groundTarget = enemy.name;
                if (!IsGroundFire)
                {
                    InvokeRepeating("groundFire", 1.0f, 2.0f);
                    IsGroundFire = true;
                }
                else
                {

                }
            }
        }
        else
        {
            move();
            // Without arguments, CancelInvoke stops both the fire and groundFire schedules on this
            // behaviour.
            CancelInvoke();
            IsFire = false;
            IsGroundFire = false;
            Target = null;
        }
    }
    void setTarget(string name)
    {
        Target = name;
    }

    /// <summary>
    /// The bullet is told this tank's Damage, 65 with the item9 upgrade.
    /// </summary>
    void fire()
    {

        Vector2 pos = StartRay.transform.position;
        GameObject bullet1 = Instantiate(bullet, pos, Quaternion.identity) as GameObject;

        Instantiate(fireEff, pos, Quaternion.identity);
        bullet1.SendMessage("bulletSetTarget", Target);
        bullet1.SendMessage("setDamage", Damage);
        GetComponent<AudioSource>().clip = S_fireEFF;
        GetComponent<AudioSource>().Play();


    }
    void groundFire()
    {

        Instantiate(groundFireEff, groundFirePoint.transform.position, Quaternion.identity);

        GetComponent<AudioSource>().clip = S_fireEFF;
        GetComponent<AudioSource>().Play();
        // Ground damage lands immediately on the enemy the ground ray hit, with no projectile
        // travelling.
        sendGroundDMG();
    }

    void sendDMG()
    {
            // Slot layout for hited: Damage, knockback chance 0, this tank's x as the hit origin,
            // then 0.
            GameObject.Find(Target).SendMessage("hited", new float[] { Damage, 0, transform.position.x, 0 });
            anim.SetTrigger("IDEL");
    }
    void sendGroundDMG()
    {
        if (groundEnemy != null)
            groundEnemy. SendMessage ("hited", DamArr);
    }

    void hited(float[] DamArr)
    {
        // Hits that arrive during the 0.1 s destroy delay are ignored, so death effects spawn
        // once. Only slot 0 of the payload is read.
        if (IsDie) return;
        HP -= DamArr[0];
        ShowNum = (int)DamArr[0];
        if (HP <= 0)
        {
            IsDie = true;
            showDamageNumber();
            Vector2 pos = transform.position;
            pos.x += 0.5f;
            Instantiate(desEff, pos, Quaternion.identity);
            float HPBarNum = HP / HPAmount;
            // The y and z values come from the tank's own scale, not the bar's.
            Vector3 scale = transform.localScale;
            scale.x = HPBarNum;
            HPBar.transform.localScale = scale;
            // The short delay lets the destroy effect and number spawn before the tank goes.
            Destroy(gameObject, 0.1f);
        }
        else
        

        {

            Vector2 pos = transform.position;
            pos.x += 0.7f;
            // A random height offset keeps repeated hit effects from stacking on one spot.
            pos.y += Random.Range(0.2f, 0.5f);
            Instantiate(hitEff, pos, Quaternion.identity);
            GetComponent<AudioSource>().clip = S_HitEFF;
            GetComponent<AudioSource>().Play();
            showDamageNumber();
            float HPBarNum = HP / HPAmount;
            Vector3 scale = transform.localScale;
            scale.x = HPBarNum;
            HPBar.transform.localScale = scale;


           
        }
    }
    void showDamageNumber()
    {
        Vector2 pos = transform.position;
        // The number appears 1.1 to 1.5 units above the tank, so numbers from quick hits don't
        // overlap exactly.
        pos.y = transform.position.y + 1.0f + Random.Range(0.1f,0.5f);
        tk2dTextMesh eff = Instantiate(Number, pos, Quaternion.identity) as tk2dTextMesh;

        eff.text = ShowNum.ToString();
        eff.Commit();
    }
    void destroy()
    {

    }
    void backForce(float num)
    {
        // Moves along local x by num, so a positive value pushes forward and a negative one pushes
        // back.
        transform.Translate(new Vector2(num, 0));
    }

}
