// The enemy units' prefabs ("Prefab/pf_Enemy1".."Prefab/pf_goldEnemy"), with their shells, and the
// enemy base of each band of stages that the battle scenes place.
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class EnemyPrefabs
	{
		public static void Register()
		{
		}

		/// <summary>Places the enemy base (and boss) of the battle scene that is being built.</summary>
		public static void PlaceBase(string scene)
		{
		}
	}
}
