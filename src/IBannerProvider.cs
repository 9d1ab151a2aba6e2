/// <summary>
/// Contract for an ad source that can show and hide a banner, report whether it is visible, and
/// report a priority.
/// </summary>
public interface IBannerProvider : IAdProvider
{
    void ShowBanner();
    void HideBanner();
    bool IsBannerShown();
    int GetBannerPriority();
}
