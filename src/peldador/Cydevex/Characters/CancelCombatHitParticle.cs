/*
 * A component with no members, so adding it to an object adds no behaviour of its own.
 */
using UnityEngine;

namespace peldador.Cydevex.Characters
{
	public class CancelCombatHitParticle : MonoBehaviour
	{
	}
}
