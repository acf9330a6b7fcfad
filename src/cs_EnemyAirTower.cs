/*
 * Enemy tower that watches the line from airRayStart to airRayEnd for anything on the Team layer
 * and, while something is there, fires a targeted bullet every two seconds. LineCast runs each
 * frame from Update, keeps Target and IsFire, and starts or cancels the repeating airFire call,
 * which reads Target to aim each bullet.
 */
using UnityEngine;

public class cs_EnemyAirTower : MonoBehaviour {
	public Transform airRayStart;
	public Transform airRayEnd;
	public Transform firePoint;
	public GameObject bullet;
	public string Target;
	public bool IsFire = false;
	public GameObject fireEff;
	public AudioClip S_fireEFF;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		LineCast();
	}
	void LineCast(){
		RaycastHit2D rayUp = Physics2D.Linecast (airRayStart.position, airRayEnd.position, 1 << LayerMask.NameToLayer ("Team"));
		if (rayUp) {
			string hitName = rayUp.transform.name;
			GameObject hitObj = GameObject.Find(hitName);
			Target = hitObj.name;
			if(!IsFire){
				// IsFire makes this start only once per contact, and the first shot comes one
				// second later.
				InvokeRepeating("airFire",1,2);
				IsFire = true;
			}
		}
		else {
			CancelInvoke();
			IsFire = false;
			Target = null;
		}
		
	}
	void airFire(){
		GameObject BulletClone = Instantiate (bullet, firePoint.transform.position, Quaternion.identity) as GameObject;
		Instantiate(fireEff, firePoint.transform.position, Quaternion.identity); 
		BulletClone.SendMessage("bulletSetTarget",Target);
		BulletClone.SendMessage("setDamage",50f);
		GetComponent<AudioSource>().clip = S_fireEFF;
		GetComponent<AudioSource>().Play();
	}
}
