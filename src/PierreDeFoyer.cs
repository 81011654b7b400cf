/*
 * launch_home starts a coroutine that plays the main camera animation for one second, then moves
 * this object to a home point. StaticSwitches.levelCode selects the point: "111111" chooses
 * GM_HomePoint and any other value chooses homePoint.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode()]
public class PierreDeFoyer : MonoBehaviour {

	public GameObject homePoint;
	public GameObject GM_HomePoint;
	public GUISkin gSkin;
	public int guiDepth;

	private GameObject cam;
	private string alert05 = "To go home, please click first the \"offSeat\" button !";

	void Start () {
		cam = GameObject.FindWithTag("MainCamera");
	}

	void Update () {
	}

	public void launch_home () {
		StartCoroutine(GoHome());
	}

	IEnumerator GoHome (){
		if (cam) {
			{
				cam.GetComponent<Animation>().Play();
				yield return new WaitForSeconds(1f);

				if (StaticSwitches.levelCode == "111111") {
					transform.position = GM_HomePoint.transform.position;
				} else {
					transform.position = homePoint.transform.position;
				}
				yield return new WaitForSeconds(0.05f);
			}
		} else {
			print(" Player ne trouve pas la camera");
		}
	}
}
