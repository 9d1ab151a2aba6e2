namespace peldador.Cydevex.Configurations {
	/// <summary>
	/// Base of a boss attack's configuration; the damage is what the attack deals to the main character.
	/// </summary>
	public class AttackConfiguration {

		public int Damage { get; set; }

	}
}
