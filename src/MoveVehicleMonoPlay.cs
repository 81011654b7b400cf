/*
 * Lets the local player board a seat by clicking it and leave with an on-screen button. Boarding
 * snaps the player to the seat and parents the seat's root object under the player. It also swaps
 * in the seated movement, controller-centre and camera-distance values. Leaving unparents that
 * root and applies the "Off" values. Start finds the main camera, player and a vehicle-tagged
 * object by tag, so these must exist then.
 */
using UnityEngine;

public class MoveVehicleMonoPlay : MonoBehaviour {
	public float speed;
	public float rotateSpeed;
	public float verticalMag;
	/// <summary>
	/// Applied to the player's CharacterController while seated; controllerCenterOff replaces it on
	/// leaving.
	/// </summary>
	public Vector3 controllerCenter;
	public GUISkin gSkin;
	public Texture buttonTexture;
	public float speedOff;
	public float rotateSpeedOff;
	public float verticalMagOff;
	public Vector3 controllerCenterOff;
	public float gravityOff;
	public float maxCamDistance = 10000;
	public float maxCamDistanceOff = 10000;
	public bool gravityFieldOff;
	private bool seatBusy;
	private MAv_UniversalMove_01 mavUnivMove;
	private SimpleMove06_Anims anim06;
	private WowCamera_003 scrpt;
	private CharacterController controller;
	private GameObject localPlayer;
	private GameObject vehicle;
	private GameObject camera_01;

	void Start () {
		camera_01 = GameObject.FindWithTag("MainCamera");
		localPlayer = GameObject.FindWithTag("Player");
		controller = localPlayer.GetComponent<CharacterController>();
		mavUnivMove = localPlayer.GetComponent<MAv_UniversalMove_01>();
		vehicle = GameObject.FindWithTag("vehicle");
		scrpt = camera_01.GetComponent<WowCamera_003>();
}

	void Update () {
		// While seated, Lotus is requested every frame, not only once at boarding.
		if (seatBusy) {
			if (anim06 != null) {
				anim06.Lotus();
			} else {
				print(" dans MoveVehicleMonoPlay, pas trouvé SimpleMove06_Anims");
			}
		}
	}

	void OnMouseDown () {
		// A second click while seated does nothing.
		if (!seatBusy) {
			localPlayer.transform.position = this.transform.position;
			localPlayer.transform.rotation = this.transform.rotation;
			seatBusy = true;
			anim06 = localPlayer.GetComponentInChildren<SimpleMove06_Anims>();
			// The vehicle's root becomes a child of the player and moves with it from here on; it
			// is the object set free again on leaving.
			vehicle = this.transform.root.gameObject;
			this.transform.root.parent = localPlayer.transform;
			controller.center = controllerCenter;
			if (mavUnivMove != null) {
				mavUnivMove.speed = speed;
				mavUnivMove.rotateSpeed = rotateSpeed;
				mavUnivMove.verticMagnitude = verticalMag;
				// Gravity is zeroed while seated; leaving applies gravityOff and gravityFieldOff.
				mavUnivMove.gravity = 0;
				mavUnivMove.gravityField = false;
			}

			if (camera_01 != null) {
				scrpt.maxDistance = maxCamDistance;
			}

		}
	}

	void OnGUI () {
		GUI.skin = gSkin;
		GUI.contentColor = Color.blue;
		if (seatBusy) {
			// Draws a 43-pixel button offset from the bottom-right corner: on a 1920x1080 screen
			// it sits at (1720, 1030).
			if (GUI.Button(new Rect((Screen.width - 200), (Screen.height - 50), 43, 43), "Off\nSeat")) {
				// The root that was parented on boarding is unparented.
				vehicle.transform.parent = null;
				controller.center = controllerCenterOff;
				if (mavUnivMove != null) {
					mavUnivMove.speed = speedOff;
					mavUnivMove.rotateSpeed = rotateSpeedOff;
					mavUnivMove.verticMagnitude = verticalMagOff;
					mavUnivMove.gravity = gravityOff;
					mavUnivMove.gravityField = gravityFieldOff;
				}

				if (camera_01 != null) {
					scrpt.maxDistance = maxCamDistanceOff;
				}

				// Clearing seatBusy stops the per-frame Lotus in Update; FlyIdle then plays once.
				seatBusy = false;
				if (anim06 != null) {
					anim06.FlyIdle();
				}
			}
		}
	}
}
