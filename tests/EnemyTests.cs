// Tests of the enemy side (J41-J50): the enemy prefabs and bases as play/EnemyPrefabs.cs joins
// them, facing a team dummy (layer 15, box, records the hited arrays) and a stand-in "GM" that
// records the messages it gets.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
	/// <summary>Stands in for the battle manager "GM": records the messages the enemies send it.</summary>
	public class GMRecorder : MonoBehaviour
	{
		public readonly List<string> Got = new List<string>();
		void stageClearResult() { Got.Add("stageClearResult"); }
		void stage71BossMusic() { Got.Add("stage71BossMusic"); }
		void stageBossAudioClip(int n) { Got.Add("stageBossAudioClip " + n); }
		void checkEnemyKill(int n) { Got.Add("checkEnemyKill " + n); }
		void getCoinMeteo(int n) { }
	}

	public class EnemyTests
	{
		static GMRecorder gm;

		static void Open(int stage = 1)
		{
			World.Open("Title");
			PlayerPrefs.SetInt("currentStage", stage);
			gm = Engine.Add<GMRecorder>(Play.Game.Obj("GM"));
		}

		static HitRecorder Team(float x, float y, int layer = 15)
		{
			GameObject go = Play.Game.Obj("team5", null, x, y, layer);
			Engine.Box(go, 1.5f, 1f, false);
			return Engine.Add<HitRecorder>(go);
		}

		static GameObject Spawn(string prefab, float x, float y)
		{
			var go = (GameObject)Object.Instantiate(Engine.Assets["Prefab/" + prefab], new Vector3(x, y, 0f), Quaternion.identity);
			go.name = "Enemy5";
			return go;
		}

		static float[] Dam(float d, float knock = 0f, float x = 0f) { return new float[] { d, knock, x, 0f }; }

		// J41-J47, J26: each unit the AI spawns walks up to a team unit, finds it on its line and
		// hurts it through its shell, blade, ram or range (animation events sent by name).
		[Theory]
		[InlineData("pf_Enemy1", null, 12f)]
		[InlineData("pf_Enemy1_Attack", null, 15f)]
		[InlineData("pf_goldEnemy", null, 30f)]
		[InlineData("pf_EnemyTanker", "sendDMG", 10f)]
		[InlineData("pf_EnemyTanker2", null, 20f)]
		[InlineData("pf_EnemyTanker2Attack", "CheckON", 30f)]
		[InlineData("pf_Enemy_Stick", "fireEFF", 30f)]
		[InlineData("pf_motherShipHelper", "fireEFF", 30f)]
		// J42: the lobbers' pre-placed shells are thrown in an arc under gravity.
		[InlineData("pf_Enemy2", "fireEFF2", 30f)]
		[InlineData("pf_Enemy2_Defence", "fireEFF2", 30f)]
		[InlineData("pf_Enemy2_Attack", "fireEFF1", 30f)]
		// J46: UFO1 finds an air team unit at its own height and UFO2 a ground one below it; both
		// send shells that home on the target by name.
		[InlineData("pf_EnemyUFO1", null, 20f, 7f)]
		[InlineData("pf_UFO2", null, 15f, 7f)]
		public void EnemyUnitFindsATeamUnitAndHurtsIt(string prefab, string animationEvent, float damage, float y = 3.1f)
		{
			Open();
			Play.Game.Obj("turnPointZero", null, -10f, 6f);
			Play.Game.Obj("turnPointMax", null, 30f, 6f);
			HitRecorder team = Team(0f, prefab == "pf_EnemyUFO1" ? y : 3.1f);
			GameObject enemy = Spawn(prefab, 6.5f, y);
			Engine.Run(3f);
			Assert.True(enemy.transform.position.x < 6.5f);
			Engine.Run(9f);
			if (animationEvent != null) { enemy.SendMessage(animationEvent); Engine.Run(1.5f); }
			Assert.Contains(damage, team.Hits.Select(h => h[0]));
		}

		// hited lowers HP, shows the number, knocks back on its chance, and at zero HP the unit
		// leaves its coin burst and is gone.
		[Fact]
		public void HitLowersHPShowsTheNumberAndKillsAtZero()
		{
			Open();
			var texts = new List<string>();
			Engine.OnText = (mesh, text) => texts.Add(text);
			GameObject enemy = Spawn("pf_Enemy1", 6f, 3.1f);
			Engine.Step();
			float x = enemy.transform.position.x;
			enemy.SendMessage("hited", Dam(12f, 1f, 0f));
			Assert.Equal(x + 0.2f, enemy.transform.position.x, 3);
			Assert.Contains("12", texts);
			Assert.Equal(68f / 80f, enemy.GetComponent<cs_Enemy1>().HPBar.transform.localScale.x, 3);
			enemy.SendMessage("hited", Dam(68f));
			Engine.Run(0.2f);
			Assert.True(enemy == null);
			Assert.NotNull(GameObject.Find("Eff_meteorite(Clone)"));
			Engine.OnText = null;
		}

		// J49: the band's base placed by each battle scene clears the stage when its HP, set by
		// the current stage, runs out; one point short does not.
		[Theory]
		[InlineData("Scene #1", 1, 330f)]
		[InlineData("Scene #2", 9, 1000f)]
		[InlineData("Scene #3", 18, 2000f)]
		[InlineData("Scene #4", 27, 2000f)]
		[InlineData("Scene #5", 36, 1500f)]
		[InlineData("Scene #6", 45, 2000f)]
		[InlineData("Scene #7", 54, 2500f)]
		[InlineData("Scene #8", 63, 3000f)]
		public void BaseClearsTheStageWhenItsHPRunsOut(string scene, int stage, float hp)
		{
			Open(stage);
			Play.EnemyPrefabs.PlaceBase(scene);
			Engine.Step();
			GameObject station = GameObject.Find("EnemyStation");
			Assert.Equal(20, station.layer);
			station.SendMessage("hited", Dam(hp - 1f));
			Engine.Step();
			Assert.Empty(gm.Got);
			station.SendMessage("hited", Dam(1f));
			Engine.Step();
			Assert.Equal(new[] { "stageClearResult" }, gm.Got);
		}

		// J50: on stage 71 the last base wakes its boss and the boss music instead of clearing;
		// the boss's death then clears the stage.
		[Fact]
		public void Stage71BaseWakesTheBossWhoseDeathClears()
		{
			Open(71);
			Play.EnemyPrefabs.PlaceBase("Scene #8");
			Engine.Step();
			Assert.Null(GameObject.Find("BOSS"));
			GameObject.Find("EnemyStation").SendMessage("hited", Dam(3500f));
			Engine.Step();
			GameObject boss = GameObject.Find("BOSS");
			Assert.NotNull(boss);
			Assert.Equal(new[] { "stage71BossMusic" }, gm.Got);
			Engine.Run(1.5f);
			Assert.Equal("FIRE", boss.GetComponent<Animator>().lastTrigger);
			boss.SendMessage("hited", Dam(5000f));
			Engine.Step();
			Assert.Equal(new[] { "stage71BossMusic", "stageClearResult" }, gm.Got);
		}

		// J50: the legacy spawner base (no scene is named for it, so built here from its class)
		// sends its units out, turns into the boss with boss music on stage 8 and clears the stage
		// on the others.
		[Theory]
		[InlineData(8, "stageBossAudioClip 1")]
		[InlineData(9, "stageClearResult")]
		public void LegacyBaseTurnsBossOnStage8AndClearsElsewhere(int stage, string message)
		{
			Open(stage);
			GameObject go = Play.Game.Obj("EnemyStation", null, 20f, 3.1f, 20);
			Engine.Add<Animator>(go);
			Engine.Add<AudioSource>(go);
			var b = Engine.Add<_cs_EnemyStation_3>(go);
			b.Enemy1 = b.Enemy1_Attack = b.Enemy2 = b.Enemy2_Attack = b.Enemy2_Defence = ((GameObject)Engine.Assets["Prefab/pf_Enemy1"]).transform;
			Play.Game.Fill(b);
			Engine.Run(1f);
			Assert.Equal(stage == 9, GameObject.Find("Enemy5") != null);
			go.SendMessage("hited", Dam(500f));
			Engine.Step();
			Assert.Equal(new[] { message }, gm.Got);
		}

		// A base with a team unit on its line fires its shells at it.
		[Fact]
		public void BaseFiresShellsThatHitATeamUnit()
		{
			Open(36);
			Play.EnemyPrefabs.PlaceBase("Scene #5");
			float x = Play.EnemyPrefabs.BaseX, y = Play.EnemyPrefabs.BaseY;
			HitRecorder team = Team(x - 3f, y);
			Engine.Box(Play.Game.Obj("ground", null, x - 5f, y - 1.5f, 10), 20f, 1f, false);
			Engine.Run(6f);
			Assert.Contains(team.Hits, h => h[0] == 12f || h[0] == 30f);
		}

		// J48 shells and zones: on touching a team unit each sends hited with its damage array.
		[Theory]
		[InlineData(typeof(cs_EnemyStationBullet), 30f)]
		[InlineData(typeof(cs_boomRange), 30f)]
		[InlineData(typeof(cs_EnemyBoss8_Range), 50f)]
		[InlineData(typeof(cs_enemyDamageZone), 5f)]
		[InlineData(typeof(cs_EnemyBoomRange), 30f)]
		public void ShellTouchingATeamUnitSendsItsDamage(System.Type shell, float damage)
		{
			Open();
			HitRecorder team = Team(0f, 0f);
			GameObject go = Play.Game.Obj("shell", null, 3f, 0f, 16);
			Engine.Box(go, 0.5f, 0.5f, true);
			Engine.Add(go, shell);
			Engine.Step();
			go.transform.position = Vector3.zero;
			Engine.Run(1f);
			Assert.Equal(damage, team.Hits[0][0]);
		}

		// J44, J48 scene-placed bombs (no scene is named for them, so built here from their
		// classes): the self-bomber walks up to a team unit, flashes and blasts it with its range,
		// then is gone; the big tank's shell splits after 1.7 s into five inner shells that burst
		// on the ground into 50-damage ranges.
		[Fact]
		public void SelfBomberAndSplittingShellBlastTeamUnits()
		{
			Open();
			Engine.Box(Play.Game.Obj("ground", null, 0f, 2f, 10), 30f, 1f, false);
			HitRecorder team = Team(0f, 3.1f);
			GameObject bomber = Play.Game.Obj("bomber", null, 4f, 3.1f, 20);
			Engine.Box(bomber, 1f, 1f, false);
			Engine.Add<Animator>(bomber);
			Engine.Add<AudioSource>(bomber);
			var b = Engine.Add<cs_EnemySelfBoom>(bomber);
			b.startRay = Play.Game.Obj("startRay", bomber.transform, 3.5f, 3.1f).transform;
			b.endRay = Play.Game.Obj("endRay", bomber.transform, 2.5f, 3.1f).transform;
			b.range = Play.Game.Obj("range", bomber.transform, 3f, 3.1f);
			Engine.Box(b.range, 2f, 1f, true);
			Play.Game.Script<cs_EnemyBoomRange>(b.range);
			b.range.SetActive(false);
			b.Eff_meteorite = Play.Game.Obj("Eff_meteorite", bomber.transform);
			b.Eff_meteorite.SetActive(false);
			Play.Game.Fill(b);
			Engine.Run(4f);
			Assert.True(bomber == null);
			Assert.Equal(new[] { 30f }, team.Hits.Select(h => h[0]));

			GameObject inner = Engine.CreateAsset("innerBullet");
			Engine.Box(inner, 0.3f, 0.3f, true);
			Engine.Body(inner, 1f);
			var ib = Play.Game.Script<cs_EnemyBigBullet_innerBullet>(inner);
			ib.Range = Play.Game.Obj("Range", inner.transform);
			Engine.Box(ib.Range, 2f, 2f, true);
			Play.Game.Script<cs_EnemyBigBullet_innerRange>(ib.Range);
			ib.Range.SetActive(false);
			GameObject shell = Play.Game.Obj("bigBullet", null, 0.5f, 5f, 16);
			Play.Game.Script<cs_EnemyBigBullet>(shell).innerBullet = inner.transform;
			Engine.Run(1.6f);
			Assert.Null(GameObject.Find("bullet0"));
			Engine.Run(0.2f);
			Assert.True(shell == null);
			Assert.NotNull(GameObject.Find("bullet4"));
			Engine.Run(2f);
			Assert.Contains(50f, team.Hits.Select(h => h[0]));
		}

		// J48 turrets (no scene is named for them, so built here from their classes): the enemy
		// anti-air's sendDMG hits its target, and cs_EnemyStation1 spawns six Enemy1 units.
		[Fact]
		public void TurretsFireAndSpawn()
		{
			Open();
			HitRecorder team = Team(0f, 0f);
			GameObject aa = Play.Game.Obj("antiAir", null, 3f, 0f, 20);
			Engine.Add<Animator>(aa);
			Engine.Add<AudioSource>(aa);
			var anti = Engine.Add<cs_EnemyAntiAir>(aa);
			anti.StartRay = Play.Game.Obj("StartRay", aa.transform, 2.5f, 0f).transform;
			anti.EndRay = Play.Game.Obj("EndRay", aa.transform, -1f, 0f).transform;
			Play.Game.Fill(anti);
			GameObject spawner = Play.Game.Obj("spawner", null, 10f, 0f);
			Engine.Add<cs_EnemyStation1>(spawner).Enemy1 = ((GameObject)Engine.Assets["Prefab/pf_Enemy1"]).transform;
			Engine.Run(1f);
			aa.SendMessage("sendDMG");
			Assert.Equal(10f, team.Hits[0][0]);
			Engine.Run(60f);
			Assert.NotNull(GameObject.Find("Enemy6"));
			Assert.Null(GameObject.Find("Enemy7"));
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
	}
}
