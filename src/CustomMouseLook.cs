using UnityEngine;

public class CustomMouseLook : MonoBehaviour {

	public static bool canLook = true;
	// touch drag from GameUI, added to the mouse each frame
	public static float ver;
	public static float hor;

	public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	public float minimumY = -80f;
	public float maximumY = 80f;

	float rotationX;
	float rotationY;

	void Start () {
		// keep the rotation the scene gave the camera; x comes back as 0..360, so 350 means -10
		rotationX = transform.localEulerAngles.y;
		rotationY = transform.localEulerAngles.x;
		if(rotationY > 180){
			rotationY -= 360;
		}
		rotationY = -rotationY;
	}

	void Update () {
		if(canLook){
			rotationX += (Input.GetAxis("Mouse X") + ver) * sensitivityX;
			rotationY += (Input.GetAxis("Mouse Y") + hor) * sensitivityY;
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
			// the roll stays: PlayerMovment tilts the camera while wall running
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, transform.localEulerAngles.z);
		}
	}
}
