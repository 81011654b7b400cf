using System;
using UnityEngine;
using System.Collections;


/// <summary>
/// Moves either the avatar or the linked robot (body/controller) with keys and mouse, handles
/// gravity and upward thrust, and picks the matching animation each frame.
/// </summary>
public class MAv_UniversalMove_01 : MonoBehaviour
{

	

	// All axes
	//----------------------------------------------------
	public enum Axes {MouseXandY=0, MouseX=1, MouseY=2}
	
	// Numeration
	//----------------------------------------------------
	private Axes Axis;
	
	
	// RESTRICTION VARIABLES
	// 360 MAX ROTATION
	/// <summary>
	/// Min = -360 / Max = 360 / With it : 360° MAX COVER
	/// </summary>
	public float sensitivityX = 5.0f;
	/// <summary>
	/// Mouse sensitivities are degrees per unit of mouse axis; they also serve as lerp rates when
	/// no mouse drag is active.
	/// </summary>
	public float sensitivityY = 5.0f;
	public float sensitivityZ = 5.0f;
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -80f;
	public float maximumY = 80f;
	
	public float minimumZ = -60f;
	public float maximumZ = 60f;
	
	// Debog View
	private float rotationX = 0F;
	private float rotationY = 0F;
	private float rotationZ = 0F;
	
	// Buffer To play
	private float currentRotX ;
	private float currentRotZ ;


	//Gravity
	//----------------------------------------------------
	public float gravity= 10f;
	
	// Var speed
	public float speed = 100.0f;
	public float robotSpeed = 60.0f;
	public float rotateSpeed = 5.0f;
	public float verticMagnitude = 10.0f;
	
	// Slerp smooth Cam Orientation
	public float rotationDampening = 3f;

	// Used for reinit orthogonal guy's position :
	// to lerp axes X - Z to zero at every frames 
	// perform smooth Cam Orientation NORMAL 
	public float smoothX = 0.5f;
	public float smoothZ = 1f;
	
	// Default axes control
	Quaternion camRotation = Quaternion.identity;
	Quaternion playRotation = Quaternion.identity;
	
	// Used under ez motions of the Vector
	public bool gravityField = true;
	public bool enterKey;
	public bool externalAnims;

	private bool mouvement ;


	
	// For gravity , NEVER call "vertical" cause it's used by the keys "down" "up" for moving the vector
	private bool gravityDispo = true;
	/// <summary>
	/// The time upward thrust must be held, in seconds, before gravity is switched off until the
	/// next landing.
	/// </summary>
	public float TimeToGraviteZero = 0.5f ;
	private float chrono = 0 ;


	// True/false checkings
	public bool grounded;
	
	// Vectors & Quat' tools

	private Vector3 moveDirection = Vector3.zero;
	
	// Free vertival control toward the top in the air
	public float verticalSpeed = 0.0f;
	private float moveSpeed = 0.0f;
	private float horizontalSpeed = 0.0f ;
	
	// Doesn't drive the robot if the player isn't equiped of a "shuttle vessel"
	public bool drivingVessel;
	
	// Sit Stool Bench Control
	public bool makingWayByArrows;
	public bool makingWayByMouse;
	private bool amISat ;
	
	
	// Light case : only a short list of anims
	public InputInterfaceManager inputcontroller;
	
	// For SwimVolume animotions
	private GameObject waterVolume ;
	private BoxCollider swimCollider ;
	public float swimColl_Y = -0.0151f ;
	

	//determine if a shuttle is controlled by the avatar
	public bool drivingShuttle;
	
	private bool avatarTypeDone ;
	private GameObject controlableVessel ;
	
	// For RC version : is it a humanoid player?
	public bool humanoid = true;
	
	//Call the Controller and play it
	private CharacterController controller;
	
	//Call the animaion script
	SimpleMove06_Anims anims;
	
	// Animation possibility for OLD 3D Vessel is a matter of "child structure", so we can control "drivingVehicle" value by
	// any script
	public bool drivingVehicle ;
	
	// the offing possibility
	public bool drivingRobot ;
	private GameObject controlableRobot ;
	private Transform body ;

		
	void Awake ()
	{
	}
	

	// Use this for initialization
	void Start ()
	{

		InitComponents() ;

	}


