/*
 * Internal interfaces between the banner API and a platform implementation. One drives the native
 * banner view: create, load, show, hide, destroy. The other is the callback set through which
 * native code reports ad events.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
        void LoadAd(AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }
    internal interface IAdListener
    {
        void FireAdLoaded();
        /// <summary>
        /// A failed load reports its reason as a message string.
        /// </summary>
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }
}
