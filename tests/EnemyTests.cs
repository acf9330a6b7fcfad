// Tests of the enemy side (J41-J50): battles opened from the stage map's buttons, with the enemies
// that GM's AI makes or the scene holds, against the hero or units bought with GM's unit buttons.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class EnemyTests
	{
		static cs_GameManager gm;

		/// <summary>The damage numbers shown in the battle, where they popped up.</summary>
		static readonly List<(string text, Vector3 at)> shown = new List<(string, Vector3)>();

		static GameObject Hero { get { return GameObject.FindWithTag("Player"); } }

		/// <summary>The stage's battle as the stage map opens it, the enemy AI idle (its own orders
		/// would add units of its choosing), slot 1 holding unit team0, then the hero driven right to x
		/// (0: it stays at 5.2).</summary>
		static void Battle(int stage, float x = 0f, int team0 = 0)
		{
			World.Open("Title");
			PlayerPrefs.SetInt("limitedStageNum", stage);
			PlayerPrefs.SetInt("team0Num", team0);
			Engine.LoadScene("StageMap");
			Engine.Step();
			World.Click("StageManager", "stage" + stage.ToString("00"));
			gm = GameObject.Find("GM").GetComponent<cs_GameManager>();
			gm.BossTurn = true;
			shown.Clear();
			Engine.OnText = (mesh, text) => { if (mesh.name == "Number(Clone)") shown.Add((text, mesh.transform.position)); };
			if (x == 0f) return;
			World.Click("GM", "playerSetRight");
			for (int i = 0; i < 1000 && Hero.transform.position.x < x; i++) Engine.Step();
			World.Click("GM", "playerSetStop");
		}

		/// <summary>GM's AI orders the unit and makes it at its slot ("Enemy5"), as when its roll
		/// gives that unit (the roll is skipped while paused); the air slot counts as built.</summary>
		static GameObject Make(int unit)
		{
			gm.EnemyCoinAmount = 1000;
			gm.IsEnemySlotAir = true;
			gm.IsPause = true;
			gm.enemyMakeUnitNumber = unit;
			gm.gameObject.SendMessage("startMKEnemy");
			gm.IsPause = false;
			for (int i = 0; i < 1000 && GameObject.Find("Enemy5") == null; i++) Engine.Step();
			Engine.Step(); // its Start
			return GameObject.Find("Enemy5");
		}

		/// <summary>A base or boss that no scene holds, built from its class at x 20 on the enemy layer.</summary>
		static T Built<T>(string name) where T : MonoBehaviour
		{
			GameObject go = Play.Game.Obj(name, null, 20f, 3.1f, 20);
			Engine.Add<Animator>(go);
			Engine.Add<AudioSource>(go);
			return Engine.Add<T>(go);
		}

		static IEnumerable<string> Numbers() { return shown.Select(s => s.text); }

		static float[] Dam(float d, float knock = 0f) { return new float[] { d, knock, 0f, 0f }; }

		// J41-J43, J46, J47: each unit the AI makes walks (or flies) up to the hero, finds it on its
		// line and hurts it through its shell, range or flame (animation events sent by name).
		[Theory]
		[InlineData(7, 1, null, "15")]          // J41: the walker gunner's reused bullet
		[InlineData(18, 2, "fireEFF2", "30")]   // J42: the lobber's arcing ground shell
		[InlineData(18, 4, "fireEFF", "30")]    // J43: the stick brawler's melee range
		[InlineData(63, 8, null, "30")]         // J46: UFO1's ground flame on the unit below it
		[InlineData(69, 10, "fireEFF", "30")]   // J47: the mother-ship helper's flame range
		public void UnitTheAiMakesFindsTheHeroAndHurtsIt(int stage, int unit, string animationEvent, string damage)
		{
			Battle(stage, 14f);
			GameObject enemy = Make(unit);
			Engine.Run(25f);
			if (animationEvent != null) { enemy.SendMessage(animationEvent); Engine.Run(2f); }
			Assert.Contains(damage, Numbers());
		}

		// hited lowers HP, shows the number, knocks back on its chance, and at zero HP the unit
		// leaves its coin burst, is gone and counts as GM's kill.
		[Fact]
		public void HitLowersHPShowsTheNumberAndKillsAtZero()
		{
			Battle(1);
			GameObject enemy = Make(0);
			float x = enemy.transform.position.x;
			enemy.SendMessage("hited", Dam(12f, 1f));
			Assert.Equal(x + 0.2f, enemy.transform.position.x, 3);
			Assert.Contains("12", Numbers());
			Assert.Equal(68f / 80f, enemy.GetComponent<cs_Enemy1>().HPBar.transform.localScale.x, 3);
			enemy.SendMessage("hited", Dam(68f));
			Engine.Run(0.2f);
			Assert.True(enemy == null);
			Assert.NotNull(GameObject.Find("Eff_meteorite(Clone)"));
			Assert.Equal(1, gm.currentKillEnemyNum);
		}

		// J41, J43: a further hit in the 0.1 s before the dead unit goes counts no second kill.
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(4)]
		public void HitOnTheDyingUnitCountsNoSecondKill(int unit)
		{
			Battle(1);
			GameObject enemy = Make(unit);
			enemy.SendMessage("hited", Dam(1000f));
			enemy.SendMessage("hited", Dam(12f));
			Engine.Run(0.2f);
			Assert.Equal(1, gm.currentKillEnemyNum);
		}

		// J42: the three-arm lobber (GM loads it but makes none, so made here from its prefab) counts
		// as GM's kill at its death.
		[Fact]
		public void ThreeArmLobberCountsAsAKill()
		{
			Battle(1);
			Object.Instantiate((GameObject)Engine.Assets["Prefab/pf_Enemy2_Attack"], new Vector3(20f, 3.1f, 0f), Quaternion.identity);
			Engine.Step();
			GameObject.Find("pf_Enemy2_Attack(Clone)").SendMessage("hited", Dam(500f));
			Engine.Run(0.2f);
			Assert.Equal(1, gm.currentKillEnemyNum);
		}

		// J44: the self-bomber that Scene #2 holds walks up to the hero, blasts it with its range and
		// is gone.
		[Fact]
		public void SelfBomberOfScene2BlastsTheHero()
		{
			Battle(9, 14f);
			Engine.Run(15f);
			Assert.Null(GameObject.Find("EnemySelfBoom"));
			Assert.Equal(new[] { "30" }, Numbers());
		}

		// J44: the self-bomber killed before its blast leaves its coin burst: the copy of its burst
		// child, which only the blast would switch on (so made an inactive child here), is switched on.
		[Fact]
		public void SelfBomberKilledBeforeItsBlastLeavesItsBurst()
		{
			Battle(9);
			var bomber = GameObject.Find("EnemySelfBoom").GetComponent<cs_EnemySelfBoom>();
			GameObject burst = (GameObject)Object.Instantiate(bomber.Eff_meteorite, bomber.transform.position, Quaternion.identity);
			burst.name = "Eff_meteorite";
			burst.transform.parent = bomber.transform;
			burst.SetActive(false);
			bomber.Eff_meteorite = burst;
			bomber.SendMessage("hited", Dam(150f));
			Engine.Run(0.3f);
			Assert.NotNull(GameObject.Find("Eff_meteorite(Clone)"));
		}

		// J48: the turrets the band scenes hold find the hero on their line and hurt it: the fire
		// plant's bullet, the big tank's shell that splits into five 50-damage bursts, and the enemy
		// anti-air's lobbed shell (animation events sent by name).
		[Theory]
		[InlineData(18, 18.5f, "Enemy_firePlantae", null, "5")]
		[InlineData(27, 10f, "EnemyBigTank", "fireEFF", "50")]
		[InlineData(36, 14f, "EnemyAntiAir", "fireEFF", "30")]
		public void SceneTurretHurtsTheHero(int stage, float x, string turret, string animationEvent, string damage)
		{
			Battle(stage, x);
			Engine.Run(8f);
			if (animationEvent != null) GameObject.Find(turret).SendMessage(animationEvent);
			Engine.Run(4f);
			Assert.Contains(damage, Numbers());
		}

		// J48: the enemy anti-air's blow (sendDMG, an animation event) on a unit it found that has
		// died since is skipped, without an error.
		[Fact]
		public void AntiAirBlowOnAUnitGoneSinceIsSkipped()
		{
			Battle(36);
			gm.teamCoinAmount = 200;
			World.Click("GM", "team1Button");
			var antiAir = GameObject.Find("EnemyAntiAir").GetComponent<cs_EnemyAntiAir>();
			for (int i = 0; i < 3000 && antiAir.Target != "team5"; i++) Engine.Step();
			GameObject.Find("team5").SendMessage("hited", Dam(1000f));
			Engine.Run(0.5f);
			antiAir.gameObject.SendMessage("sendDMG");
			Assert.DoesNotContain(World.Log, l => l.Contains("Exception"));
		}

		// J48: Scene #6's air tower shoots 50-damage homing shots at a helicopter bought with GM's
		// first unit button as it flies over.
		[Fact]
		public void AirTowerOfScene6ShootsTheHelicopter()
		{
			Battle(45, 0f, 13);
			gm.teamCoinAmount = 200;
			World.Click("GM", "team1Button");
			Engine.Run(40f);
			Assert.Contains("50", shown.Where(s => s.at.y > 6f).Select(s => s.text));
		}

		// J46: UFO1, stopped over the hero, turns from flaming it to firing at a helicopter on its air
		// line; once the helicopter has flown past, it fires no more 20-damage shots at it.
		[Fact]
		public void Ufo1StopsItsAirFireWhenTheHelicopterHasPassed()
		{
			Battle(63, 15f, 13);
			gm.teamCoinAmount = 200;
			World.Click("GM", "team1Button");
			Transform ufo = Make(8).transform;
			GameObject heli = null;
			for (int i = 0; i < 3000 && (heli == null || heli.transform.position.x < ufo.position.x); i++)
			{
				Engine.Step();
				heli = GameObject.Find("team5");
			}
			int shots = Numbers().Count(n => n == "20");
			Engine.Run(10f);
			Assert.Contains("30", Numbers());
			Assert.Equal(shots, Numbers().Count(n => n == "20"));
		}

		// J48: Scene #7's spawner sends out six UFOs, Enemy1..Enemy6, from 5 s every 10 s, and no more.
		[Fact]
		public void SpawnerOfScene7SendsSixUfos()
		{
			Battle(54);
			Engine.Run(66f);
			Assert.NotNull(GameObject.Find("Enemy6").GetComponent<cs_UFO1>());
			Assert.Null(GameObject.Find("Enemy7"));
		}

		// J49: the band's base clears the stage when its HP, set by the current stage, runs out;
		// one point short does not.
		[Theory]
		[InlineData(1, 330f)]
		[InlineData(9, 1000f)]
		[InlineData(18, 2000f)]
		[InlineData(36, 1500f)]
		[InlineData(45, 2000f)]
		[InlineData(54, 2500f)]
		[InlineData(63, 3000f)]
		public void BaseClearsTheStageWhenItsHPRunsOut(int stage, float hp)
		{
			Battle(stage);
			GameObject station = GameObject.Find("EnemyStation");
			station.SendMessage("hited", Dam(hp - 1f));
			Engine.Step();
			Assert.False(gm.stageFinish);
			station.SendMessage("hited", Dam(1f));
			Engine.Step();
			Assert.True(gm.stageFinish);
		}

		// J49, J50: a hit that lands in the moment between a base's (or the boss's) fatal hit and
		// its delayed destroy runs the death no more: no second number, effect or report to GM.
		[Theory]
		[InlineData(36, "EnemyStation", 1500f)]
		[InlineData(45, "EnemyStation", 2000f)]
		[InlineData(71, "EnemyStation", 3500f)]
		[InlineData(71, "BOSS", 5000f)]
		public void HitAfterTheFatalOneRunsNoSecondDeath(int stage, string name, float hp)
		{
			Battle(stage);
			if (name == "BOSS") { GameObject.Find("EnemyStation").SendMessage("hited", Dam(3500f)); Engine.Step(); shown.Clear(); }
			GameObject go = GameObject.Find(name);
			go.SendMessage("hited", Dam(hp));
			go.SendMessage("hited", Dam(7f));
			Engine.Step();
			Assert.Equal(new[] { ((int)hp).ToString() }, Numbers());
		}

		// A base with the hero on its line fires its shells at it.
		[Fact]
		public void BaseFiresShellsThatHitTheHero()
		{
			Battle(36, 23.5f);
			Engine.Run(4f);
			Assert.Contains("12", Numbers());
		}

		// A base paused with the hero on its line holds both its volleys: no shot sounds after the
		// hit sound.
		[Fact]
		public void PausedBaseHoldsItsFire()
		{
			Battle(36, 23.5f);
			Engine.Run(2f);
			GameObject station = GameObject.Find("EnemyStation");
			station.SendMessage("setIsPauseTrue");
			station.SendMessage("hited", Dam(1f));
			Engine.Run(4f);
			Assert.Equal("S_HitEFF", station.GetComponent<AudioSource>().clip.name);
		}

		// J50: on stage 71 the last base wakes its boss and the boss music instead of clearing; the
		// boss's range hurts the hero standing in it, and the boss's death clears the stage.
		[Fact]
		public void Stage71BaseWakesTheBossWhoseRangeHurtsAndWhoseDeathClears()
		{
			Battle(71, 27f);
			Assert.Null(GameObject.Find("BOSS"));
			GameObject.Find("EnemyStation").SendMessage("hited", Dam(3500f));
			Engine.Step();
			GameObject boss = GameObject.Find("BOSS");
			Assert.NotNull(boss);
			Assert.False(gm.stageFinish);
			Assert.Equal("S_stage8Boss", gm.GetComponent<AudioSource>().clip.name);
			Engine.Run(1.5f);
			Assert.Contains("50", Numbers());
			boss.SendMessage("hited", Dam(5000f));
			Engine.Step();
			Assert.True(gm.stageFinish);
		}

		// J50: the legacy spawner base (no scene holds it, so built here from its class, in a band's
		// battle) sends its units out, turns into the boss with boss music on stage 8 and clears the
		// stage on the others.
		[Theory]
		[InlineData(8, false)]
		[InlineData(9, true)]
		public void LegacyBaseTurnsBossOnStage8AndClearsElsewhere(int stage, bool clears)
		{
			Battle(stage);
			var b = Built<_cs_EnemyStation_3>("EnemyStation3");
			GameObject go = b.gameObject;
			b.Enemy1 = b.Enemy1_Attack = b.Enemy2 = b.Enemy2_Attack = b.Enemy2_Defence = ((GameObject)Engine.Assets["Prefab/pf_Enemy1"]).transform;
			Play.Game.Fill(b);
			Engine.Run(1f);
			Assert.Equal(stage == 9, GameObject.Find("Enemy5") != null);
			go.SendMessage("hited", Dam(500f));
			Engine.Step();
			Assert.Equal(clears, gm.stageFinish);
			Assert.Equal(!clears, gm.GetComponent<AudioSource>().clip.name == "S_stage8Boss");
		}

		// J50: the legacy base's stage-8 boss has a full bar of 1000 HP, and dies at 0 HP, clearing
		// the stage.
		[Fact]
		public void LegacyBossOfStage8HasItsBarAndDies()
		{
			Battle(8);
			var b = Built<_cs_EnemyStation_3>("EnemyStation3");
			GameObject go = b.gameObject;
			Play.Game.Fill(b);
			Engine.Step();
			go.SendMessage("hited", Dam(500f));
			go.SendMessage("hited", Dam(300f));
			Assert.Equal(0.7f, b.HPBar.localScale.x, 3);
			go.SendMessage("hited", Dam(700f));
			Engine.Step();
			Assert.True(gm.stageFinish);
		}

		// J50: the stage boss (no scene holds it, so built here from its class) dies once under
		// hits that land before its delayed destroy.
		[Fact]
		public void Stage1BossDiesOnce()
		{
			Battle(9);
			var boss = Built<cs_EnemyStage1Boss>("Stage1Boss");
			GameObject go = boss.gameObject;
			Play.Game.Fill(boss);
			Engine.Step();
			go.SendMessage("hited", Dam(100f));
			go.SendMessage("hited", Dam(7f));
			Engine.Step();
			Assert.Equal(new[] { "100" }, Numbers());
			Assert.True(gm.stageFinish);
		}

		// J45: stage 54 opened from the stage map, GM's AI idle but for the unit its first slot
		// makes (Enemy5, at x 26); the hero drives right for 4.3 s (to about x 16) and stops.
		static List<string> TankerBattle(int unit)
		{
			Front.Enter("StageMap", "limitedStageNum", 71);
			World.Click("StageManager", "stage54");
			var battle = GameObject.Find("GM").GetComponent<cs_GameManager>();
			battle.BossTurn = true;
			battle.EnemyCoinAmount = 1000;
			battle.enemySlot1MKUnitNum = unit;
			battle.StartCoroutine("MKEnemySlot1");
			World.Click("GM", "playerSetRight");
			Engine.Run(4.3f);
			World.Click("GM", "playerSetStop");
			var shown = new List<string>();
			Engine.OnText = (mesh, text) => shown.Add(mesh.name + " = " + text);
			return shown;
		}

		// J45: the tanker (enemy unit 5) stops where its cast finds the hero, and its three
		// 50-damage shells (fireEFF, an animation event) land on it.
		[Fact]
		public void TankerShellsLandOnTheHeroItFound()
		{
			List<string> shown = TankerBattle(5);
			Engine.Run(16f);
			World.Click("Enemy5", "fireEFF");
			Engine.Run(3f);
			Engine.OnText = null;
			Assert.Contains("Number(Clone) = 50", shown);
		}

		// J45: the tanker 2 (enemy unit 6) rams the hero, recoils, slows and rams again; its blow
		// (sendDMG, an animation event) hits what its cast found.
		[Fact]
		public void Tanker2RamsTheHeroTwiceAndItsBlowHitsIt()
		{
			List<string> shown = TankerBattle(6);
			Engine.Run(18f);
			int rams = shown.Count(t => t == "Number(Clone) = 20");
			World.Click("Enemy5", "sendDMG");
			Engine.OnText = null;
			Assert.True(rams >= 2);
			Assert.Equal(rams + 1, shown.Count(t => t == "Number(Clone) = 20"));
			Assert.DoesNotContain(World.Log, l => l.Contains("Exception"));
		}

		// J45: the blade tanker (enemy unit 7), paused in the 2 s between stopping at the hero and
		// its swing, swings once play goes on.
		[Fact]
		public void BladeTankerPausedBeforeItsSwingSwingsAfterThePause()
		{
			TankerBattle(7);
			for (int i = 0; i < 3000 && GameObject.Find("Enemy5") == null; i++) Engine.Step();
			Transform tanker = GameObject.Find("Enemy5").transform;
			float x = float.MaxValue;
			for (int i = 0; i < 3000 && tanker.position.x < x; i++) { x = tanker.position.x; Engine.Step(); }
			World.Click("GM", "pauseClick");
			Engine.Run(3f);
			World.Click("GM", "cancelClick");
			Engine.Run(3f);
			Engine.OnText = null;
			Assert.True(tanker.GetComponent<cs_Enemytanker2Attack>().blade.activeSelf);
		}
	}
}
