/*
 * Starts Umeng analytics through a singleton that is created on first access, using an app key and
 * channel chosen by platform, then begins a level named "Start" in its game analytics.
 */
using UnityEngine;

public class UMengManger : MonoBehaviour {

	private static UMengManger _inter;
	public static UMengManger inter{
		get{
			if(_inter == null){
				GameObject go = new GameObject();
				go.AddComponent<UMengManger>();
				DontDestroyOnLoad(go);
				_inter = go.GetComponent<UMengManger>();
			}
			
			return _inter;
		}
	}

	private string androidID = "YOUR_ANDROID_APP_KEY";
	
	private string iosID = "YOUR_IOS_APP_KEY";
	
	public void Init(){
		// The iOS key and the App Store channel apply on every platform except Android, including
		// the editor.
		string appKey = iosID;
		string channeID = "App Store";
		
		if(Application.platform == RuntimePlatform.Android){
			appKey = androidID;
			channeID = "Google Play";
		}
		
		Umeng.Analytics.StartWithAppKeyAndChannelId (appKey, channeID);
		Umeng.Analytics.SetLogEnabled(true);	
		
		Umeng.GA.StartLevel("Start");
	}

	void Update () {
	
	}
}
