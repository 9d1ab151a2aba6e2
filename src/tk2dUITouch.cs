/*
 * An immutable touch record that can be built from a Unity Touch or from five explicit values, so
 * input that is not a finger can be passed around in the same shape as finger input. All
 * properties have private setters, so values only ever come from the constructors.
 */
using UnityEngine;

// tk2dUITouch wraps UnityEngine.Touch, using better names and adding a MOUSE_POINTER_FINGER_ID for mouse-driven control
public struct tk2dUITouch
{
	/// <summary>
	/// Fixed id for callers to pass as _fingerId to the five-value constructor when the input comes
	/// from the mouse.
	/// </summary>
	public const int MOUSE_POINTER_FINGER_ID = 9999;

	public TouchPhase phase
	{
		get;
		private set;
	}
	
	public int fingerId
	{
		get;
		private set;
	}
	
	public Vector2 position
	{
		get;
		private set;
	}
	
	public Vector2 deltaPosition
	{
		get;
		private set;
	}
	
	public float deltaTime
	{
		get;
		private set;
	}
	
	public tk2dUITouch(TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime)
	{
		phase = _phase;
		fingerId = _fingerId;
		position = _position;
		deltaPosition = _deltaPosition;
		deltaTime = _deltaTime;
	}
	
	/// <summary>
	/// Copies each Touch field one to one, with no renaming of units or phases.
	/// </summary>
	public tk2dUITouch(Touch touch)
	{
		phase = touch.phase;
		fingerId = touch.fingerId;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
		deltaTime = touch.deltaTime;
	}
	
	public override string ToString()
	{
		// Joins the five values with commas in declaration order.
		return phase.ToString() + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime;
	}
}
