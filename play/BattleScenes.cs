// Scene builders for the battles: "Scene #1".."Scene #8", "Scene #tutorial", "Scene #0_1".
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class BattleScenes
	{
		public static void Register()
		{
		}
	}
}
