// Stand-in for the Android Native plug-in's AN_ImmersiveModeProxy: there is no device here, so it
// only logs.
using UnityEngine;

public static class AN_ImmersiveModeProxy
{
	public static void enableImmersiveMode ()
	{
		Debug.Log("AndroidNative: immersive mode enabled");
	}
}
