/*
 * Homes in on a target found by name at 3 units per second, pointing along its path, and delivers
 * its damage array to the first layer 20 collider it touches.
 */
using UnityEngine;

public class cs_AntiAir_Bullet : MonoBehaviour {
	public GameObject Target;
	float speed=3;
	float Damage;
	public Vector3 disVec;
	float[] DamArr = new float[4];
	// Use this for initialization
	void Start () {
		// Damage is copied here once, so a setDamage call arriving after Start leaves the array
		// unchanged.
		DamArr [0] = Damage;
		DamArr [3] = Damage;
	}
	
	// Update is called once per frame
	void Update () {
		if (Target == null) {
			Destroy (gameObject);
			return;
		}
		disVec = (Target.transform.position - this.transform.position).normalized;
		transform.position += disVec * Time.deltaTime * speed;
		this.transform.up = disVec;
	}

	void setDamage(float dam){
		Damage = dam;
	}

	void bulletSetTarget(string _target){
		Target = GameObject.Find (_target);
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 20) {
			other.gameObject.SendMessage("hited",DamArr);
			Destroy(gameObject);
		}
	}
}
