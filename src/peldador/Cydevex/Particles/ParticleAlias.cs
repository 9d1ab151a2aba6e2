namespace peldador.Cydevex.Particles
{
	/// <summary>
	/// The shared particle effects; the names double as the effects' prefab names under Prefabs/Particles.
	/// </summary>
	public enum ParticleAlias
	{
		ShamanBossConjuringExplosion,
		HeartCollected,
		TurretShotSmoke,
		StoneHit
	}
}
