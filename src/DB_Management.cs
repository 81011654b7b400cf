/*
 * Sends SmartFoxServer extension requests when an admin key chord is pressed. The connection is
 * taken once in Awake, and each Update polls the keyboard. Holding RightAlt and Insert while
 * pressing F1 to F5 sends one command, with the same string as both the extension command name and
 * the "cmd" field.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class DB_Management : MonoBehaviour {

	private SmartFox smartFox;
	public bool debug = true;

	// Use this for initialization
	void Awake () {

		// Stores the reference returned at this moment. Update uses this field, so it does not see
		// a later change to SFS2X_Connection.Connection.
		smartFox = SFS2X_Connection.Connection;

	}
		
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
		// GetKeyDown is true only on the frame F2 goes down, so holding the chord sends one
		// request rather than one per frame. The branches are independent, so two F keys pressed
		// in one frame send two requests.
		if (Input.GetKey(KeyCode.RightAlt) && Input.GetKey(KeyCode.Insert) && Input.GetKeyDown(KeyCode.F2))	{ print ("making way to clean the table Unity_Players"); 			SFSObject sfsObject = new SFSObject (); sfsObject.PutUtfString("cmd", "rzup");  smartFox.Send(new ExtensionRequest("rzup", sfsObject)); }
		if (Input.GetKey(KeyCode.RightAlt) && Input.GetKey(KeyCode.Insert) && Input.GetKeyDown(KeyCode.F3)) { print ("making way to clean the table Global_Scene_Inventory"); 	SFSObject sfsObject = new SFSObject (); sfsObject.PutUtfString("cmd", "rzgsi"); smartFox.Send(new ExtensionRequest("rzgsi", sfsObject)); }
		if (Input.GetKey(KeyCode.RightAlt) && Input.GetKey(KeyCode.Insert) && Input.GetKeyDown(KeyCode.F4)) { print ("making way to clean the table Seats"); 						SFSObject sfsObject = new SFSObject (); sfsObject.PutUtfString("cmd", "rzst"); smartFox.Send(new ExtensionRequest("rzst", sfsObject)); }
		if (Input.GetKey(KeyCode.RightAlt) && Input.GetKey(KeyCode.Insert) && Input.GetKeyDown(KeyCode.F5)) { print ("making way to clean the table Vessel_Position");				SFSObject sfsObject = new SFSObject (); sfsObject.PutUtfString("cmd", "rzvp"); smartFox.Send(new ExtensionRequest("rzvp", sfsObject)); }

		// F1 is checked last, so its "rzall" request goes after any F2 to F5 request sent in the
		// same frame.
		if (Input.GetKey(KeyCode.RightAlt) && Input.GetKey(KeyCode.Insert) && Input.GetKeyDown(KeyCode.F1))	{ print ("making way to clean all the tables of the DataBase"); 		SFSObject sfsObject = new SFSObject (); sfsObject.PutUtfString("cmd", "rzall");  smartFox.Send(new ExtensionRequest("rzall", sfsObject)); }

	
	}//Update

} //class
