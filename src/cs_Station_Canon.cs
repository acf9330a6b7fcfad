/*
 * Runs a stationary cannon that watches a line to the ground for Enemy-layer objects, sets its
 * launch force from the target's distance, and lobs shells every two seconds while a target
 * remains. Update starts firing only when not already firing, and it cancels firing as soon as the
 * line comes up empty.
 */
using UnityEngine;
using System.Collections;

public class cs_Station_Canon : MonoBehaviour {
	
	public Transform Target;

	public Transform bullet;
	
	public Transform EFF_fire;
	
	public Transform firePoint;
	
	public Transform startRay;
	public Transform groundRay;

	public AudioClip S_fire;
	
	public string TargetName;

	bool IsFire;
	
	bool IsTarget;
	
	Animator anim;
	
	float fireForce = 180f;


	private void Start () {
		anim = GetComponent<Animator>();
		
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Team"), LayerMask.NameToLayer("Canon"), true);
		
		// Lets physics settle the cannon for two seconds before it is made kinematic and no longer
		// moved by forces.
		StartCoroutine("setIsKinematic");
	}
	
	IEnumerator setIsKinematic(){
		
		yield return new WaitForSeconds(2f);
		transform.GetComponent<Rigidbody2D>().isKinematic = true;
	}

	
	private void Update () {
		
		if(LineCast()){
			if(!IsFire){
				anim.SetTrigger("FIRE");
				firePros();
			}
		}else if(IsFire){
			anim.SetTrigger("IDEL");
			cancelFire();
		}
		
	}
	
	bool LineCast(){

		RaycastHit2D hitinfo = Physics2D.Linecast(startRay.position, groundRay.position, (1 << LayerMask.NameToLayer("Enemy")));
		
		if(hitinfo){
			
			IsTarget = true;
			
			TargetName = hitinfo.transform.name;
			
			// The object the ray hit, whatever other objects share its name.
			Target = hitinfo.transform;
			
			float Distance = Vector2.Distance(transform.position, Target.position);
			
			// Distance bands: between 5 and 6 gives 160, between 4 and 5 gives 120, and under 4
			// gives 100. At 6 or more, or exactly 4 or 5, the previous force stays, starting at
			// 180.
			if(Distance < 6f && Distance > 5f){
				fireForce = 160f;
			}
			else if(Distance < 5f && Distance > 4f){
				fireForce = 120f;
			}
			else if(Distance < 4f){
				fireForce = 100f;
			}
			
			return true;
			
		}else{
			
			IsTarget = false;
			
			return false;
		}
		
	}
	
	void firePros(){
		
		IsFire = true;

		InvokeRepeating("fire", 2f, 2f);
	}
	
	void fire(){
		
		Transform BULLET = Instantiate(bullet, firePoint.transform.position, Quaternion.identity) as Transform;
		
		BULLET.GetComponent<Rigidbody2D>().gravityScale = 0.7f;
		// Pushes the shell at 45 degrees up and right, e.g. force 120 gives (120, 120), with
		// gravity at 0.7 bending it down.
		BULLET.GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 1f) * fireForce);
		
		Instantiate(EFF_fire, firePoint.transform.position, Quaternion.identity);
		
		GetComponent<AudioSource>().clip = S_fire;
		GetComponent<AudioSource>().Play();
	}

	void setTargetName(string name){
		
		TargetName = name;
	}

	void cancelFire(){
		
		Target = null;
		
		TargetName = null;
		
		// Stops the repeating fire so a later firePros can start a fresh two-second cycle.
		CancelInvoke();
		
		IsFire = false;
	}
	
	void destroy(){
		
		Destroy(gameObject, 0.5f);
	}
}
