// Written for this project from its callers: the Time button, which moves the sky to the next of its materials.
using UnityEngine;

public class SkyboxSwitch : MonoBehaviour {

	// The skies in the order the Time button goes through them.
	public Material[] skyboxes;

	public void launch_time () {
		if (skyboxes == null || skyboxes.Length == 0) return;
		// A sky that is not in the list counts as just before the first one.
		int current = System.Array.IndexOf(skyboxes, RenderSettings.skybox);
		RenderSettings.skybox = skyboxes[(current + 1) % skyboxes.Length];
	}
}
