using UnityEngine;

/// <summary>
/// Removes its object 5 seconds after it appears.
/// </summary>
public class cs_AutoDestroy5 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy (gameObject, 5);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
