// Stand-in for the Unity engine's 2D physics (Collider2D, BoxCollider2D, Rigidbody2D, Collision2D,
// Physics2D, RaycastHit2D) and the 3D BoxCollider that the shop's scroll areas switch. Boxes are
// axis-aligned; bodies move by velocity, forces and gravity; overlaps raise the trigger and
// collision messages. The only contact solving: a falling body's solid box that meets a solid box
// with no body (the ground) comes to rest on its top. Bodies slow by the linear drag their prefab
// holds.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class Collider2D : Behaviour
	{
		internal Vector2 size = new Vector2(1f, 1f);
		internal Vector2 offset;
		internal bool isTrigger;

		internal void Bounds(out float minX, out float minY, out float maxX, out float maxY)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0f);
			float hw = Math.Abs(size.x * s.x) / 2f, hh = Math.Abs(size.y * s.y) / 2f;
			minX = c.x - hw; maxX = c.x + hw; minY = c.y - hh; maxY = c.y + hh;
		}
	}

	public class BoxCollider2D : Collider2D { }

	public class Collision2D
	{
		readonly GameObject other;

		internal Collision2D(GameObject other) { this.other = other; }

		public GameObject gameObject { get { return other; } }
	}

	public sealed class Rigidbody2D : Component
	{
		[NonSerialized] internal Vector2 velocity;

		public float gravityScale { get; set; } = 1f;

		// Linear drag: a setting of the body that the prefab holds; the scripts never set it.
		internal float drag;

		public bool isKinematic { get; set; }

		public void AddForce(Vector2 force)
		{
			if (isKinematic) return;
			velocity = new Vector2(velocity.x + force.x * Engine.FrameTime, velocity.y + force.y * Engine.FrameTime);
		}
	}

	public struct RaycastHit2D
	{
		internal Collider2D collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }

		public static implicit operator bool(RaycastHit2D hit) { return !ReferenceEquals(hit.collider, null); }
	}

	public static class Physics2D
	{
		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31)
				throw new ArgumentException("layer numbers must be between 0 and 31");
			Engine.IgnoreLayers(layer1, layer2, ignore);
		}

		/// <summary>The first active, enabled collider on a layer of the mask along the segment.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			var hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (Collider2D c in Engine.Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = Entry(c, start, end);
				if (t < best) { best = t; hit.collider = c; }
			}
			return hit;
		}

		// Where the segment enters the box, as a share of its length; MaxValue when it misses.
		static float Entry(Collider2D c, Vector2 a, Vector2 b)
		{
			c.Bounds(out float minX, out float minY, out float maxX, out float maxY);
			float t0 = 0f, t1 = 1f;
			if (!Slab(a.x, b.x - a.x, minX, maxX, ref t0, ref t1) || !Slab(a.y, b.y - a.y, minY, maxY, ref t0, ref t1))
				return float.MaxValue;
			return t0;
		}

		static bool Slab(float from, float d, float min, float max, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-9f) return from >= min && from <= max;
			float ta = (min - from) / d, tb = (max - from) / d;
			if (ta > tb) { float x = ta; ta = tb; tb = x; }
			t0 = Math.Max(t0, ta);
			t1 = Math.Min(t1, tb);
			return t0 <= t1;
		}
	}
}

namespace StandIn
{
	using UnityEngine;

	public static partial class Engine
	{
		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

		/// <summary>Gives an object a box collider of that size, as a scene or prefab would.</summary>
		public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger, float offsetX = 0f, float offsetY = 0f)
		{
			var box = Add<BoxCollider2D>(go);
			box.size = new Vector2(width, height);
			box.offset = new Vector2(offsetX, offsetY);
			box.isTrigger = trigger;
			return box;
		}

		/// <summary>Gives an object a rigid body with that gravity scale.</summary>
		public static Rigidbody2D Body(GameObject go, float gravityScale, bool kinematic = false)
		{
			var body = Add<Rigidbody2D>(go);
			body.gravityScale = gravityScale;
			body.isKinematic = kinematic;
			return body;
		}

		internal static void IgnoreLayers(int a, int b, bool ignore)
		{
			var key = a < b ? (a, b) : (b, a);
			if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
		}

		internal static bool LayersIgnored(int a, int b) { return ignoredLayers.Contains(a < b ? (a, b) : (b, a)); }

