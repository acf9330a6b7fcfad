using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Test helper: opens a front scene through the start's builder on preferences set first.</summary>
	public static class Front
	{
		/// <summary>Key/value pairs (int or string) are saved, then the scene opens and its Start runs.</summary>
		public static void Enter(string scene, params object[] prefs)
		{
			World.Open("Title");
			for (int i = 0; i < prefs.Length; i += 2)
			{
				if (prefs[i + 1] is string s) PlayerPrefs.SetString((string)prefs[i], s);
				else PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
			}
			Engine.LoadScene(scene);
			Engine.Step();
		}

		public static T Get<T>(string objectName) where T : Component
		{
			return GameObject.Find(objectName).GetComponent<T>();
		}
	}

	public class FrontTests
	{
		// J2: the sports car is chosen only once unlocked; goTitle saves the choice and returns.
		[Theory]
		[InlineData(1, 1)]
		[InlineData(0, 0)]
		public void HeroSelectChoosesTheCarOnlyWhenUnlocked(int unlocked, int chosen)
		{
			Front.Enter("HeroSelect", "activityHero0", 1, "activityHero1", unlocked);
			var heroes = Front.Get<cs_HeroManager>("HeroManager");
			World.Click("HeroManager", "Hero01");
			Assert.Equal(chosen, PlayerPrefs.GetInt("player_heroSelectNum"));
			Assert.Equal(chosen == 1, heroes.selectCheck[1].activeSelf);
			Assert.Equal(chosen == 0, heroes.selectCheck[0].activeSelf);
			Assert.Equal(chosen == 1, heroes.sportsCarImage.activeSelf);
			Assert.Equal(chosen == 1 ? "ACTIVITY" : "SELECT", heroes.infoText[1].text);
			World.Click("HeroManager", "goTitle");
			Assert.Equal("Title", Engine.CurrentScene);
			Assert.Equal(chosen, PlayerPrefs.GetInt("player_heroSelectNum"));
		}

		// A saved choice of the unlocked car is shown again when the screen opens.
		[Fact]
		public void HeroSelectRestoresTheSavedCar()
		{
			Front.Enter("HeroSelect", "activityHero0", 1, "activityHero1", 1, "player_heroSelectNum", 1);
			var heroes = Front.Get<cs_HeroManager>("HeroManager");
			Assert.True(heroes.sportsCarImage.activeSelf && heroes.selectCheck[1].activeSelf);
			Assert.False(heroes.TractorImage.activeSelf || heroes.selectCheck[0].activeSelf);
			Assert.Equal(new[] { "SELECT", "ACTIVITY" }, heroes.infoText.Select(t => t.text));
		}

		// J3: the saved slots and unlocks are shown; unlocked units fill the next slot, locked ones
		// and a second tap on the same unit do not; reSetButton empties every slot.
		[Fact]
		public void TeamSetFillsSlotsWithUnlockedUnitsAndResets()
		{
			Front.Enter("TeamSet", "activityUnit3", 1, "activityUnit0", 1, "team2Num", 9, "team5Num", 15);
			var team = Front.Get<cs_TeamSetManager>("TeamSetManager");
			Assert.Equal("dragonTank", team.teamSpriteArr[2].spriteName);
			Assert.Equal("empty", team.teamSpriteArr[5].spriteName);
			Assert.Equal("READY!!", team.textMeshArr[3].text);
			Assert.Equal("LOCK!!", team.textMeshArr[1].text);
			Assert.True(team.lockBoxArr[1].activeSelf);

			foreach (string button in new[] { "button03", "button01", "button03", "button00" })
				World.Click("TeamSetManager", button);
			Assert.Equal(3, PlayerPrefs.GetInt("team0Num"));
			Assert.Equal(0, PlayerPrefs.GetInt("team1Num"));
			Assert.Equal(9, PlayerPrefs.GetInt("team2Num"));
			Assert.Equal("3HeadTank", team.teamSpriteArr[0].spriteName);
			Assert.Equal("ACTIVITY", team.textMeshArr[3].text);

			World.Click("TeamSetManager", "reSetButton");
			for (int i = 0; i < 6; i++)
			{
				Assert.Equal(15, PlayerPrefs.GetInt("team" + i + "Num"));
				Assert.Equal("empty", team.teamSpriteArr[i].spriteName);
			}
		}

		// Slots fill 0 to 5 in order and a seventh unit finds no slot; a new visit starts at slot 0.
		[Fact]
		public void TeamSlotsFillInOrderAndStopAtSix()
		{
			object[] prefs = Enumerable.Range(0, 15).SelectMany(i => new object[] { "activityUnit" + i, 1 }).ToArray();
			Front.Enter("TeamSet", prefs);
			for (int unit = 7; unit <= 13; unit++)
				World.Click("TeamSetManager", "button" + unit.ToString("00"));
			for (int slot = 0; slot < 6; slot++)
				Assert.Equal(7 + slot, PlayerPrefs.GetInt("team" + slot + "Num"));
			Assert.DoesNotContain(13, Enumerable.Range(0, 6).Select(i => PlayerPrefs.GetInt("team" + i + "Num")));

			Engine.LoadScene("TeamSet");
			Engine.Step();
			World.Click("TeamSetManager", "button01");
			Assert.Equal(1, PlayerPrefs.GetInt("team0Num"));
			Assert.Equal(8, PlayerPrefs.GetInt("team1Num"));
		}

		// J4: the four-slot panel shows the saved slots; after reset the fork button fills the slots
		// in turn, save writes team1..team4, the panels swap, goTitle returns to the title.
		[Fact]
		public void TeamPanelFillsFourSlotsAndSaves()
		{
			Front.Enter("TeamSet", "team1", 1, "team2", 14);
			var panel = Front.Get<cs_TeamManager>("TeamManager");
			Assert.Equal("Bottle", panel.team1Sprite.spriteName);
			Assert.Equal("BasicHowitzer", panel.team2Sprite.spriteName);

			foreach (string button in new[] { "reset", "forkTank", "forkTank", "save" })
				World.Click("TeamManager", button);
			Assert.Equal("Fork", panel.team2Sprite.spriteName);
			Assert.Equal("empty", panel.team3Sprite.spriteName);
			Assert.Equal(new[] { 0, 0 }, new[] { 1, 2 }.Select(i => PlayerPrefs.GetInt("team" + i)));
			Assert.Contains(Engine.Prefs, p => p.Key == "team4");

			World.Click("TeamManager", "goMyHero");
			Assert.Equal(0f, panel.MyHeroObject.transform.position.y);
			Assert.Equal(10f, panel.MyTeamObject.transform.position.y);
			World.Click("TeamManager", "goMyTeam");
			Assert.Equal(10f, panel.MyHeroObject.transform.position.y);
			World.Click("TeamManager", "goTitle");
			Assert.Equal("Title", Engine.CurrentScene);
		}

		// A unit button stores the number whose picture the slot shows for it.
		[Theory]
		[InlineData("bottleTank", 1)]
		[InlineData("BasicHowitzer", 14)]
		public void TeamPanelButtonsStoreTheirOwnUnit(string button, int unit)
		{
			Front.Enter("TeamSet");
			foreach (string click in new[] { "reset", button, "save" })
				World.Click("TeamManager", click);
			Assert.Equal(unit, PlayerPrefs.GetInt("team1"));
		}

		static readonly Color Green = new Color(0.55f, 0.82f, 0.29f);
		static readonly Color Cleared = new Color(0.12f, 0.21f, 0.5f);

		// J5: colours, rank marks and gold-enemy icons from the saved progress; a stage within the
		// limit opens its battle; nextPage flips the pages.
		[Fact]
		public void StageMapShowsProgressAndLaunchesAStage()
		{
			Front.Enter("StageMap", "limitedStageNum", 5, "stage3KillEnemy", 25, "stage2KillGreenMonster", 3,
				"stage40KillGreenMonster", 1);
			var map = Front.Get<cs_StageManager>("StageManager");
			Assert.Equal(Green, map.stageButtonImage[5].color);
			Assert.Equal(Color.white, map.stageButtonImage[6].color);
			Assert.Equal(Cleared, map.stageButtonImage[3].color);
			Assert.True(map.starImage[3].activeSelf);
			string[] Icons(GameObject page) => page.transform.children.Select(t => t.gameObject.name).ToArray();
			Assert.Equal(new[] { "goldKingEnemyIcon(Clone)", "goldEnemyIcon(Clone)", "goldEnemyIcon(Clone)" }, Icons(map.stagePage1));
			Assert.Equal(new[] { "goldEnemyIcon(Clone)" }, Icons(map.stagePage2));
			Assert.True(map.stagePage1.activeSelf && !map.stagePage2.activeSelf);

			World.Click("StageManager", "nextPage");
			Assert.True(!map.stagePage1.activeSelf && map.stagePage2.activeSelf);
			World.Click("StageManager", "nextPage");
			Assert.True(map.stagePage1.activeSelf);

			World.Click("StageManager", "stage05");
			Assert.Equal("Scene #1", Engine.CurrentScene);
			Assert.Equal(5, PlayerPrefs.GetInt("currentStage"));
		}

		// Each stage button stays shut one under its number and opens at it, in its band's scene
		// (1-8: #1, then nine stages a scene up to 63-71: #8), writing currentStage.
		[Fact]
		public void EveryStageOpensAtItsNumberInItsBand()
		{
			World.Open("StageMap");
			void Map(int limited)
			{
				PlayerPrefs.SetInt("limitedStageNum", limited);
				PlayerPrefs.SetInt("currentStage", -1);
				Engine.LoadScene("StageMap");
				Engine.Step();
			}
			for (int n = 1; n < 72; n++)
			{
				string button = "stage" + n.ToString("00");
				Map(n - 1);
				World.Click("StageManager", button);
				Assert.Equal("StageMap", Engine.CurrentScene);
				Assert.Equal(-1, PlayerPrefs.GetInt("currentStage"));

				Map(n);
				World.Click("StageManager", button);
				Assert.Equal("Scene #" + (n < 9 ? 1 : (n - 9) / 9 + 2), Engine.CurrentScene);
				Assert.Equal(n, PlayerPrefs.GetInt("currentStage"));
			}
		}

		// stage00 opens the tutorial only while no stage is unlocked and the tutorial is not cleared.
		[Theory]
		[InlineData(0, "no", "Scene #tutorial", 0)]
		[InlineData(0, "yes", "StageMap", -1)]
		[InlineData(1, "no", "StageMap", -1)]
		public void TutorialGate(int limited, string tutorialClear, string scene, int stage)
		{
			Front.Enter("StageMap", "limitedStageNum", limited, "tutorialClear", tutorialClear, "currentStage", -1);
			World.Click("StageManager", "stage00");
			Assert.Equal(scene, Engine.CurrentScene);
			Assert.Equal(stage, PlayerPrefs.GetInt("currentStage"));
		}

		// Kills give the cleared colour and the marks: star from 20, leap from 50, both texts from
		// 80, crown from 120.
		[Theory]
		[InlineData(0, false, false, false, false)]
		[InlineData(19, false, false, false, false)]
		[InlineData(20, true, false, false, false)]
		[InlineData(50, true, true, false, false)]
		[InlineData(80, true, true, true, false)]
		[InlineData(120, true, true, true, true)]
		public void RankMarksFollowKills(int kills, bool star, bool leap, bool texts, bool crown)
		{
			Front.Enter("StageMap", "limitedStageNum", 10, "stage7KillEnemy", kills);
			var map = Front.Get<cs_StageManager>("StageManager");
			Assert.Equal(kills > 0 ? Cleared : Green, map.stageButtonImage[7].color);
			Assert.Equal(star, map.starImage[7].activeSelf);
			Assert.Equal(leap, map.leapImage[7].activeSelf);
			Assert.Equal(texts, map.earthTextImage[7].activeSelf);
			Assert.Equal(texts, map.heroTextImage[7].activeSelf);
			Assert.Equal(crown, map.crownImage[7].activeSelf);
		}
	}
}
