/*
 * Pooled ground bullet driven by physics collisions rather than triggers: it hides and returns to
 * startRayPosition after drifting 4.5 units horizontally, and on hitting a layer 15, 11, 13 or 21
 * object it sends the damage array, spawns Eff and does the same.
 */
using UnityEngine;

public class cs_EnemyBullet1_ground : MonoBehaviour {
	public Transform Eff;
	float Damage;
	float destroyTime;
	public Transform startRayPosition;
	public float DamForceRandom = -0.1f;
	float[] DamArr = new float[4]; // 0 : damage 1: damrandom 2 : hitRotation 3: TeamDamage
	
	// Use this for initialization
	void Start () {
		DamArr[0] = Damage;
		DamArr[1] = DamForceRandom;
		DamArr[3] = Damage;
		// This switches off collisions between the Enemy and EnemyBullet layers for the whole
		// physics world, not only for this bullet.
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer ("Enemy"),LayerMask.NameToLayer ("EnemyBullet"),true);
	}

	void hideBullet(){
		gameObject.SetActive(false);
		transform.position = startRayPosition.position;
	}
	// Update is called once per frame
	void Update () {
		if (Mathf.Abs (transform.position.x - startRayPosition.position.x) > 4.5f)
		{ //멀리있을시 숨김
			hideBullet();
		}
	}
	void setDamage( float dam){
		Damage = dam;
	}
	void setDestroyTime( float time){
		destroyTime = time;
	}

	void OnCollisionEnter2D(Collision2D other)
	{

		if (other.gameObject.layer == 15 || other.gameObject.layer == 11 || other.gameObject.layer ==13 || other.gameObject.layer ==21)
		{
			other.gameObject.SendMessage("hited", DamArr);
			Instantiate(Eff,transform.position,Quaternion.identity);
			transform.position = startRayPosition.position;
			gameObject.SetActive(false);
		}
		else if (other.gameObject.layer == 15)
		{ //땅바닉 직접 충돌
			hideBullet();
		}
		else {

		}
	}

	void hited(float dam){
		
	}
}
