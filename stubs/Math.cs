// Stand-in for the Unity engine's math types: Vector2, Vector3, Quaternion, Color, Mathf and
// UnityEngine.Random. Real arithmetic; Random is one seeded generator so runs repeat exactly.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			float dx = a.x - b.x;
			float dy = a.y - b.y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		public static Vector2 operator *(Vector2 v, float d)
		{
			return new Vector2(v.x * d, v.y * d);
		}

		// Both conversions live here, once.
		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		public override string ToString()
		{
			return "(" + Vector3.Format(x) + ", " + Vector3.Format(y) + ")";
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 normalized
		{
			get
			{
				float m = Magnitude(this);
				if (m > 1e-5f)
					return new Vector3(x / m, y / m, z / m);
				return new Vector3(0f, 0f, 0f);
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 v, float d)
		{
			return new Vector3(v.x * d, v.y * d, v.z * d);
		}

		public override string ToString()
		{
			return "(" + Format(x) + ", " + Format(y) + ", " + Format(z) + ")";
		}

		// Helpers for the engine stand-in (not part of the scripts' view).
		internal static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
		internal static readonly Vector3 one = new Vector3(1f, 1f, 1f);

		internal static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		internal static float Magnitude(Vector3 v)
		{
			return (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
		}

		// Component-wise product (for scales).
		internal static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		internal static string Format(float f)
		{
			return f.ToString("F1", CultureInfo.InvariantCulture);
		}
	}

	public struct Quaternion
	{
		internal float x;
		internal float y;
		internal float z;
		internal float w;

		internal Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		// Angles in degrees. Applied about Z first, then X, then Y (fixed axes).
		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion qx = AxisAngle(new Vector3(1f, 0f, 0f), x);
			Quaternion qy = AxisAngle(new Vector3(0f, 1f, 0f), y);
			Quaternion qz = AxisAngle(new Vector3(0f, 0f, 1f), z);
			return Mul(qy, Mul(qx, qz));
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		// Helpers for the engine stand-in.

		internal static Quaternion AxisAngle(Vector3 axis, float degrees)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			Vector3 n = axis.normalized;
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		// a * b: rotate by b, then by a.
		internal static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			// v' = v + w*t + u x t, where u = (x, y, z) and t = 2 (u x v)
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n < 1e-12f)
				return identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		// The shortest rotation that turns direction 'from' into direction 'to'.
		internal static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 f = from.normalized;
			Vector3 t = to.normalized;
			if (Vector3.Magnitude(f) < 0.5f || Vector3.Magnitude(t) < 0.5f)
				return identity;
			float d = Vector3.Dot(f, t);
			if (d >= 1f - 1e-6f)
				return identity;
			if (d <= -1f + 1e-6f)
			{
				// Opposite directions: half a turn about any axis at right angles to 'from'.
				Vector3 axis = Vector3.Cross(new Vector3(1f, 0f, 0f), f);
				if (Vector3.Magnitude(axis) < 1e-6f)
					axis = Vector3.Cross(new Vector3(0f, 1f, 0f), f);
				return AxisAngle(axis, 180f);
			}
			Vector3 c = Vector3.Cross(f, t);
			Quaternion q = new Quaternion(c.x, c.y, c.z, 1f + d);
			return Normalize(q);
		}

		internal static Quaternion Normalize(Quaternion q)
		{
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (n < 1e-12f)
				return identity;
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = 1f;
		}

		public static Color green
		{
			get { return new Color(0f, 1f, 0f); }
		}

		public static Color red
		{
			get { return new Color(1f, 0f, 0f); }
		}

		internal static Color white
		{
			get { return new Color(1f, 1f, 1f); }
		}
	}

	public struct Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
				return min;
			if (value > max)
				return max;
			return value;
		}

		// t is clamped to [0, 1].
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0f, 1f);
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random(1);

		// Upper bound excluded; if min >= max, min.
		public static int Range(int min, int max)
		{
			if (min >= max)
				return min;
			return generator.Next(min, max);
		}

		// Both bounds included.
		public static float Range(float min, float max)
		{
			double t = generator.Next() / (double)(int.MaxValue - 1);
			return (float)(min + (max - min) * t);
		}
	}
}

namespace StandIn
{
	public static partial class Engine
	{
		/// <summary>Restarts UnityEngine.Random from the given seed (the default seed is 1).</summary>
		internal static void SeedRandom(int seed)
		{
			UnityEngine.Random.generator = new System.Random(seed);
		}
	}
}
