using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene as the start does, with a fresh engine and a data folder of the test's own, and
// gives it a player's commands.
public static class Play
{
	static Play() { Scenes.Register(); }

	public static string Scene(string name)
	{
		Engine.Reset();
		World.chunks.Clear();
		ModelWorld.chunks.Clear();
		PlayerGUI.currentGuiState = PlayerGUI.GuiState.None;
		ModelEditorGUI.currentGuiState = ModelEditorGUI.GuiState.Edit;
		ModelEditorGUI.buildMode = 1;
		string dir = Path.Combine(Path.GetTempPath(), "voxel-tests", Path.GetRandomFileName());
		Application.dataPath = Path.Combine(dir, "Assets");
		Engine.LoadScene(name);
		return dir;
	}

	public static void Run(params string[] commands)
	{
		foreach (string c in commands) Program.Run(c);
	}

	// What the scripts log while run runs.
	public static string Logged(System.Action run)
	{
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		try { run(); }
		finally { System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true }); }
		return log.ToString();
	}

	// The Game scene with its terrain made.
	public static string Game()
	{
		string dir = Scene("Game");
		Run("wait 40");
		return dir;
	}
}
