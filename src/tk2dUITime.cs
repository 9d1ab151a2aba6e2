/*
 * Keeps a UI delta time that still advances when Time.timeScale is near zero. Init sets the
 * real-time baseline, then Update must run once per frame to refresh deltaTime.
 */
using UnityEngine;

public static class tk2dUITime
{
	private static float _deltaTime = 1.0f / 60.0f;
	public static float deltaTime { get { return _deltaTime; } }
	
	static double lastRealTime;
	
	public static void Init()
	{
		lastRealTime = Time.realtimeSinceStartup;
		
		_deltaTime = Time.maximumDeltaTime;
	}
	
	public static void Update()
	{
		float realTimeNow = Time.realtimeSinceStartup;
		
		// Near zero the scaled delta is useless, so real elapsed time is used, capped at 1/15 s
		// (about 0.067) so a long stall yields one short step.
		if (Time.timeScale < 0.001f)
		{
			_deltaTime = Mathf.Min(1.0f / 15.0f, (float)(realTimeNow - lastRealTime));
		}
		else
		{
			// Undoes scaling: at timeScale 0.5 a Time.deltaTime of 0.01 gives 0.02.
			_deltaTime = Time.deltaTime / Time.timeScale;
		}
		
		lastRealTime = realTimeNow;
	}
}
