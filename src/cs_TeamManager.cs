/*
 * Lets the player fill four team slots with unit types numbered 0 to 14, buy units with gold, and
 * pick a hero. Start reads the four slot choices from PlayerPrefs keys "team1" to "team4" (0 when
 * a key is absent), draws each one on its slot sprite, then sets buttonNum, which names the slot
 * the next selection method writes into. Selection methods store a unit index into that slot, and
 * save writes the four slots back to PlayerPrefs. costUnit indexes UnitPrice, IsTeamActivity and
 * teamSprite by the same unit number and spends myGoldAmount. goMyTeam and goMyHero switch panels
 * by moving them between y 0 and y 10.
 */
using UnityEngine;

public class cs_TeamManager : MonoBehaviour {
	
	//object
	public GameObject MyHeroObject;
	public GameObject MyTeamObject;
	public Transform readyText;
	public Transform selectTracktor;

	//tk2d
	public tk2dSprite[] teamSprite = new tk2dSprite[15];
	public tk2dSprite team1Sprite, team2Sprite, team3Sprite, team4Sprite;
	public tk2dSprite infoSprite;

	//number num 
	public bool[] IsTeamActivity = new bool[15];
	/// <summary>
	/// Price per unit index. Index 0 costs 0, and costUnit sets an entry to 0 once it is bought, so
	/// a 0 here means that unit can be unlocked for free.
	/// </summary>
	public int[] UnitPrice = 
		new int[]{0,5,7,10,20,35,35,50,60,75,100,200,250,300,320};
	public int buttonCheckNum = 0;
	/// <summary>
	/// Slot 1 to 4 that the next selection fills; any other value makes the selection methods
	/// change nothing.
	/// </summary>
	public int buttonNum = 0;
	/// <summary>
	/// Starts at 100 on every load, since nothing here reads or writes it through PlayerPrefs.
	/// </summary>
	private int myGoldAmount = 100;
	public int HeroNum = 0;
	public int team1 = 0, team2 = 0 , team3 = 0, team4 = 0;
	/// <summary>
	/// Unit index used by buyUnit. The setTeamNButton parameters share this name and hide it inside
	/// those methods.
	/// </summary>
	public int unitNum;

	//bool
	public bool IsSetTeam1 = false, IsSetTeam2 = false , IsSetTeam3 = false, IsSetTeam4 = false;
	public bool IsAllSet = false;

	//sound
	public AudioClip A_buyUnit;
	// Use this for initialization
	void Start () {
		// Slot sprites must be drawn before initialButtonNum, and buttonCheckNum is zeroed first
		// so that call always gets the same input.
		buttonCheckNum = 0;
		team1 = PlayerPrefs.GetInt("team1");
		team2 = PlayerPrefs.GetInt("team2");
		team3 = PlayerPrefs.GetInt("team3");
		team4 = PlayerPrefs.GetInt("team4");
		setTeam1Button(team1);
		setTeam2Button(team2);
		setTeam3Button(team3);
		setTeam4Button(team4);
		initialButtonNum();
		Debug.Log(myGoldAmount);
	}
	/// <summary>
	/// Maps a count of 4, 3 or 2 to slot 1, 2 or 3, and anything else to slot 4. Called from Start
	/// right after buttonCheckNum is set to 0, so that call always yields 4.
	/// </summary>
	void initialButtonNum(){
		if(buttonCheckNum == 4){
			buttonNum = 1;
		} else if(buttonCheckNum == 3){
			buttonNum = 2;
		} else if (buttonCheckNum == 2) {
			buttonNum = 3;
		} else {
			buttonNum = 4;
		}
	}
	void teamActivitySet(){
	}
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Turns a unit index into a sprite name; an index outside 0 to 14 matches no case and leaves
	/// the sprite as it was.
	/// </summary>
	void setTeam1Button(int unitNum){
		switch(unitNum){
		case 0:
			team1Sprite.SetSprite("Fork");
			break;
		case 1:
			team1Sprite.SetSprite("Bottle");
			break;		
		case 2:
			team1Sprite.SetSprite("BoxTank");
			break;
		case 3:
			team1Sprite.SetSprite("BoxBottle");
			break;		
		case 4:
			team1Sprite.SetSprite("Gun");
			break;
		case 5:
			team1Sprite.SetSprite("Dragon");
			break;
		case 6:
			team1Sprite.SetSprite("Tanker");
			break;
		case 7:
			team1Sprite.SetSprite("Anti_air_Tank");
			break;
		case 8:
			team1Sprite.SetSprite("Bloom");
			break;
		case 9:
			team1Sprite.SetSprite("Heli");
			break;
		case 10:
			team1Sprite.SetSprite("MSLR");
			break;
		case 11:
			team1Sprite.SetSprite("Stelth");
			break;
		case 12:
			team1Sprite.SetSprite("Howkeye");
			break;
		case 13:
			team1Sprite.SetSprite("BasicTank");
			break;
		case 14:
			team1Sprite.SetSprite("BasicHowitzer");
			break;				
		}
	}

