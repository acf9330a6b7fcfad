// Scene builders for the tutorial ("Scene #tutorial", "Scene #0_1"): a battle scene with the
// tutorial's signal objects.
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class TutorialScenes
	{
		// The hero starts at (5.2, 3.8) on the battle field that Lay builds (ground top y 3, enemy
		// tower at x 24.5) and drives right; enemies walk on the line y 3.1. Each marker's box is a
		// thin band at y 3.9..4.5: the hero's box reaches it, the ground and the walking enemies'
		// boxes (y 3.85 at most) pass under it, since the markers of signal2..4 fire on any contact.
		const float BoxY = 4.2f;

		public static void Register()
		{
			Engine.Scenes["Scene #tutorial"] = Tutorial;
			Engine.Scenes["Scene #0_1"] = Tutorial0_1;
		}

		static void Tutorial()
		{
			BattleScenes.Lay();
			// All six markers name their prefab field enemy1, as GM names its pf_Enemy1 field.
			GameObject enemy1 = Resources.Load("Prefab/pf_Enemy1") as GameObject;

			Info("InfoBox1", 7f);
			// The HUD parts it shows once its wave is out: outside the marker, which destroys itself.
			GameObject enterSkill = Obj("enterSkill");
			GameObject specialButton = Obj("specialButton");
			// Spawns at its own height: x 14, 15.5, 17 (tutorialStageNum is always 0).
			Script<cs_TutorialSignal_mkEnemy>(Marker("TutorialSignal_mkEnemy", 9f, 3.1f, false), s =>
			{
				s.enemy1 = enemy1;
				s.enterSkill = enterSkill;
				s.specialButton = specialButton;
			});
			Info("InfoBox2", 11f);
			// Spawns 3.1 above itself, so it stands on y 0 with its box raised to the hero: x 28.
			Script<cs_tutorialSignal2>(Marker("tutorialSignal2", 13f, 0f, true), s => s.enemy1 = enemy1);
			// x 31, 34, 37 at y 3.1.
			Script<cs_tutorialSignal3>(Marker("tutorialSignal3", 16f, 3.1f, true), s => s.enemy1 = enemy1);
			Info("InfoBox3", 18f);
			// x 35, 37, 39 at y 3.1.
			Script<cs_tutorialSignal4>(Marker("tutorialSignal4", 20f, 3.1f, true), s => s.enemy1 = enemy1);

			// The end, before the enemy tower: the station hides the finish box and shows it when the
			// hero reaches it; the box's buttons are GM's tutorialEndReturnMenu and nextTutorialStage1.
			GameObject finish = Obj("finishTutorialInfo");
			Script<cs_TutorialEnemyStation1>(Marker("TutorialEnemyStation1", 22.5f, 3.8f, false), s =>
			{
				s.finishTutorialInfo = finish;
				s.GM = GameObject.Find("GM");
			});
		}

		// What the second part holds is not known (jobs.md). This is the plainest form the code
		// implies: cs_tutorialSignal5 is the one marker that needs no contact (it spawns from its
		// Start, ten enemies at x+28), and cs_tutorialClearUnit ends the tutorial for good
		// (tutorialClear, stageClearResult) and plays its own music, as the station does in the first
		// part, so the two stand in different scenes.
		static void Tutorial0_1()
		{
			BattleScenes.Lay();
			GameObject enemy1 = Resources.Load("Prefab/pf_Enemy1") as GameObject;

			Info("InfoBox1", 7f);
			// No box: it starts from its Start. x 38 at y 3.1.
			GameObject signal5 = Obj("tutorialSignal5", null, 10f, 3.1f);
			Script<cs_tutorialSignal5>(signal5, s => s.enemy1 = enemy1);

			// The clear unit shows the finish box and destroys itself, so the box stands outside it,
			// hidden until then.
			GameObject finish = Obj("finishTutorialInfo");
			finish.SetActive(false);
			Script<cs_tutorialClearUnit>(Marker("tutorialClearUnit", 22.5f, 3.8f, false), s =>
			{
				s.finishTutorialInfo = finish;
				s.GM = GameObject.Find("GM");
			});
		}

		/// <summary>A marker with a 1 x 0.6 box in the hero's band (a trigger or a solid box).</summary>
		static GameObject Marker(string name, float x, float y, bool trigger)
		{
			GameObject go = Obj(name, null, x, y);
			Engine.Box(go, 1f, 0.6f, trigger, 0f, BoxY - y);
			return go;
		}

		/// <summary>An info box the hero drives into to close.</summary>
		static void Info(string name, float x)
		{
			Script<cs_InfoBox>(Marker(name, x, 3.8f, false));
		}
	}
}
