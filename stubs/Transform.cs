// Stand-in for the Unity engine's Transform: position, rotation and scale, local to a parent,
// with children that move with it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] internal Vector3 localPosition;
		[NonSerialized] internal Quaternion localRotationValue = Quaternion.identity;
		[NonSerialized] internal Vector3 localScaleValue = new Vector3(1f, 1f, 1f);

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// Unlike Unity's Transform, parent here can only be set, not read; code that needs the
		/// parent reads parentTransform inside the assembly.
		/// </summary>
		public Transform parent
		{
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform value, bool worldPositionStays)
		{
			Vector3 world = position;
			Quaternion worldRotation = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
				rotation = worldRotation;
			}
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScaleValue;
				for (Transform p = parentTransform; p != null; p = p.parentTransform)
					s = Vector3.Scale(s, p.localScaleValue);
				return s;
			}
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null) return localPosition;
				Vector3 scaled = Vector3.Scale(localPosition, parentTransform.lossyScale);
				return parentTransform.position + Quaternion.Rotate(parentTransform.rotation, scaled);
			}
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 s = parentTransform.lossyScale;
				Vector3 d = Quaternion.Rotate(Quaternion.Inverse(parentTransform.rotation), value - parentTransform.position);
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotationValue : Quaternion.Mul(parentTransform.rotation, localRotationValue); }
			set
			{
				localRotationValue = parentTransform == null ? value : Quaternion.Mul(Quaternion.Inverse(parentTransform.rotation), value);
			}
		}

		/// <summary>
		/// Unlike Unity, localRotation here has a setter only; reading it needs localRotationValue.
		/// </summary>
		public Quaternion localRotation
		{
			set { localRotationValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		/// <summary>Turns the object so that its local y axis points along the value.</summary>
		public Vector3 up
		{
			// Unity's up can also be read; this stub offers only the setter.
			set { rotation = Quaternion.FromToRotation(new Vector3(0f, 1f, 0f), value); }
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(eulers);
			rotation = relativeTo == Space.Self ? Quaternion.Mul(rotation, turn) : Quaternion.Mul(turn, rotation);
		}

		/// <summary>Moves along the object's own axes, as Unity's default Space.Self does.</summary>
		public void Translate(Vector3 translation)
		{
			position = position + Quaternion.Rotate(rotation, translation);
		}
	}
}
