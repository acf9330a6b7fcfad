/*
 * An enemy flyer drifts sideways between two scene markers and bobs to stay in a height band. It
 * fires a pair of bullets while a line cast finds a Team-layer object. While not paused, Update
 * runs the cast. A hit starts the repeating fire schedule once, guarded by IsFire, and no hit
 * moves the flyer and cancels all invokes. IsRight and MoveForce flip together at turnPointMax and
 * turnPointZero. hited reads the shared four-slot damage array as damage, knockback chance and
 * attacker x. At zero HP it spawns a meteorite effect and is destroyed.
 */
using UnityEngine;
using System.Collections;

public class cs_UFO2 : MonoBehaviour {

	public  Transform Bullet;
	public  Transform StartRay;
	public  Transform EndRay;
	public  Transform firePoint1;
	public  Transform firePoint2;
	
	public  Transform EFF_star;
	public  string Target;
	public  GameObject Eff_meteorite;
	
	
	public tk2dTextMesh Number;
    private int ShowNum;

	private float MoveForce = -0.02f;
	private float FireForce = 30.0f;
	
	private bool IsTarget;
	private bool IsFire;
	private bool IsHited;
	private bool IsRight;
	private float HP = 300;
	private float HPAmount = 300;
	public  Animator anim;
	
	public tk2dSprite body;
	public tk2dSprite tail;
	
	public GameObject HPBar;
	public Transform hitEff;
	public Transform fireEff;
	public GameObject GameM;
	private bool IsDie;
	private float  FireTime = 2.0f;
	private float FireDelay = 2.0f;
	private int price = 20;

	public AudioClip S_HitEFF;
	public AudioClip s_Fire;
	
    public Transform turnPointZero;
    public Transform turnPointMax;

    public bool IsPause;

	void Start () {
        anim = GetComponent<Animator>();
		// The scene must hold objects with these exact names; GameObject.Find returns null
		// otherwise, and .transform then throws.
		GameM = GameObject.Find("GM");
		IsDie = false;
        turnPointZero = GameObject.Find("turnPointZero").transform;
        turnPointMax = GameObject.Find("turnPointMax").transform;
	}

