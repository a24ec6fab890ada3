/*
 * Internal interface a platform implementation provides to create, load, query, show and destroy
 * one native interstitial, plus purchase-listener setup.
 */
using System;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
        Boolean IsLoaded();
        void ShowInterstitial();
        void DestroyInterstitial();

        /// <summary>
        /// Also passes the listener and Android key.
        /// </summary>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}
