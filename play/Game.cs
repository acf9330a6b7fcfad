// The start's part of the engine: the project's layer table, and the helpers with which the scene
// builders (FrontScenes.cs, BattleScenes.cs, TutorialScenes.cs) and the prefabs (Prefabs.cs with
// TeamPrefabs.cs and EnemyPrefabs.cs) lay out objects as the editor would.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Play
{
	public static class Game
	{
		/// <summary>The object that a `click` goes to in the open scene.</summary>
		public static string Manager;

		/// <summary>A fresh world with every scene, prefab and layer registered, and the scene open.</summary>
		public static void Start(string scene = "Title")
		{
			Engine.Reset();
			Register();
			Engine.LoadScene(scene);
		}

		public static void Register()
		{
			// Layer numbers the scripts compare by value (GameObject.layer == N) and the names they
			// look up must agree:
			// - Team 15: team units are what enemy shells test with layer == 15, and the names that
			//   enemies cast for are "Team" and "TeamShield".
			// - TeamShield 21: enemy shells and ranges hit layer 21 beside 15 (cs_EnemyBullet1,
			//   cs_EnemyBoomRange, cs_EnemyTanker2_nor sends backForce to 15, 21 and the player).
			// - Enemy 20: every team shell and range hits layer == 20, and team units cast for "Enemy".
			// - EnemyBullet 16: the tractor's hit box destroys layer-16 objects (enemy bullets), and
			//   cs_EnemyBullet1_ground turns off Enemy against "EnemyBullet".
			// - Canon 11, Station 13: enemy shells hit 11 and 13 beside 15 and 21, the home cannon
			//   and the home station, the only other things they can strike.
			// - Resource 30: the gold box is picked up by layers 15, 21 and 30; the station ignores
			//   "Resource", the falling pickups.
			// Layer 10 is the ground (shells test layer == 10 on landing) and 14 what the tractor's
			// hit box strikes beside enemies (enemy structures); neither is named in the code.
			Engine.Layers["Canon"] = 11;
			Engine.Layers["Station"] = 13;
			Engine.Layers["Team"] = 15;
			Engine.Layers["EnemyBullet"] = 16;
			Engine.Layers["Enemy"] = 20;
			Engine.Layers["TeamShield"] = 21;
			Engine.Layers["Resource"] = 30;
			Prefabs.RegisterEffects();
			FrontScenes.Register();
			BattleScenes.Register();
			Prefabs.Register();
		}

		/// <summary>A new object in the scene (or in the prefab, when the parent is one).</summary>
		public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, int layer = 0, string tag = null)
		{
			GameObject go = Engine.Create(name, parent);
			go.transform.position = new Vector3(x, y, 0f);
			go.layer = layer;
			if (tag != null) go.tag = tag;
			return go;
		}

		/// <summary>Adds a script with the fields the scene sets, and blank placeholders for the rest,
		/// as a scene with no art would hold it.</summary>
		public static T Script<T>(GameObject go, Action<T> set = null) where T : MonoBehaviour
		{
			if (go.GetComponent<AudioSource>() == null) Engine.Add<AudioSource>(go);
			if (go.GetComponent<Animator>() == null) Engine.Add<Animator>(go);
			T script = Engine.Add<T>(go);
			set?.Invoke(script);
			Fill(script);
			return script;
		}

		/// <summary>
		/// The missing art: each public field of an engine type that the scene leaves unassigned gets
		/// the effect prefab of its name (Prefabs.Effects), else a blank placeholder, a child object
		/// named after the field (carrying the field's component type), or an empty clip or sprite;
		/// arrays are filled the same way. An unassigned public string is loaded empty, as the engine
		/// loads it.
		/// </summary>
		public static void Fill(Component script)
		{
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.FieldType.IsArray)
				{
					var arr = f.GetValue(script) as Array;
					Type element = f.FieldType.GetElementType();
					if (arr == null || !IsArt(element)) continue;
					for (int i = 0; i < arr.Length; i++)
						if (arr.GetValue(i) as Object == null) arr.SetValue(Blank(element, f.Name + i, script.transform), i);
				}
				else if (IsArt(f.FieldType) && f.GetValue(script) as Object == null)
					f.SetValue(script, Effect(f) ?? Blank(f.FieldType, f.Name, script.transform));
				else if (f.FieldType == typeof(string) && f.GetValue(script) == null) f.SetValue(script, "");
			}
		}

		static bool IsArt(Type t)
		{
			return typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly && t != typeof(Object);
		}

		static Object Effect(FieldInfo f)
		{
			if (!Prefabs.Effects.TryGetValue(f.Name, out GameObject go)) return null;
			return f.FieldType == typeof(GameObject) ? go : go.components.FirstOrDefault(f.FieldType.IsInstanceOfType);
		}

		static Object Blank(Type type, string name, Transform owner)
		{
			if (type == typeof(AudioClip) || type == typeof(Sprite))
			{
				var art = (Object)Activator.CreateInstance(type, true);
				art.name = name;
				return art;
			}
			GameObject go = Obj(name, owner);
			go.transform.position = owner.position;
			if (type == typeof(GameObject)) return go;
			if (type == typeof(Transform)) return go.transform;
			return Engine.Add(go, type);
		}

		/// <summary>Turns a typed word into the value a button or message carries.</summary>
		public static object Value(string word)
		{
			if (word == null) return null;
			if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
			if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
			return word;
		}
	}
}
