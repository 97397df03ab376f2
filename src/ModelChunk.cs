/*
 * Holds one box of colored voxels and turns it into a Unity mesh. Each cell's Color32 is its
 * block: alpha 0 is air, alpha 200 draws in baseColor, and any other alpha draws in the cell's own
 * color. UpdateChunk and UpdateChunkNotCol rebuild the whole mesh by visiting every cell with
 * RenderBlock. RenderBlock emits a quad through DrawFace for each face that touches air or the
 * chunk edge, and the three shared lists gather vertices, indices and colors. SetBlock is the only
 * setter that also rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModelChunk : MonoBehaviour {
	// chunk
	private Color32[,,] chunk;
	public Color32 baseColor;

	private Mesh voxelMesh;
	private List<Vector3> verts = new List<Vector3>();
	private List<int> tris = new List<int>();
	private List<Color32> colors = new List<Color32> ();

	/// <summary>
	/// Set these before Start or Initialize runs, because the array is allocated from them only on
	/// the first call.
	/// </summary>
	public int chunkSizeX = 16;
	public int chunkSizeY = 16;
	public int chunkSizeZ = 16;

	void Start(){
		// initializing the chunk
		if (voxelMesh == null){
			// Reached only on the first call: Initialize also calls Start, and once voxelMesh
			// exists a second call leaves the array and the ModelWorld.chunks entry untouched.
			chunk = new Color32[chunkSizeX, chunkSizeY, chunkSizeZ];
			// for setting all the blocks to air
			for(int x = 0; x < chunkSizeX; x++){
				for(int y = 0; y < chunkSizeY; y++){
					for(int z = 0; z < chunkSizeZ; z++){
						chunk[x,y,z] = new Color32(0, 0, 0, 0);
					}
				}
			}

			voxelMesh = new Mesh();
			UpdateChunk();
			// ModelSerializer scans this shared list to find the model's bounds.
			ModelWorld.chunks.Add (this);
		}
	}

	// iterating through all of the blocks
	public void UpdateChunk() {
		// The mesh is rebuilt from scratch each time, so all four buffers are emptied first.
		voxelMesh.Clear();
		verts.Clear();
		tris.Clear ();
		colors.Clear ();
		
		for(int x = 0; x < chunkSizeX; x++){
			for(int y = 0; y < chunkSizeY; y++){
				for(int z = 0; z < chunkSizeZ; z++){
					RenderBlock(x, y, z);
				}
			}
		}
		
		voxelMesh.vertices = verts.ToArray();
		voxelMesh.triangles = tris.ToArray();
		voxelMesh.colors32 = colors.ToArray();
		voxelMesh.RecalculateNormals();
		voxelMesh.Optimize();
		GetComponent<MeshFilter>().mesh = voxelMesh;
		if (GetComponent<MeshCollider>() != null){
			// Clearing and then reassigning sharedMesh makes the collider take up the rebuilt
			// geometry.
			GetComponent<MeshCollider>().sharedMesh = null;
			GetComponent<MeshCollider>().sharedMesh = voxelMesh;
		}
	}

	// version without collision updates for use in preview renderers that don't use raycasts
	public void UpdateChunkNotCol() {
		this.voxelMesh.Clear();
		
		verts.Clear();
		tris.Clear ();
		colors.Clear ();
		
		for(int x = 0; x < chunkSizeX; x++){
			for(int y = 0; y < chunkSizeY; y++){
				for(int z = 0; z < chunkSizeZ; z++){
					RenderBlock(x, y, z);
				}
			}
		}
		
		voxelMesh.vertices = verts.ToArray();
		voxelMesh.triangles = tris.ToArray();
		voxelMesh.colors32 = colors.ToArray();
		voxelMesh.RecalculateNormals();
		voxelMesh.Optimize();
		GetComponent<MeshFilter>().mesh = voxelMesh;
	}
	
	// creating the mesh
	void RenderBlock(int x, int y, int z){
		if(chunk == null) {return;}
		// Air cells emit nothing. A transparent neighbor (alpha 200) is not air, so no face is
		// drawn between it and a solid block.
		if(chunk[x,y,z].a == 0){return;}
		
		// drawing faces
		if (x+1 >= chunkSizeX || chunk[x+1,y,z].a == 0) {
			// A face is drawn where the neighbor is past the edge or air; a lone block in an empty
			// chunk gets all six faces: 24 vertices, 36 indices and 24 colors.
			DrawFace(new Vector3(x+1, y, z), Vector3.up, Vector3.forward, true, x, y, z);
		}
		if (x-1 < 0 || chunk[x-1,y,z].a == 0) {
			DrawFace(new Vector3(x, y, z), Vector3.up, Vector3.forward, false, x, y, z);
		}
		if (y+1 >= chunkSizeY || chunk[x,y+1,z].a == 0) {
			DrawFace(new Vector3(x, y+1, z), Vector3.forward, Vector3.right, true, x, y, z);
		}
		if (y-1 < 0 || chunk[x,y-1,z].a == 0) {
			DrawFace(new Vector3(x, y, z), Vector3.forward, Vector3.right, false, x, y, z);
		}
		if (z+1 >= chunkSizeZ || chunk[x,y,z+1].a == 0) {
			DrawFace(new Vector3(x, y, z+1), Vector3.up, Vector3.right, false, x, y, z);
		}
		if (z-1 < 0 || chunk[x,y,z-1].a == 0) {
			DrawFace(new Vector3(x, y, z), Vector3.up, Vector3.right, true, x, y, z);
		}
	}
	
	// creating the face
	void DrawFace(Vector3 pos, Vector3 up, Vector3 right, bool inversed, int x, int y, int z){
		// Index of this face's first vertex. Faces never share vertices, so RecalculateNormals
		// gives each quad a flat normal.
		int vertCount = verts.Count;
		// face vertices
		verts.Add(pos);
		verts.Add(pos + right);
		verts.Add(pos + right + up);
		verts.Add(pos + up);
		
		// inversed reverses the winding of both triangles, which flips the side the quad faces.
		if (inversed == false) {
			tris.Add(vertCount);
			tris.Add(vertCount + 1);
			tris.Add(vertCount + 2);
			tris.Add(vertCount + 2);
			tris.Add(vertCount + 3);
			tris.Add(vertCount);
		}else{
			tris.Add(vertCount + 2);
			tris.Add(vertCount + 1);
			tris.Add(vertCount);
			tris.Add(vertCount);
			tris.Add(vertCount + 3);
			tris.Add(vertCount + 2);
		}
		
		if(chunk[x,y,z].a == 200){
			colors.Add (baseColor);
			colors.Add (baseColor);
			colors.Add (baseColor);
			colors.Add (baseColor);
		}else{
			colors.Add(chunk[x, y, z]);
			colors.Add(chunk[x, y, z]);
			colors.Add(chunk[x, y, z]);
			colors.Add(chunk[x, y, z]);
		}
	}
	
	// setting a single voxel
	public void SetBlock(Vector3 position, Color32 color) {
		// Position is local to this chunk: (3.7, 0.2, 15.9) floors to cell [3, 0, 15], and a cell
		// outside the array throws IndexOutOfRangeException.
		int x = Mathf.FloorToInt(position.x);
		int y = Mathf.FloorToInt(position.y);
		int z = Mathf.FloorToInt(position.z);
		
		chunk[x,y,z] = color;
		UpdateChunk();
	}

	public void SetBlockNoUpdate(Vector3 position, Color32 color){
		int x = Mathf.FloorToInt(position.x);
		int y = Mathf.FloorToInt(position.y);
		int z = Mathf.FloorToInt(position.z);
		
		// The mesh stays stale until an update method runs, so many edits can share one rebuild.
		chunk[x,y,z] = color;
	}
	
	// getting a single voxel
	public Color32 GetBlock(Vector3 position) {
		int x = Mathf.FloorToInt(position.x);
		int y = Mathf.FloorToInt(position.y);
		int z = Mathf.FloorToInt(position.z);
		return chunk[x,y,z];
	}

	public Color32[,,] GetBlockArray(){
		// Returns the live array, so writes through it change this chunk.
		return chunk;
	}

	public void SetBlockArray(Color32[,,] c){
		// Stores the reference without rebuilding the mesh; the caller sets matching sizes and
		// then updates.
		chunk = c;
	}

	public void Initialize() {
		Start();
	}

	public Mesh GetMesh(){
		return voxelMesh;
	}

}
