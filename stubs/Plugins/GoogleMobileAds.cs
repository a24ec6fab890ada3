// Stand-in for the Google Mobile Ads plug-in's API classes that src/GoogleMobileAds lacks: no ad network,
// a load succeeds at once and a shown interstitial is closed at once, as if by the player.
using System;

#pragma warning disable 67

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class InterstitialAd
	{
		bool loaded;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) {}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		public void Destroy() { loaded = false; }

		public void Show()
		{
			loaded = false;
			Console.WriteLine("Ads: interstitial ad shown");
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}
	}

	public class BannerView
	{
		bool shown;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdClosed;

		public BannerView(string adUnitId, AdSize size, AdPosition position) {}

		public void LoadAd(AdRequest request)
		{
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			shown = true;
			Console.WriteLine("Ads: banner shown");
		}

		public void Hide()
		{
			shown = false;
			Console.WriteLine("Ads: banner hidden");
		}
	}
}
