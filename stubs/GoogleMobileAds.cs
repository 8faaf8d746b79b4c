// Stand-in for Google's mobile-ads plugin (GoogleMobileAds.Api), an ad service that can't be had
// here: no ad network is asked; a load makes the ad ready at once, a show prints that it showed.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd {
		private readonly string m_adUnitId;
		private bool m_loaded;

		public InterstitialAd(string adUnitId) {
			m_adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			m_loaded = true;
			Console.WriteLine("Ad loaded: " + m_adUnitId);
		}

		public bool IsLoaded() => m_loaded;

		/// <summary>
		/// The ad is used up once shown.
		/// </summary>
		public void Show() {
			m_loaded = false;
			Console.WriteLine("Ad shown: " + m_adUnitId);
		}
	}
}
