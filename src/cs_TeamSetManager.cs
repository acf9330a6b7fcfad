/*
 * Runs a team-formation screen. Start loads unit unlock flags, item flags and six saved slot
 * choices from PlayerPrefs, then ImageSetting draws them. The buttonNN handlers pass a unit index
 * to setUnit, which fills the six slots in order and saves each pick under "team{slot}Num".
 * teamNum holds the fill position shared by setUnit and reSetButton: 15 means no slot filled yet,
 * 1 to 5 is the next slot, and 6 means the team is full.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cs_TeamSetManager : MonoBehaviour {
	
	
	/// <summary>
	/// Next slot to fill, not a unit number. Pick order runs 15 → 1 → 2 → 3 → 4 → 5 → 6, and
	/// setUnit refuses any pick once it reaches 6.
	/// </summary>
	private int teamNum;
	/// <summary>
	/// Per unit, true once that unit has been placed in a slot, so the same unit cannot be picked
	/// twice. Only reSetButton clears it.
	/// </summary>
	public bool[] teamIsSet = new bool[15];
	public bool[] teamActivityArr = new bool[15];
	/// <summary>
	/// Unit index held by each of the six slots, used to index unitNameArr. The value 15 selects
	/// the "empty" sprite.
	/// </summary>
	private int[] teamSetNumArr = new int[6];
	public bool[] itemGetArr = new bool[20];
	public GameObject[] itemSpriteArr = new GameObject[20];
	public GameObject[] lockBoxArr = new GameObject[15];
	public tk2dTextMesh[] textMeshArr = new tk2dTextMesh[15];
	/// <summary>
	/// teamSprite1Arr and teamSprite2Arr are two alternative visuals per unit. ImageSettingItem
	/// shows exactly one of each pair, using the second once the unit's item or items are owned.
	/// </summary>
	public GameObject[] teamSprite1Arr = new GameObject[15];
	public GameObject[] teamSprite2Arr = new GameObject[15];
	public tk2dSprite[] teamSpriteArr = new tk2dSprite[6];
	public bool[] teamSlotSetArr = new bool[6];
	/// <summary>
	/// Sprite names indexed by unit number (0 to 14), plus index 15 for an empty slot. Every
	/// SetSprite call in this class reads from this table, so its order must match the unit
	/// numbering used by the buttons and the saved keys.
	/// </summary>
	private string[] unitNameArr = new string[]{"forkTank","bottleTank","boxTank","3HeadTank","shieldTank","sniperTank","bazooTank",
	"doubleTank","gunTank","dragonTank","bearTank","archerfishTank","bloom","heli","mslr","empty"};
	
	/// <summary>
	/// initInput must run before ImageSetting, because the drawing methods read the arrays it
	/// fills.
	/// </summary>
	void Start () {
	
		initInput();


		ImageSetting();


	}
	
	void Update () {
		
	}
	
	void goTitle(){
		// Loads the scene by name, so a scene called "Title" has to be in the build's scene list.
		SceneManager.LoadScene("Title");

	}

	void reSetButton(){
		// Sets the fill position back to "nothing picked", so the next setUnit writes slot 0
		// again.
		teamNum = 15;
		for(int i=0;i<6;i++){
			teamSpriteArr[i].SetSprite(unitNameArr[15]);
			teamSetNumArr[i] = 15;
			// Saves the cleared slot immediately. With teamSetNumArr[i] = 15, the slot also draws
			// as "empty" after a reload.
			PlayerPrefs.SetInt("team"+i+"Num",15);
		}
		for(int i=0;i<15;i++){
			teamIsSet[i] = false;
		}

		// Redraws every part of the screen, including the lock labels that setUnit changed to
		// "ACTIVITY".
		ImageSetting();
	}

	void initInput(){
		// teamNum always starts at 15 here, whatever the slots loaded below contain, so the first
		// pick of a session goes to slot 0.
		teamNum = 15;
		for(int a=0;a<teamActivityArr.Length;a++){
			//アクティビティ状態を読み込みtrue or false
			string key = "activityUnit"+a.ToString();
			// PlayerPrefs.GetInt returns 0 for a key that was never written, so a unit with no
			// saved value loads as locked. Only the value 1 unlocks it.
			int tmpA = PlayerPrefs.GetInt(key);
			if(tmpA == 1){
				teamActivityArr[a] = true;
			}else{
				teamActivityArr[a] = false;
			}

		}

		//アイテム取得状態を読み込みtrue or false
		for(int a=0;a<itemGetArr.Length;a++){
			// Same rule for items: only a stored 1 counts as owned.
			int tmpB = PlayerPrefs.GetInt("item" + a);
			if(tmpB == 1){
				itemGetArr[a] = true;
			}else{
				itemGetArr[a] = false;
			}

		}

		for(int i=0;i<teamSetNumArr.Length;i++){
			// A slot that was never saved reads as 0, not 15, so it loads as unit 0 ("forkTank")
			// rather than "empty".
			int teamNumTmp = PlayerPrefs.GetInt("team"+i+"Num");
			teamSetNumArr[i] = teamNumTmp;
		}
	}


	/// <summary>
	/// Draws the six slots, the lock state of the 15 units, and the item-dependent visuals, in that
	/// order.
	/// </summary>
	void ImageSetting(){
		//編成枠の画像処理
		ImageSettingSlot();

		//ユニットの画像処理
		ImageSettingUnit();

		//装備ステータスの画像処理
		ImageSettingItem();

	}

	void ImageSettingSlot(){
		for(int a=0;a<6;a++){
			// The saved number is used directly as an index into unitNameArr, so each stored slot
			// value has to lie between 0 and 15.
			teamSpriteArr[a].SetSprite(unitNameArr[teamSetNumArr[a]]);
		}
	}

	void ImageSettingUnit(){
		for(int a=0;a<teamActivityArr.Length;a++){
			// An unlocked unit hides its lock box and shows "READY!!". A locked unit shows the box
			// and "LOCK!!".
			if(teamActivityArr[a]){
				textMeshArr[a].text = "READY!!";
				lockBoxArr[a].SetActive(false);
			}
			else{
				textMeshArr[a].text = "LOCK!!";
				lockBoxArr[a].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Maps 20 item flags onto unit visuals. Items 0–3 match units 0–3. Items 16–19 go to units
	/// 4–7. Items 8 and 9 go to units 10 and 11. Item pairs 4/5, 6/7, 10/11, 12/13 and 14/15 go to
	/// units 8, 9, 12, 13 and 14. Each item icon follows its own flag.
	/// </summary>
	void ImageSettingItem(){

		//forkの処理：通常、非通常
		if(itemGetArr[0]){
			teamSprite1Arr[0].SetActive(false);
			teamSprite2Arr[0].SetActive(true);
			itemSpriteArr[0].SetActive(true);
		}
		else{
			teamSprite1Arr[0].SetActive(true);
			teamSprite2Arr[0].SetActive(false);
			itemSpriteArr[0].SetActive(false);
		}

		//tankの処理
		if(itemGetArr[1]){
			teamSprite1Arr[1].SetActive(false);
			teamSprite2Arr[1].SetActive(true);
			itemSpriteArr[1].SetActive(true);
		}
		else{
			teamSprite1Arr[1].SetActive(true);
			teamSprite2Arr[1].SetActive(false);
			itemSpriteArr[1].SetActive(false);
		}

		//Boxの処理
		if(itemGetArr[2]){
			teamSprite1Arr[2].SetActive(false);
			teamSprite2Arr[2].SetActive(true);
			itemSpriteArr[2].SetActive(true);
		}
		else{
			teamSprite1Arr[2].SetActive(true);
			teamSprite2Arr[2].SetActive(false);
			itemSpriteArr[2].SetActive(false);
		}

		//3体の処理
		if(itemGetArr[3]){
			teamSprite1Arr[3].SetActive(false);
			teamSprite2Arr[3].SetActive(true);
			itemSpriteArr[3].SetActive(true);
		}
		else{
			teamSprite1Arr[3].SetActive(true);
			teamSprite2Arr[3].SetActive(false);
			itemSpriteArr[3].SetActive(false);
		}
		//tank2の処理
		if(itemGetArr[4] && itemGetArr[5]){
			teamSprite1Arr[8].SetActive(false);
			teamSprite2Arr[8].SetActive(true);
			itemSpriteArr[4].SetActive(true);
			itemSpriteArr[5].SetActive(true);
			
		}
		else if(itemGetArr[4] && !itemGetArr[5]){
			teamSprite1Arr[8].SetActive(true);
			teamSprite2Arr[8].SetActive(false);
			itemSpriteArr[4].SetActive(true);
			itemSpriteArr[5].SetActive(false);
			
		}
		else if(itemGetArr[5] && !itemGetArr[4]){
			teamSprite1Arr[8].SetActive(true);
			teamSprite2Arr[8].SetActive(false);
			itemSpriteArr[5].SetActive(true);
			itemSpriteArr[4].SetActive(false);
			
		}
		else{
			teamSprite1Arr[8].SetActive(true);
			teamSprite2Arr[8].SetActive(false);
			itemSpriteArr[4].SetActive(false);
			itemSpriteArr[5].SetActive(false);
		}

		//sniper2の処理
		if(itemGetArr[6] && itemGetArr[7]){
			teamSprite1Arr[9].SetActive(false);
			teamSprite2Arr[9].SetActive(true);
			itemSpriteArr[6].SetActive(true);
			itemSpriteArr[7].SetActive(true);
			
		}
		else if(itemGetArr[6] && !itemGetArr[7]){
			teamSprite1Arr[9].SetActive(true);
			teamSprite2Arr[9].SetActive(false);
			itemSpriteArr[6].SetActive(true);
			itemSpriteArr[7].SetActive(false);
			
		}
		else if(!itemGetArr[6] && itemGetArr[7]){
			teamSprite1Arr[9].SetActive(true);
			teamSprite2Arr[9].SetActive(false);
			itemSpriteArr[6].SetActive(false);
			itemSpriteArr[7].SetActive(true);
			
		}
		else{
			teamSprite1Arr[9].SetActive(true);
			teamSprite2Arr[9].SetActive(false);
			itemSpriteArr[6].SetActive(false);
			itemSpriteArr[7].SetActive(false);
		}
		
		//mountの処理
		if(itemGetArr[8]){
			teamSprite1Arr[10].SetActive(false);
			teamSprite2Arr[10].SetActive(true);
			itemSpriteArr[8].SetActive(true);
		}
		else{
			teamSprite1Arr[10].SetActive(true);
			teamSprite2Arr[10].SetActive(false);
			itemSpriteArr[8].SetActive(false);
		}

		//dragon tank
		if(itemGetArr[9]){
			teamSprite1Arr[11].SetActive(false);
			teamSprite2Arr[11].SetActive(true);
			itemSpriteArr[9].SetActive(true);
		}
		else{
			teamSprite1Arr[11].SetActive(true);
			teamSprite2Arr[11].SetActive(false);
			itemSpriteArr[9].SetActive(false);
		}

		//bear2
		if(itemGetArr[10] && itemGetArr[11]){
			teamSprite1Arr[12].SetActive(false);
			teamSprite2Arr[12].SetActive(true);
			itemSpriteArr[10].SetActive(true);
			itemSpriteArr[11].SetActive(true);
			
		}
		else if(itemGetArr[10] && !itemGetArr[11]){
			teamSprite1Arr[12].SetActive(true);
			teamSprite2Arr[12].SetActive(false);
			itemSpriteArr[10].SetActive(true);
			itemSpriteArr[11].SetActive(false);
			
		}
		else if(!itemGetArr[10] && itemGetArr[11]){
			teamSprite1Arr[12].SetActive(true);
			teamSprite2Arr[12].SetActive(false);
			itemSpriteArr[10].SetActive(false);
			itemSpriteArr[11].SetActive(true);
			
		}
		else{
			teamSprite1Arr[12].SetActive(true);
			teamSprite2Arr[12].SetActive(false);
			itemSpriteArr[10].SetActive(false);
			itemSpriteArr[11].SetActive(false);
		}

		//archerfish2
		if(itemGetArr[12] && itemGetArr[13]){
			teamSprite1Arr[13].SetActive(false);
			teamSprite2Arr[13].SetActive(true);
			itemSpriteArr[12].SetActive(true);
			itemSpriteArr[13].SetActive(true);
			
		}
		else if(itemGetArr[12] && !itemGetArr[13]){
			teamSprite1Arr[13].SetActive(true);
			teamSprite2Arr[13].SetActive(false);
			itemSpriteArr[12].SetActive(true);
			itemSpriteArr[13].SetActive(false);
			
		}
		else if(!itemGetArr[12] && itemGetArr[13]){
			teamSprite1Arr[13].SetActive(true);
			teamSprite2Arr[13].SetActive(false);
			itemSpriteArr[12].SetActive(false);
			itemSpriteArr[13].SetActive(true);
			
		}
		else{
			teamSprite1Arr[13].SetActive(true);
			teamSprite2Arr[13].SetActive(false);
			itemSpriteArr[12].SetActive(false);
			itemSpriteArr[13].SetActive(false);
		}
		
		//boom2
		if(itemGetArr[14] && itemGetArr[15]){
			teamSprite1Arr[14].SetActive(false);
			teamSprite2Arr[14].SetActive(true);
			itemSpriteArr[14].SetActive(true);
			itemSpriteArr[15].SetActive(true);
			
		}
		else if(itemGetArr[14] && !itemGetArr[15]){
			teamSprite1Arr[14].SetActive(true);
			teamSprite2Arr[14].SetActive(false);
			itemSpriteArr[14].SetActive(true);
			itemSpriteArr[15].SetActive(false);
			
		}
		else if(!itemGetArr[14] && itemGetArr[15]){
			teamSprite1Arr[14].SetActive(true);
			teamSprite2Arr[14].SetActive(false);
			itemSpriteArr[14].SetActive(false);
			itemSpriteArr[15].SetActive(true);
			
		}
		else{
			teamSprite1Arr[14].SetActive(true);
			teamSprite2Arr[14].SetActive(false);
			itemSpriteArr[14].SetActive(false);
			itemSpriteArr[15].SetActive(false);
		}

		//photon cannon:Master
		if(itemGetArr[16]){
			teamSprite1Arr[4].SetActive(false);
			teamSprite2Arr[4].SetActive(true);
			itemSpriteArr[16].SetActive(true);
		}
		else{
			teamSprite1Arr[4].SetActive(true);
			teamSprite2Arr[4].SetActive(false);
			itemSpriteArr[16].SetActive(false);
		}

		//helicopter:Rotor
		if(itemGetArr[17]){
			teamSprite1Arr[5].SetActive(false);
			teamSprite2Arr[5].SetActive(true);
			itemSpriteArr[17].SetActive(true);
		}
		else{
			teamSprite1Arr[5].SetActive(true);
			teamSprite2Arr[5].SetActive(false);
			itemSpriteArr[17].SetActive(false);
		}

		//missilelauncher : super
		if(itemGetArr[18]){
			teamSprite1Arr[6].SetActive(false);
			teamSprite2Arr[6].SetActive(true);
			itemSpriteArr[18].SetActive(true);
		}
		else{
			teamSprite1Arr[6].SetActive(true);
			teamSprite2Arr[6].SetActive(false);
			itemSpriteArr[18].SetActive(false);
		}

		//masher : super
		if(itemGetArr[19]){
			teamSprite1Arr[7].SetActive(false);
			teamSprite2Arr[7].SetActive(true);
			itemSpriteArr[19].SetActive(true);
		}
		else{
			teamSprite1Arr[7].SetActive(true);
			teamSprite2Arr[7].SetActive(false);
			itemSpriteArr[19].SetActive(false);
		}



	}


	//ボタンの登録
	void button00(){
		// Each button handler passes a fixed unit index from 0 to 14, matching the index into
		// teamActivityArr, textMeshArr and unitNameArr.
		setUnit(0);
	}
	void button01(){
		setUnit(1);
	}
	void button02(){
		setUnit(2);
	}
	void button03(){
		setUnit(3);
	}
	void button04(){
		setUnit(4);
	}
	void button05(){
		setUnit(5);
	}
	void button06(){
		setUnit(6);
	}
	void button07(){
		setUnit(7);
	}
	void button08(){
		setUnit(8);
	}
	void button09(){
		setUnit(9);
	}
	void button10(){
		setUnit(10);
	}
	void button11(){
		setUnit(11);
	}
	void button12(){
		setUnit(12);
	}
	void button13(){
		setUnit(13);
	}
	void button14(){
		setUnit(14);
	}

	/// <summary>
	/// Places unit num into the next free slot. It ignores locked units, units already placed, and
	/// picks made when teamNum is 6. Example: from a reset, picking units 3 and then 7 writes slot
	/// 0 = 3 (teamNum 1), then slot 1 = 7 (teamNum 2), saving "team0Num" = 3 and "team1Num" = 7.
	/// </summary>
	void setUnit(int num){
		//チーム編成枠が設定可能な場合
		if(teamActivityArr[num]){
			//チーム編成枠がセットされていない場合 (and a slot is free: teamNum 6 means all six are filled)
			if(teamIsSet[num] == false && teamNum != 6){
				
				// Marking the unit before choosing its slot is what blocks the same unit from
				// being picked again.
				teamIsSet[num] = true;
				textMeshArr[num].text = "ACTIVITY";
				// This label and colour stay until ImageSettingUnit runs again, for example
				// through reSetButton.
				textMeshArr[num].color = new Color(0.48f,0.85f,0.06f);
				// The 15 case exists separately because the "empty" state jumps straight to
				// teamNum 1. The later cases each step teamNum by one, so after slot 5 it reaches
				// 6 and no branch matches.
				if(teamNum == 15){
					teamSpriteArr[0].SetSprite(unitNameArr[num]);
					teamSetNumArr[0] = num;
					teamSlotSetArr[0] = true;//スロットの状態を同期した形で確認
					teamNum = 1;
					// Each pick is saved as soon as it is made, so initInput restores it on the
					// next load.
					PlayerPrefs.SetInt("team0Num",num);
				}else if(teamNum == 1){
					teamSpriteArr[1].SetSprite(unitNameArr[num]);
					teamSetNumArr[1] = num;
					teamSlotSetArr[1] = true;//スロットの状態を同期した形で確認
					teamNum++;
					PlayerPrefs.SetInt("team1Num",num);
				}else if(teamNum == 2){
					teamSpriteArr[2].SetSprite(unitNameArr[num]);
					teamSetNumArr[2] = num;
					teamSlotSetArr[2] = true;//スロットの状態を同期した形で確認
					teamNum++;
					PlayerPrefs.SetInt("team2Num",num);
				}else if(teamNum == 3){
					teamSpriteArr[3].SetSprite(unitNameArr[num]);
					teamSetNumArr[3] = num;
					teamSlotSetArr[3] = true;//スロットの状態を同期した形で確認
					teamNum++;
					PlayerPrefs.SetInt("team3Num",num);
				}else if(teamNum == 4){
					teamSpriteArr[4].SetSprite(unitNameArr[num]);
					teamSetNumArr[4] = num;
					teamSlotSetArr[4] = true;//スロットの状態を同期した形で確認
					teamNum++;
					PlayerPrefs.SetInt("team4Num",num);
				}else if(teamNum == 5){
					teamSpriteArr[5].SetSprite(unitNameArr[num]);
					teamSetNumArr[5] = num;
					teamSlotSetArr[5] = true;//スロットの状態を同期した形で確認
					teamNum++;
					PlayerPrefs.SetInt("team5Num",num);
				}else{

				}
			}



		}else{
			//何もしない
		}


	}







}
