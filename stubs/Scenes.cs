// Stand-in for the Unity engine's scene, asset, layer and time services (SceneManager,
// Application, Resources, LayerMask, Time): scenes come from the builders that the start
// registers in StandIn.Engine.Scenes, assets from StandIn.Engine.Assets, layers from
// StandIn.Engine.Layers.
using StandIn;

namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
		/// <summary>The switch happens at the end of the frame, as in the engine.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}

namespace UnityEngine
{
	public class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(string name) { Engine.RequestScene(name); }
	}

	public sealed class Resources
	{
		public static Object Load(string path)
		{
			return Engine.Assets.TryGetValue(path, out Object found) ? found : null;
		}
	}

	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			return Engine.Layers.TryGetValue(layerName, out int layer) ? layer : -1;
		}
	}

	public class Time
	{
		public static float deltaTime { get { return Engine.DeltaTime; } }
	}
}
