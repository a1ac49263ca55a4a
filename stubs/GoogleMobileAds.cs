// Stand-in for Google Mobile Ads (an ad service, not rebuilt here): no ad loads, so an interstitial
// that is asked for is never shown; the request is printed.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class InterstitialAd {
		public bool IsLoaded() { return false; }
	}
}

public class GoogleMobileAdsImplement : MonoBehaviour {
	GoogleMobileAds.Api.InterstitialAd interstitial = new GoogleMobileAds.Api.InterstitialAd();

	public void ShowInterstitial() { Host.Print("ads: interstitial asked for, " + (interstitial.IsLoaded() ? "shown" : "none shown")); }
}
