namespace peldador.Cydevex.Configurations {
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// A boss's life, the camera offset while it is fought and its attacks, keyed by the boss's attack type.
	/// </summary>
	public class BossConfiguration : CharacterConfiguration {

		public int Life { get; set; }

		public Vector3 CameraFocusOffset { get; set; }

		public Dictionary<object, AttackConfiguration> AttackConfigurations { get; set; }

		/// <summary>
		/// An attack type that is not registered throws KeyNotFoundException, and a stored entry that is
		/// not a T fails the cast.
		/// </summary>
		public T GetAttackConfiguration<T>(object attackType) where T : AttackConfiguration {
			return (T) AttackConfigurations[attackType];
		}

	}
}
