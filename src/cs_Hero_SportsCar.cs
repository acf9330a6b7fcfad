/*
 * Controls the player's sports car hero. It moves from a direction value set by setRight, setLeft
 * and setStop, fires, spends MP on a skill, and regenerates or restores HP and MP. It also takes
 * damage reduced by defence and can level up through three fixed stat tiers. Start calls init,
 * reports the skill and fire delays to the GM object, binds the HUD texts and bars, then enables
 * movement and starts passive regeneration. Action runs on each physics step. HP and MP changes
 * rescale the world bar and HUD bar as current over maximum and rewrite the "current/max" text,
 * and GM is messaged about skills, recovery completion and death.
 */
using UnityEngine;
using System.Collections;

public class cs_Hero_SportsCar : MonoBehaviour {

    public float HP;
    public float MP;

    public GameObject HPEffect;
    public GameObject MPEffect;

    private float startMP;
    private int startHP;

    /// <summary>
    /// Remaining one-point steps of a button-started recovery, loaded from targetHP (50) or
    /// targetMP (100) and counted down on each tick.
    /// </summary>
    private float recoverlyHPAmount;
    private float recoverlyMPAmount;

    public float MPCost;

   
    private float targetHP = 50;
    private float targetMP = 100;

    public float Damage;
    
    public float Defence;
    
    public float CriticalProbability;
    
    public float CriticalDamage;

    /// <summary>
    /// Distance moved per physics step along local X; levelUP raises it, and setMoveForce sets it
    /// back to SetMoveForece.
    /// </summary>
    private float moveForce = 0.05f;

    private float SetMoveForece = 0.05f;

    private float Speed;

    public bool startUP;

    public bool IsRecoverHP;

    public bool IsRecoverMP;
    
    private Animator anim;

    public bool facingRight = true;

    private bool IsFire;

    private bool IsSpecial;

    private bool IsMove;

    public GameObject _weapon;

    public GameObject _bullet;

    public Transform fire1POS;

    public Transform fire2POS;

    public GameObject HPBar;

    public GameObject MPBar;

    public GameObject interfaceHP;

    public GameObject interfaceMP;

    public tk2dTextMesh interfaceHPText;

    public tk2dTextMesh interfaceMPText;

    private float HPBarNum = 1f;

    private float MPBarNum = 1f;

    private float special_delay_time;

    private float fire_delay_time;

    public tk2dTextMesh Number;

    public tk2dTextMesh CriticalText;

    private int ShowNum;

    public GameObject GM;

    public AudioSource audioSource;

    /// <summary>
    /// Direction input read by Action: 1 moves right, -1 moves left and 0 stops.
    /// </summary>
    private float h;

    private float f;

    public GameObject CPos;

    public GameObject FireSmgEff;

    public GameObject hitEFF1;

    public GameObject runSmog;

    public GameObject levelUP_EFF;

    private bool Dead;

    public AudioClip s_Fire;

    public AudioClip s_Spe;

    public AudioClip s_Des;

    public AudioClip s_hited;

    public AudioClip s_levelUP;

    /*몸체 팔 관측용 코드*/
    public tk2dSprite body;
    public tk2dSprite engine;
    public tk2dSprite tail;

    public tk2dSprite gun1;
    public tk2dSprite gun2;

    public tk2dSprite tireBack;
    public tk2dSprite tireFront;

    /// <summary>
    /// Swaps the parts to their colored sprites; levelUP calls this only for level 3.
    /// </summary>
    private void setSpriteColor()
    {
        body.SetSprite("sports_body2(color)");
        engine.SetSprite("sports_engine2(color)");
        tail.SetSprite("sports_tail1");

        gun1.SetSprite("sports_gun2(color)");
        gun2.SetSprite("sports_gun2(color)");
        
        tireBack.SetSprite("sports_tire(color)");
        tireFront.SetSprite("sports_tire(color)");
    }

