using UnityEngine;

public class cs_MSRL_Bullet_Range : MonoBehaviour {
	public float Damage = 30;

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
			// Removal waits 0.1 s, so several layer 20 objects entering together are each hit.
			Destroy(gameObject,0.1f);
			DamArr[2]=x;
			other.gameObject.SendMessage("hited",DamArr);
		}
	}
}
