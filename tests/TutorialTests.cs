// Tests of the tutorial (J51, J52), the camera follow (J53), the effects (J54) and cs_TestList (J55).
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static Play.Game;

namespace Tests
{
	public class TutorialTests
	{
		/// <summary>The hero that GM makes, once GM lets it out at 4 s.</summary>
		static GameObject Hero()
		{
			Engine.Run(4f);
			return GameObject.FindWithTag("Player");
		}

		static GameObject[] Clones(string prefab)
		{
			return Engine.SceneObjects().Where(g => g.live && g.name == prefab + "(Clone)").ToArray();
		}

		/// <summary>Drives the hero onto the named object for one frame; returns the enemies it made.</summary>
		static float[] Reach(GameObject hero, string target)
		{
			var before = new HashSet<GameObject>(Clones("pf_Enemy1"));
			hero.transform.position = new Vector3(GameObject.Find(target).transform.position.x, 3.8f, 0f);
			Engine.Step();
			return Clones("pf_Enemy1").Where(g => !before.Contains(g)).Select(g => g.transform.position.x).OrderBy(x => x).ToArray();
		}

		// J51: each marker makes its wave where the code places it, once, and goes; the info boxes close.
		[Fact]
		public void SignalsMakeTheirWavesAndInfoBoxesCloseWhenTheHeroReachesThem()
		{
			World.Open("Scene #tutorial");
			GameObject hero = Hero();
			GameObject skill = GameObject.Find("TutorialSignal_mkEnemy").GetComponent<cs_TutorialSignal_mkEnemy>().enterSkill;
			Assert.False(skill.activeSelf);

			Reach(hero, "InfoBox1");
			Assert.Null(GameObject.Find("InfoBox1"));
			Assert.Equal(new[] { 14f, 15.5f, 17f }, Reach(hero, "TutorialSignal_mkEnemy"));
			Assert.True(skill.activeSelf);
			Assert.Null(GameObject.Find("TutorialSignal_mkEnemy"));
			Assert.Equal(new[] { 28f }, Reach(hero, "tutorialSignal2"));
			Assert.Equal(new[] { 31f, 34f, 37f }, Reach(hero, "tutorialSignal3"));
			Reach(hero, "InfoBox3");
			Assert.Equal(new[] { 35f, 37f, 39f }, Reach(hero, "tutorialSignal4"));
			Assert.All(Clones("pf_Enemy1"), e => Assert.Equal(3.1f, e.transform.position.y, 3));
			Engine.Run(0.5f);
			Assert.Null(GameObject.Find("tutorialSignal2"));
			Assert.Null(GameObject.Find("tutorialSignal3"));
		}

		// J51: the second part's marker needs no contact: ten enemies at x+28, from 1 s every 2 s.
		[Fact]
		public void Signal5MakesTenEnemiesOnATimer()
		{
			World.Open("Scene #0_1");
			Engine.Run(1f);
			Assert.Equal(new[] { 38f }, Clones("pf_Enemy1").Select(e => e.transform.position.x));
			Engine.Run(17.9f);
			Assert.Equal(9, Clones("pf_Enemy1").Length);
			Engine.Run(0.2f);
			Assert.Equal(10, Clones("pf_Enemy1").Length);
			Engine.Run(5f);
			Assert.Equal(10, Clones("pf_Enemy1").Length);
		}

		// J52: the clear unit pays, unlocks unit 0, marks the tutorial cleared, sends the stage clear
		// (limit 0 -> 1) and goes; the end button raises the limit again, pays 20 and opens the map.
		[Fact]
		public void ClearUnitAndEndButtonFinishTheTutorial()
		{
			World.Open("Scene #0_1");
			PlayerPrefs.SetInt("gold", 10);
			GameObject hero = Hero();
			var unit = GameObject.Find("tutorialClearUnit").GetComponent<cs_tutorialClearUnit>();
			Assert.True(unit.GetComponent<AudioSource>().loop);
			Assert.Same(unit.tutorialBackMusic, unit.GetComponent<AudioSource>().clip);
			GameObject finish = unit.finishTutorialInfo;
			Assert.False(finish.activeSelf);

			Reach(hero, "tutorialClearUnit");
			Assert.True(finish.activeSelf);
			Assert.Null(GameObject.Find("tutorialClearUnit"));
			Assert.Equal(60, PlayerPrefs.GetInt("gold"));
			Assert.Equal(1, PlayerPrefs.GetInt("activityUnit0"));
			Assert.Equal("yes", PlayerPrefs.GetString("tutorialClear"));
			Assert.Equal(1, PlayerPrefs.GetInt("limitedStageNum"));

			World.Click("GM", "tutorialEndReturnMenu");
			Assert.Equal(2, PlayerPrefs.GetInt("limitedStageNum"));
			Assert.Equal(80, PlayerPrefs.GetInt("gold"));
			Assert.Equal("StageMap", Engine.CurrentScene);
		}

