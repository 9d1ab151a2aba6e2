// Stand-in for the Unity engine: Camera (orthographic projection of screen points into the world),
// CameraClearFlags and Screen (its size is set by the host; nothing is drawn).
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public static class Screen
	{
		// Host-settable (read-only in Unity, where the window decides it).
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;

		// Unity's default is SleepTimeout.SystemSetting (-2).
		public static int sleepTimeout { get; set; } = -2;
	}

	public class Camera : Behaviour
	{
		public float depth { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

		// Width over height of the part of the screen this camera draws to.
		public float aspect
		{
			get { return (rect.width * Screen.width) / (rect.height * Screen.height); }
		}

		// Screen pixel -> world point seen by this camera (orthographic, looking along +Z from its
		// position), as a ray along +Z starting in the camera's plane.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float lPixelX = rect.x * Screen.width, lPixelY = rect.y * Screen.height;
			float lPixelWidth = rect.width * Screen.width, lPixelHeight = rect.height * Screen.height;
			float lU = (position.x - lPixelX) / lPixelWidth * 2f - 1f;
			float lV = (position.y - lPixelY) / lPixelHeight * 2f - 1f;
			Vector3 lCameraPosition = transform.position;
			Vector3 lOrigin = new Vector3(lCameraPosition.x + lU * orthographicSize * aspect, lCameraPosition.y + lV * orthographicSize, lCameraPosition.z);
			return new Ray(lOrigin, new Vector3(0f, 0f, 1f));
		}
	}
}
