/*
 * Merges real keyboard input with one key bound by on-screen buttons through ButtonBindKey. The
 * down and up queries report a bound key once, after which a shared flag blocks it until the next
 * ButtonBindKey. GetEventKey reports it every frame while it stays bound.
 */
using UnityEngine;
 
public class InputInterfaceManager : MonoBehaviour {
 
	private string bindKey;
	private bool listenButtonPressed;
 
	void Start() {
		bindKey = "";
		listenButtonPressed = false;
	}
 
	void Update () {
	}
 
	public void ButtonBindKey(string key)  {
		bindKey = key;
		listenButtonPressed = false;
	}
 
	// Listen for events
	public bool GetEventKeyDown(string key)  {
		// && binds tighter than ||, so a real key press ignores the flag but still consumes a
		// pending binding.
		if (Input.GetKeyDown(key) || bindKey == key && (! listenButtonPressed)) {
			listenButtonPressed = true;
			return true;
		} else {
			key = "";
			return false;
		}
	}

	public bool GetEventKeyUp(string key)  {
		if (Input.GetKeyUp(key) || bindKey == key && (! listenButtonPressed)) {
			listenButtonPressed = true;
			return true;
		} else {
			key = "";
			return false;
		}
	}
 
	public bool GetEventKey(string key)  {
		if (Input.GetKey(key) || bindKey == key) {
			return true;
		} else {
			key = "";
			return false;
		}
	}
}
