// Written for this project from its callers: a position and rotation, taken from an object or from received values.
using UnityEngine;

public class NetworkTransform {

	private GameObject obj;
	public Vector3 position;
	public Quaternion rotation;

	public NetworkTransform(GameObject obj) {
		this.obj = obj;
		position = obj.transform.position;
		rotation = obj.transform.rotation;
	}

	public void InitFromValues(Vector3 pos, Quaternion rot) {
		position = pos;
		rotation = rot;
	}

	// Takes the object's current transform; true when it differs from the stored one.
	public bool UpdateIfDifferent() {
		Vector3 p = obj.transform.position;
		Quaternion r = obj.transform.rotation;
		float turn = Mathf.Abs(r.x - rotation.x) + Mathf.Abs(r.y - rotation.y) + Mathf.Abs(r.z - rotation.z) + Mathf.Abs(r.w - rotation.w);
		if (Vector3.Distance(p, position) < 0.001f && turn < 0.0001f)
			return false;
		position = p;
		rotation = r;
		return true;
	}
}
