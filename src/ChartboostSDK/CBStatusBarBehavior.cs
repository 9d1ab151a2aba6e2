/*
 * Chartboost choices for how ads treat the device status bar, fixed at 0, 1 and 2.
 */
namespace ChartboostSDK
{
    public enum CBStatusBarBehavior
    {
        Ignore = 0,
        RespectButtons = 1,
        Respect = 2
    }
}
