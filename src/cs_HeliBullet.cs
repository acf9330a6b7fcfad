/*
 * Homing shot with default damage 50 that chases a target found by name, removes itself once the
 * target is gone, and on reaching layer 20 sends hited with its own x as source.
 */
using UnityEngine;

public class cs_HeliBullet : MonoBehaviour {
	public GameObject Target;
	float speed=5;
	public Vector3 disVec;
	public float Damage=50;
	public float DamForceRandom = 0.5f;
	public float[] DamArr = new float[4];
	// Use this for initialization
	void Start () {
		DamArr [0] = Damage;
		DamArr [1] = DamForceRandom;
	}
	
	// Update is called once per frame
	void Update () {
		if (Target == null) {
			Destroy(gameObject);
			return;
		}
		disVec = (Target.transform.position - this.transform.position).normalized;
		transform.position += disVec * Time.deltaTime * speed;
		this.transform.up = disVec;
	}
	void bulletSetTarget(string _target){
		Target = GameObject.Find (_target);
		Debug.Log ("bullet " + _target);
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 20) {
			float x=transform.position.x;
			// Removal waits 0.1 seconds, and any further layer 20 contact in that time sends hited
			// again.
			Destroy(gameObject,0.1f);
			DamArr[2]=x;
			other.gameObject.SendMessage("hited",DamArr);
		}
	}
}
