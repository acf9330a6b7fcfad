// Scene builders for the tutorial ("Scene #tutorial", "Scene #0_1"): a battle scene with the
// tutorial's signal objects.
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class TutorialScenes
	{
		public static void Register()
		{
		}
	}
}
