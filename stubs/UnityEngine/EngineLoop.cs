// Stand-in for the Unity engine: the player loop, driven by the host (the example or a test). One Frame
// call runs pending Starts, FixedUpdate (in fixed steps of game time), Update, coroutines, LateUpdate,
// end-of-frame coroutines and the pending Destroys, then advances Time. Reset empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<Object> sPendingDestroys = new List<Object>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static readonly List<AsyncOperation> sPendingOperations = new List<AsyncOperation>();
		private static readonly Dictionary<(Type, string, Type), MethodInfo> sMethods = new Dictionary<(Type, string, Type), MethodInfo>();
		private static float sFixedTime;
		private static int sFrame;

		public static void Frame(float deltaTime)
		{
			sFrame++;
			foreach (AsyncOperation lOperation in sPendingOperations.ToArray())
			{
				sPendingOperations.Remove(lOperation);
				lOperation.Complete();
			}
			while (RunStarts())
			{
				// a Start may create objects whose Start is due before this frame's Update too
			}
			float lFrameEnd = Time.time + deltaTime * Time.timeScale;
			Time.sInFixedUpdate = true;
			// Fixed steps catch up on the whole frame with no limit, unlike Unity, which caps a
			// frame's game time at Time.maximumDeltaTime and so limits how many FixedUpdate calls
			// a long frame gets.
			while (sFixedTime < lFrameEnd && Time.fixedDeltaTime > 0f)
			{
				sFixedTime += Time.fixedDeltaTime;
				CallAll("FixedUpdate");
			}
			Time.sInFixedUpdate = false;
			CallAll("Update");
			RunCoroutines(false);
			CallAll("LateUpdate");
			RunCoroutines(true);
			while (sPendingDestroys.Count > 0)
			{
				Object lObject = sPendingDestroys[0];
				sPendingDestroys.RemoveAt(0);
				DestroyNow(lObject);
			}
			Input.EndFrame();
			Time.Advance(deltaTime);
		}

		public static void Reset()
		{
			foreach (GameObject lGameObject in sObjects.ToArray())
			{
				if (lGameObject.transform.parent == null)
				{
					DestroyNow(lGameObject);
				}
			}
			sObjects.Clear();
			sPendingDestroys.Clear();
			sCoroutines.Clear();
			sPendingOperations.Clear();
			sFixedTime = 0f;
			Time.Reset();
			SceneManagement.SceneManager.sActiveScene = "";
			PlayerPrefs.Reload();
			Resources.Clear();
			Input.Clear();
			Application.QuitRequested = false;
		}

		/// <summary>Awake (once), then OnEnable if enabled: when added to, or activated on, an active object.</summary>
		internal static void Wake(MonoBehaviour behaviour)
		{
			if (!behaviour.m_Awoken)
			{
				behaviour.m_Awoken = true;
				Call(behaviour, "Awake");
			}
			if (behaviour.enabled && !behaviour.m_Destroyed && behaviour.gameObject.activeInHierarchy)
			{
				Call(behaviour, "OnEnable");
			}
		}

		private static bool RunStarts()
		{
			bool lStarted = false;
			foreach (MonoBehaviour lBehaviour in Behaviours())
			{
				if (!lBehaviour.m_Started && lBehaviour.m_Awoken && lBehaviour.enabled && !lBehaviour.m_Destroyed && lBehaviour.gameObject.activeInHierarchy)
				{
					lBehaviour.m_Started = true;
					lStarted = true;
					Call(lBehaviour, "Start");
				}
			}
			return lStarted;
		}

		private static void CallAll(string methodName)
		{
			foreach (MonoBehaviour lBehaviour in Behaviours())
			{
				if (lBehaviour.m_Started)
				{
					Call(lBehaviour, methodName);
				}
			}
		}

		/// <summary>The enabled MonoBehaviours of the active objects (a copy of the list at this moment).</summary>
		private static List<MonoBehaviour> Behaviours()
		{
			var lBehaviours = new List<MonoBehaviour>();
			foreach (GameObject lGameObject in sObjects)
			{
				if (lGameObject.activeInHierarchy)
				{
					foreach (Component lComponent in lGameObject.m_Components)
					{
						if (lComponent is MonoBehaviour lBehaviour)
						{
							lBehaviours.Add(lBehaviour);
						}
					}
				}
			}
			return lBehaviours;
		}

		/// <summary>Calls a message method without argument if this script has one (and still runs).</summary>
		internal static void Call(MonoBehaviour behaviour, string methodName)
		{
			MethodInfo lMethod = FindMethod(behaviour.GetType(), methodName, null);
			bool lRuns = !behaviour.m_Destroyed && behaviour.gameObject.IsLive
				&& (methodName == "OnDisable" || methodName == "OnDestroy" || behaviour.enabled && behaviour.gameObject.activeInHierarchy || methodName == "Awake");
			if (lMethod != null && lRuns)
			{
				Invoke(behaviour, lMethod, null);
			}
		}

		/// <summary>The most derived method of that name, private ones too, taking no argument or the value.</summary>
		internal static MethodInfo FindMethod(Type type, string methodName, object value)
		{
			var lKey = (type, methodName, value?.GetType());
			if (sMethods.TryGetValue(lKey, out MethodInfo lFound))
			{
				return lFound;
			}
			for (Type lType = type; lType != null && lFound == null && lType != typeof(MonoBehaviour); lType = lType.BaseType)
			{
				foreach (MethodInfo lMethod in lType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] lParameters = lMethod.GetParameters();
					bool lFits = lParameters.Length == 0 || lParameters.Length == 1
						&& (value == null ? !lParameters[0].ParameterType.IsValueType : lParameters[0].ParameterType.IsInstanceOfType(value));
					if (lMethod.Name == methodName && lFits && !lMethod.IsGenericMethodDefinition && (lFound == null || lParameters.Length == 1 && value != null))
					{
						lFound = lMethod;
					}
				}
			}
			sMethods[lKey] = lFound;
			return lFound;
		}

		/// <summary>Invokes a message; an IEnumerator result runs as a coroutine; an exception is logged, as Unity does.</summary>
		internal static void Invoke(MonoBehaviour behaviour, MethodInfo method, object value)
		{
			try
			{
				object lResult = method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { value } : null);
				if (lResult is IEnumerator lRoutine)
				{
					behaviour.StartCoroutine(lRoutine);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		#region Coroutines

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine lCoroutine in sCoroutines.ToArray())
			{
				if (!lCoroutine.m_Done && IsReady(lCoroutine, endOfFrame))
				{
					Step(lCoroutine);
				}
			}
			sCoroutines.RemoveAll(lCoroutine => lCoroutine.m_Done);
		}

		private static bool IsReady(Coroutine coroutine, bool endOfFrame)
		{
			object lWaiting = coroutine.m_Waiting;
			if (lWaiting is WaitForEndOfFrame || endOfFrame)
			{
				return lWaiting is WaitForEndOfFrame && endOfFrame;
			}
			if (coroutine.m_YieldFrame == sFrame)
			{
				return false;
			}
			if (lWaiting is WaitForSeconds)
			{
				return Time.time >= coroutine.m_ResumeTime;
			}
			if (lWaiting is AsyncOperation lOperation)
			{
				return lOperation.isDone;
			}
			return !(lWaiting is Coroutine lInner) || lInner.m_Done;
		}

		/// <summary>Runs the coroutine to its next yield; a yielded IEnumerator runs nested at once.</summary>
		internal static void Step(Coroutine coroutine)
		{
			while (!coroutine.m_Done)
			{
				if (coroutine.m_Owner == null || !coroutine.m_Owner.gameObject.activeInHierarchy)
				{
					coroutine.m_Done = true;
					return;
				}
				IEnumerator lTop = coroutine.m_Stack.Peek();
				bool lMore;
				try
				{
					lMore = lTop.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					coroutine.m_Done = true;
					return;
				}
				if (!lMore)
				{
					coroutine.m_Stack.Pop();
					if (coroutine.m_Stack.Count == 0)
					{
						// Done: whoever waits on this coroutine goes on at once.
						coroutine.m_Done = true;
						foreach (Coroutine lWaiter in sCoroutines.ToArray())
						{
							if (ReferenceEquals(lWaiter.m_Waiting, coroutine) && !lWaiter.m_Done)
							{
								Step(lWaiter);
							}
						}
					}
					continue;
				}
				if (lTop.Current is IEnumerator lNested)
				{
					coroutine.m_Stack.Push(lNested);
					continue;
				}
				coroutine.m_Waiting = lTop.Current;
				coroutine.m_YieldFrame = sFrame;
				if (lTop.Current is WaitForSeconds lWait)
				{
					coroutine.m_ResumeTime = Time.time + lWait.m_Seconds;
				}
				return;
			}
		}

		#endregion

		/// <summary>Destroys at once: OnDisable and OnDestroy down the tree, then off the scene.</summary>
		internal static void DestroyNow(Object target)
		{
			if (target.m_Destroyed)
			{
				return;
			}
			if (target is GameObject lGameObject)
			{
				if (lGameObject.IsLive && lGameObject.activeInHierarchy)
				{
					lGameObject.ActivationChanged(false);
				}
				DestroyTree(lGameObject);
			}
			else if (target is Transform)
			{
				Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
			}
			else if (target is Component lComponent)
			{
				if (lComponent is MonoBehaviour lBehaviour && lBehaviour.m_Awoken && lBehaviour.enabled && lComponent.gameObject.activeInHierarchy)
				{
					Call(lBehaviour, "OnDisable");
				}
				DestroyComponent(lComponent);
				lComponent.gameObject.m_Components.Remove(lComponent);
			}
			else
			{
				target.m_Destroyed = true;
			}
		}

		private static void DestroyTree(GameObject gameObject)
		{
			foreach (Component lComponent in gameObject.m_Components.ToArray())
			{
				DestroyComponent(lComponent);
			}
			foreach (Transform lChild in gameObject.transform.m_Children.ToArray())
			{
				DestroyTree(lChild.gameObject);
			}
			gameObject.transform.m_Parent?.m_Children.Remove(gameObject.transform);
			gameObject.transform.m_Parent = null;
			gameObject.m_Destroyed = true;
			sObjects.Remove(gameObject);
		}

		private static void DestroyComponent(Component component)
		{
			if (component is MonoBehaviour lBehaviour)
			{
				lBehaviour.StopAllCoroutines();
				if (lBehaviour.m_Awoken)
				{
					Call(lBehaviour, "OnDestroy");
				}
			}
			component.m_Destroyed = true;
		}
	}
}
