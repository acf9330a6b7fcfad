// Tests of the battle (J10-J26): "Scene #N" opened through the start's builder after the
// preferences a player would have set, then taps on "GM", messages and simulated time.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BattleTests
	{
		/// <summary>
		/// Game manager of the battle that Battle opened last. Every helper and test reads it, so
		/// each test calls Battle before anything else.
		/// </summary>
		static cs_GameManager gm;

		// A fresh world with the preferences set, then the stage's battle opened by the stage map's button.
		static void Battle(int stage, int hero = 0, bool typical = true, string pref = null, int value = 1)
		{
			// Preferences are written after the world is opened and before StageMap loads, so the
			// stage map and the battle both read them.
			World.Open("Title");
			PlayerPrefs.SetInt("limitedStageNum", stage);
			// With typical false, only the stage number and pref are written, so the hero and team
			// slots keep the fresh world's values; UnitsPastTheHundredthAreStillRecorded calls
			// that six fork slots.
			if (typical)
			{
				PlayerPrefs.SetInt("player_heroSelectNum", hero);
				// Writes team0Num to team5Num as 0 to 5, one unit per slot in order; under this
				// setup StartUpCreatesTheHero expects teamName2 to read boxTank.
				for (int i = 0; i < 6; i++) PlayerPrefs.SetInt("team" + i + "Num", i);
			}
			// pref is written last, so it can overwrite a key above. ClearOfAnOlderStage uses this
			// to raise limitedStageNum to 12 while the map still taps stage08.
			if (pref != null) PlayerPrefs.SetInt(pref, value);
			Engine.LoadScene("StageMap");
			// Runs a frame after the load and another after the click, so that objects of the new
			// scene can be found.
			Engine.Step();
			// The button method takes the stage as two digits: stage 8 taps stage08, and 54 taps
			// stage54.
			World.Click("StageManager", "stage" + stage.ToString("00"));
			Engine.Step();
			gm = GameObject.Find("GM").GetComponent<cs_GameManager>();
			// Tests that want the enemy AI to run set BossTurn back to false after Battle returns.
			gm.BossTurn = true; // the enemy AI idles unless a test wants it
		}

		/// <summary>
		/// value goes to the method as its argument, as with getCoinMeteo 9 or makeGreenMonster 2.
		/// </summary>
		static void Tap(string method, object value = null) { World.Click("GM", method, value); }

		/// <summary>
		/// Searches only GM's direct children by exact name; First throws if none matches.
		/// </summary>
		static GameObject Part(string name) { return gm.transform.children.Select(t => t.gameObject).First(g => g.name == name); }

		static string Text(string name) { return Part(name).GetComponent<tk2dTextMesh>().text; }

		static GameObject Hero { get { return GameObject.FindWithTag("Player"); } }

		/// <summary>
		/// Damage comes first and the other three floats are zero. In HeroIsKnockedBack the second
		/// float is 1 and the third is an attacker's x.
		/// </summary>
		static void Hit(GameObject target, float damage) { target.SendMessage("hited", new float[] { damage, 0f, 0f, 0f }); }

		/// <summary>
		/// Matches log lines such as "System.NullReferenceException: ...", which start with a
		/// System. type and contain Exception.
		/// </summary>
		static bool Exception(string line) { return line.StartsWith("System.") && line.Contains("Exception"); }

		/// <summary>
		/// Stages 1 to 63 in steps of 9 alternate the two heroes; the last three rows leave hero
		/// and team unset.
		/// </summary>
		[Theory]
		[InlineData(1, 0, true)] [InlineData(9, 1, true)] [InlineData(18, 0, true)] [InlineData(27, 1, true)]
		[InlineData(36, 0, true)] [InlineData(45, 1, true)] [InlineData(54, 0, true)] [InlineData(63, 1, true)]
		[InlineData(1, 0, false)] [InlineData(40, 0, false)] [InlineData(71, 0, false)]
		public void EveryBattleSceneRunsTenSecondsWithoutAnException(int stage, int hero, bool typical)
		{
			Battle(stage, hero, typical);
			// The enemy AI runs for these ten seconds as well.
			gm.BossTurn = false;
			Engine.Run(10f);
			Assert.DoesNotContain(World.Log, Exception);
		}

		// J10
		[Theory]
		[InlineData(0, "Hero_Tracktor(Clone)")]
		[InlineData(1, "Hero_SportsCar(Clone)")]
		public void StartUpCreatesTheHeroSetsTheHudAndCountsDown(int hero, string heroName)
		{
			var countdown = new List<string>();
			// Collects only startMesh texts, in the order they are set; the hook is cleared at the
			// end of the test.
			Engine.OnText = (mesh, text) => { if (mesh.name == "startMesh") countdown.Add(text); };
			Battle(50, hero, pref: "upgrade3");
			Assert.Equal(heroName, Hero.name);
			Assert.Equal("300", Text("enemyCoin"));
			Assert.True(gm.button5.activeSelf && gm.button6.activeSelf);
			Assert.Equal("boxTank", Text("teamName2"));
			// Four seconds cover the whole countdown. The list must hold exactly these four texts
			// in order, so a repeated text fails.
			Engine.Run(4f);
			Assert.Equal(new[] { "3", "2", "Ready!!", "start!!!" }, countdown);
			Assert.False(Part("startMeshBox").activeSelf);
			Assert.True(gm.GetComponent<AudioSource>().isPlaying && gm.GetComponent<AudioSource>().loop);
			Assert.NotNull(GameObject.Find("pf_goldBox(Clone)"));
			Engine.OnText = null;
		}

		// J11
		[Fact]
		public void ClockAndSkillTimerTickAndStandStillWhilePaused()
		{
			Battle(1);
			Engine.Run(7f);
			// The seconds field is zero-padded to two digits, while SkillTime below shows a bare
			// 8.
			Assert.Equal("07", Text("gameTimeTextSec"));
			Tap("skillButtonClick");
			Engine.Run(1f);
			Assert.Equal("8", Text("SkillTime"));
			// While the skill runs, the special button is tinted red.
			Assert.Equal(Color.red, Part("specialButton").GetComponent<tk2dSlicedSprite>().color);
			Tap("pauseClick");
			// Three paused seconds change neither field: the clock stays at 08 and SkillTime at 8.
			Engine.Run(3f);
			Assert.Equal("08", Text("gameTimeTextSec"));
			Assert.Equal("8", Text("SkillTime"));
		}

		// J12
		[Fact]
		public void HeroDrivesFiresOnceADelayAndSpendsMpOnItsSkill()
		{
			Battle(1);
			float x = Hero.transform.position.x;
			Tap("playerSetRight");
			Engine.Run(1f);
			Tap("playerSetStop");
			// One second of driving right must move the hero 2.4 to 2.6 units, about 2.5 per
			// second.
			Assert.InRange(Hero.transform.position.x - x, 2.4f, 2.6f);
			Tap("fireButtonClick");
			// A second tap at once adds no FIRE trigger because the delay is still running; after
			// 2 s a third tap fires.
			Tap("fireButtonClick");
			Assert.Equal(1, Hero.GetComponent<Animator>().triggers.Count(t => t == "FIRE"));
			Engine.Run(2f);
			Tap("fireButtonClick");
			Assert.Equal(2, Hero.GetComponent<Animator>().triggers.Count(t => t == "FIRE"));
			Tap("skillButtonClick");
			// The skill costs 30 MP, so 150 falls to 120; five uses empty the pool in
			// HeroMpRegrowsFromZero.
			Assert.Equal("120/150", GameObject.Find("MPText").GetComponent<tk2dTextMesh>().text);
			// Compares to 10 rounded to one decimal place.
			Assert.Equal(10f, gm.currentSpecialTime, 1);
		}

		// The skill can spend MP to exactly 0, from which it regrows by itself.
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		public void HeroMpRegrowsFromZero(int hero)
		{
			Battle(1, hero);
			// Five setSpecial messages at 30 MP each spend exactly the full 150.
			for (int i = 0; i < 5; i++) Hero.SendMessage("setSpecial");
			tk2dTextMesh mp = GameObject.Find("MPText").GetComponent<tk2dTextMesh>();
			Assert.Equal("0/150", mp.text);
			// A little over five seconds must bring some MP back; the amount is not checked.
			Engine.Run(5.1f);
			Assert.NotEqual("0/150", mp.text);
		}

		// A knock-back pushes the hero away from the attacker.
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		public void HeroIsKnockedBackAwayFromTheAttacker(int hero)
		{
			Battle(1, hero);
			float x = Hero.transform.position.x;
			// An attacker at x - 3, to the left, pushes the hero 0.2 right; the next hit from x +
			// 3 pushes it back. Four decimal places make the push exactly 0.2.
			Hero.SendMessage("hited", new float[] { 1f, 1f, x - 3f, 0f });
			Assert.Equal(x + 0.2f, Hero.transform.position.x, 4);
			Hero.SendMessage("hited", new float[] { 1f, 1f, x + 3f, 0f });
			Assert.Equal(x, Hero.transform.position.x, 4);
		}

		// The car's shells deal its Damage, 20, and 30 from level 1, to an enemy that GM's AI makes.
		[Fact]
		public void SportsCarShellsCarryItsDamage()
		{
			Battle(1, 1);
			gm.EnemyCoinAmount = 100;
			gm.currentMKNumber = 4;
			// With 100 coins and currentMKNumber 4, the enemy AI makes Enemy5, as in
			// EnemyPaysForAUnit.
			Tap("currentEnemyAIBuild");
			Engine.Run(45f); // built at x 26, it walks up to the car
			var enemy = GameObject.Find("Enemy5").GetComponent<cs_Enemy1>();
			Hero.SendMessage("fire1");
			Engine.Run(0.3f);
			// A 20-damage shell leaves 60; after the level-up a 30-damage shell leaves 30.
			Assert.Equal(60f, enemy.HP);
			// 120 coins is exactly the first hero level's price.
			gm.teamCoinAmount = 120;
			Tap("setHeroLevelButton");
			Hero.SendMessage("fire1");
			Engine.Run(0.3f);
			Assert.Equal(30f, enemy.HP);
		}

		// J13, J21
		[Fact]
		public void HeroDeathEndsInGameOver()
		{
			Battle(1);
			// 100 damage leaves 50 of the hero's 150.
			Hit(Hero, 100f);
			Assert.Equal("50/150", GameObject.Find("HPText").GetComponent<tk2dTextMesh>().text);
			// 60 more exceeds the 50 left; within 0.6 s the hero is gone and GM shows game over,
			// paused.
			Hit(Hero, 60f);
			Engine.Run(0.6f);
			Assert.Null(GameObject.FindWithTag("Player"));
			Assert.True(gm.gameOverBox.activeSelf);
			Assert.True(gm.IsPause);
		}

		[Fact]
		public void StationDeathTakesTheCannonAndEndsInGameOverWithoutPay()
		{
			Battle(1);
			// gold is written after the open, so it must still read 7 after gameOver: a lost
			// battle pays nothing.
			PlayerPrefs.SetInt("gold", 7);
			GameObject station = GameObject.Find("teamStation");
			Hit(station, 150f);
			// The station starts at 2000; a 150 hit leaves 1850, compared to one decimal.
			Assert.Equal(2000f - 150f, station.GetComponent<cs_TeamStation>().HP, 1);
			Hit(station, 2000f);
			Engine.Run(0.6f);
			Assert.Null(GameObject.Find("teamStation"));
			Assert.True(gm.gameOverBox.activeSelf);
			Tap("gameOver");
			Assert.Equal(7, PlayerPrefs.GetInt("gold"));
			Assert.Equal("StageMap", Engine.CurrentScene);
		}

		// Two shells in the station's last 0.5 s: it dies once, with one death effect.
		[Fact]
		public void StationDiesOnceWhenHitAgainBeforeItIsGone()
		{
			Battle(1);
			GameObject station = GameObject.Find("teamStation");
			Hit(station, 2000f);
			// Both lethal hits land in the same frame with no Step between; only one live
			// desEff(Clone) may exist.
			Hit(station, 2000f);
			Assert.Single(Engine.SceneObjects(), g => g.live && g.name == "desEff(Clone)");
		}

		// J14
		[Fact]
		public void CoinsTickToTheCapAndAMachineRaisesItAndPays()
		{
			Battle(1);
			// The four countdown seconds that StartUp runs, then six more; the coin field must
			// then read 10.
			Engine.Run(4f + 6f);
			Assert.Equal("10", Text("coin"));
			// 205 is above the 200 cap; within 0.6 s the field shows 200.
			gm.teamCoinAmount = 205;
			Engine.Run(0.6f);
			Assert.Equal("200", Text("coin")); // clamped to the cap
			gm.teamCoinAmount = 99;
			// At 99 the machine is refused with nothing made. At 300 it is bought for exactly 100,
			// leaving 200.
			Tap("makeCoinMachine");
			Assert.True(gm.wrongBox.activeSelf);
			Assert.Null(GameObject.Find("pf_coinMachine1(Clone)"));
			gm.teamCoinAmount = 300;
			Tap("makeCoinMachine");
			Assert.Equal(200, gm.teamCoinAmount);
			Assert.Equal("300", Text("coinLimited"));
			GameObject machine = GameObject.Find("pf_coinMachine1(Clone)");
			Engine.Run(1.5f);
			Assert.True(gm.teamCoinAmount >= 202);
			gm.teamCoinAmount = 300;
			Engine.Run(3f);
			// Starting at the new cap of 300, three seconds of machine pay still go past it.
			Assert.True(gm.teamCoinAmount > 300); // the machine pays past the cap
			// 1000 damage takes the machine's level from 1 to 0, and the cap returns to 200.
			Hit(machine, 1000f);
			Assert.Equal("200", Text("coinLimited")); // level 1 down to 0 gives back level 0's cap
			Assert.Equal(0, gm.coinSpeedLevel);
		}

		[Theory]
		[InlineData(null, 1.0f)]
		[InlineData("upgrade0", 0.9f)]
		[InlineData("upgrade2", 0.7f)]
		public void MachinePaysAtTheShopTiersInterval(string upgrade, float interval)
		{
			Battle(1, pref: upgrade);
			Engine.Run(4f);
			gm.teamCoinAmount = 100;
			Tap("makeCoinMachine");
			Engine.Run(1.5f);
			// The log is cleared after the machine's first 1.5 s, so only getCoin lines from the
			// 6.3 s window are counted.
			World.Log.Clear();
			Engine.Run(6.3f);
			// With intervals of 1.0, 0.9 or 0.7, 6.3 s gives 6, 7 or 9 payouts. The +0.01 stops a
			// float quotient just under 7 from truncating to 6.
			Assert.Equal((int)(6.3f / interval + 0.01f), World.Log.Count(l => l == "coinMachine getCoin"));
		}

		// J15
		[Fact]
		public void MeteorBreaksIntoCoinsThatPayTheUnitThatTouchesThem()
		{
			Battle(1);
			Engine.Run(10.02f);
			GameObject big = GameObject.Find("meteorite_Big(Clone)");
			// 500 damage breaks the big meteor; 0.3 s later a meteorite(Clone) piece must exist.
			Hit(big, 500f);
			Engine.Run(0.3f);
			GameObject piece = GameObject.Find("meteorite(Clone)");
			int before = gm.teamCoinAmount;
			// The piece is stopped and placed on the hero, so one frame brings the touch; it must
			// pay 1 to 9 coins.
			piece.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
			piece.transform.position = Hero.transform.position;
			Engine.Step();
			Assert.InRange(gm.teamCoinAmount - before, 1, 9);
		}

		[Fact]
		public void MeteorCoinsOvershootTheCapOnceThenClamp()
		{
			Battle(1);
			gm.teamCoinAmount = 195;
			Tap("getCoinMeteo", 9);
			// 195 + 9 = 204 is kept over the 200 cap once; the next 9 from 204 gives 200, not 213.
			Assert.Equal(204, gm.teamCoinAmount);
			Tap("getCoinMeteo", 9);
			Assert.Equal(200, gm.teamCoinAmount);
		}

		// J16
		[Fact]
		public void GoldBoxFromTheShopUpgradeGivesAHundredCoinsToTheHero()
		{
			Battle(1, pref: "upgrade3");
			Tap("playerSetRight");
			// Driving 1.1 s and waiting 2.9 s makes 4 s in all; in the next 1.5 s the gold box
			// must bring at least 100.
			Engine.Run(1.1f);
			Tap("playerSetStop");
			Engine.Run(2.9f);
			int before = gm.teamCoinAmount;
			Engine.Run(1.5f);
			Assert.True(gm.teamCoinAmount >= before + 100);
		}

		// J17
		[Fact]
		public void UnitButtonChargesThenBuildsTheUnitAtMkPoint()
		{
			Battle(1);
			gm.teamCoinAmount = 24;
			Tap("team2Button");
			// At 24 the button takes nothing and shows the wrong box, which is gone again within
			// one second.
			Assert.Equal(24, gm.teamCoinAmount);
			Assert.True(gm.wrongBox.activeSelf);
			Engine.Run(1f);
			Assert.False(gm.wrongBox.activeSelf);
			gm.teamCoinAmount = 100;
			Tap("team2Button");
			Tap("team2Button");
			// From 100 one tap costs 25; the second tap at once is not charged.
			Assert.Equal(75, gm.teamCoinAmount);
			Engine.Run(6.5f);
			GameObject unit = GameObject.Find("team5");
			Assert.NotNull(unit.GetComponent<cs_bottle>());
			// After 6.5 s, team5 is a cs_bottle standing up to one unit right of mkPoint.
			Assert.InRange(unit.transform.position.x, gm.mkPoint.position.x, gm.mkPoint.position.x + 1f); // it set off from mkPoint
		}

		// Past 100 units the names are still recorded for pause, with no exception.
		[Fact]
		public void UnitsPastTheHundredthAreStillRecorded()
		{
			Battle(1, typical: false); // six fork slots
			// 17 rounds of six taps make 102 units; the forks are destroyed after each round.
			for (int round = 0; round < 17; round++)
			{
				gm.teamCoinAmount = 1000;
				for (int b = 1; b <= 6; b++) Tap("team" + b + "Button");
				Engine.Run(5.1f);
				foreach (GameObject fork in Engine.SceneObjects().Where(g => g.live && g.GetComponent<cs_forkTank>() != null))
					UnityEngine.Object.Destroy(fork);
			}
			// Names run team5, team10 and so on, so the 102nd unit is team510.
			Assert.Contains("team510", gm.teamArr);
			Assert.DoesNotContain(World.Log, Exception);
		}

		// J18
		[Fact]
		public void HpRefillCostsFiftyThenFiftyFiveAndHealsTheHero()
		{
			Battle(1);
			// The 60 damage leaves the hero below full. 49 coins are refused; 50 are taken in
			// full, and the next refill shows 55.
			Hit(Hero, 60f);
			gm.teamCoinAmount = 49;
			Tap("HPbuttonClick");
			Assert.True(gm.wrongBox.activeSelf);
			gm.teamCoinAmount = 50;
			Tap("HPbuttonClick");
			Assert.Equal(0, gm.teamCoinAmount);
			Assert.Equal("55", Text("HPRecoverlyCostText"));
			Assert.True(gm.interfack_HPicon.activeSelf);
			// Within 13 s the tracktor is back at exactly 150 and the HP icon is hidden.
			Engine.Run(13f);
			Assert.Equal(150f, Hero.GetComponent<cs_Hero_Tracktor>().HP);
			Assert.False(gm.interfack_HPicon.activeSelf);
		}

		[Fact]
		public void RecoveryBoxAtHomeRefillsTheHeroInside()
		{
			Battle(1);
			// 60 damage and one skill leave 90 HP and 120 MP. 0.8 s of driving left brings the
			// hero home, where 3 s must give at least 10 of each.
			Hit(Hero, 60f);
			Hero.SendMessage("setSpecial");
			Tap("playerSetLeft");
			Engine.Run(0.8f);
			Tap("playerSetStop");
			Engine.Run(3f);
			var hero = Hero.GetComponent<cs_Hero_Tracktor>();
			Assert.True(hero.HP >= 100f, "HP " + hero.HP);
			Assert.True(hero.MP >= 130f, "MP " + hero.MP);
		}

		// J19
		[Fact]
		public void HeroLevelsCost120Then250Then400()
		{
			Battle(1);
			var hero = Hero.GetComponent<cs_Hero_Tracktor>();
			// 119 is one short of 120, so the level stays 0.
			gm.teamCoinAmount = 119;
			Tap("setHeroLevelButton");
			Assert.Equal(0, hero.level);
			// 770 = 120 + 250 + 400, so three levels end at 0 coins and MAX. Level 1 shows 300/300
			// and sets fireDelayTime to 1.8.
			gm.teamCoinAmount = 770;
			Tap("setHeroLevelButton");
			Assert.Equal("250", Text("heroLevelCostText"));
			Assert.Equal("300/300", GameObject.Find("HPText").GetComponent<tk2dTextMesh>().text);
			Assert.Equal(1.8f, gm.fireDelayTime);
			Tap("setHeroLevelButton");
			Tap("setHeroLevelButton");
			Assert.Equal(3, hero.level);
			Assert.Equal("MAX", Text("heroLevelCostText"));
			Assert.Equal(0, gm.teamCoinAmount);
		}

		// J20
		[Fact]
		public void StationUpgradesCost50Then100Then200AndTheLastSetsUpTheCannon()
		{
			Battle(1);
			// 349 pays 50 and 100 and leaves 199, one short of the third level's 200.
			gm.teamCoinAmount = 349;
			Tap("setCoolTimeUpgrade");
			Tap("setCoolTimeUpgrade");
			Assert.Equal("200", Text("stationLevelCostText"));
			Tap("setCoolTimeUpgrade");
			Assert.True(gm.wrongBox.activeSelf);
			gm.teamCoinAmount = 200;
			Tap("setCoolTimeUpgrade");
			Assert.Equal("MAX", Text("stationLevelCostText"));
			Assert.True(gm.teamCanon.activeSelf);
			Engine.Run(0.8f);
			Assert.NotNull(GameObject.Find("setCanonEFF(Clone)"));
			// After the third level, a 400 hit costs the station only 100 of its 2000.
			Hit(GameObject.Find("teamStation"), 400f);
			Assert.Equal(2000f - 100f, GameObject.Find("teamStation").GetComponent<cs_TeamStation>().HP, 1);
		}

		[Fact]
		public void StationLevelsCutTheFirstFourButtonsCooldownsToWholeSeconds()
		{
			Battle(1);
			// Pays the three levels (50, 100 and 200) and leaves 50 for team3Button.
			gm.teamCoinAmount = 350 + 50;
			Tap("setCoolTimeUpgrade");
			Tap("setCoolTimeUpgrade");
			Tap("setCoolTimeUpgrade");
			Tap("team3Button"); // boxTank, 8 s: 6, 4, then 3
			// The build must not be done at 2.9 s and must be done at 3.1 s, so it takes 3 s.
			Engine.Run(2.9f);
			Assert.Null(GameObject.Find("team5"));
			Engine.Run(0.2f);
			Assert.NotNull(GameObject.Find("team5"));
		}

		// J22
		[Fact]
		public void PauseStopsCoinsUntilCancelAndQuitPaysNothing()
		{
			Battle(1);
			// gold is written after the open, so goTitleClick must leave it at 3.
			PlayerPrefs.SetInt("gold", 3);
			Engine.Run(5f);
			Tap("pauseClick");
			int coins = gm.teamCoinAmount;
			Assert.True(gm.pauseBox.activeSelf);
			// Three paused seconds add no coins; after cancelClick, three seconds add some.
			Engine.Run(3f);
			Assert.Equal(coins, gm.teamCoinAmount);
			Tap("cancelClick");
			Engine.Run(3f);
			Assert.True(gm.teamCoinAmount > coins);
			Tap("goTitleClick");
			Assert.Equal(3, PlayerPrefs.GetInt("gold"));
			Assert.Equal("StageMap", Engine.CurrentScene);
		}

		// J23
		[Fact]
		public void ClearSavesKillsUnlocksTheNextStageAndPaysOnReturn()
		{
			// Writes stage8KillEnemy as 4; one more kill must save 5.
			Battle(8, pref: "stage8KillEnemy", value: 4); // kills of earlier plays are loaded
			gm.BossTurn = false;
			Engine.Run(4f);
			// The enemy is placed directly at x 20, y 3.1, and one Step runs before it is hit.
			GameObject enemy = UnityEngine.Object.Instantiate(Resources.Load("Prefab/pf_Enemy1"), new Vector3(20f, 3.1f, 0f), Quaternion.identity) as GameObject;
			Engine.Step();
			Hit(enemy, 5000f);
			Engine.Run(1f);
			Assert.Equal("1", Text("killEnemyText"));
			// 100000 damage to EnemyStation must show the clear box within 0.1 s.
			GameObject.Find("EnemyStation").SendMessage("hited", new float[] { 100000f, 0f, 0f, 0f });
			Engine.Run(0.1f);
			Assert.True(gm.clearBox.activeSelf);
			Assert.Equal(5, PlayerPrefs.GetInt("stage8KillEnemy"));
			// Clearing stage 8 raises limitedStageNum from 8 to 9.
			Assert.Equal(9, PlayerPrefs.GetInt("limitedStageNum"));
			Assert.Equal("X5", Text("bossGoldNumText"));
			Assert.Equal("X1", Text("newStageBonusNumText"));
			// finalGoldNum, 6 or 7 here, must be the saved gold after returnMenu.
			int pay = gm.finalGoldNum;
			Assert.InRange(pay, 6, 7);
			Tap("returnMenu");
			Assert.Equal(pay, PlayerPrefs.GetInt("gold"));
			Assert.Equal(9, PlayerPrefs.GetInt("limitedStageNum")); // not raised twice
			Assert.Equal("StageMap", Engine.CurrentScene);
		}

		[Fact]
		public void ClearOfAnOlderStagePaysNoBonusesAndUnlocksNothing()
		{
			Battle(8, pref: "limitedStageNum", value: 12);
			// With limitedStageNum 12, ahead of stage 8, the clear leaves 12, shows X0 and pays 0
			// or 1.
			Tap("stageClearResult");
			Assert.Equal(12, PlayerPrefs.GetInt("limitedStageNum"));
			Assert.Equal("X0", Text("newStageBonusNumText"));
			Assert.InRange(gm.finalGoldNum, 0, 1);
		}

		// J24
		[Fact]
		public void EnemyAiBuysWhatItCanAffordUpToTheBandsCaps()
		{
			Battle(18);
			gm.EnemyCoinAmount = 149;
			// 149 - 100 for the tower leaves 49. The coin tower's 50 is refused at 49 and taken at
			// exactly 50.
			gm.currentMKNumber = 3; // tower, 100: level 1 of cap 2
			Tap("currentEnemyAIBuild");
			Assert.Equal(49, gm.EnemyCoinAmount);
			gm.currentMKNumber = 1; // coin tower, 50: refused at 49
			Tap("currentEnemyAIBuild");
			Assert.Equal(49, gm.EnemyCoinAmount);
			gm.EnemyCoinAmount = 50;
			gm.currentMKNumber = 1;
			Tap("currentEnemyAIBuild");
			Assert.Equal(0, gm.EnemyCoinAmount);
			// GM still exists, and the coin machine is not yet active right after the buy.
			Assert.False(GameObject.Find("GM") == null || gm.enemy_coinMachine.activeSelf);
			// Within 30 s the coin tower is up and the tower shows lev2; with its cap of 2
			// reached, a buy with 1000 spends nothing.
			Engine.Run(30f);
			Assert.True(gm.enemy_coinMachine.activeSelf);
			Assert.True(gm.enemy_tower.GetComponent<cs_EnemyTower>().lev2.activeSelf);
			gm.EnemyCoinAmount = 1000;
			gm.currentMKNumber = 3; // the band's tower cap (2) is reached
			Tap("currentEnemyAIBuild");
			Assert.Equal(1000, gm.EnemyCoinAmount);
		}

		[Fact]
		public void EnemyCoinTowerShortensTheIncomeIntervalInsteadOfAddingAStream()
		{
			Battle(18);
			Engine.Run(4f);
			gm.EnemyCoinAmount = 50;
			gm.currentMKNumber = 1;
			Tap("currentEnemyAIBuild");
			Engine.Run(30f);
			int coins = gm.EnemyCoinAmount;
			Engine.Run(6.3f);
			// 6.3 s at one stream every 0.63 s gives 10 coins.
			Assert.Equal(10, gm.EnemyCoinAmount - coins); // one stream every 0.63 s
		}

		// J25
		[Fact]
		public void EnemyPaysForAUnitAndItStandsAtTheSlotNamedEnemy5()
		{
			Battle(1);
			gm.EnemyCoinAmount = 100;
			gm.currentMKNumber = 4;
			Tap("currentEnemyAIBuild");
			// The unit costs 15 (100 to 85); at 10 coins the buy is refused.
			Assert.Equal(85, gm.EnemyCoinAmount);
			Engine.Run(5f);
			GameObject unit = GameObject.Find("Enemy5");
			Assert.NotNull(unit.GetComponent<cs_Enemy1>());
			// Enemy5 stands at y 3.1, compared to one decimal.
			Assert.Equal(3.1f, unit.transform.position.y, 1);
			gm.EnemyCoinAmount = 10;
			gm.currentMKNumber = 4;
			Tap("currentEnemyAIBuild");
			Assert.Equal(10, gm.EnemyCoinAmount);
		}

		// After 99 spawns (gold enemies here) the slot still makes its unit and is free again.
		[Fact]
		public void SlotStillMakesUnitsAfterNinetyNineEnemies()
		{
			Battle(1);
			// Gold enemies are named GoldEnemy5 to GoldEnemy495, five apart; each is destroyed at
			// once.
			for (int i = 1; i <= 99; i++)
			{
				Tap("makeGreenMonster", 0);
				UnityEngine.Object.Destroy(GameObject.Find("GoldEnemy" + 5 * i));
			}
			gm.EnemyCoinAmount = 100;
			gm.currentMKNumber = 4;
			Tap("currentEnemyAIBuild");
			Engine.Run(5f);
			// The next slot unit is Enemy500, named in the same run of fives, and the slot must be
			// free again.
			Assert.NotNull(GameObject.Find("Enemy500"));
			Assert.True(gm.IsEnemySlot1);
			Assert.DoesNotContain(World.Log, Exception);
		}

		// J26
		[Fact]
		public void GoldEnemyIsCountedWhenItAppearsAndItsDeathCountsAKill()
		{
			Battle(1);
			Tap("makeGreenMonster", 2);
			GameObject gold = GameObject.Find("GoldEnemy5");
			// The gold enemy appears at airPoint's x, compared to one decimal.
			Assert.Equal(GameObject.Find("airPoint").transform.position.x, gold.transform.position.x, 1);
			Engine.Step();
			Hit(gold, 100000f);
			Engine.Run(1f);
			// The kill counts as 1 within a second.
			Assert.Equal(1, gm.currentKillEnemyNum);
			gm.BossTurn = false;
			PlayerPrefs.SetInt("stage1KillGreenMonster", 0);
			// Steps up to 3000 frames until stage1KillGreenMonster becomes 1, so a missing save
			// ends the loop instead of hanging it.
			for (int i = 0; i < 3000 && PlayerPrefs.GetInt("stage1KillGreenMonster") == 0; i++) Engine.Step();
			Assert.Equal(1, PlayerPrefs.GetInt("stage1KillGreenMonster"));
		}

		// J16: the gold enemy's burst drops gold pieces in its level's range (8 to 11 at level 2);
		// a team unit meeting one shows "+ 1" and the saved gold rises by one.
		[Fact]
		public void GoldEnemysBurstDropsGoldThatSavesOneWhenATeamUnitMeetsIt()
		{
			Battle(1);
			Engine.Run(4f);
			// gold is written after the countdown; the pickup must raise it from 10 to 11.
			PlayerPrefs.SetInt("gold", 10);
			Tap("makeGreenMonster", 2);
			Hit(GameObject.Find("GoldEnemy5"), 100000f);
			Engine.Run(0.3f);
			GameObject[] pieces = Engine.SceneObjects().Where(g => g.live && g.name == "goldInGame(Clone)").ToArray();
			Assert.InRange(pieces.Length, 8, 11);
			var texts = new List<string>();
			Engine.OnText = (mesh, text) => texts.Add(text);
			// The first piece is stopped and placed on the hero; the single frame must show "+ 1".
			pieces[0].GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
			pieces[0].transform.position = Hero.transform.position;
			Engine.Step();
			Engine.OnText = null;
			Assert.Contains("+ 1", texts);
			Assert.Equal(11, PlayerPrefs.GetInt("gold"));
		}

		// J14: the machine dropped from y 15 stands on the ground, where the enemy that GM's slot
		// makes meets it (the hero waits behind it) and rams it down: the level drops by one.
		[Fact]
		public void BoughtCoinMachineStandsWhereAnEnemyBringsItDown()
		{
			Battle(54);
			gm.teamCoinAmount = 100;
			Tap("makeCoinMachine");
			// The hero drives left for 3 s and stops behind the machine.
			Tap("playerSetLeft");
			Engine.Run(3f);
			Tap("playerSetStop");
			gm.EnemyCoinAmount = 1000;
			gm.enemySlot1MKUnitNum = 6;
			// The enemy slot starts directly with 1000 coins and unit 6.
			gm.StartCoroutine("MKEnemySlot1");
			// Steps up to 10000 frames while the level text reads 1; it must then read 0.
			for (int i = 0; i < 10000 && Text("coinSpeedLevelText") == "1"; i++) Engine.Step();
			Assert.Equal("0", Text("coinSpeedLevelText"));
		}

		// J15, J16: the gold box and the big meteor's coin pieces come to rest on the ground, and
		// the hero that drives over them later still collects them.
		[Fact]
		public void GoldBoxAndMeteorPiecesLieOnTheGroundUntilTheHeroCollectsThem()
		{
			var got = new List<string>();
			// The hook is set before Battle so that Num(Clone) texts from the start are caught;
			// the list is cleared once the meteor pieces have settled.
			Engine.OnText = (mesh, text) => { if (mesh.name == "Num(Clone)") got.Add(text); };
			Battle(1, pref: "upgrade3");
			Engine.Run(13f);
			Hit(GameObject.Find("meteorite_Big(Clone)"), 500f);
			Engine.Run(2f);
			got.Clear();
			Tap("playerSetRight");
			Engine.Run(3f);
			Engine.OnText = null;
			// Driving right for 3 s must pick up the gold box's +100 and at least one other text
			// from a meteor piece.
			Assert.Contains("+100", got);
			Assert.Contains(got, t => t != "+100");
		}

		// J20: the station's range waits under the hidden cannon, so nothing is sent to it before
		// the third station level; after it the cannon fires at the enemy on its line.
		[Fact]
		public void StationRangeWaitsUnderTheCannonThatFiresAfterLevelThree()
		{
			Battle(1);
			gm.EnemyCoinAmount = 1000;
			gm.enemySlot1MKUnitNum = 0;
			gm.StartCoroutine("MKEnemySlot1");
			// The walker from unit 0 has 42 s to reach the range's line.
			Engine.Run(42f); // the walker made at x 26 stops on the range's line at x 8.9
			gm.teamCoinAmount = 10000;
			Tap("setCoolTimeUpgrade");
			Tap("setCoolTimeUpgrade");
			// Two station levels send no setTargetName. The third makes a canonShell(Clone) within
			// 3 s, still with no setTargetName logged.
			Assert.DoesNotContain(World.Log, l => l.Contains("setTargetName"));
			Tap("setCoolTimeUpgrade");
			Engine.Run(3f);
			Assert.NotNull(GameObject.Find("canonShell(Clone)"));
			Assert.DoesNotContain(World.Log, l => l.Contains("setTargetName"));
		}

		// J20: the cannon aims at the enemy on its line, not at one made earlier under the same name.
		[Fact]
		public void StationCannonTargetsTheEnemyOnItsLineNotAnotherOfTheSameName()
		{
			Battle(1);
			gm.teamCoinAmount = 350;
			Tap("setCoolTimeUpgrade");
			Tap("setCoolTimeUpgrade");
			Tap("setCoolTimeUpgrade");
			GameObject Enemy(float x)
			{
				// A bare Enemy5 on layer 20 with a 1 by 1 box at y 3.3.
				GameObject e = Engine.Create("Enemy5");
				e.layer = 20;
				e.transform.position = new Vector3(x, 3.3f, 0f);
				Engine.Box(e, 1f, 1f, true);
				return e;
			}
			// The far Enemy5 is made first at x 30, then the near one at 8.5; after one frame the
			// cannon's Target must be the near one.
			Enemy(30f);
			GameObject near = Enemy(8.5f);
			Engine.Step();
			Assert.Equal(near.transform, gm.teamCanon.GetComponent<cs_Station_Canon>().Target);
		}

		// J24: the enemy coin tower comes up with its upper heads hidden; its level-up shows one.
		[Fact]
		public void EnemyCoinTowerShowsItsHeadsOnlyAsItLevelsUp()
		{
			Battle(18);
			var tower = gm.enemy_coinMachine.GetComponent<cs_EnemyCoinTower>();
			for (int level = 0; level < 2; level++)
			{
				gm.EnemyCoinAmount = 100;
				gm.currentMKNumber = 1;
				Tap("currentEnemyAIBuild");
				Engine.Run(30f);
				// After the first buy head2 stays hidden; after the second it shows. head3 stays
				// hidden throughout.
				Assert.Equal(level == 1, tower.head2.activeSelf);
				Assert.False(tower.head3.activeSelf);
			}
		}
	}
}
