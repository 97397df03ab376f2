// Stand-in for the Unity engine: Input, Time, Screen, Application and Debug, with setters of the
// stand-in's own for the host (the player's keys, buttons, axes and touches).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Tab, Space, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, G, I, M, O, LeftControl }

	public static class Input
	{
		// Keys and buttons go by name: a KeyCode's name, or a button's ("Jump", "Sprint").
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>();
		static HashSet<string> pressedForFrame = new HashSet<string>();
		static HashSet<int> mouseHeld = new HashSet<int>();
		static HashSet<int> mouseDown = new HashSet<int>();
		static HashSet<int> mouseUp = new HashSet<int>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static int touchCount;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }

		// The stand-in's own setters: each takes effect in the next frame.
		public static void Press(string key) { Hold(key); pressedForFrame.Add(key); }
		public static void Hold(string key) { if (held.Add(key)) down.Add(key); }
		public static void Let(string key) { held.Remove(key); }
		public static void SetMouseButton(int button, bool isDown)
		{
			if (isDown && mouseHeld.Add(button)) mouseDown.Add(button);
			if (!isDown && mouseHeld.Remove(button)) mouseUp.Add(button);
		}
		// Kept until changed.
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void EndFrame()
		{
			down.Clear();
			mouseDown.Clear();
			mouseUp.Clear();
			foreach (string key in pressedForFrame) held.Remove(key);
			pressedForFrame.Clear();
			touchCount = 0;
		}

		internal static void Clear()
		{
			EndFrame();
			held.Clear();
			mouseHeld.Clear();
			axes.Clear();
		}
	}

	public static class Time
	{
		// A fixed 1/60 s a frame.
		public static float deltaTime { get { return 1f / 60; } }
		public static float time { get; internal set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool lockCursor;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { LinuxEditor, Android, IPhonePlayer }

	public static class Application
	{
		public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		public static bool isEditor { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// The level is loaded at the end of the frame.
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}
}
