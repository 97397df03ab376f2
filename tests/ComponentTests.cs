/*
 * Tests single components and plain classes outside any scene: each test resets the engine, builds
 * only the objects it needs, and runs frames through Play so their start and update code runs. The
 * areas covered are chunk meshing, the cube test mesh, texture loading, item equipping, the grid
 * map with its matrix and neighbour lookups, grid replacement and the block list. Tests that read
 * World.chunks or InvDatabase.list clear those static lists first, so entries left by earlier
 * tests are not counted.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Components and classes used on their own, run by the engine as a scene would hold them.
public class ComponentTests
{
	/// <summary>
	/// Every block gets a 128-pixel square texture, which is the size the UV check below divides
	/// pixel positions by.
	/// </summary>
	static Block NewBlock(byte index, bool transparent)
	{
		return new Block { index = index, isTransparent = transparent, mainTexture = new Texture2D(128, 128) };
	}

	[Fact]
	public void ChunkDrawsFacesTowardsAirTransparentNeighboursAndEdgesWithFaceUVs()
	{
		Engine.Reset();
		World.chunks.Clear();
		GameObject go = new GameObject("Chunk");
		// The chunk appears in World.chunks only after a frame has run, as the assertion after the
		// wait shows.
		Chunk chunk = go.AddComponent<Chunk>();
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshCollider>();
		Play.Run("wait 1");
		Assert.Contains(chunk, World.chunks);

		Block stone = NewBlock(2, false), glass = NewBlock(4, true);
		// The up face's points are given in texture pixels, a 16-pixel square from x 16 to 32 and
		// y 0 to 16.
		stone.GetFaceData(BlockFaceType.Up).uvsPointPos = new[] { new Vector2(16, 0), new Vector2(32, 0), new Vector2(32, 16), new Vector2(16, 16) };
		// SetBlockNoUpdate leaves the mesh as it is, so only the SetBlock after it rebuilds, with
		// both stones present.
		chunk.SetBlockNoUpdate(new Vector3(5, 5, 5), stone);
		chunk.SetBlock(new Vector3(6, 5, 5), stone);
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;
		// Two touching stones hide their shared faces, leaving 2 × 5 = 10 faces: 10 × 4 = 40
		// vertices and 10 × 6 = 60 triangle indices.
		Assert.Equal(40, mesh.vertices.Length);
		Assert.Equal(60, mesh.triangles.Length);
		Assert.Same(mesh, go.GetComponent<MeshCollider>().sharedMesh);
		// Finds the up face of the stone at (5,5,5) by its first two corners, which lie at height
		// 6 and run from x 5 to x 6.
		int up = mesh.vertices.Select((v, i) => i).First(i => mesh.vertices[i] == new Vector3(5, 6, 5) && mesh.vertices[i + 1] == new Vector3(6, 6, 5));
		// Each pixel point maps to u = x / 128 and v = 1 − y / 128, so (32,16) gives (0.25,
		// 0.875). The face's four UVs start at the third point and wrap around to the second.
		Assert.Equal(new[] { new Vector2(0.25f, 1 - 0.125f), new Vector2(0.125f, 1 - 0.125f), new Vector2(0.125f, 1), new Vector2(0.25f, 1) },
			mesh.uv.Skip(up).Take(4).ToArray());

		// The mesh fetched once above is read again, so these counts hold only if the chunk
		// refills that same Mesh object.
		chunk.SetBlockNoUpdate(new Vector3(6, 5, 5), glass);
		chunk.SetBlock(new Vector3(7, 5, 5), glass);
		// Stone shows its face to glass; glass hides its faces to stone and to the same glass.
		Assert.Equal(4 * (6 + 4 + 5), mesh.vertices.Length);
		// A lone block at the chunk's corner shows all 6 faces, so faces on the chunk's edges are
		// drawn too.
		chunk.SetBlock(new Vector3(0, 0, 0), stone);
		Assert.Equal(4 * (6 + 4 + 5 + 6), mesh.vertices.Length);
	}

	[Fact]
	public void TestMeshBuildsEightCubedUnitCubes()
	{
		Engine.Reset();
		GameObject go = new GameObject("TestMesh");
		// A single frame is enough for the component to add its own MeshFilter and MeshRenderer
		// and fill the mesh.
		go.AddComponent<TestMesh>();
		Play.Run("wait 1");
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;
		Assert.NotNull(go.GetComponent<MeshRenderer>());
		// The 8 × 8 × 8 = 512 cubes share no vertices: each has 6 faces × 4 = 24 vertices and 6 ×
		// 6 = 36 indices.
		Assert.Equal(512 * 24, mesh.vertices.Length);
		Assert.Equal(512 * 36, mesh.triangles.Length);
		// Cubes are unit-sized and centred on whole positions 0 to 7, so the top is 7 + 0.5 and
		// the lowest z is −0.5.
		Assert.Equal(7.5f, mesh.vertices.Max(v => v.y));
		Assert.Equal(-0.5f, mesh.vertices.Min(v => v.z));
		Assert.Equal(mesh.vertices.Length, mesh.uv.Length);
	}

	[Fact]
	public void TextureLoaderGivesTheTextureOrNullOnAnError()
	{
		Engine.Reset();
		string png = Path.GetTempFileName();
		byte[] header = new byte[33];
		// The 33 bytes hold the PNG signature and an IHDR chunk (8 + 4 length + 4 type + 13 data +
		// 4 CRC). The width field is 37 and the height field is 21, and the rest stay zero.
		new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 37, 0, 0, 0, 21 }.CopyTo(header, 0);
		File.WriteAllBytes(png, header);
		List<Texture2D> loaded = new List<Texture2D>();
		WWWTextureLoader loader = WWWTextureLoader.Create();
		loader.OnLoad += t => loaded.Add(t);
		loader.LoadTexture("file://" + png);
		// Polls for up to 1000 rounds of 5 ms plus one frame, and stops as soon as the OnLoad
		// callback has fired.
		for (int i = 0; i < 1000 && loaded.Count == 0; i++) { System.Threading.Thread.Sleep(5); Play.Run("wait 1"); }
		Assert.Equal(new[] { 37, 21 }, new[] { loaded[0].width, loaded[0].height });

		// A missing file still raises OnLoad, but with null in place of a texture.
		loader.LoadTexture("file://" + png + ".missing");
		for (int i = 0; i < 1000 && loaded.Count == 1; i++) { System.Threading.Thread.Sleep(5); Play.Run("wait 1"); }
		Assert.Equal(2, loaded.Count);
		Assert.Null(loaded[1]);
	}

	[Fact]
	public void EquipItemsEquipsItsIDsOnceAndEquipRandomItemOnClick()
	{
		Engine.Reset();
		InvDatabase.list.Clear();
		InvBaseItem sword = new InvBaseItem { id = 7, slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 5 };
		new GameObject("Database").AddComponent<InvDatabase>().items.Add(sword);
		GameObject hero = new GameObject("Hero");
		// ID 99 is in no database, so only the sword with ID 7 ends up worn.
		hero.AddComponent<EquipItems>().itemIDs = new[] { 7, 99 };
		Play.Run("wait 2");
		InvGameItem worn = hero.GetComponent<InvEquipment>().GetItem(InvBaseItem.Slot.Weapon);
		Assert.Same(sword, worn.baseItem);
		Assert.InRange(worn.itemLevel, 3, 5);
		// The component removes itself once it has equipped its items.
		Assert.Null(hero.GetComponent<EquipItems>());

		new GameObject("Random").AddComponent<EquipRandomItem>().equipment = hero.GetComponent<InvEquipment>();
		// Each click equips a newly made item, so the weapon is a different instance from the one
		// worn before.
		Play.Run("click Random");
		Assert.NotSame(worn, hero.GetComponent<InvEquipment>().GetItem(InvBaseItem.Slot.Weapon));
	}

	// A map of the test's own: grids under the map's object, set into its matrix.
	static GroundGrid Grid(GameLevelMap map, int x, int y, int z, bool isNull)
	{
		// The object is named by its coordinates and parented under the map's object.
		GameObject go = new GameObject(x + "," + y + "," + z);
		go.transform.parent = map.transform;
		GroundGrid g = go.AddComponent<GroundGrid>();
		g.isNull = isNull;
		g.SetCoord(x, y, z);
		// SetGrid must accept the place, or the test fails right here.
		Assert.True(map.mapMatrix.SetGrid(x, y, z, g));
		return g;
	}

	[Fact]
	public void GridMatrixGrowsAndFindsNeighboursStartAndEnd()
	{
		Engine.Reset();
		GameLevelMap map = new GameObject("Map").AddComponent<GameLevelMap>();
		map.mapMatrix = new GridMapMatrix(2, 2, 2);
		GroundGrid a = Grid(map, 1, 0, 1, false), b = Grid(map, 1, 1, 1, false);
		// The matrix refuses a to a place other than a's own coordinate (1,0,1), and refuses x =
		// 2, which is past the width of 2.
		Assert.False(map.mapMatrix.SetGrid(0, 0, 0, a));
		Assert.False(map.mapMatrix.SetGrid(2, 0, 0, new GameObject().AddComponent<GroundGrid>()));
		map.mapMatrix.AddX();
		map.mapMatrix.AddY();
		map.mapMatrix.AddZ();
		// Growing each axis by one gives 3 × 3 × 3 = 27 places, and grids already set keep their
		// coordinates.
		Assert.Equal(27, map.mapMatrix.tatolCount);
		Assert.Same(a, map.mapMatrix.GetGrid(1, 0, 1));
		Assert.Same(b, map.mapMatrix.GetGrid(1, 1, 1));
		Assert.Null(map.mapMatrix.GetGrid(2, 2, 2));
		Assert.Null(map.mapMatrix.GetGrid(-1, 0, 0));

		Assert.Same(b, map.GetGridUpGrid(a));
		Assert.Same(a, map.GetGridDownGrid(b));
		// The second grid above a, at (1,2,1), was never set, so that entry is null.
		Assert.Equal(new[] { b, null }, map.GetGridUpGrids(a, 2));
		GroundGrid right = Grid(map, 2, 0, 1, false), front = Grid(map, 1, 0, 2, false);
		// Right means x + 1 and front means z + 1.
		Assert.Same(right, map.GetGridRightGrid(a));
		Assert.Same(a, map.GetGridLeftGrid(right));
		Assert.Same(front, map.GetGridFontGrid(a));
		Assert.Same(a, map.GetGridBackGrid(front));

		map.SetStartGrid(a);
		map.SetEndGrid(a);
		// Start and end cannot be the same grid: making a the end grid clears it as the start
		// grid.
		Assert.Null(map.startGrid);
		Assert.Same(a, map.endGrid);
	}

	[Fact]
	public void CanMoveGroundIsTheHighestWalkableGridOfEachColumn()
	{
		Engine.Reset();
		GameLevelMap map = new GameObject("Map").AddComponent<GameLevelMap>();
		map.mapMatrix = new GridMapMatrix(3, 4, 1);
		// Column x = 0 holds solid grids at y 0 to 2 with an isNull grid on top, and column 1
		// holds only an isNull grid at y 3.
		Grid(map, 0, 0, 0, false);
		Grid(map, 0, 1, 0, false);
		GroundGrid ground = Grid(map, 0, 2, 0, false);
		Grid(map, 0, 3, 0, true);
		GroundGrid placeholder = Grid(map, 1, 3, 0, true);
		// Only the highest solid grid is walkable; a solid grid with a solid grid on it, or an
		// isNull grid, is not.
		Assert.True(ground.isCanMoveGrid());
		Assert.False(map.mapMatrix.GetGrid(0, 1, 0).isCanMoveGrid());
		Assert.False(placeholder.isCanMoveGrid());

		// Takes the top grid of each column and returns the walkable one in that column, or null
		// where the column has none.
		GroundGrid[] found = map.GetCanMoveGround(new[] { map.mapMatrix.GetGrid(0, 3, 0), placeholder, Grid(map, 2, 3, 0, true) });
		Assert.Same(ground, found[0]);
		Assert.Null(found[1]);
		Assert.Null(found[2]);
	}

	[Fact]
	public void ReplacedGridTakesItsPlaceCoordAndStart()
	{
		Engine.Reset();
		GameLevelMap map = new GameObject("Map").AddComponent<GameLevelMap>();
		map.mapMatrix = new GridMapMatrix(1, 1, 1);
		GroundGrid old = Grid(map, 0, 0, 0, false);
		map.SetStartGrid(old);
		GroundGrid asset = Engine.Prefab("Water").AddComponent<GroundGrid>();
		// The old grid is destroyed, and its copy takes over its matrix place, the start role and
		// the asset's name.
		GroundGrid replaced = old.Replace(asset);
		Assert.True(old == null);
		Assert.Same(replaced, map.mapMatrix.GetGrid(0, 0, 0));
		Assert.Same(replaced, map.startGrid);
		Assert.Same(asset, replaced.assetsGrid);
		Assert.Equal("Water", replaced.name);
		// Replace with a null asset gives null, even when called on a destroyed grid.
		Assert.Null(old.Replace(null));
	}

	[Fact]
	public void BlockListAddsRemovesGetsAndSwaps()
	{
		Engine.Reset();
		BlockList list = new GameObject("BlockList").AddComponent<BlockList>();
		Assert.Same(list, BlockList.inter);
		Block a = NewBlock(0, false), b = NewBlock(1, false);
		list.AddBlock(a);
		list.AddBlock(b);
		// Adding a block that is already in the list does not add it again.
		list.AddBlock(a);
		Assert.Equal(2, list.blockCount);
		list.SwitchBlock(0, 1);
		Assert.Same(b, list.GetBlock(0));
		// A swap with index 2, past the two blocks, changes nothing.
		list.SwitchBlock(0, 2);
		Assert.Same(b, list.GetBlock(0));
		Assert.Null(list.GetBlock(2));
		// Removing b moves a up to index 0.
		list.RemoveBlock(b);
		Assert.Same(a, list.GetBlock(0));
	}
}
