/*
 * Keeps a shared static list of chunks and maps world positions to them by snapping each
 * coordinate down to a multiple of 16. Block reads and writes go to the chunk that owns the
 * position, with the position made local to that chunk's corner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModelWorld : MonoBehaviour {

	/// <summary>
	/// Chunk edge length in world units; every snapped chunk position is a multiple of it.
	/// </summary>
	private static int cS = 16;

	public static List<ModelChunk> chunks = new List<ModelChunk>();

	public static ModelChunk GetChunk(Vector3 pos){

		float cS = ModelWorld.cS;

		// Floors each axis to its chunk corner, e.g. (-1, 17, 5) gives (-16, 16, 0) because -1/16
		// floors to -1.
		Vector3 p = new Vector3(Mathf.FloorToInt(pos.x/cS)*cS, Mathf.FloorToInt(pos.y/cS)*cS, Mathf.FloorToInt(pos.z/cS)*cS);

		for(int i = 0; i < chunks.Count; i++){
			// A chunk is found only when its position equals the snapped corner; otherwise null is
			// returned.
			if(chunks[i].transform.position == p){
				return chunks[i];
			}
		}
		return null;
	}

	public static Vector3 GetChunkPos(Vector3 pos){

		float cS = ModelWorld.cS;


		Vector3 p = new Vector3(Mathf.FloorToInt(pos.x/cS)*cS, Mathf.FloorToInt(pos.y/cS)*cS, Mathf.FloorToInt(pos.z/cS)*cS);


		return p;
	}

	public static void SetBlock(Vector3 position, Color32 color){
		ModelChunk c = GetChunk(position);
		// Subtracting the corner gives the local coordinate, e.g. world (-1, 17, 5) in chunk (-16,
		// 16, 0) becomes (15, 1, 5).
		c.SetBlock(position - c.transform.position, color);
	}

	public static Color32 GetBlock(Vector3 position){
		ModelChunk c = GetChunk(position);
		return c.GetBlock(position - c.transform.position);

	}

	public static void SetBlockNoUpdate(Vector3 position, Color32 color){
		ModelChunk c = GetChunk(position);
		c.SetBlockNoUpdate(position - c.transform.position, color);
	}


	public static IEnumerator SetBlockWithNewChunk(Vector3 position, Color32 color){
		ModelChunk chunk = GetChunk(position);

		if(chunk != null){
			chunk.SetBlock(position - chunk.transform.position, color);
		}
		else{
			CreateChunk(position);
			// Waits a frame after instantiating before SetBlock looks the chunk up again.
			yield return 0;
			SetBlock(position, color);
		}

		yield return 0;
	}

	public static IEnumerator SetBlockWithNewChunkNoUpdate(Vector3 position, Color32 color){
		ModelChunk chunk = GetChunk(position);

		if(chunk != null){
			chunk.SetBlockNoUpdate(position - chunk.transform.position, color);
		}
		else{
			CreateChunk(position);
			yield return 0;
			SetBlockNoUpdate(position, color);
		}

		yield return 0;
	}


	public static void CreateChunk(Vector3 pos){
		float cS = ModelWorld.cS;

		Vector3 p = new Vector3(Mathf.FloorToInt(pos.x/cS)*cS, Mathf.FloorToInt(pos.y/cS)*cS, Mathf.FloorToInt(pos.z/cS)*cS);

		// Uses the prefab held by ModelEditorPlayer.player, so that object must be set first.
		Instantiate(ModelEditorPlayer.player.chunkFab, p, Quaternion.identity);

	}

	public static void ClearChunks(){
		for(int i = 0; i < chunks.Count; i++){
			if(chunks[i] != null){
				Destroy(chunks[i].gameObject);
			}

		}

		// Empties the list after destroying, so GetChunk finds nothing until chunks are listed
		// again.
		chunks.Clear();
	}
}
