// Written for this project from its callers: frames per second, read by NetworkTransformReceiver from the object tagged "FPS".
using UnityEngine;

public class FPSStorage : MonoBehaviour {

	private float fps = 60f;

	void Update () {
		if (Time.deltaTime > 0f)
			fps = 1f / Time.deltaTime;
	}

	public float GetCurrentFPS () {
		return fps;
	}
}
