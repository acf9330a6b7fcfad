using UnityEngine;

public class cs_RecoverlyBox : MonoBehaviour {
	public GameObject Hero;
	// Use this for initialization
	void Start () {
		Hero = GameObject.FindWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Sends recoverlyHP and recoverlyMP every physics step the player stays inside. Leaving sends
	/// recoverlyExit.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		if (other.gameObject.tag == "Player") {


			other.gameObject.SendMessage("recoverlyHP");
			other.gameObject.SendMessage("recoverlyMP");
		}
	}
	
	void OnTriggerExit2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			
			
			other.gameObject.SendMessage("recoverlyExit");
			

			Debug.Log("exit HEro");
		}
	}
}
