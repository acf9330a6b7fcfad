/*
 * Heavy enemy with the same walk, detect and attack cycle as the anti-air unit, but with a
 * four-second attack repeat, flatter and stronger shots from firePoint, and a death that spawns a
 * separate effect object. LineCast records the name of whatever Team-layer object crosses the
 * sensing line; hited applies damage arrays, knockback and the HP bar, and showDamageNumber pops
 * the number above the tank.
 */
using UnityEngine;

public class cs_EnemyBigTank : MonoBehaviour {
	public Transform StartRay;
	public Transform EndRay;
	public Transform firePoint;
	
	public Transform HPBar;
	public Transform bullet;
	public float HPAmount;
	public float HPBarNum;
	bool IsTarget = false;
	bool IsFire = false;
	bool IsMove = false;
	bool IsDie = false;

	
	public string Target;
	Animator anim;
	float fireForce1 = 270;
	float MoveForce = 0.01f;
	public float fireDelay = 5;
	public float fireTime = 5;
	float HP = 200;

	public AudioClip S_fireEFF;
	public AudioClip S_HitEFF;
	public Transform fireEff;
	public Transform hitEff;
	public GameObject desEff;
	public tk2dTextMesh Number;
	
	private int ShowNum;
	public bool IsPause= false;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		// HPAmount is set from the private HP of 200, which gives the bar its full width.
		HPAmount = HP;
		EndRay.position = new Vector2(EndRay.position.x + Random.Range(-0.3f,0.3f),EndRay.position.y);
	}
	
	// Update is called once per frame
	void Update () {
		if (!IsPause)
		{
			// LineCast runs up to twice per frame here, and each call also refreshes Target.
			if (!LineCast() && !IsFire) move();
			else if (LineCast() && !IsFire) firePros();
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
		// First check comes after one second, then every four; fire cancels the repeat when the
		// line is clear.
		InvokeRepeating("fire",1,4);
	}
	void fire(){ //애니메이션 이벤트 
		if (!IsPause)
		{
			if (LineCast()) anim.SetTrigger("FIRE");
			else {
				CancelInvoke();
				anim.SetTrigger("IDEL");
				IsFire = false;
			}
		}
	}
	void fireEFF(){ //실제 애니 방아쇠 
		float FF1 = fireForce1;
		float RD =Random.Range(-30f,30f);
		// Force is 270 plus up to 30 either way, so 240 to 300; at 270 the push along (-1,0.7) is
		// (-270,189).
		float SumFF = FF1+RD;
		Vector2 FirePos = firePoint.transform.position;
		Transform BulletClone = Instantiate (bullet, FirePos, Quaternion.identity) as Transform;
		BulletClone.GetComponent<Rigidbody2D>().AddForce (new Vector2(-1,0.7f) * SumFF);
		Instantiate (fireEff, FirePos, Quaternion.identity);
		GetComponent<AudioSource>().clip = S_fireEFF;
		GetComponent<AudioSource>().Play();
	}
	bool LineCast(){
		RaycastHit2D ray = Physics2D.Linecast (StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer ("Team"));
		if (ray) {
			IsTarget = true;
			Target = ray.transform.name;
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
		if (HP <= 0){
			IsDie = true;
			showDamageNumber();
			Vector2 pos = transform.position;
			pos.y += 0.5f;
			GameObject desEffClone = Instantiate(desEff, pos, Quaternion.identity) as GameObject;
			// The death effect gets the value 5 through setMaxNum, and the tank is removed 0.1
			// seconds later while IsDie blocks hits in between.
			desEffClone.SendMessage("setMaxNum",5);
			Destroy(this.gameObject,0.1f);
		}
		else {
			Vector2 HitTransform = transform.position;
			HitTransform.y += 0.5f;
			Instantiate(hitEff, HitTransform, Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			// Knockback chance at index 1 is rolled against 0 to 1; the 0.2 push is away from the
			// attacker's x at index 2.
			if( DamArr[1] >= Random.Range (0,1f)){
				if(DamArr[2] <= transform.position.x) transform.Translate(new Vector2(0.2f,0));
				else transform.Translate(new Vector2(-0.2f,0));
				
			}
			//Number
			showDamageNumber();
			
			//HP Bar
			float hpparcent = HP/HPAmount;
			Vector3 HBarSize = HPBar.transform.localScale;
			HBarSize.x = hpparcent;
			HPBar.transform.localScale = HBarSize;
		}
		
	}
	void showDamageNumber()
	{
		Vector2 NumberPosition = transform.position;
		NumberPosition.y = transform.position.y + 1f;
		tk2dTextMesh Number2 = Instantiate(Number, NumberPosition, Quaternion.identity) as tk2dTextMesh;
		Number2.text = ShowNum.ToString();
		Number2.Commit();
		
	}
	void setIsPauseTrue()
	{ IsPause = true; }
	void setIsPauseFalse()
	{ IsPause = false; }
}
