/*
 * Waits for the SmartFox room join, then asks the server extension once for the local avatar's
 * record and builds the matching avatar under this object. The ROOM_JOIN handler only raises a
 * flag. Update sees that flag, sends the "loDa" request and sets avOk so the request goes out a
 * single time. The "AvDa" reply stores gender, type and level code in StaticSwitches, instantiates
 * one prefab through CreateLocalPlayer, and then asks the NetworkController's spawn controller to
 * spawn remote players. The created flag keeps a repeated reply from building a second avatar.
 */
using UnityEngine;
using System;
using System.Linq;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Exceptions;

/// <summary>
/// Prefab fields come in male/female pairs, chosen in CreateLocalPlayer by the type letter: unitary
/// for A, alliance for B, guilde for C, tribe for D, and hord for E or any other letter.
/// </summary>
public class DB_DefineLocalPlayer_02 : MonoBehaviour
{
	
	// Local Player Data
	public Transform unitaryM;
	public Transform unitaryF;
	public Transform allianceM;
	public Transform allianceF;
	public Transform guildeM;
	public Transform guildeF;
	public Transform tribeM;
	public Transform tribeF;
	public Transform hordM;	
	public Transform hordF;	
	
	// SFS datas
	private SmartFox smartFox;
	private int sfs_Id;
	/// <summary>
	/// joinRoomOk is set by OnJoinRoom, avOk marks that the data request was sent, and created
	/// marks that the avatar exists; Awake and OnApplicationQuit reset the last two.
	/// </summary>
	private bool joinRoomOk, avOk, created;
	
	// from server
	public string levCode = String.Empty;
	private string nam = String.Empty;
	
	/// <summary>
	/// Spawn position copied from this object's transform at the moment the avatar is created.
	/// </summary>
	public float x;
	public float y;
	public float z;
	
	public bool debug = true;
	
	private SFSObject myObject;
	
	
	// ********************** SFS HANDLERS **********************
	
