/*
 * Camera helpers. GetOrtographicDrawingSize gives the world width (x) and height (y) of what an
 * orthographic camera draws: twice its orthographic size high, that times its aspect wide.
 */
using UnityEngine;

namespace peldador.Utils.Extensions
{
	public static class CameraExtensions
	{
		public static Vector3 GetOrtographicDrawingSize(this Camera camera)
		{
			float height = 2f * camera.orthographicSize;
			return new Vector3(height * camera.aspect, height, 0f);
		}
	}
}
