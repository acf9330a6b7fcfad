/*
 * Controls a flying unit that first climbs to a height of 7.5, then flies sideways and drops
 * bullets while an Enemy-layer object lies on the StartRay–EndRay line. Update and IsFire gate
 * moving against firing: firePros starts a repeating fire, which spawns a bullet each tick until
 * the line is clear, then cancels and returns control to move. LineCast keeps the last object hit
 * so move can chase it left or right. hited lowers HP, rescales the bar and destroys the unit at
 * zero.
 */
using UnityEngine;

public class cs_Bloom : MonoBehaviour {

    public int item10;
    public int item11;

	public Transform StartRay;
	public Transform EndRay;
    public Transform HPBar;
    public GameObject bullet;
    public float HPAmount;
    public float HPBarNum;
	public bool IsPause;
    private bool IsTarget;
    private bool IsFire;
    private bool IsMove;
    private bool IsDie;
	public string Target;
    private GameObject TargetObject;
	private Animator anim;

    public AudioClip S_fireEFF;
    public AudioClip S_HitEFF;
    public GameObject fireEff;
	public GameObject hitEff;
    public GameObject desEff;
    public tk2dTextMesh Number;
    private int ShowNum;
    public tk2dSprite _head;
    public tk2dSprite _under;
    public tk2dSlicedSprite _hp;

	private float MoveForce = 0.012f;
	public float fireDelay= 3;
	public float fireTime = 1;

    public float HP = 200f;
    private float Damage = 50f;

	void Start () {
        itemInit();
		anim = GetComponent<Animator>();
		HPAmount = HP;
		// Starts 0.4 units higher than where it was placed.
		transform.Translate(new Vector2(0,0.4f));
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Team"),LayerMask.NameToLayer("Team"),true); //블룸끼리 충돌무시

	}


    /// <summary>
    /// The under sprite sits at num, the head at num+1 and the HP bar at num+2, so the bar draws on
    /// top.
    /// </summary>
    void setTeamLayerNum(int num)
    {
        _under.SortingOrder = num;
        num++;
        _head.SortingOrder = num;
        num++;
        _hp.SortingOrder = num;
    }

    void Update () {
		if (!LineCast() && !IsFire) {
			move ();
		}
		else if (LineCast() && !IsFire) {
			firePros ();
		}	
	}


    void itemInit()
    {
        item10 = PlayerPrefs.GetInt("item10");
        item11 = PlayerPrefs.GetInt("item11");
        // Both "item10" and "item11" must hold 1 for the recolor and the 65 damage. Either one
        // alone changes nothing.
        if (item10 == 1 && item11 == 1)
        {
            _under.color = new Color(0.32f, 0.32f, 0.32f);
            _head.color = new Color(0.95f, 0.73f, 0);
            Damage = 65;
        }
        else
        {
        }
    }


    void move()
    {
		// Climbs 0.01 per frame until y reaches 7.5. Horizontal flight and chasing only begin
		// after that.
		if(transform.position.y<7.5)
			transform.Translate(new Vector2(0,0.01f));
			else{
				// Target is empty until a linecast first hits, so the unit drifts right with a
				// small random vertical jitter.
				if(Target.Length==0){
					transform.Translate(new Vector2(MoveForce,Random.Range(-0.01f,0.01f)));
					IsMove = true; 
				}else{
					// The chase is after the object the ray hit; once it is destroyed the bomber
					// moves right again.
					if(TargetObject==null){
						MoveForce = 0.012f;
						transform.Translate(new Vector2(MoveForce,Random.Range(-0.01f,0.01f)));
						}else{
							var target = TargetObject;
								// Steps 0.012 toward the target's x. When the two x values are
								// equal it holds still for that frame.
								if(transform.position.x-target.transform.position.x>0){
										MoveForce = -0.012f;
										transform.Translate(new Vector2(MoveForce,Random.Range(-0.01f,0.01f)));
									}else if(transform.position.x-target.transform.position.x<0){
										MoveForce = 0.012f;
										transform.Translate(new Vector2(MoveForce,Random.Range(-0.01f,0.01f)));
									}else{
									}
							}
					}
			}
    }

    void firePros()
    {
        IsFire = true;
        // The first fire comes after fireTime (1 s by default) and then every fireDelay (3 s).
        // Both fields are public and can be changed per component.
        InvokeRepeating("fire", fireTime, fireDelay);
    }

    void fire()
    {
        if (LineCast())
        {
            fireEFF();
        }
        else
        {
            CancelInvoke();
            IsFire = false;
        }
    }

    void fireEFF()
    {

        Vector2 pos =  StartRay.transform.position;
       var bul = Instantiate(bullet, pos, Quaternion.identity) as GameObject;
       // Passes the current Damage (50, or 65 with both items) to the new bullet by message, so
       // the bullet carries the damage value.
       bul.SendMessage("setDamage",Damage);
        Instantiate(fireEff, pos, Quaternion.identity);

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
            // Keeping the object and not just its name lets move follow this exact target and
            // notice once it is destroyed.
            TargetObject = hit.transform.gameObject;
            return true;
        }
        else
        {
            IsTarget = false;
            return false;
        }
    }



	/// <summary>
	/// Takes the same array layout as the tanks but reads only slot 0, so there is no knockback or
	/// critical popup here.
	/// </summary>
	void hited(float[] DamArr)
    {
        if (IsDie) return;
        HP -= DamArr[0];
        ShowNum = (int)DamArr[0];
        if (HP <= 0.0f)
        {
            IsDie = true;
             showDamageNumber();
            Vector2 vec = transform.position;
            Instantiate(desEff, vec, Quaternion.identity);
			// On death the bar is still rescaled, to zero or below, before the 0.1 s destroy.
			float curHP = HP / HPAmount;
			Vector3 localScale = transform.localScale;
			localScale.x = curHP;
			HPBar.transform.localScale = localScale;

            Destroy(gameObject, 0.1f);
        }
        else
        {

            Vector2 vec = transform.position;
            // The hit effect appears a random 0.1–0.3 above the unit.
            vec.y+= Random.Range(0.1f,0.3f);
            Instantiate(hitEff, vec, Quaternion.identity);
            GetComponent<AudioSource>().clip = S_HitEFF;
            GetComponent<AudioSource>().Play();

			showDamageNumber();
			float curHP = HP / HPAmount;
			Vector3 localScale = transform.localScale;
			localScale.x = curHP;
			HPBar.transform.localScale = localScale;
        }
    }

    void showDamageNumber()
    {
        Vector2 TextPos = transform.position;
        // The number floats a random 1.1–1.5 above the unit.
        TextPos.y = transform.position.y + 1.0f + Random.Range(0.1f, 0.5f);
        var text =  Instantiate(Number, TextPos , Quaternion.identity) as tk2dTextMesh;
        text.text = ShowNum.ToString();
        text.Commit();
    }

	void setIsPauseTrue()
	{
		IsPause = true;
	}

	void setIsPauseFalse()
	{
		IsPause = false;
	}

    void destroy()
    {
    }
}
