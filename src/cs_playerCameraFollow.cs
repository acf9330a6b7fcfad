using UnityEngine;
using System.Collections;

public class cs_playerCameraFollow : MonoBehaviour {

	public Vector2 maxXAndY;//Highest position a player can reach.
	public Vector2 minXAndY;//Lowest position a player can reach.
	
	private Transform player;//Reference to the player's transform.
	
	public float xMargin = 1f;//Distance in the X axis the player can move before the camera follows.
	public float yMargin = 1f;//Distance in the Y axis the player can move before the camera follows.
	public float xSmooth = 8f;//How smoothly the camera catches up in the X axis.
	public float ySmooth = 8f;//How smoothly the camera catches up in the Y axis.

	//player는 테이터를 불러올경우 awake에서 받기로함 
	void Awake (){
		StartCoroutine ("setPlayer");
	}
	/// <summary>
	/// Player is looked up once, 4 s after Awake. Until then FixedUpdate only logs and the camera
	/// stays put.
	/// </summary>
	IEnumerator setPlayer(){//player find
		yield return new WaitForSeconds (4);
		 player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
 

	/// <summary>
	/// The margins form a dead zone: the camera holds still on an axis while the player stays
	/// within it.
	/// </summary>
	bool CheckXMargin(){
		return Mathf.Abs (transform.position.x - player.position.x) > xMargin;// Return true if the distance between the camera and the player in the X axis is greater than the X margin.
	}


	bool CheckYMargin(){
		return Mathf.Abs (transform.position.y - player.position.y) > yMargin;// Return true if the distance between the camera and the player in the Y axis is greater than the Y margin.
	}




	/// <summary>
	/// Running in FixedUpdate keeps camera steps in line with physics movement of the player.
	/// </summary>
	void FixedUpdate(){

		if (player != null) {
			TrackPlayer ();
		} else {
			Debug.Log("can not find player");
		}
	}



	void TrackPlayer(){
		// By default the target x and y coordinates of the camera are it's current x and y coordinates.
		float targetX = transform.position.x;
		float targetY = transform.position.y;

		if (CheckXMargin ()){// If the player has moved beyond the x margin...
			// the target x coordinate should be a Lerp between the camera's current x position and the player's current x position.
			targetX = Mathf.Lerp (transform.position.x, player.position.x, xSmooth * Time.deltaTime);
		}
		if (CheckYMargin ()){// If the player has moved beyond the y margin...
			// the target y coordinate should be a Lerp between the camera's current y position and the player's current y position.
			targetY = Mathf.Lerp (transform.position.y, player.position.y, ySmooth * Time.deltaTime);
		}

		// The target x and y coordinates should not be larger than the maximum or smaller than the minimum.
		targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
		targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);
		
		// Set the camera's position to the target position with the same z component.
		transform.position = new Vector3(targetX, targetY, transform.position.z);
	}

}
