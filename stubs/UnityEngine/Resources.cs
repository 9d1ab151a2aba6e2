// Stand-in for the Unity engine: Resources, reading the project's Resources folder. `<path>.json` is a
// prefab (a GameObject template kept out of the scene, which Instantiate copies) or an asset
// `{ "type", "fields" }`; `<path>.txt` is a TextAsset. A missing file gives null, as in Unity.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static string sRootPath;
		private static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

		public static string RootPath
		{
			get { return sRootPath ?? Path.Combine(System.AppContext.BaseDirectory, "Resources"); }
			set { sRootPath = value; }
		}

		/// <summary>The asset at that path (loaded once, then the same object).</summary>
		public static Object Load(string path)
		{
			if (sLoaded.TryGetValue(path, out Object lLoaded) && lLoaded != null)
			{
				return lLoaded;
			}
			string lFile = Path.Combine(RootPath, path);
			if (File.Exists(lFile + ".json"))
			{
				try
				{
					lLoaded = Serialization.LoadFile(lFile + ".json", Path.GetFileName(path));
				}
				catch (System.Text.Json.JsonException e)
				{
					Debug.LogError(lFile + ".json: " + e.Message);
					return null;
				}
			}
			else if (File.Exists(lFile + ".txt"))
			{
				lLoaded = new TextAsset(File.ReadAllText(lFile + ".txt")) { name = Path.GetFileName(path) };
			}
			else
			{
				return null;
			}
			sLoaded[path] = lLoaded;
			return lLoaded;
		}

		/// <summary>The asset as T; for a component type, that component of the prefab's root.</summary>
		public static T Load<T>(string path) where T : Object
		{
			Object lLoaded = Load(path);
			return lLoaded as T ?? (lLoaded as GameObject)?.GetComponent<T>();
		}

		public static ResourceRequest LoadAsync(string path)
		{
			return new ResourceRequest(path);
		}

		internal static void Clear()
		{
			sLoaded.Clear();
		}
	}
}
