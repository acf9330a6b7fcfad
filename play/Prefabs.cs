// The prefabs that cs_GameManager loads from Resources ("Prefab/..."): each an object outside the
// scenes carrying the class that its name names, with the components, layer and tag it uses.
using StandIn;
using UnityEngine;
using static Play.Game;

namespace Play
{
	public static class Prefabs
	{
		public static void Register()
		{
		}
	}
}
