/*
 * Splash area with fixed damage 10 that lives 0.5 seconds and sends its damage array, with its own
 * x as source, to each layer 20 object entering it.
 */
using UnityEngine;

public class cs_BottleBulletRange : MonoBehaviour {
	float Damage=10;
	
	public float DamForceRandom = 0.1f;
	float[] DamArr = new float[4];
	// Use this for initialization
	void Start () {
		DamArr [0] = Damage;
		DamArr [1] = DamForceRandom;
		DamArr [3] = Damage;
		Destroy (this.gameObject, 0.5f);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 20) {
			float x=transform.position.x;
			DamArr[2]=x;
			other.gameObject.SendMessage("hited",DamArr);
			// Passing this removes only this component after 0.5 seconds; the GameObject's removal
			// was already scheduled in Start.
			Destroy (this, 0.5f);
		}
	}
}
