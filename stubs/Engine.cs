// Stand-in for the Unity engine's object model and player loop (UnityEngine.Object, GameObject,
// Component, Behaviour, MonoBehaviour, Coroutine, WaitForSeconds): plain, in-memory and
// deterministic, driven by StandIn.Engine.Step on fixed simulated time. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Play")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	/// <summary>
	/// An in-memory object model and frame loop. Objects live in one shared list, and a component's
	/// Awake is held back while a scene builder runs, then released together. Each Step runs Start,
	/// FixedUpdate, physics, Update, invokes and coroutines over the live behaviours. After that,
	/// queued destroys fall due and any requested scene opens. Messages are found and called by
	/// name through reflection, and their exceptions are logged rather than thrown.
	/// </summary>
	public class Object
	{
		[NonSerialized] string objectName = "";
		[NonSerialized] internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : objectName; }
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			return Engine.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj) { Engine.ScheduleDestroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelf = true;
		[NonSerialized] internal bool isAsset;
		[NonSerialized] internal readonly Transform transformComponent;

		internal GameObject(string name)
		{
			this.name = name;
			transformComponent = new Transform();
			transformComponent.owner = this;
			components.Add(transformComponent);
		}

		public int layer { get; set; }

		public string tag { get; set; } = "Untagged";

		public Transform transform { get { return transformComponent; } }

		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformComponent; t != null; t = t.parentTransform)
					if (!t.owner.activeSelf) return false;
				return true;
			}
		}

		internal bool live { get { return !destroyed && !isAsset && activeInHierarchy; } }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return default(T);
		}

		public void SendMessage(string methodName) { Engine.Deliver(this, methodName, null, false); }

		public void SendMessage(string methodName, object value) { Engine.Deliver(this, methodName, value, true); }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = live;
			activeSelf = value;
			if (was && !live) Engine.Deactivated(this);
			else if (!was && live) Engine.Activated(this);
		}

		public static GameObject Find(string name)
		{
			// Matches the name alone. A path such as "Parent/Child", which Unity's Find follows
			// down the hierarchy, finds an object here only if one carries that exact name.
			return Engine.SceneObjects().FirstOrDefault(g => g.live && g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// Any tag string is accepted, and an unmatched one gives null. Unity throws for a tag
			// not defined in the project.
			return Engine.SceneObjects().FirstOrDefault(g => g.live && g.tag == tag);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transformComponent; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found)
		{
			if (!t.owner.activeSelf) return;
			foreach (Component c in t.owner.components)
				if (c is T item && !c.destroyed) found.Add(item);
			foreach (Transform child in t.children) Collect(child, found);
		}

		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		[NonSerialized] bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				// Disabling sends no message, and neither does SetActive(false). Unity sends
				// OnDisable in both cases.
				if (value && this is MonoBehaviour m && owner != null && owner.live) Engine.Enabled(m);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		[NonSerialized] internal readonly IEnumerator routine;
		[NonSerialized] internal readonly string methodName;
		[NonSerialized] internal float resumeAt;
		[NonSerialized] internal bool stopped;

		internal Coroutine(IEnumerator routine, string methodName)
		{
			this.routine = routine;
			this.methodName = methodName;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal sealed class Scheduled
		{
			internal string methodName;
			internal float dueAt;
			internal float repeatRate;
		}

		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal readonly List<Scheduled> invokes = new List<Scheduled>();
		[NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Scheduled { methodName = methodName, dueAt = Engine.Now + time, repeatRate = repeatRate });
		}

		public void CancelInvoke() { invokes.Clear(); }

		public void CancelInvoke(string methodName) { invokes.RemoveAll(s => s.methodName == methodName); }

		public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName, null, false); }

		public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartCoroutine(this, methodName, value, true); }
	}
}

namespace StandIn
{
	using UnityEngine;
	using Object = UnityEngine.Object;

	public static partial class Engine
	{
		/// <summary>Simulated seconds per frame; one Update and one FixedUpdate each.</summary>
		public const float FrameTime = 0.02f;

		/// <summary>Simulated time since the last Reset.</summary>
		public static float Now { get; private set; }

