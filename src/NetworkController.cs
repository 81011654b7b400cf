using UnityEngine;
using Sfs2X;
using Sfs2X.Logging;
using Sfs2X.Util;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Core;
using Sfs2X.Controllers;
using UnityEngine.SceneManagement;

/// <summary>
/// Routes server events to scene objects by SendMessage. Remote avatars are found by the name
/// "remote_" plus the sender's user id.
/// </summary>
public class NetworkController : MonoBehaviour {

	// Private vars.
	GameObject robot;

	SmartFox smartFox;
	DB_PlayerSpawnController_02 mon_SF2X_DB_PlayerSpawnController;
	GlobalInterfaceController controller_menu;
	bool Is_WebGL = false;
	int no_frame = 0;
	bool started = false;

	/// <summary>
	/// Keep this list matched with UnsubscribeEvents, so that every handler added here is also
	/// removed there.
	/// </summary>
	void SubscribeEvents ()
	{
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoinRoom);
		smartFox.AddEventListener(SFSEvent.USER_ENTER_ROOM, OnUserEnterRoom);
		smartFox.AddEventListener(SFSEvent.USER_EXIT_ROOM, OnUserLeaveRoom);
		smartFox.AddEventListener(SFSEvent.OBJECT_MESSAGE, OnObjectReceived);
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
	}
	
	void UnsubscribeEvents ()
	{
		smartFox.RemoveEventListener(SFSEvent.ROOM_JOIN, OnJoinRoom);
		smartFox.RemoveEventListener(SFSEvent.USER_ENTER_ROOM, OnUserEnterRoom);
		smartFox.RemoveEventListener(SFSEvent.USER_EXIT_ROOM, OnUserLeaveRoom);
		smartFox.RemoveEventListener(SFSEvent.OBJECT_MESSAGE, OnObjectReceived);
		smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		smartFox.RemoveEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
	}

	void FixedUpdate()
	{
		if (started && smartFox != null)
		{
			smartFox.ProcessEvents();
		}
	}

	void Awake()
	{
		// Recupere les references aux objets taggess
		GameObject go = GameObject.FindWithTag ("GlobalInterfaceController");
		controller_menu = go.GetComponent<GlobalInterfaceController>();
	}

	// Use this for initialization
	void Start () {

		// Keeps Update pumping server events while the window has no focus.
		Application.runInBackground = true;
		Is_WebGL = Application.platform == RuntimePlatform.WebGLPlayer;

		// With no shared connection, smartFox stays null, so Update and FixedUpdate do nothing
		// while the login scene loads.
		if(!SFS2X_Connection.IsInitialized )
		{//Cela signifie que le serveur n'est plus connecte, et a rejete le client.

			SceneManager.LoadScene (controller_menu.get_nom_scene_login());
		}
		else
		{
			// Recupere la session de reference.
			smartFox = SFS2X_Connection.Connection;
			SubscribeEvents();
			
			// On oblige la lecture des données sur la connextion
			started = true;
		}
	}

	// Update is called once per frame
	void Update () {

		if(smartFox != null)
		{
			smartFox.ProcessEvents();
			
			if (Is_WebGL) {
				keep_connect ();
			}
		}
	}


	private void keep_connect()
	{
		// Au deela d'une certaine duree, on envoie une donnee vide afin de maintenir le websocket actif
		no_frame += 1;
		// Counts frames, not seconds. One "WGL" request goes out every 301st frame, which is about
		// every 5 seconds at 60 fps. This only runs when Is_WebGL is set.
		if (no_frame > 300) {
			no_frame = 0;
			ISFSObject obj = new SFSObject ();
			obj.PutUtfString ("cmd", "WGL");
			smartFox.Send (new ExtensionRequest ("WGL", obj));
			Debug.Log ("WebSocket KeepConnect envoyee");
		}
	}

	#region Public / Private Methods
	public void OnDebugMessage(string message)
	{
		Debug.Log("[SFS DEBUG] " + message);
	}
	#endregion

	#region SmartFoxServer event listeners

	private void OnJoinRoom(BaseEvent evt)
	{
		Debug.Log("Connected !");
		// SendMessage reaches only components on this GameObject. With the default options, a
		// missing receiver logs an error.
		SendMessage("SpawnLocalPlayer");
	}

	private void OnUserEnterRoom(BaseEvent evt)
	{
		SFSUser user = (SFSUser)evt.Params["user"];
		SendMessage("UserEnterRoom", user);
	}

	private void OnUserLeaveRoom(BaseEvent evt)
	{
		SFSUser user = (SFSUser)evt.Params["user"];
		SendMessage("UserLeaveRoom", user.Id);
	}

	private void OnObjectReceived(BaseEvent evt)
	{
		ISFSObject receivedObject = (SFSObject)evt.Params["message"];
		SFSUser sender = (SFSUser)evt.Params["sender"];

		// envoi des infos suivant la commande recue
		string cmd = receivedObject.GetUtfString("_cmd");
		// "f" and "r" are resend requests from other clients. Any other command is ignored.
		switch (cmd) {
		case "f": // Je veuicle que tous les joueurs me renvoient leur transform
			ForceSendTransform ();
			break;
		case "r": // Je veuicle que tous les joueurs me renvoient leur transform du robot
			ForceRobotSendTransform ();
			break;
		}
	}
	
	void OnExtensionResponse(BaseEvent evt)
	{
		try {
			// Unknown commands are ignored. Any exception thrown while reading the payload is
			// caught here and logged, and that message is dropped.
			string cmd = (string)evt.Params ["cmd"];
			ISFSObject dataObject = (SFSObject)evt.Params ["params"];

			switch (cmd) {
			case "tr": // Reçoit la mise a jour de la dernière position du joueur distant
				int sender = dataObject.GetInt ("sid");
				SendDBTransformToRemotePlayerObject (sender, dataObject);
				break;
			case "an": // Reçoit la mise a jour du message d'animation
				int sender_a = dataObject.GetInt ("sid");
				SendAnimationMessageToRemotePlayerObject (sender_a, dataObject);
				break;
			}
		} catch (System.Exception e) {
			Debug.LogError("NetworkController: an extension response failed: " + e);
		}

	}

	void SendDBTransformToRemotePlayerObject (int sender, ISFSObject data)
	{
		// Updates that carry our own id are skipped, so our broadcast never moves the local
		// player.
		if (sender != smartFox.MySelf.Id) {
			GameObject remoteCharacter = GameObject.Find ("remote_" + sender);
			if (remoteCharacter) {
				// Il faut verifier si le joueur appartient a un robot
				robot = remoteCharacter.transform.root.gameObject;

				// An avatar parented under a robot passes its transform to that robot, so the
				// robot moves with the avatar still inside it.
				if (robot.tag == "myRobot") { // parent robot
					robot.SendMessage ("ReceiveTransform", data);
				} else {
					remoteCharacter.SendMessage ("ReceiveTransform", data);
				}
			}
		}
	}
	void ForceSendTransform()
	{
		// While linked to the robot, the robot's transform is sent in place of the player's.
		if (!StaticSwitches.LinkedToRobot) {
			GameObject localCharacter = GameObject.FindGameObjectWithTag ("Player");
			if (localCharacter) {
				localCharacter.SendMessage ("ForceSendTransform");
			}
		} else {
			ForceRobotSendTransform ();
		}
	}

	void ForceRobotSendTransform()
	{
		GameObject localRobot = GameObject.FindGameObjectWithTag ("myRobot");
		if (localRobot) {
			localRobot.SendMessage ("ForceSendTransform");
		}
	}

	void SendAnimationMessageToRemotePlayerObject (int sender, ISFSObject data)
	{
		if (sender != smartFox.MySelf.Id) {
			string message = data.GetUtfString("msg");
			GameObject remoteCharacter = GameObject.Find ("remote_" + sender);
			if (remoteCharacter) {
				// BroadcastMessage also reaches components on child objects, so a model nested
				// under the avatar gets the animation too.
				remoteCharacter.BroadcastMessage("PlayAnimation", message);
			}
		}
	}

	// Gestion de la perte de connexion
	public void OnConnectionLost (BaseEvent evt)
	{

		// Annule tous les controllers d'evenements
		smartFox.RemoveAllEventListeners ();

		// Affiche le menu de login/password
		SceneManager.LoadScene (controller_menu.get_nom_scene_login());
	}
	#endregion //Ends SmartFoxServer event listeners
	
	void OnApplicationQuit()
	{
		smartFox.RemoveAllEventListeners();
	}

	void OnDestroy()
	{
		if (smartFox != null) UnsubscribeEvents();
	}

} // Ends the class
