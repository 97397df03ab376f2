using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModelEditorPlayer : MonoBehaviour {
	/// <summary>
	/// Set in Start; ModelSerializer.LoadModel starts its coroutines on this instance.
	/// </summary>
	public static ModelEditorPlayer player;
	public GameObject chunkFab;
	/// <summary>
	/// ModelEditorGUI clears this while a menu is open or Left Control is held.
	/// </summary>
	public static bool canBuild = true;
	
	// for dragging
	private Vector3 corner1;
	private Vector3 corner2;

	private RaycastHit hit;
	private Color32 currentColor = new Color32(0, 0, 0, 255);

	void Start () {
		player = this;
	}
	
	void Update () {
		// player removes and places voxels
		if(canBuild == true){
			Ray ray = new Ray(Camera.main.transform.position + Camera.main.transform.forward * 1.5f, Camera.main.transform.forward);
			if(Physics.Raycast(ray, out hit)){
				// sadly, a loop cannot be used here because mouse movements won't register in the IEnumerator
				if(Input.GetMouseButtonDown(0) && ModelEditorGUI.buildMode == 0){
					ModelWorld.SetBlock(hit.point + (hit.normal * -0.5f), new Color32(0, 0, 0, 0));
				}
				if(Input.GetMouseButtonDown(0) && ModelEditorGUI.buildMode == 1){
					corner1 = hit.point + (hit.normal * -0.5f);
				}
				if(Input.GetMouseButtonDown(1) && ModelEditorGUI.buildMode == 0){
					StartCoroutine(ModelWorld.SetBlockWithNewChunk(hit.point + (hit.normal * 0.5f), ModelEditorGUI.currentColor));
				}
				if(Input.GetMouseButtonDown(1) && ModelEditorGUI.buildMode == 1){
					corner1 = hit.point + (hit.normal * 0.5f);
				}
				if(Input.GetMouseButtonUp(1) && ModelEditorGUI.buildMode == 1){
					// The release pairs with corner1 from the matching press.
					corner2 = hit.point + (hit.normal * 0.5f);
					StartCoroutine(dragBuild(corner1, corner2, ModelEditorGUI.currentColor));
				}
				if(Input.GetMouseButtonUp(0) && ModelEditorGUI.buildMode == 1){
					corner2 = hit.point + (hit.normal * -0.5f);
					StartCoroutine(dragBuild(corner1, corner2, new Color32(0, 0, 0, 0)));
				}
				// get a color sample from a single cube
				if(Input.GetMouseButtonDown(2)){
					// Only r, g and b reach the sliders; the sampled alpha does not change
					// colorMode.
					Color32 sample = ModelWorld.GetBlock(hit.point + (hit.normal * -0.5f));
					ModelEditorGUI.r = sample.r;
					ModelEditorGUI.g = sample.g;
					ModelEditorGUI.b = sample.b;
				}
			}
		}
		
		if(Input.GetKeyDown(KeyCode.I)){
			if(ModelEditorGUI.currentGuiState == ModelEditorGUI.GuiState.Save){
				ModelEditorGUI.currentGuiState = ModelEditorGUI.GuiState.Edit;
			}else{
				ModelEditorGUI.currentGuiState = ModelEditorGUI.GuiState.Save;
			}
		}
		if(Input.GetKeyDown(KeyCode.O)){
			if(ModelEditorGUI.currentGuiState == ModelEditorGUI.GuiState.Load){
				ModelEditorGUI.currentGuiState = ModelEditorGUI.GuiState.Edit;
			}else{
				ModelEditorGUI.currentGuiState = ModelEditorGUI.GuiState.Load;
			}
		}
	}

	IEnumerator dragBuild(Vector3 corner1, Vector3 corner2, Color32 color){
		int x = Mathf.FloorToInt(corner1.x);
		int y = Mathf.FloorToInt(corner1.y);
		int z = Mathf.FloorToInt(corner1.z);
		int xx = Mathf.FloorToInt(corner2.x);
		int yy = Mathf.FloorToInt(corner2.y);
		int zz = Mathf.FloorToInt(corner2.z);

		List<Vector3> chunksToUpdate = new List<Vector3>();

		// Mathf.Sign returns 1 for 0, so each loop covers both corners in either direction: x=4,
		// xx=2 gives step -1 and stop -3, so i = 0, -1, -2 visits cells 4, 3, 2; equal corners
		// give one pass.
		for(float i = 0; i != xx - x + Mathf.Sign(xx - x); i += Mathf.Sign(xx - x)){
			for(float j = 0; j != yy - y + Mathf.Sign(yy - y); j += Mathf.Sign(yy - y)){
				for(float k = 0; k != zz - z + Mathf.Sign(zz - z); k += Mathf.Sign(zz - z)){
					Vector3 blockPos = new Vector3(i, j, k) + new Vector3(x, y, z);
					Vector3 chunkPos = ModelWorld.GetChunkPos(blockPos);
					StartCoroutine(ModelWorld.SetBlockWithNewChunkNoUpdate(blockPos, color));
					if(!chunksToUpdate.Contains(chunkPos)){
						chunksToUpdate.Add(chunkPos);
						// Waits one frame the first time each missing chunk position is met.
						if(ModelWorld.GetChunk(chunkPos) == null){
							yield return null;
						}
					}
				}
			}
		}
		
		// so that it doesn't queue up the updates (not necessary)
		for(int i = 0; i < chunksToUpdate.Count; i++){
			// After every block is written, each touched chunk is rebuilt once, one per frame.
			if(ModelWorld.GetChunk(chunksToUpdate[i]) != null){
				ModelWorld.GetChunk(chunksToUpdate[i]).UpdateChunk();
			}
			yield return null;
		}
		yield return null;
	}
}
