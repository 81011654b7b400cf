/*
 * Opens URL_ToOpen when the Player-tagged collider enters this trigger, or, if EnterWithMouse is
 * set, when this object is clicked; the flag picks exactly one way.
 */
using UnityEngine;

public class OnMouseURL : MonoBehaviour {

	public string URL_ToOpen = "";
	public bool EnterWithMouse;

	private GameObject player;

	void Start () {
		player = GameObject.FindWithTag("Player");
	}

	void OnTriggerEnter (Collider other) {
		if (!EnterWithMouse) {
			if (other.CompareTag("Player")) {
				Application.OpenURL(URL_ToOpen);
			}
		}
	}

	void OnMouseDown () {
		if (EnterWithMouse) {
			Application.OpenURL(URL_ToOpen);
		}
	}
}