	/// <summary>
	/// Same index-to-sprite mapping as setTeam1Button, applied to slot 2.
	/// </summary>
	void setTeam2Button(int unitNum){
		switch(unitNum){
		case 0:
			team2Sprite.SetSprite("Fork");
			break;
		case 1:
			team2Sprite.SetSprite("Bottle");
			break;		
		case 2:
			team2Sprite.SetSprite("BoxTank");
			break;
		case 3:
			team2Sprite.SetSprite("BoxBottle");
			break;		
		case 4:
			team2Sprite.SetSprite("Gun");
			break;
		case 5:
			team2Sprite.SetSprite("Dragon");
			break;
		case 6:
			team2Sprite.SetSprite("Tanker");
			break;
		case 7:
			team2Sprite.SetSprite("Anti_air_Tank");
			break;
		case 8:
			team2Sprite.SetSprite("Bloom");
			break;
		case 9:
			team2Sprite.SetSprite("Heli");
			break;
		case 10:
			team2Sprite.SetSprite("MSLR");
			break;
		case 11:
			team2Sprite.SetSprite("Stelth");
			break;
		case 12:
			team2Sprite.SetSprite("Howkeye");
			break;
		case 13:
			team2Sprite.SetSprite("BasicTank");
			break;
		case 14:
			team2Sprite.SetSprite("BasicHowitzer");
			break;				
		}
	}
	
	void setTeam3Button(int unitNum){
		switch(unitNum){
		case 0:
			team3Sprite.SetSprite("Fork");
			break;
		case 1:
			team3Sprite.SetSprite("Bottle");
			break;		
		case 2:
			team3Sprite.SetSprite("BoxTank");
			break;
		case 3:
			team3Sprite.SetSprite("BoxBottle");
			break;		
		case 4:
			team3Sprite.SetSprite("Gun");
			break;
		case 5:
			team3Sprite.SetSprite("Dragon");
			break;
		case 6:
			team3Sprite.SetSprite("Tanker");
			break;
		case 7:
			team3Sprite.SetSprite("Anti_air_Tank");
			break;
		case 8:
			team3Sprite.SetSprite("Bloom");
			break;
		case 9:
			team3Sprite.SetSprite("Heli");
			break;
		case 10:
			team3Sprite.SetSprite("MSLR");
			break;
		case 11:
			team3Sprite.SetSprite("Stelth");
			break;
		case 12:
			team3Sprite.SetSprite("Howkeye");
			break;
		case 13:
			team3Sprite.SetSprite("BasicTank");
			break;
		case 14:
			team3Sprite.SetSprite("BasicHowitzer");
			break;				
		}
	}
	
