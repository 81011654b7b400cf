// Written for this project from its callers: a chair of the great vessel; a click seats the local player (chair00 is the pilot seat: the vessel then rides with the pilot), and the server's seat messages place the other players.
using UnityEngine;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class DB_VesselSeatsManagement_02 : MonoBehaviour {

	public bool occupiedSeat;
	// Sent with "VesPo"; DB_FlyShipCentralCommand applies any id to its own vessel.
	public int vesselId = 0;
	// The pilot's gravity once off the seat (MAv_UniversalMove_01's own value).
	public float gravityOff = 10;

	// The chair the local player sits on, so that he takes one seat at a time.
	private static DB_VesselSeatsManagement_02 localSeat;

	private string seat;
	private bool pilotSeat;
	private GameObject vessel;
	private GameObject localPlayer;
	private MAv_UniversalMove_01 mavUnivMove;
	private SimpleMove06_Anims anim06;
	private GameObject remotePax;
	private SmartFox smartFox = new SmartFox();

	void Awake () {
		if (SFS2X_Connection.IsInitialized)
			smartFox = SFS2X_Connection.Connection;
		// "chair00" gives seat "00", "chair108" gives "108".
		seat = name.Substring("chair".Length);
		pilotSeat = seat == "00";
	}

	void Start () {
		vessel = GameObject.FindWithTag("Vessel");
		localPlayer = GameObject.FindWithTag("Player");
		mavUnivMove = localPlayer.GetComponent<MAv_UniversalMove_01>();
	}

	void Update () {
		// As on the shuttle, the pilot is held in the Lotus pose; the mover plays no anim while
		// the vessel is his child.
		if (localSeat == this && pilotSeat && anim06 != null)
			anim06.Lotus();
		// A remote player who left the room frees the chair.
		if (occupiedSeat && localSeat != this && remotePax == null)
			occupiedSeat = false;
	}

	void OnMouseDown () {
		if (occupiedSeat || localSeat != null) return;
		localSeat = this;
		occupiedSeat = true;
		localPlayer.transform.position = transform.position;
		localPlayer.transform.rotation = transform.rotation;
		anim06 = localPlayer.GetComponentInChildren<SimpleMove06_Anims>();
		StaticSwitches.walking = false;
		if (pilotSeat) {
			// The vessel becomes a child of the pilot and flies with the pilot's own controls.
			vessel.transform.parent = localPlayer.transform;
			mavUnivMove.gravity = 0;
			mavUnivMove.gravityField = false;
			mavUnivMove.grounded = false;
			// The fall speed left from walking would carry on with no gravity: the mover's next
			// FixedUpdate turns gravityField back on, its grounded flag being from the last step.
			mavUnivMove.verticalSpeed = 0;
		} else {
			// A passenger rides on the chair and does not steer.
			localPlayer.transform.parent = transform;
			mavUnivMove.enabled = false;
			if (anim06 != null)
				anim06.Sit();
		}
		SendSeat("UpSt");
		localPlayer.SendMessage("ForceSendTransform");
		GameObject interf = GameObject.FindWithTag("GlobalInterfaceController");
		interf.GetComponent<GlobalInterfaceController>().MAJ_Seat_Great_Shuttle(this);
	}

	// From the "GreatShuttle seat" button.
	public void OffSeat () {
		if (localSeat != this) return;
		if (pilotSeat) {
			// The vessel stays where the pilot leaves it, and the server keeps that position.
			vessel.transform.parent = null;
			SendVesselPositionLeaving00();
			mavUnivMove.gravity = gravityOff;
			mavUnivMove.gravityField = true;
		} else {
			localPlayer.transform.parent = null;
			mavUnivMove.enabled = true;
		}
		StaticSwitches.walking = true;
		if (anim06 != null)
			anim06.FlyIdle();
		SendSeat("DlSt");
		occupiedSeat = false;
		localSeat = null;
	}

	public void SendVesselPositionLeaving00 () {
		Transform v = vessel.transform;
		SFSObject data = new SFSObject();
		data.PutUtfString("cmd", "VesPo");
		data.PutInt("vesselId", vesselId);
		data.PutFloat("x", v.position.x);
		data.PutFloat("y", v.position.y);
		data.PutFloat("z", v.position.z);
		data.PutFloat("t", v.rotation.x);
		data.PutFloat("u", v.rotation.y);
		data.PutFloat("v", v.rotation.z);
		data.PutFloat("w", v.rotation.w);
		smartFox.Send(new ExtensionRequest("VesPo", data));
	}

	void SendSeat (string cmd) {
		SFSObject data = new SFSObject();
		data.PutUtfString("cmd", cmd);
		data.PutUtfString("seat", seat);
		smartFox.Send(new ExtensionRequest(cmd, data));
	}

	// "StLi" on arrival: a player already seated here.
	public void InstallRemotePlayersOnSeat (string userId, string seatNr) {
		InstallNewRemotePaxOnBoard(userId, seatNr);
	}

	// "UpSt": another player took this chair.
	public void InstallNewRemotePaxOnBoard (string userId, string seatNr) {
		GameObject pax = GameObject.Find("remote_" + userId);
		if (pax == null || localSeat == this) return;
		remotePax = pax;
		occupiedSeat = true;
		pax.transform.position = transform.position;
		pax.transform.rotation = transform.rotation;
		if (pilotSeat) {
			// The vessel rides with the remote pilot, whose received transforms move both.
			vessel.transform.parent = pax.transform;
		} else {
			// The passenger rides on the chair; his own transforms wait until he stands up.
			pax.GetComponent<NetworkTransformReceiver>().enabled = false;
			pax.transform.parent = transform;
		}
	}

	// "DlSt": the other player left this chair.
	public void UnInstallPax (string userId, string seatNr) {
		if (localSeat == this) return;
		GameObject pax = GameObject.Find("remote_" + userId);
		if (pilotSeat) {
			vessel.transform.parent = null;
		} else if (pax != null) {
			pax.transform.parent = null;
			NetworkTransformReceiver receiver = pax.GetComponent<NetworkTransformReceiver>();
			// Drops the transforms queued while he was seated.
			receiver.emptyQueue = true;
			receiver.enabled = true;
		}
		occupiedSeat = false;
		remotePax = null;
	}
}
