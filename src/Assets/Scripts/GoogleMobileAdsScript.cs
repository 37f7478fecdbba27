// Stand-in for the game's AdMob wrapper: no ad is requested or shown; each call only logs what was asked.
using UnityEngine;

public static class GoogleMobileAdsScript {

	public static void ShowBanner () {
		Debug.Log ("GoogleMobileAdsScript: ShowBanner asked; no ad shown");
	}

	public static void HideBanner () {
		Debug.Log ("GoogleMobileAdsScript: HideBanner asked");
	}

	public static void RequestInterstitial () {
		Debug.Log ("GoogleMobileAdsScript: RequestInterstitial asked; no ad requested");
	}

	public static void ShowInterstitial () {
		Debug.Log ("GoogleMobileAdsScript: ShowInterstitial asked; no ad shown");
	}
}
