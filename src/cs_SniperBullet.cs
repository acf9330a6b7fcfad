/*
 * Straight shot whose damage, lifetime, pierce count and direction arrive by message. Start copies
 * the damage into the array and schedules removal, and each frame moves it 0.3 units sideways with
 * a slight downward drift.
 */
using UnityEngine;

public class cs_SniperBullet : MonoBehaviour {
	private float Damage;
	private float destroyTime;
	private int panetrationNum;


	
	public float DamForceRandom = 0.1f;
	float[] DamArr = new float[4];

	float bulletDirection = 0.3f;

	// Use this for initialization
	void Start () {
		init ();
		Destroy (gameObject, destroyTime);
	}

	void init(){
		DamArr [0] = Damage;
		DamArr [1] = DamForceRandom;
		DamArr [3] = Damage;
	}

	// Update is called once per frame
	void Update () {

		transform.Translate (new Vector2 (bulletDirection,-0.01f));

	}

	void setBulletDirection(bool right){
		if (right == true) {
			bulletDirection = 0.3f;
		} else {
			bulletDirection = -0.3f;
		}
	}
	
	void setDamage(float dam){
		Damage = dam;
	}

	void setPanetrationNum(int num){
		panetrationNum=num;
	}

	void setDestroyTime(float time){
		destroyTime=time;
	}

	void OnTriggerEnter2D(Collider2D other){
		// The target is told this bullet's x, to be knocked back away from it.
		DamArr [2] = transform.position.x;
		// A count of 0 destroys it on the first layer 20 hit; a count of 1 passes through one
		// target, drops to 0 and keeps 70% damage, e.g. 100 then 70. Any other count sends
		// nothing.
		if (other.gameObject.layer == 20 && panetrationNum == 0) {
			Destroy(gameObject);
			other.gameObject.SendMessage("hited",DamArr);
		} else if (other.gameObject.layer == 20 && panetrationNum == 1) {
			other.gameObject.SendMessage("hited",DamArr);
			panetrationNum--;
			DamArr[0]=DamArr[0]*0.7f;
		}
	}
	void hited(float dam){
		Destroy (gameObject);	
	}
}
