/*
 * Builds one combined mesh of 512 unit cubes on an 8×8×8 integer grid when the component starts.
 * Start collects the cube centres and passes them to DrawCubeList. DrawCubeList makes sure a
 * MeshFilter and MeshRenderer exist, sizes flat vertex, index, UV and colour arrays by cube count,
 * and calls DrawCube once per centre. DrawCube writes one cube's 24 vertices and 36 indices into
 * that cube's own slice of those arrays, using GetNumber to turn a per-cube slot into an absolute
 * index. The finished arrays are then assigned to the filter's mesh in one go.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestMesh : MonoBehaviour {
	/// <summary>
	/// Cached on the first DrawCubeList call, either by reusing a component already on the object
	/// or by adding one; null before that call.
	/// </summary>
	private MeshFilter meshFilter;
	/// <summary>
	/// Fetched or added alongside the filter in DrawCubeList; nothing else in this class reads or
	/// changes it.
	/// </summary>
	private MeshRenderer meshRenderer;

	// Use this for initialization
	void Start () {
		// Centres run from (0,0,0) to (7,7,7), 8*8*8 = 512 in all, with k varying fastest, so a
		// centre (i,j,k) sits at list index 64i + 8j + k.
		List<Vector3> vectors = new List<Vector3> ();
		for (int i = 0; i < 8; i++) {
			for (int j = 0; j < 8; j++) {
				for (int k = 0; k < 8; k++) {
					vectors.Add(new Vector3(i, j, k));
				}
			}
		}
		// Each centre's list index becomes its cube number, which decides where its data lands in
		// the mesh arrays.
		DrawCubeList (vectors);
	}

	/// <summary>
	/// Assembles every cube in the list into a single mesh; an empty list yields zero-length arrays
	/// and so an empty mesh.
	/// </summary>
	void DrawCubeList(List<Vector3> vectors) {
		// The null checks stop repeated calls from adding a second component of the same type.
		if (meshFilter == null) {
			MeshFilter filter = GetComponent<MeshFilter> ();
			if (filter != null) {
				meshFilter = filter;
			} else {
				meshFilter = gameObject.AddComponent<MeshFilter>();
			}
		}
		if (meshRenderer == null) {
			MeshRenderer renderer = GetComponent<MeshRenderer> ();
			if (renderer != null) {
				meshRenderer = renderer;
			} else {
				meshRenderer = gameObject.AddComponent<MeshRenderer>();
			}
		}
		
		Mesh mesh;
		// Unity's MeshFilter.mesh returns a mesh owned by this filter, creating one if the filter
		// had none, so the edits below go to this object's own mesh.
		mesh = meshFilter.mesh;
		
		//cube
		Vector3[] vertices = new Vector3[24 * vectors.Count];
		// Per cube there are 6 faces × 4 vertices = 24 vertices, UVs and colours, and 6 faces × 2
		// triangles × 3 = 36 indices; for 512 cubes that is 12,288 vertices and 18,432 indices.
		int[] triangles = new int[36 * vectors.Count];
		Vector2[] uv = new Vector2[24 * vectors.Count];
		Color[] colors = new Color[24 * vectors.Count];

		// White is the base colour because DrawCube sets colours only for each cube's first eight
		// vertices; without this fill, vertices 8 to 23 would keep default(Color), which is
		// transparent black.
		for (int i = 0; i < colors.Length; i++) {
				colors [i] = Color.white;
		}

		for (int i = 0; i < vectors.Count; i++) {
			// The strides passed here must match the 24 and 36 used to size the arrays, or cubes
			// would overwrite each other's slices or run past the array end.
			DrawCube(vectors[i], i, vertices, 24, triangles, 36, uv, 24, colors, 24);
		}
		
		
		// Vertices are assigned before triangles because Unity checks triangle indices against the
		// current vertex count; the UV and colour arrays match the vertex array in length, as
		// Unity requires.
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uv;
		mesh.colors = colors;
	}

	/// <summary>
	/// Fills only the slice belonging to cubeID. Each group of four vertices is one face and holds
	/// one coordinate fixed at cubePos ± 0.5, so each cube spans one unit and neighbours on the
	/// integer grid touch without gaps. Faces shared by two neighbours are still emitted, once per
	/// cube.
	/// </summary>
	void DrawCube(Vector3 cubePos, int cubeID, Vector3[] vertices, int maxVerCount, int[] triangles, int maxTriCount, Vector2[] uv, int maxUVCount, Color[] colors, int maxColCount) {
		//top
		vertices [GetNumber (0, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y - 0.5f, cubePos.z + 0.5f);
		vertices [GetNumber (1, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y - 0.5f, cubePos.z + 0.5f);
		vertices [GetNumber (2, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y + 0.5f, cubePos.z + 0.5f);
		vertices [GetNumber (3, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y + 0.5f, cubePos.z + 0.5f);
		//down
		vertices [GetNumber (4, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y - 0.5f, cubePos.z - 0.5f);
		vertices [GetNumber (5, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y - 0.5f, cubePos.z - 0.5f);
		vertices [GetNumber (6, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y + 0.5f, cubePos.z - 0.5f);
		vertices [GetNumber (7, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y + 0.5f, cubePos.z - 0.5f);
		//left
		vertices [GetNumber (8, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y - 0.5f, cubePos.z + 0.5f);
		vertices [GetNumber (9, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y - 0.5f, cubePos.z - 0.5f);
		vertices [GetNumber (10, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y + 0.5f, cubePos.z - 0.5f);
		vertices [GetNumber (11, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y + 0.5f, cubePos.z + 0.5f);
		//right
		vertices [GetNumber (12, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y - 0.5f, cubePos.z - 0.5f);
		vertices [GetNumber (13, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y - 0.5f, cubePos.z + 0.5f);
		vertices [GetNumber (14, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y + 0.5f, cubePos.z + 0.5f);
		vertices [GetNumber (15, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y + 0.5f, cubePos.z - 0.5f);
		//back
		vertices [GetNumber (16, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y + 0.5f, cubePos.z - 0.5f);
		vertices [GetNumber (17, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y + 0.5f, cubePos.z - 0.5f);
		vertices [GetNumber (18, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y + 0.5f, cubePos.z + 0.5f);
		vertices [GetNumber (19, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y + 0.5f, cubePos.z + 0.5f);
		//front
		vertices [GetNumber (20, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y - 0.5f, cubePos.z + 0.5f);
		vertices [GetNumber (21, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y - 0.5f, cubePos.z + 0.5f);
		vertices [GetNumber (22, cubeID, maxVerCount)] = new Vector3(cubePos.x + 0.5f, cubePos.y - 0.5f, cubePos.z - 0.5f);
		vertices [GetNumber (23, cubeID, maxVerCount)] = new Vector3(cubePos.x - 0.5f, cubePos.y - 0.5f, cubePos.z - 0.5f);
		
		//top
		triangles[GetNumber(0	, cubeID, maxTriCount)] = GetNumber(4, cubeID, maxVerCount);
		// Each face is two triangles over its quad that share the quad's first vertex and its
		// opposite corner: slots 0–5 give 4,6,5 and 4,7,6 for vertices 4–7. The stored indices are
		// absolute, so for cube 1 slot 0 holds 4 + 24 = 28.
		triangles[GetNumber(1, cubeID, maxTriCount)] = GetNumber(6, cubeID, maxVerCount);
		triangles[GetNumber(2, cubeID, maxTriCount)] = GetNumber(5, cubeID, maxVerCount);
		triangles[GetNumber(3, cubeID, maxTriCount)] = GetNumber(4, cubeID, maxVerCount);
		triangles[GetNumber(4, cubeID, maxTriCount)] = GetNumber(7, cubeID, maxVerCount);
		triangles[GetNumber(5, cubeID, maxTriCount)] = GetNumber(6, cubeID, maxVerCount);
		//down
		triangles[GetNumber(6, cubeID, maxTriCount)] = GetNumber(0, cubeID, maxVerCount);
		triangles[GetNumber(7, cubeID, maxTriCount)] = GetNumber(2, cubeID, maxVerCount);
		triangles[GetNumber(8, cubeID, maxTriCount)] = GetNumber(1, cubeID, maxVerCount);
		triangles[GetNumber(9, cubeID, maxTriCount)] = GetNumber(0, cubeID, maxVerCount);
		triangles[GetNumber(10, cubeID, maxTriCount)] = GetNumber(3, cubeID, maxVerCount);
		triangles[GetNumber(11, cubeID, maxTriCount)] = GetNumber(2, cubeID, maxVerCount);
		//left
		triangles[GetNumber(12, cubeID, maxTriCount)] = GetNumber(8, cubeID, maxVerCount);
		triangles[GetNumber(13, cubeID, maxTriCount)] = GetNumber(11, cubeID, maxVerCount);
		triangles[GetNumber(14, cubeID, maxTriCount)] = GetNumber(10, cubeID, maxVerCount);
		triangles[GetNumber(15, cubeID, maxTriCount)] = GetNumber(8, cubeID, maxVerCount);
		triangles[GetNumber(16, cubeID, maxTriCount)] = GetNumber(10, cubeID, maxVerCount);
		triangles[GetNumber(17, cubeID, maxTriCount)] = GetNumber(9, cubeID, maxVerCount);
		//right
		triangles[GetNumber(18, cubeID, maxTriCount)] = GetNumber(12, cubeID, maxVerCount);
		triangles[GetNumber(19, cubeID, maxTriCount)] = GetNumber(14, cubeID, maxVerCount);
		triangles[GetNumber(20, cubeID, maxTriCount)] = GetNumber(13, cubeID, maxVerCount);
		triangles[GetNumber(21, cubeID, maxTriCount)] = GetNumber(12, cubeID, maxVerCount);
		triangles[GetNumber(22, cubeID, maxTriCount)] = GetNumber(15, cubeID, maxVerCount);
		triangles[GetNumber(23, cubeID, maxTriCount)] = GetNumber(14, cubeID, maxVerCount);
		//back
		triangles[GetNumber(24, cubeID, maxTriCount)] = GetNumber(16, cubeID, maxVerCount);
		triangles[GetNumber(25, cubeID, maxTriCount)] = GetNumber(18, cubeID, maxVerCount);
		triangles[GetNumber(26, cubeID, maxTriCount)] = GetNumber(17, cubeID, maxVerCount);
		triangles[GetNumber(27, cubeID, maxTriCount)] = GetNumber(16, cubeID, maxVerCount);
		triangles[GetNumber(28, cubeID, maxTriCount)] = GetNumber(19, cubeID, maxVerCount);
		triangles[GetNumber(29, cubeID, maxTriCount)] = GetNumber(18, cubeID, maxVerCount);
		//front
		triangles[GetNumber(30, cubeID, maxTriCount)] = GetNumber(20, cubeID, maxVerCount);
		triangles[GetNumber(31, cubeID, maxTriCount)] = GetNumber(22, cubeID, maxVerCount);
		triangles[GetNumber(32, cubeID, maxTriCount)] = GetNumber(21, cubeID, maxVerCount);
		triangles[GetNumber(33, cubeID, maxTriCount)] = GetNumber(20, cubeID, maxVerCount);
		triangles[GetNumber(34, cubeID, maxTriCount)] = GetNumber(23, cubeID, maxVerCount);
		triangles[GetNumber(35, cubeID, maxTriCount)] = GetNumber(22, cubeID, maxVerCount);
		//bottom - 20, 21, 22, 23
		
		uv[GetNumber(0, cubeID, maxUVCount)] = new Vector2(0, 2.0f / 3);
		// The texture is read as a grid of 2 columns by 3 rows. Vertices 0–3 map to the top-left
		// cell (u 0–0.5, v 2/3–1) and 4–7 to the top-right. Vertices 8–11 and 12–15 take the
		// middle row, and 16–19 and 20–23 the bottom row, so each face shows one sixth of the
		// image.
		uv[GetNumber(1, cubeID, maxUVCount)] = new Vector2(0.5f, 2.0f / 3);
		uv[GetNumber(2, cubeID, maxUVCount)] = new Vector2(0.5f, 1);
		uv[GetNumber(3, cubeID, maxUVCount)] = new Vector2(0, 1);
		
		uv[GetNumber(4, cubeID, maxUVCount)] = new Vector2(0.5f, 2.0f / 3);
		uv[GetNumber(5, cubeID, maxUVCount)] = new Vector2(1, 2.0f / 3);
		uv[GetNumber(6, cubeID, maxUVCount)] = new Vector2(1, 1);
		uv[GetNumber(7, cubeID, maxUVCount)] = new Vector2(0.5f, 1);
		
		uv[GetNumber(8, cubeID, maxUVCount)] = new Vector2(0, 1.0f / 3);
		uv[GetNumber(9, cubeID, maxUVCount)] = new Vector2(0.5f, 1.0f / 3);
		uv[GetNumber(10, cubeID, maxUVCount)] = new Vector2(0.5f, 2.0f / 3);
		uv[GetNumber(11, cubeID, maxUVCount)] = new Vector2(0, 2.0f / 3);
		
		uv[GetNumber(12, cubeID, maxUVCount)] = new Vector2(0.5f, 1.0f / 3);
		uv[GetNumber(13, cubeID, maxUVCount)] = new Vector2(1, 1.0f / 3);
		uv[GetNumber(14, cubeID, maxUVCount)] = new Vector2(1, 2.0f / 3);
		uv[GetNumber(15, cubeID, maxUVCount)] = new Vector2(0.5f, 2.0f / 3);
		
		uv[GetNumber(16, cubeID, maxUVCount)] = new Vector2(0, 0);
		uv[GetNumber(17, cubeID, maxUVCount)] = new Vector2(0.5f, 0);
		uv[GetNumber(18, cubeID, maxUVCount)] = new Vector2(0.5f, 1.0f / 3);
		uv[GetNumber(19, cubeID, maxUVCount)] = new Vector2(0, 1.0f / 3);
		
		uv[GetNumber(20, cubeID, maxUVCount)] = new Vector2(0.5f, 0);
		uv[GetNumber(21, cubeID, maxUVCount)] = new Vector2(1, 0);
		uv[GetNumber(22, cubeID, maxUVCount)] = new Vector2(1, 1.0f / 3);
		uv[GetNumber(23, cubeID, maxUVCount)] = new Vector2(0.5f, 1.0f / 3);
		//colors
		Color c = new Color (0.3f, 0.3f, 0.3f, 1f);
		// Vertices 0–3 get grey at 0.3 and vertices 4–7 get white; the remaining sixteen keep the
		// white fill from DrawCubeList.
		colors [GetNumber(0, cubeID, maxColCount)] = c;
		colors [GetNumber(1, cubeID, maxColCount)] = c;
		colors [GetNumber(2, cubeID, maxColCount)] = c;
		colors [GetNumber(3, cubeID, maxColCount)] = c;
		colors [GetNumber(4, cubeID, maxColCount)] = new Color(1, 1, 1, 1f);
		colors [GetNumber(5, cubeID, maxColCount)] = new Color(1, 1, 1, 1f);
		colors [GetNumber(6, cubeID, maxColCount)] = new Color(1, 1, 1, 1f);
		colors [GetNumber(7, cubeID, maxColCount)] = new Color(1, 1, 1, 1f);
	}

	/// <summary>
	/// Converts a per-cube slot to an absolute array index by skipping cubeID whole strides. For
	/// example, slot 5 of cube 2 with stride 24 is 5 + 2*24 = 53. No range check is done here, so
	/// callers must keep number below maxNumber.
	/// </summary>
	int GetNumber(int number, int cubeID, int maxNumber) {
		return number + cubeID * maxNumber;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
