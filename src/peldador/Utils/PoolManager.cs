/*
 * Keeps pools of reusable instances, one pool per component type. An instance is made from the
 * prefab at the Resources path of the type's PoolElementDescriptor, or at "Prefabs/<type name>"
 * when it has none; without a prefab it is a blank object holding the component. Every instance
 * carries a PoolElement and is kept across scenes. Popping activates a free instance (or makes
 * one); giving it back deactivates it until the next pop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace peldador.Utils {
	public class PoolManager {
		private static PoolManager sInstance;
		private readonly Dictionary<Type, Stack<PoolElement>> mFreeElements = new Dictionary<Type, Stack<PoolElement>>();

		public static PoolManager Instance {
			get {
				if ( sInstance == null ) {
					sInstance = new PoolManager();
				}
				return sInstance;
			}
		}

		/// <summary>An active instance of T's prefab, handed as its T component.</summary>
		public T PopWithoutPoolElement<T> () where T : Component {
			Stack<PoolElement> lFree = GetFreeElements( typeof( T ) );
			while ( lFree.Count > 0 ) {
				PoolElement lElement = lFree.Pop();
				// Skips instances destroyed while they were free.
				if ( lElement != null ) {
					lElement.gameObject.SetActive( true );
					return lElement.GetComponent<T>();
				}
			}
			PoolElement lCreated = CreateElement( typeof( T ) );
			if ( lCreated == null ) {
				GameObject lBlank = new GameObject( typeof( T ).Name );
				lCreated = Register( lBlank.AddComponent<PoolElement>(), typeof( T ) );
				lBlank.AddComponent<T>();
			}
			return lCreated.GetComponent<T>();
		}

		/// <summary>Makes free instances of the type until its pool holds the quantity.</summary>
		internal void Prepare ( Type type, int quantity ) {
			while ( GetFreeElements( type ).Count < quantity ) {
				PoolElement lElement = CreateElement( type );
				if ( lElement == null ) {
					return;
				}
				GiveBack( lElement );
			}
		}

		internal void GiveBack ( PoolElement element ) {
			element.gameObject.SetActive( false );
			// An element not made by a pool is only deactivated.
			if ( element.PoolType != null && !GetFreeElements( element.PoolType ).Contains( element ) ) {
				GetFreeElements( element.PoolType ).Push( element );
			}
		}

		private Stack<PoolElement> GetFreeElements ( Type type ) {
			Stack<PoolElement> lFree;
			if ( !mFreeElements.TryGetValue( type, out lFree ) ) {
				lFree = new Stack<PoolElement>();
				mFreeElements[type] = lFree;
			}
			return lFree;
		}

		// A new active instance of the type's prefab, or null when there is no prefab.
		private PoolElement CreateElement ( Type type ) {
			GameObject lPrefab = Resources.Load<GameObject>( GetPrefabPath( type ) );
			if ( lPrefab == null ) {
				Debug.Log( "PoolManager: no prefab at " + GetPrefabPath( type ) + " for " + type.Name );
				return null;
			}
			// The prefab gets its PoolElement before the copy, so the copy's Awake finds it.
			if ( lPrefab.GetComponent<PoolElement>() == null ) {
				lPrefab.AddComponent<PoolElement>();
			}
			GameObject lInstance = Object.Instantiate( lPrefab );
			return Register( lInstance.GetComponent<PoolElement>(), type );
		}

		private static PoolElement Register ( PoolElement element, Type type ) {
			element.PoolType = type;
			Object.DontDestroyOnLoad( element.gameObject );
			return element;
		}

		private static string GetPrefabPath ( Type type ) {
			PoolElementDescriptorAttribute lDescriptor = (PoolElementDescriptorAttribute) Attribute.GetCustomAttribute( type, typeof( PoolElementDescriptorAttribute ) );
			return lDescriptor != null ? lDescriptor.PrefabPath : "Prefabs/" + type.Name;
		}
	}
}
