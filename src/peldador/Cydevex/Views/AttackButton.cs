/*
 * Empty component with no members or behaviour.
 */
using peldador.Utils;
using UnityEngine;

namespace peldador.Cydevex.Views
{
	public class AttackButton : MonoBehaviour 
	{
	}
}