    // Use this for initialization
    void Start()
    {
        // init runs first so that the delays sent to GM and the HP and MP texts use its base
        // values.
        init();
        anim = GetComponent<Animator>();
        GM = GameObject.Find("GM");

        GM.SendMessage("setPlayerSkillTime", special_delay_time);
        GM.SendMessage("setPlayerFireTime", fire_delay_time);

        interfaceHP = GameObject.Find("interfaceHP");
        interfaceMP = GameObject.Find("interfaceMP");

        GameObject HPText = GameObject.Find("HPText");
        GameObject MPText = GameObject.Find("MPText");

        interfaceHPText = HPText.GetComponent<tk2dTextMesh>();
        interfaceMPText = MPText.GetComponent<tk2dTextMesh>();

        interfaceHPText.text = HP.ToString() + "/" + startHP.ToString();
        interfaceMPText.text = MP.ToString() + "/" + startMP.ToString();

        // Enables movement in Action and fills the HP bar to full.
        setStartUP();

        audioSource = GetComponent<AudioSource>();

        levelUP_EFF.SetActive(false);

        // Passive regeneration ticks every 2 seconds after a 1 second delay.
        InvokeRepeating("autoRecoveringHPMP", 1f, 2f);
    }

    void init()
    {
        special_delay_time = 10;

        fire_delay_time = 2;

        Dead = false;
        startHP = 120;
        startMP = 150;
        MPCost = 30;
        Defence=0;
        Damage=20;
        MP = startMP;
        HP = startHP;
    }

    /// <summary>
    /// Levels 1 to 3 each replace the stats with fixed values instead of adding to them, refill HP
    /// and MP to the new maxima and resend the delays to GM; any other number changes nothing.
    /// </summary>
    void levelUP(int num)
    {
        /*num 1 2 3*/
        if (num == 1)
        {
            Damage = 30;
            moveForce=.055f;
            special_delay_time = 8;
            fire_delay_time = 1.8f;
            MPCost = 27;
            Defence = 20;

            startHP = 150;
            startMP = 180;
            HP = startHP;
            MP = startMP;

            // heroHpMpReset must follow the refill, because it prints HP and MP against the new
            // maxima and sets both bars to full.
            heroHpMpReset();

            GM.SendMessage("setPlayerSkillTime", special_delay_time);
            GM.SendMessage("setPlayerFireTime", fire_delay_time);
            
            levelUP_EFF.SetActive(true);
            // The coroutine hides the level-up effect again after 3 seconds.
            StartCoroutine("levelUP_EFF_Destroy");
            audioSource.clip = s_levelUP;
            audioSource.Play();
        }
        else if (num == 2)
        {
            Damage = 50;
            moveForce = .060f;
            special_delay_time = 7;
            fire_delay_time = 1.5f;
            MPCost = 25;
            Defence = 50;

            startHP = 180;
            startMP = 200;
            HP = startHP;
            MP = startMP;

            heroHpMpReset();

            GM.SendMessage("setPlayerSkillTime", special_delay_time);
            GM.SendMessage("setPlayerFireTime", fire_delay_time);
            
            levelUP_EFF.SetActive(true);
            StartCoroutine("levelUP_EFF_Destroy");
            audioSource.clip = s_levelUP;
            audioSource.Play();
        }
        else if (num == 3)
        {
            Damage = 80;
            moveForce = .070f;
            special_delay_time = 6;
            fire_delay_time = 1.2f;
            MPCost = 22;
            Defence = 120;

            startHP = 220;
            startMP = 250;
            HP = startHP;
            MP = startMP;

            heroHpMpReset();

            GM.SendMessage("setPlayerSkillTime", special_delay_time);
            GM.SendMessage("setPlayerFireTime", fire_delay_time);
            
            levelUP_EFF.SetActive(true);
            setSpriteColor();
            StartCoroutine("levelUP_EFF_Destroy");
            audioSource.clip = s_levelUP;
            audioSource.Play();
        }
        else
        {
        }
    }

    System.Collections.IEnumerator levelUP_EFF_Destroy()
    {
        yield return new WaitForSeconds(3);
        levelUP_EFF.SetActive(false);
    }

