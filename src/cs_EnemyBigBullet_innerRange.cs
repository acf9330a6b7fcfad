/*
 * Blast area that sends hited with a damage array to layer 15 or 21 objects it touches, filling
 * index 2 with its own x so the target knows which way to be pushed.
 */
using UnityEngine;

public class cs_EnemyBigBullet_innerRange : MonoBehaviour {
	float Damage = 30;
	float DamForceRandom = -0.5f;
	float[] DamArr = new float[4]; // 0 : damage 1: damrandom 

	// Use this for initialization
	void Start () {
		DamArr[0] = Damage;
		// -0.5 never wins the knockback roll in hited, which draws from 0 to 1.
		DamArr[1] = DamForceRandom;
		DamArr[3] = Damage;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void setDamage(float _damge){
		Damage = _damge;
	}
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer == 15 || other.gameObject.layer ==21){
			float tempx = this.transform.position.x;
			DamArr[2] = tempx;
			other.gameObject.SendMessage("hited",DamArr);
		}
	}
}
