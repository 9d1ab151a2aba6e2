// Stand-in for the Unity engine: renderers, Material, Shader and Sprite. Nothing is drawn; they keep
// the state the game sets. The art is missing, so every renderer shows a blank unit box (a unit quad
// or cube scaled by its transform); a LineRenderer's box is that of its points.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material mSharedMaterial;
		private bool mOwnsMaterial;

		public virtual Bounds bounds
		{
			get { return Bounds.FromLocalBox(transform, Vector3.zero, Vector3.one); }
		}

		public Material sharedMaterial
		{
			get { return mSharedMaterial; }
			set
			{
				mSharedMaterial = value;
				mOwnsMaterial = false;
			}
		}

		// As in Unity, reading it gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!mOwnsMaterial && mSharedMaterial != null)
				{
					mSharedMaterial = new Material(mSharedMaterial);
					mOwnsMaterial = true;
				}
				return mSharedMaterial;
			}
			set
			{
				mSharedMaterial = value;
				mOwnsMaterial = value != null;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		// Unity gives a new SpriteRenderer its default sprite material.
		public SpriteRenderer()
		{
			sharedMaterial = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" };
		}
	}

	public class TrailRenderer : Renderer
	{
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		private readonly List<Vector3> mPositions = new List<Vector3>();

		public int positionCount { get { return mPositions.Count; } }

		public override Bounds bounds
		{
			get
			{
				if (mPositions.Count == 0)
				{
					return new Bounds(transform.position, Vector3.zero);
				}
				Bounds lBounds = new Bounds(mPositions[0], Vector3.zero);
				foreach (Vector3 lPosition in mPositions)
				{
					lBounds.Encapsulate(lPosition);
				}
				return lBounds;
			}
		}

		public void SetVertexCount(int count)
		{
			while (mPositions.Count > count)
			{
				mPositions.RemoveAt(mPositions.Count - 1);
			}
			while (mPositions.Count < count)
			{
				mPositions.Add(Vector3.zero);
			}
		}

		public void SetPosition(int index, Vector3 position)
		{
			mPositions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return mPositions[index];
		}
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

		// The same shader object for the same name.
		public static Shader Find(string name)
		{
			Shader lShader;
			if (!sShaders.TryGetValue(name, out lShader))
			{
				lShader = new Shader { name = name };
				sShaders[name] = lShader;
			}
			return lShader;
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();

		// For the asset loader (a material file in Resources/).
		internal Material()
		{
		}

		internal Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			foreach (KeyValuePair<string, float> lFloat in source.mFloats)
			{
				mFloats[lFloat.Key] = lFloat.Value;
			}
		}

		public Color color { get; set; } = Color.white;
		public Shader shader { get; set; }

		public void SetFloat(string name, float value)
		{
			mFloats[name] = value;
		}

		public float GetFloat(string name)
		{
			float lValue;
			return mFloats.TryGetValue(name, out lValue) ? lValue : 0f;
		}
	}

	public class Sprite : Object
	{
	}
}
