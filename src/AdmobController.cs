/*
 * Wraps one Google Mobile Ads interstitial and one bottom smart banner behind static calls on a
 * lazily created singleton, whose constructor starts loading both. An interstitial is shown only
 * if it is already loaded; otherwise a new load starts only when the last one failed. Closing an
 * interstitial requests a fresh one, notifies "interstitialClosed" through ListenersHolder and
 * resumes the music paused before showing. The banner view is created once and reused.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class AdmobController {
	private static AdmobController instance;
	private InterstitialAd interstitial_;
	private AdRequest interstitialAdRequest_;
	private BannerView banner_;
	private AdRequest bannerAdRequest_;
	private bool lastInterstitialLoadFailed_;
	private bool lastBannerLoadFailed_;
	private bool bannerShouldShow_;
	
	private string interstitialAdID_ = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private string bannerAdID_ = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

	private AdmobController()
	{
		LoadNewInterstitialAd();
		LoadNewBannerAd();
	}
	private static AdmobController getInstance()
	{
		if (instance == null) {
			instance = new AdmobController();
		}
		return instance;
	}
	
	//Manage Interstitial
	private void LoadNewInterstitialAd()
	{
		lastInterstitialLoadFailed_ = false;
		// A new InterstitialAd object is built for every load, and the previous one destroyed.
		// Handlers are attached before LoadAd, so the load result is always caught.
		if (interstitial_ != null) {
			interstitial_.Destroy();
		}
		interstitial_ = new InterstitialAd(interstitialAdID_);
		interstitialAdRequest_ = new AdRequest.Builder().Build();
		interstitial_.AdLoaded += HandleInterstitialAdLoaded;
		interstitial_.AdFailedToLoad += HandleInterstitialAdFailedToLoad;
		interstitial_.AdClosed += HandleInterstitialAdClosed;
		interstitial_.LoadAd(interstitialAdRequest_);
	}
	private void LoadNewBannerAd()
	{
		// The view is created only once; later calls send a new request on the same view.
		if (banner_==null){
			bannerShouldShow_ = false;
			lastBannerLoadFailed_ = false;
			banner_ = new BannerView(bannerAdID_, AdSize.SmartBanner, AdPosition.Bottom);
			bannerAdRequest_ = new AdRequest.Builder().Build();
			
			banner_.AdLoaded += HandleBannerAdLoaded;
			banner_.AdFailedToLoad += HandleBannerAdFailedToLoad;
			banner_.AdClosed += HandleBannerAdClosed;
		}
		banner_.LoadAd(bannerAdRequest_);
	}
	
	//Interstitial Listeners
	public void HandleInterstitialAdLoaded(object sender, System.EventArgs args)
	{
	}
	
	public void HandleInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// Read by ShowInterstitialMethod. A reload is requested only after a failure, so a pending
		// load is never requested twice.
		lastInterstitialLoadFailed_ = true;
	}
	
	public void HandleInterstitialAdClosed(object sender, System.EventArgs args)
	{
		// Requests the next ad before notifying, so a follow-up show attempt finds a load already
		// under way.
		LoadNewInterstitialAd();
		ListenersHolder.Notify("interstitialClosed");
		AudioController.Instance.ResumeCurrentMusic();
	}
	
	//Banner Listeners
	public void HandleBannerAdLoaded(object sender, System.EventArgs args)
	{
	}
	
	public void HandleBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		lastBannerLoadFailed_ = true;
	}
	
	public void HandleBannerAdClosed(object sender, System.EventArgs args)
	{
	}
	
	//Public functions
	public static void Init()
	{
		getInstance();
	}
	public static bool ShowInterstitial()
	{
		return getInstance().ShowInterstitialMethod();
	}
	private bool ShowInterstitialMethod(){
		if(interstitial_.IsLoaded())
		{
			// Paired with ResumeCurrentMusic in HandleInterstitialAdClosed.
			AudioController.Instance.PauseCurrentMusic();
			interstitial_.Show();
			return true;
		}else{
			if(lastInterstitialLoadFailed_)
			{
				LoadNewInterstitialAd();
			}
			// False tells AdsController that no ad appeared, so its counters are left as they are.
			return false;
		}
	}
	public static void ShowBanner()
	{
		getInstance().ShowBannerMethod();
	}
	public static void HideBanner()
	{
		getInstance().HideBannerMethod();
	}
	private void ShowBannerMethod()
	{
		if (banner_!=null) {
			banner_.Show();
		}
	}
	private void HideBannerMethod()
	{
		if (banner_!=null) {
			banner_.Hide();
		}
	}
}
