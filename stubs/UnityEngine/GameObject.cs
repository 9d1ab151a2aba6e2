// Stand-in for the Unity engine: GameObject, a named node of the scene holding components. A new object
// joins the scene list; AddComponent on an active object runs Awake and OnEnable at once; SetActive runs
// Awake/OnEnable or OnDisable down the hierarchy. Prefab templates (Resources) stay out of the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Only these members are here; Unity's GameObject also has tag, CompareTag, Find and more.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal readonly Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_Kept;
		internal readonly bool m_Template;

		public GameObject(string name) : this(name, typeof(Transform), false)
		{
		}

		/// <summary>With these components; a RectTransform among them takes the Transform's place.</summary>
		public GameObject(string name, params Type[] components) : this(name, Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform), false)
		{
			foreach (Type lType in components)
			{
				if (!typeof(Transform).IsAssignableFrom(lType))
				{
					AddComponent(lType);
				}
			}
		}

		internal GameObject(string name, Type transformType, bool template)
		{
			m_Name = name;
			m_Template = template;
			m_Transform = (Transform)Activator.CreateInstance(transformType, true);
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!template)
			{
				EngineLoop.sObjects.Add(this);
			}
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Any int is stored here, while Unity accepts only layers 0 to 31 and logs an error for
		/// any other value.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>In the scene (not a template, not destroyed).</summary>
		internal bool IsLive
		{
			get { return !m_Template && !m_Destroyed; }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			bool lWasActive = activeInHierarchy;
			m_ActiveSelf = value;
			if (lWasActive != activeInHierarchy)
			{
				ActivationChanged(!lWasActive);
			}
		}

		/// <summary>Runs the callbacks of this object and its active children when activeInHierarchy flipped.</summary>
		internal void ActivationChanged(bool active)
		{
			if (!IsLive)
			{
				return;
			}
			foreach (Component lComponent in m_Components.ToArray())
			{
				if (!(lComponent is MonoBehaviour lBehaviour) || lBehaviour.m_Destroyed)
				{
					continue;
				}
				if (active)
				{
					if (!activeInHierarchy)
					{
						return;
					}
					EngineLoop.Wake(lBehaviour);
				}
				else
				{
					if (lBehaviour.m_Awoken && lBehaviour.enabled)
					{
						EngineLoop.Call(lBehaviour, "OnDisable");
					}
					lBehaviour.StopAllCoroutines();
				}
			}
			foreach (Transform lChild in m_Transform.m_Children.ToArray())
			{
				if (lChild.gameObject.m_ActiveSelf)
				{
					lChild.gameObject.ActivationChanged(active);
				}
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			if (type.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(type) != null)
			{
				Debug.LogWarning("Can't add component '" + type.Name + "' to " + m_Name + " because it already has one.");
				return null;
			}
			foreach (RequireComponent lRequire in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type lRequired in new[] { lRequire.m_Type0, lRequire.m_Type1 })
				{
					if (lRequired != null && !lRequired.IsAbstract && GetComponent(lRequired) == null)
					{
						AddComponent(lRequired);
					}
				}
			}
			var lComponent = (Component)Activator.CreateInstance(type, true);
			lComponent.m_GameObject = this;
			m_Components.Add(lComponent);
			if (IsLive && activeInHierarchy && lComponent is MonoBehaviour lBehaviour)
			{
				EngineLoop.Wake(lBehaviour);
			}
			return lComponent;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component lComponent in m_Components)
			{
				if (type.IsInstanceOfType(lComponent))
				{
					return lComponent;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component lComponent in m_Components)
			{
				if (lComponent is T lFound)
				{
					return lFound;
				}
			}
			return default(T);
		}

		internal T[] GetComponents<T>()
		{
			var lFound = new List<T>();
			CollectComponents(lFound, true, false);
			return lFound.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] lFound = GetComponentsInChildren<T>(false);
			return lFound.Length > 0 ? lFound[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		/// <summary>Depth first, this object first; inactive objects only when asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var lFound = new List<T>();
			CollectComponents(lFound, includeInactive, true);
			return lFound.ToArray();
		}

		private void CollectComponents<T>(List<T> found, bool includeInactive, bool recursive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component lComponent in m_Components)
			{
				if (lComponent is T lFound)
				{
					found.Add(lFound);
				}
			}
			if (recursive)
			{
				foreach (Transform lChild in m_Transform.m_Children)
				{
					lChild.gameObject.CollectComponents(found, includeInactive, true);
				}
			}
		}

		internal T GetComponentInParent<T>()
		{
			for (Transform lTransform = m_Transform; lTransform != null; lTransform = lTransform.parent)
			{
				if (lTransform.gameObject.activeInHierarchy)
				{
					T lFound = lTransform.gameObject.GetComponent<T>();
					if (lFound != null)
					{
						return lFound;
					}
				}
			}
			return default(T);
		}

		#region Messages

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		/// <summary>Calls the method of that name (private ones too) on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>SendMessage to this object and all its active children.</summary>
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			if (!Broadcast(methodName) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		private bool Broadcast(string methodName)
		{
			bool lReceived = Deliver(methodName, null);
			foreach (Transform lChild in m_Transform.m_Children.ToArray())
			{
				lReceived |= lChild.gameObject.Broadcast(methodName);
			}
			return lReceived;
		}

		private bool Deliver(string methodName, object value)
		{
			bool lReceived = false;
			if (!activeInHierarchy)
			{
				return false;
			}
			foreach (Component lComponent in m_Components.ToArray())
			{
				MethodInfo lMethod = lComponent is MonoBehaviour ? EngineLoop.FindMethod(lComponent.GetType(), methodName, value) : null;
				if (lMethod != null)
				{
					lReceived = true;
					EngineLoop.Invoke((MonoBehaviour)lComponent, lMethod, value);
				}
			}
			return lReceived;
		}

		#endregion
	}
}