		// J52: the first part ends at the station: its end sound and the finish box with the way on.
		[Fact]
		public void StationShowsTheFinishBoxAndNextOpensThePartTwo()
		{
			World.Open("Scene #tutorial");
			GameObject hero = Hero();
			var station = GameObject.Find("TutorialEnemyStation1").GetComponent<cs_TutorialEnemyStation1>();
			AudioSource audio = station.GetComponent<AudioSource>();
			Assert.Same(station.S_BackMusic, audio.clip);
			Assert.False(station.finishTutorialInfo.activeSelf);

			Reach(hero, "TutorialEnemyStation1");
			Assert.Same(station.S_End, audio.clip);
			Assert.False(audio.loop);
			Assert.True(station.finishTutorialInfo.activeSelf);
			Assert.Equal(0, PlayerPrefs.GetInt("limitedStageNum"));

			World.Click("GM", "nextTutorialStage1");
			Assert.Equal("Scene #0_1", Engine.CurrentScene);
		}

		// J53: nothing is followed before 4 s; then the camera closes in outside its margins and stops
		// at its bounds.
		[Fact]
		public void CameraFindsThePlayerAfterFourSecondsAndFollowsWithinBounds()
		{
			World.Open("Title");
			GameObject cam = Obj("testCamera", null, 0f, 0f);
			var follow = Script<cs_playerCameraFollow>(cam);
			follow.minXAndY = new Vector2(0f, 0f);
			follow.maxXAndY = new Vector2(30f, 5f);
			GameObject hero = Obj("testHero", null, 20f, 3f, 15, "Player");

			Engine.Run(3.9f);
			Assert.Equal(0f, cam.transform.position.x);
			Assert.Contains("can not find player", World.Log);
			Engine.Run(3f);
			Assert.InRange(cam.transform.position.x, 19f, 20f);
			Assert.InRange(cam.transform.position.y, 2f, 3f);

			Vector3 still = cam.transform.position;
			hero.transform.position = still + new Vector3(0.9f, -0.9f, 0f);
			Engine.Step();
			Assert.Equal(still, cam.transform.position);
			hero.transform.position = new Vector3(100f, 50f, 0f);
			Engine.Run(5f);
			Assert.Equal(30f, cam.transform.position.x);
			Assert.Equal(5f, cam.transform.position.y);
		}

		/// <summary>A battle with the hero out, the enemy AI idle, and a bazooka tank made by GM.</summary>
		static GameObject BattleWithBazooka(out GameObject hero)
		{
			World.Open("Scene #1");
			GameObject.Find("GM").GetComponent<cs_GameManager>().BossTurn = true;
			hero = Hero();
			World.Click("GM", "mkUnit", 6);
			return GameObject.Find("team5");
		}

		static float[] Dam(float damage) { return new float[] { damage, 0f, 0f, 0f }; }

