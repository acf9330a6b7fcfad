using UnityEngine;

/// <summary>
/// Floating number. It rises 0.005 and grows 0.005 per frame for 1.5 s, so its speed follows the
/// frame rate.
/// </summary>
public class cs_DMGNumber : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy (gameObject,1.5f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (new Vector2 (0, 0.005f));
		transform.localScale += new Vector3(0.005f,0.005f,0);
	}
}
