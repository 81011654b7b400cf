/*
 * While F1–F4 are held and StaticSwitches.LinkedToRobot is false, crossfades joueur over one
 * second to the matching Vitesse clip. F1 sets StaticSwitches.walking, and the other keys clear
 * it.
 */
using UnityEngine;

public class Vitesse : MonoBehaviour {

	public GameObject joueur;

	private SimpleMove06_Anims script_01;


	void Start () {
	}

	void Update () {
		if ((Input.GetKey("f1")) && (!StaticSwitches.LinkedToRobot)) {
			joueur.GetComponent<Animation>().CrossFade("Vitesse1", 1f);
			StaticSwitches.walking = true;
		}
		if ((Input.GetKey("f2")) && (!StaticSwitches.LinkedToRobot)) {
			joueur.GetComponent<Animation>().CrossFade("Vitesse2", 1f);
			StaticSwitches.walking = false;
		}
		if ((Input.GetKey("f3")) && (!StaticSwitches.LinkedToRobot)) {
			joueur.GetComponent<Animation>().CrossFade("Vitesse3", 1f);
			StaticSwitches.walking = false;
		}
		// The checks run in order, so with F1 and F4 both held the Vitesse4 crossfade is issued
		// last and walking ends false.
		if ((Input.GetKey("f4")) && (!StaticSwitches.LinkedToRobot)) {
			joueur.GetComponent<Animation>().CrossFade("Vitesse4", 1f);
			StaticSwitches.walking = false;
		}
	}
}
