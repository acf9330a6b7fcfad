/*
 * Builds a two-page stage map. Start reads the unlocked-stage count and each stage's kill records
 * from PlayerPrefs into fields. initStage then tints every stage button, toggles its reward marks
 * and spawns green-monster icons under the matching page object. Each stageNN method opens the
 * game scene for stage NN only once it is unlocked, and stores NN as currentStage. nextPage swaps
 * which page object is active. initStage reads LimitedStageNum and both kill arrays, so Start must
 * fill them before calling it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class cs_StageManager : MonoBehaviour 
{

	/// <summary>
	/// Passed to initStage as endNum. Its loops stop one short of it, so with 72 the highest stage
	/// index drawn is 71.
	/// </summary>
	public int MaxstageNum = 72;   //총 스테이지 갯수
	/// <summary>
	/// Highest unlocked stage number, loaded in Start. Stages 1 to this value can be opened through
	/// their stageNN method.
	/// </summary>
	public int LimitedStageNum ;   // 오픈될 스테이지 번호 
	public int pageStageNum = 35;  // 한페이지당 스테이지 갯수
	public int currentStageNum;      //접속할을 스테이지 번호
	public int pageNum = 1;   

	public GameObject stagePage1;
	public GameObject stagePage2;


	public Transform buttonClose;
	public Transform buttonOpen;

	public GameObject goldEnemyIcon;
	public GameObject goldKingEnemyIcon;
	public int goldEnemyNumber; 

	public string tutorialClear;
	
	float greenPosInt = 0.4f;

	/// <summary>
	/// Every per-stage array is indexed by stage number. initStage reads indexes from 1 up to
	/// MaxstageNum - 1, and up to LimitedStageNum when that is larger.
	/// </summary>
	public tk2dSlicedSprite[] stageButtonImage = new tk2dSlicedSprite[72];
	public GameObject[] starImage = new GameObject[72];
	public GameObject[] leapImage = new GameObject[72];
	public GameObject[] earthTextImage = new GameObject[72];
	public GameObject[] heroTextImage = new GameObject[72];
	public GameObject[] crownImage = new GameObject[72];

	public GameObject[] goldEnemy1Arr = new GameObject[108];
	public GameObject[] goldEnemy2Arr = new GameObject[108];

	/// <summary>
	/// One entry per stage, filled in Start from the keys "stage{i}KillGreenMonster" and
	/// "stage{i}KillEnemy". The array length sets how many keys are read.
	/// </summary>
	public int[] killStageGreenMonster = new int[72];
	public int[] killStageMonster = new int[72];


	// Use this for initialization
	void Start () {

		goldEnemyNumber = 0;
		// A missing key reads as 0, so on a first run no numbered stage passes its unlock check
		// and only stage00 can open a scene.
		LimitedStageNum = PlayerPrefs.GetInt("limitedStageNum");
		// Both kill arrays must be loaded before initStage, which reads them to choose icons and
		// tiers.
		StageMonsterInit();
		getStageGreenMonster();
		initStage(1, MaxstageNum);
		// Page 1 starts visible, matching the initial pageNum of 1 that nextPage relies on.
		stagePage1.SetActive(true);
		stagePage2.SetActive(false);

		// Read after the map is drawn because only stage00 uses it. An absent key reads as an
		// empty string, which is not "yes".
		tutorialClear = PlayerPrefs.GetString("tutorialClear");








	}

	void StageMonsterInit()
	{
		// Reads stage0KillEnemy through stage71KillEnemy for a 72-entry array. An absent key gives
		// 0, which initStage treats as no record.
		for(int i=0; i<killStageMonster.Length; i++)
		{
			killStageMonster[i] = PlayerPrefs.GetInt("stage"+i+"KillEnemy");

		}
	}
	void getStageGreenMonster()
	{
		for(int i=0; i < killStageGreenMonster.Length; i++)
		{
			killStageGreenMonster[i] = PlayerPrefs.GetInt("stage"+i+"KillGreenMonster");
			
		}
	}


	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Draws the map in three passes over the same buttons, and each later pass overwrites what
	/// earlier ones set. Passes one and two give every stage a base look by unlock state. Pass
	/// three adds green-monster icons and, for any stage with kills, a dark tint and reward marks.
	/// </summary>
	void initStage(int startNum, int endNum)
	{

		

		 
		// Pass one tints unlocked stages green and hides their marks, counting 1 through
		// LimitedStageNum inclusive. With LimitedStageNum 3, stages 1, 2 and 3 turn green.
		for(int i = 1; i<=LimitedStageNum; i++)
		{
			tk2dSlicedSprite image1 = stageButtonImage[i];
			image1.color = new Color(0.55f,0.82f,0.29f);
			
			GameObject star = starImage[i];
			GameObject leap = leapImage[i];
			GameObject earthText = earthTextImage[i];
			GameObject heroText = heroTextImage[i];
			GameObject crown = crownImage[i];
			
			crown.SetActive(false);
			star.SetActive(false);
			leap.SetActive(false);
			earthText.SetActive(false);
			heroText.SetActive(false);
		}
		
		// Pass two tints locked stages white with marks hidden, from LimitedStageNum + 1 up to
		// endNum - 1. With 3 and 72 that is stages 4 to 71. Neither pass touches index 0.
		for(int i = LimitedStageNum+1; i<endNum; i++)
		{
			tk2dSlicedSprite image1 = stageButtonImage[i];
			image1.color = new Color(1f,1f,1f);
			
			GameObject star = starImage[i];
			GameObject leap = leapImage[i];
			GameObject earthText = earthTextImage[i];
			GameObject heroText = heroTextImage[i];
			GameObject crown = crownImage[i];
			
			crown.SetActive(false);
			star.SetActive(false);
			leap.SetActive(false);
			earthText.SetActive(false);
			heroText.SetActive(false);
		}
		
		
		
		
		// Pass three runs from startNum, 1 from Start, to endNum - 1. It applies kill records on
		// top of the base tint.
		for (int i= startNum; i < endNum; i++)
		{
			int killMonster = killStageMonster[i];   //배열
			int killGreenMon = killStageGreenMonster[i];   //배열
			
			// The stored green-monster value picks how many icons appear under the button: 1, 2 or
			// 3. Any other value spawns none.
			if(killGreenMon == 1)
			{
				// Copying into a Vector2 drops z, so the icon is placed at z 0 when the position
				// is converted back for Instantiate. The offset puts it 0.3 left of and 0.8 below
				// the button.
				Vector2 anchor = stageButtonImage[i].transform.position;
				anchor.x -=0.3f;
				anchor.y -=0.8f;
				GameObject goldEnemyInstance = Instantiate(goldEnemyIcon, anchor, Quaternion.identity) as GameObject;
		
				// Stages 0–35 live on page 1 and 36 onward on page 2. Parenting the icon to its
				// page object makes it show and hide with that page.
				if(i < 36)
				{
					goldEnemyInstance.transform.parent = stagePage1.transform;
				}
				else
				{
					goldEnemyInstance.transform.parent = stagePage2.transform;	
				}		
			}
			else if (killGreenMon == 2)
			{
				// Two regular icons sit 0.8 below the button, one 0.3 to the left and one centred.
				Vector2 anchor = stageButtonImage[i].transform.position;
				anchor.x -=0.3f;
				anchor.y -=0.8f;
				
				GameObject goldEnemyInstance1 = Instantiate(goldEnemyIcon, anchor, Quaternion.identity) as GameObject;
				
				anchor = stageButtonImage[i].transform.position;
				anchor.y -=0.8f;
				
				GameObject goldEnemyInstance2 = Instantiate(goldEnemyIcon, anchor, Quaternion.identity) as GameObject;
				
				if(i < 36)
				{
					goldEnemyInstance1.transform.parent = stagePage1.transform;
					goldEnemyInstance2.transform.parent = stagePage1.transform;
				}
				else
				{
					goldEnemyInstance1.transform.parent = stagePage2.transform;
					goldEnemyInstance2.transform.parent = stagePage2.transform;	
				}					
			}
			else if (killGreenMon ==3)
			{
				// Three icons: the king icon 0.3 to the right, then two regular icons, centred and
				// 0.3 to the left.
				Vector2 anchor = stageButtonImage[i].transform.position;
				anchor.x +=0.3f;
				anchor.y -=0.8f;
				GameObject goldEnemyInstance1 = Instantiate(goldKingEnemyIcon, anchor, Quaternion.identity) as GameObject;
				
				anchor = stageButtonImage[i].transform.position;
				anchor.y -=0.8f;
				GameObject goldEnemyInstance2 = Instantiate(goldEnemyIcon, anchor, Quaternion.identity) as GameObject;
				
				// anchor still holds the centred point from the previous step, so this third icon
				// lands 0.3 left of centre.
				anchor.x -=0.3f;
				GameObject goldEnemyInstance3 = Instantiate(goldEnemyIcon, anchor, Quaternion.identity) as GameObject;
				
				if(i < 36)
				{
					goldEnemyInstance1.transform.parent = stagePage1.transform;
					goldEnemyInstance2.transform.parent = stagePage1.transform;
					goldEnemyInstance3.transform.parent = stagePage1.transform;

				}
				else
				{
					goldEnemyInstance1.transform.parent = stagePage2.transform;
					goldEnemyInstance2.transform.parent = stagePage2.transform;
					goldEnemyInstance3.transform.parent = stagePage2.transform;		
					
				}						
			}
			else
			{
				
			}
			
			
			// Kill-count tiers. Any count of 1 or more turns the button dark blue, replacing the
			// green or white from the earlier passes. A count of 0 or less matches no branch and
			// keeps the base look.
			if(1<=killMonster && killMonster < 20)
			{
				
				tk2dSlicedSprite image1 = stageButtonImage[i];
				image1.color = new Color(0.12f,0.21f,0.5f);
				
				GameObject star = starImage[i];
				GameObject leap = leapImage[i];
				GameObject earthText = earthTextImage[i];
				GameObject heroText = heroTextImage[i];
				GameObject crown = crownImage[i];
				
				crown.SetActive(false);
				star.SetActive(false);
				leap.SetActive(false);
				earthText.SetActive(false);
				heroText.SetActive(false);
				
			}
			else if(20 <= killMonster && killMonster < 50)
			{
				tk2dSlicedSprite image1 = stageButtonImage[i];
				image1.color = new Color(0.12f,0.21f,0.5f);
				
				GameObject star = starImage[i];
				GameObject leap = leapImage[i];
				GameObject earthText = earthTextImage[i];
				GameObject heroText = heroTextImage[i];
				GameObject crown = crownImage[i];
				
				crown.SetActive(false);
				star.SetActive(true);
				leap.SetActive(false);
				earthText.SetActive(false);
				heroText.SetActive(false);
				
			}
			else if(50 <= killMonster && killMonster < 80)
			{
				tk2dSlicedSprite image1 = stageButtonImage[i];
				image1.color = new Color(0.12f,0.21f,0.5f);
				
				GameObject star = starImage[i];
				GameObject leap = leapImage[i];
				GameObject earthText = earthTextImage[i];
				GameObject heroText = heroTextImage[i];
				GameObject crown = crownImage[i];
				
				crown.SetActive(false);
				star.SetActive(true);
				leap.SetActive(true);
				earthText.SetActive(false);
				heroText.SetActive(false);
				

			}
			else if(80 <= killMonster && killMonster < 120)
			{
				tk2dSlicedSprite image1 = stageButtonImage[i];
				image1.color = new Color(0.12f,0.21f,0.5f);
				
				GameObject star = starImage[i];
				GameObject leap = leapImage[i];
				GameObject earthText = earthTextImage[i];
				GameObject heroText = heroTextImage[i];
				GameObject crown = crownImage[i];
				
				crown.SetActive(false);
				star.SetActive(true);
				leap.SetActive(true);
				earthText.SetActive(true);
				heroText.SetActive(true);
				

			}
			else if(killMonster >= 120)
			{
				tk2dSlicedSprite image1 = stageButtonImage[i];
				image1.color = new Color(0.12f,0.21f,0.5f);
				
				GameObject star = starImage[i];
				GameObject leap = leapImage[i];
				GameObject earthText = earthTextImage[i];
				GameObject heroText = heroTextImage[i];
				GameObject crown = crownImage[i];
				

				star.SetActive(true);
				leap.SetActive(true);
				earthText.SetActive(true);
				heroText.SetActive(true);
				crown.SetActive(true);

			}
		}
	}

	void stageSetting()
	{

	}


	/// <summary>
	/// Stage 0 is the tutorial. It opens only while nothing is unlocked and tutorialClear is not
	/// "yes"; otherwise the click does nothing. A save that has never stored tutorialClear still
	/// reaches the tutorial here.
	/// </summary>
	void stage00()
	{
		if(LimitedStageNum == 0 && tutorialClear != "yes" )
		{
			// Unity completes LoadScene on the next frame, so the SetInt after it still runs
			// before the new scene starts.
			SceneManager.LoadScene("Scene #tutorial");
			PlayerPrefs.SetInt("currentStage", 0);
		}
	}

	/// <summary>
	/// Every stageNN method follows this pattern: it checks the unlock limit, loads the scene for
	/// its block and records NN as currentStage. Stages 1–8 use Scene #1. Each following block of
	/// nine stages uses the next scene number.
	/// </summary>
	void stage01()
	{
		if(LimitedStageNum >= 1 )
		{
			SceneManager.LoadScene("Scene #1");
			PlayerPrefs.SetInt("currentStage", 1);
		}
	}
	
	
	void stage02()
	{
		if(LimitedStageNum >= 2 )
		{
			SceneManager.LoadScene("Scene #1");
			PlayerPrefs.SetInt("currentStage", 2);
			
		}
	}
	
	void stage03()
	{
		if(LimitedStageNum >= 3 )
		{
			SceneManager.LoadScene("Scene #1");
			PlayerPrefs.SetInt("currentStage", 3);
			
		}
	}
	
	void stage04()
	{
		if(LimitedStageNum >= 4 )
		{
			SceneManager.LoadScene("Scene #1"); 
			PlayerPrefs.SetInt("currentStage", 4);
		}
	}
	
	void stage05()
	{
		if(LimitedStageNum >= 5 )
		{
			SceneManager.LoadScene("Scene #1");
			PlayerPrefs.SetInt("currentStage", 5);
		}
	}
	
	void stage06()
	{
		if(LimitedStageNum >= 6 )
		{
			SceneManager.LoadScene("Scene #1");
			PlayerPrefs.SetInt("currentStage", 6);
		}
	}
	
	void stage07()
	{
		if(LimitedStageNum >= 7 )
		{
			SceneManager.LoadScene("Scene #1");
			PlayerPrefs.SetInt("currentStage", 7);
		}
	}
	
	void stage08()
	{
		if(LimitedStageNum >= 8 )
		{
			SceneManager.LoadScene("Scene #1");
			PlayerPrefs.SetInt("currentStage", 8);
		}
	}

	/// <summary>
	/// Stage 9 begins the Scene #2 block, which covers stages 9 to 17.
	/// </summary>
	void stage09()
	{
		if(LimitedStageNum >= 9 )
		{
			SceneManager.LoadScene("Scene #2");
			PlayerPrefs.SetInt("currentStage", 9);
			
		}
	}
	
	
	void stage10()
	{
		if(LimitedStageNum >= 10 )
		{
			SceneManager.LoadScene("Scene #2");
			PlayerPrefs.SetInt("currentStage", 10);
			
		}
	}
	
	void stage11()
	{
		if(LimitedStageNum >= 11 )
		{
			SceneManager.LoadScene("Scene #2");
			PlayerPrefs.SetInt("currentStage", 11);
			
		}
	}
	
	void stage12()
	{
		if(LimitedStageNum >= 12 )
		{
			SceneManager.LoadScene("Scene #2");
			PlayerPrefs.SetInt("currentStage", 12);
		}
	}
	
	void stage13()
	{
		if(LimitedStageNum >= 13 )
		{
			SceneManager.LoadScene("Scene #2");
			PlayerPrefs.SetInt("currentStage", 13);
		}
	}
	
	void stage14()
	{
		if(LimitedStageNum >= 14 )
		{
			SceneManager.LoadScene("Scene #2");
			PlayerPrefs.SetInt("currentStage", 14);
		}
	}
	
	void stage15()
	{
		if(LimitedStageNum >= 15 )
		{
			SceneManager.LoadScene("Scene #2");
			PlayerPrefs.SetInt("currentStage", 15);
		}
	}

	
	void stage16()
	{
		if(LimitedStageNum >= 16 )
		{
			SceneManager.LoadScene("Scene #2");
			PlayerPrefs.SetInt("currentStage", 16);	
		}
	}
	
	void stage17()
	{
		if(LimitedStageNum >= 17 )
		{
			SceneManager.LoadScene("Scene #2");
			PlayerPrefs.SetInt("currentStage", 17);				
			
		}
	}
	
	/// <summary>
	/// Stage 18 begins the Scene #3 block, which covers stages 18 to 26.
	/// </summary>
	void stage18()
	{
		if(LimitedStageNum >= 18 )
		{
			SceneManager.LoadScene("Scene #3");
			PlayerPrefs.SetInt("currentStage", 18);
		}
	}
	
	
	void stage19()
	{
		if(LimitedStageNum >= 19 )
		{
			SceneManager.LoadScene("Scene #3");
			PlayerPrefs.SetInt("currentStage", 19);
			
		}
	}
	
	void stage20()
	{
		if(LimitedStageNum >= 20 )
		{
			SceneManager.LoadScene("Scene #3");
			PlayerPrefs.SetInt("currentStage", 20);
		}
	}
	
	void stage21()
	{
		if(LimitedStageNum >= 21 )
		{
			SceneManager.LoadScene("Scene #3");
			PlayerPrefs.SetInt("currentStage", 21);
		}
	}
	
	void stage22()
	{
		if(LimitedStageNum >= 22 )
		{
			SceneManager.LoadScene("Scene #3");
		PlayerPrefs.SetInt("currentStage", 22);
		}
	}
	
	void stage23()
	{
		if(LimitedStageNum >= 23 )
		{
			SceneManager.LoadScene("Scene #3");
			PlayerPrefs.SetInt("currentStage", 23);
		}
	}
	
	void stage24()
	{
		if(LimitedStageNum >= 24 )
		{
			SceneManager.LoadScene("Scene #3");
			PlayerPrefs.SetInt("currentStage", 24);
		}
	}
	
	void stage25()
	{
		if(LimitedStageNum >= 25 )
		{
			SceneManager.LoadScene("Scene #3");
			PlayerPrefs.SetInt("currentStage", 25);
		}
	}
	
	void stage26()
	{
		if(LimitedStageNum >= 26 )
		{
			SceneManager.LoadScene("Scene #3");
			PlayerPrefs.SetInt("currentStage", 26);			
		}
	}
	
	/// <summary>
	/// Stage 27 begins the Scene #4 block, which covers stages 27 to 35.
	/// </summary>
	void stage27()
	{
		if(LimitedStageNum >= 27 )
		{
			SceneManager.LoadScene("Scene #4");
			PlayerPrefs.SetInt("currentStage", 27);	
		}
	}
	
	void stage28()
	{
		if(LimitedStageNum >= 28 )
		{
			SceneManager.LoadScene("Scene #4");
			PlayerPrefs.SetInt("currentStage", 28);
		}
	}
	
	
	void stage29()
	{
		if(LimitedStageNum >= 29 )
		{
			SceneManager.LoadScene("Scene #4"); 
			PlayerPrefs.SetInt("currentStage", 29);
		}
	}
	
	void stage30()
	{
		if(LimitedStageNum >= 30 )
		{
			SceneManager.LoadScene("Scene #4"); 
			PlayerPrefs.SetInt("currentStage", 30);
			
		}
	}
	
	void stage31()
	{
		if(LimitedStageNum >= 31 )
		{
			SceneManager.LoadScene("Scene #4"); 
			PlayerPrefs.SetInt("currentStage", 31);			
		}
	}
	
	void stage32()
	{
		if(LimitedStageNum >= 32 )
		{
			SceneManager.LoadScene("Scene #4"); 
			PlayerPrefs.SetInt("currentStage", 32);									
		}
	}
	
	void stage33()
	{
		if(LimitedStageNum >= 33 )
		{
			SceneManager.LoadScene("Scene #4"); 
			PlayerPrefs.SetInt("currentStage", 33);
		}
	}
	
	void stage34()
	{
		if(LimitedStageNum >= 34 )
		{
			SceneManager.LoadScene("Scene #4"); 
			PlayerPrefs.SetInt("currentStage", 34);			
		}
	}
	
	/// <summary>
	/// Stage 35 is the last stage whose icons initStage places on page 1.
	/// </summary>
	void stage35()
	{
		if(LimitedStageNum >= 35 )
		{
			SceneManager.LoadScene("Scene #4"); 
			PlayerPrefs.SetInt("currentStage", 35);
		}
	}
	
	/// <summary>
	/// Stage 36 begins the Scene #5 block (36–44). It is also the first stage whose icons initStage
	/// parents to page 2.
	/// </summary>
	void stage36()
	{
		if(LimitedStageNum >= 36 )
		{
			SceneManager.LoadScene("Scene #5");
			PlayerPrefs.SetInt("currentStage", 36);
		}
	}
	
	void stage37()
	{
		if(LimitedStageNum >= 37 )
		{
			SceneManager.LoadScene("Scene #5"); 
			PlayerPrefs.SetInt("currentStage", 37);
		}
	}
	
	
	void stage38()
	{
		if(LimitedStageNum >= 38 )
		{
			SceneManager.LoadScene("Scene #5"); 
			PlayerPrefs.SetInt("currentStage", 38);
			
		}
	}
	
	void stage39()
	{
		if(LimitedStageNum >= 39 )
		{
			SceneManager.LoadScene("Scene #5"); 
			PlayerPrefs.SetInt("currentStage", 39);
		}
	}
	
	void stage40()
	{
		if(LimitedStageNum >= 40 )
		{
			SceneManager.LoadScene("Scene #5"); 
			PlayerPrefs.SetInt("currentStage", 40);
		}
	}
	
	void stage41()
	{
		if(LimitedStageNum >= 41 )
		{
			SceneManager.LoadScene("Scene #5"); 
			PlayerPrefs.SetInt("currentStage", 41);
		}
	}
	
	void stage42()
	{
		if(LimitedStageNum >= 42 )
		{
			SceneManager.LoadScene("Scene #5"); 
			PlayerPrefs.SetInt("currentStage", 42);
		}
	}
	
	void stage43()
	{
		if(LimitedStageNum >= 43 )
		{
			SceneManager.LoadScene("Scene #5"); 
			PlayerPrefs.SetInt("currentStage", 43);
		}
	}
	
	void stage44()
	{
		if(LimitedStageNum >= 44 )
		{
			SceneManager.LoadScene("Scene #5"); 
			PlayerPrefs.SetInt("currentStage", 44);
			
		}
	}
	
	/// <summary>
	/// Stage 45 begins the Scene #6 block, which covers stages 45 to 53.
	/// </summary>
	void stage45()
	{
		if(LimitedStageNum >= 45 )
		{
			SceneManager.LoadScene("Scene #6"); 
			PlayerPrefs.SetInt("currentStage", 45);
		}
	}
	
	
	void stage46()
	{
		if(LimitedStageNum >= 46 )
		{
			SceneManager.LoadScene("Scene #6"); 
			PlayerPrefs.SetInt("currentStage", 46);
			
		}
	}
	
	void stage47()
	{
		if(LimitedStageNum >= 47 )
		{
			SceneManager.LoadScene("Scene #6"); 
			PlayerPrefs.SetInt("currentStage", 47);
		}
	}
	
	void stage48()
	{
		if(LimitedStageNum >= 48 )
		{
			SceneManager.LoadScene("Scene #6"); 
			PlayerPrefs.SetInt("currentStage", 48);
		}
	}
	
	void stage49()
	{
		if(LimitedStageNum >= 49 )
		{
			SceneManager.LoadScene("Scene #6"); 
			PlayerPrefs.SetInt("currentStage", 49);
		}
	}
	
	void stage50()
	{
		if(LimitedStageNum >= 50 )
		{
			SceneManager.LoadScene("Scene #6"); 
			PlayerPrefs.SetInt("currentStage", 50);
		}
	}
	
	void stage51()
	{
		if(LimitedStageNum >= 51 )
		{
			SceneManager.LoadScene("Scene #6"); 
			PlayerPrefs.SetInt("currentStage", 51);
		}
	}
	
	void stage52()
	{
		if(LimitedStageNum >= 52 )
		{
			SceneManager.LoadScene("Scene #6"); 
			PlayerPrefs.SetInt("currentStage", 52);
			
		}
	}
	
	void stage53()
	{
		if(LimitedStageNum >= 53 )
		{
			SceneManager.LoadScene("Scene #6"); 
			PlayerPrefs.SetInt("currentStage", 53);
			
		}
	}
	
	/// <summary>
	/// Stage 54 begins the Scene #7 block, which covers stages 54 to 62.
	/// </summary>
	void stage54()
	{
		if(LimitedStageNum >= 54 )
		{
			SceneManager.LoadScene("Scene #7"); 
			PlayerPrefs.SetInt("currentStage", 54);
		}
	}
	
	
	void stage55()
	{
		if(LimitedStageNum >= 55 )
		{
			SceneManager.LoadScene("Scene #7"); 
			PlayerPrefs.SetInt("currentStage", 55);
			
		}
	}
	
	void stage56()
	{
		if(LimitedStageNum >= 56 )
		{
			SceneManager.LoadScene("Scene #7"); 
			PlayerPrefs.SetInt("currentStage", 56);
		}
	}
	
	void stage57()
	{
		if(LimitedStageNum >= 57 )
		{
			SceneManager.LoadScene("Scene #7"); 
			PlayerPrefs.SetInt("currentStage", 57);			
		}
	}
	
	void stage58()
	{
		if(LimitedStageNum >= 58 )
		{
			SceneManager.LoadScene("Scene #7"); 
			PlayerPrefs.SetInt("currentStage", 58);									
		}
	}
	
	void stage59()
	{
		if(LimitedStageNum >= 59 )
		{
			SceneManager.LoadScene("Scene #7"); 
			PlayerPrefs.SetInt("currentStage", 59);
		}
	}
	
	void stage60()
	{
		if(LimitedStageNum >= 60 )
		{
			SceneManager.LoadScene("Scene #7"); 
			PlayerPrefs.SetInt("currentStage", 60);			
		}
	}
	
	void stage61()
	{
		if(LimitedStageNum >= 61 )
		{
			SceneManager.LoadScene("Scene #7"); 
			PlayerPrefs.SetInt("currentStage", 61);
		}
	}
	
	void stage62()
	{
		if(LimitedStageNum >= 62 )
		{
			SceneManager.LoadScene("Scene #7");
			PlayerPrefs.SetInt("currentStage", 62);
		}
	}
	
	/// <summary>
	/// Stage 63 begins the Scene #8 block, which covers stages 63 to 71.
	/// </summary>
	void stage63()
	{
		if(LimitedStageNum >= 63 )
		{
			SceneManager.LoadScene("Scene #8"); 
			PlayerPrefs.SetInt("currentStage", 63);
		}
	}
	
	
	void stage64()
	{
		if(LimitedStageNum >= 64 )
		{
			SceneManager.LoadScene("Scene #8"); 
			PlayerPrefs.SetInt("currentStage", 64);
			
		}
	}
	
	void stage65()
	{
		if(LimitedStageNum >= 65 )
		{
			SceneManager.LoadScene("Scene #8"); 
			PlayerPrefs.SetInt("currentStage", 65);
		}
	}
	
	void stage66()
	{
		if(LimitedStageNum >= 66 )
		{
			SceneManager.LoadScene("Scene #8"); 
			PlayerPrefs.SetInt("currentStage", 66);
		}
	}
	
	void stage67()
	{
		if(LimitedStageNum >= 67 )
		{
			SceneManager.LoadScene("Scene #8"); 
			PlayerPrefs.SetInt("currentStage", 67);
		}
	}
	
	void stage68()
	{
		if(LimitedStageNum >= 68 )
		{
			SceneManager.LoadScene("Scene #8"); 
			PlayerPrefs.SetInt("currentStage", 68);
		}
	}
	
	void stage69()
	{
		if(LimitedStageNum >= 69 )
		{
			SceneManager.LoadScene("Scene #8"); 
			PlayerPrefs.SetInt("currentStage", 69);
		}
	}
	
	void stage70()
	{
		if(LimitedStageNum >= 70 )
		{
			SceneManager.LoadScene("Scene #8"); 
			PlayerPrefs.SetInt("currentStage", 70);		
			
		}
	}
	
	/// <summary>
	/// Highest stage method. Its index 71 is the last one initStage draws when MaxstageNum is 72,
	/// and it opens only once LimitedStageNum reaches 71.
	/// </summary>
	void stage71()
	{
		if(LimitedStageNum >= 71 )
		{
			SceneManager.LoadScene("Scene #8"); 
			PlayerPrefs.SetInt("currentStage", 71);
			
		}
	}







	void goTitle()
	{
		SceneManager.LoadScene("Title");
		
	}

	/// <summary>
	/// Toggles between the two pages. Both branches set both page objects, so exactly one is active
	/// afterward. pageNum moves 1 → 2 or 2 → 1, and any other value leaves everything unchanged.
	/// </summary>
	void nextPage()
	{
		if(pageNum == 1)
		{
			pageNum +=1;
			stagePage1.SetActive(false);
			stagePage2.SetActive(true);
			
		}
		else if(pageNum == 2)
		{
			pageNum =1;
			stagePage1.SetActive(true);
			stagePage2.SetActive(false);			
		}
		else
		{
			
		}
		
	}

	
}
