/*
 * Loads UI view prefabs from Resources under Prefabs/Views/, named after a ViewsNames value, and
 * instantiates them. Initialize must run first: it creates a persistent object holding the single
 * instance, which also hosts the coroutine for asynchronous loads. The async path polls each frame
 * until the request finishes, then clones the asset and passes it to the callback.
 */
using System.Collections;
using UnityEngine;

namespace peldador.Cydevex
{
	using System;

	public class ViewLoader : MonoBehaviour
	{
		private const string PREFAB_FOLDER = "Prefabs/Views/";

		private static ViewLoader _sInstance = null;

		public static ViewLoader Instance
		{
			get
			{
				// Stays null until Initialize has been called.
				return _sInstance;
			}
		}

		public static void Initialize()
		{
			var gameObject = new GameObject(typeof(ViewLoader).Name);
			// Kept across scene loads so coroutines started here are not cut off by a scene
			// change.
			DontDestroyOnLoad(gameObject);
			_sInstance = gameObject.AddComponent<ViewLoader>();
		}

		public GameObject LoadView(ViewsNames viewName)
		{
			var prefab = Resources.Load<GameObject>(GetPrefabName(viewName));
			return Instantiate(prefab);
		}

		public void LoadViewAsync(ViewsNames viewName, Action<GameObject> onLoad)
		{
			StartCoroutine(CreateLoadViewAsyncEnumerator(viewName, onLoad));
		}

		private IEnumerator CreateLoadViewAsyncEnumerator(ViewsNames viewName, Action<GameObject> onLoad)
		{
			var request = Resources.LoadAsync(GetPrefabName(viewName));
			// Yields one frame per check until Resources finishes loading.
			while (!request.isDone)
			{
				yield return null;
			}

			var clonnedView = (GameObject) Instantiate(request.asset);
			onLoad(clonnedView);

			yield return request;
		}

		private string GetPrefabName(ViewsNames viewName)
		{
			// The enum value's name becomes the file name, so a value such as Foo loads
			// "Prefabs/Views/Foo".
			return PREFAB_FOLDER + viewName;
		}
	}
}
