/*
 * Continuous hit zone: on every physics step that a layer 20 collider stays inside, the array is
 * refilled from the damage set by setDamage and this object's x, then sent with hited.
 */
using UnityEngine;

public class cs_DragonHitCheck : MonoBehaviour {

	float Dam;
	public float DamForceRandom = 0.2f;
	float[] DamArr = new float[4];
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void setDamage(float dam){
		Dam = dam;
	}
	void OnTriggerStay2D(Collider2D other){
		if (other.gameObject.layer == 20) {
			DamArr [0] = Dam;
			DamArr [1] = DamForceRandom;
			DamArr [2] = this.gameObject.transform.position.x;
			DamArr [3] = 0;

			other.gameObject.SendMessage("hited",DamArr);
		}
	}
}