	/// <summary>
	/// Must be run before the first FixedUpdate, because body is used there with no null check.
	/// </summary>
	public void InitComponents(){
	
		controller = GetComponent<CharacterController>();
		controlableVessel = GameObject.FindGameObjectWithTag ("Vessel");
		controlableRobot = GameObject.FindGameObjectWithTag ("myRobot");


	// Body Rot reference
		if (!StaticSwitches.LinkedToRobot) {
			controller = GetComponent<CharacterController>();
			body = this.transform;

		} else if (controlableRobot != null) {
					humanoid = true;
					drivingRobot = true;	
					speed = robotSpeed ;

					// In robot mode, movement and rotation act on the robot's controller and
					// transform instead of this object's.
					controller = controlableRobot.GetComponent<CharacterController> ();
					body = controlableRobot.transform;
		} else {
			body = this.transform;
			Debug.Log ("je n'ai pas trouve le controlableRobot, et body = " + body);
		}
	
	
		StaticSwitches.walking = true ;
		StaticSwitches.swimming = false ;
		
	}	
	
	// Update is called once per frame
	void Update ()
	{
		
		if (!avatarTypeDone) {
			// A child tagged "localAvatar" makes the avatar humanoid, wherever it stands among the
			// children. With no children, the check is repeated every frame.
			CheckPlayerType();
		}

		if (StaticSwitches.LinkedToRobot) {
				humanoid = true;
		}


		// The player counts as driving a vessel when the flag is set or when the vessel is
		// parented under this avatar.
		if (drivingShuttle || (controlableVessel != null && controlableVessel.transform.IsChildOf (this.transform)))
		{									
			drivingVessel = true;						
		}
		else
		{								
			drivingVessel = false;				
		}



		// Adds the horizontal velocity to the vertical speed, then scales by the frame time. The
		// horizontal part uses the direction from FixedUpdate multiplied by moveSpeed.
		Vector3 gravityApplication = (moveDirection * moveSpeed) + new Vector3(0, verticalSpeed, 0);
		gravityApplication *= Time.deltaTime;
		
		
		if (gravityField){


			// then, move
			
			CollisionFlags flags = controller.Move(gravityApplication);
			// check the grounded status
			grounded = (flags & CollisionFlags.CollidedBelow) != 0;

			// a notre contact => retour a la terre
			if (grounded)
			{
				// Touching the ground ends swimming and turns gravity back on, if a long thrust
				// had switched it off.
				StaticSwitches.swimming = false ;
				if (!gravityDispo){
					GravityOn();
				}
				
				// Zeroed on landing, but the gravity subtraction below still runs in the same
				// frame, so the value stays slightly negative and keeps the controller pressed to
				// the ground.
				verticalSpeed = 0;
			}
			
			// apply gravity
			verticalSpeed -= gravity * Time.deltaTime;
			
		}

		
	}


	IEnumerator JustWait(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
	}

	void CheckPlayerType()
	{
		foreach (Transform child in transform)
		{
			if (child.tag == "localAvatar")
			{
				humanoid = true;
				avatarTypeDone = true;
				break;
			}
			else
			{
				humanoid = false;				
			}
			avatarTypeDone = true;
		}
	}	
	
	// Fixed Update (timeflied)
	//-------------------------------------------------------------------------
	
