/*
 * Moves the object each frame by touch-joystick input scaled by frame time, and after Jump also
 * moves it vertically, up or down per upMove, for about 0.3 seconds.
 */
using UnityEngine;

public class NoClipMovement : MonoBehaviour {

	public float speed;
	public float vertSpeed;

	bool doMove;
	float timeNote;

	public bool upMove = true;

	void Update () {

		float hor = JoystickTouch.horizontal;
		float ver = JoystickTouch.vertical;


		float delta = Time.deltaTime;

		float dir = 1;
	
		transform.Translate(new Vector3(hor * speed*delta,0, ver*speed*delta));

		if(doMove){
			if(upMove == false){
				dir = -1;
			}

			transform.Translate(new Vector3(0,dir*vertSpeed*delta,0));


			if(Time.time-timeNote > 0.3f){
				doMove = false;
			}

		}

	}

	public void Jump(){
		doMove = true;
		timeNote = Time.time;
	}


}
