/*
 * Common base of the ad source contracts (interstitial, rewarded video, banner): AdsMediator takes a
 * list of providers and sorts them by which of those contracts each one fulfils.
 */
public interface IAdProvider
{
}
