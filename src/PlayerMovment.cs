/*
 * Builds a local-space move vector each frame from input, sprint, gravity, jump and wall-run
 * state, then hands it to the CharacterController, turned to world space and scaled by frame time.
 * Sprinting can only start or stop while grounded, so a sprint carries through a jump. A wall run
 * starts when airborne, sprinting and touching only sides, and keeps the height steady while
 * tilting the main camera toward the remembered wall normal. It ends on timeout, slowing down,
 * losing contact or a jump, and a cooldown then holds off the next one.
 */
using UnityEngine;

public class PlayerMovment : MonoBehaviour {

	CharacterController charCon;

	public float horizontalSpeed;
	public float verticalSpeed;

	public float jumpHeigt;
	public float gravity;
	public float maxFallSpeed;

	int maxJumps = 1;
	int jumps;

	Vector3 move;

	float gravityValue;

	public float sprintSpeed;

	bool sprinting;

	public float wallRunTime;
	public float wallRunCoolDown;
	float wallRunTimer;
	float wallRunCoolDownTimer;

	bool isWallRunning;

	Vector3 currentWallNormal;

	bool gravityEnabled = true;

	public float cameraRotateAmount;
	public float cameraRotateSpeed;

	float camRotateValue, camRotateValueV;

	float currentCamRotation = 0;

	// Use this for initialization
	void Start () {
		charCon = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {

		float hor = Input.GetAxis("Horizontal");
		float ver = Input.GetAxis("Vertical");

		move = new Vector3(hor * horizontalSpeed, 0, ver * verticalSpeed);


		if(Input.GetButton("Sprint") && charCon.isGrounded){
			sprinting = true;
		}

		if(charCon.isGrounded && !Input.GetButton("Sprint")){
			sprinting = false;
		}
		
		if(sprinting){
			move = new Vector3(hor * sprintSpeed, 0, ver * sprintSpeed);
		}
		


		if(charCon.isGrounded){
			gravityValue = 0;
			// When grounded, slopes up to 90 degrees and steps of 1 unit are allowed; in the air
			// these drop to 45 degrees and 0.1.
			charCon.slopeLimit = 90;
			charCon.stepOffset = 1;
		}
		else{
			if(gravityEnabled){
				// Gravity is scaled by frame time, so fall acceleration is the same at any frame rate.
				gravityValue -= gravity * Time.deltaTime;
			}
			charCon.slopeLimit = 45f;
			charCon.stepOffset = 0.1f;
		}
		if(Input.GetButton("Jump") && charCon.isGrounded){
			// jumpHeigt is an upward speed rather than a height, and gravity then reduces it each
			// second.
			gravityValue = jumpHeigt;
		}

		//wallrun
		if(charCon.collisionFlags == CollisionFlags.CollidedSides && !charCon.isGrounded && sprinting && !isWallRunning && wallRunCoolDownTimer <= 0){
			isWallRunning = true;
			wallRunTimer = wallRunTime;

		}

		//wallrun jump
		if(isWallRunning){
			gravityValue = 0;
			gravityEnabled = false;

			// The SmoothDamp target for camera tilt: 1 while wall running, 0 otherwise.
			currentCamRotation = 1;
			if(Input.GetButtonDown("Jump")){
				wallRunCoolDownTimer = wallRunCoolDown;
				isWallRunning = false;
				gravityEnabled = true;
				gravityValue = jumpHeigt;
			}
		}else{
			gravityEnabled = true;
			currentCamRotation = 0;
		}

		//wall run timer
		if(wallRunTimer > 0)
			wallRunTimer -= Time.deltaTime;

		//wall run cool down timer
		if(wallRunCoolDownTimer > 0)
			wallRunCoolDownTimer -= Time.deltaTime;

		Vector3 vel = charCon.velocity;
		vel.y = 0;
		if(isWallRunning){
			// Speed is measured on the horizontal plane only; below 7.5 units per second the run
			// ends and the cooldown starts.
			if(wallRunTimer <= 0 || vel.magnitude < 7.5f || Input.GetButtonDown("Jump") || charCon.collisionFlags != CollisionFlags.CollidedSides){


				wallRunCoolDownTimer = wallRunCoolDown;
				isWallRunning = false;
			}
		}



		//camera rotation


		camRotateValue = Mathf.SmoothDamp(camRotateValue, currentCamRotation, ref camRotateValueV, cameraRotateSpeed);



	
		
		Quaternion desiredRotation;
		Vector3 newNormal = currentWallNormal + Vector3.up * cameraRotateAmount;
		// Rotates up toward the wall normal plus cameraRotateAmount of up; a normal of (1, 0, 0)
		// with an amount of 1 tilts 45 degrees.
		Quaternion cameraRotateQuaternion = (currentCamRotation == 1)? Quaternion.FromToRotation(Vector3.up, newNormal) : Quaternion.identity;
		desiredRotation	 = Quaternion.Slerp(Camera.main.transform.localRotation, cameraRotateQuaternion, camRotateValue);
		Camera.main.transform.localRotation = desiredRotation;


		// Caps falling speed at maxFallSpeed and leaves upward speed almost unlimited.
		gravityValue = Mathf.Clamp(gravityValue, -maxFallSpeed, 10000);
		move.y = gravityValue;
		charCon.Move(transform.TransformDirection(move * Time.deltaTime));


	}

	//remember the wall normal for wall running
	void OnControllerColliderHit(ControllerColliderHit col) {
		// Only surfaces whose normal has a y of exactly 0 count as walls.
		if(col.normal.y == 0){
			currentWallNormal = col.normal;
		}

	}
}
