/*
 * Collects the spiked traps among this object's children once in Awake and switches all of them
 * together, remembering the last state that was requested.
 */
using peldador.Cydevex.Traps;
using UnityEngine;

namespace peldador.Cydevex.Characters.Bosses
{
	public class CydevexTrapGroup : MonoBehaviour
	{
		private CydevexSpikedTrap[] mTraps;

		private bool _mIsActivated;

		// GETTERS
		public bool GetActivated()
		{
			// Returns false until SetActivated is first called.
			return _mIsActivated;
		}

		// SETTERS
		public void SetActivated(bool value, float speed = 1)
		{
			_mIsActivated = value;

			// Every trap gets the same value and speed, and the speed defaults to 1.
			foreach (CydevexSpikedTrap trap in mTraps)
				trap.SetSpikesActivation(value, speed);
		}

		// Use this for initialization
		private void Awake()
		{
			mTraps = GetComponentsInChildren<CydevexSpikedTrap>();
		}
	}
}
