// Stand-in for the Unity engine: Bounds (axis-aligned box), Rect, Ray and RaycastHit.
namespace UnityEngine
{
	public struct Bounds
	{
		private Vector3 mCenter;
		private Vector3 mExtents;

		public Bounds(Vector3 center, Vector3 size)
		{
			mCenter = center;
			mExtents = size * 0.5f;
		}

		public Vector3 center { get { return mCenter; } set { mCenter = value; } }
		public Vector3 size { get { return mExtents * 2f; } set { mExtents = value * 0.5f; } }
		public Vector3 extents { get { return mExtents; } set { mExtents = value; } }
		public Vector3 min { get { return mCenter - mExtents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return mCenter + mExtents; } set { SetMinMax(min, value); } }

		public void Encapsulate(Bounds bounds)
		{
			Encapsulate(bounds.min);
			Encapsulate(bounds.max);
		}

		/// <summary>
		/// Internal in this stub, while Unity's Bounds.Encapsulate(Vector3) is public.
		/// </summary>
		internal void Encapsulate(Vector3 point)
		{
			Vector3 lMin = min;
			Vector3 lMax = max;
			SetMinMax(new Vector3(Mathf.Min(lMin.x, point.x), Mathf.Min(lMin.y, point.y), Mathf.Min(lMin.z, point.z)),
				new Vector3(Mathf.Max(lMax.x, point.x), Mathf.Max(lMax.y, point.y), Mathf.Max(lMax.z, point.z)));
		}

		/// <summary>
		/// Internal in this stub, while Unity's Bounds.Intersects is public.
		/// </summary>
		internal bool Intersects(Bounds bounds)
		{
			Vector3 lMin = min, lMax = max, lOtherMin = bounds.min, lOtherMax = bounds.max;
			return lMin.x <= lOtherMax.x && lMax.x >= lOtherMin.x
				&& lMin.y <= lOtherMax.y && lMax.y >= lOtherMin.y
				&& lMin.z <= lOtherMax.z && lMax.z >= lOtherMin.z;
		}

		private void SetMinMax(Vector3 newMin, Vector3 newMax)
		{
			mExtents = (newMax - newMin) * 0.5f;
			mCenter = newMin + mExtents;
		}

		// The world box around a local box [center - size/2, center + size/2] carried by a transform.
		internal static Bounds FromLocalBox(Transform transform, Vector3 center, Vector3 size)
		{
			Vector3 lHalf = size * 0.5f;
			Bounds lBounds = new Bounds(transform.TransformPoint(center - lHalf), Vector3.zero);
			for (int i = 1; i < 8; i++)
			{
				Vector3 lCorner = new Vector3((i & 1) == 0 ? -lHalf.x : lHalf.x, (i & 2) == 0 ? -lHalf.y : lHalf.y, (i & 4) == 0 ? -lHalf.z : lHalf.z);
				lBounds.Encapsulate(transform.TransformPoint(center + lCorner));
			}
			return lBounds;
		}
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 origin { get; private set; }
		public Vector3 direction { get; private set; }
	}

	public struct RaycastHit
	{
		internal RaycastHit(Collider collider, Vector3 point, float distance)
		{
			this.collider = collider;
			this.point = point;
			this.distance = distance;
		}

		public Collider collider { get; private set; }
		public Vector3 point { get; set; }
		/// <summary>
		/// Internal and read-only in this stub, while Unity's RaycastHit.distance is public and
		/// settable.
		/// </summary>
		internal float distance { get; private set; }
	}
}
