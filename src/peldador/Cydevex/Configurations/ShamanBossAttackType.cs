/*
 * Shaman boss attack kinds, the keys of its attack configurations.
 */
namespace peldador.Cydevex.Configurations {
	public enum ShamanBossAttackType {
		Ranged,
		AreaRanged
	}
}
