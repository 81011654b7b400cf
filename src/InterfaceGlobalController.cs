/*
 * Stops the chat panel, menu and joystick from being open together: when one opens, it asks the
 * controllers to close the other two. Player control is blocked while chat or menu is open.
 * Closing chat goes through OnChatTabClick, which calls set_chat_on back with false. The joystick
 * flag never calls check_control, so it does not affect player control.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Entities;

public class InterfaceGlobalController : MonoBehaviour {

	// Interface
	private InterfaceMenuController_Android controller_menu;
	private InterfaceChatController controller_chat;
	private bool Chat_on;
	private bool Menu_on;
	private bool Jojstick_on;

	public GameObject camera;
	public GameObject player;
	public GameObject interface_android;

	void Awake() {
		controller_menu = gameObject.GetComponent<InterfaceMenuController_Android>();
		controller_chat = gameObject.GetComponent<InterfaceChatController>();
	}

	// Use this for initialization
	void Start () {
		// With the Android interface active, mouse-driven camera rotation is off from the start.
		if (interface_android.activeSelf) {
			unactivate_MouseInput();
		}
	}

	public void set_chat_on(bool chat_on) {
		Chat_on = chat_on;
		if (chat_on) {
			if (Menu_on) {
				controller_menu.fermer_menu();
			}
			if (Jojstick_on) {
				controller_menu.fermer_joystick();
			}
		}
		check_control();
	}

	public void set_menu_on(bool menu_on) {
		Menu_on = menu_on;
		if (menu_on) {
			if (Chat_on) {
				controller_chat.OnChatTabClick();
			}
			if (Jojstick_on) {
				controller_menu.fermer_joystick();
			}
		}
		check_control();
	}

	public void set_joystick_on(bool j_on) {
		Jojstick_on = j_on;
		if (j_on) {
			if (Chat_on) {
				controller_chat.OnChatTabClick();
			}
			if (Menu_on) {
				controller_menu.fermer_menu();
			}
		}
	}

	private void check_control() {
		if ((Chat_on) || (Menu_on)) {
			bloquer_controle_joueur();
		} else {
			retablir_controle_joueur();
		}
	}

	void Update () {
	}

	/// <summary>
	/// Passing true clears enterKey and false sets it; retablir passes true and bloquer passes
	/// false.
	/// </summary>
	private void ControlMove (bool inv) {
		MAv_UniversalMove_01 moveCtrlScript = player.GetComponent<MAv_UniversalMove_01>();
		if (inv) {
			moveCtrlScript.enterKey = false;
		} else {
			moveCtrlScript.enterKey = true;
		}
	}

	public void retablir_controle_joueur() {
		camera.GetComponent<WowCamera_003>().enabled = true;
		ControlMove(true);
	}

	public void bloquer_controle_joueur() {
		camera.GetComponent<WowCamera_003>().enabled = false;
		ControlMove(false);
	}

	public void activate_camera_player() {
		camera.GetComponent<WowCamera_003>().enabled = true;
	}

	public void unactivate_camera_player() {
		camera.GetComponent<WowCamera_003>().enabled = false;
	}

	public void activate_rotation_camera() {
		camera.GetComponent<WowCamera_003>().allowMouseInputX = true;
		camera.GetComponent<WowCamera_003>().allowMouseInputY = true;
	}

	public void unactivate_rotation_camera() {
		// Resets the camera position before locking rotation.
		camera.GetComponent<WowCamera_003>().init_pos_camera();
		camera.GetComponent<WowCamera_003>().allowMouseInputX = false;
		camera.GetComponent<WowCamera_003>().allowMouseInputY = false;
	}

	public void unactivate_MouseInput() {
		camera.GetComponent<WowCamera_003>().allowMouseInputX = false;
		camera.GetComponent<WowCamera_003>().allowMouseInputY = false;
	}

	void OnApplicationQuit() {
		// On quit, the camera is re-enabled and ControlMove(true) runs.
		retablir_controle_joueur();
	}


}
