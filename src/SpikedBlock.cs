/*
 * Empty component: its Start and Update hooks do nothing.
 */
using peldador.Utils.Pause;
using UnityEngine;

public class SpikedBlock : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
