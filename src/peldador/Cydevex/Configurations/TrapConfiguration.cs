/*
 * Trap settings, holding only the damage a trap deals.
 */
namespace peldador.Cydevex.Configurations {
	using UnityEngine;

	public class TrapConfiguration {

		public int Damage { get; set; }

	}
}
