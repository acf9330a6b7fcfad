using UnityEngine;

public class cs_ : MonoBehaviour {

	/// <summary>
	/// Holds no setup, and Start and Update are empty as well.
	/// </summary>
	public cs_(){
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
