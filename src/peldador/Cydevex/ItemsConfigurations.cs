/*
 * Static table of what each equippable item changes in the stats, filled once when the class is
 * first used, on the pattern of TrapsConfigurations. The default items change nothing.
 */
using System.Collections.Generic;
using peldador.Cydevex.Configurations;
using peldador.Cydevex.Inventory;

namespace peldador.Cydevex
{
	public static class ItemsConfigurations
	{
		private static Dictionary<MainCharacterSkins, StatConfiguration> _sMainCharacterSkinConfigurations;
		private static Dictionary<HookSkins, StatConfiguration> _sHookSkinConfigurations;

		static ItemsConfigurations()
		{
			_sMainCharacterSkinConfigurations = new Dictionary<MainCharacterSkins, StatConfiguration>
				{
					{ MainCharacterSkins.Default, new StatConfiguration(statChanger => { }) },
					// Enemies notice the disguised character from nearer.
					{ MainCharacterSkins.Disguise, new StatConfiguration(statChanger => statChanger.EnemyRangeMultiplier *= 0.7f) },
					{ MainCharacterSkins.Armor, new StatConfiguration(statChanger => statChanger.MainCharLifeIncrement += 1) },
					{ MainCharacterSkins.Speed, new StatConfiguration(statChanger => statChanger.MainCharVelocityMultiplier *= 1.25f) }
				};

			_sHookSkinConfigurations = new Dictionary<HookSkins, StatConfiguration>
				{
					{ HookSkins.Default, new StatConfiguration(statChanger => { }) },
					{ HookSkins.Range, new StatConfiguration(statChanger => statChanger.HookDistanceMultiplier *= 1.5f) },
					{ HookSkins.Speed, new StatConfiguration(statChanger => statChanger.HookTravelTimeMultiplier *= 0.7f) },
					{ HookSkins.Area, new StatConfiguration(statChanger => statChanger.HookColliderSizeMultiplier *= 1.5f) }
				};
		}

		public static StatConfiguration GetStatConfiguration(MainCharacterSkins skin)
		{
			return _sMainCharacterSkinConfigurations[skin];
		}

		public static StatConfiguration GetStatConfiguration(HookSkins skin)
		{
			return _sHookSkinConfigurations[skin];
		}
	}
}
