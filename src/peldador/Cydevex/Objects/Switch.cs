/*
 * A switch with an on/off value. Each change of value is told to the ISwitchListener of every
 * listener object (a gate, a remote turret...).
 */
using UnityEngine;

namespace peldador.Cydevex.Objects
{
	public class Switch : MonoBehaviour
	{
		[SerializeField]
		private GameObject[] _listeners = new GameObject[0];

		public bool Value { get; private set; }

		protected void SetValue(bool value)
		{
			if (Value == value)
			{
				return;
			}

			Value = value;

			foreach (GameObject lListenerObject in _listeners)
			{
				ISwitchListener lListener = lListenerObject != null ? lListenerObject.GetComponent<ISwitchListener>() : null;
				if (lListener != null)
				{
					lListener.OnSwitchValueChanged(this, value);
				}
			}
		}
	}
}
