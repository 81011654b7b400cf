/*
 * While the pointer is held, it calls zoom_in_out(0.1f) every frame, so the zoom follows frame
 * rate: one second at 60 fps passes 6.0 in total.
 */
using UnityEngine;
using UnityEngine.EventSystems;
 
public class Button_Joystick_zoom_in : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private bool isPressed;
	public WowCamera_003 my_camera;
 
	public void OnPointerDown(PointerEventData eventData)
	{
		isPressed = true;
	}
 
	public void OnPointerUp(PointerEventData eventData)
	{
		isPressed = false;
	}

	void Update() {
		if (isPressed) {
			my_camera.zoom_in_out(0.1f);
		}
	}
}
