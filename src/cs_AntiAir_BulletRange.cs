using UnityEngine;

public class cs_AntiAir_BulletRange : MonoBehaviour {
	public GameObject AntiAirTank;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// A layer 20 object entering the zone is passed to AntiAirTank by name, then fire is sent.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 20) {
			string tarName=other.gameObject.name;
			AntiAirTank.SendMessage("setTarget",tarName);
			AntiAirTank.SendMessage("fire");
		}
	}
}