		// J54: the numbers and the hit, death, blast and fire effects that a battle's units, hero,
		// towers and shells make go after their lifetimes, and the blasts play their sound.
		[Fact]
		public void BattleNumbersAndEffectsLeaveAfterTheirLifetimes()
		{
			GameObject bazooka = BattleWithBazooka(out GameObject hero);
			var lifetimes = new Dictionary<string, float>
			{
				{ "Number(Clone)", 1.5f }, { "hitEff(Clone)", 1f }, { "hitEFF1(Clone)", 1f }, { "EFF_fire(Clone)", 0.5f },
				{ "EFF_Destroy(Clone)", 2f }, { "desEff(Clone)", 2f }, { "DesEFF(Clone)", 1f }, { "Eff(Clone)", 1f },
				{ "towerShell(Clone)", 5f },
			};
			var blasts = new[] { "desEff(Clone)", "DesEFF(Clone)", "Eff(Clone)" };
			// A lobber beside the home station throws its shell onto it; the bazooka sees it and
			// aims short.
			var lobber = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/pf_Enemy2"), new Vector3(4f, 3.1f, 0f), Quaternion.identity);
			Engine.Step();
			lobber.SendMessage("fireEFF2");
			GameObject tower = GameObject.Find("enemy_tower");
			tower.SendMessage("hited", Dam(10f));
			tower.SendMessage("fire");
			tower.SendMessage("hited", Dam(100000f));
			hero.SendMessage("hited", Dam(10f));
			bazooka.SendMessage("fireBullet");
			bazooka.SendMessage("hited", Dam(100000f));

			Transform number = GameObject.Find("Number(Clone)").transform;
			float y = number.position.y, rose = 0f, grew = 0f;
			var born = new Dictionary<GameObject, float>();
			var lived = new Dictionary<GameObject, float>();
			var heard = new HashSet<string>();
			for (int i = 0; i < 260; i++)
			{
				foreach (GameObject g in Engine.SceneObjects().Where(g => g.live && lifetimes.ContainsKey(g.name) && !born.ContainsKey(g)))
					born[g] = Engine.Now;
				if (number.gameObject.live) { rose = number.position.y - y; grew = number.localScale.x - 1f; }
				Engine.Step();
				foreach (GameObject g in born.Keys.Where(g => g.destroyed && !lived.ContainsKey(g)).ToList()) lived[g] = Engine.Now - born[g];
				foreach (AudioSource audio in born.Keys.Where(g => g.live).Select(g => g.GetComponent<AudioSource>()))
					if (audio != null && audio.isPlaying && audio.clip != null) heard.Add(audio.name);
			}
			Assert.Equal(lifetimes.Keys.OrderBy(n => n), born.Keys.Select(g => g.name).Distinct().OrderBy(n => n));
			Assert.Equal(blasts.OrderBy(n => n), heard.OrderBy(n => n));
			// The number rose and grew 0.005 a frame, for 1.5 s.
			Assert.InRange(rose, 0.35f, 0.38f);
			Assert.InRange(grew, 0.35f, 0.38f);
			Assert.All(born.Keys, g => Assert.InRange(lived[g], lifetimes[g.name] - 0.03f, lifetimes[g.name] + 0.03f));
		}

		// J54: a unit's fire effect is a particle effect: its particles start a frame late, turn, and
		// when they end the particle child goes, and with it the effect.
		[Fact]
		public void FireEffectsStartAFrameLateTurnAndGoWhenTheirParticlesEnd()
		{
			GameObject bazooka = BattleWithBazooka(out _);
			bazooka.SendMessage("fireEFF");
			GameObject fire = GameObject.Find("fireEff(Clone)");
			GameObject flash = fire.transform.children[0].gameObject;
			ParticleSystem particles = flash.GetComponent<ParticleSystem>();
			Assert.False(particles.IsAlive(true));
			Engine.Step();
			Assert.True(particles.IsAlive(true));
			Engine.Run(1.4f);
			Assert.True(flash.live && fire.live);
			Assert.NotEqual(0f, flash.transform.rotation.z, 2);
			Engine.Run(0.2f);
			Assert.True(flash.destroyed);
			Assert.True(fire.destroyed);
		}

		// J55: the title's leftover high-score list reads "HighScore" as JSON at Start and writes it
		// back when told to save; bad JSON leaves it empty.
		[Theory]
		[InlineData("{\"entries\":[{\"name\":\"kim\",\"score\":30},{\"name\":\"lee\",\"score\":20}]}", "{\"entries\":[{\"name\":\"kim\",\"score\":30},{\"name\":\"lee\",\"score\":20}]}")]
		[InlineData("not json", "{\"entries\":[]}")]
		public void TitleTestListLoadsTheHighScoresAndSavesThemBack(string saved, string written)
		{
			World.Open("Title");
			PlayerPrefs.SetString("HighScore", saved);
			Engine.LoadScene("Title");
			Engine.Step();
			World.Click("TestList", "saveScores");
			Assert.Equal(written, PlayerPrefs.GetString("HighScore"));
			Assert.DoesNotContain(World.Log, l => l.Contains("Exception"));
		}
	}
}