	// for locking down the real state of the key and after take a decision, used to be Update but this could extremetly bug
	// shifting occurs
	// Update -> FixedUpdate -> steal FPS
	// making some problems 
	// Don't mix them up!
	void FixedUpdate ()
	{
		// Mouse look starts from the body's current yaw and roll every step, so rotation only adds
		// up within a single step.
		currentRotX = body.rotation.eulerAngles.y ;
		currentRotZ = body.rotation.eulerAngles.z ;

		if (Input.GetMouseButton(1))
		{
			// Holding the right mouse button turns the body toward the camera's yaw, scaled by
			// rotationDampening per second.
			camRotation = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
			playRotation = Quaternion.Lerp(body.rotation, camRotation, Time.deltaTime * rotationDampening);
			body.rotation = playRotation;
		}


		// All movement input is read only while chat is not capturing keys; enterKey is set by
		// ChatController.
		if (!enterKey) {
			if ((grounded) && (!amISat)) {
					// X on the ground sits the avatar in lotus; the same key held in the air
					// thrusts downward. Right Shift blocks the sit.
					if (Input.GetKeyDown ("x") || inputcontroller.GetEventKeyDown ("x")) {
								if (!Input.GetKey ("right shift")) {
										externalAnims = false;
										StartLotus ();
										amISat = true;
								} 
						}
				}
		
		
	

			// Mouse drag left + rigth = Cam rotation around X & Z

					if (Input.GetMouseButton (0) && Input.GetMouseButton (1)) {
							if (Axis == Axes.MouseXandY) {
									currentRotX += Input.GetAxis ("Mouse X") * sensitivityX;
									rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
		                            currentRotZ += Input.GetAxis("Mouse X") * -sensitivityZ;
									Adjust360andClamp ();


									KeyLookAround ();

									// Pitch and roll from the mouse apply only in the air, so a
									// grounded avatar stays upright.
									if (!grounded)
											KeyLookUp ();

									if (!grounded)
											KeyLookRoll ();
							
									camRotation = Quaternion.Euler (0, Camera.main.transform.eulerAngles.y, 0);
									playRotation = Quaternion.Lerp (body.transform.rotation, camRotation, Time.deltaTime * rotationDampening);
						body.transform.rotation = playRotation;	
						
									}		
							
			
// Flow self rotation by arrow keys
					} else {
									currentRotX -= Mathf.Lerp (rotationX, 0, Time.deltaTime * sensitivityX);
									rotationY -= Mathf.Lerp (rotationY, 0, Time.deltaTime * sensitivityY);
		                currentRotZ -= Mathf.Lerp(rotationZ, 0, Time.deltaTime * sensitivityZ);
			
								}



		
	
			// Slerp Smoothing
					moveDirection = new Vector3 (0, 0, Input.GetAxis ("Vertical"));
				
	
					// transformer notre plan directionnel sur l'axe horizontal 
					moveDirection = body.TransformDirection (moveDirection);
					// moveDirection holds a velocity here; the vertical thrust below replaces only
					// its y part.
					moveDirection*= speed;
		


			//Animation status	if for making way
			if (Mathf.Abs( Input.GetAxis("Vertical")) > 0.1){
				makingWayByArrows = true ;
				makingWayByMouse = false ;
				if (amISat){
					StartIdle();
					externalAnims = false;
					amISat = false ;
				}
				

			}else{
				makingWayByArrows = false ;
			}

		
		//symbyotic moving left right
		if (Input.GetMouseButton (0) && Input.GetMouseButton (1)) {
						amISat = false ;
						Vector3 moveDirectionMouse = new Vector3 (0, 0, 1);
			
						// transformer notre plan directionnel sur l'axe horizontal 
						moveDirectionMouse = body.TransformDirection (moveDirectionMouse);
						// Moving by holding both mouse buttons steps the controller directly, in
						// addition to the common move below.
						moveDirectionMouse *= speed;
						controller.Move (moveDirectionMouse * Time.deltaTime);
			
						makingWayByArrows = false ;
						makingWayByMouse = true;
				} else {
					makingWayByMouse = false ;
				}



	
			// Free Up thrust
			if (Input.GetKey ("space") || inputcontroller.GetEventKey ("space") || Input.GetKey (KeyCode.JoystickButton0)) {// if de codage pour le thrust
				amISat = false ;
				moveDirection.y = verticMagnitude;
				// chrono counts the seconds thrust is held and is reset when space is released.
				// Once it reaches TimeToGraviteZero, for example 0.5 s, gravity is switched off.
				chrono += 1 * Time.deltaTime ;
			}
			
			// Free down thrust
			if (Input.GetKey ("x") || inputcontroller.GetEventKey ("x") || Input.GetKey (KeyCode.JoystickButton1)) {
				moveDirection.y = -verticMagnitude;
			}
			
			// helping rotate
			body.Rotate (0, Input.GetAxis ("Horizontal") * rotateSpeed, 0);


			if (Input.GetKeyUp ("space") || inputcontroller.GetEventKey ("z")) {
								chrono = 0;
						}
		}

		// END ENTER KEY

	if ((!drivingVessel) && (!amISat) && (!drivingShuttle )) {
			//Animation status		for flying
			if (grounded) {
					if ((makingWayByArrows || makingWayByMouse) && !enterKey) {
							externalAnims = false;
							if (StaticSwitches.walking == true) {
									StartWalk ();
							} else {
									StartRun ();
							}	
					} else {
//reinit the state anim to IDLE
							// Don't stack this, put just one instance
							if (!externalAnims) {
										StartIdle ();
							}

					}
			} else {		// just in the air : call anims (+FLY)
					if (makingWayByArrows || makingWayByMouse) {
															externalAnims = false;
															if (StaticSwitches.swimming == true) {

																	// Swimming requires an object tagged "WaterTrig"; if
																	// it is missing, this line throws.
																	waterVolume = GameObject.FindGameObjectWithTag ("WaterTrig");
																	swimCollider = waterVolume.GetComponent<Collider> () as BoxCollider;
																	
																	if (swimCollider != null) {	
																		swimCollider.center = new Vector3(0f,swimColl_Y, 0f);
																		StartSwim ();		

																	}


															} else {	
																StartFly ();
																
															}
											
					} else {
								// Don't stack this, put just one instance
								if (!externalAnims){
									if (StaticSwitches.swimming == true) {
										
										waterVolume = GameObject.FindGameObjectWithTag ("WaterTrig");
										swimCollider = waterVolume.GetComponent<Collider> () as BoxCollider;

										if (swimCollider != null){	
											swimCollider.center = new Vector3(0f,swimColl_Y, 0f);
											StartSwimIdle ();	

										}
											

									} else {
										
											if (swimCollider != null){	
												swimCollider.center = new Vector3(0f,swimColl_Y, 0f);

										}
										StartFlyIdle ();
								
									}
									
								}

					}
			
			
			}
		}
		
		
		
		

		// Reset Direction after a dash => gravity
		if (chrono >= TimeToGraviteZero)
				if (gravityDispo == true) {
						GravityOff ();
				}
		
		
		// Gravity comes back on landing only when not driving a vessel; GravityOff had cleared the
		// field.
		if (controller.isGrounded == true && drivingVessel == false) {
					gravityField = true;
		}
		
		
		// これは `CharacterController.Move`への呼び出しです（See Unity Manual）
		// Direction saved at the moment ORIENTED TO THE ANGLE OF VIEW
		controller.Move (moveDirection * Time.deltaTime);
		
		



		if (!enterKey) {
			// Yaw from the Horizontal axis is applied here a second time in the same step, since
			// it was also applied inside the input block.
			body.Rotate (0, Input.GetAxis ("Horizontal") * rotateSpeed, 0);
		}

		// smooth up if REZERO and turn back orthonormal
		float Xangle = Mathf.LerpAngle (body.eulerAngles.x, 0, Time.deltaTime * smoothX);
		float Zangle = Mathf.LerpAngle (body.eulerAngles.z, 0, Time.deltaTime * smoothZ);
		body.eulerAngles = new Vector3 (Xangle, body.eulerAngles.y, Zangle);


		
	}

	

