// Stand-in for NGUI's NGUITools: the two helpers src/ calls.
using UnityEngine;

public static class NGUITools
{
	// Clones prefab, puts the clone under parent at local zero with no rotation, and returns it.
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
		}
		return go;
	}

	// A random int from min to max, both ends included.
	public static int RandomRange (int min, int max)
	{
		if (min < max) return Random.Range(min, max + 1);
		return min;
	}
}
