/*
 * Every 10 seconds, starting after 10, moves this spawner to a random x between 4 and 26 at height
 * 11 and spawns a meteorite there.
 */
using UnityEngine;

public class cs_makeResourcePoint : MonoBehaviour {

	public Transform meteorite;
	void Start () {
		InvokeRepeating ("makeMeteorite", 10, 10);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void makeMeteorite(){
		float x = Random.Range (4f, 26f);
		Vector2 POS = new Vector2 (x, 11);
		transform.position = POS;
		Instantiate (meteorite, transform.position, Quaternion.identity);
	}
}
