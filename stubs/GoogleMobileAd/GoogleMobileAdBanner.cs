// Stand-in for the ad plug-in's GoogleMobileAdBanner: a banner that shows no real ad.
using UnityEngine;

public class GoogleMobileAdBanner
{
	public bool IsOnScreen { get; private set; }
	public int height { get; private set; }

	// Shown when created.
	public GoogleMobileAdBanner (TextAnchor anchor, GADBannerSize size)
	{
		height = size == GADBannerSize.LARGE_BANNER ? 100 : 50;
		IsOnScreen = true;
		Debug.Log("GoogleMobileAd: banner " + size + " at " + anchor);
	}

	public void Show ()
	{
		IsOnScreen = true;
		Debug.Log("GoogleMobileAd: banner shown");
	}

	public void Hide ()
	{
		IsOnScreen = false;
		Debug.Log("GoogleMobileAd: banner hidden");
	}
}
