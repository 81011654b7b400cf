/*
 * Runs the connect-and-login screen on its own SmartFoxServer 2X client. Connect reads host and
 * port from the fields, and a successful connection publishes the client in
 * SFS2X_Connection.Connection for the other scripts. A form login stores the avatar data from the
 * server in StaticSwitches, opens UDP outside WebGL, and asks the server through the CSc extension
 * which room and scene to enter. The reply joins that room, loads the scene and drops this
 * script's listeners. The create buttons log in under a random name and switch the menu instead,
 * with loggin_register telling OnLogin which path applies.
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
using System.IO;


public class SFS_Login : MonoBehaviour
{
	public Canvas canvas_UI_Log_Reg;
	public Text title;

	public InputField ipField;
	public InputField portField;
	public Text connectInfoText;
	public GameObject connect_Button;

	public InputField usernameField;
	public InputField passwordField;
	public GameObject login_Button;

	public Text messageText;
	public static string nom_scene = "FairiesIsland";
	/// <summary>
	/// serverIP only pre-fills the IP field in Start; connecting and InitUDP read the field, with
	/// serverPort_UDP as the UDP port.
	/// </summary>
	public static string serverIP = "203.0.113.10";
	public static int serverPort_UDP = 9933;

	public bool debug = true;
	public string zone = "Prepa_Monoscene_II";
	/// <summary>
	/// Pre-filled into the port field by Start; SFS2X_Connect parses the field, not this string.
	/// </summary>
	private string serverPort = "9933";
	public string serverPort_WebGL = "8080";

	private string username = string.Empty;
	private string password = string.Empty;
	private string loginErrorMessage = string.Empty;
	/// <summary>
	/// Keeps ConnectMenu from calling Connect again while an attempt is pending or a connection is
	/// open; cleared on failure or on a lost connection.
	/// </summary>
	private bool connectionAttempt;
	private SmartFox sfs;
	private bool isConnected;
	private bool isNotFilled;
	private bool logOK;

	private string err = string.Empty;
	private string nam = string.Empty;
	private string av_Typ = string.Empty;
	private string levelCod = string.Empty;

	private int sfs_Id;
	private string[] roomStrings = null;
	private bool roomListReceived = false;

	private GameObject[] connectElements;
	private GameObject[] loginElements;
	private bool isConnectElements;
	private bool isLoginElements;
	private SFS_Supervisor scrp_sfsSupervisor;

	private bool webgl_on;

	/// <summary>
	/// Read by OnLogin: "false" means a form login, otherwise it holds the name of the create menu
	/// whose button sent the login. Reset to "false" after each create login and after any login
	/// error.
	/// </summary>
	private string loggin_register = "false";


	private int no_frame = 0;

	void Awake()
	{
		create_sfs2x();
		scrp_sfsSupervisor = canvas_UI_Log_Reg.GetComponentInChildren<SFS_Supervisor>();

		isConnectElements = true;
		isLoginElements = true;
		// FindGameObjectsWithTag returns only active objects, so the tagged panels must be active
		// when Awake runs or Update can never toggle them.
		connectElements = GameObject.FindGameObjectsWithTag("Connect");
		loginElements = GameObject.FindGameObjectsWithTag("Login");
		isLoginElements = false;
		isConnected = false;
		isNotFilled = false;

		RegisterSFSSceneCallbacks();

		// Published here so SFS_InstantRegister.ImmediateLogin can read the zone.
		StaticSwitches.Zone = zone;
		webgl_on = Application.platform == RuntimePlatform.WebGLPlayer;
	}

	private void create_sfs2x()
	{
		sfs = new SmartFox();
		// In thread-safe mode the client queues events until ProcessEvents is called, which is why
		// Update pumps it every frame.
		sfs.ThreadSafeMode = true;
	}

	private void RegisterSFSSceneCallbacks()
	{
		sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
		sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
		sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
		sfs.AddEventListener(SFSEvent.UDP_INIT, onUdpInit);
		sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}

	private void UnregisterSFSSceneCallbacks()
	{
		sfs.RemoveEventListener(SFSEvent.CONNECTION, OnConnection);
		sfs.RemoveEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		sfs.RemoveEventListener(SFSEvent.LOGIN, OnLogin);
		sfs.RemoveEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
		sfs.RemoveEventListener(SFSEvent.UDP_INIT, onUdpInit);
		sfs.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}

	public void Start()
	{
		ipField.text = serverIP;
		portField.text = serverPort;
	}

	void Update()
	{
		if (sfs != null)
		{
			sfs.ProcessEvents();
			// The connection state is re-read every frame and overrides what the handlers set;
			// losing the link also clears isNotFilled and logOK.
			if (sfs.IsConnected)
			{
				connectInfoText.text = " Server Connection \nsucceeded !\nLog in Now, or \nCreate a New Player !";
				isConnected = true;
				isConnectElements = false;
				isLoginElements = true;
			}
			else
			{
				isConnected = false;
				isNotFilled = false;
				logOK = false;
				isConnectElements = true;
				isLoginElements = false;
				connectInfoText.text = "Click on \"Connect\"";
			}
		}

		// Not being connected takes precedence over isNotFilled, isNotFilled over logOK, and
		// either one over the last login error.
		if (!isConnected)
		{
			messageText.text = "Connexion failed !";
		}
		else if (isNotFilled)
		{
			messageText.text = "Login Error :\nPlease, fill the \nUsername and \nPassword fields, or \nCreate a New Player !";
		}
		else if (logOK)
		{
			messageText.text = "Your Login is correct ! \nYou are directed to \nthe Base!  \n....... Please wait!";
		}
		else
		{
			messageText.text = err;
		}


		// Each frame enables one tagged group and disables the other, so panel states set
		// elsewhere are overwritten.
		if (isConnectElements)
		{
			title.text = "Connect";
			connect_Button.SetActive(true);
			foreach (var item in loginElements)
			{
				item.SetActive(false);
			}
			foreach (var item in connectElements)
			{
				item.SetActive(true);
			}
		}
		else if (isLoginElements)
		{
			title.text = "Login";
			connect_Button.SetActive(false);
			foreach (var item in loginElements)
			{
				item.SetActive(true);
			}
			foreach (var item in connectElements)
			{
				item.SetActive(false);
			}
		}


	}

	private void SFS2X_Connect()
	{

		ConfigData cfg = new ConfigData();
		cfg.Host = ipField.text;
		// A field such as "99x" makes Convert.ToInt32 throw a FormatException here, ending the
		// method before Connect is called.
		cfg.Port = System.Convert.ToInt32(portField.text);
		// Set only once the port is read, so that a port field that is not a number leaves the
		// next Connect free.
		connectionAttempt = true;

		cfg.Zone = zone;
		Debug.Log("Host : '" + cfg.Host + "'");
		Debug.Log("Port : '" + cfg.Port + "'");
		Debug.Log("Zone : '" + cfg.Zone + "'");
		Debug.Log("sfssafethreadmode : '" + sfs.ThreadSafeMode + "'");

		sfs.Connect(cfg);
		sfs.ProcessEvents();
	}

	public void OnConnection(BaseEvent evt)
	{
		if ((bool)evt.Params["success"])
		{
			// Publishing the client here is what lets SFS_InstantRegister's FixedUpdate stop
			// waiting and subscribe to it.
			SFS2X_Connection.Connection = sfs;
			isConnectElements = false;
			isLoginElements = true;
		}
		else
		{
			loginErrorMessage = (string)evt.Params["error"];
			isConnectElements = true;
			isLoginElements = false;
			connectionAttempt = false;
		}
	}

	public void ConnectMenu()
	{
		Debug.Log("connect button clicked!");
		// connectionAttempt is cleared when the connection fails or is lost.
		if (!connectionAttempt)
		{
			SFS2X_Connect();
		}
	}

	public void LoginMenu()
	{
		Debug.Log("Login button clicked!");
		username = usernameField.text;
		password = passwordField.text;
		Debug.Log("username = " + username);
		if (sfs.IsConnected)
		{
			// These values only last until the next Update recomputes isConnected from
			// sfs.IsConnected.
			isConnected = true;
			if (!String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(password))
			{
				isNotFilled = false;
				Debug.Log("je me logue");
				// loggin_register is still "false" here, so OnLogin takes the form branch.
				sfs.Send(new LoginRequest(username, password));

			}
			else
			{
				isNotFilled = true;
				Debug.Log("les champs sont vides");
			}
		}
		else
		{
			isConnected = false;
			Debug.Log("ne suis plus connecté");
		}
	}

	private IEnumerator GiveSomeDelay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
	}



	public void CreateInstantMenu()
	{
		Debug.Log("create Instant button clicked!");
		loggin_register = "CreateInstantMenu";
		// The random name and fixed password only open a session for the create menu; OnLogin
		// switches menus instead of requesting a scene.
		sfs.Send(new LoginRequest(GetRandomString(), "temporary_user"));
	}

	public void CreateAdvancedMenu()
	{
		Debug.Log("create Advanced button clicked!");
		loggin_register = "CreateAdvancedMenu";
		sfs.Send(new LoginRequest(GetRandomString(), "temporary_user"));
	}

	public string GetRandomString()
	{
		// GetRandomFileName returns an 8.3 style name such as "k2f9x0ab.q7r"; dropping the dot
		// gives 11 characters, here "k2f9x0abq7r".
		string path = Path.GetRandomFileName();
		path = path.Replace(".", String.Empty);
		return path;
	}

	public void Back()
	{
		Debug.Log("back Button Clicked!");
		scrp_sfsSupervisor.currentState = SFS_Supervisor.MenuStates.Login;
	}

	public void Exit()
	{
		Debug.Log("Exit Button Clicked!");
		Application.Quit();
	}

	public void OnLogin(BaseEvent evt)
	{
		//if connection by login button
		if (loggin_register.Equals("false"))
		{
			// Avatar gender, type and level code come from the data in the server's login reply
			// and are kept in StaticSwitches for the next scene.
			ISFSObject dt = (SFSObject)evt.Params["data"];

			//avatar typ and genre definition by sfs_database
			string av_genre = dt.GetUtfString("GENDER");
			string av_Typ = dt.GetUtfString("AV_TYP");
			string lv_code = dt.GetUtfString("LEVELCODE");

			StaticSwitches.avatarType = av_Typ;
			StaticSwitches.avatarGenre = av_genre;
			StaticSwitches.levelCode = lv_code;

			// Outside WebGL the scene request waits for a successful UDP init in onUdpInit; WebGL
			// skips UDP and requests the scene at once.
			if (!webgl_on)
			{
				sfs.InitUDP(ipField.text, serverPort_UDP);
			}
			else {
				logOK = true;
				charger_scene(nom_scene);
			}

		}
		else
		{   //Login button not clicked, but Create_instant || create_advanced buttons were clicked
			// Both create paths join the room named Earth and hand control to the supervisor's
			// create menu; no scene is requested.
			if (loggin_register.Equals("CreateInstantMenu"))
			{
				sfs.Send(new JoinRoomRequest("Earth"));
				scrp_sfsSupervisor.currentState = SFS_Supervisor.MenuStates.InstantCreate;
			}
			else if (loggin_register.Equals("CreateAdvancedMenu"))
			{
				sfs.Send(new JoinRoomRequest("Earth"));
				scrp_sfsSupervisor.currentState = SFS_Supervisor.MenuStates.AdvancedCreate;
			}
			// Reset so the next login, such as the one sent after ImmediateLogin's logout, takes
			// the form branch.
			loggin_register = "false";
		}
	}

	public void OnLoginError(BaseEvent evt)
	{
		err = "Login failed: \n" + ((string)evt.Params["errorMessage"]);
		// Server messages containing "nobody" are replaced with a friendlier text; any other
		// message is shown by Update as "Login failed:" plus the server text.
		if (err.Contains("nobody"))
		{
			err = "There is nobody \nwith this username \nand/or password, \nPlease retry or\nCreate a New Player !";

		}
		// A failed create-player login leaves the next login to the form.
		loggin_register = "false";
	}

	private void onUdpInit(BaseEvent evt)
	{

		if ((bool)evt.Params["success"])
		{
			logOK = true;
			Debug.Log("UDP operationnel");

			charger_scene(nom_scene);
		}
		else
		{
			Debug.Log("Probleme connection UDP");
			// Each failure retries InitUDP at once with the same host and port, so the scene is
			// requested only after a success.
			sfs.InitUDP(ipField.text, serverPort_UDP);
		}
	}

	private void OnConnectionLost(BaseEvent evt)
	{
		loginErrorMessage = "Connection lost / no connection to server";
		// Clearing the flag lets the Connect button start a new attempt, and Update returns to the
		// connect panel because IsConnected is now false.
		connectionAttempt = false;
	}

	public void charger_scene(string scene_name)
	{

		ISFSObject obj = new SFSObject();

		// The server answers with the same CSc command, carrying the room and scene names that
		// OnExtensionResponse uses.
		obj.PutUtfString("cmd", "CSc");   //pour savoir quelle fonction appeler sur SFS
		obj.PutUtfString("scene", scene_name);
		sfs.Send(new Sfs2X.Requests.ExtensionRequest("CSc", obj));
	}

	public void OnExtensionResponse(BaseEvent evt)
	{
		string cmd = (string)evt.Params["cmd"];
		ISFSObject dt = (SFSObject)evt.Params["params"];
		switch (cmd)
		{
			case "CSc":
				string room = dt.GetUtfString("room");
				string scene = dt.GetUtfString("scene");
				// The join is sent before the scene loads; removing the listeners afterwards stops
				// this screen's handlers from reacting to events on the shared client later.
				sfs.Send(new Sfs2X.Requests.JoinRoomRequest(room));
				SceneManager.LoadScene(scene);

				UnregisterSFSSceneCallbacks();
				break;
		}
	}

	void OnApplicationQuit()
	{
		// This clears every listener on the client, including those added by other scripts sharing
		// it, and closes the connection.
		sfs.RemoveAllEventListeners();
		sfs.Disconnect();
	}

}
