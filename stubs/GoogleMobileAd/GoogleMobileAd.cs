// Stand-in for the ad plug-in's GoogleMobileAd: an ad service that shows no real ad and only
// logs each call.
using UnityEngine;

public class GoogleMobileAdController
{
	public event System.Action OnInterstitialLoaded;
	public event System.Action OnInterstitialOpened;

	internal void RaiseInterstitialLoaded ()
	{
		if (OnInterstitialLoaded != null) OnInterstitialLoaded();
	}

	internal void RaiseInterstitialOpened ()
	{
		if (OnInterstitialOpened != null) OnInterstitialOpened();
	}
}

public static class GoogleMobileAd
{
	public static readonly GoogleMobileAdController controller = new GoogleMobileAdController();

	// Set by Init.
	public static bool IsInited { get; private set; }

	static bool interstitialLoaded;

	public static void Init ()
	{
		IsInited = true;
		Debug.Log("GoogleMobileAd: Init");
	}

	public static void SetBannersUnitID (string android, string ios, string wp8)
	{
		Debug.Log("GoogleMobileAd: banner unit ids " + android + ", " + ios + ", " + wp8);
	}

	public static void SetInterstisialsUnitID (string android, string ios, string wp8)
	{
		Debug.Log("GoogleMobileAd: interstitial unit ids " + android + ", " + ios + ", " + wp8);
	}

	public static void AddTestDevice (string deviceId)
	{
		Debug.Log("GoogleMobileAd: test device " + deviceId);
	}

	public static GoogleMobileAdBanner CreateAdBanner (TextAnchor anchor, GADBannerSize size)
	{
		return new GoogleMobileAdBanner(anchor, size);
	}

	public static void LoadInterstitialAd ()
	{
		Debug.Log("GoogleMobileAd: interstitial loaded");
		interstitialLoaded = true;
		controller.RaiseInterstitialLoaded();
	}

	// Opens the loaded interstitial, if any; it is then no longer loaded.
	public static void ShowInterstitialAd ()
	{
		if (!interstitialLoaded)
		{
			Debug.Log("GoogleMobileAd: no interstitial loaded");
			return;
		}
		Debug.Log("GoogleMobileAd: interstitial opened");
		interstitialLoaded = false;
		controller.RaiseInterstitialOpened();
	}
}
