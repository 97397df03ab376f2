/*
 * Holds one PathNode on a GameObject, set through SetPathNode.
 */
using UnityEngine;

public class PathNodeComponent : MonoBehaviour {
	
	public PathNode pathNodeData;

	public void SetPathNode(PathNode n){
		pathNodeData = n;
	}

}
