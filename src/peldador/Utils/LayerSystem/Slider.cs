/*
 * A value from 0 to 1 chosen along the slider's collider: its left edge is 0, its right edge 1. A
 * touch that begins on the collider (seen through the layer's camera) holds the slider until that
 * finger is lifted, and the value follows the finger's x. The thumb, if any, is kept at the value.
 * Setting the value, by touch or by code, raises ValueChanged.
 */
using System;
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
	[RequireComponent(typeof(Collider))]
	public class Slider : MonoBehaviour
	{
		private const int NO_FINGER_ID = -1;

		[SerializeField]
		private Transform _thumb;

		[SerializeField]
		private float _selectedValue = 1f;

		private int mFingerId = NO_FINGER_ID;

		public event Action<Slider> ValueChanged;

		public float SelectedValue
		{
			get { return _selectedValue; }
			set
			{
				_selectedValue = Mathf.Clamp01(value);
				if (_thumb != null)
				{
					Bounds bounds = GetComponent<Collider>().bounds;
					_thumb.position = new Vector3(Mathf.Lerp(bounds.min.x, bounds.max.x, _selectedValue), _thumb.position.y, _thumb.position.z);
				}
				if (ValueChanged != null)
				{
					ValueChanged(this);
				}
			}
		}

		public bool OnTouch(Vector3 screenPosition, InputManager.TouchPhases touchPhase, int fingerId)
		{
			Ray ray = GetComponentInParent<Camera>().ScreenPointToRay(screenPosition);
			switch (touchPhase)
			{
				case InputManager.TouchPhases.Began:
					if (mFingerId != NO_FINGER_ID || !IsHit(ray))
					{
						return false;
					}
					mFingerId = fingerId;
					SetValueAt(ray.origin.x);
					return true;
				case InputManager.TouchPhases.Moved:
					if (fingerId != mFingerId)
					{
						return false;
					}
					SetValueAt(ray.origin.x);
					return true;
				case InputManager.TouchPhases.Ended:
					if (fingerId != mFingerId)
					{
						return false;
					}
					mFingerId = NO_FINGER_ID;
					return true;
			}
			return false;
		}

		private bool IsHit(Ray ray)
		{
			Collider collider = GetComponent<Collider>();
			foreach (RaycastHit hit in Physics.RaycastAll(ray))
			{
				if (hit.collider == collider)
				{
					return true;
				}
			}
			return false;
		}

		private void SetValueAt(float worldX)
		{
			Bounds bounds = GetComponent<Collider>().bounds;
			SelectedValue = (worldX - bounds.min.x) / (bounds.max.x - bounds.min.x);
		}
	}
}
