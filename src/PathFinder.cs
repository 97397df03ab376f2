using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PathFinder : MonoBehaviour {

	public GameObject pathNodeFab;

	public int operationBuffer = 100;


	public static PathFinder  pathFinder;

	public bool pathReady;

	public List<PathNode> allNodes = new List<PathNode>();

	public List<PathNode> openList = new List<PathNode>();

	public List<PathNode> closedList = new List<PathNode>();

	Vector3 currentEndPos;

	PathNode currentNode;

	PathNode startNode;
	PathNode endNode;

	bool all;

	void Start () {
	
		pathFinder = this;


	}

	/// <summary>
	/// Spreads an A*-style search over frames; pathReady is the only completion signal for callers.
	/// </summary>
	public IEnumerator FindPath(Vector3 startPos, Vector3 endPos){
		startPos = World.GetBlockPos(startPos);
		endPos = World.GetBlockPos(endPos);

		///clear all for new path finder
		allNodes = new List<PathNode>();
		openList = new List<PathNode>();
		closedList = new List<PathNode>();
		pathReady = false;
		currentEndPos = endPos;
		currentNode = null;

		//create simple path nodes (no lastPathNode pointer)
		PathNode start = World.GetSimplePathNode(startPos, endPos, 0);
		PathNode end = World.GetSimplePathNode(endPos, endPos, 0);

		//check if we have a start/end point
		if(start == null || end == null){			
			print("No Start or End point!");
			startNode = null;
			endNode = null;
			pathReady = true;
			yield break;
		}

		//add the start node
		AddPathNode(start);

		//current operation buffer (spreads the search over several frames)
		int currentBuffer = 0;

		// Stops once the best open node is at the end position or the open list runs out.
		while(GetBestOpenNode() != null && GetBestOpenNode().position != end.position){

			PathNode n = GetBestOpenNode();

			//setLastPathNode Pointer
			currentNode = n;

			FinalizeNode(n);

			currentBuffer++;

			// Yields after operationBuffer + 1 expansions, keeping each frame's work bounded.
			if(currentBuffer > operationBuffer){
				yield return null;
				currentBuffer = 0;
			}


		}

		//if the open list is empty
		//(no possible path anymore)
		//set Pathfinder status
		if(GetBestOpenNode() == null){
			startNode = null;
			endNode = null;
			pathReady = true;
			print("No path found!");
		}

	


		startNode = start;
		// On success the best open node is the one at the end position, linked back through
		// lastPathNode.
		endNode = GetBestOpenNode();
		pathReady = true;

	}

	void Update () {
	
		
	
	}

	//Add PathNode to a allNode List (checks if we already have a PathNode on this position)
	private void AddPathNode(PathNode node){
		if(node == null)
			return;

		// Positions are unique; a node reached again keeps its first parent and cost.
		foreach(PathNode n in allNodes){
			if(n.position == node.position)
				return;
		}

		if(currentNode != null){
			node.lastPathNode = currentNode;

			// Accumulated cost adds the parent's own cost, e.g. parent currentCost 3 and cost 2
			// give 5.
			node.currentCost = currentNode.currentCost + currentNode.cost;
		}

		allNodes.Add(node);

		AddOpenList(node);



	}

	//Add a PathNode to a openList (uncategorized PathNodes)
	private void AddOpenList(PathNode node){
		if(node == null || openList.Contains(node))
			return;

		openList.Add(node);
	}

	//Add a PathNode to a ClosedList an remove it from the OpenList if its there
	private void AddClosedList(PathNode node){
		if(node == null || closedList.Contains(node))
			return;

		closedList.Add(node);



		if(openList.Contains(node)){
			openList.Remove(node);
		}
	}

	//Finish a PathNode (AddClosedList) and add new Nodes to Pathfinder allNodes List
	private void FinalizeNode(PathNode node){

		Vector3 pos = node.position;

		// Only four horizontal neighbours are tried, so paths never move diagonally or vertically.
		AddPathNode(World.GetPathNode(pos + Vector3.forward	,	currentEndPos));
		AddPathNode(World.GetPathNode(pos - Vector3.forward	,	currentEndPos));
		AddPathNode(World.GetPathNode(pos + Vector3.right	,	currentEndPos));
		AddPathNode(World.GetPathNode(pos - Vector3.right	,	currentEndPos));

		AddClosedList(node);

	}

	//Gets the PathNode with lowest F Value plus current cost from the OpenList
	private PathNode GetBestOpenNode(){

		if(openList.Count == 0)
			return null;

		int bestID = 0;

		for(int i = 0; i < openList.Count; i++){
			// Ties keep the earliest open node, since only a strictly lower score replaces it.
			if(openList[i].fValue + openList[i].currentCost < openList[bestID].fValue + openList[bestID].currentCost){
				bestID = i;
			}

		}

		return openList[bestID];
	}

	//Gets the Closest PathNode from the allNodes List
	private PathNode GetClosestNode(){

		if(allNodes.Count == 0)
			return null;

		int bestID = 0;
		
		for(int i = 0; i < allNodes.Count; i++){
			if(allNodes[i] == endNode)
				continue;

			// Only closed nodes can replace index 0, but index 0 itself is returned even if it is
			// not closed.
			if(allNodes[i].distance < allNodes[bestID].distance && closedList.Contains(allNodes[i])){
				bestID = i;
			}
			
		}

		

		return allNodes[bestID];
	}
	


	//debug helper for displaying pathfinder path
	void DisplayPath(PathNode startNode, PathNode end){

		PathNode current = end;
		
		
		while(current.position != startNode.position){
			// Relies on scene objects named after the node position string, each with a renderer
			// child.
			GameObject.Find(current.position.ToString()).transform.GetChild(0).GetComponent<Renderer>().material.color = Color.yellow;
			current = current.lastPathNode;
		}
		
		GameObject.Find(startNode.position.ToString()).transform.GetChild(0).GetComponent<Renderer>().material.color = new Color(1,0.5f,0);
		
	}


	//Get the Path as list of positions (returns null if no path was found)
	public List<Vector3> GetPath(){

		if(!pathReady)
			return null;

		if(startNode == null || endNode == null)
			return null;

		List<Vector3> pos = new List<Vector3>();


		PathNode current = endNode;
		
		
		// Walks parent links from end back to start; the list is reversed so it runs start to end.
		while(current.position != startNode.position){
			pos.Add(current.position);
			current = current.lastPathNode;
		}

		pos.Add(startNode.position);

		pos.Reverse();
		
	
		return pos;
	}
	
}

[System.Serializable]
public class PathNode{

	public Vector3 position;
	public PathNode lastPathNode;

	public int cost;
	public int currentCost;

	public int distance;

	public bool isStart;
	public bool isEnd;

	public PathNode(Vector3 position, int cost, int distance){
		this.position = position;
		this.cost = cost;
		this.distance = distance;
	}

	public PathNode(){

	}

	/// <summary>
	/// The setter discards assignments; fValue is always distance plus cost.
	/// </summary>
	public int fValue{
		get{
			return distance + cost; 
		}
		set{
			
		}
	}


}
