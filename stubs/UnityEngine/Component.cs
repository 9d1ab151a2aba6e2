// Stand-in for the Unity engine: Component (a part of a GameObject), Behaviour (one that can be enabled)
// and MonoBehaviour (a game script: its Awake, OnEnable, Start, Update... are found by name, private
// ones too, and called by the engine loop; it runs coroutines).
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName)
		{
			m_GameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			m_GameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_GameObject.SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		/// <summary>Turning a MonoBehaviour on or off on an active object calls its OnEnable/OnDisable.</summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				if (this is MonoBehaviour lBehaviour && lBehaviour.m_Awoken && !m_Destroyed && m_GameObject.IsLive && m_GameObject.activeInHierarchy)
				{
					EngineLoop.Call(lBehaviour, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		/// <summary>Runs the routine up to its first yield now, then on from the engine loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null.");
				return null;
			}
			if (!m_GameObject.IsLive || !m_GameObject.activeInHierarchy || m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var lCoroutine = new Coroutine(this, routine);
			EngineLoop.sCoroutines.Add(lCoroutine);
			EngineLoop.Step(lCoroutine);
			return lCoroutine;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.m_Owner == this)
			{
				routine.m_Done = true;
			}
		}

		internal void StopAllCoroutines()
		{
			foreach (Coroutine lCoroutine in EngineLoop.sCoroutines)
			{
				if (lCoroutine.m_Owner == this)
				{
					lCoroutine.m_Done = true;
				}
			}
		}
	}
}
