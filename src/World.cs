using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Static registry of the game's chunks; lookups snap a world position down to its chunk origin.
/// </summary>
public class World : MonoBehaviour {

	public static List<Chunk> chunks = new List<Chunk>();

	public static Chunk GetChunk(Vector3 pos){

		float cS = Chunk.chunkSize;

		// FloorToInt rounds toward negative infinity, so with size 16, x = -1 maps to origin -16,
		// not 0.
		Vector3 p = new Vector3(Mathf.FloorToInt(pos.x/cS)*cS, Mathf.FloorToInt(pos.y/cS)*cS, Mathf.FloorToInt(pos.z/cS)*cS);

		for(int i = 0; i < chunks.Count; i++){
			if(chunks[i].transform.position == p){
				return chunks[i];
			}
		}
		return null;
	}

	public static Vector3 GetChunkPos(Vector3 pos){

		float cS = Chunk.chunkSize;


		Vector3 p = new Vector3(Mathf.FloorToInt(pos.x/cS)*cS, Mathf.FloorToInt(pos.y/cS)*cS, Mathf.FloorToInt(pos.z/cS)*cS);


		return p;
	}

	/// <summary>
	/// Throws if no chunk covers the position, since GetChunk returns null there.
	/// </summary>
	public static void SetBlock(Vector3 position, Block block){
		Chunk c = GetChunk(position);
		c.SetBlock(position - c.transform.position, block);
	}

	public static Block GetBlock(Vector3 position){
		Chunk c = GetChunk(position);
		return c.GetBlock(position - c.transform.position);

	}

	public static void SetBlockNoUpdate(Vector3 position, Block block){
		Chunk c = GetChunk(position);
		c.SetBlockNoUpdate(position - c.transform.position, block);
	}


	/// <summary>
	/// A new chunk needs a frame before it is findable, so the write waits one yield after creating
	/// it.
	/// </summary>
	public static IEnumerator SetBlockWithNewChunk(Vector3 position, Block block){
		Chunk chunk = GetChunk(position);

		if(chunk != null){
			chunk.SetBlock(position - chunk.transform.position, block);
		}
		else{
			CreateChunk(position);
			yield return 0;
			SetBlock(position, block);
		}

		yield return 0;
	}

	public static IEnumerator SetBlockWithNewChunkNoUpdate(Vector3 position, Block block){
		Chunk chunk = GetChunk(position);

		if(chunk != null){
			chunk.SetBlockNoUpdate(position - chunk.transform.position, block);
		}
		else{
			CreateChunk(position);
			yield return 0;
			SetBlockNoUpdate(position, block);
		}

		yield return 0;
	}


	/// <summary>
	/// Only spawns the prefab at the snapped origin; the chunk adds itself to chunks in its Start.
	/// </summary>
	public static void CreateChunk(Vector3 pos){
		float cS = Chunk.chunkSize;

		Vector3 p = new Vector3(Mathf.FloorToInt(pos.x/cS)*cS, Mathf.FloorToInt(pos.y/cS)*cS, Mathf.FloorToInt(pos.z/cS)*cS);

		Instantiate(PlayerScript.inter.chunkFab, p, Quaternion.identity);

	}

	// the block cell a position lies in, e.g. (3.7, -0.2, 5) gives (3, -1, 5)
	public static Vector3 GetBlockPos(Vector3 pos){
		return new Vector3(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), Mathf.FloorToInt(pos.z));
	}

	/// <summary>
	/// A node only where a chunk covers the position and the block there is air; distance is the
	/// Manhattan distance to endPos in whole blocks.
	/// </summary>
	public static PathNode GetSimplePathNode(Vector3 pos, Vector3 endPos, int cost){
		Chunk c = GetChunk(pos);

		if(c != null && c.GetBlock(pos - c.transform.position) == Block.air){
			Vector3 d = GetBlockPos(endPos) - GetBlockPos(pos);
			int distance = (int)(Mathf.Abs(d.x) + Mathf.Abs(d.y) + Mathf.Abs(d.z));
			return new PathNode(pos, cost, distance);
		}
		return null;
	}

	public static PathNode GetPathNode(Vector3 pos, Vector3 endPos){
		return GetSimplePathNode(pos, endPos, 1);
	}
}
