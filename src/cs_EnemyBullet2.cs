/*
 * Enemy bullet that, on a trigger contact with a layer 15, 11 or 13 object, sends it the damage
 * array through hited and deactivates; it has no distance limit or destroy timer of its own.
 */
using UnityEngine;

public class cs_EnemyBullet2 : MonoBehaviour {
	float Damage;
	float destroyTime;
	public float DamForceRandom = -0.1f;
	float[] DamArr = new float[4]; // 0 : damage 1: damrandom 2 : hitRotation 3: TeamDamage
	
	// Use this for initialization
	void Start () {
		// Damage must arrive through setDamage before Start runs, since the array copy is made
		// only here.
		DamArr[0] = Damage;
		DamArr[1] = DamForceRandom;
		DamArr[3] = Damage;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void setDamage( float dam){
		Damage = dam;
	}
	void setDestroyTime( float time){
		destroyTime = time;
	}
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer == 15 || other.gameObject.layer == 11 || other.gameObject.layer ==13 ){
			other.gameObject.SendMessage("hited",DamArr);
			gameObject.SetActive(false);
		}
		else if(other.gameObject.layer == 10){
			
		}
	}
	void hited(float dam){
		
	}
}
