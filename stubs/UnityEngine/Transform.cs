// Stand-in for the Unity engine: Transform (position, rotation and scale relative to the parent; the
// children in order) and RectTransform. World values are computed through the parents, rotations in
// Unity's Euler order (Z, then X, then Y).
using System;
using System.Collections.Generic;
using NQuaternion = System.Numerics.Quaternion;
using NVector3 = System.Numerics.Vector3;

namespace UnityEngine
{
	public class Transform : Component
	{
		private const float DEG2RAD = (float)(Math.PI / 180.0);

		internal Vector3 m_LocalPosition;
		internal NQuaternion m_LocalRotation = NQuaternion.Identity;
		internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return ToEuler(m_LocalRotation); }
			set { m_LocalRotation = NQuaternion.CreateFromYawPitchRoll(value.y * DEG2RAD, value.x * DEG2RAD, value.z * DEG2RAD); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		/// <summary>The world scale, as the product of the local scales.</summary>
		internal Vector3 LossyScale
		{
			// Multiplies the scales axis by axis and ignores the parents' rotations; Unity's
			// lossyScale also accounts for rotation, so under a rotated parent with non-uniform
			// scale the two can differ.
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.LossyScale, m_LocalScale); }
		}

		internal NQuaternion WorldRotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.WorldRotation * m_LocalRotation; }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		/// <summary>Moves this under the new parent, keeping its world place or its local values.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == null)
			{
				parent = null; // a destroyed parent counts as none
			}
			if (parent == m_Parent)
			{
				return;
			}
			for (Transform lAncestor = parent; lAncestor != null; lAncestor = lAncestor.m_Parent)
			{
				if (lAncestor == this)
				{
					Debug.LogError("Can't set " + name + " as a child of itself or of its children.");
					return;
				}
			}
			bool lWasActive = gameObject.activeInHierarchy;
			Vector3 lPosition = position;
			NQuaternion lRotation = WorldRotation;
			Vector3 lScale = LossyScale;
			m_Parent?.m_Children.Remove(this);
			m_Parent = parent;
			parent?.m_Children.Add(this);
			if (worldPositionStays)
			{
				m_LocalRotation = parent == null ? lRotation : NQuaternion.Inverse(parent.WorldRotation) * lRotation;
				m_LocalScale = parent == null ? lScale : Vector3.Scale(lScale, Inverse(parent.LossyScale));
				position = lPosition;
			}
			if (lWasActive != gameObject.activeInHierarchy)
			{
				gameObject.ActivationChanged(!lWasActive);
			}
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws the List's ArgumentOutOfRangeException here; Unity
			// throws a UnityException instead.
			return m_Children[index];
		}

		/// <summary>The child at that path of names ("Audio/MusicSlider"), inactive ones too.</summary>
		public Transform Find(string name)
		{
			Transform lCurrent = this;
			foreach (string lPart in name.Split('/'))
			{
				Transform lNext = null;
				foreach (Transform lChild in lCurrent.m_Children)
				{
					if (lChild.name == lPart)
					{
						lNext = lChild;
						break;
					}
				}
				if (lNext == null)
				{
					return null;
				}
				lCurrent = lNext;
			}
			return lCurrent;
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 lInParent = m_LocalPosition + Rotate(m_LocalRotation, Vector3.Scale(m_LocalScale, position));
			return m_Parent == null ? lInParent : m_Parent.TransformPoint(lInParent);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 lInParent = m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
			return Vector3.Scale(Inverse(m_LocalScale), Rotate(NQuaternion.Inverse(m_LocalRotation), lInParent - m_LocalPosition));
		}

		private static Vector3 Inverse(Vector3 scale)
		{
			return new Vector3(scale.x == 0f ? 0f : 1f / scale.x, scale.y == 0f ? 0f : 1f / scale.y, scale.z == 0f ? 0f : 1f / scale.z);
		}

		private static Vector3 Rotate(NQuaternion rotation, Vector3 v)
		{
			NVector3 lRotated = NVector3.Transform(new NVector3(v.x, v.y, v.z), rotation);
			return new Vector3(lRotated.X, lRotated.Y, lRotated.Z);
		}

		/// <summary>Euler angles in degrees (0..360) for the rotation Y * X * Z.</summary>
		private static Vector3 ToEuler(NQuaternion q)
		{
			double lM12 = 2.0 * (q.Y * q.Z - q.W * q.X);
			double lX, lY, lZ;
			if (Math.Abs(lM12) < 0.99999)
			{
				lX = Math.Asin(-lM12);
				lY = Math.Atan2(2.0 * (q.X * q.Z + q.W * q.Y), 1.0 - 2.0 * (q.X * q.X + q.Y * q.Y));
				lZ = Math.Atan2(2.0 * (q.X * q.Y + q.W * q.Z), 1.0 - 2.0 * (q.X * q.X + q.Z * q.Z));
			}
			else
			{
				lX = lM12 < 0 ? Math.PI / 2 : -Math.PI / 2;
				lY = Math.Atan2(-2.0 * (q.X * q.Z - q.W * q.Y), 1.0 - 2.0 * (q.Y * q.Y + q.Z * q.Z));
				lZ = 0;
			}
			return new Vector3(Degrees(lX), Degrees(lY), Degrees(lZ));
		}

		private static float Degrees(double radians)
		{
			// Rounds to four decimals, so 89.99999 comes back as 90; Unity returns the angles
			// unrounded.
			double lDegrees = Math.Round(radians * 180.0 / Math.PI, 4) % 360.0;
			return (float)(lDegrees < 0 ? lDegrees + 360.0 : lDegrees + 0.0); // + 0.0 turns -0 into 0
		}
	}

	/// <summary>
	/// Adds nothing to Transform in this stub; Unity's RectTransform has anchors, pivot, sizeDelta
	/// and rect.
	/// </summary>
	public class RectTransform : Transform
	{
	}
}
