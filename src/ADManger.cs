using UnityEngine;
using UMGameAnalyticsSDK;

public class ADManger : MonoBehaviour {

	private static string androidBanner = "YOUR_ANDROID_BANNER_UNIT_ID";
	private static string androidInterstitial = "YOUR_ANDROID_INTERSTITIAL_UNIT_ID";

	private static string iosBanner = "YOUR_IOS_BANNER_UNIT_ID";
	private static string iosInterstitial = "YOUR_IOS_INTERSTITIAL_UNIT_ID";

	private static System.DateTime showDate = new System.DateTime(2014, 8, 18);

	private bool IsInterstisialsAdReady = false;

	private GoogleMobileAdBanner banner1;

	private static ADManger _inter;

	public static int ADHight
	{
		get
		{
			if(inter.banner1 == null)
			{
				return 0;
			}
			if(!inter.banner1.IsOnScreen)
			{
				return 0;
			}
			var hight = inter.banner1.height * 720 / Screen.height;
			return hight;
		}
	}

	public static string getAdmobBannerId {
		get {
			var str = string.Empty;
			#if UNITY_ANDROID
			str = androidBanner;
			#elif UNITY_IOS
			str = iosBanner;
			#endif
			return str;
		}
	}


	public static ADManger inter
	{
		get
		{
			if (_inter == null)
			{
				GameObject go = new GameObject();
				go.AddComponent<ADManger>();
				DontDestroyOnLoad(go);
				_inter = go.GetComponent<ADManger>();
			}
			return _inter;
		}
	}

	public void Init()
	{
		if(!isShowDate)
		{
			return;
		}

		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("Not Reachable");
			return;
		}
		Debug.Log("InitAD");
		GoogleMobileAd.Init();
		GoogleMobileAd.SetBannersUnitID(androidBanner, iosBanner, "");
		GoogleMobileAd.SetInterstisialsUnitID(androidInterstitial, iosInterstitial, "");
		GoogleMobileAd.AddTestDevice("YOUR_TEST_DEVICE_ID");
		GoogleMobileAd.controller.OnInterstitialLoaded += OnInterstisialsLoaded;
		GoogleMobileAd.controller.OnInterstitialOpened += OnInterstisialsOpen;
		banner1 = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
		GoogleMobileAd.LoadInterstitialAd();
	}

	void OnLevelWasLoaded()
	{
		if(banner1 == null)
		{
			Init();
		}
	}

	public static void ShowInterstitial()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("Not Reachable");
			return;
		}
		if(inter.IsInterstisialsAdReady)
		{
			GoogleMobileAd.ShowInterstitialAd();
		}
		GoogleMobileAd.LoadInterstitialAd();
	}

	public static void Hide()
	{
		if(inter.banner1 != null)
		{
			inter.banner1.Hide();
		}
	}
	public static void Show()
	{
		if(inter.banner1 != null)
		{
			inter.banner1.Show();
		}
	}

	void OnInterstisialsLoaded()
	{
		IsInterstisialsAdReady = true;
	}

	void OnInterstisialsOpen()
	{
		IsInterstisialsAdReady = false;
	}

	public static bool isShowDate
	{
		get
		{
			var now = System.DateTime.Now;
			if(System.DateTime.Compare(showDate, now) <= 0)
			{
				Debug.Log("Is Show AD Date.");
				return true;
			}
			return false;
		}
	}
	
}