    void heroHpMpReset()
    {
        // Bars take the car's Y and Z scale, with X forced to 1, which means full.
        Vector3 theScale = transform.localScale;
        theScale.x = 1;
        HPBar.transform.localScale = theScale;

        interfaceHPText.text = HP.ToString() + "/" + startHP.ToString();
        interfaceHP.transform.localScale = theScale;

        Vector3 theScale1 = transform.localScale;
        theScale1.x = 1;
        MPBar.transform.localScale = theScale1;

        interfaceMPText.text = MP.ToString() + "/" + startMP.ToString();
        interfaceMP.transform.localScale = theScale1;
    }

    // Update is called once per frame
    void Update()
    {
  
    }

    void FixedUpdate()
    {
        // Because movement runs here, moveForce is applied at the fixed physics rate instead of
        // once per rendered frame.
        Action();
    }

    void setMoveForce()
    {
        moveForce = SetMoveForece;
    }

    void setIdel()
    {
        anim.SetTrigger("IDEL");
        IsFire = false;
    }

    void setRight() {
        h = 1;
    }

    void setLeft()
    {
        h = -1;
    }

    void setStop()
    {
        h = 0;
    }

    void Action()
    {
        
        // Moving and turning require startUP and not Dead, but the stop branch below runs in any
        // case, so h of 0 still idles the animation and hides the smoke after death.
        if (startUP)
        {
            if (!Dead)
            {
                if (Mathf.Abs(h) > 0)
                {
                    transform.Translate(new Vector2(1, 0) * moveForce * h);
                    anim.SetFloat("MOVE", 1);
                    IsMove = true;
                    runSmog.SetActive(true);
                }

                // Turning is blocked while IsSpecial, so the car keeps its facing during a skill
                // even though it can still translate.
                if (h > 0 && !facingRight && !IsSpecial)
                {
                    Flip();
                }
                else if (h < 0 && facingRight && !IsSpecial)
                {
                    Flip();
                }
            }
        }

        if (h == 0)
        {
            anim.SetFloat("MOVE", 0);
            IsMove = false;
            runSmog.SetActive(false);
        }
    }

    void setFire1()
    {
        // Fire requests are ignored during a skill; this method only starts the animation, and the
        // bullets are spawned by fire1 and fire2.
        if(!IsSpecial)
        {
            anim.SetTrigger("FIRE");
            IsFire = true;
        }
    }

    /// <summary>
    /// Spawns a bullet at the first muzzle and gives it the current Damage, a 0.2 second lifetime
    /// and the facing; fire2 does the same from the second muzzle.
    /// </summary>
    void fire1()
    {
        GameObject CBullet = Instantiate(_bullet, fire1POS.transform.position, Quaternion.identity) as GameObject;
        CBullet.SendMessage("setDamage", Damage);
        CBullet.SendMessage("setDestroyTime", .2f);
        CBullet.SendMessage("setBulletDirection", facingRight);

        Instantiate(FireSmgEff, fire1POS.transform.position, Quaternion.identity);
        
        audioSource.clip = s_Fire;
        audioSource.Play();
    }
    
    void fire2()
    {
        GameObject CBullet = Instantiate(_bullet, fire2POS.transform.position, Quaternion.identity) as GameObject;
        CBullet.SendMessage("setDamage", Damage);
        CBullet.SendMessage("setDestroyTime", .2f);
        CBullet.SendMessage("setBulletDirection", facingRight);

        Instantiate(FireSmgEff, fire2POS.transform.position, Quaternion.identity);
        
        audioSource.clip = s_Fire;
        audioSource.Play();
    }

    void setSpecial()
    {
        // The skill needs MP of at least MPCost. Example: 150 MP at the base cost of 30 leaves 120
        // and an MP bar scale of 0.8.
        if (!IsSpecial && MP >= MPCost)
        {
            // IsSpecial is not set here; specialStart sets it and spacialEnd clears it, and each
            // of them notifies GM.
            GM.SendMessage("setSkillTime");

            anim.SetTrigger("SKILL");
            MP -= MPCost;

            float MPBarNum = MP / startMP;
            Vector3 theScale = transform.localScale;
            theScale.x = MPBarNum;
            MPBar.transform.localScale = theScale;

            interfaceMPText.text = MP.ToString() + "/" + startMP.ToString();
            interfaceMP.transform.localScale = theScale;
        }
    }

