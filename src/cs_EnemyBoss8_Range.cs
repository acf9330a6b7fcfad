using UnityEngine;

public class cs_EnemyBoss8_Range : MonoBehaviour {
	
	float Damage = 50;
	public float DamForceRandom;
	/// <summary>
	/// Slots as in other damage arrays; [2] is set on each hit.
	/// </summary>
	float[] DamArr = new float[4]; 
	
	// Use this for initialization
	void Start () {
		DamArr[0] = Damage;
		// DamForceRandom is copied once in Start, so later inspector changes do not affect hits.
		DamArr[1] = DamForceRandom;
		DamArr[3] = Damage;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D other){
		// Only layer 15 takes damage from this area.
		if(other.gameObject.layer == 15 ){
			float tempx = this.transform.position.x;
			DamArr[2] = tempx;
			other.gameObject.SendMessage("hited",DamArr);
		}
	}
}
