/*
 * Draws the GUI from a shared static state. In None it turns building, the crosshair and mouse
 * look back on. In Save and Load it turns them off and shows a centred box with a map-name field
 * and a button that saves or starts loading, then returns to None.
 */
using UnityEngine;

public class PlayerGUI : MonoBehaviour {

	public GUITexture crosshair;
	public GUISkin skin;

	public static GuiState currentGuiState = GuiState.None;
	public enum GuiState
	{
		None,
		Save,
		Load,
		Blocks

	}

	string mapName = string.Empty;

	// Use this for initialization
	void Start () {

	}
	
	void OnGUI () {

		GUI.skin = skin;

		if(currentGuiState == GuiState.None){
			PlayerScript.player.canBuild = true;
			crosshair.enabled = true;
			CustomMouseLook.canLook = true;
		}

		
		if(currentGuiState == GuiState.Save){
			PlayerScript.player.canBuild = false;
			crosshair.enabled = false;
			CustomMouseLook.canLook = false;
			// The box is a fifth of the screen wide and a sixth high, centred; on 1920x1080 it is
			// 384x180 at (768, 450).
			GUI.Box(new Rect(Screen.width/2 - Screen.width/10, Screen.height/2 - Screen.height/12, Screen.width/5, Screen.height/6), "Save Map");
			
			GUI.BeginGroup(new Rect(Screen.width/2 - Screen.width/10, Screen.height/2 - Screen.height/12, Screen.width/5, Screen.height/6));

			GUI.Label(new Rect(10, 30, 100, 20), "Map Name:");
			// mapName is shared by both boxes, so the last name typed stays filled in.
			mapName = GUI.TextField(new Rect(80, 30, 130, 20), mapName);
			if(GUI.Button(new Rect (10,70,200,25), "Save Map")){
				WorldSerializer.SaveMap(mapName);
				currentGuiState = GuiState.None;
			}
			GUI.EndGroup();
		}

		if(currentGuiState == GuiState.Load){
			PlayerScript.player.canBuild = false;
			crosshair.enabled = false;
			CustomMouseLook.canLook = false;
			GUI.Box(new Rect(Screen.width/2 - Screen.width/10, Screen.height/2 - Screen.height/12, Screen.width/5, Screen.height/6), "Load Map");
			
			GUI.BeginGroup(new Rect(Screen.width/2 - Screen.width/10, Screen.height/2 - Screen.height/12, Screen.width/5, Screen.height/6));
			
			GUI.Label(new Rect(10, 30, 100, 20), "Map Name:");
			mapName = GUI.TextField(new Rect(80, 30, 130, 20), mapName);
			if(GUI.Button(new Rect (10,70,200,25), "Load Map")){
				// Loading runs as a coroutine on this component, and the state returns to None
				// without waiting for it.
				StartCoroutine(WorldSerializer.LoadMap(mapName));
				currentGuiState = GuiState.None;
			}
			GUI.EndGroup();
		}
	}
}
