/*
 * Enemy blast area that sends its damage array, with its own x as the knockback source, to each
 * collider on layer 15 or 21 entering it, and logs each hit.
 */
using UnityEngine;

public class cs_EnemyBoomRange : MonoBehaviour {
	public float Damage = 30;
	
	public float DamForceRandom = 0.5f;
	public float[] DamArr = new float[4];
	// Use this for initialization
	void Start () {
		// The array is filled once here; a setDamage call after Start changes Damage but not what
		// is sent.
		DamArr [0] = Damage;
		DamArr [1] = DamForceRandom;
		DamArr [3] = Damage;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 15 || other.gameObject.layer == 21) {
			float x=transform.position.x;
			DamArr[2]=x;
			other.gameObject.SendMessage("hited",DamArr);
			Debug.Log("enemyHit!!"+other.name);
		}
	}
	void setDamage(float _damage){
		Damage = _damage;
	}
}
