/*
 * The four directions of the map (x grows to the east, z to the north), as flags so that a
 * diagonal is two of them together (North | East).
 */
using System;

namespace peldador.Cydevex
{
	[Flags]
	public enum Direction
	{
		None = 0,
		North = 1,
		South = 2,
		East = 4,
		West = 8
	}
}
