/*
 * Enemy homing shot that steers toward a target found by name at 5 units per second, destroys
 * itself once that target is gone, and sends its damage array to the first layer 15 collider it
 * meets.
 */
using UnityEngine;

public class cs_EnemyUFO2Bullet : MonoBehaviour {
	public GameObject Target;
	float speed=5;
	public float Damage;
	private float destroyTime;
	
	public float DamForceRandom;
	float[] DamArr = new float[4];
	public Vector3 disVec;
	// Use this for initialization
	void Start () {
		DamArr [0] = Damage;
		DamArr [1] = DamForceRandom;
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
	void bulletSetTarget(string _target){
		Target = GameObject.Find (_target);
	}
	
	void setDamage(float Dam){
		Damage = Dam;
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 15) {
			
			// Slot 2, which the other senders fill with their x, is never written here and stays
			// 0.
			other.gameObject.SendMessage("hited",DamArr);
			Destroy(gameObject);
		}
	}
}
