/*
 * Shell that splits: a coroutine waits 1.7 seconds, spawns five inner bullets in a fan and
 * destroys itself, while a hit before then destroys it and ends the split.
 */
using UnityEngine;
using System.Collections;

public class cs_EnemyBigBullet : MonoBehaviour {
	public Transform innerBullet;
	public Transform DesEFF;
	public AudioClip S_DesEFF;


	float fireForce = 20;

	// Use this for initialization
	void Start () {
		StartCoroutine("fire");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator fire(){
		yield return new WaitForSeconds(1.7f);
		for (int i = 0; i < 5; i++) {
			string bulletname = "bullet" + i;
			Transform bullet = Instantiate(innerBullet,transform.position,Quaternion.identity) as Transform;
			bullet.name = bulletname;
			// Force is i times 20 along (-1.5,-0.6), so bullet0 gets none and bullet4 gets
			// (-120,-48).
			bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1.5f,(-0.6f)) * (float)i * fireForce);
			bullet.SendMessage("setDamage",50f);
		}
		Destroy (gameObject);
	}
	void hited(float dam){
		Destroy(this.gameObject);
	}
}