	// KEEP these for mouse look in "MouseXandY"
	void  KeyLookAround ()
	{
		Adjust360andClamp ();
		
		body.localRotation = Quaternion.AngleAxis (currentRotX, Vector3.up);
	}

	void KeyLookUp ()
	{
		Adjust360andClamp ();
		
		body.localRotation *= Quaternion.AngleAxis (rotationY, Vector3.left);
	}

	void KeyLookRoll ()
	{
		Adjust360andClamp ();
		
		body.localRotation *= Quaternion.AngleAxis (currentRotZ, Vector3.forward);
	}


	// avoid reverting angles and rotate clamped rescricted plane, but not fully : out of a plane in Z* 

	void Adjust360andClamp ()
	{
		
		// Wraps by one turn only, then clamps to the min/max ranges; a Y value of 100 with the
		// defaults becomes 80.
		if (rotationX < -360F)
			rotationX += 360F;
		else if (rotationX > 360F)
			rotationX -= 360F;
		
		if (rotationY < -360F)
			rotationY += 360F;
		else if (rotationY > 360F)
			rotationY -= 360F;

		if (rotationZ < -360F)
			rotationZ += 360F;
		else if (rotationZ > 360F)
			rotationZ -= 360F;
		
		rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
		rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
		rotationZ = Mathf.Clamp (rotationZ, minimumZ, maximumZ);		
	}




// Anims functions
	#region anims regions
	void GravityOff()
	{
		gravityDispo = false;
		gravityField = false;
		// gravity is set back to the fixed value 10 by GravityOn, so an inspector value is lost
		// after the first dash.
		gravity = 0;
	}
	
	
	void GravityOn()
	{
		gravityDispo = true;
		gravity = 10;
	}
	
