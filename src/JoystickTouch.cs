using UnityEngine;

public class JoystickTouch : MonoBehaviour {

	// -1..1 on each axis, read by NoClipMovement
	public static float horizontal;
	public static float vertical;

	public float radius = 100;

	Vector2 offset;

	// NGUI sends these to the touched object
	void OnDrag (Vector2 delta) {
		offset += delta;
		horizontal = Mathf.Clamp(offset.x / radius, -1, 1);
		vertical = Mathf.Clamp(offset.y / radius, -1, 1);
	}

	void OnPress (bool isPressed) {
		if(!isPressed){
			offset = Vector2.zero;
			horizontal = 0;
			vertical = 0;
		}
	}
}
