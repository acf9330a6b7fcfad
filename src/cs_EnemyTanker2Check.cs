/*
 * Deals an enemy attack's damage: when a collider on layer 15 or 21 enters, it fills a four-slot
 * array (damage, knockback chance, this x, critical flag), sends it to that object's hited, and
 * spawns fireEff1 here.
 */
using UnityEngine;

public class cs_EnemyTanker2Check : MonoBehaviour {

	public Transform fireEff1;
	
	float[] DamArr = new float[4];
	public float DamForceRandom=0.2f;
	bool fireReady;
	
	float Dam;
	float CriticalProbability;	//爆擊機率
	float CriticalDamage;		//爆擊加成
	
	public bool IsPause;

	void Start () {
		init();
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Enemy"), LayerMask.NameToLayer("Enemy"),true);
		fireReady = false;
	}
	
	void Update () {
	
	}
	void init(){
		Dam = 30;
		CriticalProbability =0;
		CriticalDamage = 0;
	}
	
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.layer == 15 || other.gameObject.layer == 21  ){
			float attack_force=0;
			int tmpNum = Random.Range(1,100);
			if(tmpNum < CriticalProbability){
				// With Dam 30 the bonus is Random.Range(12, 15), so 12 to 14, and a critical deals
				// 42 to 44.
				int tmpbombDam = Random.Range((int)(Dam/2*0.8),(int)Dam/2);
				attack_force = Dam + tmpbombDam;
				DamArr[3] = 1;
			}else{
				attack_force = Dam;
				DamArr[3] = 0;
			}
			DamArr[0] = attack_force;
			DamArr[1] = DamForceRandom;
			DamArr[2] = transform.position.x;
			
			other.gameObject.SendMessage("hited",DamArr);
			Instantiate(fireEff1, transform.position, Quaternion.identity);
		}else if(other.gameObject.layer == 10){
		}
	}
	
	void hited(float dam){
	}
	
	void setDam(float addDam){
		Dam = Dam + addDam;
	}
	
}
