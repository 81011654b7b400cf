/*
 * A toggle-based registration panel that turns the name, password, gender and one of four avatar
 * types into a "nwLg" extension request on the shared SmartFox connection. The reply sets
 * wrongUsr, which Update turns into showing either the create button or the immediate-login
 * button. Immediate login and the back button both send a logout after setting a flag. OnLogOut
 * reads that flag either to log back in with the stored credentials or to switch SFS_Supervisor to
 * its login state. FixedUpdate waits until the shared connection exists, subscribes once, and from
 * then on dispatches its events.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities;
using UnityEngine.UI;

public class SFS_AdvancedRegister : MonoBehaviour {

    public bool debug = true;

    public Canvas canvas_UI_Log_Reg;

    #region Serveur Variables
    string loginErrorMessage = string.Empty;

    string nam = string.Empty;
    string av_Typ = string.Empty;
    string levelCod = string.Empty;

    string zone = string.Empty;

    string extensionName = "LI";
    #endregion



    #region User Interface Variables
    public InputField usernameField_1;
    public InputField passwordField_1;

    public Toggle isMale_1;
    public Toggle isFemale_1;

    public Toggle isUnitaire_1;
    public Toggle isAlliance_1;
    public Toggle isGuilde_1;
    public Toggle isTribe_1;
    public Toggle isHorde_1;

    public GameObject createNP_Button_1;
    public GameObject immLoginButton_1;

    public Text messageText_1;
    #endregion



    #region Script class instances
    private string[] roomStrings;
    private bool roomListReceived;
    private bool logOK;
    private int sfs_Id;
    private SFS_Supervisor scrp_sfsSupervisor; //script assigned to the UI canvas
    private string username = string.Empty;
    private string password = string.Empty;
    private string levelCode = string.Empty;
    private string avG = string.Empty;
    private string av = string.Empty;
    /// <summary>
    /// Starts true, so the create button is shown until a "GdUsr" reply arrives.
    /// </summary>
    private bool wrongUsr = true;
    private SFS_Login scrpt_NwLog;
    /// <summary>
    /// Set once FixedUpdate has found the shared connection and subscribed. After that, FixedUpdate
    /// only dispatches events.
    /// </summary>
    private bool started = false;
    /// <summary>
    /// This flag and back_Adv are read by OnLogOut to decide what follows a logout, and each is
    /// cleared once handled.
    /// </summary>
    private bool immediate_login_Adv = false;
    private bool back_Adv = false;
    #endregion

    private SmartFox sfs;



    #region Primary Methods
    private void SubscribeEvents()
    {
        sfs.AddEventListener(SFSEvent.LOGOUT, OnLogOut);
        sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }

    private void UnsubscribeEvents()
    {
        sfs.RemoveEventListener(SFSEvent.LOGOUT, OnLogOut);
        sfs.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }
    #endregion



    #region Start and Update implementations
    public void Awake()
    {
        Application.runInBackground = true;

        if (SFS2X_Connection.IsInitialized)
        {
            // Falls back to a new client when no shared one exists yet. FixedUpdate later
            // overwrites it with SFS2X_Connection.Connection.
            sfs = SFS2X_Connection.Connection;
        }
        else
        {
            sfs = new SmartFox();
        }
        // The supervisor is looked up among the canvas's children, and the back button relies on
        // finding it there.
        scrp_sfsSupervisor = canvas_UI_Log_Reg.GetComponentInChildren<SFS_Supervisor>();
    }

    void Start () {

        Application.runInBackground = true;

        print("transform.name = " + transform.name);

        this.scrpt_NwLog = gameObject.transform.GetComponentInChildren<SFS_Login>();
        
        // With the shared connection already there, FixedUpdate subscribes to it; doing it here as
        // well would run every handler twice.
        if (!SFS2X_Connection.IsInitialized)
            SubscribeEvents();
    }
	
	void Update () {

        // Runs every frame, so the visible button always follows the latest reply.
        if (wrongUsr)
        {
            createNP_Button_1.SetActive(true);
            immLoginButton_1.SetActive(false);
        }
        else
        {
            createNP_Button_1.SetActive(false);
            immLoginButton_1.SetActive(true);
        }
    } 

    void FixedUpdate()
    {
        if (!started)
        {
            // Re-read on every physics step until it is non-null, which covers a connection
            // published after this object starts.
            sfs = SFS2X_Connection.Connection;
            if (sfs == null)
            {
                Debug.Log("smartFoxClient == null");
            }
            else
            {
                Debug.Log("SmartfoxClient exist !");
                SubscribeEvents();
                started = true;
            }
        }
        else
        {
            // Events are dispatched at the physics step rate rather than once per rendered frame.
            sfs.ProcessEvents();
        }
    }
  #endregion
  

    public void PrepareDataForAdvancedPlayer()
    {
        Debug.Log("in PrepareDataAdvancedPlayer");

        username = usernameField_1.text;
        password = passwordField_1.text;

        // If neither toggle is on, avG keeps its earlier value, which starts empty. The same holds
        // for av below.
        if (isMale_1.isOn)
        {
            Debug.Log("Male_1 is selected!");
            avG = "M";
        }
        else if (isFemale_1.isOn)
        {
            Debug.Log("Female_1 is selected!");
            avG = "F";
        }

        // Only codes "B" to "E" are set here. isUnitaire_1 is never read, so "A" is never chosen.
        if (isAlliance_1.isOn)
        {
            Debug.Log("Alliance_1 is selected!");
            av = "B";
        }
        else if (isGuilde_1.isOn)
        {
            Debug.Log("Guilde_1 is selected!");
            av = "C";
        }
        else if (isTribe_1.isOn)
        {
            Debug.Log("Tribe_1 is selected!");
            av = "D";
        }
        else if (isHorde_1.isOn)
        {
            Debug.Log("Horde_1 is selected!");
            av = "E";
        }

        // Used only for the log line. An unknown or empty code gives an empty name.
        string avatarName = MakeHierarchyName(av);

        Debug.Log("username = " + username + ", choosed Hierarchy = " + avatarName + ", Gender is " + avG);

        if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password) ||
        !isAlliance_1 && !isGuilde_1 && !isTribe_1 && !isHorde_1)
        {
            Debug.Log("je fais un advanced register");
            // The outcome arrives later as a "GdUsr" or "WrgUsr" reply in OnExtensionResponse.
            AddLoginDataToDB(username, password, av, avG);
        }
        else
        {
            messageText_1.text = "Please, fill entirely \nthe Username and \nPassword fields !";
        }
    }

    private string MakeHierarchyName(string letter)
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
        }
        return hierarchyName;
    }

    public void AddLoginDataToDB(string username, string password, string av, string avG)
    {
        // Same payload layout as DB_Register.AjouterNouveauUserDB: command "nwLg" with username,
        // password, avatar code, gender and levelcode.
        ISFSObject objectOut = new SFSObject();
        objectOut.PutUtfString("cmd", "nwLg");
        objectOut.PutUtfString("username", username);
        objectOut.PutUtfString("password", password);
        objectOut.PutUtfString("avatar", av);
        objectOut.PutUtfString("gender", avG);
        objectOut.PutUtfString("levelcode", levelCode);

        sfs.Send(new ExtensionRequest("nwLg", objectOut));
    }

    #region SFs listeners
    public void OnDebugMessage(string message)
    {
        UnityEngine.Debug.Log("[SFS DEBUG] " + message);
    }

    public void ImmediateLogin()
    {
        zone = StaticSwitches.Zone;

        // The flag must be set before the logout, so that on its reply OnLogOut sends a login with
        // the username and password saved by PrepareDataForAdvancedPlayer.
        immediate_login_Adv = true;

        sfs.Send(new Sfs2X.Requests.LogoutRequest());
    }

    public void OnLogOut(BaseEvent evt)
    {
        Debug.Log("Logged out Successfully");

        if (immediate_login_Adv)
        {
            messageText_1.text = "You are directed to \nthe Base!  \n....... Please wait!";
            // Logs back in on the same connection with the credentials captured at registration.
            sfs.Send(new Sfs2X.Requests.LoginRequest(username, password));
            immediate_login_Adv = false;
        }
        else if (back_Adv)
        {
            // When neither flag is set, a logout only writes the log line.
            scrp_sfsSupervisor.currentState = SFS_Supervisor.MenuStates.Login;
            back_Adv = false;
        }
    }

    public void OnExtensionResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject dataObj = (SFSObject)evt.Params["params"];

        switch (cmd)
        {
            case "GdUsr":
                messageText_1.text = "The UserName is free! \nYou can proceed further";

                // The new value takes effect at the next Update, which swaps the visible button.
                wrongUsr = false;
                StartCoroutine(GiveSomeDelay(1.0f));
                break;
            case "WrgUsr":
                messageText_1.text = "The UserName already exists! \nPlease choose a different one!";

                wrongUsr = true;
                StartCoroutine(GiveSomeDelay(1.0f));
                break;
            default:
                break;
        }
    }

    private IEnumerator GiveSomeDelay(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }
    #endregion


    #region Back Button callback
    public void bt_Back_clic()
    {
        Debug.Log("back Button Clicked!");
        
        // Set before sending, so OnLogOut knows to return the menu to the login state.
        back_Adv = true;

        sfs.Send(new Sfs2X.Requests.LogoutRequest()); 
    }
    #endregion
    
    #region Exit Btn
    public void Exit()
    {
        Debug.Log("Exit Button Clicked!");

        Application.Quit();
    }
    #endregion

    private void OnApplicationQuit()
    {
        UnsubscribeEvents();
    }

    private void OnDestroy()
    {
        // sfs can be null if FixedUpdate copied a still-missing shared connection. Otherwise the
        // handlers are removed so the shared client stops calling into this destroyed object.
        if (sfs != null) UnsubscribeEvents();
    }
}
