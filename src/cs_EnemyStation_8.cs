/*
 * Runs a 5000 HP enemy driven by repeating invokes scheduled in Start. It drifts sideways, plays a
 * firing animation every 5 seconds, fires a plain bullet every 7 seconds, and randomly changes its
 * drift every 5 seconds. Update moves it by MoveForce on each unpaused frame. fire1 halts the
 * drift until setDirection next picks a move. hited handles damage, the health bar, the damage
 * number and the stage-clear message to the GM object.
 */
using UnityEngine;

public class cs_EnemyStation_8 : MonoBehaviour {
    public bool IsTarget1;
    public bool IsTarget2;
    public bool IsFire;
    public bool IsMoved;




    private float FireTime = 1;
    private float FireDelay = 2;
    private float FireForce = 250;
    /// <summary>
    /// This is the local x step per frame. It starts at -0.01, so the enemy drifts toward negative
    /// x until setDirection first runs.
    /// </summary>
    private float MoveForce = -0.01f;

    public int stageNum;

    private int ShowNum;
    private float HPAmount;
    /// <summary>
    /// HP is fixed here rather than looked up by stage.
    /// </summary>
    private float HP = 5000;

    private GameObject GM;

    //col

    public tk2dSprite eyeSprite1;

    //trans
    public Transform Bullet;
    public Transform Eff_meteorite;
    public Transform hitEff;
    public Transform fireEff;
    public Transform StartRay;
    public Transform EndRay;
    public Transform FirePoint1;
    public Transform HPBar;

    //text
    public tk2dTextMesh Number;

    //Audio
    public AudioClip S_HitEFF;
    public AudioClip s_Fire;
    public AudioClip s_realFire;
    //ETC.
    public GameObject Range;

    public Animator anim;
    
    //Pause
    public bool IsPause;
    bool IsDie;
    
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        GM = GameObject.Find("GM");
        HPAmount = HP;
        // fire1 first runs at 1 second and then every 5 seconds. fire2 starts at 5 seconds and
        // repeats every 7. setDirection starts at 5 seconds and repeats every 5. Pausing does not
        // cancel these; the fire methods check IsPause themselves.
        InvokeRepeating("fire1", 1, 5);
        InvokeRepeating("fire2", 5, 7);
        InvokeRepeating("setDirection", 5, 5);
    }

    // Update is called once per frame
    void Update()
    {

        if (IsPause == false)
        {
            move();
        }
    }


    void fire1()
    {
        if (IsPause == false)
        {
            // Stops the drift while the firing animation plays. Only a later setDirection draw of
            // 6 or more starts it moving again.
            MoveForce = 0;
            anim.SetTrigger("FIRE");
        }
    }
    void fire1Sound()
    {
        GetComponent<AudioSource>().clip = s_realFire;
        GetComponent<AudioSource>().Play();
        
    }
    void fire2()
    {
        if (IsPause == false)
        {
            Transform BulletPref = Instantiate(Bullet, FirePoint1.transform.position, Quaternion.identity) as Transform;
            // No damage or destroy time is sent to this bullet. Its force is x -1 and a random y
            // between 0.5 and 1, times 250, so y 0.8 gives (-250, 200).
            BulletPref.GetComponent<Rigidbody2D>().AddForce((new Vector2(-1, Random.Range(0.5f, 1f))) * FireForce);
            Instantiate(fireEff, FirePoint1.transform.position, Quaternion.identity);
            GetComponent<AudioSource>().clip = s_Fire;
            GetComponent<AudioSource>().Play();
        }
    }
    void setIdel()
    {
        anim.SetTrigger("IDEL");
    }

    void move()
    {
        // The step is applied per frame and not scaled by Time.deltaTime, so at 60 frames a second
        // a 0.01 step covers 0.6 units.
        transform.Translate(new Vector2(MoveForce, 0));
    }

    void setDirection()
    {
        // Integer Random.Range excludes the max, giving 0 to 9. Values 6 to 9 (4 of 10) start a
        // move, alternating direction through IsMoved. Values 0 to 5 stop the drift.
        int rand = Random.Range(0, 10);

        if (rand > 5)
        {
            if (IsMoved)
            {
                MoveForce = 0.01f;
                IsMoved = false;
            }
            else
            {
                MoveForce = -0.01f;
                IsMoved = true;
            }
        }
        else
        {
            MoveForce = 0;
        }
    }

    void hited(float[] DamArr)
    {
        // IsDie stops further hits during the 0.1 second destroy delay from sending
        // stageClearResult again.
        if (IsDie) return;
        HP -= DamArr[0];

        ShowNum = (int)DamArr[0];

        if (HP <= 0)
        {
            IsDie = true;
            showDamageNumber();
            Vector2 pos = transform.position;
            pos.y += 0.5f;
            Instantiate(Eff_meteorite, pos, Quaternion.identity);

            GM.SendMessage("stageClearResult");
            Destroy(this.gameObject, 0.1f);

        }
        else
        {
            Vector2 pos = transform.position;
            pos.y += 0.5f;
            Instantiate(hitEff, pos, Quaternion.identity);
            GetComponent<AudioSource>().clip = S_HitEFF;
            GetComponent<AudioSource>().Play();
            showDamageNumber();

            // 5000 HP after 1000 damage gives 0.8 for the bar's x scale. y and z come from this
            // enemy's own scale.
            float hpPoint = HP / HPAmount;

            Vector3 myScale = transform.localScale;
            myScale.x = hpPoint;

            HPBar.transform.localScale = myScale;

        }
    }

    void showDamageNumber()
    {
        Vector2 pos = transform.position;
        pos.y = transform.position.y + 1f;

        tk2dTextMesh num = Instantiate(Number, pos, Quaternion.identity) as tk2dTextMesh;
        num.text = ShowNum.ToString();
        num.Commit();

    }

    void setIsPauseTrue()
    {
        IsPause = true;
    }
    void setIsPauseFalse()
    {
        IsPause = false;
    }




}
