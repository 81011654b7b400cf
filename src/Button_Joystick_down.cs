/*
 * Makes an on-screen button act as the bound key "x" while it is held, then binds "z" once on
 * release and goes idle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
 
public class Button_Joystick_down : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private bool isPressed;
	public InputInterfaceManager inputcontroller;
	private bool is_actif;
 
	public void OnPointerDown(PointerEventData eventData)
	{
		isPressed = true;
		is_actif = true;
	}
 
	public void OnPointerUp(PointerEventData eventData)
	{
		isPressed = false;
		// This is set on release too, so the next Update runs once more and sends the release
		// binding.
		is_actif = true;
	}

	void Update() {
		if (is_actif) {
			if (isPressed) {
				inputcontroller.ButtonBindKey("x");
			} else {
				inputcontroller.ButtonBindKey("z");
				is_actif = false;
			}
		}
	}
}
