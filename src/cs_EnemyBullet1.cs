/*
 * Pooled enemy bullet that is hidden and moved back to startRayPosition instead of destroyed,
 * either when it drifts over 3.5 units horizontally from that point or when it hits a layer 15,
 * 11, 13 or 21 object.
 */
using UnityEngine;

public class cs_EnemyBullet1 : MonoBehaviour {
	float Damage;
	public Transform startRayPosition;
	public float DamForceRandom = -0.1f;
	float[] DamArr = new float[4]; // 0 : damage 1: damrandom 2 : hitRotation 3: TeamDamage

	// Use this for initialization
	void Start () {
		// Start runs once per object, so the damage copied here stays fixed across reuses and
		// later setDamage calls.
		DamArr[0] = Damage;
		DamArr[1] = DamForceRandom;
		DamArr[3] = Damage;
	}

	void hideBullet(){
		gameObject.SetActive(false);
		transform.position = startRayPosition.position;
	}
	// Update is called once per frame
	void Update () {
		if (Mathf.Abs (transform.position.x - startRayPosition.position.x) > 3.5f)
		{ //멀리있을시 숨김
			hideBullet();
		}
	}
	void setDamage( float dam){
		Damage = dam;
	}
	void setDestroyTime( float time){
 
	}
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer == 15 || other.gameObject.layer == 11 || other.gameObject.layer ==13 || other.gameObject.layer == 21){
			other.gameObject.SendMessage("hited",DamArr);
			gameObject.SetActive(false);
			transform.position = startRayPosition.position;
		}
		else if(other.gameObject.layer == 10){
			
		}
	}

	void hited(float dam){

	}
}
