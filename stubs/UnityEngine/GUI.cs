// Stand-in for the Unity engine: the immediate-mode GUI, with setters of the stand-in's own for the
// host (a clicked button, typed text, a slider's value). Nothing is drawn. Also WWW.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public class GUILayoutOption { }

	public static class GUI
	{
		static GUISkin _skin, defaultSkin = new GUISkin();
		static string clicked, typed;
		static float?[] sliders = new float?[8];
		static int sliderIndex;

		// Set to null, it gives the default skin.
		public static GUISkin skin { get { return _skin ?? defaultSkin; } set { _skin = value; } }

		// The stand-in's own setters: each holds for the next frame.
		public static void Click(string text) { clicked = text; }
		public static void Type(string text) { typed = text; }
		public static void SetSlider(int index, float value) { sliders[index] = value; }

		internal static void EndFrame()
		{
			clicked = typed = null;
			sliders = new float?[8];
			sliderIndex = 0;
		}

		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static bool Button(Rect position, string text) { return Pressed(text); }
		public static string TextField(Rect position, string text) { return typed ?? text; }

		internal static bool Pressed(string text) { return clicked == text; }
		internal static float Slider(float value)
		{
			float? set = sliderIndex < sliders.Length ? sliders[sliderIndex] : null;
			sliderIndex++;
			return set ?? value;
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void Label(string text) { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
		public static float HorizontalSlider(float value, float leftValue, float rightValue) { return GUI.Slider(value); }
	}

	// Reads a file:// or http:// URL in the background.
	public class WWW : IDisposable
	{
		Task<byte[]> download;

		public WWW(string url)
		{
			download = url.StartsWith("file://")
				? Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath))
				: new HttpClient().GetByteArrayAsync(url);
		}

		public bool isDone { get { return download.IsCompleted; } }

		// The download is a managed task: nothing native to release.
		public void Dispose() { }

		public string error
		{
			get { return download.IsFaulted ? download.Exception.InnerException.Message : null; }
		}

		// Sized from the PNG header; no pixels are kept.
		public Texture2D texture
		{
			get
			{
				byte[] b = download.Result;
				if (b.Length < 24) return new Texture2D(8, 8);
				return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
			}
		}
	}
}
