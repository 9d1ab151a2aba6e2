namespace peldador.Cydevex.Traps
{
	/// <summary>
	/// The fireball that fireball turrets shoot; its prefab is Resources/Prefabs/Traps/FireballTrapProjectile.
	/// </summary>
	public class FireballTrapProjectile : AbstractProjectile
	{
	}
}
