/*
 * Each frame casts a line from startRay to endRay against the Enemy layer only. On a hit it sends
 * the hit object's name to Canon through setTargetName.
 */
using UnityEngine;

public class cs_TeamStationRange : MonoBehaviour {

	public GameObject Canon;
	private string targetName;
	public Transform startRay;
	public Transform endRay;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (LineCast ()) {
			Canon.SendMessage("setTargetName",targetName);
		}else{

		}
	}
	
	
	bool LineCast(){
		Debug.DrawLine(startRay.position,endRay.position,Color.green);
		// Shifting 1 by the layer index builds a mask with only that layer's bit set.
		RaycastHit2D hit = Physics2D.Linecast(startRay.position,endRay.position, 1 << LayerMask.NameToLayer("Enemy"));
		if (hit) {
			targetName = hit.transform.name;

			return true;
		}
		else{
			return false;
		}
	}

}
