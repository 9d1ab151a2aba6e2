// Stand-in for the Unity engine: its serialization. Reads the prefab and asset JSON of Resources (format in
// DESIGN.md) into objects, setting serialized fields (public ones and [SerializeField] private ones, of
// base classes too) and properties by reflection; and copies object trees for Instantiate, where a field
// pointing inside the copied tree is re-pointed into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Serialization
	{
		private const int MAX_DEPTH = 10;
		private const BindingFlags MEMBERS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

		internal static object Create(Type type)
		{
			bool lHasConstructor = type.IsValueType || type.GetConstructor(MEMBERS & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;
			return lHasConstructor ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
		}

		/// <summary>What Unity serializes: public or [SerializeField] instance fields of a serializable type.</summary>
		private static bool IsSerialized(FieldInfo field)
		{
			return !field.IsStatic && !field.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(field.FieldType)
				&& (field.IsPublic && !field.IsInitOnly || field.IsDefined(typeof(SerializeField), false));
		}

		private static bool IsSerializable(Type type)
		{
			if (type.IsArray || IsList(type))
			{
				return IsSerializable(ElementType(type));
			}
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
				|| !type.IsInterface && !type.IsAbstract && !type.IsGenericType && !typeof(Delegate).IsAssignableFrom(type)
				&& (type.Assembly == typeof(Object).Assembly || type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly);
		}

		private static bool IsList(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		private static Type ElementType(Type collectionType)
		{
			return collectionType.IsArray ? collectionType.GetElementType() : collectionType.GetGenericArguments()[0];
		}

		private static object MakeCollection(Type collectionType, List<object> items)
		{
			IList lCollection = collectionType.IsArray ? Array.CreateInstance(ElementType(collectionType), items.Count)
				: (IList)Activator.CreateInstance(collectionType);
			for (int i = 0; i < items.Count; i++)
			{
				if (collectionType.IsArray)
				{
					lCollection[i] = items[i];
				}
				else
				{
					lCollection.Add(items[i]);
				}
			}
			return lCollection;
		}

		/// <summary>A type by full name in any loaded assembly (the game's is "Program").</summary>
		private static Type FindType(string name)
		{
			if (sTypes.TryGetValue(name, out Type lType))
			{
				return lType;
			}
			for (int lAttempt = 0; lAttempt < 2 && lType == null; lAttempt++)
			{
				if (lAttempt == 1)
				{
					try
					{
						Assembly.Load("Program");
					}
					catch (IOException)
					{
					}
				}
				foreach (Assembly lAssembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					lType = lType ?? lAssembly.GetType(name);
				}
			}
			if (lType == null)
			{
				Debug.LogError("Resources: no type named " + name);
				return null;
			}
			sTypes[name] = lType;
			return lType;
		}

		#region Copying (Instantiate)

		internal static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
		{
			GameObject lCopy = CloneObjects(original, null, map);
			lCopy.m_Name = original.m_Name + "(Clone)";
			lCopy.transform.m_LocalPosition = original.transform.position;
			lCopy.transform.m_LocalRotation = original.transform.WorldRotation;
			foreach (KeyValuePair<object, object> lPair in map)
			{
				if (lPair.Key is Component && !(lPair.Key is Transform))
				{
					CopyFields(lPair.Key, lPair.Value, map, 0);
				}
			}
			if (lCopy.activeInHierarchy)
			{
				lCopy.ActivationChanged(true);
			}
			return lCopy;
		}

		private static GameObject CloneObjects(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			Transform lSource = original.transform;
			var lCopy = new GameObject(original.m_Name, lSource.GetType(), false) { layer = original.layer, m_ActiveSelf = original.m_ActiveSelf };
			Transform lTarget = lCopy.transform;
			lTarget.m_LocalPosition = lSource.m_LocalPosition;
			lTarget.m_LocalRotation = lSource.m_LocalRotation;
			lTarget.m_LocalScale = lSource.m_LocalScale;
			lTarget.m_Parent = parent;
			parent?.m_Children.Add(lTarget);
			map[original] = lCopy;
			map[lSource] = lTarget;
			foreach (Component lComponent in original.m_Components)
			{
				if (lComponent != lSource)
				{
					var lComponentCopy = (Component)Create(lComponent.GetType());
					lComponentCopy.m_GameObject = lCopy;
					lCopy.m_Components.Add(lComponentCopy);
					map[lComponent] = lComponentCopy;
				}
			}
			foreach (Transform lChild in lSource.m_Children)
			{
				CloneObjects(lChild.gameObject, lTarget, map);
			}
			return lCopy;
		}

		/// <summary>Copies the serialized fields (all fields of engine types) and the enabled flag.</summary>
		internal static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
		{
			for (Type lType = source.GetType(); !IsEngineBase(lType); lType = lType.BaseType)
			{
				bool lEngine = lType.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo lField in lType.GetFields(MEMBERS))
				{
					if (lEngine || IsSerialized(lField))
					{
						lField.SetValue(target, CopyValue(lField.GetValue(source), map, depth));
					}
				}
			}
			if (source is Behaviour lBehaviour)
			{
				((Behaviour)target).m_Enabled = lBehaviour.m_Enabled;
			}
		}

		private static bool IsEngineBase(Type type)
		{
			return type == null || type == typeof(object) || type == typeof(Object) || type == typeof(Component)
				|| type == typeof(Behaviour) || type == typeof(MonoBehaviour);
		}

		private static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value is Object lObject)
			{
				return map.TryGetValue(lObject, out object lMapped) ? lMapped : lObject;
			}
			Type lType = value?.GetType();
			if (value is Array || value != null && IsList(lType))
			{
				var lItems = new List<object>();
				foreach (object lItem in (IEnumerable)value)
				{
					lItems.Add(CopyValue(lItem, map, depth));
				}
				return MakeCollection(lType, lItems);
			}
			if (value == null || lType.IsValueType || value is string || depth >= MAX_DEPTH || !IsSerializable(lType)
				|| lType.Assembly == typeof(Object).Assembly)
			{
				return value;
			}
			object lCopy = Create(lType);
			CopyFields(value, lCopy, map, depth + 1);
			return lCopy;
		}

		#endregion

		#region Reading (Resources)

		internal static Object LoadFile(string file, string name)
		{
			var lOptions = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (JsonDocument lDocument = JsonDocument.Parse(File.ReadAllText(file), lOptions))
			{
				var lReader = new Reader(file);
				JsonElement lRoot = lDocument.RootElement;
				if (lRoot.TryGetProperty("type", out JsonElement lTypeName) && !lRoot.TryGetProperty("components", out _))
				{
					Type lType = FindType(lTypeName.GetString());
					var lAsset = lType == null ? null : (Object)Create(lType);
					if (lAsset != null)
					{
						lAsset.name = name;
						lReader.Fill(lAsset, lRoot);
					}
					return lAsset;
				}
				GameObject lPrefab = lReader.Build(lRoot, null, name);
				lReader.mRoot = lPrefab;
				foreach ((Component lComponent, JsonElement lEntry) in lReader.mComponents)
				{
					lReader.Fill(lComponent, lEntry);
				}
				return lPrefab;
			}
		}

		private sealed class Reader
		{
			private readonly string mFile;
			internal GameObject mRoot;
			internal readonly List<(Component, JsonElement)> mComponents = new List<(Component, JsonElement)>();

			internal Reader(string file)
			{
				mFile = file;
			}

			/// <summary>Creates the object, its components and children (as templates); fields come later.</summary>
			internal GameObject Build(JsonElement node, Transform parent, string defaultName)
			{
				var lEntries = new List<JsonElement>();
				var lTypes = new List<Type>();
				Type lTransformType = typeof(Transform);
				if (node.TryGetProperty("components", out JsonElement lComponents))
				{
					lEntries.AddRange(lComponents.EnumerateArray());
				}
				foreach (JsonElement lEntry in lEntries)
				{
					Type lType = FindType(lEntry.GetProperty("type").GetString());
					lTypes.Add(lType);
					lTransformType = lType != null && typeof(Transform).IsAssignableFrom(lType) ? lType : lTransformType;
				}
				string lName = node.TryGetProperty("name", out JsonElement lNameValue) ? lNameValue.GetString() : defaultName;
				var lGameObject = new GameObject(lName, lTransformType, true);
				lGameObject.transform.SetParent(parent, false);
				foreach (JsonProperty lProperty in node.EnumerateObject())
				{
					switch (lProperty.Name)
					{
						case "layer": lGameObject.layer = lProperty.Value.GetInt32(); break;
						case "active": lGameObject.m_ActiveSelf = lProperty.Value.GetBoolean(); break;
						case "position": lGameObject.transform.localPosition = (Vector3)Read(lProperty.Value, typeof(Vector3), 0); break;
						case "rotation": lGameObject.transform.localEulerAngles = (Vector3)Read(lProperty.Value, typeof(Vector3), 0); break;
						case "scale": lGameObject.transform.localScale = (Vector3)Read(lProperty.Value, typeof(Vector3), 0); break;
					}
				}
				var lClaimed = new List<Component>();
				for (int i = 0; i < lEntries.Count; i++)
				{
					Type lType = lTypes[i];
					Component lComponent = lType == null ? null : typeof(Transform).IsAssignableFrom(lType) ? lGameObject.transform
						: lGameObject.m_Components.Find(c => c.GetType() == lType && !lClaimed.Contains(c)) ?? lGameObject.AddComponent(lType);
					if (lComponent != null)
					{
						lClaimed.Add(lComponent);
						mComponents.Add((lComponent, lEntries[i]));
					}
				}
				if (node.TryGetProperty("children", out JsonElement lChildren))
				{
					foreach (JsonElement lChild in lChildren.EnumerateArray())
					{
						Build(lChild, lGameObject.transform, "GameObject");
					}
				}
				return lGameObject;
			}

			internal void Fill(object target, JsonElement entry)
			{
				if (entry.TryGetProperty("fields", out JsonElement lFields))
				{
					SetMembers(target, lFields, 0);
				}
				FillDefaults(target, 0);
			}

			private void SetMembers(object target, JsonElement fields, int depth)
			{
				foreach (JsonProperty lProperty in fields.EnumerateObject())
				{
					MemberInfo lMember = FindMember(target.GetType(), lProperty.Name);
					if (lMember is FieldInfo lField)
					{
						lField.SetValue(target, Read(lProperty.Value, lField.FieldType, depth));
					}
					else if (lMember is PropertyInfo lSettable)
					{
						lSettable.SetValue(target, Read(lProperty.Value, lSettable.PropertyType, depth));
					}
					else
					{
						Debug.LogWarning(mFile + ": " + target.GetType().Name + " has no serialized field or property " + lProperty.Name);
					}
				}
			}

			private static MemberInfo FindMember(Type type, string name)
			{
				for (Type lType = type; lType != null && lType != typeof(Object); lType = lType.BaseType)
				{
					FieldInfo lField = lType.GetField(name, MEMBERS);
					if (lField != null && IsSerialized(lField))
					{
						return lField;
					}
					// Unity's own serialization sets only fields, never properties. This stub also
					// accepts a property named in the JSON when it has a setter, public or
					// private. At each class level it looks for a serialized field first and only
					// then for a property, so a field wins over a property of the same name in the
					// same class.
					PropertyInfo lProperty = lType.GetProperty(name, MEMBERS);
					if (lProperty != null && lProperty.CanWrite)
					{
						return lProperty;
					}
				}
				return null;
			}

			/// <summary>As Unity's loading leaves them: no null string, collection or [Serializable] object.</summary>
			private static void FillDefaults(object target, int depth)
			{
				for (Type lType = target.GetType(); !IsEngineBase(lType) && lType.Assembly != typeof(Object).Assembly; lType = lType.BaseType)
				{
					foreach (FieldInfo lField in lType.GetFields(MEMBERS))
					{
						Type lFieldType = lField.FieldType;
						if (!IsSerialized(lField) || lFieldType.IsValueType || typeof(Object).IsAssignableFrom(lFieldType) || lField.GetValue(target) != null)
						{
							continue;
						}
						object lValue;
						if (lFieldType == typeof(string))
						{
							lValue = "";
						}
						else if (lFieldType.IsArray || IsList(lFieldType))
						{
							lValue = MakeCollection(lFieldType, new List<object>());
						}
						else if (depth < MAX_DEPTH)
						{
							lValue = Create(lFieldType);
							FillDefaults(lValue, depth + 1);
						}
						else
						{
							continue;
						}
						lField.SetValue(target, lValue);
					}
				}
			}

			private object Read(JsonElement value, Type type, int depth)
			{
				if (value.ValueKind == JsonValueKind.Null)
				{
					return type.IsValueType ? Activator.CreateInstance(type) : null;
				}
				if (type == typeof(string))
				{
					return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
				}
				if (type == typeof(bool))
				{
					return value.GetBoolean();
				}
				if (type.IsEnum)
				{
					return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString(), true) : Enum.ToObject(type, value.GetInt64());
				}
				if (type.IsPrimitive)
				{
					return Convert.ChangeType(value.GetDouble(), type, CultureInfo.InvariantCulture);
				}
				if (typeof(Object).IsAssignableFrom(type))
				{
					return Reference(value.GetString(), type);
				}
				if (type.IsArray || IsList(type))
				{
					var lItems = new List<object>();
					foreach (JsonElement lItem in value.EnumerateArray())
					{
						lItems.Add(Read(lItem, ElementType(type), depth));
					}
					return MakeCollection(type, lItems);
				}
				if (value.ValueKind == JsonValueKind.Array)
				{
					// [x, y, z] for a vector, [r, g, b(, a)] for a colour: the constructor taking that many floats.
					var lNumbers = new List<object>();
					foreach (JsonElement lItem in value.EnumerateArray())
					{
						lNumbers.Add(lItem.GetSingle());
					}
					foreach (ConstructorInfo lConstructor in type.GetConstructors())
					{
						ParameterInfo[] lParameters = lConstructor.GetParameters();
						if (lParameters.Length == lNumbers.Count && Array.TrueForAll(lParameters, p => p.ParameterType == typeof(float)))
						{
							return lConstructor.Invoke(lNumbers.ToArray());
						}
					}
				}
				if (value.ValueKind == JsonValueKind.Object && depth < MAX_DEPTH)
				{
					object lObject = Create(type);
					SetMembers(lObject, value, depth + 1);
					FillDefaults(lObject, depth + 1);
					return lObject;
				}
				Debug.LogWarning(mFile + ": can't read " + value.GetRawText() + " as " + type.Name);
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}

			/// <summary>
			/// A path in the prefab ("" its root) for a GameObject or its component; otherwise a Resources path.
			/// Missing art (a sprite, a clip...) becomes a blank one of that name.
			/// </summary>
			private Object Reference(string path, Type type)
			{
				GameObject lGameObject = mRoot == null ? null : path.Length == 0 ? mRoot : mRoot.transform.Find(path)?.gameObject;
				if (lGameObject == null && path.Length > 0)
				{
					Object lAsset = Resources.Load(path);
					if (type.IsInstanceOfType(lAsset))
					{
						return lAsset;
					}
					lGameObject = lAsset as GameObject;
				}
				Object lFound = type == typeof(GameObject) ? lGameObject : lGameObject?.GetComponent(type);
				if (lFound != null)
				{
					return lFound;
				}
				if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				{
					Debug.LogWarning(mFile + ": no " + type.Name + " at '" + path + "'");
					return null;
				}
				var lBlank = (Object)Create(type);
				lBlank.name = path;
				return lBlank;
			}
		}

		#endregion
	}
}
