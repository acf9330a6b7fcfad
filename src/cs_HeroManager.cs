using UnityEngine;
using UnityEngine.SceneManagement;
public class cs_HeroManager : MonoBehaviour {

	/// <summary>
	/// heroNum first holds the hero count (2) for init's loop, then is reused as the selected
	/// hero's index.
	/// </summary>
	int heroNum,player_heroSelectNum,selectHeroNum;
	public GameObject TractorImage,sportsCarImage;
	public GameObject[] selectCheck =new GameObject[2];
	public bool[] heroIsActivityArr = new bool[2];
	public GameObject[] lockBoxArr = new GameObject[2];
	public tk2dTextMesh[] infoText = new tk2dTextMesh[2];
	// Use this for initialization
	void Start () {
		heroNum=2;
		init (heroNum);
		
	}
	void init(int num){
		// GetInt returns 0 for a missing key, so a first run selects Hero00.
		player_heroSelectNum=PlayerPrefs.GetInt ("player_heroSelectNum");

		for(int i=0; i<num; i++){
			int check;
			// Keys read are "activityHero0" and "activityHero1"; only a stored value of 1 unlocks,
			// so any other value locks the hero.
			check=PlayerPrefs.GetInt ("activityHero"+i.ToString ());
			if(check==1)heroIsActivityArr[i]=true;
			else heroIsActivityArr[i]=false;

			if(heroIsActivityArr[i])
			{
				lockBoxArr[i].SetActive (false);
				infoText[i].text="ACTIVITY";
			}
			else
			{
				lockBoxArr[i].SetActive(true);
				infoText[i].text="SELECT";
			}
		}

		// After the unlock flags, so Hero01 can restore a saved car; the selection labels win.
		if(player_heroSelectNum==0)Hero00 ();
		else if(player_heroSelectNum==1)Hero01 ();
	}
	// Update is called once per frame
	void Update () {
	
	}

	void setHeroInfo(int num){
		// Index 0 shows the tractor and 1 the sports car; any other value leaves both images as
		// they are.
		switch(num){
		case 0:
			setTracktor();
			break;
		case 1:
			setSportsCar();
			break;
		}
	}
	void setTracktor(){
		TractorImage.SetActive (true);
		sportsCarImage.SetActive (false);
		
	}
	void setSportsCar(){
		TractorImage.SetActive (false);
		sportsCarImage.SetActive (true);
	}
	/// <summary>
	/// The tractor needs no unlock check, and the choice is saved at once.
	/// </summary>
	void Hero00(){
		player_heroSelectNum=0;
		infoText [0].text = "ACTIVITY";
		infoText [1].text = "SELECT";
		selectCheck[0].SetActive(true);
		selectCheck[1].SetActive(false);
		heroNum = 0;
		
		setHeroInfo (heroNum);
		
		TractorImage.SetActive (true);
		sportsCarImage.SetActive (false);
		PlayerPrefs.SetInt ("player_heroSelectNum", player_heroSelectNum);
	}
	void Hero01(){
		// If the sports car is locked, nothing changes, so the previous selection and its saved
		// value stay.
		if(heroIsActivityArr[1])
		{
			player_heroSelectNum=1;
			infoText [1].text = "ACTIVITY";
			infoText [0].text = "SELECT";
			selectCheck[1].SetActive(true);
			selectCheck[0].SetActive(false);
			heroNum = 1;
			setHeroInfo (heroNum);
			
			TractorImage.SetActive (false);
			sportsCarImage.SetActive (true);
			PlayerPrefs.SetInt ("player_heroSelectNum", player_heroSelectNum);
		}
	}
	void goTitle(){
		// LoadScene finishes loading on the next frame, so saveHero below still runs and writes
		// the same key Hero00 and Hero01 use.
		SceneManager.LoadScene ("Title");
		saveHero ();
	}

	void saveHero(){
		PlayerPrefs.SetInt ("player_heroSelectNum",player_heroSelectNum);
	}
	
	void loadHero(){

	}
}
