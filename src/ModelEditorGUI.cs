using UnityEngine;

public class ModelEditorGUI : MonoBehaviour {
	// player's current action
	public enum GuiState
	{
		Edit = 0,
		Save = 1,
		Load = 2
	}	
	
	// current action
	public static GuiState currentGuiState = GuiState.Edit;
	
	public GUISkin skin;
	public static byte r;
	public static byte g;
	public static byte b;
	public static Color32 currentColor;
	public static int buildMode = 1; // 0 = single block, 1 = drag
	public static int colorMode = 0; // 0 = solid, 1 = transparent

	public GUITexture crosshair;
	public Texture2D icon_colorPicker;
	public Texture2D icon_colorChanger;
	
	private float sW = Screen.width;
	private float sH = Screen.height;
	
	// used for the color selector
	private Rect colorRect = new Rect(Screen.width/150, Screen.height/100, Screen.width/8, Screen.height/8);
	
	// store the model name for saving
	private string modelName = string.Empty;

	void Start () {
		CustomMouseLook.canLook = true;
		Screen.lockCursor = true;
		ModelEditorPlayer.canBuild = true;
	}

	void Update () {
		// Alpha 255 means solid and 200 means transparent; ModelChunk draws alpha 200 blocks in
		// its baseColor.
		currentColor = new Color32(r, g, b, (byte)(colorMode == 0 ? 255 : 200));

		// unlock the cursor to show GUI elements
		if (Input.GetKey(KeyCode.LeftControl)) {
			CustomMouseLook.canLook = false;
			Screen.lockCursor = false;
			ModelEditorPlayer.canBuild = false;
		}else if(currentGuiState == GuiState.Edit){
			CustomMouseLook.canLook = true;
			Screen.lockCursor = true;
			ModelEditorPlayer.canBuild = true;
		}
	}

	void OnGUI () {
		GUI.skin = skin;
		// creating the color selector box
		if (currentGuiState == GuiState.Edit){
			ModelEditorPlayer.canBuild = true;
			crosshair.enabled = true;
			GUI.Box(colorRect, string.Empty);
			GUILayout.BeginArea(colorRect);
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUILayout.Label("Color");
			// The sliders start at 1, so a channel set through the GUI never goes below 1.
			r = (byte)GUILayout.HorizontalSlider(r, 1, 255);
			g = (byte)GUILayout.HorizontalSlider(g, 1, 255);
			b = (byte)GUILayout.HorizontalSlider(b, 1, 255);

			GUILayout.BeginHorizontal();
			if(GUILayout.Button("Toggle Mode", GUILayout.Width(sW/18f))){
				buildMode = (buildMode == 0) ? 1 : 0;
			}
			if(GUILayout.Button("Toggle Color", GUILayout.Width(sW/18f))){
				colorMode = (colorMode == 0) ? 1 : 0;
			}
			GUILayout.EndHorizontal();

			GUILayout.EndArea();
		}
		else if (currentGuiState == GuiState.Save){
			ModelEditorPlayer.canBuild = false;
			crosshair.enabled = false;
			CustomMouseLook.canLook = false;
			Screen.lockCursor = false;

			GUI.Box(new Rect(Screen.width/2-Screen.width/10,Screen.height/2-Screen.height/12,Screen.width/5,Screen.height/6), "Save Map");
			GUI.BeginGroup(new Rect(Screen.width/2-Screen.width/10,Screen.height/2-Screen.height/12,Screen.width/5,Screen.height/6));
			
			// make a text label
			GUI.Label(new Rect(10,30,100,20), "Model Name:");
			// modelName is the name of the model
			modelName = GUI.TextField(new Rect(80, 30, 130, 20), modelName);
			
			// save the model as a file (can be loaded in the editor later)
			if (GUI.Button (new Rect (10, 70, 200, 25), "Save Model as File")){
				ModelSerializer.SaveModel(modelName);
				currentGuiState = GuiState.Edit;
			}
			if (GUI.Button (new Rect (10, 95, 200, 25), "Save Model as Mesh")){
#if UNITY_EDITOR
				Mesh mesh = ModelSerializer.ModelToMesh();
				UnityEditor.AssetDatabase.CreateAsset(mesh, "Assets/Models/" + modelName + ".asset");
#endif
				currentGuiState = GuiState.Edit;
			}
			GUI.EndGroup();
		}

		if (currentGuiState == GuiState.Load){
			ModelEditorPlayer.canBuild = false;
			crosshair.enabled = false;
			CustomMouseLook.canLook = false;
			Screen.lockCursor = false;
			
			GUI.Box(new Rect(Screen.width/2-Screen.width/10,Screen.height/2-Screen.height/12,Screen.width/5,Screen.height/6), "Load Map");
			GUI.BeginGroup(new Rect(Screen.width/2-Screen.width/10,Screen.height/2-Screen.height/12,Screen.width/5,Screen.height/6));
			
			// make a text label
			GUI.Label(new Rect(10,30,100,20), "Model Name:");
			// modelName is the name of the model
			modelName = GUI.TextField(new Rect(80, 30, 130, 20), modelName);
			
			// the load button not only loads the map but also updates it with new chunks
			if (GUI.Button (new Rect (10, 70, 200, 25), "Load Model")){
				// LoadModel is a coroutine, so it must be started; calling it directly would do
				// nothing.
				StartCoroutine(ModelSerializer.LoadModel(modelName));
				currentGuiState = GuiState.Edit;
			}
			GUI.EndGroup();
		}
	}
}