		/// <summary>Each scene name the start can open, with the builder that lays out its objects.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		/// <summary>What Resources.Load finds, by path.</summary>
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

		/// <summary>The project's layer names and numbers, for LayerMask.NameToLayer.</summary>
		public static readonly Dictionary<string, int> Layers = new Dictionary<string, int>();

		/// <summary>The scene open now.</summary>
		public static string CurrentScene { get; private set; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object target, float dueAt)> doomed = new List<(Object, float)>();
		static string pendingScene;
		static List<MonoBehaviour> deferredAwake;
		static float deltaTime = FrameTime;

		internal static float DeltaTime { get { return deltaTime; } }

		internal static IEnumerable<GameObject> SceneObjects() { return objects.ToArray(); }

		/// <summary>Empties the world: no objects, assets, scenes or preferences; time back to 0.</summary>
		public static void Reset()
		{
			objects.Clear();
			doomed.Clear();
			Scenes.Clear();
			Assets.Clear();
			Layers.Clear();
			pendingScene = null;
			CurrentScene = null;
			deferredAwake = null;
			Now = 0f;
			ResetPhysics();
			ClearPrefs();
			SeedRandom(1);
		}

		/// <summary>A new active object in the open scene (or under the given parent).</summary>
		public static GameObject Create(string name, Transform parent = null)
		{
			var go = new GameObject(name);
			if (parent != null)
			{
				go.isAsset = parent.owner.isAsset;
				go.transform.SetParent(parent, false);
			}
			objects.Add(go);
			return go;
		}

		/// <summary>A prefab: an object outside every scene, for Resources and for Instantiate.</summary>
		public static GameObject CreateAsset(string name)
		{
			GameObject go = Create(name);
			go.isAsset = true;
			return go;
		}

		/// <summary>Adds a component as the editor would; its Awake waits for the scene to finish.</summary>
		public static T Add<T>(GameObject go) where T : Component { return (T)Add(go, typeof(T)); }

		public static Component Add(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if (c is MonoBehaviour m && go.live)
			{
				if (deferredAwake != null) deferredAwake.Add(m);
				else Awaken(m);
			}
			return c;
		}

