// Stand-in for NGUI's UIEventListener: passes the OnClick and OnDrag messages that the host
// sends to its object on to delegates.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void VectorDelegate (GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public VectorDelegate onDrag;

	void OnClick ()
	{
		if (onClick != null) onClick(gameObject);
	}

	void OnDrag (Vector2 delta)
	{
		if (onDrag != null) onDrag(gameObject, delta);
	}
}
