/*
 * A component with no members: every character carries one, so bushes can tell a character that
 * walks through them from anything else.
 */
using UnityEngine;

namespace peldador.Cydevex.Props
{
	public class BushInteractor : MonoBehaviour
	{
	}
}
