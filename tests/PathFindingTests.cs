/*
 * Plays the PathFinding scene, where key G asks the agent for a path to EndMarker. The tests check
 * that a found path avoids terrain and is walked to its end, and that a walled-in start or an end
 * outside the world gives a logged failure and no path. The World rules these jobs use are also
 * checked: which cells make path nodes, how positions round to cells, and how placing a block
 * outside any chunk makes a new one.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scene "PathFinding", and the rules of World that the jobs rest on.
public class PathFindingTests
{
	[Fact]
	public void AgentFindsAPathRoundTheTerrainAndFollowsIt()
	{
		Play.Scene("PathFinding");
		Play.Run("wait 40", "key G", "wait 300");
		PathFinder finder = GameObject.Find("Agent").GetComponent<PathFinder>();
		Assert.True(finder.pathReady);
		bool blocked = false;
		for (float t = 0; t <= 1; t += 0.01f)
			blocked |= World.GetBlock(World.GetBlockPos(Scenes.AgentStart + (Scenes.EndMarker - Scenes.AgentStart) * t)) != null;
		Assert.True(blocked, "terrain stands on the straight way");
		// Every cell on the path is empty.
		Assert.All(finder.GetPath(), p => Assert.Null(World.GetBlock(p)));
		Play.Run("wait 3000");
		Vector3 end = GameObject.Find("Agent").transform.position;
		Assert.True(Vector3.Distance(end, Scenes.EndMarker) < 0.2f, "the agent stops at " + end);
	}

	[Fact]
	public void WalledInAgentOrAnEndOutsideTheWorldFindsNoPath()
	{
		Play.Scene("PathFinding");
		Play.Run("wait 40");
		Vector3 cell = World.GetBlockPos(Scenes.AgentStart);
		foreach (Vector3 side in new[] { Vector3.forward, -Vector3.forward, Vector3.right, -Vector3.right })
			World.SetBlock(cell + side, BlockList.inter.GetBlock(2));
		Assert.Contains("No path found!", Play.Logged(() => Play.Run("key G", "wait 5")));
		Play.Run("wait 60");
		// With all four sides walled in, the agent stays where it started.
		Assert.Equal(Scenes.AgentStart, GameObject.Find("Agent").transform.position);

		GameObject.Find("EndMarker").transform.position = new Vector3(200, Scenes.PathLevel + 0.5f, 200);
		Assert.Contains("No Start or End point!", Play.Logged(() => Play.Run("key G", "wait 1")));
		PathFinder finder = GameObject.Find("Agent").GetComponent<PathFinder>();
		// Even a failed search leaves pathReady true, with a null path.
		Assert.True(finder.pathReady);
		Assert.Null(finder.GetPath());
	}

	[Fact]
	public void PathNodesOnlyOnFreeCellsInsideChunksAndBlocksOutsideMakeAChunk()
	{
		Play.Game();
		Vector3 top = new Vector3(5, 15, 5), end = new Vector3(8, 15, 1);
		PathNode node = World.GetSimplePathNode(top, end, 3);
		Assert.Equal(3, node.cost);
		// distance is the sum of the axis differences: |8 − 5| + |15 − 15| + |1 − 5| = 3 + 0 + 4 =
		// 7.
		Assert.Equal(7, node.distance);
		Assert.Equal(1, World.GetPathNode(top, end).cost);
		// A cell already holding a block, one at y = 16 above the chunk's 16-block height, and one
		// where no chunk exists all give null.
		Assert.Null(World.GetPathNode(new Vector3(5, 0, 5), end));
		Assert.Null(World.GetPathNode(new Vector3(5, 16, 5), end));
		Assert.Null(World.GetPathNode(new Vector3(-1, 15, 5), end));
		// Positions round down per axis, so −0.5 goes to −1 and 2.9 goes to 2.
		Assert.Equal(new Vector3(-1, 2, 0), World.GetBlockPos(new Vector3(-0.5f, 2.9f, 0)));

		Vector3 far = new Vector3(100, 40, -3);
		Assert.Null(World.GetChunk(far));
		PlayerScript.inter.StartCoroutine(World.SetBlockWithNewChunk(far, BlockList.inter.GetBlock(1)));
		Play.Run("wait 2");
		// The chunk's position is each axis rounded down to a multiple of 16: 100 goes to 96, 40
		// goes to 32 and −3 goes to −16.
		Assert.Equal(new Vector3(96, 32, -16), World.GetChunk(far).transform.position);
		Assert.Same(BlockList.inter.GetBlock(1), World.GetBlock(far));
		Assert.Equal(26, World.chunks.Count);
	}
}
