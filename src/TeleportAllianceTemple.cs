/*
 * When a Player-tagged collider enters this trigger, plays the main camera's animation, waits one
 * second and moves the collider to destination. A passenger-tagged collider only triggers the
 * animation.
 */
using UnityEngine;
using System.Collections;

public class TeleportAllianceTemple : MonoBehaviour {

	public Transform destination;

	private GameObject cam;
	private GameObject flyship;
	private GameObject player;
	private NetworkTransformSender scriptNTS;
	private NetworkTransformReceiver scriptNTR;
	private Sfs2X.SmartFox smartFox;
	private string extensionName1 = "SA";
	public bool debug = true;
	private string loginErrorMessage = string.Empty;

	void Awake () {
		smartFox = SFS2X_Connection.Connection;
	}

	void Start () {
		cam = GameObject.FindWithTag("MainCamera");
		flyship = GameObject.FindWithTag("Vessel");
		player = GameObject.FindWithTag("Player");
	}

	void Update () {
	}

	/// <summary>
	/// Declared as a coroutine so Unity can pause it for the one-second wait; without a main camera
	/// nothing happens.
	/// </summary>
	IEnumerator OnTriggerEnter (Collider other) {
		if ((other.CompareTag("Player"))&&(cam)) {
			{
				cam.GetComponent<Animation>().Play();
				yield return new WaitForSeconds(1f);
				if (destination != null) {
					other.transform.position = destination.transform.position;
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
