/*
 * Chartboost reasons an ad click failed, numbered 0 to 3 in declaration order.
 */
namespace ChartboostSDK
{
    public enum CBClickError
    {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal
    }
}