    void setStartUP()
    {
        startUP = true;

        HP = startHP;
        HPBarNum = HP / startHP;
        Vector3 theScale = transform.localScale;
        theScale.x = HPBarNum;
        HPBar.transform.localScale = theScale;
    }

    void specialStart()
    {
        IsSpecial = true;
        IsMove = false;
        GM.SendMessage("skillRun");
        audioSource.clip = s_Spe;
        audioSource.Play();
    }

    void spacialEnd()
    {
        anim.SetTrigger("SKILLEND");
        IsSpecial = false;
        GM.SendMessage("skillEnd");
    }

    void recoverlyHP()
    {
        // A recovery starts only when none is running and HP is below its maximum; it then adds 1
        // HP every 0.2 seconds after 0.5 seconds, for at most 50 ticks.
        if (!IsRecoverHP && HP < startHP)
        {
            InvokeRepeating("startRecoveringHP", .5f, .2f);
            IsRecoverHP = true;
            recoverlyHPAmount = targetHP;
            HPEffect.SetActive(true);
        }
    }

    void recoverlyMP()
    {
        // Same scheme as the HP recovery, with a budget of 100 ticks.
        if (!IsRecoverMP && MP < startMP)
        {
            InvokeRepeating("startRecoveringMP", .5f, .2f);
            IsRecoverMP = true;
            recoverlyMPAmount = targetMP;
            MPEffect.SetActive(true);
        }
    }

    void autoRecoveringHPMP()
    {
        //2초에 HP는 1 MP 2씩

        if (HP < startHP && HP > 0)
        {
            HP = Mathf.Min(HP + 1, startHP);
            HPBarNum = HP / startHP;
            Vector3 theScale = transform.localScale;
            theScale.x = HPBarNum;
            HPBar.transform.localScale = theScale;

            int newHP = (int)HP;
            interfaceHPText.text = newHP.ToString() + "/" + startHP.ToString();
            interfaceHP.transform.localScale = theScale;

        }

        // MP regenerates from 0 as well, as a skill can spend it to exactly 0.
        if (MP < startMP && MP >= 0)
        {
            MP = Mathf.Min(MP + 2, startMP);

            float MPBarNum = MP / startMP;
            Vector3 theScale = transform.localScale;
            theScale.x = MPBarNum;
            MPBar.transform.localScale = theScale;

            interfaceMPText.text = MP.ToString() + "/" + startMP.ToString();
            interfaceMP.transform.localScale = theScale;
        }

    }

    void startRecoveringHP()
    {
        // The invoke cancels itself, clears the effect and sends HPButtonFinish once HP reaches
        // its maximum or the 50-point budget runs out, whichever comes first.
        if (HP < startHP)
        {
            if (recoverlyHPAmount > 0)
            {
                HP = Mathf.Min(HP + 1, startHP);
                HPBarNum = HP / startHP;
                Vector3 theScale = transform.localScale;
                theScale.x = HPBarNum;
                HPBar.transform.localScale = theScale;

                int newHP = (int)HP;
                interfaceHPText.text = newHP.ToString() + "/" + startHP.ToString();
                interfaceHP.transform.localScale = theScale;

                recoverlyHPAmount--;
            }
            else
            {
                CancelInvoke("startRecoveringHP");
                IsRecoverHP = false;
                HPEffect.SetActive(false);
                GM.SendMessage("HPButtonFinish");
            }
        }
        else
        {
            CancelInvoke("startRecoveringHP");
            IsRecoverHP = false;
            HPEffect.SetActive(false);
            GM.SendMessage("HPButtonFinish");
        }
    }

