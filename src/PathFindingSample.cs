/*
 * Pressing G restarts a coroutine that runs the PathFinder on this object between the blocks of
 * this object and endPos, then waits for it. Update then walks the CharacterController through the
 * returned positions one by one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PathFindingSample : MonoBehaviour {

	public Transform endPos;
	bool followPath;

	PathFinder pathFinder;

	int currentPathNode;

	CharacterController charCon;

	public float speed = 3;

	// Use this for initialization
	void Start () {

		charCon = GetComponent<CharacterController>();
	
		pathFinder = GetComponent<PathFinder>();
	}

	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.G)){

			StopAllCoroutines();
			StartCoroutine(MoveToPos());
		}

		if(followPath){
			if(pathFinder.pathReady){
				
				List<Vector3> path = pathFinder.GetPath();

				if(path == null){
					followPath = false;
					return;
				}
				
				// Aims at the block's centre on x and z and keeps the current height, so only
				// horizontal distance counts.
				Vector3 currentNode = path[currentPathNode] + new Vector3(0.5f, 0, 0.5f);
				currentNode.y = transform.position.y;
				
				Vector3 moveV = currentNode - transform.position;
				
				moveV.y = 0;
				
				
				// Within 0.1 units the next position is taken; after the last, following stops and
				// the index resets to 0.
				if(Vector3.Distance(currentNode, transform.position) < 0.1f){
					if(currentPathNode == path.Count - 1){
						followPath = false;
						currentPathNode = 0;
					}else{
						currentPathNode ++;
					}
				}else{
					charCon.SimpleMove(moveV.normalized * speed);
				}
			}
		}
	}

	//follow path to the end position
	IEnumerator MoveToPos(){

		StartCoroutine(pathFinder.FindPath(World.GetBlockPos(transform.position), World.GetBlockPos(endPos.position)));
		while(!pathFinder.pathReady){
			yield return null;
		}

		currentPathNode = 0;
		followPath = true;

	}
}