	void setTeam4Button(int unitNum){
		switch(unitNum){
		case 0:
			team4Sprite.SetSprite("Fork");
			break;
		case 1:
			team4Sprite.SetSprite("Bottle");
			break;		
		case 2:
			team4Sprite.SetSprite("BoxTank");
			break;
		case 3:
			team4Sprite.SetSprite("BoxBottle");
			break;		
		case 4:
			team4Sprite.SetSprite("Gun");
			break;
		case 5:
			team4Sprite.SetSprite("Dragon");
			break;
		case 6:
			team4Sprite.SetSprite("Tanker");
			break;
		case 7:
			team4Sprite.SetSprite("Anti_air_Tank");
			break;
		case 8:
			team4Sprite.SetSprite("Bloom");
			break;
		case 9:
			team4Sprite.SetSprite("Heli");
			break;
		case 10:
			team4Sprite.SetSprite("MSLR");
			break;
		case 11:
			team4Sprite.SetSprite("Stelth");
			break;
		case 12:
			team4Sprite.SetSprite("Howkeye");
			break;
		case 13:
			team4Sprite.SetSprite("BasicTank");
			break;
		case 14:
			team4Sprite.SetSprite("BasicHowitzer");
			break;				
		}
	}
	/// <summary>
	/// Slots go back to index 0, but the sprites show "empty" rather than unit 0's "Fork".
	/// buttonNum 1 makes the next selection start at the first slot.
	/// </summary>
	void reset(){
		team1 = 0;
		team2 = 0;
		team3 = 0;
		team4 = 0;
		team1Sprite.SetSprite("empty");
		team2Sprite.SetSprite("empty");
		team3Sprite.SetSprite("empty");
		team4Sprite.SetSprite("empty");
		buttonNum = 1;
	}
	/// <summary>
	/// Stores only the four slot indices; gold and purchased units are not written.
	/// </summary>
	void save(){
		PlayerPrefs.SetInt("team1", team1);
		PlayerPrefs.SetInt("team2", team2);
		PlayerPrefs.SetInt("team3", team3);
		PlayerPrefs.SetInt("team4", team4);
	}
	void goTitle(){
		Application.LoadLevel("Title");
	}
	/// <summary>
	/// The Vector2 values turn into Vector3 with z 0, so each panel's z is reset as well.
	/// </summary>
	void goMyTeam(){
		MyHeroObject.transform.position = new Vector2(0,10);
		MyTeamObject.transform.position = new Vector2(0,0);
	}
	void goMyHero(){
		MyHeroObject.transform.position = new Vector2(0,0);
		MyTeamObject.transform.position = new Vector2(0,10);
	}

	/// <summary>
	/// Uses the field unitNum, which must be set to 0 to 14 first, or the array lookups in costUnit
	/// throw.
	/// </summary>
	void buyUnit(){
		costUnit(unitNum);
	}

	void costUnit(int num){
		// Example: with 100 gold, unit 3 (price 10) passes this check, gold drops to 90, and
		// UnitPrice[3] becomes 0.
		if(!IsTeamActivity[num] && myGoldAmount >= UnitPrice[num]){
			IsTeamActivity[num] = true;
			teamSprite[num].color = new Color(255,255,255);
			myGoldAmount -= UnitPrice[num];
			// Zeroing the price sends later calls for this unit to the free branch below, so it is
			// never charged twice.
			UnitPrice[num] = 0;
			Debug.Log ("costUnit = " + UnitPrice[num]);
			GetComponent<AudioSource>().clip = A_buyUnit;
			GetComponent<AudioSource>().Play();
		} else if(UnitPrice[num] == 0){
			teamSprite[num].color = new Color(255,255,255);
			IsTeamActivity[num] = true;
			GetComponent<AudioSource>().clip = A_buyUnit;
			GetComponent<AudioSource>().Play();
		} else{
			// Example: with 90 gold, unit 10 (price 100) lands here and nothing changes.
			Debug.Log("costUnit wrong");
		}
	}

