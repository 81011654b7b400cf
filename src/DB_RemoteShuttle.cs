/*
 * Shows a shuttle on a remote avatar when the server reports that the user has one, and removes it
 * on request. An "Sh" or "ShLi" reply about another user clones remoteShuttle as a child of the
 * avatar named "remote_" plus the user id, and records the owner's id and name on the clone. "Sh"
 * also hides the matching local shuttle for hideShuttleTime seconds if its seat is free. A "DSh"
 * reply destroys each RemoteShuttle-tagged object whose owner matches by id or name. Replies about
 * the local user are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Logging;
using Sfs2X.Entities.Variables;
using DB_TakeAShuttle = DB_SeatOnMyOwnShuttle;

public class DB_RemoteShuttle : MonoBehaviour {

	public GameObject remoteShuttle;
	/// <summary>
	/// Seconds the local shuttle stays inactive after a remote "Sh" reply.
	/// </summary>
	public float hideShuttleTime = 0f;
	public bool debug = false;
	private GameObject [] remotePlayersContainer;
	private GameObject shuttleCopy;
	private GameObject localShuttle;
	/// <summary>
	/// Set only by the "Sh" case, just before CreateRemoteAvatarShuttle, and cleared at the end of
	/// that call, so "ShLi" never hides the local shuttle.
	/// </summary>
	private bool uniqueShuttleCreation = false;

	private NetworkTransformReceiver ntwkTransfReceiverScrpt;

	private SmartFox smartFox;

	void SubscribeEvents()
	{
		smartFox.AddEventListener(SFSEvent.USER_EXIT_ROOM, OnUserLeaveRoom);
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}

	void UnSubscribeEvents()
	{
		smartFox.RemoveEventListener(SFSEvent.USER_EXIT_ROOM, OnUserLeaveRoom);
		smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}

	// Use this for initialization
	void Awake () {
		// Takes SFS2X_Connection.Connection directly, so that connection must already exist when
		// Awake runs.
		smartFox = SFS2X_Connection.Connection;
		SubscribeEvents();
	}

	// Use this for initialization
	void Start () {
		


		
	}
	
	// Update is called once per frame
	void Update () {
		
	}






// -------------- EXTENSION RESPONSES --------------
	private void OnExtensionResponse(BaseEvent evt)
	{
		
		
		string cmd = (string)evt.Params["cmd"];
		var dataObject = (SFSObject)evt.Params["params"];

		switch(cmd) {
		case "Sh": // SHUTTLE APPEAR
			string navNbr = dataObject.GetUtfString("shuttle");
			int sfsId = dataObject.GetInt("sid");
			string sName = dataObject.GetUtfString("snme");


			if ( sfsId != smartFox.MySelf.Id){
				uniqueShuttleCreation = true;
				CreateRemoteAvatarShuttle(navNbr, sfsId, sName);
			}
		break;

		case "DSh":

		string dnavNbr = dataObject.GetUtfString("shuttle");
		int dsfsId = dataObject.GetInt("sid");
		string dsName = dataObject.GetUtfString("snme");

			if ( dsfsId != smartFox.MySelf.Id){

				DeleteRemoteAvatarShuttle(dnavNbr, dsfsId, dsName);
			}
		break;

		case "ShLi":

        
		string lnavNbr = dataObject.GetUtfString("shuttle");
		int lsfsId = dataObject.GetInt("sid");
		string lsName = dataObject.GetUtfString("snme");

		if ( lsfsId != smartFox.MySelf.Id){

			CreateRemoteAvatarShuttle(lnavNbr, lsfsId, lsName);
			}
		break;


		}

}

	private void CreateRemoteAvatarShuttle(string nav, int navOwnerId, string navOwnerName) {

		// Scans every Humanoid-tagged object for the one named "remote_" plus the owner id. A
		// shuttle is created only if that avatar already exists, and one is created for each
		// matching object.
		remotePlayersContainer = GameObject.FindGameObjectsWithTag("Humanoid");

		if (remotePlayersContainer != null) {
			
			foreach (GameObject item in remotePlayersContainer) {
				string itemName = item.transform.name;

				if (itemName == "remote_" + navOwnerId) {

				// Spawned at the avatar's position and rotation, and parented so it follows the
				// avatar.
				shuttleCopy = Instantiate(remoteShuttle, item.transform.position, item.transform.rotation);
				shuttleCopy.transform.parent = item.transform;

				// The prefab must carry MA_ShuttleOwner. The owner id and name stored here are
				// what DeleteRemoteAvatarShuttle matches on.
				MA_ShuttleOwner mAsO = shuttleCopy.GetComponent<MA_ShuttleOwner>();

				mAsO.ownerCode = navOwnerId;
				mAsO.ownerName = navOwnerName;

				ntwkTransfReceiverScrpt = item.GetComponent<NetworkTransformReceiver>();
				ntwkTransfReceiverScrpt.emptyQueue = true;

				}

			}

		}

		

        if (uniqueShuttleCreation) {

			// The tag is "vehicle_" plus the shuttle number from the reply; for example, "3" gives
			// vehicle_3. FindGameObjectWithTag skips inactive objects, so a shuttle that is
			// already hidden is not hidden again.
			localShuttle = GameObject.FindGameObjectWithTag("vehicle_" + nav);

			if (localShuttle != null) {

				DB_TakeAShuttle singleSh = localShuttle.GetComponentInChildren<DB_TakeAShuttle>();

				if (!singleSh.seatBusy) {
				localShuttle.SetActive(false);
				// Each timer keeps the shuttle it hid, so a second hide before this ends does not
				// change which object the first timer reactivates.
				StartCoroutine(HideLocalShuttleLittleTime(hideShuttleTime));
				}
			}

          uniqueShuttleCreation = false;

		} 

		
	}

	IEnumerator HideLocalShuttleLittleTime(float waitTime)
	{
		GameObject hidden = localShuttle;
		yield return new WaitForSeconds(waitTime);
		
		hidden.SetActive(true);
	}





	private void DeleteRemoteAvatarShuttle(string delNav, int delNavOwnerId, string delNavOwnerName) {
		

		// Matches by id or by name, so a shuttle is removed when either one matches. Each object
		// with this tag needs MA_ShuttleOwner.
		GameObject [] remoteShuttles = GameObject.FindGameObjectsWithTag("RemoteShuttle");

		if (remoteShuttles != null) {
			
			foreach (GameObject item in remoteShuttles) {
				MA_ShuttleOwner owner = item.GetComponent<MA_ShuttleOwner>();

				string sfsName = owner.ownerName;
				int code = owner.ownerCode;

				if (item.tag == "RemoteShuttle") {

					if (delNavOwnerId == code || sfsName == delNavOwnerName) {

						Destroy(item);
					}

				}

			}
		}





	}




// -------------- USER MANAGEMENT --------------

	private void OnUserLeaveRoom(BaseEvent evt)
	{

		string cmd = (string)evt.Params["cmd"];
		var dataObject = (SFSObject)evt.Params["params"];

		SFSUser mUser = (SFSUser)evt.Params["user"];

		var tmp = mUser.Id.ToString();
		var tmp2 = "remote_" + tmp;


	}


void OnApplicationQuit()
	{
		UnSubscribeEvents();
	}

void OnDestroy()
	{
		// Removes both listeners so the shared connection stops calling into this destroyed
		// component.
		UnSubscribeEvents();
	}

}
