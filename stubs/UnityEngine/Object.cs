// Stand-in for the Unity engine: Object, the base of everything the engine owns. A destroyed object
// compares equal to null (and is false as a bool), as in Unity; Destroy takes effect at the end of the
// frame; Instantiate copies an object tree (see Serialization).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal string m_Name;
		internal bool m_Destroyed;

		public string name
		{
			get { return this is Component lComponent ? lComponent.gameObject.m_Name : m_Name; }
			set
			{
				if (this is Component lComponent)
				{
					lComponent.gameObject.m_Name = value;
				}
				else
				{
					m_Name = value;
				}
			}
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool lXNull = IsNull(x);
			bool lYNull = IsNull(y);
			return lXNull || lYNull ? lXNull && lYNull : ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>Marks the object; it goes (OnDisable, OnDestroy) at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj) && !EngineLoop.sPendingDestroys.Contains(obj))
			{
				EngineLoop.sPendingDestroys.Add(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject lGameObject = target as GameObject ?? (target as Component)?.gameObject;
			if (lGameObject != null)
			{
				lGameObject.m_Kept = true;
			}
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject lGameObject = original as GameObject ?? (original as Component)?.gameObject;
			if (lGameObject != null)
			{
				var lMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				GameObject lCopy = Serialization.CloneTree(lGameObject, lMap);
				return original is GameObject ? lCopy : (Object)lMap[original];
			}
			var lClone = (Object)Serialization.Create(original.GetType());
			Serialization.CopyFields(original, lClone, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0);
			lClone.m_Name = original.m_Name + "(Clone)";
			return lClone;
		}

		/// <summary>The components (or objects) of type T on active objects of the scene.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var lFound = new List<T>();
			foreach (GameObject lGameObject in EngineLoop.sObjects.ToArray())
			{
				if (!lGameObject.activeInHierarchy)
				{
					continue;
				}
				if (lGameObject is T lAsT)
				{
					lFound.Add(lAsT);
				}
				foreach (Component lComponent in lGameObject.m_Components)
				{
					if (lComponent is T lFoundComponent)
					{
						lFound.Add(lFoundComponent);
					}
				}
			}
			return lFound.ToArray();
		}
	}

	/// <summary>An asset holding data (loaded by Resources from `{ "type", "fields" }`).</summary>
	public class ScriptableObject : Object
	{
	}

	/// <summary>The text of a Resources `.txt` file.</summary>
	public class TextAsset : Object
	{
		private readonly string mText;

		public TextAsset(string text)
		{
			mText = text;
		}

		public string text
		{
			get { return mText; }
		}
	}
}