	private void SubscribeEvents()
	{
		// Registered in Awake so both handlers are in place before the join event and the data
		// reply can arrive.
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoinRoom);
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}
	
	
	/// <summary>
	/// Mirrors SubscribeEvents and runs on both quit and destroy, so the shared connection stops
	/// calling into this component.
	/// </summary>
	private void UnSubscribeEvents()
	{
		smartFox.RemoveEventListener(SFSEvent.ROOM_JOIN, OnJoinRoom);
		smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}
	
	
	
	public void OnDebugMessage(String message)
	{
		Debug.Log("[SFS DEBUG] " + message);
	}
	
	
	/// <summary>
	/// Only sets a flag; the data request itself is sent from Update on a following frame.
	/// </summary>
	public void OnJoinRoom(BaseEvent evt) {
		joinRoomOk = true;
	}
	
	// *****************************************************
	
	
	// Use this for initialization
	void Awake () {
		created = false;
		avOk = false;
		
		// SFS object
     	if(SFS2X_Connection.IsInitialized) smartFox = SFS2X_Connection.Connection; else smartFox = new SmartFox();
		
		SubscribeEvents();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Fires once after the room join: avOk stays true afterwards, so later frames skip the
		// request.
		if(!avOk && joinRoomOk) { 
			AskDataFromDB();
			avOk = true;
		}
	
	}
	
	
	void FixedUpdate() {
		
	}
	
	//ask for avatar config
	void AskDataFromDB() {
		SFSObject obj = new SFSObject();
		// The same command name goes both into the payload and into the extension request itself.
		obj.PutUtfString("cmd", "loDa");
		smartFox.Send(new ExtensionRequest("loDa", obj ));
	}
	
	
	
	void OnExtensionResponse(BaseEvent evt)
	{
		// Get data object
   		string cmd = (string)evt.Params["cmd"];
   		ISFSObject dt = (SFSObject)evt.Params["params"];
        
        // Only the "AvDa" reply is handled; any other extension response reaching this listener
        // falls through the switch.
        switch (cmd)
        {
    		///********************************///
    		///* SFS Back end Avatar location *///
    		///********************************///
        	
        	// avatar in DB
            case "AvDa":
                string db_avG = dt.GetUtfString("GENDER");
                string av_typ = dt.GetUtfString("AV_TYP");
				levCode = dt.GetUtfString("LEVELCODE");
				// Copied into StaticSwitches so other components can read the avatar's type,
				// gender and level code.
				StaticSwitches.avatarType = av_typ;
				StaticSwitches.avatarGenre = db_avG;
				StaticSwitches.levelCode = levCode;
				// A second AvDa reply still refreshes StaticSwitches above but never instantiates
				// another avatar or triggers remote spawning again.
				if(!created) {
				
					// create myself
					CreateLocalPlayer(db_avG, av_typ);
				
					created = true;
					
					//sfs
					GotoSpawnRemotePlayers();
					
				}
				
                break;
        
        }
        
	}
	
	
	
	/******************************************
	********   Local Player Creation    *******
	*******************************************/
			
	private void CreateLocalPlayer(string db_avG, string av_typ) {
		// The avatar appears where this object stands now, after the room join moved it to its spawn point.
		x = transform.position.x;
		y = transform.position.y;
		z = transform.position.z;
		
		// Gender "M" or "F" picks the prefab set, and any other gender value creates nothing.
		// Example: "F" with "C" instantiates guildeF, while "M" with "Z" falls to the default and
		// instantiates hordM.
		if(db_avG == "M") { // male avatar
			switch(av_typ) {
		    	case "A":
		        	// Identity rotation (0,0,0,1); parenting to this object makes the avatar
		        	// follow the player root.
		        	Transform myAv = Instantiate(unitaryM, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv.transform.parent = this.transform;
		       	break;
		       	
		        case "B":
		        	Transform myAv6 = Instantiate(allianceM, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv6.transform.parent = this.transform;
		       	break;
		       	
		        case "C":
		        	Transform myAv2 = Instantiate(guildeM, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv2.transform.parent = this.transform;
		       	break;
		       	
		        case "D":
		        	Transform myAv3 = Instantiate(tribeM, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv3.transform.parent = this.transform;
		       	break;
		       	
		        case "E":
		        	Transform myAv4 = Instantiate(hordM, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv4.transform.parent = this.transform;
		       	break;
		       	
		        default:
		        	Transform myAv5 = Instantiate(hordM, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv5.transform.parent = this.transform;
		       	break;
	       	}
		} else if (db_avG == "F") { // female avatar
			switch(av_typ) {
		    	case "A":
		        	Transform myAv = Instantiate(unitaryF, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv.transform.parent = this.transform;
		       	break;
		       	
		        case "B":
		        	Transform myAv6 = Instantiate(allianceF, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv6.transform.parent = this.transform;
		       	break;
		       	
		        case "C":
		        	Transform myAv2 = Instantiate(guildeF, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv2.transform.parent = this.transform;
		       	break;
		       	
		        case "D":
		        	Transform myAv3 = Instantiate(tribeF, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv3.transform.parent = this.transform;
		       	break;
		       	
		        case "E":
		        	Transform myAv4 = Instantiate(hordF, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv4.transform.parent = this.transform;
		       	break;
		       	
		        default:
		        //code block to be executed, if the value of the expression does not match any constant:
		        	Transform myAv5 = Instantiate(hordF, new Vector3(x,y,z), new Quaternion(0,0,0,1)) as Transform;
		        	myAv5.transform.parent = this.transform;
		       	break;
	       	}
		}
	}
	
	
	private void GotoSpawnRemotePlayers() {
		GameObject go = null;
		// Looked up by name; if no object named NetworkController exists, remote players are not
		// spawned.
		go = GameObject.Find ("NetworkController");
		if(go) {
			DB_PlayerSpawnController_02 sc = go.GetComponent<DB_PlayerSpawnController_02>();
			sc.SpawnRemotePlayers();
		}
	}
	
	void OnApplicationQuit() {	
		// unsubscribe from SFS events
		UnSubscribeEvents();
		// Cleared so the request and creation could run again on this component.
		avOk = false;
		created = false;
	}

	void OnDestroy() {
		UnSubscribeEvents();
	}
}
