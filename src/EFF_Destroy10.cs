using UnityEngine;

/// <summary>
/// Removes its object 1 second after it appears.
/// </summary>
public class EFF_Destroy10 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy (gameObject, 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
