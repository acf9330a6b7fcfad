/*
 * Homes a bullet on the object set by bulletSetTarget, which UFO1 sends right after Instantiate,
 * before the first Update. Each frame the bullet moves 5 units per second toward its target,
 * turning its up axis along its path. It destroys itself once the target is destroyed, or after
 * sending hited with DamArr to an object on layer 15 or 21.
 */
using UnityEngine;

public class cs_UFO1Bullet : MonoBehaviour {
	public GameObject Target;
	private float speed =5;
	public float Damage;
	
	private float destroyTime;

	public float DamForceRandom;
	
	private float[] DamArr = new float[4];
	
	public Vector3 disVec;
	
	void Start()
	{
		DamArr[0] = Damage;
		DamArr[1] = DamForceRandom;
		DamArr[3] = Damage;
	}
	
	void Update() {
		if (Target == null) {
			Destroy (this.gameObject);
		} else {
			disVec = (Target.transform.position - this.transform.position).normalized;
			transform.position += disVec * Time.deltaTime * speed;
			transform.up = disVec;
		}
	}

	void bulletSetTarget(GameObject _target)
	{
		Target = _target;
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 15 || other.gameObject.layer == 21) {
				other.gameObject.SendMessage ("hited",DamArr);
				Destroy (this.gameObject);
		}
	}
}
