namespace peldador.Cydevex.Configurations {
	/// <summary>
	/// The names double as the boss's animator states that start each attack.
	/// </summary>
	public enum CydevexBossAttackType {
		TrapManagement,
		ExplosiveOrb,
		DeathRay,
		PingPong
	}
}
