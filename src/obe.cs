// Written for this project from its callers: out-of-body mode (OBE button); the body of a player who is out of it is hidden, here and on the others' screens.
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class obe : MonoBehaviour {

	// The local avatar's visible model, a child of the player.
	public GameObject body;
	// The child of a remote avatar that holds its visible model.
	public string remoteBodyName = "Body";
	public bool etherOn;

	private SmartFox smartFox = new SmartFox();

	void Awake () {
		if (SFS2X_Connection.IsInitialized)
			smartFox = SFS2X_Connection.Connection;
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}

	public void EtherOn () {
		SetEther(true);
	}

	public void EtherOff () {
		SetEther(false);
	}

	void SetEther (bool on) {
		etherOn = on;
		// The model exists only after login, so the field can't be wired in the scene: take the
		// player's child tagged "localAvatar".
		if (body == null)
			foreach (Transform child in transform)
				if (child.CompareTag("localAvatar")) body = child.gameObject;
		if (body != null)
			body.SetActive(!on);
		SFSObject data = new SFSObject();
		data.PutUtfString("cmd", "ObOn");
		data.PutInt("onOf", on ? 1 : 0);
		smartFox.Send(new ExtensionRequest("ObOn", data));
	}

	// "ObOn" comes when another player leaves or re-enters their body, and once per player out of
	// body in reply to the "ObUp" that DB_PlayerSpawnController_02 sends on arrival.
	void OnExtensionResponse (BaseEvent evt) {
		if ((string)evt.Params["cmd"] != "ObOn") return;
		ISFSObject data = (SFSObject)evt.Params["params"];
		int sid = data.GetInt("sid");
		if (sid == smartFox.MySelf.Id) return;
		GameObject remote = GameObject.Find("remote_" + sid);
		if (remote == null) return;
		Transform remoteBody = remote.transform.Find(remoteBodyName);
		if (remoteBody != null)
			remoteBody.gameObject.SetActive(data.GetInt("onOf") == 0);
	}

	void OnApplicationQuit () {
		smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}

	void OnDestroy () {
		smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}
}
