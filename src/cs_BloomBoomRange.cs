/*
 * Blast area that sends the damage array, with its own x as the source point, to each layer 20
 * object entering it, and removes itself 0.1 seconds after the first hit.
 */
using UnityEngine;

public class cs_BloomBoomRange : MonoBehaviour {
	float Damage;
	public float DamForceRandom = 0.5f;
	
	float[] DamArr = new float[4];
	// Use this for initialization
	void Start () {
		DamArr [0] = Damage;
		DamArr [1] = DamForceRandom;
		DamArr [3] = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 20) {
			float x=transform.position.x;
			Destroy(gameObject,0.1f);
			DamArr[2]=x;
			other.gameObject.SendMessage("hited",DamArr);
		}
	}
	void setDamage(float _damage){
		Damage = _damage;
	}
}
