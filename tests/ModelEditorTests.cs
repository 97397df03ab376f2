/*
 * Plays the ModelEditor scene, where coloured voxels are placed in ModelWorld, and checks
 * placement, removal, box fill, colour sampling, cursor release, player movement, wall running,
 * and model save and load as a file or as a mesh. Editor loads the scene and sets the colour
 * sliders; Aim casts from the camera to find a cell; Place does one right click. PlaceFar places a
 * block in the chunk at (16,0,16), away from the origin, so that the saved model's box spans cells
 * held by no chunk.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene "ModelEditor", started as the start starts it.
public class ModelEditorTests
{
	static Vector3 Aim(float normal)
	{
		Transform cam = Camera.main.transform;
		RaycastHit hit;
		// The ray starts 1.5 units ahead of the camera and takes the first collider it hits.
		Physics.Raycast(new Ray(cam.position + cam.forward * 1.5f, cam.forward), out hit);
		// A positive offset along the hit normal lands in the empty cell before the hit face,
		// which is where a block would be placed.
		return World.GetBlockPos(hit.point + hit.normal * normal);
	}

	static string Editor()
	{
		string dir = Play.Scene("ModelEditor");
		// Sliders 0 to 2 set red, green and blue to 200, 10 and 30.
		Play.Run("wait 2", "slider 0 200", "slider 1 10", "slider 2 30", "wait 1");
		return dir;
	}

	static void Place()
	{
		Play.Run("mouse 1 down", "mouse 1 up", "wait 2");
	}

	[Fact]
	public void SingleAndDragModesPlaceRemoveFillAndSample()
	{
		Editor();
		// Toggle Mode switches to placing single blocks.
		Play.Run("click Toggle Mode");
		Vector3 cell = Aim(0.5f);
		Place();
		Color32 c = ModelWorld.GetBlock(cell);
		Assert.Equal(new byte[] { 200, 10, 30, 255 }, new[] { c.r, c.g, c.b, c.a });
		// Removing a block leaves a cell whose alpha is 0.
		Play.Run("mouse 0 down", "mouse 0 up");
		Assert.Equal(0, ModelWorld.GetBlock(cell).a);

		// Toggling back gives drag mode; after Toggle Color, the filled cells read an alpha of
		// 200.
		Play.Run("click Toggle Mode", "click Toggle Color", "wait 1");
		Vector3 a = Aim(0.5f);
		Play.Run("mouse 1 down", "axis Mouse X 1", "axis Mouse X 0");
		Vector3 b = Aim(0.5f);
		Assert.NotEqual(a, b);
		Play.Run("mouse 1 up", "wait 3");
		for (float x = System.Math.Min(a.x, b.x); x <= System.Math.Max(a.x, b.x); x++)
			Assert.Equal(200, ModelWorld.GetBlock(new Vector3(x, 0, a.z)).a);

		// The middle button samples the aimed cell's colour back into the sliders, so red goes
		// from 1 back to 200.
		Play.Run("slider 0 1", "wait 1");
		Assert.Equal(1, ModelEditorGUI.r);
		Play.Run("mouse 2 down");
		Assert.Equal(200, ModelEditorGUI.r);

		// Holding LeftControl stops mouse look and frees the cursor, and releasing it turns look
		// back on.
		Play.Run("hold LeftControl");
		Assert.False(CustomMouseLook.canLook);
		Assert.False(Screen.lockCursor);
		Play.Run("let LeftControl", "wait 1");
		Assert.True(CustomMouseLook.canLook);
	}

	[Fact]
	public void PlayerWalksSprintsAndJumps()
	{
		Editor();
		Transform player = GameObject.Find("Player").transform;
		float z = player.position.z;
		Play.Run("axis Vertical 1", "wait 30", "axis Vertical 0", "wait 2");
		float walked = player.position.z - z;
		// 30 frames of walking cover 2.4 to 2.7 units, about 5 units per second.
		Assert.InRange(walked, 2.4f, 2.7f);
		Play.Run("hold Sprint", "axis Vertical -1", "wait 30", "axis Vertical 0", "let Sprint", "wait 2");
		// Sprinting back for the same 30 frames covers about twice the walked distance.
		Assert.InRange(z + walked - player.position.z, 4.9f, 5.3f);
		float y = player.position.y;
		Play.Run("hold Jump", "wait 1", "let Jump", "wait 3");
		Assert.True(player.position.y > y + 0.2f);
		Play.Run("wait 60");
		// After 60 frames the player is back at the height it jumped from.
		Assert.Equal(y, player.position.y, 2);
	}

	[Fact]
	public void SprintingJumpAlongAWallRunsOnIt()
	{
		Editor();
		ModelWorld.CreateChunk(Vector3.zero);
		Play.Run("wait 1");
		for (int y = 0; y < 4; y++)
			for (int z = 0; z < 16; z++)
				ModelWorld.SetBlockNoUpdate(new Vector3(2, y, z), new Color32(9, 9, 9, 255));
		ModelWorld.GetChunk(Vector3.zero).UpdateChunk();
		Transform player = GameObject.Find("Player").transform;
		player.position = new Vector3(1.2f, 1, 0.5f);
		// The player starts at x = 1.2, next to the wall, then sprints forward with a slight push
		// towards it and jumps.
		Play.Run("hold Sprint", "axis Vertical 1", "axis Horizontal 0.3", "wait 3", "hold Jump", "wait 2", "let Jump", "wait 30");
		Assert.True(player.position.y > 1.3f, "still on the wall at " + player.position);
		// While running on the wall, the camera rolls between 10 and 30 degrees.
		Assert.InRange(Camera.main.transform.localEulerAngles.z, 10, 30);
		Play.Run("wait 60");
		Assert.Equal(1, player.position.y, 1);
		Assert.Equal(0, Camera.main.transform.localEulerAngles.z, 0);
	}

	[Fact]
	public void ModelSavedAsFileIsLoadedBackAndShownByModelRenderer()
	{
		string dir = Editor();
		Play.Run("click Toggle Mode");
		Vector3 cell = Aim(0.5f);
		Place();
		Play.Run("key I", "type ship", "click Save Model as File", "wait 1");
		Assert.True(File.Exists(Path.Combine(dir, "Assets", "Models", "ship.vxm")));

		Play.Run("mouse 0 down", "mouse 0 up");
		Assert.Equal(0, ModelWorld.GetBlock(cell).a);
		// Loading ship restores the single cell that was removed after saving.
		Play.Run("key O", "type ship", "click Load Model", "wait 5");
		Assert.Equal(200, ModelWorld.GetBlock(cell).r);

		// A block far from the origin: the model's box spans cells that no chunk holds.
		Vector3 far = PlaceFar();
		Play.Run("key I", "type far", "click Save Model as File", "wait 1");
		Assert.True(File.Exists(Path.Combine(dir, "Assets", "Models", "far.vxm")));
		ModelWorld.SetBlock(far, new Color32());
		Play.Run("key O", "type far", "click Load Model", "wait 5");
		Assert.Equal(200, ModelWorld.GetBlock(far).r);
		// Both cells come back, the far one and the first one, even though cells between them had
		// no chunk.
		Assert.Equal(200, ModelWorld.GetBlock(cell).r);

		GameObject shown = new GameObject("Shown");
		shown.AddComponent<MeshFilter>();
		shown.AddComponent<ModelChunk>();
		shown.AddComponent<ModelRenderer>().modelName = "ship";
		Play.Run("wait 1");
		// ship holds one block, so the renderer's mesh has 6 faces × 4 = 24 vertices.
		Assert.Equal(24, shown.GetComponent<MeshFilter>().mesh.vertices.Length);
	}

	static Vector3 PlaceFar()
	{
		GameObject.Find("Player").transform.position = new Vector3(20.5f, 1, 17);
		Play.Run("wait 1");
		Vector3 far = Aim(0.5f);
		Place();
		// Chunk positions are multiples of 16, so a cell near (20,0,17) belongs to the chunk at
		// (16,0,16).
		Assert.Equal(new Vector3(16, 0, 16), ModelWorld.GetChunkPos(far));
		return far;
	}

	[Fact]
	public void ModelSavedAsMeshHoldsTheOuterFacesOfItsBlocks()
	{
		string dir = Editor();
		Play.Run("click Toggle Mode");
		Vector3 first = Aim(0.5f);
		Place();
		Vector3 second = Aim(0.5f);
		// The second aim hits the first block, so the two blocks are neighbours.
		Assert.Equal(1, Vector3.Distance(first, second));
		Place();
		Play.Run("key I", "type tower", "click Save Model as Mesh");
		// Saving as a mesh returns the GUI to Edit.
		Assert.Equal(ModelEditorGUI.GuiState.Edit, ModelEditorGUI.currentGuiState);

		string[] lines = File.ReadAllLines(Path.Combine(dir, "Assets", "Models", "tower.asset"));
		Vector3[] v = lines.Where(l => l.StartsWith("v ")).Select(l => l.Split(' ').Skip(1).Select(float.Parse).ToArray()).Select(p => new Vector3(p[0], p[1], p[2])).ToArray();
		// The shared face is dropped, leaving 10 faces: 40 vertex lines and 10 × 2 = 20 triangle
		// lines.
		Assert.Equal(40, v.Length);
		Assert.Equal(20, lines.Count(l => l.StartsWith("t ")));
		// The mesh starts at the model's lowest corner; two blocks in a row along z.
		Assert.All(v, p => Assert.True(p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1 && p.z >= 0 && p.z <= 2));

		// No name is typed, so the name tower entered before is reused.
		Play.Run("key I", "click Save Model as File");
		Assert.True(File.Exists(Path.Combine(dir, "Assets", "Models", "tower.vxm")), "the model still saves as a file");

		PlaceFar();
		Play.Run("key I", "type far", "click Save Model as Mesh");
		Assert.True(File.Exists(Path.Combine(dir, "Assets", "Models", "far.asset")));
	}
}
