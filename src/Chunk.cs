/*
 * Builds and maintains the render and collision mesh for a cube of blocks. Start fills the array
 * with Block.air, creates the mesh, builds it and registers the chunk in World.chunks. UpdateChunk
 * rebuilds from scratch: RenderBlock decides which of a cell's six faces are exposed, and DrawFace
 * appends four vertices, two triangles and four UVs per face into the shared lists. Setters either
 * rebuild at once or leave the rebuild to the caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chunk : MonoBehaviour {

	/// <summary>
	/// Edge length in cells, shared by every chunk; Start sizes the array from it, and the loops
	/// and edge tests read it as well.
	/// </summary>
	public static int chunkSize = 16;
	private Block[,,] chunk;
	private Mesh voxelMesh;
	List<Vector3> verts = new List<Vector3> ();
	List<int> tris = new List<int> ();
	List<Vector2> uvs = new List<Vector2>();

	private float textureSize = 0.125f;
	private int texturesX = 8;

	// Use this for initialization
	void Start () 
	{
		chunk = new Block[chunkSize, chunkSize, chunkSize];
		for (int x = 0; x < chunkSize; x++)
		{
			for (int y = 0; y < chunkSize; y++)
			{
				for (int z = 0; z < chunkSize; z++)
				{
					chunk[x,y,z] = Block.air;
				}
			}
		}
		voxelMesh = new Mesh();
		UpdateChunk ();

		World.chunks.Add (this);
	}

	public void UpdateChunk()
	{
		// The lists are replaced rather than extended, so each rebuild starts at vertex index 0
		// and keeps no faces from an earlier pass.
		voxelMesh.Clear ();
		verts = new List<Vector3> ();
		tris = new List<int> ();
		uvs = new List<Vector2> ();
		for (int x = 0; x < chunkSize; x++) {
			for (int y = 0; y < chunkSize; y++) {
				for (int z = 0; z < chunkSize; z++) {
					RenderBlock (x, y, z);
				}
			}
		}
		voxelMesh.vertices = verts.ToArray ();
		voxelMesh.triangles = tris.ToArray ();
		voxelMesh.uv = uvs.ToArray ();
		voxelMesh.RecalculateNormals ();
		voxelMesh.Optimize ();
		GetComponent<MeshFilter> ().mesh = voxelMesh;
		// Clearing sharedMesh before reassigning it makes the MeshCollider pick up the rebuilt
		// geometry even though the mesh object is the same.
		GetComponent<MeshCollider> ().sharedMesh = null;
		GetComponent<MeshCollider>().sharedMesh = voxelMesh;
		
	}
	
	private void RenderBlock(int x, int y, int z)
	{
		// Empty (null) cells add no faces. A face is drawn when the neighbour on that side is
		// outside the chunk, empty, or transparent while this block is opaque or has a different
		// index. Touching transparent blocks of the same index therefore hide their shared face,
		// and opaque neighbours always hide it.
		if (chunk [x, y, z] == null)
		{
			return;
		}

        //Right
		if (x + 1 >= chunkSize ||
            chunk[x + 1, y, z] == null ||
            (chunk[x + 1, y, z].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x + 1, y, z].index)))
        {
            // Faces on the + side of an axis sit one cell further along it, while − side faces
            // stay at this cell's corner; the inversed flag flips the winding so opposite faces
            // point in opposite directions.
            DrawFace(x + 1, y, z, Vector3.up, Vector3.forward, true, chunk[x, y, z], BlockFaceType.Right);
        }
        //Left
        if (x - 1 < 0 ||
            chunk[x - 1, y, z] == null ||
            (chunk[x - 1, y, z].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x - 1, y, z].index)))
        {
            DrawFace(x, y, z, Vector3.up, Vector3.forward, false, chunk[x, y, z], BlockFaceType.Left);
        }
        //Up
        if (y + 1 >= chunkSize ||
            chunk[x, y + 1, z] == null ||
            (chunk[x, y + 1, z].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x, y + 1, z].index)))
        {
            DrawFace(x, y + 1, z, Vector3.forward, Vector3.right, true, chunk[x, y, z], BlockFaceType.Up);
        }
        //Down
        if (y - 1 < 0 ||
            chunk[x, y - 1, z] == null ||
            (chunk[x, y - 1, z].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x, y - 1, z].index)))
        {
            DrawFace(x, y, z, Vector3.forward, Vector3.right, false, chunk[x, y, z], BlockFaceType.Down);
        }
        //Front
        if (z + 1 >= chunkSize ||
            chunk[x, y, z + 1] == null ||
            (chunk[x, y, z + 1].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x, y, z + 1].index)))
        {
            DrawFace(x, y, z + 1, Vector3.up, Vector3.right, false, chunk[x, y, z], BlockFaceType.Front);
        }
        //Back
        if (z - 1 < 0 ||
            chunk[x, y, z - 1] == null ||
            (chunk[x, y, z - 1].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x, y, z - 1].index)))
        {
            DrawFace(x, y, z, Vector3.up, Vector3.right, true, chunk[x, y, z], BlockFaceType.Back);
        }

    }

    private void DrawFace(int x, int y, int z, Vector3 up, Vector3 right, bool inversed, Block thisBlock, BlockFaceType faceType)
    {
        // Four vertices are added per face, starting at index; the quad spans one unit along right
        // and up from the corner (x, y, z).
        int index = verts.Count;
        verts.Add(new Vector3(x, y, z));
        verts.Add(new Vector3(x, y, z) + right);
        verts.Add(new Vector3(x, y, z) + right + up);
        verts.Add(new Vector3(x, y, z) + up);
        // Both branches list the same quad in opposite order, which flips the side the triangles
        // face.
        if (!inversed)
        {
            tris.Add(index);
            tris.Add(index + 1);
            tris.Add(index + 2);
            tris.Add(index + 2);
            tris.Add(index + 3);
            tris.Add(index);
        }
        else
        {
            tris.Add(index + 2);
            tris.Add(index + 1);
            tris.Add(index);
            tris.Add(index);
            tris.Add(index + 3);
            tris.Add(index + 2);
        }

        if (thisBlock != null) {
            // Corner numbers 2, 3, 0, 1 (bottom-right, bottom-left, top-left, top-right) pair with
            // the four vertices added above, in that order.
            uvs.Add (thisBlock.GetUVS (faceType, 2));
            uvs.Add (thisBlock.GetUVS (faceType, 3));
            uvs.Add (thisBlock.GetUVS (faceType, 0));
            uvs.Add (thisBlock.GetUVS (faceType, 1));
        } else {
            // Whole-texture UVs for a face with no block.
            uvs.Add (new Vector2 (1, 0));
            uvs.Add (new Vector2 (0, 0));
            uvs.Add (new Vector2 (0, 1));
            uvs.Add (new Vector2 (1, 1));
        }
    }
	
	public void SetBlock(Vector3 position, Block block)
	{
		// Position is in chunk-local cells and is floored, so (3.7, 0.2, 15.9) writes cell (3, 0,
		// 15).
		int x = Mathf.FloorToInt (position.x);
		int y = Mathf.FloorToInt (position.y);
		int z = Mathf.FloorToInt (position.z);
		chunk [x, y, z] = block;
		UpdateChunk ();
	}
	
	public void SetBlockNoUpdate(Vector3 position, Block block)
	{
		// Same write as SetBlock without the rebuild, so many cells can be changed before one
		// UpdateChunk call.
		int x = Mathf.FloorToInt (position.x);
		int y = Mathf.FloorToInt (position.y);
		int z = Mathf.FloorToInt (position.z);
		chunk [x, y, z] = block;
	}
	
	public Block GetBlock(Vector3 position)
	{
		int x = Mathf.FloorToInt(position.x);
		int y = Mathf.FloorToInt(position.y);
		int z = Mathf.FloorToInt(position.z);
		return chunk [x, y, z];
	}
	
	public Block[,,] GetBlockArray()
	{
		// Returns the live array, so writes through it change the chunk but show only after
		// UpdateChunk.
		return chunk;
	}
	
	public void SetBlockArray(Block[,,] c)
	{
		// The array is taken as is and nothing is rebuilt; its size must match chunkSize for the
		// loops in UpdateChunk.
		chunk = c;
	}
	
	public void Initialize()
	{
		// Reruns Start, which replaces the array with a fresh one full of Block.air, rebuilds the
		// mesh and adds this chunk to World.chunks again.
		Start ();
	}
}
