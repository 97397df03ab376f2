// The start: plays the engine's part. It builds the first scene (or the one named on the command
// line), then reads a player's input from standard input, one command a line, each command for the
// next frame. See README.md for the commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.LoadScene(args.Length > 0 ? args[0] : "Init");
		string line;
		while ((line = Console.ReadLine()) != null && Run(line)) { }
	}

	// Gives one command's input to the next frame and runs it; false at "quit".
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split(' ');
		string rest = line.Trim().Substring(w[0].Length).Trim();
		int frames = 1;
		switch (w[0])
		{
			case "": return true;
			case "quit": return false;
			case "key": Input.Press(rest); break;
			case "hold": Input.Hold(rest); break;
			case "let": Input.Let(rest); break;
			case "mouse": Input.SetMouseButton(int.Parse(w[1]), w[2] == "down"); break;
			case "axis": Input.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')), Number(w[w.Length - 1])); break;
			case "click":
				GameObject button = GameObject.Find(rest);
				if (button != null) { button.SendMessage("OnClick"); Input.touchCount = 1; }
				else GUI.Click(rest);
				break;
			case "drag": GameObject.Find(w[1]).SendMessage("OnDrag", new Vector2(Number(w[2]), Number(w[3]))); Input.touchCount = 1; break;
			case "lift": GameObject.Find(w[1]).SendMessage("OnPress", false); Input.touchCount = 1; break;
			case "type": GUI.Type(rest); break;
			case "slider": GUI.SetSlider(int.Parse(w[1]), Number(w[2])); break;
			case "wait": frames = int.Parse(w[1]); break;
			default:
				Console.WriteLine("Unknown command: " + line);
				return true;
		}
		Engine.Frames(frames);
		return true;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
