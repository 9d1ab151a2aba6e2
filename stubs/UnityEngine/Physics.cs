// Stand-in for the Unity engine: colliders, collision records, Rigidbody, layer names and the physics
// queries (RaycastAll, OverlapBox) over the world boxes of the enabled colliders on active objects.
// Nothing is simulated: contact messages (OnCollisionEnter, OnTriggerEnter) are sent by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		private static readonly HashSet<int> sIgnoredLayerPairs = new HashSet<int>();

		public static RaycastHit[] RaycastAll(Ray ray)
		{
			List<RaycastHit> lHits = new List<RaycastHit>();
			foreach (Collider lCollider in ActiveColliders())
			{
				float lDistance;
				if (IntersectRay(lCollider.bounds, ray, out lDistance))
				{
					lHits.Add(new RaycastHit(lCollider, ray.origin + ray.direction * lDistance, lDistance));
				}
			}
			lHits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return lHits.ToArray();
		}

		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
		{
			Bounds lBox = new Bounds(center, halfExtents * 2f);
			List<Collider> lResult = new List<Collider>();
			foreach (Collider lCollider in ActiveColliders())
			{
				if (lCollider.bounds.Intersects(lBox))
				{
					lResult.Add(lCollider);
				}
			}
			return lResult.ToArray();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore)
			{
				sIgnoredLayerPairs.Add(LayerPair(layer1, layer2));
			}
			else
			{
				sIgnoredLayerPairs.Remove(LayerPair(layer1, layer2));
			}
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			return sIgnoredLayerPairs.Contains(LayerPair(layer1, layer2));
		}

		private static int LayerPair(int layer1, int layer2)
		{
			return Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
		}

		private static IEnumerable<Collider> ActiveColliders()
		{
			foreach (Collider lCollider in Object.FindObjectsOfType<Collider>())
			{
				if (lCollider.enabled)
				{
					yield return lCollider;
				}
			}
		}

		// Slab test; a ray that starts inside the box does not hit it (as in Unity).
		private static bool IntersectRay(Bounds box, Ray ray, out float distance)
		{
			float lEnter = float.NegativeInfinity, lExit = float.PositiveInfinity;
			Vector3 lMin = box.min, lMax = box.max, lOrigin = ray.origin, lDirection = ray.direction;
			float[] lOrigins = { lOrigin.x, lOrigin.y, lOrigin.z };
			float[] lDirections = { lDirection.x, lDirection.y, lDirection.z };
			float[] lMins = { lMin.x, lMin.y, lMin.z };
			float[] lMaxs = { lMax.x, lMax.y, lMax.z };
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(lDirections[i]) < 1E-12f)
				{
					if (lOrigins[i] < lMins[i] || lOrigins[i] > lMaxs[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (lMins[i] - lOrigins[i]) / lDirections[i];
				float t2 = (lMaxs[i] - lOrigins[i]) / lDirections[i];
				lEnter = Math.Max(lEnter, Math.Min(t1, t2));
				lExit = Math.Min(lExit, Math.Max(t1, t2));
			}
			if (lEnter > lExit || lEnter < 0f)
			{
				return false;
			}
			distance = lEnter;
			return true;
		}
	}

	public static class LayerMask
	{
		private static readonly Dictionary<int, string> sNames = new Dictionary<int, string>
		{
			{ 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" }
		};

		// Host API: the project's layer names live in Unity's project settings, which are not here.
		public static void SetLayerName(int layer, string name)
		{
			sNames[layer] = name;
		}

		public static string LayerToName(int layer)
		{
			string lName;
			return sNames.TryGetValue(layer, out lName) ? lName : "";
		}
	}

	public abstract class Collider : Component
	{
		private bool mEnabled = true;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }

		// The world axis-aligned box of the shape, through this object's transform.
		public Bounds bounds { get { return Bounds.FromLocalBox(transform, LocalCenter, LocalSize); } }

		internal abstract Vector3 LocalCenter { get; }
		internal abstract Vector3 LocalSize { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;

		internal override Vector3 LocalCenter { get { return Vector3.zero; } }
		internal override Vector3 LocalSize { get { return Vector3.one * (radius * 2f); } }
	}

	// Upright (along Y) capsule.
	public class CapsuleCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;

		internal override Vector3 LocalCenter { get { return Vector3.zero; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f); } }
	}

	public struct ContactPoint
	{
		// Host API: the host builds the contacts it reports in a Collision.
		public ContactPoint(Vector3 point, Vector3 normal)
		{
			this.point = point;
			this.normal = normal;
		}

		public Vector3 point { get; private set; }
		public Vector3 normal { get; private set; }
	}

	public class Collision
	{
		// Host API: the host sends OnCollisionEnter(collision) with the other object's collider.
		public Collision(Collider collider, params ContactPoint[] contacts)
		{
			this.collider = collider;
			this.contacts = contacts ?? new ContactPoint[0];
		}

		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public ContactPoint[] contacts { get; private set; }
	}

	// Keeps the body's state; its position is the transform's. Nothing is integrated: the game moves
	// bodies with MovePosition and zeroes their velocity each FixedUpdate.
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}
	}
}
