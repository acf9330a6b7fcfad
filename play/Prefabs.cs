// The prefabs that cs_GameManager loads from Resources ("Prefab/..."): each an object outside the
// scenes carrying the class that its name names, with the components, layer and tag it uses.
// The team units are in TeamPrefabs.cs, the enemies in EnemyPrefabs.cs, the heroes and pickups
// in BattleScenes.cs.
namespace Play
{
	public static class Prefabs
	{
		public static void Register()
		{
			TeamPrefabs.Register();
			EnemyPrefabs.Register();
		}
	}
}
