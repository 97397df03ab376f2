using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldSerializer {
	// the byte order is chunk origin x -> y -> z (4 bytes each) -> its blocks x -> y -> z (1 byte
	// each: 0 for air, else 1 + the block's place in BlockList) -> next chunk -> ...

	// save a map as a file
	public static void SaveMap (string mapName){
		List<byte> b = new List<byte>();
		for(int i = 0; i < World.chunks.Count; i++){
			Vector3 pos = World.chunks[i].transform.position;
			b.AddRange(System.BitConverter.GetBytes((int)pos.x));
			b.AddRange(System.BitConverter.GetBytes((int)pos.y));
			b.AddRange(System.BitConverter.GetBytes((int)pos.z));
			Block[,,] chunk = World.chunks[i].GetBlockArray();
			for(int x = 0; x < Chunk.chunkSize; x++){
				for(int y = 0; y < Chunk.chunkSize; y++){
					for(int z = 0; z < Chunk.chunkSize; z++){
						if(chunk[x,y,z] == Block.air){
							b.Add(0);
						}else{
							b.Add((byte)(BlockList.inter.blocks.IndexOf(chunk[x,y,z]) + 1));
						}
					}
				}
			}
		}
		ModelSerializer.ByteToFile(b.ToArray(), Application.dataPath + "/Maps", mapName);
	}

	// load a map from a file, one chunk a frame
	public static IEnumerator LoadMap (string mapName){
		byte[] b = ModelSerializer.FileToByte(Application.dataPath + "/Maps", mapName);
		if(b == null){
			yield break;
		}
		int counter = 0;
		while(counter < b.Length){
			Vector3 chunkPos = new Vector3(System.BitConverter.ToInt32(b, counter), System.BitConverter.ToInt32(b, counter + 4), System.BitConverter.ToInt32(b, counter + 8));
			counter += 12;
			// a new chunk needs a frame before it is findable
			if(World.GetChunk(chunkPos) == null){
				World.CreateChunk(chunkPos);
				yield return null;
			}
			Block[,,] chunk = new Block[Chunk.chunkSize, Chunk.chunkSize, Chunk.chunkSize];
			for(int x = 0; x < Chunk.chunkSize; x++){
				for(int y = 0; y < Chunk.chunkSize; y++){
					for(int z = 0; z < Chunk.chunkSize; z++){
						if(b[counter] == 0){
							chunk[x,y,z] = Block.air;
						}else{
							chunk[x,y,z] = BlockList.inter.GetBlock(b[counter] - 1);
						}
						counter++;
					}
				}
			}
			Chunk c = World.GetChunk(chunkPos);
			c.SetBlockArray(chunk);
			c.UpdateChunk();
			yield return null;
		}
	}
}
