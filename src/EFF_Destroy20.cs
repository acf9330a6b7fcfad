using UnityEngine;

/// <summary>
/// Removes its object 2 seconds after it appears.
/// </summary>
public class EFF_Destroy20 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy (gameObject, 2);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
