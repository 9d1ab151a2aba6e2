// Stand-in for Rewired (input plug-in): the Rewired Input Manager component, whose prefab
// (Resources/Controllers/RewiredInputManager.json) holds the action map: for each action id (see
// src/RewiredActions.cs) the keyboard keys (KeyCode names) and the controller elements (gamepad buttons
// and sticks, custom controller elements) that drive it. Its Awake initializes ReInput; it lives across
// scenes and samples the input every frame.
using System;
using UnityEngine;

namespace Rewired
{
	public class InputManager : MonoBehaviour
	{
		[Serializable]
		public class ActionElementMap
		{
			public int actionId;
			public string actionName;
			public string[] keys;
			public string[] negativeKeys;
			public string[] elements;
		}

		public bool assignMouseOnStart = true;
		public string[] customControllerTags = new string[0];
		public ActionElementMap[] actions = new ActionElementMap[0];

		private void Awake()
		{
			if (ReInput.isReady)
			{
				Destroy(gameObject);
				return;
			}
			DontDestroyOnLoad(gameObject);
			ReInput.Initialize(this);
		}

		private void Update()
		{
			if (ReInput.isReady)
			{
				ReInput.players.GetPlayer(0).Sample();
			}
		}

		private void OnDestroy()
		{
			ReInput.Shutdown(this);
		}
	}
}

namespace Rewired.Dev
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ActionIdFieldInfoAttribute : Attribute
	{
		public string categoryName;
		public string friendlyName;
	}
}
