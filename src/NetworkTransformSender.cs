// Written for this project from its callers: sends this object's transform ("tr") to the others while sending is on.
using UnityEngine;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class NetworkTransformSender : MonoBehaviour {

	// Not shorter than NetworkTransformReceiver.interpolationPeriod, or the receivers' queues grow.
	public float sendingPeriod = 0.2f;

	private bool sendMode;
	private float timeSinceSending;
	private NetworkTransform lastState;

	// Sends the pose at once; called again every frame by DB_SeatOnMyOwnRobot while linked, where
	// repeated calls change nothing.
	void StartSending () {
		if (!sendMode) {
			sendMode = true;
			ForceSendTransform();
		}
	}

	// Another player asked for our transform ("f" or "r" object message).
	void ForceSendTransform () {
		if (lastState == null) lastState = new NetworkTransform(gameObject);
		lastState.UpdateIfDifferent();
		SendTransform();
	}

	void Update () {
		if (!sendMode) return;
		timeSinceSending += Time.deltaTime;
		if (timeSinceSending >= sendingPeriod && lastState.UpdateIfDifferent())
			SendTransform();
	}

	void SendTransform () {
		SmartFox smartFox = SFS2X_Connection.Connection;
		if (smartFox == null) return;
		timeSinceSending = 0f;
		ISFSObject data = new SFSObject();
		data.PutUtfString("cmd", "tr");
		data.PutFloat("x", lastState.position.x);
		data.PutFloat("y", lastState.position.y);
		data.PutFloat("z", lastState.position.z);
		data.PutFloat("rx", lastState.rotation.x);
		data.PutFloat("ry", lastState.rotation.y);
		data.PutFloat("rz", lastState.rotation.z);
		data.PutFloat("w", lastState.rotation.w);
		smartFox.Send(new ExtensionRequest("tr", data));
	}
}
