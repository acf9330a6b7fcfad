using UnityEngine;

/// <summary>
/// Removes its object half a second after it appears.
/// </summary>
public class EFF_autoDestroy05 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy (gameObject,0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