		/// <summary>Opens a scene now: the old scene's objects go and the scene's builder runs.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.Where(g => !g.isAsset).ToList()) Kill(go);
			objects.RemoveAll(g => g.destroyed);
			doomed.Clear();
			pendingScene = null;
			if (!Scenes.TryGetValue(name, out Action build))
			{
				Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			CurrentScene = name;
			OnSceneLoaded?.Invoke(name);
			deferredAwake = new List<MonoBehaviour>();
			try { build(); }
			finally
			{
				List<MonoBehaviour> waiting = deferredAwake;
				deferredAwake = null;
				foreach (MonoBehaviour m in waiting) if (m.owner.live) Awaken(m);
			}
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		/// <summary>Runs the player loop for the given simulated seconds.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>One frame: Start for new behaviours, FixedUpdate, physics, Update, invokes,
		/// coroutines, then the frame's destroys and scene switch.</summary>
		public static void Step()
		{
			Now += FrameTime;
			deltaTime = FrameTime;
			foreach (MonoBehaviour m in Behaviours()) if (!m.started && m.enabled) { m.started = true; Call(m, "Start"); }
			foreach (MonoBehaviour m in Behaviours()) if (m.started && m.enabled) Call(m, "FixedUpdate");
			StepPhysics();
			foreach (MonoBehaviour m in Behaviours()) if (m.started && m.enabled) Call(m, "Update");
			foreach (MonoBehaviour m in Behaviours(true)) RunInvokes(m);
			foreach (MonoBehaviour m in Behaviours()) RunCoroutines(m);
			EndOfFrame();
		}

		static IEnumerable<MonoBehaviour> Behaviours(bool evenInactive = false)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.isAsset || !(evenInactive || go.activeInHierarchy)) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour m && !m.destroyed && !go.destroyed) yield return m;
			}
		}

		static void EndOfFrame()
		{
			foreach (var d in doomed.ToArray())
				if (d.dueAt <= Now + 1e-4f) { doomed.Remove(d); Kill(d.target); }
			objects.RemoveAll(g => g.destroyed);
			if (pendingScene != null) LoadScene(pendingScene);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj == null) return;
			doomed.Add((obj, Now + Math.Max(0f, t)));
		}

		/// <summary>
		/// No OnDestroy message is sent to anything killed here, including the old scene's objects
		/// when a new scene loads. Unity sends OnDestroy to each awoken behaviour it destroys.
		/// </summary>
		static void Kill(Object obj)
		{
			if (obj == null) return;
			// A Transform given to Destroy reaches the last branch and is only marked destroyed,
			// so it then compares equal to null. Unity refuses to destroy a Transform and logs an
			// error instead.
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) Kill(child.owner);
				go.transform.SetParent(null, false);
				foreach (Component c in go.components) Stop(c);
				go.destroyed = true;
			}
			else if (obj is Component c && !(c is Transform))
			{
				Stop(c);
				c.owner.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Stop(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour m)
			{
				m.invokes.Clear();
				foreach (Coroutine r in m.coroutines) r.stopped = true;
			}
			ForgetContacts(c);
		}

		internal static void Activated(GameObject go)
		{
			foreach (GameObject g in Tree(go))
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour m && g.live)
					{
						if (!m.awoken) Awaken(m);
						else if (m.enabled) Call(m, "OnEnable");
					}
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (GameObject g in Tree(go))
				foreach (Component c in g.components)
					if (c is MonoBehaviour m)
					{
						foreach (Coroutine r in m.coroutines) r.stopped = true;
						m.coroutines.Clear();
					}
		}

		internal static void Enabled(MonoBehaviour m)
		{
			if (!m.awoken) Awaken(m);
			else Call(m, "OnEnable");
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (GameObject g in Tree(child.owner)) yield return g;
		}

		static void Awaken(MonoBehaviour m)
		{
			m.awoken = true;
			Call(m, "Awake");
			if (m.enabled) Call(m, "OnEnable");
		}

		// ---- calls by name ----

		static MethodInfo FindMethod(Type type, string name, Func<MethodInfo, bool> fits)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && fits(mi)) return mi;
			return null;
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Calls an engine message (Start, Update, OnTriggerEnter2D...) when the class has it.</summary>
		internal static void Call(MonoBehaviour m, string name, params object[] args)
		{
			var key = (m.GetType(), name, args.Length);
			if (!messages.TryGetValue(key, out MethodInfo mi))
				messages[key] = mi = FindMethod(m.GetType(), name, x => x.GetParameters().Length == args.Length);
			if (mi != null) Invoke(m, mi, args);
		}

		static object Invoke(MonoBehaviour m, MethodInfo mi, object[] args)
		{
			try { return mi.Invoke(m, args); }
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				Log(inner.GetType().FullName + ": " + inner.Message + " (in " + m.GetType().Name + "." + mi.Name + ")");
				return null;
			}
		}

		internal static void Deliver(GameObject go, string name, object value, bool hasValue)
		{
			bool found = false;
			bool named = false;
			if (!go.destroyed && go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour m) || c.destroyed) continue;
					MethodInfo withValue = FindMethod(m.GetType(), name, mi => mi.GetParameters().Length == 1);
					MethodInfo bare = FindMethod(m.GetType(), name, mi => mi.GetParameters().Length == 0);
					named |= withValue != null || bare != null;
					if (withValue != null && hasValue && Fits(withValue.GetParameters()[0].ParameterType, value))
						Invoke(m, withValue, new[] { value });
					else if (bare != null)
						Invoke(m, bare, new object[0]);
					else continue;
					found = true;
				}
			if (found) return;
			if (named)
				Log("Failed to call function " + name + " of class " + go.name + ": calling " + name + " with a " +
					(value == null ? "null" : value.GetType().Name) + " parameter, which it does not take");
			else
				Log("SendMessage " + name + " has no receiver!");
		}

		static bool Fits(Type parameter, object value)
		{
			return value == null ? !parameter.IsValueType : parameter.IsInstanceOfType(value);
		}

		static void RunInvokes(MonoBehaviour m)
		{
			foreach (MonoBehaviour.Scheduled s in m.invokes.ToArray())
			{
				if (s.dueAt > Now + 1e-4f || !m.invokes.Contains(s)) continue;
				if (s.repeatRate > 0f) s.dueAt += s.repeatRate;
				else m.invokes.Remove(s);
				MethodInfo mi = FindMethod(m.GetType(), s.methodName, x => x.GetParameters().Length == 0);
				if (mi == null) Log("Trying to Invoke method: " + m.GetType().Name + "." + s.methodName + " couldn't be called.");
				else Invoke(m, mi, new object[0]);
				if (m.destroyed) return;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour m, string name, object value, bool hasValue)
		{
			if (!m.owner.live)
			{
				Log("Coroutine '" + name + "' couldn't be started because the the game object '" + m.name + "' is inactive!");
				return null;
			}
			MethodInfo mi = FindMethod(m.GetType(), name, x => typeof(IEnumerator).IsAssignableFrom(x.ReturnType) &&
				x.GetParameters().Length == (hasValue ? 1 : 0) && (!hasValue || Fits(x.GetParameters()[0].ParameterType, value)));
			if (mi == null)
			{
				Log("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)Invoke(m, mi, hasValue ? new[] { value } : new object[0]);
			if (routine == null) return null;
			var co = new Coroutine(routine, name);
			m.coroutines.Add(co);
			Advance(m, co);
			return co;
		}

		static void RunCoroutines(MonoBehaviour m)
		{
			foreach (Coroutine co in m.coroutines.ToArray())
				if (!co.stopped && co.resumeAt <= Now + 1e-4f) Advance(m, co);
			m.coroutines.RemoveAll(c => c.stopped);
		}

		static void Advance(MonoBehaviour m, Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e)
			{
				Log(e.GetType().FullName + ": " + e.Message + " (in " + m.GetType().Name + "." + co.methodName + ")");
				more = false;
			}
			if (!more) { co.stopped = true; return; }
			var wait = co.routine.Current as WaitForSeconds;
			co.resumeAt = wait != null ? Now + wait.seconds : Now + FrameTime / 2;
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component oc ? oc.owner : original as GameObject;
			// An original that is neither a GameObject nor a Component comes back as itself, not
			// copied. Unity clones such an object, for example a ScriptableObject.
			if (source == null) return original;
			var map = new Dictionary<Object, Object>();
			var built = new List<(Component from, Component to)>();
			GameObject copy = CopyTree(source, null, map, built);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in built) CopyFields(pair.from, pair.to, map);
			foreach (var pair in built)
				if (pair.to is MonoBehaviour m && m.owner.live) Awaken(m);
			return map[original];
		}

		static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> built)
		{
			var go = new GameObject(from.name) { layer = from.layer, tag = from.tag };
			go.activeSelf = from.activeSelf;
			map[from] = go;
			objects.Add(go);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = from.transform.localPosition;
			go.transform.localRotationValue = from.transform.localRotationValue;
			go.transform.localScaleValue = from.transform.localScaleValue;
			map[from.transform] = go.transform;
			foreach (Component c in from.components)
			{
				if (c is Transform || c.destroyed) continue;
				var clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.owner = go;
				go.components.Add(clone);
				map[c] = clone;
				built.Add((c, clone));
			}
			foreach (Transform child in from.transform.children) CopyTree(child.owner, go.transform, map, built);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
					// For classes outside the engine's assembly only public fields are copied. A
					// private field marked SerializeField keeps its constructed value in the copy,
					// while Unity copies it. A public field of a type Unity does not serialize,
					// such as a Dictionary, is copied here but not by Unity.
					if (t.Assembly != engine && !f.IsPublic) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a && !a.GetType().GetElementType().IsValueType && a.GetType().GetElementType() != typeof(string))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is Array v) return v.Clone();
			// Other reference values, such as a List or an instance of a serializable class, go to
			// the copy as the same object. Unity gives the copy its own instance of each
			// serialized list or class field.
			return value;
		}
	}
}
