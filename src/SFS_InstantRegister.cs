/*
 * Drives the instant-player creation form on a SmartFoxServer 2X connection shared with SFS_Login.
 * PrepareDataInstantPlayer reads the form, turns the hierarchy and gender choices into letters and
 * sends them as an nwLg extension request. GdUsr or WrgUsr replies set wrongUsr, and Update swaps
 * the create and immediate-login buttons from it. ImmediateLogin and the back button both log out
 * first, and OnLogOut picks, from a flag, whether to log in again with the stored credentials or
 * return the supervisor to the Login menu. FixedUpdate waits for the shared connection, subscribes
 * once, and then pumps its events.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Core;
using UnityEngine.SceneManagement;

using System.Collections;


public class SFS_InstantRegister : MonoBehaviour
{
	public Canvas canvas_UI_Log_Reg;

	public InputField usernameField_0;
	public InputField passwordField_0;
	/// <summary>
	/// PrepareDataInstantPlayer turns the chosen value into a letter (Unitaire A, Alliance B,
	/// Guilde C, Tribu D, Horde E), and MakeHierarchyName maps letters back to names.
	/// </summary>
	public enum Hierarchies
	{
		Unitaire,
		Alliance,
		Guilde,
		Tribu,
		Horde
	}
	public Hierarchies imposedHierarchy;

	public Toggle isMale_0;
	public Toggle isFemale_0;

	public GameObject createNP_Button_0;
	public GameObject immLoginButton_0;
	public Text messageText_0;
	public bool debug = true;
	private string[] roomStrings = null;
	private bool roomListReceived = false;
	private bool logOK = false;
	private string loginErrorMessage = string.Empty;
	private int sfs_Id;
	private SFS_Supervisor scrp_sfsSupervisor;
	private SFS_Login scrpt_NwLog;

	private string username = string.Empty;
	private string password = string.Empty;
	private string nam = string.Empty;
	private string av = string.Empty;
	private string av_Typ = string.Empty;
	private string avG = string.Empty;
	private string levelCode = string.Empty;
	private string levelCod = string.Empty;
	private string zone = string.Empty;
	private string extensionName = "LI";

	/// <summary>
	/// Starts true, so Update shows the create button and hides the immediate-login button until a
	/// GdUsr reply sets it false.
	/// </summary>
	private bool wrongUsr = true;

	/// <summary>
	/// Set by FixedUpdate once the shared connection is found and subscribed; after that
	/// FixedUpdate only pumps events.
	/// </summary>
	private bool started = false;
	/// <summary>
	/// immediate_login and back tell OnLogOut why the logout was sent; immediate_login is checked
	/// first.
	/// </summary>
	private bool immediate_login = false;

	private bool back = false;
	private SmartFox sfs;

	#region Events handling

	// Subscribes to SmartFoxServer 2X events
	private void SubscribeEvents()
	{
		sfs.AddEventListener(SFSEvent.LOGOUT, OnLogOut);
		sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}

	// Removes subscription to SmartFoxServer 2X events
	private void UnsubscribeEvents()
	{
		// Remove SFS2X listeners
		sfs.RemoveEventListener(SFSEvent.LOGOUT, OnLogOut);
		sfs.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}
	#endregion

	// Use this for initialization

	public void Awake()
	{
		Application.runInBackground = true;

		// Reuses the connection published by SFS_Login when one exists; otherwise a fresh client
		// is held until FixedUpdate reads the shared one into this same field.
		if (SFS2X_Connection.IsInitialized)
		{
			sfs = SFS2X_Connection.Connection;
		}
		else
		{
			sfs = new SmartFox();
		}

		scrp_sfsSupervisor = canvas_UI_Log_Reg.GetComponentInChildren<SFS_Supervisor>();
	}

	void Start()
	{
		Application.runInBackground = true;

		print("transform.name = " + transform.name);
		scrpt_NwLog = transform.GetComponentInChildren<SFS_Login>();

		// With the shared connection already there, FixedUpdate subscribes to it; doing it here as
		// well would run every handler twice.
		if (!SFS2X_Connection.IsInitialized)
			SubscribeEvents();
	}

	void Update()
	{
		// Reapplied every frame, so the button pair follows wrongUsr as soon as an extension reply
		// changes it.
		if (wrongUsr)
		{
			createNP_Button_0.SetActive(true);
			immLoginButton_0.SetActive(false);
		}
		else
		{
			createNP_Button_0.SetActive(false);
			immLoginButton_0.SetActive(true);
		}
	}


	void FixedUpdate()
	{

		// Polls SFS2X_Connection.Connection on each fixed step until it is set, subscribes once,
		// then pumps queued events on every later step, so this object's handlers run at the
		// fixed-step rate.
		if (!started)
		{
			sfs = SFS2X_Connection.Connection;

			if (sfs == null)
			{
				Debug.Log("smartFoxClient == null");
			}
			else
			{
				Debug.Log("SmartfoxClient exist !");
				// Register callback delegate for all required events
				SubscribeEvents();
				started = true;
			}
		}
		else
		{
			sfs.ProcessEvents();
		}
	}

	public void PrepareDataInstantPlayer()
	{

		Debug.Log("in PrepareDataNewPlayer");

		username = usernameField_0.text;
		password = passwordField_0.text;
		switch (imposedHierarchy)
		{
			case Hierarchies.Unitaire:
				av = "A";
				break;
			case Hierarchies.Alliance:
				av = "B";
				break;
			case Hierarchies.Guilde:
				av = "C";
				break;
			case Hierarchies.Tribu:
				av = "D";
				break;
			case Hierarchies.Horde:
				av = "E";
				break;
			default:
				break;
		}

		// If neither toggle is on, avG keeps whatever it held before, which is empty on the first
		// call.
		if (isMale_0.isOn)
		{
			Debug.Log("Male is selected!");
			avG = "M";
		}
		else if (isFemale_0.isOn)
		{
			Debug.Log("Female is selected!");
			avG = "F";
		}

		Debug.Log("username = " + username + ", imposedHierarchy = " + av + ", Gender is " + avG);

		// The username and password are stored before this check, so ImmediateLogin later logs in
		// with whatever was last typed here.
		if (!String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(password))
		{
			Debug.Log("je fais un fast register");

			AddLoginDataToDB(username, password, av, avG);


		}
		else
		{
			messageText_0.text = "Please, fill entirely \nthe Username and \nPassword fields !";
		}
	}


	/// <summary>
	/// Inverse of the letter mapping in PrepareDataInstantPlayer; any other letter, null included,
	/// falls to the default case and returns string.Empty.
	/// </summary>
	string MakeHierarchyName(string letter)
	{
		string hierarchyName = string.Empty;

		switch (letter)
		{
			case "A":
				hierarchyName = "Unitaire";
				break;
			case "B":
				hierarchyName = "Alliance";
				break;
			case "C":
				hierarchyName = "Guilde";
				break;
			case "D":
				hierarchyName = "Tribe";
				break;
			case "E":
				hierarchyName = "Horde";
				break;
			default:
				break;
		}
		return hierarchyName;
	}

	public void AddLoginDataToDB(string username, string password, string av, string avG)
	{
		// The command name travels both as the request name and inside the payload under cmd; the
		// server's answer arrives in OnExtensionResponse.
		SFSObject obj = new SFSObject();

		obj.PutUtfString("cmd", "nwLg");			//pour savoir quelle fonction appeler sur SFS
		obj.PutUtfString("username", username);
		obj.PutUtfString("password", password);
		obj.PutUtfString("avatar", av);
		obj.PutUtfString("gender", avG);
		obj.PutUtfString("levelcode", levelCode);

		sfs.Send(new Sfs2X.Requests.ExtensionRequest("nwLg", obj));
	}

	public void OnDebugMessage(string message)
	{
		Debug.Log("[SFS DEBUG] " + message);
	}

	/// <summary>
	/// Logs out first and lets OnLogOut send the new login, so PrepareDataInstantPlayer must have
	/// filled username and password beforehand; the zone comes from the value SFS_Login stored in
	/// StaticSwitches.
	/// </summary>
	public void ImmediateLogin()
	{
		zone = StaticSwitches.Zone;
		immediate_login = true;
		sfs.Send(new LogoutRequest());
	}

	public void OnLogOut(BaseEvent evt)
	{
		Debug.Log("Logged out Successfully");
		// Each flag is cleared once handled, so a later, unrelated logout does nothing here.
		if (immediate_login)
		{
			immediate_login = false;
			messageText_0.text = "You are directed to \nthe Base!  \n....... Please wait!";
			sfs.Send(new LoginRequest(username, password));
		}
		else if (back)
		{
			scrp_sfsSupervisor.currentState = SFS_Supervisor.MenuStates.Login;
			back = false;
		}
	}

	public void OnExtensionResponse(BaseEvent evt)
	{
		string cmd = (string)evt.Params["cmd"];
		ISFSObject dt = (SFSObject)evt.Params["params"];
		// Only these two commands are handled; each changes the message and wrongUsr, and any
		// other command is ignored here.
		switch (cmd)
		{
			case "GdUsr":
				messageText_0.text = "The UserName is free! \nYou can proceed further";
				wrongUsr = false;
				StartCoroutine(GiveSomeDelay(1f));
				break;

			case "WrgUsr":
				messageText_0.text = "The UserName already exists! \nPlease choose a different one!";
				wrongUsr = true;
				StartCoroutine(GiveSomeDelay(1f));
				break;

			default:
				break;
		}
	}

	private IEnumerator GiveSomeDelay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
	}

	/// <summary>
	/// Does not switch the menu itself; OnLogOut sets the supervisor back to the Login state when
	/// the logout event arrives.
	/// </summary>
	public void BT_Back_clic()
	{
		Debug.Log("back Button Clicked!");
		back = true;
		sfs.Send(new LogoutRequest());
	}

	public void Exit()
	{
		Debug.Log("Exit Button Clicked!");
		Application.Quit();
	}
	private void OnApplicationQuit()
	{
		UnsubscribeEvents();
	}

	private void OnDestroy()
	{
		// FixedUpdate may have set sfs to null while it waits for the shared connection.
		if (sfs != null) UnsubscribeEvents();
	}
}
