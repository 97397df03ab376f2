/*
 * Plays the Init and Game scenes through Play's commands and checks what a player would see. The
 * covered areas are start-up with its ads and analytics, terrain generation and regeneration,
 * building and removing by buttons and mouse, fill mode, block choice, movement, map save and
 * load, and the idle interstitial. Each "wait n" advances n frames at 60 per second, as the idle
 * test's 599-frame waits plus one drag per 10 s bear out. Most tests start from Play.Game, which
 * is the Game scene after 40 frames, with its terrain made.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scenes "Init" and "Game", started as the start starts them.
public class GameTests
{
	/// <summary>
	/// Both helpers read through the singletons BlockList.inter and PlayerScript.inter, so a scene
	/// that sets them must be loaded first.
	/// </summary>
	static Block Block(int i) { return BlockList.inter.GetBlock(i); }
	/// <summary>
	/// Turns the point PlayerScript aims at for the given build type into the block cell that holds
	/// it.
	/// </summary>
	static Vector3 Aim(PlayerScript.BuildType type) { return World.GetBlockPos(PlayerScript.inter.GetBuilePosition(type)); }

	[Fact]
	public void StartUpInitsAdsAndAnalyticsThenLoadsGame()
	{
		// Init logs the ad set-up and the analytics start, and then loads the Game scene, which
		// holds GameUI. The InitGame object is gone, and the ad manager stays loaded.
		string log = Play.Logged(() => { Play.Scene("Init"); Play.Run("wait 2"); });
		Assert.Contains("InitAD", log);
		Assert.Contains("Umeng: start level Start", log);
		Assert.Contains("immersive", log);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.NotNull(GameObject.Find("GameUI"));
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(InitGame)));
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(ADManger)));
		// With a banner shown, ADHight is 50.
		Assert.Equal(50, ADManger.ADHight);

		// Offline, the ads are not inited, and the next scene makes no banner either.
		Application.internetReachability = NetworkReachability.NotReachable;
		try
		{
			// Reachability is put back in finally, so later tests start online even if an
			// assertion here fails.
			log = Play.Logged(() => { Play.Scene("Init"); Play.Run("wait 2"); });
			Assert.DoesNotContain("InitAD", log);
			Assert.NotNull(GameObject.Find("GameUI"));
			Assert.Equal(0, ADManger.ADHight);
		}
		finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
	}

	[Fact]
	public void TerrainFillsChunksFollowsTheSliderAndIsMadeAgainOnG()
	{
		Play.Scene("Game");
		Play.Run("wait 2");
		GameObject loading = GameObject.Find("LoadingUI");
		Assert.True(loading.activeSelf);
		// After 40 frames the world holds 25 chunks, the loading slider is full and the loading UI
		// is hidden.
		Play.Run("wait 38");
		Assert.Equal(25, World.chunks.Count);
		Assert.Equal(1f, loading.transform.GetChild(0).GetComponent<UISlider>().value);
		Assert.False(loading.activeSelf);
		Chunk first = World.GetChunk(Vector3.zero);
		Assert.NotEmpty(first.GetComponent<MeshFilter>().mesh.vertices);
		// In every column of the first chunk, blocks run unbroken from y 0 up to a height above 0,
		// and every cell above that is empty.
		for (int x = 0; x < 16; x++)
			for (int z = 0; z < 16; z++)
			{
				int height = 0;
				while (height < 16 && first.GetBlock(new Vector3(x, height, z)) != null) height++;
				Assert.True(height > 0);
				for (int y = height; y < 16; y++) Assert.Null(first.GetBlock(new Vector3(x, y, z)));
				Block top = first.GetBlock(new Vector3(x, height - 1, z));
				Assert.True(top == Block(0) || top == Block(2), "a column is topped by grass, or made of stone");
			}

		World.SetBlock(new Vector3(3, 0, 3), global::Block.air);
		// Key G makes the terrain again, so the hole dug at (3,0,3) is filled.
		Play.Run("key G", "wait 30");
		Assert.NotNull(World.GetBlock(new Vector3(3, 0, 3)));
	}

	[Fact]
	public void BuildButtonPlacesAndCutButtonRemoves()
	{
		Play.Game();
		Vector3 add = Aim(PlayerScript.BuildType.Add);
		Assert.Null(World.GetBlock(add));
		Play.Run("click BuildButton", "wait 2");
		Assert.Same(PlayerScript.inter.currentBlock, World.GetBlock(add));
		// The block just placed is what the Remove aim now hits.
		Assert.Equal(add, Aim(PlayerScript.BuildType.Remove));
		Play.Run("click CutButton");
		Assert.Null(World.GetBlock(add));
	}

	[Fact]
	public void MouseRemovesPlacesFillsAndPicks()
	{
		Play.Game();
		Vector3 solid = Aim(PlayerScript.BuildType.Remove);
		// The left button removes the aimed block at once, and the right button then places a
		// block.
		Play.Run("mouse 0 down", "mouse 0 up");
		Assert.Null(World.GetBlock(solid));

		// Number keys pick by index minus one, so Alpha4 selects Block(3).
		Play.Run("key Alpha4");
		Vector3 add = Aim(PlayerScript.BuildType.Add);
		Play.Run("mouse 1 down", "mouse 1 up", "wait 2");
		Assert.Same(Block(3), World.GetBlock(add));

		Play.Run("key M");
		Vector3 a = Aim(PlayerScript.BuildType.Add);
		// Key M turns on fill mode: the right button held while the mouse moves spans a box from a
		// to b, and every cell of that box is filled when the button is released.
		Play.Run("mouse 1 down", "axis Mouse X 1", "axis Mouse X 0");
		Vector3 b = Aim(PlayerScript.BuildType.Add);
		Assert.NotEqual(a, b);
		Play.Run("mouse 1 up", "wait 5");
		for (float x = Math.Min(a.x, b.x); x <= Math.Max(a.x, b.x); x++)
			for (float y = Math.Min(a.y, b.y); y <= Math.Max(a.y, b.y); y++)
				for (float z = Math.Min(a.z, b.z); z <= Math.Max(a.z, b.z); z++)
					Assert.Same(Block(3), World.GetBlock(new Vector3(x, y, z)));

		// The middle button picks the aimed block, which is inside the filled box, so it overrides
		// the Alpha1 choice.
		Play.Run("key M", "key Alpha1", "mouse 2 down");
		Assert.Same(World.GetBlock(Aim(PlayerScript.BuildType.Get)), PlayerScript.inter.currentBlock);
		Assert.Same(Block(3), PlayerScript.inter.currentBlock);
	}

	[Fact]
	public void BlockListAndKeysChooseTheBlock()
	{
		Play.Game();
		// The open block list hides the MoveUI, and choosing a block closes the list and shows the
		// MoveUI again.
		Play.Run("click BlockListButton");
		Assert.True(BlockListUI.isShow);
		Assert.Null(GameObject.Find("MoveUI"));
		Play.Run("click 3");
		Assert.False(BlockListUI.isShow);
		Assert.Same(Block(3), PlayerScript.inter.currentBlock);
		Assert.Same(Block(3).iconTexture, GameObject.Find("CurrentBlock").GetComponent<UITexture>().mainTexture);
		Assert.NotNull(GameObject.Find("MoveUI"));
		Play.Run("key Alpha2");
		Assert.Same(Block(1), PlayerScript.inter.currentBlock);
		// Tab moves to some other entry of the list.
		Play.Run("key Tab");
		Assert.Contains(PlayerScript.inter.currentBlock, BlockList.inter.blocks);
	}

	[Fact]
	public void JoystickJumpAndDragMoveAndTurnThePlayer()
	{
		Play.Game();
		Transform player = PlayerScript.inter.transform;
		Vector3 start = player.position;
		// A full-right joystick held for 10 frames moves 8 units per second: 8 × 10 / 60 ≈ 1.333.
		Play.Run("drag Joystick 100 0", "wait 9", "lift Joystick", "wait 5");
		Assert.Equal(start.x + 8 * 10 / 60f, player.position.x, 3);

		float y = player.position.y;
		Play.Run("click JumpButton", "wait 30");
		// Tolerance 0 allows for the rounding of the jump's expected rise of 8 × 0.3 = 2.4 units.
		Assert.Equal(y + 8 * 0.3f, player.position.y, 0);
		Play.Run("click DownButton", "click JumpButton", "wait 30");
		// DownButton makes the next jump lower the player by the same amount.
		Assert.Equal(y, player.position.y, 0);

		Vector3 forward = player.forward;
		Play.Run("drag RotateCamera 30 0", "wait 1");
		Assert.True(player.forward.x > forward.x + 0.1f, "dragging right turns the camera right");
		forward = player.forward;
		Play.Run("axis Mouse X -1", "axis Mouse X 0");
		Assert.True(player.forward.x < forward.x - 0.1f, "the mouse turns it too");

		// A player below the world is put back at the start position.
		player.position = new Vector3(40, -1, 16);
		Play.Run("wait 1");
		Assert.Equal(start, player.position);
	}

	[Fact]
	public void MapSavedIsLoadedBackAndAnUnknownNameLoadsNothing()
	{
		string dir = Play.Game();
		Vector3 dug = new Vector3(5, 0, 5), built = new Vector3(20, 15, 20);
		World.SetBlock(dug, global::Block.air);
		World.SetBlock(built, Block(4));
		Play.Run("key I", "type map1", "click Save Map");
		Assert.True(File.Exists(Path.Combine(dir, "Assets", "Maps", "map1.vxm")));

		World.SetBlock(dug, Block(2));
		World.SetBlock(built, global::Block.air);
		// Loading a name that has no file leaves the world as it is.
		Play.Run("key O", "type never", "click Load Map", "wait 30");
		Assert.Same(Block(2), World.GetBlock(dug));

		Play.Run("key O", "type map1", "click Load Map", "wait 30");
		Assert.Null(World.GetBlock(dug));
		Assert.Same(Block(4), World.GetBlock(built));
		// A successful load also closes the GUI.
		Assert.Equal(PlayerGUI.GuiState.None, PlayerGUI.currentGuiState);
	}

	[Fact]
	public void IdleForThirtySecondsShowsAnInterstitial()
	{
		Play.Scene("Init");
		// 41 frames gives Init time to load Game.
		Play.Run("wait 41");
		int opened = 0;
		Action count = () => opened++;
		GoogleMobileAd.controller.OnInterstitialOpened += count;
		try
		{
			// A drag of the camera area every 10 s is a touch: no interstitial while touching.
			for (int i = 0; i < 6; i++) Play.Run("wait 599", "drag RotateCamera 1 0");
			Assert.Equal(0, opened);
			// After the last drag, 1700 frames show no ad. The interstitial opens only once 1800
			// frames, which is 30 s, have passed without a touch.
			Play.Run("wait 1700");
			Assert.Equal(0, opened);
			Play.Run("wait 100");
			Assert.Equal(1, opened);
		}
		finally { GoogleMobileAd.controller.OnInterstitialOpened -= count; }

		// Init, Hide and Show each set ADHight: 50 while a banner shows, and 0 while it is hidden.
		ADManger.inter.Init();
		Assert.Equal(50, ADManger.ADHight);
		ADManger.Hide();
		Assert.Equal(0, ADManger.ADHight);
		ADManger.Show();
		Assert.Equal(50, ADManger.ADHight);
	}
}
