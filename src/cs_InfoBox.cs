using UnityEngine;

public class cs_InfoBox : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		
	}
	/// <summary>
	/// Disappears on a solid collision with anything tagged Player.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "Player") {
			Destroy(gameObject);
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
