using UnityEngine;

public class cs_StageClear : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Moves down 0.01 units per frame, so the speed depends on frame rate (at 60 fps, 0.6
		// units per second). It can stop up to 0.01 below 5.
		if(transform.position.y > 5.0f ){
			transform.Translate(new Vector2(0,-0.01f));
		}
	}
}
