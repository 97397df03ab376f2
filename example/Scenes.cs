// The scenes, made in code as the editor's scene files would hold them: their objects, scripts,
// values and prefabs. Art is blank textures. The tests build their scenes through these builders.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Init", () => Obj("InitGame", null).AddComponent<InitGame>());
		Engine.RegisterScene("Game", Game);
		Engine.RegisterScene("ModelEditor", ModelEditor);
		Engine.RegisterScene("PathFinding", PathFinding);
	}

	static GameObject Obj(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static T Add<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// BlockList, GenerateNoise, and the player that holds World's chunk prefab, with a camera.
	static PlayerScript World(Vector3 playerPos, Quaternion look)
	{
		BlockList list = Add<BlockList>("BlockList", null);
		string[] names = { "Grass", "Dirt", "Stone", "Sand", "Glass" };
		for (int i = 0; i < names.Length; i++)
			list.blocks.Add(new Block { name = names[i], index = (byte)i, isTransparent = names[i] == "Glass", iconTexture = new Texture2D(16, 16), mainTexture = new Texture2D(128, 128) });
		list.blockTexture = new Texture2D(128, 128);

		GenerateNoise noise = Add<GenerateNoise>("GenerateNoise", null);
		noise.noiseFields = new List<NoiseField> {
			new NoiseField { noiseScaleX = 0.05f, noiseScaleY = 0.05f, maxHeight = 12, blockIndex = 1, haveTopBlock = true, topBlockIndex = 0 },
			new NoiseField { noiseScaleX = 0.1f, noiseScaleY = 0.1f, noiseOffsetX = 100, noiseOffsetY = 100, maxHeight = 10, blockIndex = 2 }
		};

		GameObject player = Obj("Player", null);
		player.transform.position = playerPos;
		player.transform.rotation = look;
		PlayerScript script = player.AddComponent<PlayerScript>();
		script.chunkFab = ChunkFab<Chunk>("Chunk");
		script.buildDistance = 30;
		player.AddComponent<Camera>();
		return script;
	}

	// A chunk prefab: the chunk script with its mesh filter, renderer and collider.
	static GameObject ChunkFab<T>(string name) where T : Component
	{
		GameObject fab = Engine.Prefab(name);
		fab.AddComponent<T>();
		fab.AddComponent<MeshFilter>();
		fab.AddComponent<MeshRenderer>();
		fab.AddComponent<MeshCollider>();
		return fab;
	}

	// A flat quad of collider at height y, to stand on.
	static void Floor(float y)
	{
		Mesh quad = new Mesh();
		quad.vertices = new[] { new Vector3(-100, y, -100), new Vector3(-100, y, 100), new Vector3(100, y, 100), new Vector3(100, y, -100) };
		quad.triangles = new[] { 0, 1, 2, 2, 3, 0 };
		Obj("Floor", null).AddComponent<MeshCollider>().sharedMesh = quad;
	}

	static void Game()
	{
		PlayerScript player = World(new Vector3(40, 20, 16), Quaternion.Euler(50, 0, 0));
		NoClipMovement move = player.gameObject.AddComponent<NoClipMovement>();
		move.speed = 8;
		move.vertSpeed = 8;
		player.gameObject.AddComponent<CustomMouseLook>();

		LoadingUI loading = Add<LoadingUI>("LoadingUI", null);
		loading.loadSlider = Add<UISlider>("LoadSlider", loading.transform);
		GameUI ui = Add<GameUI>("GameUI", null);
		Transform t = ui.transform;
		ui.loadingUI = loading.gameObject;
		ui.curBlockTexture = Add<UITexture>("CurrentBlock", t);
		ui.buildButton = Add<UIEventListener>("BuildButton", t);
		ui.cutButton = Add<UIEventListener>("CutButton", t);
		ui.blockListButton = Add<UIEventListener>("BlockListButton", t);
		ui.jumpButton = Add<UIEventListener>("JumpButton", t);
		ui.downButton = Add<UIEventListener>("DownButton", t);
		ui.rotateCameraObj = Add<UIEventListener>("RotateCamera", t);
		ui.moveUI = Obj("MoveUI", t);
		Add<JoystickTouch>("Joystick", ui.moveUI.transform);

		BlockListUI blocks = Add<BlockListUI>("BlockListUI", null);
		blocks.itemGrid = Add<UIGrid>("Grid", blocks.transform);
		GameObject item = Engine.Prefab("BlockItem");
		blocks.itemAsset = item.AddComponent<UITexture>();
		item.AddComponent<UIEventListener>();

		PlayerGUI gui = Add<PlayerGUI>("PlayerGUI", null);
		gui.crosshair = Add<GUITexture>("Crosshair", gui.transform);
	}

	static void ModelEditor()
	{
		Floor(0);
		GameObject player = Obj("Player", null);
		player.transform.position = new Vector3(0.5f, 1, -3);
		player.AddComponent<CharacterController>();
		PlayerMovment walk = player.AddComponent<PlayerMovment>();
		walk.horizontalSpeed = walk.verticalSpeed = 5;
		walk.sprintSpeed = 10;
		walk.jumpHeigt = 8;
		walk.gravity = 60;
		walk.maxFallSpeed = 20;
		walk.wallRunTime = 1;
		walk.wallRunCoolDown = 1;
		walk.cameraRotateAmount = 3;
		walk.cameraRotateSpeed = 0.2f;
		player.AddComponent<ModelEditorPlayer>().chunkFab = ChunkFab<ModelChunk>("ModelChunk");

		GameObject cam = Obj("Main Camera", player.transform);
		cam.transform.localPosition = new Vector3(0, 0.8f, 0);
		cam.transform.localRotation = Quaternion.Euler(30, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<CustomMouseLook>();

		ModelEditorGUI gui = Add<ModelEditorGUI>("ModelEditorGUI", null);
		gui.crosshair = Add<GUITexture>("Crosshair", gui.transform);
		gui.icon_colorPicker = new Texture2D(16, 16);
		gui.icon_colorChanger = new Texture2D(16, 16);
	}

	static void PathFinding()
	{
		World(new Vector3(40, 30, 40), Quaternion.Euler(90, 0, 0));
		Floor(PathLevel);
		GameObject agent = Obj("Agent", null);
		agent.transform.position = AgentStart;
		CharacterController body = agent.AddComponent<CharacterController>();
		body.height = 1;
		body.radius = 0.3f;
		agent.AddComponent<PathFinder>();
		Transform marker = Obj("EndMarker", null).transform;
		marker.position = EndMarker;
		agent.AddComponent<PathFindingSample>().endPos = marker;
	}

	// The agent walks on a floor at this height, where the terrain's hills stand in its way.
	public const float PathLevel = 6;
	public static readonly Vector3 AgentStart = new Vector3(10.5f, PathLevel + 0.5f, 10.5f);
	public static readonly Vector3 EndMarker = new Vector3(60.5f, PathLevel + 0.5f, 60.5f);
}
