/*
 * Timed enemy bullet: Start schedules its destruction after destroyTime, and a trigger hit on
 * layer 15, 11, 13 or 21 sends the damage array, spawns Eff and destroys it 0.1 seconds later.
 */
using UnityEngine;

public class cs_EnemyBullet_station : MonoBehaviour {
	public Transform Eff;

	float Damage;
	float destroyTime;
	public float DamForceRandom = -0.1f;
	float[] DamArr = new float[4]; // 0 : damage 1: damrandom 2 : hitRotation 3: TeamDamage
	
	// Use this for initialization
	void Start () {
		DamArr[0] = Damage;
		DamArr[1] = DamForceRandom;
		DamArr[3] = Damage;
		
		// destroyTime comes from setDestroyTime before Start; left at 0, the bullet is removed at
		// the end of its first frame.
		Destroy(gameObject,destroyTime);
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
		if(other.gameObject.layer == 15 || other.gameObject.layer == 11 || other.gameObject.layer ==13 || other.gameObject.layer == 21){
			other.gameObject.SendMessage("hited",DamArr);
			Instantiate(Eff,transform.position,Quaternion.identity);

			Destroy(this.gameObject,0.1f);
		}
		else if(other.gameObject.layer == 10){
			
		}
	}
	void hited(float dam){
		
	}
}