    void startRecoveringMP()
    {
        // Mirrors startRecoveringHP with the MP budget, and ends by sending MPButtonFinish.
        if (MP < startMP)
        {
            if (recoverlyMPAmount > 0)
            {
                MP = MP + 1;
                float MPBarNum = MP / startMP;
                Vector3 theScale = transform.localScale;
                theScale.x = MPBarNum;
                MPBar.transform.localScale = theScale;

                interfaceMPText.text = MP.ToString() + "/" + startMP.ToString();
                interfaceMP.transform.localScale = theScale;

                recoverlyMPAmount--;
            }
            else
            {
                CancelInvoke("startRecoveringMP");
                IsRecoverMP = false;
                MPEffect.SetActive(false);
                GM.SendMessage("MPButtonFinish");
            }
        }
        else
        {
            CancelInvoke("startRecoveringMP");
            IsRecoverMP = false;
            MPEffect.SetActive(false);
            GM.SendMessage("MPButtonFinish");
        }
    }

    void hited(float [] DamArr)
    {

        // Damage is scaled by 100/(100+Defence), a float division because Defence is a float.
        // Example: at level 2 (Defence 50), a hit of 30 costs 20 HP; at 0 defence the full damage
        // applies.
        float CalDefence = 100/ (100+Defence);
        HP -= DamArr[0]*CalDefence;
        // The shown number is truncated toward zero, so a hit of 19.9 displays as 19.
        ShowNum = (int)(DamArr[0] * CalDefence);

        // Knockback occurs when the chance in index 1 is at least a random 0 to 1 value, and it
        // pushes the car 0.2 away from the attacker's X in index 2.
        if (DamArr[1] >= Random.Range(0f, 1f))
        {
            if (DamArr[2] <= transform.position.x)
            {
                transform.Translate(new Vector2(0.2f, 0f));
            }
            else
            {
                transform.Translate(new Vector2(-0.2f, 0f));
            }
        }

        Vector2 Pos = transform.position;
        Pos.y = transform.position.y + 1f;
        tk2dTextMesh maker = Instantiate(Number, Pos, Quaternion.identity) as tk2dTextMesh;
        maker.text = ShowNum.ToString();
        maker.Commit();


        // Bars and text update only while HP is not negative, so a killing blow that overshoots
        // leaves the last shown value in place.
        if (HP >= 0) {
            HPBarNum = HP / startHP;
            Vector3 theScale = transform.localScale;
            theScale.x = HPBarNum;
            HPBar.transform.localScale = theScale;

            int newHP = (int)HP;
            interfaceHPText.text = newHP.ToString() + "/" + startHP.ToString();
            interfaceHP.transform.localScale = theScale;
        }
        
        Instantiate(hitEFF1, transform.position, Quaternion.identity);

        // Dead makes the death sound and Die run only once; later hits still lower HP and spawn
        // numbers.
        if (!Dead)
        {
            if (HP <= 0)
            {
                moveForce = 0;
                audioSource.clip = s_Des;
                audioSource.Play();
                Die();
                Dead = true;
            }
            else
            {
                audioSource.clip = s_hited;
                audioSource.Play();
            }
        }

    }

    void Flip()
    {
        // fire1 and fire2 pass facingRight as the bullet direction, and the smoke is turned to 270
        // degrees when facing right and 90 degrees when facing left.
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        Vector3 theScale2 = levelUP_EFF.transform.localScale;
        theScale.x *= -1;

        // The effect's scale is negated on every turn, so it stays in step with the car's facing.
        theScale2.x *= -1;
        
        transform.localScale = theScale;
        levelUP_EFF.transform.localScale = theScale2;

        if (facingRight)
        {
            runSmog.transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else
        {
            runSmog.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }

    void CreateFireEff()
    {
    }

    void soundFireEff()
    {
        audioSource.clip = s_Fire;
        audioSource.Play();
    }

    void Die()
    {
        // GM is told at once, and the object is removed half a second later.
        GM.SendMessage("PlayerDie");
        Destroy(gameObject,.5f);
    }

    void stageClear()
    {
        anim.SetFloat("MOVE", 0);
        // Setting Dead stops Action from moving or turning the car and keeps later hits from
        // calling Die.
        Dead = true;
    }

    void backForce(float num)
    {
        // Moves the car by num along its local X axis, so a negative num pushes it the other way.
        transform.Translate(new Vector2(num, 0));
    }
}
