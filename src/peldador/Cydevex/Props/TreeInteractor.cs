/*
 * A component with no members: every character carries one, so trees can tell a character that
 * walks by or behind them from anything else.
 */
using UnityEngine;

namespace peldador.Cydevex.Props
{
	public class TreeInteractor : MonoBehaviour
	{
	}
}
