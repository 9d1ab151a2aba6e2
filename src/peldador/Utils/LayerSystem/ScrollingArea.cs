/*
 * Reports the scrollable content's extent in this transform's local space. It takes the world
 * bounds of each active child MeshRenderer, converts the max or min corner to local coordinates
 * and keeps the extreme x and y; z is the transform's local z.
 */
using UnityEngine;

namespace peldador.Utils.LayerSystem {
	public class ScrollingArea : BaseScrollingArea {
		protected override Vector3 GetTopRightAreaBorder () {
			// With no mesh renderers, the infinities are returned unchanged.
			float maxX, maxY = maxX = float.NegativeInfinity;
			GetComponentsInChildren<MeshRenderer>().ForEach( (meshRenderer) => {
				Vector3 lWorldPoint = meshRenderer.bounds.max;
				Vector3 lLocalPoint = transform.InverseTransformPoint( lWorldPoint );
				maxX = Mathf.Max( maxX, lLocalPoint.x );
				maxY = Mathf.Max( maxY, lLocalPoint.y );
			});

			return new Vector3( maxX, maxY, transform.localPosition.z );
		}

		protected override Vector3 GetBottomLeftAreaBorder () {
			
			float minX, minY = minX = float.PositiveInfinity;
			GetComponentsInChildren<MeshRenderer>().ForEach( (meshRenderer) => {
				Vector3 lWorldPoint = meshRenderer.bounds.min;
				Vector3 lLocalPoint = transform.InverseTransformPoint( lWorldPoint );
				minX = Mathf.Min( minX, lLocalPoint.x );
				minY = Mathf.Min( minY, lLocalPoint.y );
			});

			return new Vector3( minX, minY, transform.localPosition.z );
		}
	}

}
