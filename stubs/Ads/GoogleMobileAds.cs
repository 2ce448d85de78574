// Stand-in for the Google Mobile Ads plug-in (namespace GoogleMobileAds.Api): no ad is fetched or drawn; where one
// would appear or go, a line is written on the console.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Bottom }

	// A loaded banner shows, as AdMob's does.
	public class BannerView {
		public BannerView(string adUnitId, AdSize size, AdPosition position) {}
		public void LoadAd(AdRequest request) { Show(); }
		public void Show() { Console.WriteLine("[ad] banner shown"); }
		public void Hide() { Console.WriteLine("[ad] banner hidden"); }
	}

	public class InterstitialAd {
		bool loaded;
		public InterstitialAd(string adUnitId) {}
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void Show() { Console.WriteLine("[ad] interstitial"); }
		public void Destroy() { loaded = false; }
	}
}
