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

		// J54: each effect removes itself after its delay, and the blasts play their sound.
		[Theory]
		[InlineData(typeof(EFF_Destroy10), 1f, false)]
		[InlineData(typeof(EFF_Destroy20), 2f, false)]
		[InlineData(typeof(EFF_autoDestroy05), 0.5f, false)]
		[InlineData(typeof(cs_AutoDestroy), 1f, false)]
		[InlineData(typeof(cs_AutoDestroy5), 5f, false)]
		[InlineData(typeof(cs_Explor), 2f, true)]
		[InlineData(typeof(cs_EFF_groundBoom), 1f, true)]
		[InlineData(typeof(cs_BoomRangerBase), 1f, true)]
		[InlineData(typeof(cs_DMGNumber), 1.5f, false)]
		public void EffectsRemoveThemselvesAfterTheirDelay(Type type, float delay, bool sound)
		{
			World.Open("Title");
			GameObject eff = Obj("testEffect");
			Engine.Add<AudioSource>(eff);
			Fill(Engine.Add(eff, type));
			Engine.Run(delay);
			Assert.True(eff.live);
			AudioSource audio = eff.GetComponent<AudioSource>();
			Assert.Equal(sound, audio.isPlaying && audio.clip != null);
			Engine.Step();
			Assert.False(eff.live);
		}

		// J54: the floating number rises and grows; the particle effects go when their particles end
		// (or only hide), when they have no children left; one turns, one restarts its particles a
		// frame late.
		[Fact]
		public void NumbersRiseAndParticleEffectsEndAsWritten()
		{
			World.Open("Title");
			GameObject number = Obj("testNumber", null, 0f, 1f);
			Engine.Add<cs_DMGNumber>(number);
			GameObject burst = Obj("testBurst");
			Engine.Add<ParticleSystem>(burst).duration = 1.2f;
			Engine.Add<CFX_AutoDestructShuriken>(burst);
			GameObject smoke = Obj("testSmoke");
			Engine.Add<ParticleSystem>(smoke).duration = 0.2f;
			Engine.Add<CFX_AutoDestructShuriken>(smoke).OnlyDeactivate = true;
			GameObject group = Obj("testGroup");
			GameObject child = Obj("testChild", group.transform);
			Engine.Add<CFX_AutodestructWhenNoChildren>(group);
			GameObject wheel = Obj("testWheel");
			Engine.Add<CFX_AutoRotate>(wheel).rotation = new Vector3(0f, 0f, 90f);
			ParticleSystem held = Engine.Add<ParticleSystem>(Obj("testFixPart", wheel.transform));

			Engine.Add<CFX_ShurikenThreadFix>(wheel);
			Assert.False(held.playing);
			Engine.Step();
			Assert.True(held.playing);
			Engine.Run(0.98f);
			Assert.True(number.transform.position.y > 1.2f);
			Assert.True(number.transform.localScale.x > 1.2f);
			Assert.True(burst.live);
			Assert.False(smoke.activeSelf);
			Assert.False(smoke.destroyed);
			Assert.True(group.live);
			Assert.Equal(Quaternion.Euler(0f, 0f, 90f).z, wheel.transform.rotation.z, 2);
			UnityEngine.Object.Destroy(child);
			Engine.Run(0.5f);
			Assert.False(burst.live);
			Assert.False(group.live);
		}

		// J55: the high-score list comes from PlayerPrefs "HighScore" as JSON; bad JSON leaves it empty.
		[Theory]
		[InlineData("{\"entries\":[{\"name\":\"kim\",\"score\":30},{\"name\":\"lee\",\"score\":20}]}", "kim:30 lee:20")]
		[InlineData("not json", "")]
		public void TestListLoadsTheHighScoresFromPrefs(string saved, string list)
		{
			World.Open("Title");
			PlayerPrefs.SetString("HighScore", saved);
			GameObject go = Obj("testList");
			var scores = Engine.Add<cs_TestList>(go);
			Engine.Step();
			Assert.Equal(list, string.Join(" ", scores.highScore.Select(e => e.name + ":" + e.score)));
			Assert.DoesNotContain(World.Log, l => l.Contains("Exception"));
		}
	}
}
