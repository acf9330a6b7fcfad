// Scene builders for the battles: "Scene #1".."Scene #8", "Scene #tutorial", "Scene #0_1", and the
// prefabs of the heroes and pickups that cs_GameManager loads.
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class BattleScenes
	{
		public static void Register()
		{
			TutorialScenes.Register();
		}

		/// <summary>Lays out what every battle scene holds: "GM", its HUD, anchors and structures.</summary>
		public static void Lay(string scene)
		{
			Manager = "GM";
		}
	}
}
