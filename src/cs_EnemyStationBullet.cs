/*
 * Destroys the bullet on contact with layer 15 or layer 10. A layer-15 object is first sent hited
 * with damage 30 and the bullet's x position.
 */
using UnityEngine;

public class cs_EnemyStationBullet : MonoBehaviour {

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.layer == 15){

			Destroy(gameObject);
			other.gameObject.SendMessage("hited",new float[]{30f,0,transform.position.x,0});
		}
		if(other.gameObject.layer == 10){
			Destroy(gameObject);
		}
	}
	
	void hited(float dam){

		Destroy(gameObject);
	}

}
