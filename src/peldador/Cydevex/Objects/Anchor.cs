/*
 * A point the hook holds on to and the main character travels to (a hatch). Arrived is raised when
 * a character travelling on the hook reaches it.
 */
using System;
using peldador.Cydevex.Characters;
using UnityEngine;

namespace peldador.Cydevex.Objects
{
	public class Anchor : MonoBehaviour
	{
		public event Action<Anchor, Character> Arrived;

		public void OnCharacterArrived(Character character)
		{
			if (Arrived != null)
			{
				Arrived(this, character);
			}
		}
	}
}
