// Stand-in for the Umeng analytics plug-in: sends nothing, only logs what it would send.
using UnityEngine;

namespace Umeng
{
	public static class Analytics
	{
		public static void StartWithAppKeyAndChannelId (string appKey, string channelId)
		{
			Debug.Log("Umeng: start, app key " + appKey + ", channel " + channelId);
		}

		public static void SetLogEnabled (bool value)
		{
			Debug.Log("Umeng: log enabled " + value);
		}
	}

	public static class GA
	{
		public static void StartLevel (string level)
		{
			Debug.Log("Umeng: start level " + level);
		}
	}
}
