/*
 * Runs one battle stage. At start it loads unit prefabs from Resources, places the hero and reads
 * the stage number, team picks and upgrades from PlayerPrefs, then runs a four-second countdown
 * before coin income begins. The player spends coins through button handlers to queue team units,
 * buy recovery, hero and station levels, and coin machines; Update turns finished cooldowns into
 * spawned units. An enemy AI ticks once a second: it rolls a goal (coin tower, new slot, tower
 * level or unit) and spends enemy coins through delayed coroutines that fill the enemy slots. Each
 * spawned unit gets a counter-based name recorded in teamArr or EnemyArr, which pause, resume and
 * stage clear use to find it again; clear and defeat write gold, kills and unlocked stages back to
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Several methods here are started by string name through InvokeRepeating, CancelInvoke or
/// StartCoroutine, so renaming one of them silently stops that call instead of failing to compile.
/// </summary>
public class cs_GameManager : MonoBehaviour {
    //stage
    int stageNum, limitedStageNum;
    /// <summary>
    /// killEnemyNum is the stage's kill total carried across plays (loaded in Start, saved by
    /// addEnemyKill), while currentKillEnemyNum counts only this run for the HUD. finalGoldNum is
    /// filled by itemSetting and paid out on leaving. teamCoinMachineNumber is the 0-3 machine tier
    /// picked in playerCoinMachineSetting.
    /// </summary>
    public int killEnemyNum, currentKillEnemyNum, finalGoldNum, finalResourceNum, goldBoxNum, teamCoinMachineNumber;
    /// <summary>
    /// stageFinish stops the clock and blocks a second stage clear. IsPause gates income, AI ticks,
    /// Update and most button handlers. Each IsEnemySlotN is true only while that enemy slot is
    /// built and idle; it drops to false while the slot builds a unit.
    /// </summary>
    public bool stageFinish, IsPause, IsEnemySlot1, IsEnemySlot2, IsEnemySlot3, IsEnemySlotAir;
    
    //coin
    public int HPRecoverlyCost, teamCoinAmount, EnemyCoinAmount;
    /// <summary>
    /// teamCoinLimited caps passive income: 200 at start, then 300, 500, 700, 900 and 1200 as coin
    /// machines are built, and lowered again when one is destroyed.
    /// </summary>
    int HPRecoverlyBasicCost = 50, MPRecoverlyCost = 50, teamCoinLimited = 200;
    /// <summary>
    /// Both speeds are InvokeRepeating intervals in seconds per coin, so a smaller value means
    /// faster income.
    /// </summary>
    public float teamCoinSpeed, enemyCoinSpeed;
    float teamBasicCoinSpeed = 0.6f;
    /// <summary>
    /// Each enemy coin tower level subtracts 0.17 from the current interval, so 0.8 becomes 0.63,
    /// then 0.46, then 0.29 seconds per coin.
    /// </summary>
    public float enemyBasicCoinSpeed = 0.8f;
    /// <summary>
    /// coinSpeedCost is copied from this base in Start and charged unchanged for every coin
    /// machine.
    /// </summary>
    int coinBasicSpeedCost = 100;
    int coinSpeedCost;
    /// <summary>
    /// coinSpeedLevel counts built coin machines: 0-4 choose the next machine's branch in
    /// makeCoinMachine and 5 is shown as MAX.
    /// </summary>
    public int coinSpeedLevel;
    int coinLimitedLevel;
    
    //skill
    public float currentSpecialTime, specialTime, fireDelayTime;
    public bool canSpecialSkill = true;

    //public
    public tk2dTextMesh killEnemyText;
    public tk2dTextMesh startMesh;
    public GameObject startMeshBox;
    public tk2dTextMesh coin;
    public tk2dTextMesh enemyCoin;
    public tk2dTextMesh coinSpeedLevelText;
    public tk2dTextMesh coinLimited;
    
    //shop and hud text
    public tk2dTextMesh HPRecoverlyCostText;
    public tk2dTextMesh coinSpeedCostText;
    public tk2dTextMesh stationLevelCostText;
    public tk2dTextMesh heroLevelCostText;
    public tk2dTextMesh heroLevelInfoText;
    public tk2dTextMesh stationLevelInfoText;
    public tk2dTextMesh moneyLevelInfoText;

    //component
    public Transform mkPoint;
    public Transform canonPoint;
    public GameObject mkUnitEFF;
    public GameObject setCanonEFF;
    public GameObject HPEFF;
    
    //prefab
    public GameObject Player;
    public GameObject gameOverBox;
    public GameObject clearBox;
    public GameObject pauseBox;
    public GameObject teamCanon;
    public GameObject coinMachine0;
    public GameObject coinMachine1;
    public GameObject coinMachine2;
    public GameObject coinMachine3;
    public GameObject coinMachineBasic;

    //enemy structure
    public GameObject enemy_coinMachine;
    public GameObject enemy_tower;
    public GameObject enemy_MKSlot1;
    public GameObject enemy_MKSlot2;
    public GameObject enemy_MKSlot3;
    public GameObject enemy_MKSlotAir;

    //sound
    public AudioClip ready, start, back_step1, S_resultMusic;
    public AudioClip S_stage8Boss;
    public AudioClip S_stage2;

    //Interface
    public bool IsGetCoin;
    public tk2dSlicedSprite specialButton;
    public tk2dSlicedSprite skillButton;
    public tk2dSlicedSprite InterfaceHPBar; 
    /// <summary>
    /// The HP bar's width is HP divided by startHP; HP is set to startHP in Start.
    /// </summary>
    public float HP, startHP, HPBarNum;
    public tk2dTextMesh interfaceHPText;
    /// <summary>
    /// gameTimeMin and gameTimeSec form the stage clock; gameTimeSec holds the fractional seconds
    /// of the current minute.
    /// </summary>
    public int gameTimeMin;
    public float gameTimeSec;
    public tk2dTextMesh gameTimeTextSec, gameTimeTextMin, SkillTime;
    public GameObject SpecialTime;
    /// <summary>
    /// Full cooldown of each of the six unit buttons, taken from coolTimeArr for the chosen unit
    /// and shortened by station upgrades (buttons 1-4 only).
    /// </summary>
    private float basicButton1CoolTime, basicButton2CoolTime, basicButton3CoolTime, basicButton4CoolTime, basicButton5CoolTime, basicButton6CoolTime;
    /// <summary>
    /// Remaining cooldown per button. Zero means idle; a value above zero is counting down, and
    /// dropping below zero spawns the unit.
    /// </summary>
    private float button1CoolTime, button2CoolTime, button3CoolTime, button4CoolTime, button5CoolTime, button6CoolTime;
    /// <summary>
    /// Red overlays whose vertical scale shows the fraction of cooldown left.
    /// </summary>
    public GameObject button1CoolTimeRed, button2CoolTimeRed, button3CoolTimeRed, button4CoolTimeRed, button5CoolTimeRed, button6CoolTimeRed;  
    /// <summary>
    /// Set when a button's unit is bought and cleared when that unit spawns, so each button holds
    /// at most one queued unit.
    /// </summary>
    bool IsButton1CoolTime;
    bool IsButton2CoolTime;
    bool IsButton3CoolTime;
    bool IsButton4CoolTime;
    bool IsButton5CoolTime;
    bool IsButton6CoolTime;

    //wrongBox
    public GameObject wrongBox;
    public tk2dTextMesh wrongText;

    //clearBox
    public tk2dTextMesh clearGoldNumText, bossGoldNumText, newStageBonusNumText;
    
    //IngameTeamHPandMPbutton
    public GameObject interfack_HPicon;
    public GameObject interfack_MPicon;
    public GameObject button5;
    public GameObject button6;
    public GameObject button5_close;
    public GameObject button6_colse;
    /// <summary>
    /// True from a recovery purchase until HPButtonFinish or MPButtonFinish clears it, blocking a
    /// second purchase meanwhile.
    /// </summary>
    bool IsHPRecoverly, IsMPRecoverly;
    
    /// <summary>
    /// EnemyNum and teamNum step by 5 per spawn and give each unit a distinct name suffix;
    /// EnemyArrNum and teamArrNum are the write positions in EnemyArr and teamArr.
    /// </summary>
    int EnemyNum, EnemyArrNum, teamNum, teamArrNum;

    //TEAM UNIT
    public Transform MKPoint_ground, MKPoint_Air;
    public GameObject hero_tractor;
    public GameObject hero_sportsCar;  
    public GameObject enemy1, enemy1_att;
    public GameObject enemy2, enemy2_att, enemy2_def;
    public GameObject enemySelfBoom;
    public GameObject enemyTanker1, enemyTanker2, enemyTanker2_att;
    public GameObject enemyUFO1, enemyUFO2;
    public GameObject enemyMoterHelp;
    public GameObject goldEnemy;
	
    //TEAM STATION
    public GameObject teamStation;
    
    //GOLD BOX
    public GameObject goldBox;

    //STATION LEVEL
    int heroLevel;
    /// <summary>
    /// Hero upgrade costs, set in Start through setHeroLevel as 120, 250 and 400.
    /// </summary>
    int heroLevel_1_Cost, heroLevel_2_Cost, heroLevel_3_Cost;
    int stationLevel;
    /// <summary>
    /// Station upgrade costs, set in Start through setStationLevel as 50, 100 and 200.
    /// </summary>
    int stationLevel_1_Cost, stationLevel_2_Cost, stationLevel_3_Cost;

    //ENEMY AI	
    public int EnemyAITypeNum;
    /// <summary>
    /// EnemyCoinSpeedLevelNum starts at 0 and the slot and tower counters at 1; each rises by one
    /// when its 30-second build finishes.
    /// </summary>
    public int EnemyCoinSpeedLevelNum;
    public int EnemySlotLevelNum;
    public int EnemyTowerLevelNum;
    /// <summary>
    /// Build-in-progress flags: while one is true the AI cannot start a second build of the same
    /// kind.
    /// </summary>
    public bool IsEnemyCoinSpeedLevel;
    public bool IsEnemySlotLevel;
    public bool IsEnemyTowerLevel;
    /// <summary>
    /// Once true, every AI tick returns at once, so no enemy building or unit production is
    /// started.
    /// </summary>
    public bool BossTurn;
    /// <summary>
    /// Current AI goal; 0 means none, and the next tick rolls a new one.
    /// </summary>
    public int currentMKNumber;
    /// <summary>
    /// Enemy build costs, set to 50, 50 and 100 in setEnemyStructure and charged the same at each
    /// level.
    /// </summary>
    int enemyCoinUpgradeCost;
    int enemySlotUpgradeCost;
    int enemyTowerUpgradeCost;
    
    //UNIT MAKER
    public GameObject MkEnemy1, MkEnemy2, MkEnemy3, MkEnemyAir;
    /// <summary>
    /// Each entry is an index into teamUnitArray, unitCoinPrice and coolTimeArr, read from
    /// PlayerPrefs "team0Num".."team5Num" in gameInitialize. It must stay within 0-14 for those
    /// lookups.
    /// </summary>
    public int[] selectTeam = new int[6];
    /// <summary>
    /// Enemy unit picked by mkEnemyUnit, indexing enemyGameObjectArray, enemyUnitCoinPrice and
    /// enemyUnitcoolTimeArr; failed spawns set it to 100.
    /// </summary>
    public int enemyMakeUnitNumber;
    
    //SLOT STRUCTURE EFFECT
    public GameObject EFF_structure;
    public GameObject EFF_enemyStructure_tower;
    public GameObject EFF_enemyStructure_coinTower;
    public GameObject EFF_enemyStructure_slot1;
    public GameObject EFF_enemyStructure_slot2;
    public GameObject EFF_enemyStructure_slot3;
    public GameObject EFF_enemyStructure_airSlot;
    public GameObject EFF_enemyUnitMake;
    public GameObject EFF_enemyUnitMakeSlot1;
    public GameObject EFF_enemyUnitMakeSlot2;
    public GameObject EFF_enemyUnitMakeSlot3;
    public GameObject EFF_enemyUnitMakeSlotAir;
    /// <summary>
    /// Per-stage caps from setEnemyLevelToStage; a build is only started while its level counter is
    /// below the cap.
    /// </summary>
    public int enemySlotLevel_MAX;
    public int enemyTowerLevel_MAX;
    public int enemyCoinTowerLevel_MAX;
    
    
    //SHOP UNIT
    public tk2dSprite[] teamSprite = new tk2dSprite[6];
    public tk2dTextMesh[] teamPriceText = new tk2dTextMesh[6];
    public tk2dTextMesh[] teamName = new tk2dTextMesh[6];
    private string[] teamNameArray = new string[] {"forkTank", "bottleTank", "boxTank", "3HeadTank", "shieldTank", "sniperTank", "bazooTank", "doubleTank", "gunTank", "dragonTank", "bearTank", "archerfishTank", "bloom", "heli", "mslr"};
    /// <summary>
    /// Coins charged when a team unit is bought, indexed by unit number; unit 8 costs 150.
    /// </summary>
    int[] unitCoinPrice = new int[] {20, 25, 50, 50, 55, 70, 60, 80, 150, 200, 180, 90, 200, 200, 300};
    /// <summary>
    /// Coins the AI pays per enemy unit, indexed by enemy unit number; unit 3 costs 75.
    /// </summary>
    int[] enemyUnitCoinPrice = new int[] {15, 20, 40, 75, 75, 150, 180, 180, 200, 220, 200, 200, 200, 200, 200};
    /// <summary>
    /// Team prefabs filled in loadingChar, in the same order as unitCoinPrice and the names in
    /// gameInitialize's switch.
    /// </summary>
    public GameObject[] teamUnitArray = new GameObject[15];
    /// <summary>
    /// Seconds from buying a team unit to its spawn, indexed by unit number.
    /// </summary>
    private float[] coolTimeArr = new float[] {5f, 6.5f, 8f, 8f, 9f, 9f, 9f, 9f, 13f, 15f, 13f, 15f, 15f, 15f, 15f, 0f};
    /// <summary>
    /// Seconds an enemy slot waits between paying and spawning, indexed by enemy unit number.
    /// </summary>
    private float[] enemyUnitcoolTimeArr = new float[] { 5f, 6.5f, 8f, 8f, 9f, 9f, 9f, 9f, 13f, 15f, 13f, 15f, 15f, 15f, 15f, 0f };
    

    /// <summary>
    /// Cleared while the cannon reloads or a skill runs; fireButtonClick fires only while it is
    /// true.
    /// </summary>
    bool playerFireReady = true;

    //ARR
    // Names of spawned enemies from slot 1 on; it starts with 100 names and grows by 100 when full.
    public string[] EnemyArr = new string[100];
    /// <summary>
    /// Names of spawned team units, written at teamArrNum and then incremented. Slot 0 is used, and
    /// the array holds 100 names, then grows by 100 at a time.
    /// </summary>
    public string[] teamArr = new string[100];

    //ENEMY STATION AI
    float enemyAIstartTime = 1f;
    float enemyAIrepeatRate = 1f;

    /// <summary>
    /// Enemy prefab table filled at indexes 0-10 in loadingChar; 8 and 9 are the units startMKEnemy
    /// sends to the air slot.
    /// </summary>
    GameObject[] enemyGameObjectArray = new GameObject[15];

    //ENEMY AI
    public int enemySlotAirMKUnitNum = 100;
    public int enemySlot1MKUnitNum = 100;
    public int enemySlot2MKUnitNum = 100;
    public int enemySlot3MKUnitNum = 100;

    /// <summary>
    /// Order matters: prefabs load before the hero spawns, stageNum is read before anything that
    /// depends on the stage, and the enemy structures exist before the AI's first tick one second
    /// later.
    /// </summary>
    void Start () {
        loadingChar();

        stageNum = PlayerPrefs.GetInt("currentStage");
        limitedStageNum = PlayerPrefs.GetInt("limitedStageNum");
        
        // GameObject.Find only returns active objects, so these spawn points must be active in the
        // scene; the air point is where gold enemies appear.
        MKPoint_Air = GameObject.Find("airPoint").transform;
        MKPoint_ground = GameObject.Find("groundPoint").transform;
        
        heroSet();        
        // Gives the AI its starting coins by stage band before its first tick.
        setEnemyCoinAmount();

        // The fifth and sixth unit buttons open from stage 40 and stage 50, swapping their closed
        // covers for the live buttons.
        if(stageNum >= 50) {
            button6_colse.SetActive(false);
            button6.SetActive(true);
        }

        if(stageNum >= 40) {
            button5_close.SetActive(false);
            button5.SetActive(true);
        }
        
        //init
        stageFinish = false;
        // Loading the stored total means the item odds in itemRandomNum count kills from earlier
        // plays of the stage as well.
        killEnemyNum = PlayerPrefs.GetInt("stage"+stageNum+"KillEnemy");
        currentKillEnemyNum = 0;
        teamCoinSpeed = teamBasicCoinSpeed;
        enemyCoinSpeed = enemyBasicCoinSpeed;
        coinSpeedCost = coinBasicSpeedCost;
        coinSpeedCostText.text = coinSpeedCost.ToString();
        HPRecoverlyCost = HPRecoverlyBasicCost;
        // Player receives most hero messages sent below, so it must be found before any button or
        // the countdown uses it.
        Player = GameObject.FindGameObjectWithTag("Player");
        gameOverBox.SetActive(false);

        // The coroutine runs gameInitialize synchronously up to its first yield, so selectTeam and
        // the button cooldowns are set before Start continues.
        StartCoroutine("StartCount");

        HP = startHP;
        // Hero and station upgrades begin at level 0; the first costs are shown on the shop labels
        // just below.
        setHeroLevel(0, 120, 250, 400);
        setStationLevel(0, 50, 100, 200);
        stationLevelCostText.text = stationLevel_1_Cost.ToString();
        heroLevelCostText.text = heroLevel_1_Cost.ToString();

        // Team and Enemy layers collide with each other, units of the same side pass through each
        // other, and team units pass through TeamShield.
        Physics2D.IgnoreLayerCollision( LayerMask.NameToLayer("Team"), LayerMask.NameToLayer("Enemy"), false);
        Physics2D.IgnoreLayerCollision( LayerMask.NameToLayer("Team"), LayerMask.NameToLayer("Team"), true);
        Physics2D.IgnoreLayerCollision( LayerMask.NameToLayer("Enemy"), LayerMask.NameToLayer("Enemy"), true);
        Physics2D.IgnoreLayerCollision( LayerMask.NameToLayer("Team"), LayerMask.NameToLayer("TeamShield"), true);

        // Must run after stageNum is read, because it sets the per-stage build caps.
        setEnemyStructure();
        setEnemyStationAI();

        // Picks the coin machine prefab that makeCoinMachine will build.
        playerCoinMachineSetting();
    }

    /// <summary>
    /// Places a gold box at the given position when the stored upgrade3 flag equals 1.
    /// </summary>
    private void playerItemSetting() {
        goldBoxNum = PlayerPrefs.GetInt("upgrade3");
        if (goldBoxNum == 1) {
            Vector2 POS = new Vector2(8f,12.5f);
            Instantiate(goldBox, POS, Quaternion.identity);
        }
    }

    /// <summary>
    /// The highest owned upgrade wins: upgrade2 gives tier 3, else upgrade1 gives tier 2, else
    /// upgrade0 gives tier 1, else tier 0. For example a=1, b=0, c=0 picks coinMachine1 and tier 1.
    /// </summary>
    private void playerCoinMachineSetting() {
        int a = PlayerPrefs.GetInt("upgrade0");
        int b = PlayerPrefs.GetInt("upgrade1");
        int c = PlayerPrefs.GetInt("upgrade2");

        if (c == 1) {
            coinMachineBasic = coinMachine3;
            teamCoinMachineNumber = 3;
        }
        else if (c != 1  && b == 1){
            coinMachineBasic = coinMachine2;
            teamCoinMachineNumber = 2;
        }
        else if (b != 1 && a == 1) {
            coinMachineBasic = coinMachine1;
            teamCoinMachineNumber = 1;
        }
        else {
            coinMachineBasic = coinMachine0;
            teamCoinMachineNumber = 0;
        }
    }

    /// <summary>
    /// Finds the enemy base parts by name, leaves only the tower and slot 1 active, resets the AI's
    /// level counters and costs, and creates a hidden construction effect at each part for the
    /// build coroutines to show.
    /// </summary>
    private void setEnemyStructure() {
        // These lookups must come before SetActive(false), since GameObject.Find cannot find
        // inactive objects afterwards.
        enemy_coinMachine = GameObject.Find("enemy_coinMachine");
        enemy_tower = GameObject.Find("enemy_tower");
        enemy_MKSlot1 = GameObject.Find("MKSlot1");
        enemy_MKSlot2 = GameObject.Find("MKSlot2");
        enemy_MKSlot3 = GameObject.Find("MKSlot3");
        enemy_MKSlotAir = GameObject.Find("MKSlotAir");

        enemy_coinMachine.SetActive(false);
        enemy_tower.SetActive(true);
        enemy_MKSlot1.SetActive(true);
        enemy_MKSlot2.SetActive(false);
        enemy_MKSlot3.SetActive(false);
        enemy_MKSlotAir.SetActive(false);

        // Reads stageNum, so stageNum has to be set before this method runs.
        setEnemyLevelToStage();

        // Slot 1 starts built, which is why the slot and tower counters start at 1 rather than 0.
        IsEnemySlot1 = true;
        EnemySlotLevelNum = 1;
        EnemyTowerLevelNum = 1;
        EnemyCoinSpeedLevelNum = 0;
        enemyCoinUpgradeCost = 50;
        enemySlotUpgradeCost = 50;
        enemyTowerUpgradeCost = 100;

        EFF_enemyStructure_tower = Instantiate(EFF_structure, enemy_tower.transform.position, Quaternion.identity) as GameObject;
        EFF_enemyStructure_coinTower = Instantiate(EFF_structure, enemy_coinMachine.transform.position, Quaternion.identity) as GameObject;
        
        Vector3 POS = enemy_MKSlot1.transform.position;
        // Ground slot effects sit 0.9 units below the slot; the air slot's effects use its
        // position unchanged.
        POS.y = POS.y - 0.9f;
        EFF_enemyStructure_slot1 = Instantiate(EFF_structure, POS, Quaternion.identity) as GameObject;
        EFF_enemyUnitMakeSlot1 = Instantiate(EFF_enemyUnitMake, POS, Quaternion.identity) as GameObject;

        POS = enemy_MKSlot2.transform.position;
        POS.y = POS.y - 0.9f;
        EFF_enemyStructure_slot2 = Instantiate(EFF_structure, POS, Quaternion.identity) as GameObject;
        EFF_enemyUnitMakeSlot2 = Instantiate(EFF_enemyUnitMake, POS, Quaternion.identity) as GameObject;
        
        POS = enemy_MKSlot3.transform.position;
        POS.y = POS.y - 0.9f;
        EFF_enemyStructure_slot3 = Instantiate(EFF_structure, POS, Quaternion.identity) as GameObject;
        EFF_enemyUnitMakeSlot3 = Instantiate(EFF_enemyUnitMake, POS, Quaternion.identity) as GameObject;
        
        EFF_enemyStructure_airSlot = Instantiate(EFF_structure, enemy_MKSlotAir.transform.position, Quaternion.identity) as GameObject;
        EFF_enemyUnitMakeSlotAir = Instantiate(EFF_enemyUnitMake, enemy_MKSlotAir.transform.position, Quaternion.identity) as GameObject;

        // All effects start hidden; the source EFF_structure is hidden as well after being copied.
        EFF_structure.SetActive(false);
        EFF_enemyStructure_tower.SetActive(false);
        EFF_enemyStructure_coinTower.SetActive(false);
        EFF_enemyStructure_slot1.SetActive(false);
        EFF_enemyStructure_slot2.SetActive(false);
        EFF_enemyStructure_slot3.SetActive(false);
        EFF_enemyStructure_airSlot.SetActive(false);
        EFF_enemyUnitMakeSlot1.SetActive(false);
        EFF_enemyUnitMakeSlot2.SetActive(false);
        EFF_enemyUnitMakeSlot3.SetActive(false);
        EFF_enemyUnitMakeSlotAir.SetActive(false);
    }

    /// <summary>
    /// Stores the hero level and the three costs that setHeroLevelButton charges in order.
    /// </summary>
    private void setHeroLevel(int level, int cost1, int cost2, int cost3) {
        heroLevel = level;
        heroLevel_1_Cost = cost1;
        heroLevel_2_Cost = cost2;
        heroLevel_3_Cost = cost3;
    }
    /// <summary>
    /// Stores the station level and the three costs that setCoolTimeUpgrade charges in order.
    /// </summary>
    private void setStationLevel(int level, int cost1, int cost2, int cost3) {
        stationLevel = level;
        stationLevel_1_Cost = cost1;
        stationLevel_2_Cost = cost2;
        stationLevel_3_Cost = cost3;
    }

    /// <summary>
    /// The stored choice 0 spawns the tractor and 1 the sports car; any other value spawns no hero.
    /// </summary>
    private void heroSet() {
        int heroNum = PlayerPrefs.GetInt("player_heroSelectNum");
        if(heroNum == 0) {
            Vector3 POS = new Vector3(5.2f, 3.8f, 0);
            Instantiate(hero_tractor, POS, Quaternion.identity);
        }
        else if(heroNum == 1) {
            Vector3 POS = new Vector3(5.2f, 3.5f, 0);
            Instantiate(hero_sportsCar, POS, Quaternion.identity);
        }
    }

    private void loadingChar() {
        // Resources.Load returns null for a missing path, and the as-cast then leaves the field
        // null.
        hero_tractor = Resources.Load("Prefab/Hero_Tracktor") as GameObject;
        hero_sportsCar = Resources.Load("Prefab/Hero_SportsCar") as GameObject;

        enemy1 = Resources.Load("Prefab/pf_Enemy1") as GameObject;
        enemy1_att = Resources.Load("Prefab/pf_Enemy1_Attack") as GameObject;

        enemy2 = Resources.Load("Prefab/pf_Enemy2") as GameObject;
        enemy2_att = Resources.Load("Prefab/pf_Enemy2_Attack") as GameObject;
        enemy2_def = Resources.Load("Prefab/pf_Enemy2_Defence") as GameObject;

        enemySelfBoom = Resources.Load("Prefab/pf_Enemy_Stick") as GameObject;

        enemyTanker1 = Resources.Load("Prefab/pf_EnemyTanker") as GameObject;
        enemyTanker2 = Resources.Load("Prefab/pf_EnemyTanker2") as GameObject;
        enemyTanker2_att = Resources.Load("Prefab/pf_EnemyTanker2Attack") as GameObject;

        enemyUFO1 = Resources.Load("Prefab/pf_EnemyUFO1") as GameObject;
        enemyUFO2 = Resources.Load("Prefab/pf_UFO2") as GameObject;

        enemyMoterHelp = Resources.Load("Prefab/pf_motherShipHelper") as GameObject;

        // The enemy table's order is what the slot coroutines index by enemy unit number, and it
        // lines up with enemyUnitCoinPrice and enemyUnitcoolTimeArr.
        enemyGameObjectArray[0] = enemy1;
        enemyGameObjectArray[1] = enemy1_att;
        enemyGameObjectArray[2] = enemy2;
        enemyGameObjectArray[3] = enemy2_def;
        enemyGameObjectArray[4] = enemySelfBoom;
        enemyGameObjectArray[5] = enemyTanker1;
        enemyGameObjectArray[6] = enemyTanker2;
        enemyGameObjectArray[7] = enemyTanker2_att;
        enemyGameObjectArray[8] = enemyUFO1;
        enemyGameObjectArray[9] = enemyUFO2;
        enemyGameObjectArray[10] = enemyMoterHelp;

        goldEnemy = Resources.Load("Prefab/pf_goldEnemy") as GameObject;

        // Index order here must match unitCoinPrice, coolTimeArr and the case numbers in
        // gameInitialize.
        teamUnitArray[0] = Resources.Load("Prefab/pf_fork") as GameObject;
        teamUnitArray[1] = Resources.Load("Prefab/pf_Bottle") as GameObject;
        teamUnitArray[2] = Resources.Load("Prefab/pf_BoxTank") as GameObject;
        teamUnitArray[3] = Resources.Load("Prefab/pf_BoxBottle") as GameObject;
        teamUnitArray[4] = Resources.Load("Prefab/pf_ShieldTank") as GameObject;
        teamUnitArray[5] = Resources.Load("Prefab/pf_SniperTank") as GameObject;
        teamUnitArray[6] = Resources.Load("Prefab/pf_bazooTank") as GameObject;
        teamUnitArray[7] = Resources.Load("Prefab/pf_doublebazooTank") as GameObject;
        teamUnitArray[8] = Resources.Load("Prefab/pf_GunTank") as GameObject;
        teamUnitArray[9] = Resources.Load("Prefab/pf_DragonTank") as GameObject;
        teamUnitArray[10] = Resources.Load("Prefab/pf_Tanker") as GameObject;	
        teamUnitArray[11] = Resources.Load("Prefab/pf_archerFish") as GameObject;
        teamUnitArray[12] = Resources.Load("Prefab/pf_bloom") as GameObject;
        teamUnitArray[13] = Resources.Load("Prefab/pf_Heli") as GameObject;
        teamUnitArray[14] = Resources.Load("Prefab/pf_mslr") as GameObject;

        coinMachine0 = Resources.Load("Prefab/pf_coinMachine1") as GameObject;
        coinMachine1 = Resources.Load("Prefab/pf_coinMachine2") as GameObject;
        coinMachine2 = Resources.Load("Prefab/pf_coinMachine3") as GameObject;
        coinMachine3 = Resources.Load("Prefab/pf_coinMachine5") as GameObject;

        goldBox = Resources.Load("Prefab/pf_goldBox") as GameObject;
    }

    /// <summary>
    /// Countdown of four one-second steps (3, 2, Ready, start), each playing a clip; only after it
    /// do coin income, the hero and the stage music begin, though the AI has been ticking since one
    /// second in.
    /// </summary>
    private IEnumerator StartCount()
    {
        gameInitialize();
        startMesh.text = "3";
        GetComponent<AudioSource>().clip = ready;
		GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(1f);
        startMesh.text = "2";
        GetComponent<AudioSource>().clip = ready;
		GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(1f);
        startMesh.text = "Ready!!";
        GetComponent<AudioSource>().clip = ready;
		GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(1f);
        startMesh.text = "start!!!";
        GetComponent<AudioSource>().clip = start;
		GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(1f);
        // Hiding the countdown and starting both coin timers happen together, so neither side
        // earns passive coins during the countdown.
        startMeshBox.SetActive(false);
        startGetCoin();
        startEnemyGetCoin();
        Player.SetActive(true);
        // Stage 0 gets no stage music.
        if(stageNum != 0) {
            backGroundMusic();
        }
        apperaGoldBox();
    }

    /// <summary>
    /// With upgrade3 equal to 1, drops a gold box at (8, 10) and sends it the number 100 through
    /// setNumber.
    /// </summary>
    private void apperaGoldBox() {
        int goldBoxNum = PlayerPrefs.GetInt("upgrade3");
        if (goldBoxNum == 1) {
            GameObject GoldBox = Instantiate(goldBox, new Vector2 (8f, 10f), Quaternion.identity) as GameObject;
            GoldBox.SendMessage("setNumber", 100);
        }
    }

    //EnemyAI
    void setEnemyStationAI() {
        // Random.Range with int bounds excludes the maximum, so this yields 1, 2 or 3; each starts
        // one repeating AI tick after 1 second, every 1 second.
        EnemyAITypeNum = Random.Range(1, 4);
        if (EnemyAITypeNum == 1) {
            InvokeRepeating("EnemyStationAI_AType", enemyAIstartTime, enemyAIrepeatRate);
        }
        
        else if (EnemyAITypeNum == 2) {
            InvokeRepeating("EnemyStationAI_BType", enemyAIstartTime, enemyAIrepeatRate);
        }

            else if (EnemyAITypeNum == 3) {
            InvokeRepeating("EnemyStationAI_CType", enemyAIstartTime, enemyAIrepeatRate);
        }
    }

    /// <summary>
    /// Bands of nine stages set the AI's build caps. For example stage 30 falls in 27-35 and gets
    /// slot cap 3, tower cap 2 and coin tower cap 2. Stages from 72 on match no band and keep the
    /// fields' previous values.
    /// </summary>
    void setEnemyLevelToStage() {
        if(stageNum < 9) {
            enemySlotLevel_MAX = 2;
            enemyTowerLevel_MAX = 1;
            enemyCoinTowerLevel_MAX = 1;
        }
        else if (stageNum > 8 && stageNum < 18) {
            enemySlotLevel_MAX = 2;
            enemyTowerLevel_MAX = 1;
            enemyCoinTowerLevel_MAX = 1;
        }
        else if (stageNum > 17 && stageNum < 27) {
            enemySlotLevel_MAX = 2;
            enemyTowerLevel_MAX = 2;
            enemyCoinTowerLevel_MAX = 2;
        }
        else if (stageNum > 26 && stageNum < 36) {
            enemySlotLevel_MAX = 3;
            enemyTowerLevel_MAX = 2;
            enemyCoinTowerLevel_MAX = 2;
        }
        else if (stageNum > 35 && stageNum < 45) {
            enemySlotLevel_MAX = 3;
            enemyTowerLevel_MAX = 2;
            enemyCoinTowerLevel_MAX = 3;
        }
        else if (stageNum > 44 && stageNum < 54) {
            enemySlotLevel_MAX = 4;
            enemyTowerLevel_MAX = 3;
            enemyCoinTowerLevel_MAX = 3;
        }
        else if (stageNum > 53 && stageNum < 63) {
            enemySlotLevel_MAX = 4;
            enemyTowerLevel_MAX = 3;
            enemyCoinTowerLevel_MAX = 3;
        }
        else if (stageNum > 62 && stageNum < 72) {
            enemySlotLevel_MAX = 4;
            enemyTowerLevel_MAX = 3;
            enemyCoinTowerLevel_MAX = 3;
        }
    }

    /// <summary>
    /// One AI tick of type A: possibly spawn a gold enemy, roll a goal if none is pending, then try
    /// to carry it out.
    /// </summary>
    void EnemyStationAI_AType() {
        if(IsPause == false && BossTurn == false) {

            //金殻モンスター
            int randomGoldEnemyNum = Random.Range(0, 300);
            // A 1-in-300 chance per tick. The spawn count is stored per stage in PlayerPrefs, so
            // across all plays of a stage at most three gold enemies appear, with levels 0, 1 and
            // 2.
            if(randomGoldEnemyNum == 2) {
                int goldEnemyKillNum = PlayerPrefs.GetInt("stage" + stageNum + "KillGreenMonster");
                if(goldEnemyKillNum < 3) {
                    makeGreenMonster(goldEnemyKillNum);
                    PlayerPrefs.SetInt("stage" + stageNum + "KillGreenMonster", goldEnemyKillNum + 1);
                }
            }

            //coin=1,slot=2,tower=3,start MKEnemy=4
            if (currentMKNumber == 0) {
                // The roll is 1-9. Type A maps 1-2 to a new slot, 3 and 5-8 to making a unit, 4 to
                // a coin tower and 9 to a tower level.
                int goalRoll = Random.Range(1, 10);

                if (goalRoll < 3) {
                    currentMKNumber = 2;
                }
                else if (goalRoll == 4) {
                    currentMKNumber = 1;
                }
                else {
                    if (goalRoll >= 3 && goalRoll < 9) {
                        currentMKNumber = 4;
                    }
                    else if (goalRoll >= 9) {
                        currentMKNumber = 3;
                    }
                }
            }

            // Runs every tick, so a goal that cannot be afforded is dropped and a new one is
            // rolled on the next tick.
            currentEnemyAIBuild();
        }
    }

    /// <summary>
    /// Same as type A but with a different goal table.
    /// </summary>
    void EnemyStationAI_BType() {
        if (IsPause == false && BossTurn == false) {

            //金殻モンスター
            int randomGoldEnemyNum = Random.Range(0, 300);
            if (randomGoldEnemyNum == 2) {
                int goldEnemyKillNum = PlayerPrefs.GetInt("stage" + stageNum + "KillGreenMonster");
                if (goldEnemyKillNum < 3) {
                    makeGreenMonster(goldEnemyKillNum);
                    PlayerPrefs.SetInt("stage" + stageNum + "KillGreenMonster", goldEnemyKillNum + 1);
                }
            }

            //coin=1,slot=2,tower=3,start MKEnemy=4
            if (currentMKNumber == 0) {
                // For rolls 1-9, type B maps 1-2 to a new slot, 3-7 to a coin tower and 8-9 to
                // making a unit.
                int goalRoll = Random.Range(1, 10);

                if (goalRoll <= 2) {
                    currentMKNumber = 2;
                }
                else if (goalRoll >= 3 && goalRoll < 8) {
                    currentMKNumber = 1;
                }
                else {
                    if (goalRoll >= 8 && goalRoll < 10) {
                        currentMKNumber = 4;
                    }
                    else if (goalRoll == 10) {
                        currentMKNumber = 3;
                    }
                }
            }

            currentEnemyAIBuild();
        }
    }

    /// <summary>
    /// Same as type A but weighted toward slots.
    /// </summary>
    void EnemyStationAI_CType() {
        if (IsPause == false && BossTurn == false) {

            //金殻モンスター
            int randomGoldEnemyNum = Random.Range(0, 300);
            if (randomGoldEnemyNum == 2) {
                int goldEnemyKillNum = PlayerPrefs.GetInt("stage" + stageNum + "KillGreenMonster");
                if (goldEnemyKillNum < 3) {
                    makeGreenMonster(goldEnemyKillNum);
                    PlayerPrefs.SetInt("stage" + stageNum + "KillGreenMonster", goldEnemyKillNum + 1);
                }
            }

            //coin=1,slot=2,tower=3,start MKEnemy=4
            if (currentMKNumber == 0) {
                // For rolls 1-9, type C maps 1-6 to a new slot, 7-8 to a coin tower and 9 to
                // making a unit.
                int goalRoll = Random.Range(1, 10);

                if (goalRoll <= 6) {
                    currentMKNumber = 2;
                }
                else if (goalRoll > 6 && goalRoll < 9) {
                    currentMKNumber = 1;
                }
                else {
                    if (goalRoll == 9) {
                        currentMKNumber = 4;
                    }
                    else if (goalRoll == 10) {
                        currentMKNumber = 3;
                    }
                }
            }

            currentEnemyAIBuild();
        }
    }

    /// <summary>
    /// Spawns a gold enemy at the air point, gives it a layer number and level, names it from the
    /// shared enemy counter and records the name so pause and clear can find it. Both branches do
    /// the same work.
    /// </summary>
    void makeGreenMonster(int num) {
        if (num == 2) {
            EnemyNum = EnemyNum + 5;
            EnemyArrNum = EnemyArrNum + 1;
            string enemyName = "GoldEnemy" + EnemyNum;
            MkEnemy1 = Instantiate(goldEnemy, MKPoint_Air.transform.position, Quaternion.identity) as GameObject;
            MkEnemy1.SendMessage("setEnemyLayerNum", EnemyNum);
            MkEnemy1.SendMessage("setGoldEnemyLevel", num);
            MkEnemy1.SendMessage("setGoldEnemyLevel", num);
            MkEnemy1.name = enemyName;
            if (EnemyArrNum >= EnemyArr.Length) System.Array.Resize(ref EnemyArr, EnemyArr.Length + 100);
            EnemyArr[EnemyArrNum] = enemyName;
        }
        else if (num < 3) {
            EnemyNum = EnemyNum + 5;
            EnemyArrNum = EnemyArrNum + 1;
            string enemyName = "GoldEnemy" + EnemyNum;
            MkEnemy1 = Instantiate(goldEnemy, MKPoint_Air.transform.position, Quaternion.identity) as GameObject;
            MkEnemy1.SendMessage("setEnemyLayerNum", EnemyNum);
            MkEnemy1.SendMessage("setGoldEnemyLevel", num);
            MkEnemy1.SendMessage("setGoldEnemyLevel", num);
            MkEnemy1.name = enemyName;
            if (EnemyArrNum >= EnemyArr.Length) System.Array.Resize(ref EnemyArr, EnemyArr.Length + 100);
            EnemyArr[EnemyArrNum] = enemyName;
        }
        
    }

    /// <summary>
    /// Adds one to the stored gold total in PlayerPrefs.
    /// </summary>
    void getGold() {
        int gold = PlayerPrefs.GetInt("gold");
        gold++;
        PlayerPrefs.SetInt("gold",gold);
    }

    /// <summary>
    /// Carries out the goal in currentMKNumber. A building goal pays and starts a 30-second
    /// coroutine only if the coins cover it, the level is below its cap and no build of that kind
    /// is running; every building branch then clears the goal.
    /// </summary>
    void currentEnemyAIBuild() {
        if (currentMKNumber == 1) {
            if (IsEnemyCoinSpeedLevel == false) {
                // For example with 120 enemy coins, cost 50, level 0 and cap 1, this pays 50,
                // leaves 70 and starts the first coin tower.
                if (EnemyCoinAmount >= enemyCoinUpgradeCost && EnemyCoinSpeedLevelNum < enemyCoinTowerLevel_MAX) {
                    EnemyCoinAmount = EnemyCoinAmount - enemyCoinUpgradeCost;
                    // The current level is passed by value, so the coroutine acts on the level at
                    // the time of purchase.
                    StartCoroutine("setEnemy_coinTower", EnemyCoinSpeedLevelNum);
                    EFF_enemyStructure_coinTower.SetActive(true);
                    IsEnemyCoinSpeedLevel = true;
                    currentMKNumber = 0;
                }
                else {
                    currentMKNumber = 0;
                }
            }
            else {
                currentMKNumber = 0;
            }
                
        }
        else if (currentMKNumber == 2) {	//slot setting
            if (IsEnemySlotLevel == false) {
                // EnemySlotLevelNum starts at 1, so the first slot purchase raises slot 2, the
                // second slot 3 and the third the air slot. A cap of 2 therefore allows only slot
                // 2.
                if (EnemyCoinAmount >= enemySlotUpgradeCost && EnemySlotLevelNum < enemySlotLevel_MAX) {
                    EnemyCoinAmount = EnemyCoinAmount - enemySlotUpgradeCost;
                    // setEnemy_MKSlot shows its own construction effect, unlike the coin and tower
                    // branches, which show theirs here.
                    StartCoroutine("setEnemy_MKSlot", EnemySlotLevelNum);
                    IsEnemySlotLevel = true;
                    currentMKNumber = 0;
                }
                else {
                    currentMKNumber = 0;
                }
                currentMKNumber = 0;
            }
            else {
                currentMKNumber = 0;
            }

        }
        else if(currentMKNumber == 3) {	//tower setting
            if(IsEnemyTowerLevel == false) {
                // The tower starts at level 1, so a cap of 1 allows no upgrade and a cap of 3
                // allows two levelUp messages.
                if (EnemyCoinAmount >= enemyTowerUpgradeCost && EnemyTowerLevelNum < enemyTowerLevel_MAX) {
                    EnemyCoinAmount = EnemyCoinAmount - enemyTowerUpgradeCost;
                    StartCoroutine("setEnemy_tower", EnemyTowerLevelNum);
                    EFF_enemyStructure_tower.SetActive(true);
                    IsEnemyTowerLevel = true;
                    currentMKNumber = 0;
                }
                else {
                    currentMKNumber = 0;
                }
                currentMKNumber = 0;
            }
            else {
                currentMKNumber = 0;
            }

        }
        else if(currentMKNumber == 4) {	//Units make
            // The unit goal is not cleared here; startMKEnemy decides when to reset it.
            startMKEnemy();
        }
    }
    
    /// <summary>
    /// After 30 seconds, level 0 activates the hidden enemy coin machine and later levels send it
    /// enemyCoinTowerLevelUp; each level also shortens the enemy coin interval and frees the next
    /// coin-tower build. The wait runs on even while IsPause is true.
    /// </summary>
    private IEnumerator setEnemy_coinTower(int num) {
        yield return new WaitForSeconds(30f);

        if(num == 0) {
            enemy_coinMachine.SetActive(true);
            // Restarts enemy income at an interval 0.17 seconds shorter.
            setEnemyDoubleCoin();
            EnemyCoinSpeedLevelNum = EnemyCoinSpeedLevelNum + 1;
            IsEnemyCoinSpeedLevel = false;
            EFF_enemyStructure_coinTower.SetActive(false);
        }
        else if (num == 1) {
            enemy_coinMachine.SendMessage("enemyCoinTowerLevelUp");
            setEnemyDoubleCoin();
            EnemyCoinSpeedLevelNum = EnemyCoinSpeedLevelNum + 1;
            IsEnemyCoinSpeedLevel = false;
            EFF_enemyStructure_coinTower.SetActive(false);
        }
        else if (num == 2) {
            enemy_coinMachine.SendMessage("enemyCoinTowerLevelUp");
            setEnemyDoubleCoin();
            EnemyCoinSpeedLevelNum = EnemyCoinSpeedLevelNum + 1;
            IsEnemyCoinSpeedLevel = false;
            EFF_enemyStructure_coinTower.SetActive(false);
        }
        else {
            currentMKNumber = 0;
        }
    }    

    /// <summary>
    /// Shows the construction effect for the slot being raised, waits 30 seconds, then activates
    /// that slot, marks it idle and ready, raises the slot level and frees the next slot build.
    /// </summary>
    private IEnumerator setEnemy_MKSlot(int num) {
        if(num == 0) {
            EFF_enemyStructure_slot1.SetActive(true);
        }
        else if (num == 1) {
            EFF_enemyStructure_slot2.SetActive(true);
        }
        else if (num == 2) {
            EFF_enemyStructure_slot3.SetActive(true);
        }
        else if (num == 3) {
            EFF_enemyStructure_airSlot.SetActive(true);
        }

        // Until this wait ends, IsEnemySlotLevel stays true, so no other slot build can begin.
        yield return new WaitForSeconds(30f);
        if (num == 0) {
            enemy_MKSlot1.SetActive(true);
            IsEnemySlot1 = true;
            EnemySlotLevelNum++;
            EFF_enemyStructure_slot1.SetActive(false);
            IsEnemySlotLevel = false;
        }
        else if (num == 1) {
            enemy_MKSlot2.SetActive(true);
            IsEnemySlot2 = true;
            EnemySlotLevelNum++;
            EFF_enemyStructure_slot2.SetActive(false);
            IsEnemySlotLevel = false;
        }
        else if (num == 2) {
            enemy_MKSlot3.SetActive(true);
            IsEnemySlot3 = true;
            EnemySlotLevelNum++;
            EFF_enemyStructure_slot3.SetActive(false);
            IsEnemySlotLevel = false;
        }
        else if (num == 3) {
            // Activating the air slot is what lets startMKEnemy send units 8 and 9 there.
            enemy_MKSlotAir.SetActive(true);
            IsEnemySlotAir = true;
            EnemySlotLevelNum++;
            EFF_enemyStructure_airSlot.SetActive(false);
            IsEnemySlotLevel = false;
        }
        else {
            startMKEnemy();
            currentMKNumber = 0;
        }
    }

    /// <summary>
    /// After 30 seconds, level 0 activates the tower and later levels send it levelUp; each raises
    /// the tower level and frees the next tower build.
    /// </summary>
    private IEnumerator setEnemy_tower(int num) {
        yield return new WaitForSeconds(30f);

        if(num == 0) {
            enemy_tower.SetActive(true);
            EnemyTowerLevelNum = EnemyTowerLevelNum + 1;
            EFF_enemyStructure_tower.SetActive(false);
            IsEnemyTowerLevel = false;
        }
        else if (num == 1) {
            enemy_tower.SendMessage("levelUp");
            EnemyTowerLevelNum = EnemyTowerLevelNum + 1;
            EFF_enemyStructure_tower.SetActive(false);
            IsEnemyTowerLevel = false;
        }
        else if (num == 2) {
            enemy_tower.SendMessage("levelUp");
            EnemyTowerLevelNum = EnemyTowerLevelNum + 1;
            EFF_enemyStructure_tower.SetActive(false);
            IsEnemyTowerLevel = false;
        }
        else {
            currentMKNumber = 0;
        }
    }

    /// <summary>
    /// Picks an enemy unit, then hands it to a free built slot: units 8 and 9 only to the air slot,
    /// all others to the first idle ground slot among 1, 2 and 3.
    /// </summary>
    void startMKEnemy() {
        mkEnemyUnit();
        // Only the ground branch resets currentMKNumber. After an air pick the goal stays 4, so
        // the next AI tick calls startMKEnemy again and picks a fresh unit.
        if(enemyMakeUnitNumber == 8 || enemyMakeUnitNumber == 9) {
            if(enemySlotAirMKUnitNum == 100) {
                if(IsEnemySlotAir == true) {
                    enemySlotAirMKUnitNum = enemyMakeUnitNumber;
                    StartCoroutine("MKEnemySlotAir");
                }
            }
        }
        else {
            // A slot takes a unit only when its queue holds the 100 marker and its flag says built
            // and idle. When none qualifies, the pick is dropped and the goal cleared below.
            if(enemySlot1MKUnitNum == 100 && IsEnemySlot1 == true) {
                enemySlot1MKUnitNum = enemyMakeUnitNumber;
                StartCoroutine("MKEnemySlot1");
            }
            else if (enemySlot2MKUnitNum == 100 && IsEnemySlot2 == true) {
                enemySlot2MKUnitNum = enemyMakeUnitNumber;
                StartCoroutine("MKEnemySlot2");
            }
            else if (enemySlot3MKUnitNum == 100 && IsEnemySlot3 == true) {
                enemySlot3MKUnitNum = enemyMakeUnitNumber;
                StartCoroutine("MKEnemySlot3");
            }
            currentMKNumber = 0;
        }
    }

    /// <summary>
    /// Builds one enemy unit in slot 1: if the AI can pay and the slot is idle, it pays, marks the
    /// slot busy, waits that unit's build time, spawns the prefab above the slot, names and records
    /// it, then frees the slot. Otherwise it clears the queue, the pick and the goal.
    /// </summary>
    private IEnumerator MKEnemySlot1() {
        if (EnemyCoinAmount >= enemyUnitCoinPrice[enemySlot1MKUnitNum] && IsEnemySlot1 == true) {

            Vector3 POS = enemy_MKSlot1.transform.position;
            // Ground units spawn at the slot's x with y fixed at 3.1.
            POS.y = 3.1f;

            // Marking the slot busy before the wait makes startMKEnemy send the next unit to slot
            // 2 or 3 instead.
            IsEnemySlot1 = false;
            EnemyCoinAmount = EnemyCoinAmount - enemyUnitCoinPrice[enemySlot1MKUnitNum];
            EFF_enemyUnitMakeSlot1.SetActive(true);
            // For example unit 3 costs 75 coins and appears 8 seconds later.
            yield return new WaitForSeconds(enemyUnitcoolTimeArr[enemySlot1MKUnitNum]);
            if (enemySlot1MKUnitNum == 0) {
                MkEnemy1 = Instantiate(enemyGameObjectArray[0], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot1MKUnitNum == 1) {
                MkEnemy1 = Instantiate(enemyGameObjectArray[1], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot1MKUnitNum == 2) {
                MkEnemy1 = Instantiate(enemyGameObjectArray[2], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot1MKUnitNum == 3) {
                MkEnemy1 = Instantiate(enemyGameObjectArray[3], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot1MKUnitNum == 4) {
                MkEnemy1 = Instantiate(enemyGameObjectArray[4], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot1MKUnitNum == 5) {
                MkEnemy1 = Instantiate(enemyGameObjectArray[5], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot1MKUnitNum == 6) {
                MkEnemy1 = Instantiate(enemyGameObjectArray[6], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot1MKUnitNum == 7) {
                MkEnemy1 = Instantiate(enemyGameObjectArray[7], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot1MKUnitNum == 10) {
                MkEnemy1 = Instantiate(enemyGameObjectArray[10], POS, Quaternion.identity) as GameObject;
            }

            // The counter steps by 5, so successive enemies are named Enemy5, Enemy10 and so on;
            // gold enemies share this counter, which keeps all names distinct.
            EnemyNum = EnemyNum + 5;
            EnemyArrNum = EnemyArrNum + 1;
            string enemyName = "Enemy" + EnemyNum;

            // setEnemyLayerNum hands the unit its number, the same one used in its name.
            MkEnemy1.SendMessage("setEnemyLayerNum", EnemyNum);
            MkEnemy1.name = enemyName;
            if (EnemyArrNum >= EnemyArr.Length) System.Array.Resize(ref EnemyArr, EnemyArr.Length + 100);
            EnemyArr[EnemyArrNum] = enemyName;
            IsEnemySlot1 = true;
            EFF_enemyUnitMakeSlot1.SetActive(false);

            // Putting back the 100 marker is what lets startMKEnemy queue the next unit for this
            // slot.
            enemySlot1MKUnitNum = 100;
        }
        else {
            enemySlot1MKUnitNum = 100;
            enemyMakeUnitNumber = 100;
            currentMKNumber = 0;
        }
    }

    /// <summary>
    /// Same steps as MKEnemySlot1, for slot 2 and its own effect, queue and busy flag.
    /// </summary>
    private IEnumerator MKEnemySlot2() {
        if (EnemyCoinAmount >= enemyUnitCoinPrice[enemySlot2MKUnitNum] && IsEnemySlot2 == true) {
                
            Vector3 POS = enemy_MKSlot2.transform.position;
            POS.y = 3.1f;

            IsEnemySlot2 = false;
            EnemyCoinAmount = EnemyCoinAmount - enemyUnitCoinPrice[enemySlot2MKUnitNum];
            EFF_enemyUnitMakeSlot2.SetActive(true);
            yield return new WaitForSeconds(enemyUnitcoolTimeArr[enemySlot2MKUnitNum]);
            if (enemySlot2MKUnitNum == 0) {
                MkEnemy2 = Instantiate(enemyGameObjectArray[0], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot2MKUnitNum == 1) {
                MkEnemy2 = Instantiate(enemyGameObjectArray[1], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot2MKUnitNum == 2) {
                MkEnemy2 = Instantiate(enemyGameObjectArray[2], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot2MKUnitNum == 3) {
                MkEnemy2 = Instantiate(enemyGameObjectArray[3], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot2MKUnitNum == 4) {
                MkEnemy2 = Instantiate(enemyGameObjectArray[4], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot2MKUnitNum == 5) {
                MkEnemy2 = Instantiate(enemyGameObjectArray[5], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot2MKUnitNum == 6) {
                MkEnemy2 = Instantiate(enemyGameObjectArray[6], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot2MKUnitNum == 7) {
                MkEnemy2 = Instantiate(enemyGameObjectArray[7], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot2MKUnitNum == 10) {
                MkEnemy2 = Instantiate(enemyGameObjectArray[10], POS, Quaternion.identity) as GameObject;
            }

            EnemyNum = EnemyNum + 5;
            EnemyArrNum = EnemyArrNum + 1;
            string enemyName = "Enemy" + EnemyNum;

            MkEnemy2.SendMessage("setEnemyLayerNum", EnemyNum);
            MkEnemy2.name = enemyName;
            if (EnemyArrNum >= EnemyArr.Length) System.Array.Resize(ref EnemyArr, EnemyArr.Length + 100);
            EnemyArr[EnemyArrNum] = enemyName;
            IsEnemySlot2 = true;
            EFF_enemyUnitMakeSlot2.SetActive(false);

            enemySlot2MKUnitNum = 100;
        }
        else {
            enemySlot2MKUnitNum = 100;
            enemyMakeUnitNumber = 100;
            currentMKNumber = 0;
        }
    }

    /// <summary>
    /// Same steps as MKEnemySlot1, for slot 3.
    /// </summary>
    private IEnumerator MKEnemySlot3() {
        if (EnemyCoinAmount >= enemyUnitCoinPrice[enemySlot3MKUnitNum] && IsEnemySlot3 == true) {

            Vector3 POS = enemy_MKSlot3.transform.position;
            POS.y = 3.1f;

            IsEnemySlot3 = false;
            EnemyCoinAmount = EnemyCoinAmount - enemyUnitCoinPrice[enemySlot3MKUnitNum];
            EFF_enemyUnitMakeSlot3.SetActive(true);
            yield return new WaitForSeconds(enemyUnitcoolTimeArr[enemySlot3MKUnitNum]);
            if (enemySlot3MKUnitNum == 0) {
                MkEnemy3 = Instantiate(enemyGameObjectArray[0], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot3MKUnitNum == 1) {
                MkEnemy3 = Instantiate(enemyGameObjectArray[1], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot3MKUnitNum == 2) {
                MkEnemy3 = Instantiate(enemyGameObjectArray[2], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot3MKUnitNum == 3) {
                MkEnemy3 = Instantiate(enemyGameObjectArray[3], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot3MKUnitNum == 4) {
                MkEnemy3 = Instantiate(enemyGameObjectArray[4], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot3MKUnitNum == 5) {
                MkEnemy3 = Instantiate(enemyGameObjectArray[5], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot3MKUnitNum == 6) {
                MkEnemy3 = Instantiate(enemyGameObjectArray[6], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot3MKUnitNum == 7) {
                MkEnemy3 = Instantiate(enemyGameObjectArray[7], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlot3MKUnitNum == 10) {
                MkEnemy3 = Instantiate(enemyGameObjectArray[10], POS, Quaternion.identity) as GameObject;
            }

            EnemyNum = EnemyNum + 5;
            EnemyArrNum = EnemyArrNum + 1;
            string enemyName = "Enemy" + EnemyNum;

            MkEnemy3.SendMessage("setEnemyLayerNum", EnemyNum);
            MkEnemy3.name = enemyName;
            if (EnemyArrNum >= EnemyArr.Length) System.Array.Resize(ref EnemyArr, EnemyArr.Length + 100);
            EnemyArr[EnemyArrNum] = enemyName;
            IsEnemySlot3 = true;
            EFF_enemyUnitMakeSlot3.SetActive(false);

            enemySlot3MKUnitNum = 100;
        }
        else {
            enemySlot3MKUnitNum = 100;
            enemyMakeUnitNumber = 100;
            currentMKNumber = 0;
        }
    }

    /// <summary>
    /// Same steps as the ground slots for the air slot, except that units spawn at the slot's own
    /// position, with no fixed y, and only units 8 and 9 are spawned.
    /// </summary>
    private IEnumerator MKEnemySlotAir() {
        if (EnemyCoinAmount >= enemyUnitCoinPrice[enemySlotAirMKUnitNum] && IsEnemySlotAir == true) {
            IsEnemySlotAir = false;
            EnemyCoinAmount = EnemyCoinAmount - enemyUnitCoinPrice[enemySlotAirMKUnitNum];
            EFF_enemyUnitMakeSlotAir.SetActive(true);
            Vector3 POS = enemy_MKSlotAir.transform.position;
            yield return new WaitForSeconds(enemyUnitcoolTimeArr[enemySlotAirMKUnitNum]);
            if (enemySlotAirMKUnitNum == 8) {
                MkEnemyAir = Instantiate(enemyGameObjectArray[8], POS, Quaternion.identity) as GameObject;
            }
            else if (enemySlotAirMKUnitNum == 9) {
                MkEnemyAir = Instantiate(enemyGameObjectArray[9], POS, Quaternion.identity) as GameObject;
            }

            EnemyNum = EnemyNum + 5;
            EnemyArrNum = EnemyArrNum + 1;
            string enemyName = "Enemy" + EnemyNum;

            MkEnemyAir.SendMessage("setEnemyLayerNum", EnemyNum);
            MkEnemyAir.name = enemyName;
            if (EnemyArrNum >= EnemyArr.Length) System.Array.Resize(ref EnemyArr, EnemyArr.Length + 100);
            EnemyArr[EnemyArrNum] = enemyName;
            IsEnemySlotAir = true;
            EFF_enemyUnitMakeSlotAir.SetActive(false);
            enemySlotAirMKUnitNum = 100;
        }
        else {
            enemySlotAirMKUnitNum = 100;
            enemyMakeUnitNumber = 100;
            currentMKNumber = 0;
        }
    }

    /// <summary>
    /// Chooses enemyMakeUnitNumber from the stage and a 0-99 roll; when paused, or on a stage
    /// outside 1-71, it keeps its previous value.
    /// </summary>
    void mkEnemyUnit() {
        if(IsPause == false) {
            // The roll is 0-99. Each band of nine stages has an early table and a late table for
            // its last three stages. For example, stages 15-17 give unit 0 at 0-29, unit 1 at
            // 30-59, unit 2 at 60-79, and otherwise unit 3 if more than 75 enemy coins are held,
            // else unit 2.
            int unitRoll = Random.Range(0, 100);
            // Stages below 9, including stage 0, use this band.
            if(stageNum < 9)
            {
                // Stages 1-5 always make unit 0; stages 6-8 make unit 1 on rolls 0-29 and unit 0
                // otherwise, so roll 12 on stage 7 gives unit 1.
                if (stageNum > 5) { 
                    if (unitRoll < 30) {
                        enemyMakeUnitNumber = 1;
                    }
                    else {
                        enemyMakeUnitNumber = 0;
                    }
                }
                else {
                    enemyMakeUnitNumber = 0;
                }
                
            }
            else if (stageNum < 18)
            {
                if (stageNum > 14) { 
                    if (unitRoll < 30)
                    {
                        enemyMakeUnitNumber = 0;
                    }
                    else if(unitRoll >= 30 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 1;
                    }
                    else if(unitRoll >= 60 && unitRoll < 80) {
                        enemyMakeUnitNumber = 2;
                    }
                    else {
                        // If the coins are short here, unit 2 is made, as the band's earlier
                        // stages give for this roll.
                        if (EnemyCoinAmount > enemyUnitCoinPrice[3]) {
                            enemyMakeUnitNumber = 3;
                        }
                        else {
                            enemyMakeUnitNumber = 2;
                        }
                    }
                }
                else { 
                    // Stages 9-14: unit 0 on 0-39, unit 1 on 40-69 and unit 2 on 70-99.
                    if (unitRoll < 40)
                    {
                        enemyMakeUnitNumber = 0;
                    }
                    else if (unitRoll >= 40 && unitRoll < 70)
                    {
                        enemyMakeUnitNumber = 1;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 2;
                    }
                }
                
            }
            else if (stageNum < 27)
            {
                // Stages 24-26 add unit 5 on rolls 80-99; for example roll 65 gives unit 4.
                if (stageNum > 23) {
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 0;
                    }
                    else if (unitRoll >= 10 && unitRoll < 20)
                    {
                        enemyMakeUnitNumber = 1;
                    }
                    else if (unitRoll >= 20 && unitRoll < 40)
                    {
                        enemyMakeUnitNumber = 2;
                    }
                    else if (unitRoll >= 40 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else if (unitRoll >= 60 && unitRoll < 80)
                    {
                        enemyMakeUnitNumber = 4;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 5;
                    }
                }
                else {
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 0;
                    }
                    else if (unitRoll >= 10 && unitRoll < 35)
                    {
                        enemyMakeUnitNumber = 1;
                    }
                    else if (unitRoll >= 35 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 2;
                    }
                    else if (unitRoll >= 60 && unitRoll < 80)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 4;
                    }
                }
            }
            else if (stageNum < 36)
            {
                // Stages 33-35 split the top of the roll: 80-89 gives unit 6 and 90-99 unit 5.
                if (stageNum > 32) {
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 0;
                    }
                    else if (unitRoll >= 10 && unitRoll < 20)
                    {
                        enemyMakeUnitNumber = 1;
                    }
                    else if (unitRoll >= 20 && unitRoll < 40)
                    {
                        enemyMakeUnitNumber = 2;
                    }
                    else if (unitRoll >= 40 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else if (unitRoll >= 60 && unitRoll < 80)
                    {
                        enemyMakeUnitNumber = 4;
                    }
                    else if (unitRoll >= 80 && unitRoll < 90)
                    {
                        enemyMakeUnitNumber = 6;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 5;
                    }
                }
                else {
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 0;
                    }
                    else if (unitRoll >= 10 && unitRoll < 20)
                    {
                        enemyMakeUnitNumber = 1;
                    }
                    else if (unitRoll >= 20 && unitRoll < 50)
                    {
                        enemyMakeUnitNumber = 2;
                    }
                    else if (unitRoll >= 50 && unitRoll < 70)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else if (unitRoll >= 70 && unitRoll < 90)
                    {
                        enemyMakeUnitNumber = 4;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 5;
                    }
                }
            }
            else if (stageNum < 45)
            {
                // Stages 42-44 drop unit 0 and shift every band up by one unit, ending with unit 7
                // on 90-99.
                if (stageNum > 41) {
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 1;
                    }
                    else if (unitRoll >= 10 && unitRoll < 20)
                    {
                        enemyMakeUnitNumber = 2;
                    }
                    else if (unitRoll >= 20 && unitRoll < 40)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else if (unitRoll >= 40 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 4;
                    }
                    else if (unitRoll >= 60 && unitRoll < 80)
                    {
                        enemyMakeUnitNumber = 5;
                    }
                    else if (unitRoll >= 80 && unitRoll < 90)
                    {
                        enemyMakeUnitNumber = 6;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 7;
                    }
                }
                else {
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 0;
                    }
                    else if (unitRoll >= 10 && unitRoll < 20)
                    {
                        enemyMakeUnitNumber = 1;
                    }
                    else if (unitRoll >= 20 && unitRoll < 40)
                    {
                        enemyMakeUnitNumber = 2;
                    }
                    else if (unitRoll >= 40 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else if (unitRoll >= 60 && unitRoll < 80)
                    {
                        enemyMakeUnitNumber = 4;
                    }
                    else if (unitRoll >= 80 && unitRoll < 90)
                    {
                        enemyMakeUnitNumber = 6;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 5;
                    }
                }
            }
            else if (stageNum < 54)
            {
                // Stages 51-53 can pick unit 8 on rolls 90-99, which startMKEnemy only sends to
                // the air slot.
                if (stageNum > 50) { 
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 0;
                    }
                    else if (unitRoll >= 10 && unitRoll < 20)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else if (unitRoll >= 20 && unitRoll < 40)
                    {
                        enemyMakeUnitNumber = 4;
                    }
                    else if (unitRoll >= 40 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 5;
                    }
                    else if (unitRoll >= 60 && unitRoll < 80)
                    {
                        enemyMakeUnitNumber = 6;
                    }
                    else if (unitRoll >= 80 && unitRoll < 90)
                    {
                        enemyMakeUnitNumber = 7;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 8;
                    }
                }
                else {
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 1;
                    }
                    else if (unitRoll >= 10 && unitRoll < 20)
                    {
                        enemyMakeUnitNumber = 2;
                    }
                    else if (unitRoll >= 20 && unitRoll < 40)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else if (unitRoll >= 40 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 4;
                    }
                    else if (unitRoll >= 60 && unitRoll < 80)
                    {
                        enemyMakeUnitNumber = 5;
                    }
                    else if (unitRoll >= 80 && unitRoll < 90)
                    {
                        enemyMakeUnitNumber = 6;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 7;
                    }
                }
            }
            else if (stageNum < 63)
            {
                // Stages 60-62: rolls 60-79 hit the unit 7 test first, so the next test only
                // matches 80-89 for unit 8, and 90-99 give unit 9.
                if (stageNum > 59) { 
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else if (unitRoll >= 10 && unitRoll < 20)
                    {
                        enemyMakeUnitNumber = 4;
                    }
                    else if (unitRoll >= 20 && unitRoll < 40)
                    {
                        enemyMakeUnitNumber = 5;
                    }
                    else if (unitRoll >= 40 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 6;
                    }
                    else if (unitRoll >= 60 && unitRoll < 80)
                    {
                        enemyMakeUnitNumber = 7;
                    }
                    else if (unitRoll >= 60 && unitRoll < 90)
                    {
                        enemyMakeUnitNumber = 8;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 9;
                    }
                }
                else {
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 2;
                    }
                    else if (unitRoll >= 10 && unitRoll < 20)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else if (unitRoll >= 20 && unitRoll < 40)
                    {
                        enemyMakeUnitNumber = 4;
                    }
                    else if (unitRoll >= 40 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 5;
                    }
                    else if (unitRoll >= 60 && unitRoll < 80)
                    {
                        enemyMakeUnitNumber = 6;
                    }
                    else if (unitRoll >= 80 && unitRoll < 90)
                    {
                        enemyMakeUnitNumber = 7;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 8;
                    }
                }
                
            }
            else if (stageNum < 72)
            {
                // Stages 69-71 are the only ones that can pick unit 10, on rolls 95-99; rolls
                // 85-94 fall back to unit 0.
                if (stageNum > 68) {
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else if (unitRoll >= 10 && unitRoll < 30)
                    {
                        enemyMakeUnitNumber = 4;
                    }
                    else if (unitRoll >= 30 && unitRoll < 50)
                    {
                        enemyMakeUnitNumber = 6;
                    }
                    else if (unitRoll >= 50 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 7;
                    }
                    else if (unitRoll >= 60 && unitRoll < 75)
                    {
                        enemyMakeUnitNumber = 8;
                    }
                    else if (unitRoll >= 75 && unitRoll < 85)
                    {
                        enemyMakeUnitNumber = 9;
                    }
                    else if (unitRoll >= 85 && unitRoll < 95)
                    {
                        enemyMakeUnitNumber = 0;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 10;
                    }
                }
                else {
                    if (unitRoll < 10)
                    {
                        enemyMakeUnitNumber = 3;
                    }
                    else if (unitRoll >= 10 && unitRoll < 20)
                    {
                        enemyMakeUnitNumber = 4;
                    }
                    else if (unitRoll >= 20 && unitRoll < 40)
                    {
                        enemyMakeUnitNumber = 6;
                    }
                    else if (unitRoll >= 40 && unitRoll < 60)
                    {
                        enemyMakeUnitNumber = 7;
                    }
                    else if (unitRoll >= 60 && unitRoll < 80)
                    {
                        enemyMakeUnitNumber = 8;
                    }
                    else if (unitRoll >= 80 && unitRoll < 90)
                    {
                        enemyMakeUnitNumber = 9;
                    }
                    else
                    {
                        enemyMakeUnitNumber = 0;
                    }
                }
            }
        }
	}

    //system
    void playerSetRight() {
        // Forwards movement input to the hero by message.
        Player.SendMessage("setRight");
    }

    void playerSetLeft() {
        Player.SendMessage("setLeft");
    }

    void playerSetStop() {
        Player.SendMessage("setStop");
    }

    /// <summary>
    /// Set by a message, most likely from the hero, to the full special-skill cooldown;
    /// setSkillTime later copies it into currentSpecialTime.
    /// </summary>
    void setPlayerSkillTime(float time) {
        specialTime = time;
    }

    /// <summary>
    /// Reload time that playerFire waits before allowing the next shot.
    /// </summary>
    void setPlayerFireTime(float time) {
        fireDelayTime = time;
    }

    // Cannon
    void fireButtonClick() {
        // Fires only when ready and not paused, then locks firing and turns the skill button red
        // until playerFire ends the wait.
        if(playerFireReady == true && IsPause == false) {
            Player.SendMessage("setFire1");
            StartCoroutine("playerFire");
            playerFireReady = false;
            setSkillButtonColor_Red();
        }
    }

    /// <summary>
    /// Reopens firing after fireDelayTime and restores the button colour; it is started by string
    /// name, so renaming it breaks fireButtonClick.
    /// </summary>
    private IEnumerator playerFire() {
        yield return new WaitForSeconds(fireDelayTime);
        playerFireReady = true;
        setSkillButtonColor_White();
    }

    /// <summary>
    /// skillRun and skillEnd block and reopen cannon fire around a skill.
    /// </summary>
    void skillRun() {
        playerFireReady = false;
    }

    void skillEnd() {
        playerFireReady = true;
    }

    //sound
    void backGroundMusic() {
        // Stages 1-8 use the first track and 9-71 the second; other stages keep whatever clip the
        // source already holds. The countdown leaves the start clip there.
        if(stageNum < 9 && stageNum > 0){
            GetComponent<AudioSource>().clip = back_step1;
        }
        else if(stageNum >= 9 && stageNum < 18) {
            GetComponent<AudioSource>().clip = S_stage2;
        }
        else if (stageNum >= 18 && stageNum < 27) {
            GetComponent<AudioSource>().clip = S_stage2;
        }
        else if (stageNum >= 27 && stageNum < 36) {
            GetComponent<AudioSource>().clip = S_stage2;
        }
        else if (stageNum >= 36 && stageNum < 45) {
            GetComponent<AudioSource>().clip = S_stage2;
        }
        else if (stageNum >= 45 && stageNum < 54) {
            GetComponent<AudioSource>().clip = S_stage2;
        }
        else if (stageNum >= 54 && stageNum < 62) {
            GetComponent<AudioSource>().clip = S_stage2;
        }
        else if (stageNum >= 62 && stageNum < 72) {
            GetComponent<AudioSource>().clip = S_stage2;
        }

        // The clip starts playing before loop is set; both take effect on the same source.
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = true;
    }

    /// <summary>
    /// Switches to boss music, removes every recorded enemy, stops the AI through BossTurn and
    /// destroys the enemy coin machine if it still exists.
    /// </summary>
    void stage71BossMusic() {
        GetComponent<AudioSource>().clip = S_stage8Boss;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = true;
        stageClearAllEnemy();
        BossTurn = true;
        if(enemy_coinMachine != null) {
            enemy_coinMachine.SendMessage("destroy");
        }
    }

    /// <summary>
    /// Starting enemy coins by band: 100 for stages 1-8, 200 for 9-17 and 300 for 18-71; stage 0
    /// and stages from 72 on get none.
    /// </summary>
    void setEnemyCoinAmount() {
        if (stageNum < 9 && stageNum > 0) {
            EnemyCoinAmount = EnemyCoinAmount + 100;
            enemyCoin.text = EnemyCoinAmount.ToString();
        }
        else if (stageNum >= 9 && stageNum < 18) {
            EnemyCoinAmount = EnemyCoinAmount + 200;
            enemyCoin.text = EnemyCoinAmount.ToString();
        }
        else if (stageNum >= 18 && stageNum < 27) {
            EnemyCoinAmount = EnemyCoinAmount + 300;
            enemyCoin.text = EnemyCoinAmount.ToString();
        }
        else if (stageNum >= 27 && stageNum < 36) {
            EnemyCoinAmount = EnemyCoinAmount + 300;
            enemyCoin.text = EnemyCoinAmount.ToString();
        }
        else if (stageNum >= 36 && stageNum < 45) {
            EnemyCoinAmount = EnemyCoinAmount + 300;
            enemyCoin.text = EnemyCoinAmount.ToString();
        }
        else if (stageNum >= 45 && stageNum < 54) {
            EnemyCoinAmount = EnemyCoinAmount + 300;
            enemyCoin.text = EnemyCoinAmount.ToString();
        }
        else if (stageNum >= 54 && stageNum < 62) {
            EnemyCoinAmount = EnemyCoinAmount + 300;
            enemyCoin.text = EnemyCoinAmount.ToString();
        }
        else if (stageNum >= 62 && stageNum < 72) {
            EnemyCoinAmount = EnemyCoinAmount + 300;
            enemyCoin.text = EnemyCoinAmount.ToString();
        }
    }

    /// <summary>
    /// Plays the given clip on this object's AudioSource and loops it.
    /// </summary>
    void setBackGroundMusic(AudioClip _music) {
        GetComponent<AudioSource>().clip = _music;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = true;
    }

    //End Scene
    void returnMenu() {
        // SceneManager.LoadScene finishes loading on a later frame, so the PlayerPrefs writes
        // below still run. The next stage unlocks only if the current stage is at or past the
        // limit; after stageClearResult has already raised the limit, for example stage 5 with
        // limit 6, nothing more changes.
        SceneManager.LoadScene("StageMap");
        int goldNum = PlayerPrefs.GetInt("gold");
        goldNum = goldNum + finalGoldNum;
        PlayerPrefs.SetInt("gold", goldNum);

        int currentStageNum = PlayerPrefs.GetInt("currentStage");
        int currentLimitedNum = PlayerPrefs.GetInt("limitedStageNum");

        if (currentStageNum >= currentLimitedNum) {
            currentLimitedNum++;
            PlayerPrefs.SetInt("limitedStageNum", currentLimitedNum );
        }
    }

    void gameOver() {
        // On defeat the reward from finalGoldNum is still added, but no stage is unlocked.
        SceneManager.LoadScene("StageMap");
        int goldNum = PlayerPrefs.GetInt("gold");
        goldNum = goldNum + finalGoldNum;
        PlayerPrefs.SetInt("gold", goldNum);
    }

    void tutorialEndReturnMenu() {
        // Ending the tutorial always raises the unlock level by one and grants 20 gold before
        // loading the map.
        int limitedStageNum = PlayerPrefs.GetInt("limitedStageNum");
        limitedStageNum++;
        PlayerPrefs.SetInt("limitedStageNum", limitedStageNum);

        int goldAmount = PlayerPrefs.GetInt("gold");
        PlayerPrefs.SetInt("gold", goldAmount + 20);

        SceneManager.LoadScene("StageMap");
    }

    //IngameAction
    void gameInitialize() {
        // Called from StartCount before its first yield: resets team coins, reads the six chosen
        // units, sets each button's cooldown and fills the shop sprites, names and price labels.
        teamCoinAmount = 0;

        // Each stored value selects a unit index; a key that was never saved reads as 0, the first
        // unit.
        selectTeam[0] = PlayerPrefs.GetInt("team0Num");
        selectTeam[1] = PlayerPrefs.GetInt("team1Num");
        selectTeam[2] = PlayerPrefs.GetInt("team2Num");
        selectTeam[3] = PlayerPrefs.GetInt("team3Num");
        selectTeam[4] = PlayerPrefs.GetInt("team4Num");
        selectTeam[5] = PlayerPrefs.GetInt("team5Num");

        // Each button's full cooldown comes from its unit's entry in coolTimeArr. For example,
        // unit 8 gives 13 seconds.
        basicButton1CoolTime = coolTimeArr[selectTeam[0]];
        basicButton2CoolTime = coolTimeArr[selectTeam[1]];
        basicButton3CoolTime = coolTimeArr[selectTeam[2]];
        basicButton4CoolTime = coolTimeArr[selectTeam[3]];
        basicButton5CoolTime = coolTimeArr[selectTeam[4]];
        basicButton6CoolTime = coolTimeArr[selectTeam[5]];

        //TEAM UNIT CHANGE
        for(int  i = 0; i<6; i++) {
            // Every case sets the sprite and name label to the same string, which must exist in
            // the sprite collection the tk2dSprite uses.
            switch (selectTeam[i]) {
                case 0:
                    teamSprite[i].SetSprite("forkTank");
                    teamName[i].text = "forkTank";
                    // These label prices are fixed text, matching unitCoinPrice, which is what
                    // gets charged.
                    teamPriceText[i].text = "20";
                    break;
                case 1:
                    teamSprite[i].SetSprite("bottleTank");
                    teamName[i].text = "bottleTank";
                    teamPriceText[i].text = "25";
                    break;
                case 2:
                    teamSprite[i].SetSprite("boxTank");
                    teamName[i].text = "boxTank";
                    teamPriceText[i].text = "50";
                    break;
                case 3:
                    teamSprite[i].SetSprite("3HeadTank");
                    teamName[i].text = "3HeadTank";
                    teamPriceText[i].text = "50";
                    break;
                case 4:
                    teamSprite[i].SetSprite("shieldTank");
                    teamName[i].text = "shieldTank";
                    teamPriceText[i].text = "55";
                    break;
                case 5:
                    teamSprite[i].SetSprite("sniperTank");
                    teamName[i].text = "sniperTank";
                    teamPriceText[i].text = "70";
                    break;
                case 6:
                    teamSprite[i].SetSprite("bazooTank");
                    teamName[i].text = "bazooTank";
                    teamPriceText[i].text = "60";
                    break;
                case 7:
                    teamSprite[i].SetSprite("doubleTank");
                    teamName[i].text = "doubleTank";
                    teamPriceText[i].text = "80";
                    break;
                case 8:
                    teamSprite[i].SetSprite("gunTank");
                    teamName[i].text = "gunTank";
                    teamPriceText[i].text = "150";
                    break;
                case 9:
                    teamSprite[i].SetSprite("dragonTank");
                    teamName[i].text = "dragonTank";
                    teamPriceText[i].text = "200";
                    break;
                case 10:
                    teamSprite[i].SetSprite("bearTank");
                    teamName[i].text = "bearTank";
                    teamPriceText[i].text = "180";
                    break;
                case 11:
                    teamSprite[i].SetSprite("archerfishTank");
                    teamName[i].text = "archerfishTank";
                    teamPriceText[i].text = "90";
                    break;
                case 12:
                    teamSprite[i].SetSprite("bloom");
                    teamName[i].text = "bloom";
                    teamPriceText[i].text = "200";
                    break;
                case 13:
                    teamSprite[i].SetSprite("heli");
                    teamName[i].text = "heli";
                    teamPriceText[i].text = "200";
                    break;
                case 14:
                    teamSprite[i].SetSprite("mslr");
                    teamName[i].text = "mslr";
                    teamPriceText[i].text = "300";
                    break;
                default:
                    // An index outside 0-14 leaves that button's sprite and labels as they were.
                    Debug.Log("nothing");
                    break;
            }
        }
        
        // Shows the starting cap of 200.
        coinLimited.text = teamCoinLimited.ToString();
    }

	/// <summary>
	/// Runs only while not paused: advances the clock (until the stage finishes), counts down the
	/// six unit buttons and the special skill cooldown.
	/// </summary>
	void Update () {
        if(IsPause == false) {
            if(stageFinish == false) {
                //timer
                gameTimeSec = gameTimeSec + Time.deltaTime;
                // When the whole seconds pass 59 the minute advances and seconds restart at 0,
                // dropping the fraction; for example 60.02 seconds become minute+1 with 0 seconds.
                int gameTimeSecondInt = (int)gameTimeSec;
                if(gameTimeSecondInt > 59) {
                    gameTimeSec = 0;
                    gameTimeMin++;
                    gameTimeTextMin.text = gameTimeMin.ToString();
                    gameTimeTextMin.Commit();
                }
                else {
                    // Single digits get a leading zero, so 7 seconds shows as 07.
                    if(gameTimeSecondInt < 10) {
                        gameTimeTextSec.text = "0" + gameTimeSecondInt.ToString();
                        gameTimeTextSec.Commit();
                    }
                    else {
                        gameTimeTextSec.text = gameTimeSecondInt.ToString();
                        gameTimeTextSec.Commit();
                    } 
                }
            }

            //button cool timer
            if (button1CoolTime != 0) { 
                // Counting down only while nonzero keeps idle buttons at exactly 0.
                button1CoolTime = button1CoolTime - Time.deltaTime;
                float buttonCoolTimeUIsize = button1CoolTime / basicButton1CoolTime;
                // The overlay takes the manager's own scale with y replaced by the fraction left;
                // for example 2.5 of 10 seconds gives 0.25.
                Vector3 size = transform.localScale;
                size.y = buttonCoolTimeUIsize;
                button1CoolTimeRed.transform.localScale = size;
            }
            // The unit appears when its cooldown runs out, not when it is bought; resetting to 0
            // and clearing the flag lets the button be bought again.
            if (button1CoolTime < 0) {
                mkUnit(selectTeam[0]);
                button1CoolTime = 0;
                IsButton1CoolTime = false;
            }
            
            // Buttons 2 to 6 repeat button 1's countdown with their own fields and chosen unit.
            if (button2CoolTime != 0) {
                button2CoolTime = button2CoolTime - Time.deltaTime;
                float buttonCoolTimeUIsize = button2CoolTime / basicButton2CoolTime;
                Vector3 size = transform.localScale;
                size.y = buttonCoolTimeUIsize;
                button2CoolTimeRed.transform.localScale = size;
            }
            if (button2CoolTime < 0) {
                mkUnit(selectTeam[1]);
                button2CoolTime = 0;
                IsButton2CoolTime = false;
            }

            if (button3CoolTime != 0) {
                button3CoolTime = button3CoolTime - Time.deltaTime;
                float buttonCoolTimeUIsize = button3CoolTime / basicButton3CoolTime;
                Vector3 size = transform.localScale;
                size.y = buttonCoolTimeUIsize;
                button3CoolTimeRed.transform.localScale = size;
            }
            if (button3CoolTime < 0) {
                mkUnit(selectTeam[2]);
                button3CoolTime = 0;
                IsButton3CoolTime = false;
            }

            if (button4CoolTime != 0) {
                button4CoolTime = button4CoolTime - Time.deltaTime;
                float buttonCoolTimeUIsize = button4CoolTime / basicButton4CoolTime;
                Vector3 size = transform.localScale;
                size.y = buttonCoolTimeUIsize;
                button4CoolTimeRed.transform.localScale = size;
            }
            if (button4CoolTime < 0) {
                mkUnit(selectTeam[3]);
                button4CoolTime = 0;
                IsButton4CoolTime = false;
            }

            if (button5CoolTime != 0) {
                button5CoolTime = button5CoolTime - Time.deltaTime;
                float buttonCoolTimeUIsize = button5CoolTime / basicButton5CoolTime;
                Vector3 size = transform.localScale;
                size.y = buttonCoolTimeUIsize;
                button5CoolTimeRed.transform.localScale = size;
            }
            if (button5CoolTime < 0) {
                mkUnit(selectTeam[4]);
                button5CoolTime = 0;
                IsButton5CoolTime = false;
            }

            if (button6CoolTime != 0) {
                button6CoolTime = button6CoolTime - Time.deltaTime;
                float buttonCoolTimeUIsize = button6CoolTime / basicButton6CoolTime;
                Vector3 size = transform.localScale;
                size.y = buttonCoolTimeUIsize;
                button6CoolTimeRed.transform.localScale = size;
            }
            if (button6CoolTime < 0) {
                mkUnit(selectTeam[5]);
                button6CoolTime = 0;
                IsButton6CoolTime = false;
            }

            //special skill
            if(currentSpecialTime > 0.1f) {
                // While more than 0.1 seconds remain, the button is red, the whole seconds left
                // are shown (3.7 shows as 3) and the skill is blocked.
                setspecialButtonColor_Red();
                currentSpecialTime = currentSpecialTime - Time.deltaTime;
                SpecialTime.SetActive(true);
                SkillTime.text = "" + (int)currentSpecialTime;
                SkillTime.Commit();
                canSpecialSkill = false;
            }
            else {
                // At 0.1 seconds or less the countdown stops, leaving a small remainder in
                // currentSpecialTime.
                SpecialTime.SetActive(false);
                setSpecialButtonColor_White();
                canSpecialSkill = true;
            }
        }
    }

    //ingame button
    void HPbuttonClick() {
        // Asks the hero to recover HP if the coins cover the current cost and no recovery is
        // running; the cost then rises by 5, so the second use costs 55.
        if(IsPause == false) {
            if(teamCoinAmount >= HPRecoverlyCost && IsHPRecoverly == false) {
                Player.SendMessage("recoverlyHP");
                interfack_HPicon.SetActive(true);
                teamCoinAmount = teamCoinAmount - HPRecoverlyCost;
                HPRecoverlyCost = HPRecoverlyCost + 5;
                HPRecoverlyCostText.text = HPRecoverlyCost.ToString();
                IsHPRecoverly = true;
            }
            else {
                // A failed purchase shows the message box for one second through wrongBoxsetFalse.
                wrongBox.SetActive(true);
                wrongText.text = "not enough money";
                StartCoroutine("wrongBoxsetFalse");
            }
        }
    }

    void MPbuttonClick() {
        if (IsPause == false) {
            // MP recovery always costs 50 and is blocked while one is running.
            if (teamCoinAmount >= MPRecoverlyCost && IsMPRecoverly == false) {
                Player.SendMessage("recoverlyMP");
                interfack_MPicon.SetActive(true);
                teamCoinAmount = teamCoinAmount - MPRecoverlyCost;
                IsMPRecoverly = true;
            }
            else {
                wrongBox.SetActive(true);
                wrongText.text = "not enough money";
                StartCoroutine("wrongBoxsetFalse");
            }
        }
    }

    /// <summary>
    /// Called when a recovery ends: hides its icon and allows the next purchase.
    /// </summary>
    void HPButtonFinish() {
        interfack_HPicon.SetActive(false);
        IsHPRecoverly = false;
    }

    void MPButtonFinish() {
        interfack_MPicon.SetActive(false);
        IsMPRecoverly = false;
    }

    void skillButtonClick() {
        // Sends setSpecial only while the cooldown is over and the game is not paused.
        if(canSpecialSkill == true) {
            if (IsPause == false) {
                Player.SendMessage("setSpecial");
            }
        }
    }

    void setSkillButtonColor_White() {
        skillButton.color = new Color(1f, 1f, 1f);
    }

    void setSkillButtonColor_Red() {
        skillButton.color = Color.red;
    }

    void setSkillTime() {
        // Starts the special skill cooldown at its full length for Update to count down.
        currentSpecialTime = specialTime;
    }

    void setSpecialButtonColor_White() {
        specialButton.color = new Color(1f, 1f, 1f);
    }

    void setspecialButtonColor_Red() {
        specialButton.color = Color.red;
    }

    //IngameUpgrade
    void HPRecoverlyButton() {
        // Shares HPRecoverlyCost with HPbuttonClick, so either purchase raises the price of both;
        // it then redraws the HP bar and text from the stored HP and startHP.
        if (HPRecoverlyCost <= teamCoinAmount) {
            Player.SendMessage("setStartUP");
            Vector2 POS = GameObject.FindWithTag("Player").transform.position;
            Instantiate(HPEFF, POS, Quaternion.identity);
            teamCoinAmount = teamCoinAmount - HPRecoverlyCost;
            HPRecoverlyCost = HPRecoverlyCost + 5;
            HPRecoverlyCostText.text = HPRecoverlyCost.ToString();
            // For example HP 50 with startHP 200 gives a bar scale of 0.25 and the text 50/200.
            HPBarNum = HP / startHP;
            Vector3 size = transform.localScale;
            size.x = HPBarNum;
            InterfaceHPBar.transform.localScale = size;
            int HPint = (int)HP;
            interfaceHPText.text = HPint.ToString() + "/" + startHP.ToString();
        }
        else {
            wrongBox.SetActive(true);
            wrongText.text = "not enough money";
            StartCoroutine("wrongBoxsetFalse");
        }
    }

    void setCoolTimeUpgrade() {
        // Each paid station level cuts buttons 1-4's full cooldowns, tells the station its new
        // level and shows the next cost. At level 3 no branch matches, so a click does nothing.
        if (IsPause == false) {
            //stationLevelUp
            if (stationLevel == 0) {
                if (stationLevel_1_Cost <= teamCoinAmount) {
                    stationLevel++;
                    teamCoinAmount = teamCoinAmount - stationLevel_1_Cost;
                    // The cast to int truncates the result. Unit 8's 13 seconds become 10 (10.4),
                    // then 8 at level 2 and 7 (7.2) at level 3; a cooldown already running keeps
                    // its old length.
                    basicButton1CoolTime = (int)(basicButton1CoolTime * 0.8f);
                    basicButton2CoolTime = (int)(basicButton2CoolTime * 0.8f);
                    basicButton3CoolTime = (int)(basicButton3CoolTime * 0.8f);
                    basicButton4CoolTime = (int)(basicButton4CoolTime * 0.8f);
                    teamStation.SendMessage("setUpgrade", 1);
                    stationLevelCostText.text = stationLevel_2_Cost.ToString();
                    stationLevelInfoText.text = stationLevel.ToString();
                }
                else {
                    wrongBox.SetActive(true);
                    wrongText.text = "not enough money";
                    StartCoroutine("wrongBoxsetFalse");
                }

            }
            else if (stationLevel == 1) {
                if (stationLevel_2_Cost <= teamCoinAmount) {
                    stationLevel++;
                    teamCoinAmount = teamCoinAmount - stationLevel_2_Cost;
                    basicButton1CoolTime = (int)(basicButton1CoolTime * 0.8f);
                    basicButton2CoolTime = (int)(basicButton2CoolTime * 0.8f);
                    basicButton3CoolTime = (int)(basicButton3CoolTime * 0.8f);
                    basicButton4CoolTime = (int)(basicButton4CoolTime * 0.8f);
                    teamStation.SendMessage("setUpgrade", 2);
                    stationLevelCostText.text = stationLevel_3_Cost.ToString();
                    stationLevelInfoText.text = stationLevel.ToString();
                }
                else {
                    wrongBox.SetActive(true);
                    wrongText.text = "not enough money";
                    StartCoroutine("wrongBoxsetFalse");
                }

            }
            else if (stationLevel == 2) {
                if (stationLevel_3_Cost <= teamCoinAmount) {
                    stationLevel++;
                    teamCoinAmount = teamCoinAmount - stationLevel_3_Cost;
                    // The last level cuts by only 10 percent instead of 20.
                    basicButton1CoolTime = (int)(basicButton1CoolTime * 0.9f);
                    basicButton2CoolTime = (int)(basicButton2CoolTime * 0.9f);
                    basicButton3CoolTime = (int)(basicButton3CoolTime * 0.9f);
                    basicButton4CoolTime = (int)(basicButton4CoolTime * 0.9f);
                    teamStation.SendMessage("setUpgrade", 3);
                    stationLevelCostText.text = "MAX";
                    stationLevelInfoText.text = "MAX";
                    // The third level also activates the team cannon, with its effect appearing
                    // 0.8 seconds later.
                    teamCanon.SetActive(true);
                    StartCoroutine("startMakeCanonEFF");
                }
                else {
                    wrongBox.SetActive(true);
                    wrongText.text = "not enough money";
                    StartCoroutine("wrongBoxsetFalse");
                }

            }
        }
    }

    /// <summary>
    /// Each purchase drops a new coin machine at x = 1 to 5 (by current level) and height 15, under
    /// gravity, passes it the owned machine tier and raises the coin cap. Level 5 and any short
    /// balance both end in the message branch.
    /// </summary>
    void makeCoinMachine() {
        if (IsPause == false) { 
            if (coinSpeedLevel == 0 && coinSpeedCost <= teamCoinAmount) {
                setDoubleCoin();
                Vector2 coinPOS = new Vector2(1f, 15);
                // The prefab was chosen in playerCoinMachineSetting from the stored upgrades.
                GameObject coinMacinePfab = Instantiate(coinMachineBasic, coinPOS, Quaternion.identity) as GameObject;
                coinMacinePfab.GetComponent<Rigidbody2D>().gravityScale = 1f;
                coinMacinePfab.SendMessage("startCoinEFF");

                // The tier message tells the machine which of the four speeds to use; a literal 0
                // is passed as an object.
                if (teamCoinMachineNumber == 3) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 3);
                }
                else if (teamCoinMachineNumber == 2) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 2);
                }
                else if (teamCoinMachineNumber == 1) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 1);
                }
                else if (teamCoinMachineNumber == 0) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", (object)0);
                }

                teamCoinAmount = teamCoinAmount - coinSpeedCost;
                // The cap for one machine is 300; later purchases set 500, 700, 900 and 1200.
                teamCoinLimited = 300;
                coinSpeedCostText.text = coinSpeedCost.ToString();
                coinLimited.text = teamCoinLimited.ToString();
            }
            else if (coinSpeedLevel == 1 && coinSpeedCost <= teamCoinAmount) {
                Vector2 coinPOS = new Vector2(2f, 15);
                GameObject coinMacinePfab = Instantiate(coinMachineBasic, coinPOS, Quaternion.identity) as GameObject;
                coinMacinePfab.GetComponent<Rigidbody2D>().gravityScale = 1f;
                coinMacinePfab.SendMessage("startCoinEFF");

                if (teamCoinMachineNumber == 3) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 3);
                }
                else if (teamCoinMachineNumber == 2) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 2);
                }
                else if (teamCoinMachineNumber == 1) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 1);
                }
                else if (teamCoinMachineNumber == 0) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", (object)0);
                }

                teamCoinAmount = teamCoinAmount - coinSpeedCost;
                coinSpeedCostText.text = coinSpeedCost.ToString();
                setDoubleCoin();
                teamCoinLimited = 500;
                coinLimited.text = teamCoinLimited.ToString();
            }
            else if (coinSpeedLevel == 2 && coinSpeedCost <= teamCoinAmount) {
                Vector2 coinPOS = new Vector2(3f, 15);
                GameObject coinMacinePfab = Instantiate(coinMachineBasic, coinPOS, Quaternion.identity) as GameObject;
                coinMacinePfab.GetComponent<Rigidbody2D>().gravityScale = 1f;
                coinMacinePfab.SendMessage("startCoinEFF");

                if (teamCoinMachineNumber == 3) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 3);
                }
                else if (teamCoinMachineNumber == 2) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 2);
                }
                else if (teamCoinMachineNumber == 1) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 1);
                }
                else if (teamCoinMachineNumber == 0) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", (object)0);
                }
                setDoubleCoin();
                teamCoinAmount = teamCoinAmount - coinSpeedCost;
                coinSpeedCostText.text = coinSpeedCost.ToString();
                teamCoinLimited = 700;
                coinLimited.text = teamCoinLimited.ToString();
            }
            else if (coinSpeedLevel == 3 && coinSpeedCost <= teamCoinAmount) {
                Vector2 coinPOS = new Vector2(4f, 15);
                GameObject coinMacinePfab = Instantiate(coinMachineBasic, coinPOS, Quaternion.identity) as GameObject;
                coinMacinePfab.GetComponent<Rigidbody2D>().gravityScale = 1f;
                coinMacinePfab.SendMessage("startCoinEFF");

                if (teamCoinMachineNumber == 3) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 3);
                }
                else if (teamCoinMachineNumber == 2) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 2);
                }
                else if (teamCoinMachineNumber == 1) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 1);
                }
                else if (teamCoinMachineNumber == 0) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", (object)0);
                }
                setDoubleCoin();
                teamCoinAmount = teamCoinAmount - coinSpeedCost;
                coinSpeedCostText.text = coinSpeedCost.ToString();
                teamCoinLimited = 900;
                coinLimited.text = teamCoinLimited.ToString();
            }
            else if (coinSpeedLevel == 4 && coinSpeedCost <= teamCoinAmount) {
                Vector2 coinPOS = new Vector2(5f, 15);
                GameObject coinMacinePfab = Instantiate(coinMachineBasic, coinPOS, Quaternion.identity) as GameObject;
                coinMacinePfab.GetComponent<Rigidbody2D>().gravityScale = 1f;
                coinMacinePfab.SendMessage("startCoinEFF");

                if (teamCoinMachineNumber == 3) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 3);
                }
                else if (teamCoinMachineNumber == 2) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 2);
                }
                else if (teamCoinMachineNumber == 1) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", 1);
                }
                else if (teamCoinMachineNumber == 0) {
                    coinMacinePfab.SendMessage("setCoinSpeedLevel", (object)0);
                }
                setDoubleCoin();
                teamCoinAmount = teamCoinAmount - coinSpeedCost;
                coinSpeedCostText.text = "MAX";
                teamCoinLimited = 1200;
                coinLimited.text = teamCoinLimited.ToString();
            }
            else {
                wrongBox.SetActive(true);
                wrongText.text = "not enough money";
                StartCoroutine("wrongBoxsetFalse");
            }
        }  
    }

    /// <summary>
    /// Raises coinSpeedLevel by one; going from 4 to 5 shows MAX instead of the number.
    /// </summary>
    void setDoubleCoin() {
        if (coinSpeedLevel == 4) {
            coinSpeedLevel++;
            coinSpeedLevelText.text = "MAX";
        }
        else {
            coinSpeedLevel++;
            coinSpeedLevelText.text = coinSpeedLevel.ToString();
            coinSpeedCostText.text = coinSpeedCost.ToString();
        }
        
    }

    /// <summary>
    /// A destroyed machine lowers the level by one and restores the previous cap. For example,
    /// level 3 becomes 2 with a cap of 500, and level 5 (MAX) becomes 4 with 900 and its cost shown
    /// again. At level 0, the level goes to -1 with the base cap of 200.
    /// </summary>
    void setCoinMachineDestroy() {
        if (coinSpeedLevel == 5) {
            coinSpeedLevel--;
            coinSpeedLevelText.text = coinSpeedLevel.ToString();
            coinSpeedCostText.text = coinSpeedCost.ToString();
            teamCoinLimited = 900;
            coinLimited.text = teamCoinLimited.ToString();
        }
        else if (coinSpeedLevel == 4) {
            coinSpeedLevel--;
            coinSpeedLevelText.text = coinSpeedLevel.ToString();
            teamCoinLimited = 700;
            coinLimited.text = teamCoinLimited.ToString();
        }
        else if (coinSpeedLevel == 3) {
            coinSpeedLevel--;
            coinSpeedLevelText.text = coinSpeedLevel.ToString();
            teamCoinLimited = 500;
            coinLimited.text = teamCoinLimited.ToString();
        }
        else if (coinSpeedLevel == 2) {
            coinSpeedLevel--;
            coinSpeedLevelText.text = coinSpeedLevel.ToString();
            teamCoinLimited = 300;
            coinLimited.text = teamCoinLimited.ToString();
        }
        else if (coinSpeedLevel == 1) {
            coinSpeedLevel--;
            coinSpeedLevelText.text = coinSpeedLevel.ToString();
            teamCoinLimited = 200;
            coinLimited.text = teamCoinLimited.ToString();
        }
        else if (coinSpeedLevel == 0) {
            coinSpeedLevel--;
            coinSpeedLevelText.text = coinSpeedLevel.ToString();
            teamCoinLimited = 200;
            coinLimited.text = teamCoinLimited.ToString();
        }
    }

    //coin administer
    void startGetCoin() {
        // Passive income starts one interval after the call and repeats every interval.
        InvokeRepeating("getCoin", teamCoinSpeed, teamCoinSpeed);
    }

    void startEnemyGetCoin() {
        // setEnemyDoubleCoin and setEnemyDownCoin cancel and restart this timer to change its
        // speed.
        InvokeRepeating("getEnemyCoin", enemyCoinSpeed, enemyCoinSpeed);
    }

    /// <summary>
    /// Adds one coin per tick up to the cap. An amount at or above the cap is set back to it, so
    /// income from machines above the cap is trimmed at the next tick: 450 with the cap lowered to
    /// 300 becomes 300.
    /// </summary>
    void getCoin() {
        if (IsPause == false) {
            if (teamCoinLimited <= teamCoinAmount) {
                teamCoinAmount = teamCoinLimited;
                coin.text = teamCoinAmount.ToString();
            }
            else {
                teamCoinAmount++;
                coin.text = teamCoinAmount.ToString();
            }
        }
    }

    /// <summary>
    /// Income from a coin machine: one coin, with no cap check.
    /// </summary>
    void coinMachineGetCoin() {
        if (IsPause == false) {
            teamCoinAmount++;
            coin.text = teamCoinAmount.ToString();
        }
    }

    /// <summary>
    /// Adds the whole amount only while below the cap, so it can overshoot once; 195 plus 10 with
    /// cap 200 gives 205, which getCoin trims to 200.
    /// </summary>
    void getCoinMeteo(int num) {
        if (teamCoinAmount >= teamCoinLimited) {
            teamCoinAmount = teamCoinLimited;
        }
        else {
            teamCoinAmount = teamCoinAmount + num;
        }
        coin.text = teamCoinAmount.ToString();
    }

    /// <summary>
    /// Stage 0 gives the enemy no passive income.
    /// </summary>
    void getEnemyCoin() {
        if (IsPause == false) {
            if (stageNum != 0) {
                EnemyCoinAmount++;
                enemyCoin.text = EnemyCoinAmount.ToString();
            }
        }
    }

    /// <summary>
    /// getCoinNum and setCoinNum expose the enemy coin amount; setCoinNum subtracts the given
    /// number.
    /// </summary>
    int getCoinNum() {
        
        return EnemyCoinAmount;
    }

    void setCoinNum(int num) {
        EnemyCoinAmount = EnemyCoinAmount - num;
    }

    //IngameWrongBox timer
    private IEnumerator wrongBoxsetFalse() {
        // Hides the message box one second after a failed purchase.
        yield return new WaitForSeconds(1f);
        wrongBox.SetActive(false);
    }

    /// <summary>
    /// Buys the first button's unit: pays its price now and starts its cooldown, after which Update
    /// spawns it. A busy button shows the same message as a lack of coins.
    /// </summary>
    void team1Button() {
        if (IsPause == false) {
            if (unitCoinPrice[selectTeam[0]] <= teamCoinAmount && IsButton1CoolTime == false) {
                teamCoinAmount = teamCoinAmount - unitCoinPrice[selectTeam[0]];
                button1CoolTime = basicButton1CoolTime;
                IsButton1CoolTime = true;
            }
            else {
                wrongBox.SetActive(true);
                wrongText.text = "not enough money";
                StartCoroutine("wrongBoxsetFalse");
            }
        }
    }

    /// <summary>
    /// Buttons 2 to 6 repeat team1Button with their own chosen unit, cooldown and busy flag.
    /// </summary>
    void team2Button() {
        if (IsPause == false) {
            if (unitCoinPrice[selectTeam[1]] <= teamCoinAmount && IsButton2CoolTime == false) {
                teamCoinAmount = teamCoinAmount - unitCoinPrice[selectTeam[1]];
                button2CoolTime = basicButton2CoolTime;
                IsButton2CoolTime = true;
            }
            else {
                wrongBox.SetActive(true);
                wrongText.text = "not enough money";
                StartCoroutine("wrongBoxsetFalse");
            }
        }
    }

    void team3Button() {
        if (IsPause == false) {
            if (unitCoinPrice[selectTeam[2]] <= teamCoinAmount && IsButton3CoolTime == false) {
                teamCoinAmount = teamCoinAmount - unitCoinPrice[selectTeam[2]];
                button3CoolTime = basicButton3CoolTime;
                IsButton3CoolTime = true;
            }
            else {
                wrongBox.SetActive(true);
                wrongText.text = "not enough money";
                StartCoroutine("wrongBoxsetFalse");
            }
        }
    }

    void team4Button() {
        if (IsPause == false) {
            if (unitCoinPrice[selectTeam[3]] <= teamCoinAmount && IsButton4CoolTime == false) {
                teamCoinAmount = teamCoinAmount - unitCoinPrice[selectTeam[3]];
                button4CoolTime = basicButton4CoolTime;
                IsButton4CoolTime = true;
            }
            else {
                wrongBox.SetActive(true);
                wrongText.text = "not enough money";
                StartCoroutine("wrongBoxsetFalse");
            }
        }
    }

    void team5Button() {
        if (IsPause == false) {
            if (unitCoinPrice[selectTeam[4]] <= teamCoinAmount && IsButton5CoolTime == false) {
                teamCoinAmount = teamCoinAmount - unitCoinPrice[selectTeam[4]];
                button5CoolTime = basicButton5CoolTime;
                IsButton5CoolTime = true;
            }
            else {
                wrongBox.SetActive(true);
                wrongText.text = "not enough money";
                StartCoroutine("wrongBoxsetFalse");
            }
        }
    }

    void team6Button() {
        if (IsPause == false) {
            if (unitCoinPrice[selectTeam[5]] <= teamCoinAmount && IsButton6CoolTime == false) {
                teamCoinAmount = teamCoinAmount - unitCoinPrice[selectTeam[5]];
                button6CoolTime = basicButton6CoolTime;
                IsButton6CoolTime = true;
            }
            else {
                wrongBox.SetActive(true);
                wrongText.text = "not enough money";
                StartCoroutine("wrongBoxsetFalse");
            }
        }
    }

    /// <summary>
    /// Spawns a team unit at mkPoint with a name built from a counter that steps by 5 (team5,
    /// team10, …), passes it the same number through setTeamLayerNum and records the name for
    /// pause.
    /// </summary>
    void mkUnit(int unitNum) {
        teamNum = teamNum + 5;
        string unitName = "team" + teamNum;
        mkUnitEff();
        GameObject Clone = Instantiate(teamUnitArray[unitNum], mkPoint.transform.position, Quaternion.identity) as GameObject;
        Clone.SendMessage("setTeamLayerNum", teamNum);
        Clone.name = unitName;
        if (teamArrNum >= teamArr.Length) System.Array.Resize(ref teamArr, teamArr.Length + 100);
        teamArr[teamArrNum] = unitName;
        teamArrNum++;
    }

    void mkUnitEff() {
        // The spawn effect appears half a unit to the right of the spawn point.
        Vector2 POS = new Vector2(mkPoint.transform.position.x+0.5f, mkPoint.transform.position.y);
        Instantiate(mkUnitEFF, POS, Quaternion.identity);
    }

    //IngameSetLevelStation
    void setHeroLevelButton() {
        // Raises the hero one level at a time for 120, 250 and 400 coins and sends levelUP with
        // the new level. At level 3, or without enough coins, the message box is shown.
        if (IsPause == false) {
            if (heroLevel_1_Cost <= teamCoinAmount && heroLevel == 0) {
                heroLevel++;
                teamCoinAmount = teamCoinAmount - heroLevel_1_Cost;
                Player.SendMessage("levelUP", 1);
                heroLevelInfoText.text = "1";
                heroLevelCostText.text = heroLevel_2_Cost.ToString();
            }
            else if (heroLevel_2_Cost <= teamCoinAmount && heroLevel == 1) {
                heroLevel++;
                teamCoinAmount = teamCoinAmount - heroLevel_2_Cost;
                Player.SendMessage("levelUP", 2);
                heroLevelInfoText.text = "2";
                heroLevelCostText.text = heroLevel_3_Cost.ToString();
            }
            else if (heroLevel_3_Cost <= teamCoinAmount && heroLevel == 2) {
                heroLevel++;
                teamCoinAmount = teamCoinAmount - heroLevel_3_Cost;
                Player.SendMessage("levelUP", 3);
                heroLevelInfoText.text = "MAX";
                heroLevelCostText.text = "MAX";
            }
            else {
                wrongBox.SetActive(true);
                wrongText.text = "not enough money";
                StartCoroutine("wrongBoxsetFalse");
            }
        }  
    }

    /// <summary>
    /// Waits 0.8 seconds before the cannon effect appears at canonPoint.
    /// </summary>
    private IEnumerator startMakeCanonEFF() {
        yield return new WaitForSeconds(0.8f);
        makeCanonEFF();
    }

    //MakeCanonGrapicEff
    void makeCanonEFF() {
        Instantiate(setCanonEFF, canonPoint.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Stops enemy income and restarts it 0.17 seconds faster; the first new coin comes one new
    /// interval later.
    /// </summary>
    void setEnemyDoubleCoin() {
        CancelInvoke("getEnemyCoin");
        enemyCoinSpeed=enemyCoinSpeed - 0.17f;
        startEnemyGetCoin();
    }

    /// <summary>
    /// Stops enemy income and restarts it at the base 0.8-second interval.
    /// </summary>
    void setEnemyDownCoin() {
        CancelInvoke("getEnemyCoin");
        enemyCoinSpeed = enemyBasicCoinSpeed;
        startEnemyGetCoin();
    }

    // Player die
    void PlayerDie() {
        // Stops the clock, shows the game-over box and pauses, which halts income, AI ticks and
        // unit cooldowns.
        stageFinish = true;
        gameOverBox.SetActive(true);
        IsPause = true;
    }

    //playerWin MSG
    void stageClearResult() {
        // The stageFinish check runs first, and enemyStationDestroy sets it at once, so a second
        // clear message, or one after PlayerDie, is ignored.
        if(stageFinish == false) {
            enemyStationDestroy();
            stageClearAllEnemy();
            setBackGroundMusic(S_resultMusic);
            Player.SendMessage("stageClear");
            // Pausing here freezes income, the AI and button timers on the result screen.
            IsPause = true;
            addEnemyKill();

            //Item
            itemSetting();

            // The first clear of the newest stage raises the unlock level; for example stage 5
            // with limit 5 stores 6.
            int currentStageNum = PlayerPrefs.GetInt("currentStage");
            int currentLimitedNum = PlayerPrefs.GetInt("limitedStageNum");
            if (currentStageNum == currentLimitedNum) {
                currentLimitedNum++;
                PlayerPrefs.SetInt("limitedStageNum", currentLimitedNum);
            }
        }
    }

    //tutorial to stage#1
    void nextTutorialStage1() {
        // Moves from the tutorial straight to the first stage scene.
        SceneManager.LoadScene("Scene #0_1");
    }

    void stageClearAllEnemy() {
        CancelInvoke("mkUnit");
        // Looks up each recorded enemy name and destroys any object still found, so units spawned
        // without a recorded name would survive.
        for(int i = 0; i < EnemyArr.Length; i++) {
            GameObject Enemy = GameObject.Find(EnemyArr[i]);
            if(Enemy != null) {
                Destroy(Enemy);
            }
        }
    }

    void enemyStationDestroy() {
        // Setting stageFinish here stops the clock and blocks a second stageClearResult.
        stageFinish = true;
        clearBox.SetActive(true);
        if(enemy_coinMachine != null) {
            enemy_coinMachine.SendMessage("destroy");
        }
	}

    void stageBossAudioClip(int bossNum) {
        // Boss 1 switches to the boss track; other numbers keep the current music.
        if(bossNum == 1) {
            setBackGroundMusic(S_stage8Boss);
        }
        else if (bossNum == 2) {

        }
    }

    //killEnemyNumberCheck
    void checkEnemyKill(int num) {
        // Adds to both the stored running total and this run's HUD count.
        killEnemyNum = killEnemyNum + num;
        currentKillEnemyNum = currentKillEnemyNum + num;
        killEnemyText.text = currentKillEnemyNum.ToString();
    }

    void addEnemyKill() {
        // Saves the running total under a per-stage key, which Start reads back on the next play.
        string stageKillEnemy = "stage" + stageNum + "KillEnemy";
        PlayerPrefs.SetInt(stageKillEnemy, killEnemyNum);
    }

    //ItemSetting
    void itemSetting() {
        // Rolls the clear reward. goldDraw is 0-9 and goldOdds 1-5, so gold drops with a chance of
        // goldOdds in ten; the bonuses for a first clear, and for the band's last stage on first
        // clear, are added on top.
        int goldDraw = Random.Range(0, 10);
        int goldOdds = itemRandomNum();
        int bossClearGoldBoxRewad = 0;
        int newLevelOpenItem = 0;
        int goldAmountNum = 0;
        if (stageNum > 0 && stageNum <= 8) {
            // The boss bonus needs both the band's last stage and a first clear; its label is only
            // written when it is paid.
            if (stageNum == 8 & stageNum == limitedStageNum) {
                bossClearGoldBoxRewad = 5;
                bossGoldNumText.text = "X" + bossClearGoldBoxRewad;
            }

            if (stageNum == limitedStageNum) {
                newLevelOpenItem = 1;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }
            else {
                newLevelOpenItem = 0;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }

            // For example 60 kills give goldOdds 3, so draws 0, 1 and 2 win: a 30 percent chance.
            if (goldOdds > goldDraw) {
                // Random.Range with ints excludes the maximum, so this band always gives 1; later
                // bands give 2, 2-3, 3-4, 3-5, 4-6, 4-7, 5-7 and 6-8.
                goldAmountNum = Random.Range(1, 2);
                clearGoldNumText.text = "X" + goldAmountNum;
            }
            else {
                goldAmountNum = 0;
                clearGoldNumText.text = "X" + goldAmountNum;
            }
        }
        else if (stageNum > 8 && stageNum <= 17) {
            if (stageNum == 17 & stageNum == limitedStageNum) {
                bossClearGoldBoxRewad = 7;
                bossGoldNumText.text = "X" + bossClearGoldBoxRewad;
            }

            if (stageNum == limitedStageNum) {
                newLevelOpenItem = 2;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }
            else {
                newLevelOpenItem = 0;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }

            if (goldOdds > goldDraw) {
                goldAmountNum = Random.Range(2, 3);
                clearGoldNumText.text = "X" + goldAmountNum;
            }
            else {
                goldAmountNum = 0;
                clearGoldNumText.text = "X" + goldAmountNum;
            }
        }
        else if (stageNum > 17 && stageNum <= 26) {
            if (stageNum == 26 & stageNum == limitedStageNum) {
                bossClearGoldBoxRewad = 10;
                bossGoldNumText.text = "X" + bossClearGoldBoxRewad;
            }

            if (stageNum == limitedStageNum) {
                newLevelOpenItem = 3;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }
            else {
                newLevelOpenItem = 0;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }

            if (goldOdds > goldDraw) {
                goldAmountNum = Random.Range(2, 4);
                clearGoldNumText.text = "X" + goldAmountNum;
            }
            else {
                goldAmountNum = 0;
                clearGoldNumText.text = "X" + goldAmountNum;
            }
        }
        else if (stageNum > 26 && stageNum <= 35) {
            if (stageNum == 35 & stageNum == limitedStageNum) {
                bossClearGoldBoxRewad = 12;
                bossGoldNumText.text = "X" + bossClearGoldBoxRewad;
            }

            if (stageNum == limitedStageNum) {
                newLevelOpenItem = 4;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }
            else {
                newLevelOpenItem = 0;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }

            if (goldOdds > goldDraw) {
                goldAmountNum = Random.Range(3, 5);
                clearGoldNumText.text = "X" + goldAmountNum;
            }
            else {
                goldAmountNum = 0;
                clearGoldNumText.text = "X" + goldAmountNum;
            }
        }
        else if (stageNum > 35 && stageNum <= 44) {
            if (stageNum == 44 & stageNum == limitedStageNum) {
                bossClearGoldBoxRewad = 15;
                bossGoldNumText.text = "X" + bossClearGoldBoxRewad;
            }

            if (stageNum == limitedStageNum) {
                newLevelOpenItem = 5;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }
            else {
                newLevelOpenItem = 0;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }

            if (goldOdds > goldDraw) {
                goldAmountNum = Random.Range(3, 6);
                clearGoldNumText.text = "X" + goldAmountNum;
            }
            else {
                goldAmountNum = 0;
                clearGoldNumText.text = "X" + goldAmountNum;
            }
        }
        else if (stageNum > 44 && stageNum <= 53) {
            if (stageNum == 53 & stageNum == limitedStageNum) {
                bossClearGoldBoxRewad = 20;
                bossGoldNumText.text = "X" + bossClearGoldBoxRewad;
            }

            if (stageNum == limitedStageNum) {
                newLevelOpenItem = 5;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }
            else {
                newLevelOpenItem = 0;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }

            if (goldOdds > goldDraw) {
                goldAmountNum = Random.Range(4, 7);
                clearGoldNumText.text = "X" + goldAmountNum;
            }
            else {
                goldAmountNum = 0;
                clearGoldNumText.text = "X" + goldAmountNum;
            }
        }
        else if (stageNum > 53 && stageNum <= 62) {
            if (stageNum == 62 & stageNum == limitedStageNum) {
                bossClearGoldBoxRewad = 20;
                bossGoldNumText.text = "X" + bossClearGoldBoxRewad;
            }

            if (stageNum == limitedStageNum) {
                newLevelOpenItem = 5;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }
            else {
                newLevelOpenItem = 0;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }

            if (goldOdds > goldDraw) {
                goldAmountNum = Random.Range(4, 8);
                clearGoldNumText.text = "X" + goldAmountNum;
            }
            else {
                goldAmountNum = 0;
                clearGoldNumText.text = "X" + goldAmountNum;
            }
        }
        else if (stageNum > 62 && stageNum <= 71) {
            if (stageNum == 71 & stageNum == limitedStageNum) {
                bossClearGoldBoxRewad = 20;
                bossGoldNumText.text = "X" + bossClearGoldBoxRewad;
            }

            if (stageNum == limitedStageNum) {
                newLevelOpenItem = 5;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }
            else {
                newLevelOpenItem = 0;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }

            if (goldOdds > goldDraw) {
                goldAmountNum = Random.Range(5, 8);
                clearGoldNumText.text = "X" + goldAmountNum;
            }
            else {
                goldAmountNum = 0;
                clearGoldNumText.text = "X" + goldAmountNum;
            }
        }
        else if (stageNum > 71 && stageNum <= 80) {
            if (stageNum == 80 & stageNum == limitedStageNum) {
                bossClearGoldBoxRewad = 20;
                bossGoldNumText.text = "X" + bossClearGoldBoxRewad;
            }

            if (stageNum == limitedStageNum) {
                newLevelOpenItem = 5;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }
            else {
                newLevelOpenItem = 0;
                newStageBonusNumText.text = "X" + newLevelOpenItem;
            }

            if (goldOdds > goldDraw) {
                goldAmountNum = Random.Range(6, 9);
                clearGoldNumText.text = "X" + goldAmountNum;
            }
            else {
                goldAmountNum = 0;
                clearGoldNumText.text = "X" + goldAmountNum;
            }
        }
        // For example a first clear of stage 17 with a winning draw pays 2 for the new stage, 2
        // gold and 7 boss gold, for 11 in total; stage 0 pays 0.
        finalGoldNum = newLevelOpenItem + goldAmountNum + bossClearGoldBoxRewad;
    }

    int itemRandomNum() {
        // Returns 1-5 by total kills on this stage.
        if (killEnemyNum < 20) {
            return 1;
        }
        else if (killEnemyNum >= 20 && killEnemyNum <= 50) {
            // For example 20 to 50 kills give 2, and 121 kills give 5.
            return 2;
        }
        else if (killEnemyNum > 50 && killEnemyNum <= 80) {
            return 3;
        }
        else if (killEnemyNum > 80 && killEnemyNum <= 120) {
            return 4;
        }
        else if (killEnemyNum > 120) {
            return 5;
        }
        else {
            return 0;
        }
    }

    //PauseClick
    void pauseClick() {
        // Pauses the manager and sends setIsPauseTrue to each recorded team and enemy unit still
        // found by name.
        IsPause = true;
        pauseBox.SetActive(true); 

        for (int i = 0; i < teamArr.Length; i++) {
            GameObject teamUnit = GameObject.Find(teamArr[i]);
            if(teamUnit != null) {
                teamUnit.SendMessage("setIsPauseTrue");
            }
        }

        for (int i = 0; i < EnemyArr.Length; i++) {
            GameObject enemyUnit = GameObject.Find(EnemyArr[i]);
            if (enemyUnit != null) {
                enemyUnit.SendMessage("setIsPauseTrue");
            }
        }
    }

    void cancelClick() {
        // Reverses pauseClick: unpauses and sends setIsPauseFalse to the same recorded units.
        IsPause = false;
        pauseBox.SetActive(false);

        for (int i = 0; i < teamArr.Length; i++) {
            GameObject teamUnit = GameObject.Find(teamArr[i]);
            if (teamUnit != null) {
                teamUnit.SendMessage("setIsPauseFalse");
            }
        }

        for (int i = 0; i < EnemyArr.Length; i++) {
            GameObject enemyUnit = GameObject.Find(EnemyArr[i]);
            if (enemyUnit != null) {
                enemyUnit.SendMessage("setIsPauseFalse");
            }
        }
    }

    void goTitleClick() {
        // The scene load finishes on a later frame, so the pause box can still be hidden here.
        SceneManager.LoadScene("StageMap");
        pauseBox.SetActive(false);
    }

    void getGoldBox(int num) {
        // Adds the gold box's coins straight to team coins, with no cap check; the coin label
        // updates at the next getCoin tick.
        teamCoinAmount = teamCoinAmount + num;
    }
}
