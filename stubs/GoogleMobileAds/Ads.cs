// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad ever loads, so no event ever fires.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		/// <summary>
		/// Handlers are discarded, so this never fires; the real SDK raises it when a banner loads.
		/// </summary>
		public event EventHandler<EventArgs> OnAdLoaded { add { } remove { } }

		public void LoadAd(AdRequest request) { }
		public void Show() { }
		public void Hide() { }
		public void Destroy() { }
	}

	public class InterstitialAd
	{
		public InterstitialAd(string adUnitId) { }

		public event EventHandler<EventArgs> OnAdClosed { add { } remove { } }

		public void LoadAd(AdRequest request) { }
		public void Destroy() { }
	}
}
