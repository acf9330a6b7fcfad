// Scene builders for the tutorial ("Scene #tutorial", "Scene #0_1"): a battle scene with the
// tutorial's signal objects.
using System;
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class TutorialScenes
	{
		// The hero starts at (5.2, 3.8) and drives right; enemies walk on the line y 3.1. Each marker's
		// box sits at the hero's height, clear of the ground, so only what comes along that line
		// touches it. The markers of signal2..4 fire on any contact, so each one stands right of
		// where the wave before it spawns: the enemies walk left, away from it.
		const float HeroY = 3.8f;

		public static void Register()
		{
			Engine.Scenes["Scene #tutorial"] = Tutorial;
			Engine.Scenes["Scene #0_1"] = Tutorial0_1;
		}

		static void Tutorial()
		{
			BattleScenes.Lay("Scene #tutorial");
			// All six markers name their prefab field enemy1, as GM names its pf_Enemy1 field.
			GameObject enemy1 = Prefab("Prefab/pf_Enemy1");

			Info("InfoBox1", 8f);
			// The HUD parts it shows once its wave is out: outside the marker, which destroys itself.
			GameObject enterSkill = Obj("enterSkill");
			GameObject specialButton = Obj("specialButton");
			// Spawns at its own height: x 17, 18.5, 20 (tutorialStageNum is always 0).
			Put<cs_TutorialSignal_mkEnemy>(Marker("TutorialSignal_mkEnemy", 12f, 3.1f, false), s =>
			{
				s.enemy1 = enemy1;
				s.enterSkill = enterSkill;
				s.specialButton = specialButton;
			});
			Info("InfoBox2", 22f);
			// Spawns 3.1 above itself, so it stands on y 0 with its box raised to the hero: x 39.
			Put<cs_tutorialSignal2>(Marker("tutorialSignal2", 24f, 0f, true), s => s.enemy1 = enemy1);
			Info("InfoBox3", 43f);
			// x 60, 63, 66 at y 3.1.
			Put<cs_tutorialSignal3>(Marker("tutorialSignal3", 45f, 3.1f, true), s => s.enemy1 = enemy1);
			// x 85, 87, 89 at y 3.1.
			Put<cs_tutorialSignal4>(Marker("tutorialSignal4", 70f, 3.1f, true), s => s.enemy1 = enemy1);

			// The end: the station hides the finish box and shows it when the hero reaches it; the
			// box's buttons are GM's tutorialEndReturnMenu and nextTutorialStage1.
			GameObject finish = Obj("finishTutorialInfo");
			Put<cs_TutorialEnemyStation1>(Marker("TutorialEnemyStation1", 95f, HeroY, false), s =>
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
			BattleScenes.Lay("Scene #0_1");
			GameObject enemy1 = Prefab("Prefab/pf_Enemy1");

			Info("InfoBox1", 8f);
			// No box: it starts from its Start. x 38 at y 3.1.
			GameObject signal5 = Obj("tutorialSignal5", null, 10f, 3.1f);
			Put<cs_tutorialSignal5>(signal5, s => s.enemy1 = enemy1);

			// The clear unit shows the finish box and destroys itself, so the box stands outside it,
			// hidden until then.
			GameObject finish = Obj("finishTutorialInfo");
			finish.SetActive(false);
			Put<cs_tutorialClearUnit>(Marker("tutorialClearUnit", 45f, HeroY, false), s =>
			{
				s.finishTutorialInfo = finish;
				s.GM = GameObject.Find("GM");
			});
		}

		/// <summary>The prefab at that Resources path, or a blank one while no other part registers it.</summary>
		static GameObject Prefab(string path)
		{
			GameObject prefab = Resources.Load(path) as GameObject;
			return prefab != null ? prefab : Engine.CreateAsset(path.Substring(path.LastIndexOf('/') + 1));
		}

		/// <summary>A marker with a 1 x 1.6 box around the hero's height (a trigger or a solid box).</summary>
		static GameObject Marker(string name, float x, float y, bool trigger)
		{
			GameObject go = Obj(name, null, x, y);
			Engine.Box(go, 1f, 1.6f, trigger, 0f, HeroY - y);
			return go;
		}

		/// <summary>An info box the hero drives into to close.</summary>
		static void Info(string name, float x)
		{
			Script<cs_InfoBox>(Marker(name, x, HeroY, false));
		}

		/// <summary>Adds the script with the fields the scene sets, then the placeholders for the rest.</summary>
		static void Put<T>(GameObject go, Action<T> set) where T : MonoBehaviour
		{
			Engine.Add<AudioSource>(go);
			T script = Engine.Add<T>(go);
			set(script);
			Fill(script);
		}
	}
}
