/*
 * Ground enemy that walks left until a Team-layer object crosses its sensing line, then stands and
 * attacks on a repeating timer until the line is clear again. Update picks move or firePros, fire
 * turns each timer tick into the FIRE animation, fireEFF launches the shell and sendDMG applies
 * the hit. hited reads the shared four-float damage array for damage, knockback, damage numbers,
 * the HP bar and death.
 */
using UnityEngine;

public class cs_EnemyAntiAir : MonoBehaviour {
	public Transform StartRay;
	public Transform EndRay;
	public Transform HPBar;
	public Transform bullet;
	public float HPAmount;
	public float HPBarNum;
	bool IsTarget = false;
	bool IsFire =false;
	bool IsMove = false;
	bool IsDie = false;



	public string Target;
	GameObject TargetOBJ;
	Animator anim;
	float fireForce = 150;
	float MoveForce = 0.01f;
	public float fireDelay = 2;
	public float fireTime = 2;
	public float HP = 200;
	public float Damage = 10;
	public AudioClip S_fireEFF;
	public AudioClip S_DesEFF;
	public AudioClip S_HitEFF;
	public Transform fireEff;
	public Transform hitEff;
	public Transform desEff;
	public tk2dTextMesh Number;

	private int ShowNum;
	public bool IsPause= false;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		// HPAmount keeps the starting HP so the HP bar can be scaled as a fraction of it.
		HPAmount = HP;
		// Shifts the sensing line's end by up to 0.3 either way, so units of this kind stop at
		// slightly different distances.
		EndRay.position = new Vector2(EndRay.position.x + Random.Range(-0.3f,0.3f),EndRay.position.y);
	}
	
	// Update is called once per frame
	void Update () {
		if(!IsPause){
		// IsFire keeps Update from restarting the timer during an attack cycle; walking resumes
		// only after fire finds the line clear and resets it.
		if( !LineCast() && !IsFire) move();
		else if(LineCast() && !IsFire) firePros();
		}
	}
	void move(){
		transform.Translate(new Vector2(-0.01f,0));
		anim.SetTrigger("MOVE");
		IsMove = true;
	}
	void firePros(){
		IsFire = true;
		anim.SetTrigger("IDEL");
		InvokeRepeating("fire",1,3);
	}
	void fire(){ //애니메이션 이벤트 
		if(!IsPause){
			if(LineCast()) anim.SetTrigger("FIRE");
			else {
				CancelInvoke();
				anim.SetTrigger("IDEL");
				IsFire = false;
			}
		}
	}
	void fireEFF(){ //실제 애니 방아쇠 
		Random.Range(-0.3f,0.3f); // unused draw, kept for the random sequence
		float RandomFforce = Random.Range(-10f,10f);
		// Launch force ranges from 240 to 260; with the (-1,1) direction a roll of 0 gives a push
		// of (-250, 250), up and to the left.
		float Fforce = fireForce + RandomFforce + 100;
		Vector2 FirePos = StartRay.transform.position;
		Transform BulletClone = Instantiate (bullet, FirePos, Quaternion.identity) as Transform;
		BulletClone.GetComponent<Rigidbody2D>().AddForce (new Vector2(-1,1) * Fforce);
		Instantiate (fireEff, FirePos, Quaternion.identity);
		GetComponent<AudioSource>().clip = S_fireEFF;
		GetComponent<AudioSource>().Play();
	}
	void sendDMG(){
		// Hits the object LineCast last found, not one found again by its name (which several
		// may share); once it is gone the blow is skipped.
		GameObject Target = TargetOBJ;
		// Array layout matches hited below: index 0 damage, index 1 knockback chance (0 here),
		// index 2 this unit's x for push direction.
		if (Target != null) Target.SendMessage("hited",new float[]{Damage,0,transform.position.x,0});
		anim.SetTrigger("IDEL");
	}
	bool LineCast(){
		RaycastHit2D ray = Physics2D.Linecast (StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer ("Team"));
		if (ray) {
			IsTarget = true;
			Target = ray.transform.name;
			TargetOBJ = ray.transform.gameObject;
			return true;
		}
		else {
			IsTarget = false;
			return false;
		}
	}
	void hited(float[] DamArr){
		if (IsDie) return;
		HP -= DamArr[0];
		ShowNum = (int)DamArr[0];
		// At zero or below the object is destroyed after 0.5 seconds, leaving time for the death
		// sound; IsDie turns away further hits in that window.
		if (HP <= 0){
			IsDie = true;
			Instantiate(desEff, transform.position, Quaternion.identity);
			GetComponent<AudioSource>().clip = S_DesEFF;
			GetComponent<AudioSource>().Play();
			Destroy(this.gameObject,0.5f);
		}
		else {
			Vector2 HitTransform = transform.position;
			HitTransform.x += 0.2f;
			Instantiate(hitEff, HitTransform, Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			// Index 1 is a knockback chance rolled against 0 to 1: 0.3 pushes about 30% of the
			// time, any negative value never; the 0.2 push is away from the attacker's x at index
			// 2.
			if( DamArr[1] >= Random.Range (0,1f)){
				if(DamArr[2] <= transform.position.x) transform.Translate(new Vector2(0.2f,0));
				else transform.Translate(new Vector2(-0.2f,0));
				
			}
			//Number
			Vector2 NumberPosition = transform.position;
			NumberPosition.y = transform.position.y + 1f;
			NumberPosition.x = transform.position.x + 0.5f;
			tk2dTextMesh Number2 = Instantiate(Number,NumberPosition,Quaternion.identity) as tk2dTextMesh;
			Number2.text = ShowNum.ToString();
			Number2.Commit();

			//HP Bar
			float hpparcent = HP/HPAmount;
			Vector3 HBarSize = HPBar.transform.localScale;
			HBarSize.x = hpparcent;
			HPBar.transform.localScale = HBarSize;
		}
		
	}
	void destroy(){

	}
	void setIsPauseTrue(){
		IsPause = true;}
	void setIsPauseFalse(){
		IsPause = false;}
}