	/// <summary>
	/// The only selection method that also redraws its slot and moves on to the next one. With
	/// buttonNum 4 it fills slot 4 and sets buttonNum to 5, after which every selection does
	/// nothing.
	/// </summary>
	void forkTank(){
		if(buttonNum == 1){
			team1 = 0;
			setTeam1Button(team1);
		} else if (buttonNum ==2){
			team2 = 0;
			setTeam2Button(team2);
		} else if (buttonNum ==3) {
			team3 = 0;
			setTeam3Button(team3);
		} else if (buttonNum ==4) {
			team4 = 0;
			setTeam4Button(team4);
		} else {
			// Returning here keeps buttonNum from growing past an invalid value.
			return;
		}
		buttonNum++;
	}
	/// <summary>
	/// Writes index 1 into the current slot, leaving the slot sprite and buttonNum unchanged; the
	/// methods down to BasicHowitzer do the same with indices 2 to 14. All of them log the same
	/// text when buttonNum is out of range.
	/// </summary>
	void bottleTank(){
		if(buttonNum == 1){
			team1 = 1;
		} else if (buttonNum ==2){
			team2 = 1;
		} else if (buttonNum ==3) {
			team3 = 1;
		} else if (buttonNum ==4) {
			team4 = 1;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}

	/// <summary>
	/// Index 2, the value the slot switches draw as "BoxTank".
	/// </summary>
	void boxtank(){
		if(buttonNum == 1){
			team1 = 2;
		} else if (buttonNum ==2){
			team2 = 2;
		} else if (buttonNum ==3) {
			team3 = 2;
		} else if (buttonNum ==4) {
			team4 = 2;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}

	void threeWayTank(){
		if(buttonNum == 1){
			team1 = 3;
		} else if (buttonNum ==2){
			team2 = 3;
		} else if (buttonNum ==3) {
			team3 = 3;
		} else if (buttonNum ==4) {
			team4 = 3;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}

	void GunTank(){
		if(buttonNum == 1){
			team1 = 4;
		} else if (buttonNum ==2){
			team2 = 4;
		} else if (buttonNum ==3) {
			team3 = 4;
		} else if (buttonNum ==4) {
			team4 = 4;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}

	void Dragon(){
		if(buttonNum == 1){
			team1 = 5;
		} else if (buttonNum ==2){
			team2 = 5;
		} else if (buttonNum ==3) {
			team3 = 5;
		} else if (buttonNum ==4) {
			team4 = 5;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}

	void Tanker(){
		if(buttonNum == 1){
			team1 = 6;
		} else if (buttonNum ==2){
			team2 = 6;
		} else if (buttonNum ==3) {
			team3 = 6;
		} else if (buttonNum ==4) {
			team4 = 6;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}
	
	void AntiAirTank(){
		if(buttonNum == 1){
			team1 = 7;
		} else if (buttonNum ==2){
			team2 = 7;
		} else if (buttonNum ==3) {
			team3 = 7;
		} else if (buttonNum ==4) {
			team4 = 7;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}

	void bloom(){
		if(buttonNum == 1){
			team1 = 8;
		} else if (buttonNum ==2){
			team2 = 8;
		} else if (buttonNum ==3) {
			team3 = 8;
		} else if (buttonNum ==4) {
			team4 = 8;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}

	void heli(){
		if(buttonNum == 1){
			team1 = 9;
		} else if (buttonNum ==2){
			team2 = 9;
		} else if (buttonNum ==3) {
			team3 = 9;
		} else if (buttonNum ==4) {
			team4 = 9;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}
	
	void mslr(){
		if(buttonNum == 1){
			team1 = 10;
		} else if (buttonNum ==2){
			team2 = 10;
		} else if (buttonNum ==3) {
			team3 = 10;
		} else if (buttonNum ==4) {
			team4 = 10;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}

	void Stelth(){
		if(buttonNum == 1){
			team1 = 11;
		} else if (buttonNum ==2){
			team2 = 11;
		} else if (buttonNum ==3) {
			team3 = 11;
		} else if (buttonNum ==4) {
			team4 = 11;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}
	void Howkeye(){
		if(buttonNum == 1){
			team1 = 12;
		} else if (buttonNum ==2){
			team2 = 12;
		} else if (buttonNum ==3) {
			team3 = 12;
		} else if (buttonNum ==4) {
			team4 = 12;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}

	void BasicTank(){
		if(buttonNum == 1){
			team1 = 13;
		} else if (buttonNum ==2){
			team2 = 13;
		} else if (buttonNum ==3) {
			team3 = 13;
		} else if (buttonNum ==4) {
			team4 = 13;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}
	
	/// <summary>
	/// Index 14 is the highest that UnitPrice, the arrays and the sprite switches all cover.
	/// </summary>
	void BasicHowitzer(){
		if(buttonNum == 1){
			team1 = 14;
		} else if (buttonNum ==2){
			team2 = 14;
		} else if (buttonNum ==3) {
			team3 = 14;
		} else if (buttonNum ==4) {
			team4 = 14;
		} else {
			Debug.Log("bottleTank wrong number");
		}
	}

	/// <summary>
	/// myGoldAmount starts at 100 and costUnit only subtracts prices it has checked against it, so
	/// this test does not fail in practice.
	/// </summary>
	void setTracktor(){
		if(myGoldAmount >= 0){
			Vector2 p = selectTracktor.transform.position;
			p.x += 1;
			// Puts readyText 1 unit to the right of and 4.5 units above the selected hero; its z
			// becomes 0 when p is assigned back to a Vector3 position.
			p.y += 4.5f;
			readyText.transform.position = p;
			HeroNum = 1;
			// Stores the hero choice under "PlayerHeroNum" for later loads; HeroNum is always 1
			// here.
			PlayerPrefs.SetInt("PlayerHeroNum", HeroNum);
		}
	}
}
