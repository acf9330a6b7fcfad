/*
 * Ends the tutorial when the player touches this object. It shows a finish message, destroys
 * itself, unlocks unit 0, sets "tutorialClear" to "yes", adds a gold bonus, and tells the "GM"
 * object to show the stage result. Start also plays this stage's looping background music.
 */
using UnityEngine;

public class cs_tutorialClearUnit : MonoBehaviour {

	public AudioClip tutorialBackMusic;

	public GameObject finishTutorialInfo;
	/// <summary>
	/// Added to the saved gold once per clear. For example, 100 saved gold becomes 150.
	/// </summary>
	int tutorialBonus = 50;

	public GameObject GM;

	void Start () {
		// Looks the object up by its exact name, so it must exist when this starts, or the later
		// SendMessage fails.
		GM = GameObject.Find ("GM");
		backGroundMusic();


	}

	void Update () {

	}



	void OnCollisionEnter2D(Collision2D other){
		
		
		if( other.gameObject.tag == "Player" ){
			finishTutorialInfo.SetActive(true);	
			// Destroy takes effect at the end of the frame, so clearResult and the message below
			// still run.
			Destroy( gameObject );
			clearResult();

			GM.SendMessage("stageClearResult");

		}

	}

	void clearResult(){

		int gold = PlayerPrefs.GetInt ("gold");
		// Writes the unlock flag that cs_TeamSetManager reads as "activityUnit0".
		PlayerPrefs.SetInt ("activityUnit"+0,1);	//Unit開放
		PlayerPrefs.SetString ("tutorialClear","yes");

		gold += tutorialBonus;
		PlayerPrefs.SetInt ("gold", gold);


		Debug.Log ("clearResult");
		Debug.Log (PlayerPrefs.GetString("tutorialClear"));

	}

	void backGroundMusic(){
		GetComponent<AudioSource>().clip = tutorialBackMusic;
		GetComponent<AudioSource>().Play ();

		// Setting loop after Play still makes the clip repeat.
		GetComponent<AudioSource>().loop = true;
	}
}
