/*
 * A blast area lasting 0.5 s sends the hited array to each layer-15 collider entering its trigger:
 * 30 damage, a knockback chance of -0.1 and its own x as the origin.
 */
using UnityEngine;

public class cs_boomRange : MonoBehaviour {
	float Damage = 30f;
	public float DamForceRandom = -0.1f;
	float[] DamArr = new float[4];
	// Use this for initialization
	void Start () {
		DamArr[0] = Damage;
		DamArr[1] = DamForceRandom;
		DamArr[3] = Damage;
		Destroy(gameObject,0.5f);
	}

	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer == 15){
			float hitPoint = this.transform.position.x;
			DamArr[2] = hitPoint;
			other.gameObject.SendMessage("hited",DamArr);
		}
	}
}