	void StartIdle()
	{
		if (humanoid == true)	
		{	
			// Calling this coroutine method without StartCoroutine does not wait at all.
			JustWait(0.01f);
			// if controlable by array key (not remote character, versus NPC )
			if (!drivingRobot) {
					// The script is found again on each call, on the avatar's children or on the
					// robot's.
					anims = GetComponentInChildren<SimpleMove06_Anims> ();
			} else {		// not controlable robot in the case of remote player. SO we can play the anim locally
					anims = controlableRobot.GetComponentInChildren<SimpleMove06_Anims> ();
			}
																								if (anims){ //feature if no present on the body
					anims.Idle ();
				}
			
			
		}	
	}
	
	void StartWalk()
	{
		if (humanoid == true)
		{	
			JustWait(0.01f);
			if (!drivingRobot) {
					anims = GetComponentInChildren<SimpleMove06_Anims> ();
			} else {
					anims = controlableRobot.GetComponentInChildren<SimpleMove06_Anims> ();
			}
																							if (anims){
					anims.Walk ();
				}
			
		}	
	}
	
	void StartRun()
	{
		if (humanoid == true)
		{	
			JustWait(0.01f);
			if (!drivingRobot) {
					anims = GetComponentInChildren<SimpleMove06_Anims> ();
			} else {
					if (controlableRobot != null) {
								anims = controlableRobot.GetComponentInChildren<SimpleMove06_Anims> ();
						}
			}
																							if (anims){
					anims.Run ();
				}
			
			
		}	
	}
	
	void StartFly()
	{
		if (humanoid == true)
		{	
			JustWait(0.01f);
			if (!drivingRobot) {
					anims = GetComponentInChildren<SimpleMove06_Anims> ();
			} else {
					anims = controlableRobot.GetComponentInChildren<SimpleMove06_Anims> ();
			}
															if (anims){
					anims.Fly ();
				}
			
			
		}	
		
	}
	
	void StartFlyIdle()
	{
		if (humanoid == true)
		{	JustWait(0.01f);
			if (!drivingRobot) {
					anims = GetComponentInChildren<SimpleMove06_Anims> ();
			} else {
					// In robot mode this searches for the robot again, so a robot created after
					// start is picked up.
					controlableRobot = GameObject.FindGameObjectWithTag ("myRobot");
					if (controlableRobot != null) {
								anims = controlableRobot.GetComponentInChildren<SimpleMove06_Anims> ();
						}
			}
																					if (anims){
					anims.FlyIdle ();
				}
			
			
		}
	}
	
	void StartSit()
	{
		if (humanoid == true)
		{	JustWait(0.01f);
			if (!drivingRobot) {
					anims = GetComponentInChildren<SimpleMove06_Anims> ();
			} else {
					anims = controlableRobot.GetComponentInChildren<SimpleMove06_Anims> ();
			}
																		if (anims){
					anims.Sit ();
				}
			
			
		}
		
	}
	
	void StartLotus()
	{
		if (humanoid == true)
		{	JustWait(0.01f);
			// Lotus always plays on the avatar's own children, even in robot mode.
			SimpleMove06_Anims ownAnims = GetComponentInChildren<SimpleMove06_Anims>();
			if (ownAnims){
				ownAnims.Lotus ();
			}
		}
		
	}
	
	
	void StartSwim()
	{
		if (humanoid == true)
		{	JustWait(0.01f);
			if (!drivingRobot) {
					anims = GetComponentInChildren<SimpleMove06_Anims> ();
			} else {
					anims = controlableRobot.GetComponentInChildren<SimpleMove06_Anims> ();
			}
			
			if (anims){
				anims.Swim ();
			}
		}
		
	}
	
	void StartSwimIdle()
	{
		if (humanoid == true)
		{	JustWait(0.01f);
			if (!drivingRobot) {
					anims = GetComponentInChildren<SimpleMove06_Anims> ();
			} else {
					anims = controlableRobot.GetComponentInChildren<SimpleMove06_Anims> ();
			}
																								if (anims){
					anims.SwimIdle ();
				}
			
			
		}
	}


#endregion
}
