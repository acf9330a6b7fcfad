/*
 * Runs the title menu. Start plays S_title on a loop through the object's AudioSource. The other
 * methods each load a scene by name, show or hide optionBox, or rewrite saved PlayerPrefs values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class cs_MenuManager : MonoBehaviour {

	public AudioClip S_title;
	public GameObject optionBox;
	public GameObject loadingText;

	// Use this for initialization
	void Start () {
	
		// The clip is assigned before Play so that playback starts on S_title rather than any clip
		// set in the scene.
		GetComponent<AudioSource>().clip = S_title;
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void heroMenu()
	{

		SceneManager.LoadScene("HeroSelect");


	}
	void teamSetting()
	{

		SceneManager.LoadScene("TeamSet");
	
	
	}

	void goMap()
	{
		SceneManager.LoadScene("StageMap");
	
	}

	void goShop()
	{
		SceneManager.LoadScene("Shop");
	
	}

	void optionButtonClick()
	{
		optionBox.SetActive(true);

	}

	void coinButtonClick()
	{
		int coin = PlayerPrefs.GetInt("gold");
		// Doubles the stored gold and adds 100, so 50 becomes 50 + 50 + 100 = 200. A missing key
		// reads as 0 and gives 100.
		coin = coin + coin + 100;
		PlayerPrefs.SetInt("gold",coin);
	}
	void reSetButtonClick()
	{


		//옵션 리셋  킬수.

		PlayerPrefs.SetString("tutorialClear", "no");
		PlayerPrefs.SetInt("limitedStageNum",0);
		PlayerPrefs.SetInt("supply",0);
		PlayerPrefs.SetInt ("activityHero0",1);

		for(int i=0; i<16; i++)
		{
			PlayerPrefs.SetInt("activityUnit"+i,0);
		}
		for(int i=0; i<20; i++)
		{
			PlayerPrefs.SetInt("item"+i,0);
		}

		for(int i=0; i<72; i++)
		{
			PlayerPrefs.SetInt("stage"+i+"KillEnemy",0);
			PlayerPrefs.SetInt("stage"+i+"KillGreenMonster",0);
		}

		for(int i =0; i<6; i++)
		{
			PlayerPrefs.SetInt("team"+i+"Num",15);
		}

		// This range covers only i = 1, so just activityHero1 is cleared, while activityHero0 was
		// set to 1 above.
		for(int i = 1; i<2; i++)
		{

			PlayerPrefs.SetInt("activityHero"+i,0);

		}

		for(int i = 0; i<4; i++)
		{
			
			PlayerPrefs.SetInt("upgrade"+i,0);
			
		}
		optionBox.SetActive(false);
	}



	void resetButtonExit()
	{
		optionBox.SetActive(false);

	}
}
