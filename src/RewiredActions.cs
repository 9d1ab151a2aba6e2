/*
 * Integer action ids for Rewired, split into a Default gameplay category and a UI category.
 * Rewired looks actions up by these numbers, so each value must match the id of the same action in
 * the Rewired Input Manager data; changing a number here does not change Rewired's mapping. The
 * ids are not contiguous, and ActionIdFieldInfo only labels each constant with its category and
 * display name.
 */
using Rewired.Dev;
using UnityEngine;

public static class RewiredActions
{
    [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Move Horizontal")]
    public const int Default_Move_Horizontal = 0;

    [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Move Vertical")]
    public const int Default_Move_Vertical = 1;

    [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Fishing Aim Horizontal")]
    public const int Default_Fishing_Aim_Horizontal = 2;

    [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Fishing Aim Vertical")]
    public const int Default_Fishing_Aim_Vertical = 3;

    [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Attack")]
    public const int Default_Attack = 4;

    /// <summary>
    /// Id 5 is skipped, so Aim is 6, not 5.
    /// </summary>
    [ActionIdFieldInfo(categoryName = "Default", friendlyName = "Aim")]
    public const int Default_Aim = 6;

    /// <summary>
    /// CancelCast belongs to Default but uses 23, higher than every UI id.
    /// </summary>
    [ActionIdFieldInfo(categoryName = "Default", friendlyName = "CancelCast")]
    public const int Default_CancelCast = 23;
    
    /// <summary>
    /// UI ids begin at 10; ids 7 to 9 are not used by either category.
    /// </summary>
    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Commit")]
    public const int UI_Commit = 10;

    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Back")]
    public const int UI_Back = 11;

    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Pause")]
    public const int UI_Pause = 12;
        
    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Up")]
    public const int UI_Up = 13;

    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Down")]
    public const int UI_Down = 14;

    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Right")]
    public const int UI_Right = 15;

    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Left")]
    public const int UI_Left = 16;

    /// <summary>
    /// Id 17 is skipped between UI_Left (16) and UI_TabBack (18).
    /// </summary>
    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "TabBack")]
    public const int UI_TabBack = 18;
  
    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "TabNext")]
    public const int UI_TabNext = 19;

    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "Settings")]
    public const int UI_Settings = 20;

    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "XToPlay")]
    public const int UI_XToPlay = 21;

    /// <summary>
    /// 22 is the highest UI id; only Default_CancelCast at 23 is higher.
    /// </summary>
    [ActionIdFieldInfo(categoryName = "UI", friendlyName = "AnyGamepadBtn")]
    public const int UI_AnyGamepadBtn = 22;
}
