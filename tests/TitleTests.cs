using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TitleTests
	{
		[Fact]
		public void CoinButtonDoublesTheGoldAndAddsAHundred()
		{
			World.Open("Title");
			PlayerPrefs.SetInt("gold", 50);
			World.Click("MenuManager", "coinButtonClick");
			Assert.Equal(200, PlayerPrefs.GetInt("gold"));
		}

		// J1: the title music loops, the option box opens and closes, and each button opens its screen.
		[Theory]
		[InlineData("heroMenu", "HeroSelect")]
		[InlineData("teamSetting", "TeamSet")]
		[InlineData("goMap", "StageMap")]
		[InlineData("goShop", "Shop")]
		public void TitlePlaysItsMusicAndOpensEachScreen(string button, string scene)
		{
			World.Open("Title");
			var menu = GameObject.Find("MenuManager").GetComponent<cs_MenuManager>();
			var music = menu.GetComponent<AudioSource>();
			Assert.True(music.isPlaying && music.loop);
			// Same, not Equal: the source must hold the very clip object the manager keeps.
			Assert.Same(menu.S_title, music.clip);
			World.Click("MenuManager", "optionButtonClick");
			Assert.True(menu.optionBox.activeSelf);
			// This button only closes the option box; the reset itself is reSetButtonClick.
			World.Click("MenuManager", "resetButtonExit");
			Assert.False(menu.optionBox.activeSelf);
			World.Click("MenuManager", button);
			Assert.Equal(scene, Engine.CurrentScene);
		}

		// The reset writes every progress key back to its first value and leaves the gold, the chosen
		// hero and the current stage alone.
		[Fact]
		public void ResetWritesEveryProgressKeyAndLeavesGold()
		{
			World.Open("Title");
			// These three keys get values other than their first ones, so the test can see that
			// the reset leaves them untouched.
			PlayerPrefs.SetInt("gold", 70);
			PlayerPrefs.SetInt("player_heroSelectNum", 1);
			PlayerPrefs.SetInt("currentStage", 5);
			World.Click("MenuManager", "optionButtonClick");
			World.Click("MenuManager", "reSetButtonClick");

			Assert.Equal("no", PlayerPrefs.GetString("tutorialClear"));
			var expected = new Dictionary<string, int>
			{
				["limitedStageNum"] = 0, ["supply"] = 0, ["activityHero0"] = 1, ["activityHero1"] = 0,
				["gold"] = 70, ["player_heroSelectNum"] = 1, ["currentStage"] = 5,
			};
			// The loops add 16 unit flags, 20 items, 72 stages with two kill counts each, 6 team
			// slots set to 15 and 4 upgrades.
			for (int i = 0; i < 16; i++) expected["activityUnit" + i] = 0;
			for (int i = 0; i < 20; i++) expected["item" + i] = 0;
			for (int i = 0; i < 72; i++) { expected["stage" + i + "KillEnemy"] = 0; expected["stage" + i + "KillGreenMonster"] = 0; }
			for (int i = 0; i < 6; i++) expected["team" + i + "Num"] = 15;
			for (int i = 0; i < 4; i++) expected["upgrade" + i] = 0;
			// GetInt gives 0 for a key never saved, so checking the written keys is what proves
			// the reset wrote the zeros.
			var written = new Dictionary<string, object>();
			foreach (var pair in Engine.Prefs) written[pair.Key] = pair.Value;
			foreach (var pair in expected)
			{
				Assert.True(written.ContainsKey(pair.Key), pair.Key + " not written");
				Assert.Equal(pair.Value, PlayerPrefs.GetInt(pair.Key));
			}
			// The reset also closes the option box opened above.
			Assert.False(GameObject.Find("MenuManager").GetComponent<cs_MenuManager>().optionBox.activeSelf);
		}
	}
}
