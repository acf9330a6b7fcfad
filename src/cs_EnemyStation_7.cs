/*
 * Runs a stationary enemy that scans a line for player units, sets its Animator's FIRE trigger
 * once per sighting, and launches three bullets whenever fire1 runs. Start picks HP from the saved
 * current stage. Update calls LineCast and uses IsFire so FIRE is not set again every frame.
 * IsFireFalse allows another trigger while a target remains. hited subtracts damage and updates
 * the bar and damage number. Its death path either clears the stage or, on stage 71, activates a
 * boss object and asks the GM object for boss music.
 */
using UnityEngine;

public class cs_EnemyStation_7 : MonoBehaviour {
    //check
    public bool IsTarget1;
    public bool IsTarget2;
    public bool IsFire;

    private float FireTime = 1;
    private float FireDelay = 5;
    private float FireForce = 120;

    public int stageNum;

    private int ShowNum;
    private float HP;
    private float HPAmount;

    private GameObject GM;

    //col

    public tk2dSprite eyeSprite1;
    public tk2dSprite eyeSprite2;
    public tk2dSprite eyeSprite3;

    //trans
    public Transform Bullet;
    public Transform Eff_meteorite;
    public Transform hitEff;
    public Transform fireEff;
    public Transform FirePoint1;
    public Transform FirePoint2;
    public Transform FirePoint3;
    public Transform StartRay;
    public Transform EndRay;
    public Transform HPBar;

    //text
    public tk2dTextMesh Number;

    //Audio
    public AudioClip S_HitEFF;
    public AudioClip s_Fire;

    public string[] EnemyArr = new string[100];

    public Animator anim;
    //boos enable
    public GameObject BOSS;

    public bool IsPause;
    bool IsDie;
    
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        GM = GameObject.Find("GM");
        // Stages 63 to 71 set HP from 3000 to 3500. Any other stage leaves HP and HPAmount at 0,
        // so the first hit takes HP below zero and destroys the station.
        stageNum = PlayerPrefs.GetInt("currentStage");

        if (stageNum == 63)
        {
            HP = 3000F;
        }
        else if (stageNum == 64)
        {
            HP = 3100F;
        }
        else if (stageNum == 65)
        {
            HP = 3200F;
        }
        else if (stageNum == 66)
        {
            HP = 3200F;
        }
        else if (stageNum == 67)
        {
            HP = 3300F;
        }
        else if (stageNum == 68)
        {
            HP = 3400F;
        }
        else if (stageNum == 69)
        {
            HP = 3500F;
        }
        else if (stageNum == 70)
        {
            HP = 3500F;
        }
        else if (stageNum == 71)
        {
            HP = 3500F;
        }

        HPAmount = HP;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsPause == false)
        {
            LineCast();
            // FIRE is set once, and IsFire stays latched until IsFireFalse runs or the line
            // clears. A clear line sets IDEL each frame and unlatches.
            if (IsTarget1 == true || IsTarget2 == true)
            {
                if (IsFire == false)
                {
                    anim.SetTrigger("FIRE");
                    IsFire = true;
                }
            }
            else
            {
                anim.SetTrigger("IDEL");
                IsFire = false;
            }
        }
    }

    void fire1()
    {
        if (IsPause != true)
        {
            Transform BulletPref = Instantiate(Bullet, FirePoint1.transform.position, Quaternion.identity) as Transform;
            BulletPref.SendMessage("setDamage", 20f);
            // All three bullets are pushed left with x -1 and a random upward y, scaled by
            // FireForce 120, so a y of 0.3 gives (-120, 36). The first shot's y lies between 0.1
            // and 0.5, the other two between 0.5 and 1.
            BulletPref.GetComponent<Rigidbody2D>().AddForce((new Vector2(-1, Random.Range(0.5f, 0.1f))) * FireForce);
            Instantiate(fireEff, FirePoint1.transform.position, Quaternion.identity);

            Transform BulletPref2 = Instantiate(Bullet, FirePoint2.transform.position, Quaternion.identity) as Transform;
            BulletPref2.SendMessage("setDamage", 20f);
            BulletPref2.GetComponent<Rigidbody2D>().AddForce((new Vector2(-1, Random.Range(1f, 0.5f))) * FireForce);
            Instantiate(fireEff, FirePoint2.transform.position, Quaternion.identity);

            Transform BulletPref3 = Instantiate(Bullet, FirePoint3.transform.position, Quaternion.identity) as Transform;
            BulletPref3.SendMessage("setDamage", 20f);
            BulletPref3.GetComponent<Rigidbody2D>().AddForce((new Vector2(-1, Random.Range(1f, 0.5f))) * FireForce);
            Instantiate(fireEff, FirePoint3.transform.position, Quaternion.identity);
            // One fire sound covers the whole volley of three.
            GetComponent<AudioSource>().clip = s_Fire;
            GetComponent<AudioSource>().Play();
        }
    }

    void LineCast()
    {
        RaycastHit2D hit = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("TeamShield"));
        RaycastHit2D hit2 = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("Team"));

        // Shield hits take priority: Team is only checked when no shield is on the line. Both
        // flags are cleared only when neither layer is hit, so a flag raised earlier stays true
        // while the other layer is seen.
        if (hit)
        {
            IsTarget1 = true;
        }
        else if (hit2)
        {
            IsTarget2 = true;
        }
        else
        {
            IsTarget1 = false;
            IsTarget2 = false;
        }
    }

    void hited(float[] DamArr)
    {
        // IsDie stops further hits during the 0.1 second destroy delay from repeating the death
        // path.
        if (IsDie) return;
        HP -= DamArr[0];

        ShowNum = (int)DamArr[0];

        if (HP <= 0)
        {
            IsDie = true;

            // On stage 71, this station's death activates BOSS and sends stage71BossMusic instead
            // of stageClearResult, so the stage does not end here.
            if (stageNum == 71)
            {
                BOSS.SetActive(true);
                GM.SendMessage("stage71BossMusic");
            }
            else
            {
                GM.SendMessage("stageClearResult");
            }
            showDamageNumber();
            Vector2 pos = transform.position;
            pos.y += 0.5f;
            Instantiate(Eff_meteorite, pos, Quaternion.identity);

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

            // 3000 HP after 600 damage gives 0.8 for the bar's x scale. y and z come from this
            // station's own scale.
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

    /// <summary>
    /// Clears the latch, so the next unpaused Update that still sees a target sets FIRE again.
    /// </summary>
    void IsFireFalse()
    {
        IsFire = false;
    }
}
