/*
 * Awake initializes the ad and analytics singletons, loads the Game scene, enables immersive mode
 * and keeps the screen awake.
 */
using UnityEngine;

public class InitGame : MonoBehaviour {

	void Awake(){
		ADManger.inter.Init();
		UMengManger.inter.Init();
		Application.LoadLevel("Game");

		AN_ImmersiveModeProxy.enableImmersiveMode();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