	void Update () {
            if (!IsPause)
            {
                LineCast();
                // The cast also refreshes Target each frame, so later shots aim at whatever the
                // ray now touches.
                if (LineCast())
                {
                    if (!IsFire)
                    {
                        fireInvoke();
                    }
                }
                else
                {
                    move();
                    CancelInvoke();
                    IsFire = false;
                }
            }
            // Turning is checked even while paused. Position only changes in move, so a paused
            // flyer stays put.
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

	void setEnemyLayerNum(int num){
		// Both sprites get the same order; spawners send values 5 apart, so separate flyers don't
		// interleave.
		body.SortingOrder = num;
		tail.SortingOrder = num;
		num++;
	}
	void ChageBody(){
		// Cycles the body sprite id 15 → 35 → 19 → 15; any other id resets to 15.
		if(body.spriteId == 15){
			body.SetSprite(35);
		}else if(body.spriteId == 35){
			body.SetSprite(19);
		}else{
			body.SetSprite(15);
		}
	}
	void ChangeTail(){
		// Id 4 switches the tail to Tail2 and id 32 to Tail3; any other id goes to Tail1.
		if(tail.spriteId == 4){
			tail.SetSprite("airplain_Tail2");
		}else if(tail.spriteId == 32){
			tail.SetSprite("airplain_Tail3");
		}else{
			tail.SetSprite("airplain_Tail1");
		}
	}

	bool LineCast(){
		RaycastHit2D hitEnemy2D = Physics2D.Linecast(StartRay.position,EndRay.position,1<<LayerMask.NameToLayer("Team"));
		if(hitEnemy2D){
			Target = hitEnemy2D.transform.name;
			return true;
		}
		return false;
	}
	void move(){

        // Nudges 0.01 per frame back into the 6.7 to 7.3 height band; the random y below adds
        // jitter.
        if (transform.position.y > 7.3)
        { transform.Translate(new Vector2(0, -0.01f)); }

        else if (transform.position.y < 6.7)
        { transform.Translate(new Vector2(0, 0.01f)); }


		anim.SetTrigger("MOVE");
		transform.Translate(new Vector2(MoveForce,Random.Range(-0.01f,0.01f)));
	}
	
	void DestroyEnemy(){
		Destroy(gameObject);
	}
	void fire(){

        // Needed because pausing does not cancel the schedule, and the invoke keeps ticking until
        // CancelInvoke.
        if (!IsDie && !IsPause)
        {
            anim.SetTrigger("FIRE");
            Transform bullet = Instantiate(Bullet, firePoint1.transform.position, Quaternion.identity) as Transform;
            bullet.SendMessage("bulletSetTarget", Target);
            // Both bullets start at firePoint1. The forces are (-3, 30) upward here and (-6, -30)
            // downward for the second.
            bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.1f, 1f) * FireForce);
            Instantiate(fireEff, firePoint1.transform.position, Quaternion.identity);
            Transform bullet2 = Instantiate(Bullet, firePoint1.transform.position, Quaternion.identity) as Transform;
            bullet2.SendMessage("bulletSetTarget", Target);
            bullet2.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.2f, -1f) * FireForce);
            Instantiate(fireEff, firePoint1.transform.position, Quaternion.identity);
            GetComponent<AudioSource>().clip = s_Fire;
            GetComponent<AudioSource>().Play();
        }
	}
	void fireInvoke(){
		IsFire = true;
		// The first volley comes after FireTime (2 s), then one every FireDelay (2 s).
		InvokeRepeating("fire",FireTime,FireDelay);
	}
	IEnumerator isHitedAfter(float time){
		yield return new WaitForSeconds(time);
		IsHited = false;
	}
	void hited(float[] DamArr){
        if(IsDie) return;
        HP -= DamArr[0];
        ShowNum = (int)DamArr[0];
		if(HP <= 0){
            IsDie = true;
            // Stops the fire schedule so no volley comes during the 0.1 s before removal.
            CancelInvoke();
            showDamageNumber();
            Vector2 hitPos = transform.position;
            hitPos.y += 0.5f;
            GameObject meteorite = Instantiate(Eff_meteorite, hitPos, Quaternion.identity) as GameObject;
            meteorite.SendMessage("setMaxNum",2);
            
			Destroy(gameObject,0.1f);
		}
		else{
			Vector2 hitPos = transform.position;
			Instantiate(hitEff,hitPos,Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			// Slot 1 is a knockback chance against a roll in [0, 1]. A value of 0.3 pushes on
			// about 30% of hits, 1 on every hit, and a negative value never.
			if(DamArr[1] >= Random .Range (0.0f,1.0f)){
                
				// An attacker at or left of this x pushes the flyer 0.2 right; otherwise 0.2 left.
				if(DamArr[2] <= transform.position.x){
					
					transform.Translate(new Vector2(0.2f,0));
				}
				else{
					transform.Translate(new Vector2(-0.2f,0));
				}
			}
            showDamageNumber();
			// Bar width is the remaining HP fraction, e.g. 150 / 300 gives x scale 0.5; the other
			// axes keep the bar's own scale.
			float  HPBarNum = HP / HPAmount;
			Vector3 scale = HPBar.transform.localScale;
			scale.x = HPBarNum;
			HPBar.transform.localScale = scale;
		}
	}

    void showDamageNumber()
    {
        Vector2 pos = transform.position;
        pos.y = transform.position.y + 1.0f;
        tk2dTextMesh eff = Instantiate(Number, pos, Quaternion.identity) as tk2dTextMesh;

        eff.text = ShowNum.ToString();
        eff.Commit();
    }

	void setIsPauseTrue(){
		IsPause = true;
		}
	void setIsPauseFalse(){
		IsPause = false;
		}
	void Flip(){
		Vector3 scale = transform.localScale ;
		scale.x  *= -1 ;
		transform.localScale  = scale ;
		// Translate in self space follows rotation, not scale. Mirroring the sprite alone would
		// not reverse travel, so MoveForce is negated.
		MoveForce = MoveForce * -1;
		if(IsRight == true){
			// Turns the trail effect to match the new facing.
			EFF_star.transform.localRotation = Quaternion.Euler(new Vector3(0,90,0));
			IsRight = false;
		}
		else{
			EFF_star.transform.localRotation = Quaternion.Euler(new Vector3(180,90,0));
			IsRight = true;
		}
	}
}
