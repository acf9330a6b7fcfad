/*
 * A contact weapon that, on trigger entry, sends a four-slot damage array as hited to layer 20 or
 * 14 objects, sometimes with a critical bonus. It destroys layer-16 objects outright. setDamage
 * picks damage and critical chance from a level of 0 to 3, and setDam adds to the current damage.
 */
using UnityEngine;

public class cs_Tracktor_Weapon : MonoBehaviour {

	public GameObject Eff1;
	public float Dam=30;
	public float DamForceRandom=0.2f;
	private float CriticalProbability=20;
	private float CriticalDamage=50;
	public float[] DamArr = new float[4];
	private bool fireReady;
	// Use this for initialization
	void Start () {
		// This setting is global, so colliders on the Team layer stop colliding with each other
		// everywhere, not only on this object.
		Physics2D.IgnoreLayerCollision (LayerMask.NameToLayer("Team"),LayerMask.NameToLayer("Team"));
		fireReady = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void setDamage(int num){
		Debug.Log ("hero level UP-setDamage");
		Debug.Log (num);
		// Any level above 3 only logs, so the earlier values stay in place.
		if (num == 0) {
			Dam=30;
			CriticalProbability=25;
			CriticalDamage=50;
		}else if (num == 1) {
			Dam=40;
			CriticalProbability=30;
			CriticalDamage=50;
		} else if (num == 2) {
			Dam=50;
			CriticalProbability=30;
			CriticalDamage=50;
		} else if (num == 3) {
			Dam=60;
			CriticalProbability=35;
			CriticalDamage=50;
		}else{
			Debug.Log ("Tracktor level_MAX");
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 20 || other.gameObject.layer == 14) {
			// The integer Random.Range excludes its max, so this gives 1 to 99. With
			// CriticalProbability 25, the values 1 to 24 crit, which is 24 out of 99.
			int CriPro = Random.Range (1, 100);
			float num;
			if (CriPro < CriticalProbability) {
				// With Dam 30 the range is (12, 15), so the bonus is 12 to 14 and a critical deals
				// 42 to 44. Slot 3 flags the critical.
				int bonusDam = Random.Range ((int)((Dam / 2) * 0.8), (int)Dam / 2);
				num = Dam + bonusDam;
				DamArr[3]=1;
			} else {
				num = Dam;
				DamArr[3]=0;
			}
			DamArr [0] = num;
			DamArr [1] = DamForceRandom;
			// The reported source x sits half a unit to the left of this weapon.
			DamArr [2] = transform.position.x-0.5f;
			other.gameObject.SendMessage("hited",DamArr);
		}else if(other.gameObject.layer ==16){
			Debug.Log("hit bullet");
			Destroy(other.gameObject);
		}else{
			Debug.Log("hit else");
		}
	}

	void hited(float[] dam){
		//not use
	}
	void setDam(float addDam){
		Debug.Log ("weaponSetDam");
		Dam += addDam;
	}

}
