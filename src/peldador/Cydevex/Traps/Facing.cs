namespace peldador.Cydevex.Traps
{
	/// <summary>
	/// Where a turret points on the ground plane: North is +Z and East is +X.
	/// </summary>
	public enum Facing
	{
		North,
		South,
		West,
		East
	}
}
