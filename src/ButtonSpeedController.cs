/*
 * Sends the button's label, read once in Awake, to the joystick controller on each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSpeedController : MonoBehaviour {

	public JoystickController joystick_controller;
	public Text txt;
	private string text;

	public void Awake() {
		text = txt.text;
	}

	public void Button_Click() {
		joystick_controller.button_speed_clicked(text);
	}
}
