/*
 * Lifetime controller for objects that belong to areas. Its Bounds is recomputed on every access
 * as the union of the renderer bounds of the object and its children. AreaManager reads it to
 * decide which areas the object belongs to, and Area forwards awake, activate and sleep calls to
 * it.
 */
using peldador.Utils;

namespace peldador.Cydevex
{
	using UnityEngine;
	
	[DisallowMultipleComponent]
	public class AreaObjectLifetimeController : BaseObjectLifetimeController
	{
		//-------------------------------------------------------
		// Private Fields
		//-------------------------------------------------------
		
		private Bounds mBounds;

		//-------------------------------------------------------
		// Public Properties
		//-------------------------------------------------------
		
		public Bounds Bounds
		{
			get
			{
				return this.FindBounds();
			}
		}

		//-------------------------------------------------------
		// Private Methods
		//-------------------------------------------------------

		private Bounds FindBounds()
		{
			// Particle and trail renderers are left out of the union.
			var renderers = this.GetComponentsInChildren<Renderer>().Where(lRenderer => !(lRenderer is ParticleSystemRenderer) && !(lRenderer is TrailRenderer)).ToArray();
			
			// With no renderers the result is a zero-size box at the transform's position.
			Bounds bounds = renderers.Length == 0 ? new Bounds(transform.position, Vector3.zero) : renderers.First().bounds;
			
			if (renderers.Length > 1)
			{
				for (int i = 1; i < renderers.Length; i++)
				{
					bounds.Encapsulate(renderers[i].bounds);
				}
			}
			
			return bounds;
		}
		
		private Collider FindCollider()
		{
			var colliders = this.GetComponentsInChildren<Collider>();
			
			if (colliders.Length == 0)
			{
				return null;
			}
			
			foreach (var collider in colliders)
			{
				var layerName = LayerMask.LayerToName(collider.gameObject.layer);
				
				// A collider on the layer named Scene is preferred; otherwise the first one found
				// is returned, and null when there are none.
				if (layerName.Equals("Scene"))
				{
					return collider;
				}
			}

			return colliders[0];
		}
	}
}
