namespace peldador.Cydevex.Traps
{
	/// <summary>
	/// The spike that spike turrets shoot; its prefab is Resources/Prefabs/Traps/SpikeProjectile.
	/// </summary>
	public class SpikeProjectile : AbstractProjectile
	{
	}
}