		static void ResetPhysics()
		{
			ignoredLayers.Clear();
			contacts.Clear();
		}

		internal static IEnumerable<Collider2D> Colliders()
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.live) continue;
				foreach (Component c in go.components)
					if (c is Collider2D col && col.enabled && !col.destroyed) yield return col;
			}
		}

		static void ForgetContacts(Component c)
		{
			if (!(c is Collider2D)) return;
			foreach (var key in contacts.Keys.Where(k => ReferenceEquals(k.Item1, c) || ReferenceEquals(k.Item2, c)).ToList()) contacts.Remove(key);
		}

		static void StepPhysics()
		{
			const float gravity = -9.81f;
			foreach (GameObject go in SceneObjects())
			{
				if (!go.live) continue;
				var body = go.GetComponent<Rigidbody2D>();
				if (body == null) continue;
				if (!body.isKinematic)
					body.velocity = new Vector2(body.velocity.x, body.velocity.y + gravity * body.gravityScale * FrameTime) * (1f / (1f + body.drag * FrameTime));
				go.transform.position = go.transform.position + new Vector3(body.velocity.x * FrameTime, body.velocity.y * FrameTime, 0f);
				if (!body.isKinematic && body.velocity.y < 0f) Land(go, body);
			}

			List<Collider2D> all = Colliders().ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || LayersIgnored(a.gameObject.layer, b.gameObject.layer)) continue;
					Rigidbody2D body = BodyOf(a);
					if (body != null && body == BodyOf(b)) continue;
					a.Bounds(out float ax0, out float ay0, out float ax1, out float ay1);
					b.Bounds(out float bx0, out float by0, out float bx1, out float by1);
					if (ax0 > bx1 || bx0 > ax1 || ay0 > by1 || by0 > ay1) continue;
					now.Add((a, b));
				}

			var events = new List<(Collider2D, Collider2D, string)>();
			foreach (var pair in now)
				events.Add((pair.Item1, pair.Item2, contacts.ContainsKey(pair) ? "Stay" : "Enter"));
			foreach (var pair in contacts.Keys.Where(k => !now.Contains(k)).ToList())
			{
				contacts.Remove(pair);
				events.Add((pair.Item1, pair.Item2, "Exit"));
			}
			foreach (var pair in now) contacts[pair] = true;

			foreach (var (a, b, phase) in events)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				if (!trigger && phase != "Enter") continue;
				Touch(a, b, trigger, phase);
				Touch(b, a, trigger, phase);
			}
		}

		// A falling body's solid box that has met, from above, a solid box with no body on a layer it
		// collides with comes to rest on that box's top (it stands still there, as friction would
		// soon have it).
		static void Land(GameObject go, Rigidbody2D body)
		{
			foreach (Collider2D a in go.components.OfType<Collider2D>().Where(c => c.enabled && !c.destroyed && !c.isTrigger).ToList())
			{
				a.Bounds(out float ax0, out float ay0, out float ax1, out float ay1);
				foreach (Collider2D b in Colliders())
				{
					if (b.isTrigger || BodyOf(b) != null || LayersIgnored(go.layer, b.gameObject.layer)) continue;
					b.Bounds(out float bx0, out float by0, out float bx1, out float by1);
					if (ax0 > bx1 || bx0 > ax1 || ay0 > by1 || by0 > ay1 || ay0 - body.velocity.y * FrameTime < by1 - 1e-4f) continue;
					go.transform.position = go.transform.position + new Vector3(0f, by1 - ay0, 0f);
					body.velocity = new Vector2(0f, 0f);
					return;
				}
			}
		}

		// Colliders on one rigid body are parts of one thing and do not touch each other.
		static Rigidbody2D BodyOf(Collider2D c)
		{
			for (Transform t = c.transform; t != null; t = t.parentTransform)
			{
				var body = t.owner.GetComponent<Rigidbody2D>();
				if (body != null) return body;
			}
			return null;
		}

		static void Touch(Collider2D self, Collider2D other, bool trigger, string phase)
		{
			if (self.destroyed || self.gameObject.destroyed || other.gameObject.destroyed) return;
			foreach (Component c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed && m.enabled)
				{
					if (trigger) Call(m, "OnTrigger" + phase + "2D", other);
					else Call(m, "OnCollision" + phase + "2D", new Collision2D(other.gameObject));
				}
		}
	}
}
