using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ModelSerializer {
	static int chunkSize = 16;
	static int chunkSizeX = 16;
	static int chunkSizeY = 16;
	static int chunkSizeZ = 16;
	// the byte order is Color32 -> vector3.x -> vector3.y -> vector3.z -> ...
	// convert a model from a chunk
	public static byte[] ModelToByte (Color32[,,] chunk){
		List<byte> b = new List<byte>();
		// Each size is cast to a byte, so each dimension must be 255 or less to round-trip.
		b.Add((byte)chunkSizeX);
		b.Add((byte)chunkSizeY);
		b.Add((byte)chunkSizeZ);
		for(int x = 0; x < chunkSizeX; x++){
			for(int y = 0; y < chunkSizeY; y++){
				for(int z = 0; z < chunkSizeZ; z++){
					b.Add(chunk[x,y,z].r);
					b.Add(chunk[x,y,z].g);
					b.Add(chunk[x,y,z].b);
					b.Add(chunk[x,y,z].a);
				}
			}
		}
		return b.ToArray();
	}
	
	// read a binary file as bytes
	public static Color32[,,] ByteToModel (byte[] b){
		if(b == null){return null;}
		// This overwrites the shared static sizes, which LoadModel and LoadModelInRenderer then
		// read, so they must be read right after this call.
		chunkSizeX = b[0];
		chunkSizeY = b[1];
		chunkSizeZ = b[2];
		Color32[,,] chunk = new Color32[chunkSizeX, chunkSizeY, chunkSizeZ];
		int counter = 3;
		for(int x = 0; x < chunkSizeX; x++){
			for(int y = 0; y < chunkSizeY; y++){
				for(int z = 0; z < chunkSizeZ; z++){
					chunk[x,y,z] = new Color32(b[counter+0], b[counter+1], b[counter+2], b[counter+3]);
					counter+=4;
				}
			}
		}
		return chunk;
	}
	
	// write binary file
	public static void ByteToFile(byte[] b, string path, string name){
		if(!Directory.Exists(path)){
			Directory.CreateDirectory(path);
		}
		FileStream stream = new FileStream(path + "/" + name + ".vxm", FileMode.Create);
		stream.Write(b, 0, b.Length);
		stream.Close();
	}
	
	// read binary file as byte array
	public static byte[] FileToByte(string path, string name){
		if(!File.Exists(path + "/" + name + ".vxm")){
			return null;
		}
		FileStream stream = new FileStream(path + "/" + name + ".vxm", FileMode.Open);
		byte[] b = new byte[stream.Length];
		for(int i = 0; i < stream.Length; i++){
			b[i] = (byte)stream.ReadByte();
		}
		stream.Close();
		return b;
	}

	// save a map as a file
	public static void SaveModel (string modelName){
		// The bounds start at 0 and 1, so the saved box always includes the origin cell, even if
		// the model lies entirely away from it.
		int leftmost = 0;
		int bottom = 0;
		int forward = 0;
		int rightmost = 1;
		int top = 1;
		int backward = 1;

		// find the bounds of the model
		for (int i = 0; i < ModelWorld.chunks.Count; i++){
			// current chunk positions (0-15)
			for (int x = 0; x < chunkSize; x++){
				for (int y = 0; y < chunkSize; y++){
					for (int z = 0; z < chunkSize; z++){
						// add a block position if it isn't air
						if(ModelWorld.chunks[i].GetBlock(new Vector3(x, y, z)).a > 0){
							// world position
							int xx = x + (int)ModelWorld.chunks[i].transform.position.x;
							int yy = y + (int)ModelWorld.chunks[i].transform.position.y;
							int zz = z + (int)ModelWorld.chunks[i].transform.position.z;
							
							if(xx < leftmost){
								leftmost = xx;
							}if(yy < bottom){
								bottom = yy;
							}if(zz < forward){
								forward = zz;
							}if(xx+1 > rightmost){
								rightmost = xx+1;
							}if(yy+1 > top){
								top = yy+1;
							}if(zz+1 > backward){
								backward = zz+1;
							}
						}
					}
				}
			}
		}// done finding bounds of model, can now make arrays and put model in
		
		// For example, blocks from x = -2 to x = 4 give leftmost = -2 and rightmost = 5, so the
		// size is 7.
		chunkSizeX = Mathf.Abs(rightmost - leftmost);
		chunkSizeY = Mathf.Abs(top - bottom);
		chunkSizeZ = Mathf.Abs(backward - forward);
		
		Debug.Log (chunkSizeX);

		Color32[,,] currentChunk = new Color32[chunkSizeX, chunkSizeY, chunkSizeZ];

		// iterate through the array of blocks and store to the current chunk
		for(int x = 0; x < chunkSizeX; x++){
			for(int y = 0; y < chunkSizeY; y++){
				for(int z = 0; z < chunkSizeZ; z++){
					if(ModelWorld.GetChunk(new Vector3(leftmost + x, bottom + y, forward + z)) != null){
						currentChunk[x,y,z] = ModelWorld.GetBlock(new Vector3(leftmost + x, bottom + y, forward + z));
					}
				}
			}
		}

		byte[] model = ModelToByte(currentChunk);
		ByteToFile(model, Application.dataPath + "/Models", modelName);
	}
	
	// load a model as a file
	public static IEnumerator LoadModel (string modelName){
		byte[] b = FileToByte(Application.dataPath + "/Models", modelName);
		Color32[,,] chunk = ByteToModel(b);
		if(chunk == null){
			yield break;
		}
		// Clears the existing chunks before rebuilding, so the loaded model replaces the current
		// one; it is placed starting at the world origin.
		ModelWorld.ClearChunks();
		// any chunks that may need updating
		List<Vector3> chunksToUpdate = new List<Vector3>();
		for(int x = 0; x < chunkSizeX; x++){
			for(int y = 0; y < chunkSizeY; y++){
				for(int z = 0; z < chunkSizeZ; z++){
					Vector3 blockPos = new Vector3(x, y, z);
					Vector3 chunkPos = ModelWorld.GetChunkPos(blockPos);
					// Runs on the player's MonoBehaviour because this static class cannot start
					// coroutines itself.
					ModelEditorPlayer.player.StartCoroutine(ModelWorld.SetBlockWithNewChunkNoUpdate(blockPos, chunk[x,y,z]));
					if(!chunksToUpdate.Contains(chunkPos)){
						chunksToUpdate.Add(chunkPos);
						if(ModelWorld.GetChunk(chunkPos) == null){
							yield return null;
						}
					}
				}
			}
		}
		// so that it doesn't queue up the updates (not necessary)
		for(int i = 0; i < chunksToUpdate.Count; i++){
			if(ModelWorld.GetChunk(chunksToUpdate[i]) != null){
				ModelWorld.GetChunk(chunksToUpdate[i]).UpdateChunk();
			}
			yield return null;
		}
		yield return null;
	}

	// load a model with colors and collision to be used in the game
	public static ModelChunk LoadModelInRenderer (ModelChunk c, string modelName, bool collision){
		byte[] b = FileToByte(Application.dataPath + "/Models", modelName);
		Color32[,,] chunk = ByteToModel(b);
		// The sizes come from the static fields that ByteToModel just set.
		c.chunkSizeX = chunkSizeX;
		c.chunkSizeY = chunkSizeY;
		c.chunkSizeZ = chunkSizeZ;
		// Initialize runs before SetBlockArray so that the array loaded from the file replaces the
		// empty one that Start creates.
		c.Initialize();
		c.SetBlockArray(chunk);
		if(collision){
			c.UpdateChunk();
		}else{
			c.UpdateChunkNotCol();
		}
		return c;
	}

	public static Mesh ModelToMesh () {
		int leftmost = 0;
		int bottom = 0;
		int forward = 0;
		int rightmost = 1;
		int top = 1;
		int backward = 1;
		
		// find the bounds of the model
		for (int i = 0; i < ModelWorld.chunks.Count; i++){
			// current chunk positions (0-15)
			for (int x = 0; x < chunkSize; x++){
				for (int y = 0; y < chunkSize; y++){
					for (int z = 0; z < chunkSize; z++){
						// add a block position if it isn't air
						if(ModelWorld.chunks[i].GetBlock(new Vector3(x, y, z)).a > 0){
							// world position
							int xx = x + (int)ModelWorld.chunks[i].transform.position.x;
							int yy = y + (int)ModelWorld.chunks[i].transform.position.y;
							int zz = z + (int)ModelWorld.chunks[i].transform.position.z;
							
							if(xx < leftmost){
								leftmost = xx;
							}if(yy < bottom){
								bottom = yy;
							}if(zz < forward){
								forward = zz;
							}if(xx+1 > rightmost){
								rightmost = xx+1;
							}if(yy+1 > top){
								top = yy+1;
							}if(zz+1 > backward){
								backward = zz+1;
							}
						}
					}
				}
			}
		}// done finding bounds of model, can now make arrays and put model in
		
		chunkSizeX = Mathf.Abs(rightmost - leftmost);
		chunkSizeY = Mathf.Abs(top - bottom);
		chunkSizeZ = Mathf.Abs(backward - forward);
		
		Color32[,,] currentChunk = new Color32[chunkSizeX, chunkSizeY, chunkSizeZ];
		
		// iterate through the array of blocks and store to the current chunk
		for(int x = 0; x < chunkSizeX; x++){
			for(int y = 0; y < chunkSizeY; y++){
				for(int z = 0; z < chunkSizeZ; z++){
					if(ModelWorld.GetChunk(new Vector3(leftmost + x, bottom + y, forward + z)) != null){
						currentChunk[x,y,z] = ModelWorld.GetBlock(new Vector3(leftmost + x, bottom + y, forward + z));
					}
				}
			}
		}

		// create a disposable chunk to produce a mesh
		GameObject go = new GameObject();
		go.AddComponent<ModelChunk>();
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshCollider>();
		go.GetComponent<ModelChunk>().chunkSizeX = chunkSizeX;
		go.GetComponent<ModelChunk>().chunkSizeY = chunkSizeY;
		go.GetComponent<ModelChunk>().chunkSizeZ = chunkSizeZ;
		go.GetComponent<ModelChunk>().Initialize();
		go.GetComponent<ModelChunk>().SetBlockArray(currentChunk);
		go.GetComponent<ModelChunk>().UpdateChunk();
		// Destroy is deferred until the end of the frame, so the chunk component can still be read
		// on the next line.
		GameObject.Destroy(go);
		// The disposable chunk added itself to ModelWorld.chunks in Start; it is no part of the model.
		ModelWorld.chunks.Remove(go.GetComponent<ModelChunk>());
		
		Mesh m = go.GetComponent<ModelChunk>().GetMesh();
		return m;
	}
}
