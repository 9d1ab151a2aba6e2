/*
 * Stores the main character's base stats and applies the global StatChanger on every read.
 * StartingLife adds MainCharLifeIncrement, and each velocity getter multiplies by
 * MainCharVelocityMultiplier, while every setter stores only the raw base value. Because the
 * getters dereference StatChanger.Instance, StatChanger.Reset must have run before any of them is
 * read. A later change to a modifier shows on the next read without setting anything again. The
 * active fishing rod configuration is looked up by the rod skin currently selected in the
 * inventory.
 */
namespace peldador.Cydevex.Configurations {
	using peldador.Cydevex.Inventory;
	using System.Collections.Generic;
	using UnityEngine;

	public class MainCharacterConfiguration : CharacterConfiguration
, IFishingRodOwnerConfiguration
{
    private int _mStartingLife;
    private float _mStartingWalkVelocity;
    private float _mMaximumVelocity;
    private float _mMaximumVelocityWhenFishing;
    private float _mPoisonedMaximumVelocity;
    private float _mPoisonedVelocityWhenFishing;
    /// <summary>
    /// Example: a base of 3 with an increment of 2 reads as 5, while the stored value stays 3.
    /// </summary>
    public int StartingLife
    {
        get
        {
            return _mStartingLife + StatChanger.Instance.MainCharLifeIncrement;
        }
        set
        {
            _mStartingLife = value;
        }
    }
    public float StartingWalkVelocity
    {
        get
        {
            return _mStartingWalkVelocity * StatChanger.Instance.MainCharVelocityMultiplier;
        }
        set
        {
            _mStartingWalkVelocity = value;
        }
    }
    /// <summary>
    /// Example: a base of 200 with a multiplier of 1.5 reads as 300; setting the property again
    /// stores 200, not 300.
    /// </summary>
    public float MaximumVelocity
    {
        get
        {
            return _mMaximumVelocity * StatChanger.Instance.MainCharVelocityMultiplier;
        }
        set
        {
            _mMaximumVelocity = value;
        }
    }
    public float MaximumVelocityWhenFishing
    {
        get
        {
            return _mMaximumVelocityWhenFishing * StatChanger.Instance.MainCharVelocityMultiplier;
        }
        set
        {
            _mMaximumVelocityWhenFishing = value;
        }
    }
    public float PoisonedMaximumVelocity
    {
        get
        {
            return _mPoisonedMaximumVelocity * StatChanger.Instance.MainCharVelocityMultiplier;
        }
        set
        {
            _mPoisonedMaximumVelocity = value;
        }
    }
    public float PoisonedVelocityWhenFishing
    {
        get
        {
            return _mPoisonedVelocityWhenFishing * StatChanger.Instance.MainCharVelocityMultiplier;
        }
        set
        {
            _mPoisonedVelocityWhenFishing = value;
        }
    }
    public float AccelerationTime { get; set; }
    public float DeccelerationTime { get; set; }
    public float InvulnerabilityTime { get; set; }
    public float LevelFinishedAnimationTime { get; set; }
    public Dictionary<FishingRodSkins, FishingRodConfiguration> FishingRodConfigurations { get; set; }
    /// <summary>
    /// Indexes the dictionary with the selected skin, so a skin without an entry throws
    /// KeyNotFoundException.
    /// </summary>
    public FishingRodConfiguration FishingRodConfiguration
    {
        get
        {
            return FishingRodConfigurations[InventoryManager.Datasource.SelectedFishingRodSkin];
        }
    }
    public HookConfiguration HookConfiguration { get; set; }
}
}
