/*
 * Base for damaging traps: reads damage from a table keyed by runtime type and applies hits,
 * counting trap kills toward an achievement.
 */
using peldador.Cydevex.Characters;
using peldador.Cydevex.Characters.Enemies;
using peldador.Cydevex.Configurations;
using peldador.Cydevex.GamingSocialNetwork;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public abstract class Trap : MonoBehaviour
	{
		public abstract Vector3 AnchorPoint
		{
			get;
		}

		public int Damage
		{
			get
			{
				// Looked up by the concrete subclass type, so each trap class must be registered
				// in TrapsConfigurations.
				var config = TrapsConfigurations.GetTrapConfiguration<TrapConfiguration>(GetType());
				return config.Damage;
			}
		}

		protected void HurtCharacter(Character character, Collider referenceCollider)
		{
			character.OnTrapHit(this, referenceCollider);

			// Only enemies killed by this hit count, and the counter stops at 30, so the
			// achievement is reported once, when it reaches 30.
			if ((character is BaseEnemy) && character.IsDead)
			{
				int trapKills = SaveManager.GetNumberOfTrapKills();
				if (trapKills < 30)
				{
					trapKills++;
					SaveManager.SetNumberOfTrapKills(trapKills);

					if (trapKills >= 30)
					{
						SocialNetwork.ReportAchievement(Achievements.Achievement20);
					}
				}
			}
		}
	}
}
