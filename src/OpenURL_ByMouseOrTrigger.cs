/*
 * Plays the main camera's animation and waits one second. It then moves the player to destination
 * if one is set, and opens URL_ToOpen if it is non-empty. EnterWithMouse chooses the trigger path,
 * which moves the entering collider, or the click path, which moves the object found by the Player
 * tag.
 */
using UnityEngine;
using System.Collections;

public class OpenURL_ByMouseOrTrigger : MonoBehaviour {

	public string URL_ToOpen = "";
	public bool EnterWithMouse;
	public Transform destination;


	private GameObject cam;
	private GameObject player;

	void Start () {
		cam = GameObject.FindWithTag("MainCamera");
		player = GameObject.FindWithTag("Player");
	}

	/// <summary>
	/// Unity runs this trigger message as a coroutine, which allows the one-second wait. A
	/// passenger-tagged collider entering only replays the camera animation.
	/// </summary>
	IEnumerator OnTriggerEnter (Collider other) {
		if (!EnterWithMouse) {
			if ((other.CompareTag("Player"))&&(cam)) {
				{
					cam.GetComponent<Animation>().Play();
					yield return new WaitForSeconds(1f);
					if (destination != null) {
						other.transform.position = destination.transform.position;
					}
					if (!string.IsNullOrEmpty(URL_ToOpen)) {
						Application.OpenURL(URL_ToOpen);
					}
					yield return new WaitForSeconds(0.05f);
				}
			}
			if ((other.CompareTag("passenger"))&&(cam)) {
				{
					cam.GetComponent<Animation>().Play();
				}
			}
		}
	}

	IEnumerator OnMouseDown () {
		if (EnterWithMouse) {
			if (cam) {
				{
					cam.GetComponent<Animation>().Play();
					yield return new WaitForSeconds(1f);
					if (destination != null) {
						player.transform.position = destination.transform.position;
					}
					if (!string.IsNullOrEmpty(URL_ToOpen)) {
						Application.OpenURL(URL_ToOpen);
					}
					yield return new WaitForSeconds(0.05f);
				}
			}

			// The camera animation is replayed once for each object tagged passenger; with none,
			// the loop does nothing.
			GameObject[] passengers = GameObject.FindGameObjectsWithTag("passenger");
			foreach (GameObject passenger in passengers) {
				if (cam) {
					{
						cam.GetComponent<Animation>().Play();
					}
				}
			}
		}
	}
}
