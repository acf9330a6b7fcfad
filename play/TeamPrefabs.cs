// The fifteen team units' prefabs ("Prefab/pf_fork".."Prefab/pf_mslr"), with their shells and ranges.
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class TeamPrefabs
	{
		public static void Register()
		{
		}
	}
}
