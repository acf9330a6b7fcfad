/*
 * Runs a shop screen whose purchases persist in PlayerPrefs: a gold balance, fifteen team units,
 * heroes, twenty items and four upgrades. Start fills the price tables and calls init, which reads
 * every saved flag and sets lock boxes, price boxes, sold labels and team sprites to match. Each
 * per-entry handler checks ownership, and for some units a stage threshold. It then shows a
 * confirmation box, disables its scroll area's BoxCollider and records the chosen index in a
 * shared field. The matching yes handler passes that index to buyUnit, buyHero, buyItem or
 * upGradeItem, which charge gold and save the result, while the dismiss handlers hide boxes and
 * re-enable the colliders.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

/// <summary>
/// Most arrays below are parallel and share one index. For unit i, the code reads unitPrice[i],
/// LockBoxArr[i], goldBox[i], activityText[i] and the saved key activityUnit plus i together, so
/// their Inspector wiring must stay in the same order.
/// </summary>
public class cs_ItemManager : MonoBehaviour {

	//--------------GameObject-------------
	public GameObject MyHeroObject;
	public GameObject MyTeamObject;
	public GameObject MyItemObject;
	public GameObject MyGoldObject;
	public GameObject MyUpgradeObject;
 
	/// <summary>
	/// While a dialog is open, the BoxCollider on one of these areas is turned off so the list
	/// underneath takes no touches. scrollableArea serves units, and the others serve heroes, items
	/// and upgrades.
	/// </summary>
	public GameObject scrollableArea;
	public GameObject heroScrollableArea;
	public GameObject itemScrollableArea;
	public GameObject upGradeScrollableArea;

	/// <summary>
	/// Dialogs. The three buy boxes ask for confirmation; alreadyInfoBox, notEnoughInfoBox and
	/// stageLevelLowInfoBox report why a purchase cannot start or finish.
	/// </summary>
	public GameObject buyInfoBox;
	public GameObject buyHeroInfoBox;
	public GameObject buyItemInfoBox;
	public GameObject alreadyInfoBox;
	public GameObject notEnoughInfoBox;
	public GameObject stageLevelLowInfoBox;
	public GameObject buyUpgradeInfoBox;

	/// <summary>
	/// Each is shown after its gold pack is added, and buyGoldInfoBoxRelese hides all three
	/// together.
	/// </summary>
	public GameObject gold700InfoBox;
	public GameObject gold1200InfoBox;
	public GameObject gold2500InfoBox;


	//------------TextMesh-----------------
	public tk2dTextMesh InfoText;
	/// <summary>
	/// heroInfoText and itemInfoText show the pending price inside their buy boxes, as InfoText
	/// does for units. InfoGoldAmount is rewritten after every change to goldAmount.
	/// </summary>
	public tk2dTextMesh heroInfoText;
	public tk2dTextMesh itemInfoText;
	public tk2dTextMesh InfoGoldAmount;
	public tk2dTextMesh InfoSupplyAmount;
	public tk2dTextMesh alreadyInfoText;
	public tk2dTextMesh InfoUpgradeGoldCost;
	public tk2dTextMesh InfoUpgradePriceText;

	//--------Activity-------------
	bool[] heroIsActivityArr = new bool[2];
	bool[] teamUnitIsActivityArr = new bool[15];
	bool[] itemGetArr = new bool[20];
	bool[] upgradeArr = new bool[4];


	//--------Lock----------
	public GameObject[] heroLockBoxArr = new GameObject[2];
	public GameObject[] LockBoxArr = new GameObject[15];

	//----------Price------------
	public int[] heroPrice = new int[15];
	public int[] unitPrice = new int[15];
	/// <summary>
	/// Filled in Start and copied into itemPriceText by setItemPrice.
	/// </summary>
	int[] itemPrice = new int[20];
	public int[] upgradePrice = new int[4];
	
	//--------GoldPrice-------------
	public int goldAmount;
	public tk2dTextMesh[] itemPriceText = new tk2dTextMesh[20];
	public GameObject[] heroGoldBox = new GameObject[15];
	public GameObject[] goldBox = new GameObject[15];
	public GameObject[] heroActivityText = new GameObject[15];
	public GameObject[] activityText = new GameObject[15];
	public int jewelAmount;

	//----------Supply-------------
	public GameObject[] itemSupplyBoxArr= new GameObject[20];
	public GameObject[] itemSoldTextArr = new GameObject[20];
 
	//----------EquipImage---------
	public GameObject[] teamSprite1Arr = new GameObject[15];
	public GameObject[] teamSprite2Arr = new GameObject[15];
	public GameObject[] itemSpriteArr = new GameObject[20];

	//----------UpGradeItem---------
	public GameObject[] InfoUpgradeGoldImageArr = new GameObject[4];
	public GameObject[] InfoUpgradeCompliteTextArr = new GameObject[4];



	//-------------其他數值-------------

	//buyingNum值會設為正在購買的order
	int buyingHeroNum;  
	/// <summary>
	/// The per-entry handlers set these fields and the yes handlers read them. Nothing resets them,
	/// so a yes handler always acts on the most recent selection.
	/// </summary>
	int buyingNum;
	int itemBuyingNum;

	/// <summary>
	/// Loaded from the key limitedStageNum in Start. The unit handlers compare it with 15, 30 or
	/// 40.
	/// </summary>
	public int LimitedStageNum;
	public int goldBoxNum;
	/// <summary>
	/// Upgrade index 0 to 3, set by setCoinMachine1 to 3 and setItem_goldBox1 and consumed by
	/// upGradeYes.
	/// </summary>
	public int UpgradeNum;


	void Start( ) {
		// init runs first and reloads goldAmount from PlayerPrefs, so the gold label is written
		// after it. The prices are filled afterwards, which is fine because init does not read
		// them.
		init ( "hero");

		InfoGoldAmount.text = goldAmount.ToString ();

		unitPrice [0] = 20;
		unitPrice [1] = 25;
		unitPrice [2] = 30;
		unitPrice [3] = 50;
		unitPrice [4] = 30;
		unitPrice [5] = 150;
		unitPrice [6] = 60;
		unitPrice [7] = 80;
		unitPrice [8] = 150;
		unitPrice [9] = 220;
		unitPrice [10] = 160;
		unitPrice [11] = 100;
		unitPrice [12] = 200;
		unitPrice [13] = 250;
		unitPrice [14] = 300;


		itemPrice [0] = 5;
		itemPrice [1] = 6;
		itemPrice [2] = 12;
		itemPrice [3] = 18;
		itemPrice [4] = 31;
		itemPrice [5] = 33;
		itemPrice [6] = 48;
		itemPrice [7] = 51;
		itemPrice [8] = 55;
		itemPrice [9] = 28;
		itemPrice [10] = 31;
		itemPrice [11] = 33;
		itemPrice [12] = 36;
		itemPrice [13] = 38;
		itemPrice [14] = 70;
		itemPrice [15] = 75;
		itemPrice [16] = 10;
		itemPrice [17] = 100;
		itemPrice [18] = 200;
		itemPrice [19] = 300;

		// Hero 0 is unlocked here rather than loaded, because init's hero loop starts at index 1
		// and never reads hero 0's key.
		heroIsActivityArr [0] = true;
		heroPrice [0] = 0;
		heroPrice [1] = 500;

		upgradePrice [0] = 50;
		upgradePrice [1] = 100;
		upgradePrice [2] = 200;
		upgradePrice [3] = 100;

		// Has to follow the itemPrice assignments, or the labels would show zeros.
		setItemPrice ();

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save fails every stage-gated
		// unit check.
		LimitedStageNum = PlayerPrefs.GetInt ("limitedStageNum");
		// init already loaded these flags and set the upgrade images; this call reads the same
		// keys again.
		upgradeItemInit ();
	}

	void Update () {

	}



	// 在Start做，主要是設定每個Item的Price
	void setItemPrice( ){
		// Walks all 20 itemPrice entries, so itemPriceText needs at least 20 wired elements.
		var count = itemPrice.Length;
		for( var i = 0; i < count; i++) {
			itemPriceText[i].text = itemPrice[i].ToString();
		}
	}



	/// <summary>
	/// Shows the panel named by section: hero, team, item or upgrade. Any other string leaves the
	/// panels as they are. It then rebuilds every flag and overlay from PlayerPrefs.
	/// </summary>
	void init ( string section) {
		//根據section來開啟不同的infoBox
		if ( section == "item") {
			MyHeroObject.SetActive ( false );
			MyTeamObject.SetActive ( false );
			MyItemObject.SetActive ( true );
			MyUpgradeObject.SetActive ( false );
		} else if ( section == "team" ) {
			MyHeroObject.SetActive ( false );
			MyTeamObject.SetActive ( true );
			MyItemObject.SetActive ( false );
			MyUpgradeObject.SetActive ( false );
		} else if ( section == "hero" ){
			MyHeroObject.SetActive ( true );
			MyTeamObject.SetActive ( false );
			MyItemObject.SetActive ( false );
			MyUpgradeObject.SetActive ( false );
		} else if ( section == "upgrade") {
			MyHeroObject.SetActive ( false );
			MyTeamObject.SetActive ( false );
			MyItemObject.SetActive ( false );
			MyUpgradeObject.SetActive ( true );
		}

		//  ------初始化------
		int heroNum = heroIsActivityArr.Length;
		int teamNum = teamUnitIsActivityArr.Length;
		
		// Missing keys read as 0, so a new player starts with 0 gold and nothing owned.
		goldAmount = PlayerPrefs.GetInt("gold");
		jewelAmount = PlayerPrefs.GetInt ("jewel");
		
		//Item的初始化方式:
		for ( int i = 0; i < itemGetArr.Length; i ++ ) {
			// Only a stored 1 counts as owned, so a 0, a missing key or any other number all mean
			// not owned.
			var itemNum = PlayerPrefs.GetInt( "item" + i );
			if ( itemNum == 1) {
				itemGetArr[i] = true;
			} else {
				itemGetArr[i] = false;
			}
		}
		
		// For unit i, ownership hides the lock box and price box and shows the owned text;
		// otherwise the reverse applies.
		for (int i = 0; i < teamNum; i++ ) {
			string str = "activityUnit" + i.ToString();
			int activityNum = PlayerPrefs.GetInt(str);
			if (activityNum == 1 ) {
				teamUnitIsActivityArr[i] = true;
				LockBoxArr[i].SetActive( false );
				activityText[i].SetActive( true );
				goldBox[i].SetActive( false );
			} else {
				teamUnitIsActivityArr[i] = false;
				LockBoxArr[i].SetActive( true );
				activityText[i].SetActive( false );
				goldBox[i].SetActive( true );
			}
		}

		// Starts at 1, leaving hero 0's flag as Start sets it.
		for ( int k = 1; k < heroNum; k++ ) {
			string str = "activityHero" + k.ToString (); 
			int activityNum = PlayerPrefs.GetInt (str);
			if ( activityNum == 1 ) {
				heroIsActivityArr [k] = true;
				heroLockBoxArr[k].SetActive( false );
				heroActivityText[k].SetActive( true );
				heroGoldBox[k].SetActive( false );
			} else {
				heroIsActivityArr [k] = false;
				heroLockBoxArr[k].SetActive( true );
				heroActivityText[k].SetActive( false );
				heroGoldBox[k].SetActive( true );
			}
		}

		//Item的兌現
		for( int j = 0; j < itemGetArr.Length; j++ ) {
			if (itemGetArr[j]) {
				itemSoldTextArr[j].SetActive (true);
				itemSupplyBoxArr[j].SetActive (false);
			} else {
				itemSoldTextArr[j].SetActive (false);
				itemSupplyBoxArr[j].SetActive (true);
			}
		}

		// 取得升級艇資料
		upgradeItemInit ();
		//把商店艇的圖片和升級艇連結
		upgradeItemSetImage ();


		//========================================================
		// 把Item圖表現在戰鬥畫面上
		//--------------tear1-------------------
		if (itemGetArr [0]) {
			// Items 0 to 3 each map to the team slot with the same index. Owning the item swaps
			// that slot to its equipped sprite and shows the item's sprite.
			teamSprite1Arr[0].SetActive ( false );
			teamSprite2Arr[0].SetActive ( true );
			itemSpriteArr[0].SetActive ( true );
		} else {
			teamSprite1Arr[0].SetActive ( true );
			teamSprite2Arr[0].SetActive ( false );	
			itemSpriteArr[0].SetActive ( false );
		}

		//--------------tear2-------------------
		if (itemGetArr [1]) {
			teamSprite1Arr[1].SetActive ( false );
			teamSprite2Arr[1].SetActive ( true );
			itemSpriteArr[1].SetActive ( true );
		} else {
			teamSprite1Arr[1].SetActive ( true );
			teamSprite2Arr[1].SetActive ( false );	
			itemSpriteArr[1].SetActive ( false );
		}

		//--------------tear3-------------------
		if (itemGetArr [2]) {
			teamSprite1Arr[2].SetActive ( false );
			teamSprite2Arr[2].SetActive ( true );
			itemSpriteArr[2].SetActive ( true );
		} else {
			teamSprite1Arr[2].SetActive ( true );
			teamSprite2Arr[2].SetActive ( false );	
			itemSpriteArr[2].SetActive ( false );
		}

		//--------------tear4-------------------
		if (itemGetArr [3]) {
			teamSprite1Arr[3].SetActive ( false );
			teamSprite2Arr[3].SetActive ( true );
			itemSpriteArr[3].SetActive ( true );
		} else {
			teamSprite1Arr[3].SetActive ( true );
			teamSprite2Arr[3].SetActive ( false );	
			itemSpriteArr[3].SetActive ( false );
		}

		//--------------tear5-------------------
		//有以下4種可能

		//1. Item4和Item5都有
		if (itemGetArr [4] && itemGetArr [5] ) {
			// Items 4 and 5 share slot 8, and the slot changes to its equipped look only when both
			// are owned. For example, owning item 4 alone keeps teamSprite1Arr[8] but still shows
			// itemSpriteArr[4].
			teamSprite1Arr [8].SetActive (false);
			teamSprite2Arr [8].SetActive (true);
			itemSpriteArr [4].SetActive (true);
			itemSpriteArr [5].SetActive (true);
		//2. Item4有
		}else if ( itemGetArr [4] && !(itemGetArr [5]) ) {
			teamSprite1Arr [8].SetActive (true);
			teamSprite2Arr [8].SetActive (false);
			itemSpriteArr[4].SetActive ( true );
			itemSpriteArr[5].SetActive ( false );
		//3.Item5有
		}else if (itemGetArr [5] && !(itemGetArr [4])) {
			teamSprite1Arr [8].SetActive (true);
			teamSprite2Arr [8].SetActive (false);
			itemSpriteArr[5].SetActive ( true );
			itemSpriteArr[4].SetActive ( false );
			//4.都沒有
		} else {
			teamSprite1Arr [8].SetActive (true);
			teamSprite2Arr [8].SetActive (false);
			itemSpriteArr[4].SetActive( false );
			itemSpriteArr[5].SetActive( false );
		}
		//--------------tear6-------------------
		//1. Item6和Item7都有
		if (itemGetArr [6] && itemGetArr [7] ) {
			// Same two-item rule as above: items 6 and 7 share team slot 9.
			teamSprite1Arr [9].SetActive (false);
			teamSprite2Arr [9].SetActive (true);
			itemSpriteArr [6].SetActive (true);
			itemSpriteArr [7].SetActive (true);
			
			//2. item6有但item7沒有
		} else if ( itemGetArr [6] && !(itemGetArr [7]) ) {
			teamSprite1Arr [9].SetActive (true);
			teamSprite2Arr [9].SetActive (false);
			itemSpriteArr[6].SetActive ( true );
			itemSpriteArr[7].SetActive ( false );
		
			//3.Item7有但item6沒有
		} else if ( !(itemGetArr [6]) && itemGetArr [7]) {
			teamSprite1Arr [9].SetActive (true);
			teamSprite2Arr [9].SetActive (false);
			itemSpriteArr[6].SetActive ( false );
			itemSpriteArr[7].SetActive ( true );
			//4.都沒有
		} else {
			teamSprite1Arr [9].SetActive (true);
			teamSprite2Arr [9].SetActive (false);
			itemSpriteArr[6].SetActive( false );
			itemSpriteArr[7].SetActive( false );
		} 

		//--------------tear7-------------------
		//1. Item8有
		if (itemGetArr [8]) {
			// A single item drives this slot: item 8 maps to team slot 10.
			teamSprite1Arr [10].SetActive (false);
			teamSprite2Arr [10].SetActive (true);
			itemSpriteArr [8].SetActive (true);
			
			//2.Item8沒有
		} else {
			teamSprite1Arr[10].SetActive ( true );
			teamSprite2Arr[10].SetActive ( false );
			itemSpriteArr[8].SetActive( false );
		}
		//--------------tear8-------------------
		//1. Item9有
		if (itemGetArr [9]) {
			// Item 9 maps to team slot 11.
			teamSprite1Arr [11].SetActive (false);
			teamSprite2Arr [11].SetActive (true);
			itemSpriteArr [9].SetActive (true);
			
			//2.Item9沒有
		} else {
			teamSprite1Arr[11].SetActive ( true );
			teamSprite2Arr[11].SetActive ( false );
			itemSpriteArr[9].SetActive( false );
		}
		//--------------tear9-------------
		//有以下4種可能
		//1. Item10和Item11都有
		if (itemGetArr [10] && itemGetArr [11] ) {
			// Items 10 and 11 share team slot 12, and both must be owned for the equipped sprite.
			teamSprite1Arr [12].SetActive (false);
			teamSprite2Arr [12].SetActive (true);
			itemSpriteArr [10].SetActive (true);
			itemSpriteArr [11].SetActive (true);
			
			//2. Item10有
		} else if ( itemGetArr [10] && !(itemGetArr [11]) ) {
			teamSprite1Arr [12].SetActive (true);
			teamSprite2Arr [12].SetActive (false);
			itemSpriteArr[10].SetActive ( true );
			itemSpriteArr[11].SetActive ( false );
			
			//3.Item11有
		} else if (!(itemGetArr [10]) && itemGetArr [11]) {
			teamSprite1Arr [12].SetActive (true);
			teamSprite2Arr [12].SetActive (false);
			itemSpriteArr[10].SetActive ( false );
			itemSpriteArr[11].SetActive ( true );
			//4.都沒有
		} else {
			teamSprite1Arr [12].SetActive (true);
			teamSprite2Arr [12].SetActive (false);
			itemSpriteArr[10].SetActive( false );
			itemSpriteArr[11].SetActive( false );
		} 
		
		//--------------tear10-------------
		//有以下4種可能
		//1. Item12和Item13都有
		if (itemGetArr [12] && itemGetArr [13] ) {
			// Items 12 and 13 share team slot 13.
			teamSprite1Arr [13].SetActive (false);
			teamSprite2Arr [13].SetActive (true);
			itemSpriteArr [12].SetActive (true);
			itemSpriteArr [13].SetActive (true);
			
			//2. Item12有
		} else if ( itemGetArr [12] && !(itemGetArr [13]) ) {
			teamSprite1Arr [13].SetActive (true);
			teamSprite2Arr [13].SetActive (false);
			itemSpriteArr[12].SetActive ( true );
			itemSpriteArr[13].SetActive ( false );
			
			//3.Item13有
		} else if (!(itemGetArr [12]) && itemGetArr [13]) {
			teamSprite1Arr [13].SetActive (true);
			teamSprite2Arr [13].SetActive (false);
			itemSpriteArr[12].SetActive ( false );
			itemSpriteArr[13].SetActive ( true );
			//4.都沒有
		} else {
			teamSprite1Arr [13].SetActive (true);
			teamSprite2Arr [13].SetActive (false);
			itemSpriteArr[12].SetActive( false );
			itemSpriteArr[13].SetActive( false );
		} 
		//-------------tear11-------------
		//1. Item14和Item15都有
		if (itemGetArr [14] && itemGetArr [15] ) {
			// Items 14 and 15 share team slot 14.
			teamSprite1Arr [14].SetActive (false);
			teamSprite2Arr [14].SetActive (true);
			itemSpriteArr [14].SetActive (true);
			itemSpriteArr [15].SetActive (true);
			
			//2. Item14有
		} else if ( itemGetArr [14] && !(itemGetArr [15]) ) {
			teamSprite1Arr [14].SetActive (true);
			teamSprite2Arr [14].SetActive (false);
			itemSpriteArr[14].SetActive ( true );
			itemSpriteArr[15].SetActive ( false );
			
			//3.Item15有
		} else if (!(itemGetArr [14]) && itemGetArr [15]) {
			teamSprite1Arr [14].SetActive (true);
			teamSprite2Arr [14].SetActive (false);
			itemSpriteArr[14].SetActive ( false );
			itemSpriteArr[15].SetActive ( true );
			//4.都沒有
		} else {
			teamSprite1Arr [14].SetActive (true);
			teamSprite2Arr [14].SetActive (false);
			itemSpriteArr[14].SetActive( false );
			itemSpriteArr[15].SetActive( false );
		} 

		//-------------tear12-------------
		//1. Item16有
		if (itemGetArr [16]) {
			// Items 16 to 19 map to team slots 4 to 7, one item per slot.
			teamSprite1Arr [4].SetActive (false);
			teamSprite2Arr [4].SetActive (true);
			itemSpriteArr [16].SetActive (true);
			
			//2.Item16沒有
		} else {
			teamSprite1Arr[4].SetActive ( true );
			teamSprite2Arr[4].SetActive ( false );
			itemSpriteArr[16].SetActive( false );
		}
		//-------------tear13-------------
		//1. Item17有
		if (itemGetArr [17]) {
			teamSprite1Arr [5].SetActive (false);
			teamSprite2Arr [5].SetActive (true);
			itemSpriteArr [17].SetActive (true);
			
			//2.Item17沒有
		} else {
			teamSprite1Arr[5].SetActive ( true );
			teamSprite2Arr[5].SetActive ( false );
			itemSpriteArr[17].SetActive( false );
		}
		//-------------tear14-------------
		//1. Item18有
		if (itemGetArr [18]) {
			teamSprite1Arr [6].SetActive (false);
			teamSprite2Arr [6].SetActive (true);
			itemSpriteArr [18].SetActive (true);
			
			//2.Item18沒有
		} else {
			teamSprite1Arr[6].SetActive ( true );
			teamSprite2Arr[6].SetActive ( false );
			itemSpriteArr[18].SetActive( false );
		}
		//--------------tear15-------------
		//1. Item19有
		if (itemGetArr [19]) {
			teamSprite1Arr [7].SetActive (false);
			teamSprite2Arr [7].SetActive (true);
			itemSpriteArr [19].SetActive (true);
			
			//2.Item19沒有
		} else {
			teamSprite1Arr[7].SetActive ( true );
			teamSprite2Arr[7].SetActive ( false );
			itemSpriteArr[19].SetActive( false );
		}
	}


	//返回Home
	void goTitle() {
		// SceneManager.LoadScene switches scenes only after the current frame, so saveShop below
		// still runs and stores gold together with the unit and hero flags.
		SceneManager.LoadScene ("Title");
		saveShop ();
	}

	//=====================================================
	//==================InfoboxON=========================
	//=====================================================
	void goMyTeam() {
		// Each go* method activates one panel and hides the other four, including the gold panel
		// that init leaves untouched.
		MyHeroObject.SetActive ( false );
		MyTeamObject.SetActive (true);
		MyItemObject.SetActive (false);
		MyGoldObject.SetActive (false);
		MyUpgradeObject.SetActive (false);
	}
	
	void goMyHero() {
		MyHeroObject.SetActive ( true );
		MyTeamObject.SetActive (false);
		MyItemObject.SetActive (false);
		MyGoldObject.SetActive (false);
		MyUpgradeObject.SetActive (false);
	}
	
	void goMyItem() {
		MyHeroObject.SetActive ( false );
		MyTeamObject.SetActive (false);
		MyItemObject.SetActive (true);
		MyGoldObject.SetActive (false);
		MyUpgradeObject.SetActive (false);
	}
	
	void goMyGold() {
		MyHeroObject.SetActive ( false );
		MyTeamObject.SetActive (false);
		MyItemObject.SetActive (false);
		MyGoldObject.SetActive (true);
		MyUpgradeObject.SetActive (false);
	}

	void goMyUpgrade() {
		MyHeroObject.SetActive ( false );
		MyTeamObject.SetActive (false);
		MyItemObject.SetActive (false);
		MyGoldObject.SetActive (false);
		MyUpgradeObject.SetActive (true);
	}

	//=====================================================
	//==================ByGold=============================
	//=====================================================

	//===========BuyGold==============
	void buyGold700() {
		// Adds the pack to the balance, updates the label and saves the key gold at once. The
		// result box then stays visible until buyGoldInfoBoxRelese.
		goldAmount = goldAmount + 600;
		InfoGoldAmount.text = goldAmount.ToString ();
		PlayerPrefs.SetInt ("gold", goldAmount);
		gold700InfoBox.SetActive (true);
	}
	
	void buyGold1200() {
		goldAmount = goldAmount + 1200;
		InfoGoldAmount.text = goldAmount.ToString ();
		PlayerPrefs.SetInt ("gold", goldAmount);
		gold1200InfoBox.SetActive (true);
	}
	
	void buyGold2500() {
		goldAmount = goldAmount + 2500;
		InfoGoldAmount.text = goldAmount.ToString ();
		PlayerPrefs.SetInt ("gold", goldAmount);
		gold2500InfoBox.SetActive (true);
	}
	
	void buyGoldInfoBoxRelese() {
		// Hides all three result boxes, whichever one was shown.
		gold700InfoBox.SetActive (false);
		gold1200InfoBox.SetActive (false);
		gold2500InfoBox.SetActive (false);
	}
	
	//==============BuyUnit=======
	//購買Unit編號0
	void buyUnit00() {
		// Every unit handler follows this pattern. An unowned unit shows its price, blocks the
		// unit list and records its index for yes. An owned unit shows alreadyInfoBox instead, and
		// the list also stays blocked until alreadyInfoBoxRelease.
		if (!teamUnitIsActivityArr [0]) {
			InfoText.text = unitPrice [0].ToString ();
			buyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyingNum = 0;
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號1
	void buyUnit01() {
		if (!teamUnitIsActivityArr [1]) {
			InfoText.text = unitPrice [1].ToString ();
			buyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyingNum = 1;
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號2
	void buyUnit02() {
		if (!teamUnitIsActivityArr [2]) {
			InfoText.text = unitPrice [2].ToString ();
			buyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyingNum = 2;
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號3
	void buyUnit03() {
		if (!teamUnitIsActivityArr [3]) {
			InfoText.text = unitPrice [3].ToString ();
			buyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyingNum = 3;
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號4
	void buyUnit04() {
		if (!teamUnitIsActivityArr [4]) {
			InfoText.text = unitPrice [4].ToString ();
			buyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyingNum = 4;
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號5
	void buyUnit05() {
		if (!teamUnitIsActivityArr [5]) { 
			// Units 5 to 7 need LimitedStageNum of at least 15 before the buy box opens. For
			// example, a value of 20 passes here but shows stageLevelLowInfoBox for units 8 to 14.
			if (LimitedStageNum >= 15) {
				InfoText.text = unitPrice [5].ToString ();
				buyInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false;
				buyingNum = 5;
			} else {
				stageLevelLowInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false; 
			}
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號6
	void buyUnit06() {
		if (!teamUnitIsActivityArr [6]) {
			if (LimitedStageNum >= 15) {
				InfoText.text = unitPrice [6].ToString ();
				buyInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false;
				buyingNum = 6;
			} else {
				stageLevelLowInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false; 
			}
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號7
	void buyUnit07() {
		if (!teamUnitIsActivityArr [7]) {
			if (LimitedStageNum >= 15) {
				InfoText.text = unitPrice [7].ToString ();
				buyInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false;
				buyingNum = 7;
			} else {
				stageLevelLowInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false; 
			}
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號8
	void buyUnit08() {
		if (!teamUnitIsActivityArr [8]) {
			// Units 8 to 12 require LimitedStageNum of at least 30.
			if (LimitedStageNum >= 30) {
				InfoText.text = unitPrice [8].ToString ();
				buyInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false;
				buyingNum = 8;
			} else {
				stageLevelLowInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false; 
			}
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號9
	void buyUnit09() {
		if (!teamUnitIsActivityArr [9]) {
			if (LimitedStageNum >= 30) {
				InfoText.text = unitPrice [9].ToString ();
				buyInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false;
				buyingNum = 9;
			} else {
				stageLevelLowInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false; 
			}
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號10
	void buyUnit10() {
		if (!teamUnitIsActivityArr [10]) {
			if (LimitedStageNum >= 30) {
				InfoText.text = unitPrice [10].ToString ();
				buyInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false;
				buyingNum = 10;
			} else {
				stageLevelLowInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false; 
			}
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號11
	void buyUnit11() {
		if (!teamUnitIsActivityArr [11]) {
			if (LimitedStageNum >= 30) {
				InfoText.text = unitPrice [11].ToString ();
				buyInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false;
				buyingNum = 11;
			} else {
				stageLevelLowInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false; 
			}
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號12
	void buyUnit12() {
		if (!teamUnitIsActivityArr [12]) {
			if (LimitedStageNum >= 30) {
				InfoText.text = unitPrice [12].ToString ();
				buyInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false;
				buyingNum = 12;
			} else {
				stageLevelLowInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false; 
			}
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號13
	void buyUnit13() {
		if (!teamUnitIsActivityArr [13]) {
			// Units 13 and 14 require LimitedStageNum of at least 40.
			if (LimitedStageNum >= 40) {
				InfoText.text = unitPrice [13].ToString ();
				buyInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false;
				buyingNum = 13;
			} else {
				stageLevelLowInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false; 
			}
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號14
	void buyUnit14() {
		if (!teamUnitIsActivityArr [14]) {
			if (LimitedStageNum >= 40) {
				InfoText.text = unitPrice [14].ToString ();
				buyInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false;
				buyingNum = 14;
			} else {
				stageLevelLowInfoBox.SetActive (true);
				scrollableArea.GetComponent<BoxCollider>().enabled = false; 
			}
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}
	
	//購買Unit編號15
	void buyUnit15() {
		if (!teamUnitIsActivityArr [15]) {
			InfoText.text = unitPrice [15].ToString ();
			buyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyingNum = 15;
		} else {
			alreadyInfoBox.SetActive (true);
			scrollableArea.GetComponent<BoxCollider>().enabled = false; 
		}
	}



	//===========By Hero =======
	//購買hero編號0
	void buyHero00() {
		// Unlike the other handlers, this one writes activityHero0 = 1 as soon as the box opens,
		// before any confirmation.
		if ( !heroIsActivityArr [0] ) {
			heroInfoText.text = heroPrice [0].ToString ();
			buyHeroInfoBox.SetActive( true );
			heroScrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyingHeroNum = 0;
			PlayerPrefs.SetInt ("activityHero0", 1);
		} else {
			alreadyInfoBox.SetActive( true );
			heroScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買hero編號1
	void buyHero01() { 
		// Hero 1 costs 500, set in Start. A later confirmation goes through heroYes and buyHero.
		if ( !heroIsActivityArr [1] ) {
			heroInfoText.text = heroPrice [1].ToString ();
			buyHeroInfoBox.SetActive( true );
			heroScrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyingHeroNum = 1;
		} else {
			alreadyInfoBox.SetActive( true );
			heroScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
 

	
 
	//===========By Item =======
	//購買item編號0
	void buyItem00() {
		
		// Item handlers use the same pattern as the unit handlers, with no stage gate, the item
		// list's collider and itemBuyingNum.
		if ( !itemGetArr[0] ) {
			itemInfoText.text = itemPrice [0].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 0;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item號1
	void buyItem01() {
		if ( !itemGetArr[1] ) {
			itemInfoText.text = itemPrice [1].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 1;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號2
	void buyItem02() {
		if ( !itemGetArr[2] ) {
			itemInfoText.text = itemPrice [2].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 2;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號3
	void buyItem03() {
		if ( !itemGetArr[3] ) {
			itemInfoText.text = itemPrice [3].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 3;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號4
	void buyItem04() {
		if ( !itemGetArr[4] ) {
			itemInfoText.text = itemPrice [4].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 4;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號5
	void buyItem05() {
		if ( !itemGetArr[5] ) {
			itemInfoText.text = itemPrice [5].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 5;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號6
	void buyItem06() {
		if ( !itemGetArr[6] ) {
			itemInfoText.text = itemPrice [6].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 6;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號7
	void buyItem07() {
		if ( !itemGetArr[7] ) {
			itemInfoText.text = itemPrice [7].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 7;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號8
	void buyItem08() {
		if ( !itemGetArr[8] ) {
			itemInfoText.text = itemPrice [8].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 8;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}

	//購買item編號9
	void buyItem09() {
		if ( !itemGetArr[9] ) {
			itemInfoText.text = itemPrice [9].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 9;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號10
	void buyItem10() {
		if ( !itemGetArr[10] ) {
			itemInfoText.text = itemPrice [10].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 10;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號11
	void buyItem11() {
		if ( !itemGetArr[11] ) {
			itemInfoText.text = itemPrice [11].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 11;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號12
	void buyItem12() {
		if ( !itemGetArr[12] ) {
			itemInfoText.text = itemPrice [12].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 12;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item號13
	void buyItem13() {
		if ( !itemGetArr[13] ) {
			itemInfoText.text = itemPrice [13].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 13;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號14
	void buyItem14() {
		if ( !itemGetArr[14] ) {
			itemInfoText.text = itemPrice [14].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 14;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}

	//購買item編號15
	void buyItem15() {
		if ( !itemGetArr[15] ) {
			itemInfoText.text = itemPrice [15].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 15;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號16
	void buyItem16() {
		if ( !itemGetArr[16] ) {
			itemInfoText.text = itemPrice [16].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 16;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號17
	void buyItem17() {
		if ( !itemGetArr[17] ) {
			itemInfoText.text = itemPrice [17].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 17;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號18
	void buyItem18() {
		if ( !itemGetArr[18] ) {
			itemInfoText.text = itemPrice [18].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 18;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	//購買item編號19
	void buyItem19() {
		if ( !itemGetArr[19] ) {
			itemInfoText.text = itemPrice [19].ToString ();
			buyItemInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
			itemBuyingNum = 19;
		} else {
			alreadyInfoBox.SetActive( true );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = false;
		}
	}


	//已經購買過
	void alreadyInfoBoxRelease() {
		// Hides both the already-owned box and the stage-too-low box, since a unit handler can
		// open either one. It re-enables all three list colliders because it cannot tell which
		// list was blocked.
		alreadyInfoBox.SetActive( false );
		stageLevelLowInfoBox.SetActive( false );
		scrollableArea.GetComponent<BoxCollider>().enabled = true;
		heroScrollableArea.GetComponent<BoxCollider>().enabled = true;
		itemScrollableArea.GetComponent<BoxCollider>().enabled = true;
	}

	//點擊確認鈕 開始做確認動作
	void yes() {
		// Acts on whichever unit index the last unit handler recorded.
		buyUnit ( buyingNum );
	}
	
	void heroYes() {
		buyHero ( buyingHeroNum );
	}
	
	void itemYes() {
		buyItem (itemBuyingNum );
	}

	void buyItem( int num ) {
 
		// Checks ownership as well as gold, so an item that is already owned also ends in the
		// not-enough box. For example, with 60 gold and item 6 at 48, the balance drops to 12, the
		// sold label appears and the keys gold and item6 are saved. With 40 gold, the not-enough
		// box opens instead.
		if (goldAmount >= itemPrice [num] && itemGetArr [num] == false) {
			goldAmount = goldAmount - itemPrice [num];
			InfoGoldAmount.text = goldAmount.ToString ();
			itemGetArr[num] = true;
			buyItemInfoBox.SetActive ( false );
			itemScrollableArea.GetComponent<BoxCollider>().enabled = true;
			itemSupplyBoxArr[num].SetActive( false );
			itemSoldTextArr[num].SetActive( true );
			// Saves right away, so the purchase survives even if goTitle never runs.
			PlayerPrefs.SetInt ("gold", goldAmount);
			PlayerPrefs.SetInt ("item"+num , 1);
		} else {
			// The buy box closes, but the item list stays blocked until NotEnoughOkay re-enables
			// it.
			notEnoughInfoBox.SetActive ( true );
			buyItemInfoBox.SetActive ( false );
		}
	}
	
	void buyUnit( int num ) {
		// Same flow as buyItem, for units. For example, unit 3 costs 50, so 120 gold becomes 70,
		// the lock and price boxes hide, and activityUnit3 is stored as 1.
		if (goldAmount >= unitPrice [num] && teamUnitIsActivityArr [num] == false) {
			goldAmount = goldAmount - unitPrice [num];
			InfoGoldAmount.text = goldAmount.ToString ();
			LockBoxArr[num].SetActive (false);
			teamUnitIsActivityArr [num] = true; 
			buyInfoBox.SetActive ( false );
			scrollableArea.GetComponent<BoxCollider>().enabled = true;
			goldBox[num].SetActive( false );
			activityText[num].SetActive( true );
			PlayerPrefs.SetInt ("gold", goldAmount);
			PlayerPrefs.SetInt ("activityUnit"+num , 1);
		} else {
			notEnoughInfoBox.SetActive ( true );
			buyInfoBox.SetActive ( false );
		}
	}

	void buyHero( int num ) {
		// Same flow for heroes: hero 1 costs 500, so 650 gold leaves 150.
		if (goldAmount >= heroPrice [num] && heroIsActivityArr [num] == false) {
			goldAmount = goldAmount - heroPrice [num];
			InfoGoldAmount.text = goldAmount.ToString ();
			heroLockBoxArr[num].SetActive (false);
			heroIsActivityArr [num] = true; 
			buyHeroInfoBox.SetActive ( false );
			heroScrollableArea.GetComponent<BoxCollider>().enabled = true;
			heroGoldBox[num].SetActive( false );
			heroActivityText[num].SetActive( true );
			PlayerPrefs.SetInt ("gold", goldAmount);
			// The key written here is always activityHero1. saveShop later writes every hero's
			// flag by its own index.
			PlayerPrefs.SetInt ("activityHero1" , 1);
		} else {
			notEnoughInfoBox.SetActive ( true );
			buyHeroInfoBox.SetActive ( false );
		}
	}
	
	void BuyNo() {
		// Closes only the unit box, but re-enables both the unit and hero lists.
		buyInfoBox.SetActive ( false );
		scrollableArea.GetComponent<BoxCollider>().enabled = true;
		heroScrollableArea.GetComponent<BoxCollider>().enabled = true;
	}
	
	void BuyItemNo() {
		// Cancels an item purchase, leaving itemBuyingNum as it was.
		buyItemInfoBox.SetActive ( false );
		itemScrollableArea.GetComponent<BoxCollider>().enabled = true;
	}
	
	void BuyHeroNo() {
		// Cancels a hero purchase and unblocks the hero list.
		buyHeroInfoBox.SetActive ( false );
		heroScrollableArea.GetComponent<BoxCollider>().enabled = true;
	}

	//NotEnoughOkay
	void NotEnoughOkay() {
		// The not-enough box can come from the unit, hero or item path, so all three list
		// colliders are re-enabled here.
		notEnoughInfoBox.SetActive ( false );
		scrollableArea.GetComponent<BoxCollider>().enabled = true;
		heroScrollableArea.GetComponent<BoxCollider>().enabled = true;
		itemScrollableArea.GetComponent<BoxCollider>().enabled = true;
	}



	//========================================================
	//------------------設定關卡3的道具------------------------
	void setItem_goldBox1() {
		// Opens the confirmation for upgrade slot 3, priced at 100. If that upgrade is already
		// owned, nothing happens and no message appears.
		if (!upgradeArr [3]) { 
			upGradeScrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyUpgradeInfoBox.SetActive ( true );
			InfoUpgradePriceText.text = upgradePrice[3].ToString();
			UpgradeNum = 3;
		} else {

		}
	}


	//------------------設定關卡1--投幣機------------------------
	void setCoinMachine1() {
		// Upgrade slot 0, priced at 50. Once bought, tapping it does nothing.
		if (!upgradeArr [0]) {
			upGradeScrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyUpgradeInfoBox.SetActive (true);
			InfoUpgradePriceText.text = upgradePrice [0].ToString ();
			UpgradeNum = 0;
		} else {
			 
			
		}
	}
	//------------------設定關卡2--投幣機------------------------
	void setCoinMachine2() {
		// Upgrade slot 1, priced at 100.
		if (!upgradeArr [1]) {
			upGradeScrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyUpgradeInfoBox.SetActive (true);
			InfoUpgradePriceText.text = upgradePrice [1].ToString ();
			UpgradeNum = 1;
		} else {
			 
			
		}
	}

	//------------------設定關卡3--投幣機------------------------
	void setCoinMachine3() {
		// Upgrade slot 2, priced at 200.
		if (!upgradeArr [2]) {
			upGradeScrollableArea.GetComponent<BoxCollider>().enabled = false;
			buyUpgradeInfoBox.SetActive (true);
			InfoUpgradePriceText.text = upgradePrice [2].ToString ();
			UpgradeNum = 2;
		} else {
			 
			
		}
	}
	//---------升級事件開啟
	void upGradeYes() {
		// Passes the last slot picked by a set* handler.
		upGradeItem (UpgradeNum);
	}
	//-----------------升級事件關閉----取消升級
	void upGradeNo() {
		// Hides the upgrade box and unblocks the upgrade list, leaving UpgradeNum as it was.
		buyUpgradeInfoBox.SetActive (false);
		upGradeScrollableArea.GetComponent<BoxCollider>().enabled = true;
	}
	

	//升級機台並儲存
	void upGradeItem( int num ) {
		//============投幣機==========
		if (num == 0) {
			// Each branch does the same work for its own index. With enough gold, it charges,
			// saves gold and the key upgrade plus num, sets the flag and swaps the gold image for
			// the completed text. For example, num 2 with 250 gold leaves 50. When gold is short,
			// nothing changes and the box and the blocked list stay as they are.
			if (goldAmount >= upgradePrice [0] ) {
				 
				goldAmount = goldAmount - upgradePrice [0];
				InfoGoldAmount.text = goldAmount.ToString ();
				PlayerPrefs.SetInt ("gold", goldAmount);

				// Produces keys upgrade0 to upgrade3, the same keys that upgradeItemInit reads.
				string str = "upgrade" + num.ToString();
				PlayerPrefs.SetInt (str, 1);
				upgradeArr[num] = true;
				upGradeScrollableArea.GetComponent<BoxCollider>().enabled = true;
				buyUpgradeInfoBox.SetActive (false);
				InfoUpgradeCompliteTextArr[0].SetActive ( true );
				InfoUpgradeGoldImageArr[0].SetActive ( false );
			} else {

			}
			
		//---------------投幣機二--------------
		} else if (num == 1) {
			if (goldAmount >= upgradePrice [1] ) {
				 
				goldAmount = goldAmount - upgradePrice [1];
				InfoGoldAmount.text = goldAmount.ToString ();
				PlayerPrefs.SetInt ("gold", goldAmount);

				string str = "upgrade" + num.ToString();
				PlayerPrefs.SetInt (str, 1);
				upgradeArr[num] = true;
				upGradeScrollableArea.GetComponent<BoxCollider>().enabled = true;
				buyUpgradeInfoBox.SetActive (false);
				InfoUpgradeCompliteTextArr[1].SetActive ( true );
				InfoUpgradeGoldImageArr[1].SetActive ( false );
			} else {

			}
		
		//--------------投幣機三---------------
		} else if (num == 2) {
			if (goldAmount >= upgradePrice [2] ) {
 
				goldAmount = goldAmount - upgradePrice [2];
				InfoGoldAmount.text = goldAmount.ToString ();
				PlayerPrefs.SetInt ("gold", goldAmount);

				string str = "upgrade" + num.ToString();
				PlayerPrefs.SetInt (str, 1);
				upgradeArr[num] = true;
				upGradeScrollableArea.GetComponent<BoxCollider>().enabled = true;
				buyUpgradeInfoBox.SetActive (false);
				InfoUpgradeCompliteTextArr[2].SetActive ( true );
				InfoUpgradeGoldImageArr[2].SetActive ( false );
			} else {

			}	

			//===============item3===============================
		} else if (num == 3) {
			if (goldAmount >= upgradePrice [3] ) {
 
				goldAmount = goldAmount - upgradePrice [3];
				InfoGoldAmount.text = goldAmount.ToString ();
				PlayerPrefs.SetInt ("gold", goldAmount);

				string str = "upgrade" + num.ToString();
				PlayerPrefs.SetInt (str, 1);
				upgradeArr[num] = true;
				upGradeScrollableArea.GetComponent<BoxCollider>().enabled = true;
				buyUpgradeInfoBox.SetActive (false);
				InfoUpgradeCompliteTextArr[3].SetActive ( true );
				InfoUpgradeGoldImageArr[3].SetActive ( false );
			} else {

			}

		}else if (num == 4) {
		
		}
	}
	//升級機台資料讀取
	void upgradeItemInit() {
		// Uses a fixed count of 4 that matches upgradeArr's length, and keeps the same
		// stored-1-means-owned rule as init.
		for ( int i = 0; i < 4; i ++ ) {
			string str = "upgrade" + i.ToString();
			int upgradeNum = PlayerPrefs.GetInt(str);
			if ( upgradeNum == 1) {
				upgradeArr[i] = true;
			}else{
				upgradeArr[i] = false;
			}
		}
	}
	//設定UpgradeItem對應圖片
	void upgradeItemSetImage() {
		
		// Shows either the gold image or the completed text for each slot, so it must run after
		// the flags are loaded.
		for ( int i = 0; i < upgradeArr.Length; i ++ ) {
			if (upgradeArr[i]) {
				InfoUpgradeGoldImageArr[i].SetActive ( false );
				InfoUpgradeCompliteTextArr[i].SetActive ( true );
			}else {
				InfoUpgradeGoldImageArr[i].SetActive ( true );
				InfoUpgradeCompliteTextArr[i].SetActive ( false );
			}
		}
	}

	//===============================================
	// 儲存金幣、已開放的Unit和Hero
	void saveShop() {
		// Writes 1 or 0 for every unit and hero, including hero 0. Item and upgrade keys are not
		// written here because their purchase methods already save them.
		int heroNum = heroIsActivityArr.Length;
		int teamNum = teamUnitIsActivityArr.Length;
		
		// The balance is stored again here, although purchases and gold packs have already saved
		// it.
		PlayerPrefs.SetInt ("gold", goldAmount);
		
		for (int i = 0; i < teamNum; i ++ ) {
			int num = 0;
			if ( teamUnitIsActivityArr[i] ) {
				num = 1;
			} else {
				num = 0;
			}
			string str = "activityUnit" + i.ToString();
			PlayerPrefs.SetInt (str, num );
		}
		
		for ( int k = 0; k < heroNum; k ++ ) {
			int num = 0;
			if ( heroIsActivityArr[k] ) {
				num = 1;
			} else {
				num = 0;
			}
			string str = "activityHero" + k.ToString();
			PlayerPrefs.SetInt (str, num );
		}
	}
}
