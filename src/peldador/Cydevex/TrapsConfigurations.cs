/*
 * Static table of per-type trap settings, filled once when the class is first used; every
 * registered type deals 1 damage.
 */
using System;
using System.Collections.Generic;
using peldador.Cydevex.Configurations;
using peldador.Cydevex.Traps;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TrapsConfigurations : MonoBehaviour
	{
		private static Dictionary<Type, TrapConfiguration> _sConfigurations;

		static TrapsConfigurations()
		{
			_sConfigurations = new Dictionary<Type, TrapConfiguration>
				{
					{ typeof(TimedSpikedTrap), new TrapConfiguration { Damage = 1 } },
					{ typeof(SensitiveSpikedTrap), new TrapConfiguration { Damage = 1 } },
					{ typeof(SpikeProjectile), new TrapConfiguration { Damage = 1 } },
					{ typeof(FireballTrapProjectile), new TrapConfiguration { Damage = 1 } },
					{ typeof(CydevexSpikedTrap), new TrapConfiguration { Damage = 1 } },
					{ typeof(RotatoryTrap), new TrapConfiguration { Damage = 1 } },
					{ typeof(MovingSpikedBlock), new TrapConfiguration { Damage = 1 } }
				};
		}

		/// <summary>
		/// A type that is not registered throws KeyNotFoundException, and a stored entry that is
		/// not a T fails the cast.
		/// </summary>
		public static T GetTrapConfiguration<T>(Type trap) where T : TrapConfiguration
		{
			return (T) _sConfigurations[trap];
		}
	}
}
