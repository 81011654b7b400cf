/*
 * Drives a vessel from server messages and places remote passengers on its numbered seats. Awake
 * binds the shared SmartFox connection, listens for extension responses and caches 109 seat
 * objects found by the names chair00, chair01 and so on. "VesPo" moves and rotates this transform
 * to the received pose. "StLi", "UpSt" and "DlSt" parse the seat number from their "seat" string
 * and pass the user id to that seat's DB_VesselSeatsManagement_02. Each frame, Update also lets a
 * NetworkTransform compare the object's transform against its last state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X.Util;
using Sfs2X.Entities.Variables;


public class DB_FlyShipCentralCommand : MonoBehaviour {
	
	public Transform myself;
	public bool displayPosition = false;
	public bool debug = true;
	
	//seats
	public GameObject[] seat_;
	
	
	SmartFox smartFox;
	NetworkTransform motion;
	DB_VesselSeatsManagement_02 seatInstallRmScript;
	/// <summary>
	/// Seat index parsed from the most recent StLi message.
	/// </summary>
	int seatN;
	
	/// <summary>
	/// Last strings received per message type, kept as fields between messages.
	/// </summary>
	private string rem_newPaxSeat = String.Empty;
	private string rem_dbSfsId = String.Empty;
	private string rem_dbSeat = String.Empty;
	private string rem_SeatLeft = String.Empty;
	
	/// <summary>
	/// Seat count; valid seat indexes run from 0 to 108.
	/// </summary>
	int nombre_seats = 109;
	
	// Use this for initialization
	void Awake () {
		if(SFS2X_Connection.IsInitialized) smartFox = SFS2X_Connection.Connection; else smartFox = new SmartFox();
		// register to smartfoxServer Events
		SubscribeEvents();
		init_seats();

	}
	
	//init seats
	void init_seats() {
		seat_ = new GameObject[nombre_seats];
		
		// Names are zero-padded to two digits: i = 7 gives "chair07", i = 42 gives "chair42", i =
		// 108 gives "chair108". GameObject.Find returns null when no active object has that name,
		// leaving that slot null.
		for(int i=0; i<nombre_seats; i++) {
			string chairN = "chair";
			if(i<10) chairN += "0";
			chairN += i;
			seat_[i] = GameObject.Find(chairN);
		}
		
	}	
	
	// Use this for initialization
	void Start () {
		// myself is assigned here, so PositioningVessel does nothing for a VesPo handled before
		// Start.
		myself = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Created on the first frame and reused afterwards.
		if(motion == null) motion = new NetworkTransform(gameObject);
   		if(displayPosition) print( "transformee = " + transform.position.x + ", " + transform.position.y + ", " + transform.position.z + ", " +  transform.rotation.x + ", " + transform.rotation.y + ", " + transform.rotation.z + ", " +  transform.rotation.w + ", ");
		// Called for its side effect; the returned flag is not used here.
		MotionDetect();
	}
	
	
	// reception From SFSserver
	void OnExtensionResponse(BaseEvent evt)
	{
		// Get data object
   		string cmd = (string)evt.Params["cmd"];
   		ISFSObject dt = (SFSObject)evt.Params["params"];
   		
		switch (cmd)
		{
	    	//position update of vessel
	    	case "VesPo":
	    		
	    		// The int id is turned into a string by concatenation; PositioningVessel moves
	    		// this object whatever the id is.
	    		string vesselId = String.Empty + dt.GetInt("vesselId");
	    		
	    		float itemX = dt.GetFloat("x");
	    		float itemY = dt.GetFloat("y");
	    		float itemZ = dt.GetFloat("z");
	    		
	    		// t, u, v and w are the quaternion's x, y, z and w components, in that order.
	    		float itemT = dt.GetFloat("t");
	    		float itemU = dt.GetFloat("u");
	    		float itemV = dt.GetFloat("v");
	    		float itemW = dt.GetFloat("w");
	    		
	    		PositioningVessel (vesselId, itemX, itemY, itemZ, itemT, itemU, itemV, itemW);
	    		
	    	break;
	    	
	    	case "StLi" :
	    		rem_dbSfsId = dt.GetUtfString("user_id");
	    		rem_dbSeat = dt.GetUtfString("seat");
	    		// The seat string must parse as an integer from 0 to 108; int.Parse throws on
	    		// non-numeric text.
	    		seatN = int.Parse(rem_dbSeat);
	    		seatInstallRmScript = seat_[seatN].GetComponent<DB_VesselSeatsManagement_02>() ;
    				
				if (seatInstallRmScript == null) {
					Debug.Log (" pas de script dbVesselseatmanagement ");
				} else {
					seatInstallRmScript.InstallRemotePlayersOnSeat(rem_dbSfsId, rem_dbSeat);
				}
		    	
		    	break;
	    	
	    	
	    	
	    	// Someone joind global command
	    	case "UpSt":
	    		rem_newPaxSeat = dt.GetUtfString("seat");
	    		int newPaxId = dt.GetInt("sid");
	    		int newPaxSeat = int.Parse(rem_newPaxSeat);
				DB_VesselSeatsManagement_02 seatInstallNwRmPxScript = seat_[newPaxSeat].GetComponent<DB_VesselSeatsManagement_02>() ;
				if (seatInstallNwRmPxScript != null) {
					// Skips the message about this client itself, and any seat whose script
					// already reports occupiedSeat.
					if(newPaxId != smartFox.MySelf.Id) {
						if(!seatInstallNwRmPxScript.occupiedSeat) {
							seatInstallNwRmPxScript.InstallNewRemotePaxOnBoard(newPaxId.ToString(), rem_newPaxSeat);
						}
					}
				} else {
					Debug.Log ("seatInstallNwRmPxScript is completely null");
					
				}
	    	
	    	break;
	    	
	    	// Someone left global command
	    	
	    	case "DlSt":
	    		int leftPaxId = dt.GetInt("sid");
	    		rem_SeatLeft = dt.GetUtfString("seat");
	    		int seatLeft = int.Parse(rem_SeatLeft);
	    		// A departure of this client is ignored here; other passengers are removed through
	    		// their seat's script.
	    		if(leftPaxId!= smartFox.MySelf.Id) {
		    		DB_VesselSeatsManagement_02 seat = seat_[seatLeft].GetComponent<DB_VesselSeatsManagement_02>();
		    		seat.UnInstallPax(leftPaxId.ToString(), rem_SeatLeft);
				}
	    	
	    	break;
			
			
		}
	}
	//*************************************** Functions
		void PositioningVessel(string vesselId, float itemX, float itemY, float itemZ, float itemT, float itemU, float itemV, float itemW) {
			if(myself != null) {
				myself.position = new Vector3(itemX, itemY, itemZ);
				myself.rotation = new Quaternion(itemT, itemU, itemV, itemW);
			}
		}
	
	IEnumerator Wait(float sec)
    {
        yield return new WaitForSeconds (sec);
    }

	
	
	//*****************************************
	
	public bool MotionDetect(){
   		
    	// True when NetworkTransform.UpdateIfDifferent reports a change, false otherwise.
    	if (motion.UpdateIfDifferent()) {
			return true;
			
		}
	
		return false;
    }
	
	
	/* ******************** SFS *****************/
	///
	/// Methodes
	///
	private void SubscribeEvents()
	{
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}
	
	
	private void UnSubscribeEvents(){
		smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}
	
	
	void OnApplicationQuit() {	
		// unsubscribe from SFS events
		UnSubscribeEvents();
	}

	void OnDestroy() {
		UnSubscribeEvents();
	}
}
