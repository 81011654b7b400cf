/*
 * Drives the login screen. A button click connects a SmartFox client to SFS_Login.serverIP in a
 * fixed zone, and OnConnection then branches on type_process, which the click stored beforehand.
 * For a login it sends the typed credentials, starts UDP once the login succeeds and copies the
 * player's avatar data into StaticSwitches. After UDP is confirmed it sends a "CSc" extension
 * request, and the reply names the room to join and the scene to load. For a registration it logs
 * in under a random name and moves to the "Register_Android" scene. A successful connection
 * publishes the client through SFS2X_Connection.Connection so later scenes reuse it, and this
 * object's handlers are removed before any scene change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Sfs2X;
using Sfs2X.Util;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Logging;
using Sfs2X.Entities.Variables;
using UnityEngine.EventSystems;
using System;

public class DB_LoginGUI : MonoBehaviour
{
    /// <summary>
    /// This object owns the client until a successful connection hands it to SFS2X_Connection. init
    /// replaces it after a failed connection or a failed UDP check.
    /// </summary>
    SmartFox sfs;
    
    string serverPort = "9933";	// SFS default port
    /// <summary>
    /// UDP port passed to InitUDP after a login succeeds.
    /// </summary>
    int serverPort_UDP = 9933;

    string zone = "Prepa_Monoscene_II";

    public InputField nameInput;
    public InputField psswdInput;
    public Button loginButton;
    public Text errorText;

    /// <summary>
    /// These are the two values type_process can take, and both OnConnection and OnLogin switch on
    /// it. When it holds neither, because no button has been clicked yet, those handlers do
    /// nothing.
    /// </summary>
    private const string process_login = "Process_Login";
    private const string process_register = "Process_Register";
    private string type_process; 

    public static string outside_message = System.String.Empty;

    private void OnApplicationQuit()
    {
        UnregisterSFSSceneCallbacks();
        sfs.Disconnect();
    }

    void Awake()
    {
        // Keeps the game loop running while the window is unfocused, so Update keeps dispatching
        // server events.
        Application.runInBackground = true;
        
        nameInput.text = System.String.Empty;
        psswdInput.text = System.String.Empty;
        errorText.text = System.String.Empty;

        // The client and its handlers exist before any button can be clicked. The connection
        // itself is opened only by BT_Login_Click or BT_Register_Click.
        init();
    }

    // Connection + init avec success evt pour activer la connection ou le register
    void init()
    {
        sfs = new SmartFox();

        // In thread-safe mode the client queues its events instead of raising them on its network
        // thread. They reach the handlers only when ProcessEvents is called, here and on every
        // frame in Update.
        sfs.ThreadSafeMode = true;

        subscribe_events();

        sfs.ProcessEvents();
    }

    void Update()
    {
        if (sfs != null)
        {
            // Dispatches queued events on the main thread, so the handlers can touch Unity UI
            // objects.
            sfs.ProcessEvents();
        }
        else
        {
            // Recreates the client and its handlers if the field is ever null.
            init();
        }
    }

    // Instanciation de sfs2x
    void create_sfs2x()
    {
        sfs = new SmartFox();
    }

    // creation des evenements principaux
    void subscribe_events()
    {
        sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
        sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
        sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
        sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
        sfs.AddEventListener(SFSEvent.UDP_INIT, onUdpInit);
        sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }

    void UnregisterSFSSceneCallbacks()
    {
        sfs.RemoveEventListener(SFSEvent.CONNECTION, OnConnection);
        sfs.RemoveEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
        sfs.RemoveEventListener(SFSEvent.LOGIN, OnLogin);
        sfs.RemoveEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
        sfs.RemoveEventListener(SFSEvent.UDP_INIT, onUdpInit);
        sfs.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }

    void SFS2X_Connect()
    {
        // BlueBox is turned off, so only the direct socket is used. No port is set here.
        ConfigData cfg = new ConfigData();
        cfg.Host = SFS_Login.serverIP;
        cfg.Zone = zone;
        cfg.UseBlueBox = false;

        sfs.Connect(cfg);
    }

    void enableLoginUI(bool enable)
    {
        nameInput.interactable = enable;
        psswdInput.interactable = enable;
        loginButton.interactable = enable;
    }

    public void BT_Login_Click()
    {
        // Runs one Update pass first, so pending events are dispatched, or the client is created,
        // before the new connection starts.
        Update();
        errorText.color = Color.green;
        errorText.text = "Connecting to the server ... ";
        // The inputs stay disabled until a failure or a lost connection re-enables them, so a
        // second click cannot start another connect while one is in progress.
        enableLoginUI(false);

        // This must be set before SFS2X_Connect, because OnConnection reads it to choose the login
        // or the register branch.
        type_process = process_login;

        SFS2X_Connect();
    }

    public void BT_Register_Click()
    {
        enableLoginUI(false);

        type_process = process_register;
        SFS2X_Connect();
    }

    public void BT_Exit_Click()
    {
        Application.Quit();
    }

    // a la connection si true, redirection vers le login ou register
    public void OnConnection(BaseEvent evt)
    {
        if ((bool)evt.Params["success"])
        {
            // Published before any login, so the registration scene can reuse this same
            // connection.
            SFS2X_Connection.Connection = sfs;

            // redirection si évènement connect : Login ou Register
            switch (type_process)
            {
                case process_register:
                    {
                        // A throwaway identity made of a random name and a fixed password, used
                        // only to get a logged-in session for the register scene.
                        string user = GetRandomString();
                        string passwd = "temporary_user";
                        sfs.Send(new Sfs2X.Requests.LoginRequest(user, passwd));
                        break;
                    }

                case process_login:
                    {
                        errorText.color = Color.green;
                        errorText.text = " Login to the server ...";
                        sfs.Send(new Sfs2X.Requests.LoginRequest(nameInput.text, psswdInput.text));
                        break;
                    }
            }
        }
        else
        {
            // On a failed connect, the old client's handlers are removed and init builds a fresh
            // client, so the next click starts from a new object.
            errorText.color = Color.red;
            errorText.text = "The connection with the server failed ...";
            enableLoginUI(true);

            if (sfs != null)
            {
                UnregisterSFSSceneCallbacks();
            }
            init();
        }
    }

    public string GetRandomString()
    {
        string path = System.IO.Path.GetRandomFileName();

        // Dropping the dot leaves only the letters and digits of the random file name, e.g.
        // "x3kq9z1m.p0a" becomes the 11-character "x3kq9z1mp0a".
        path = path.Replace(".", System.String.Empty);

        return path;
    }

    // Lors de la deconnexion au serveur, si il y a un pb lancement de la procédure d'erreur
    public void OnConnectionLost(BaseEvent evt)
    {
        string reason = (string)evt.Params["reason"];

        // MANUAL means the client itself disconnected, as OnLoginError does. Skipping the message
        // in that case leaves the "Login failed" text on screen instead of overwriting it.
        if (reason != Sfs2X.Util.ClientDisconnectionReason.MANUAL)
        {
            errorText.color = Color.red;
            errorText.text = "The connection with the server was lost, the reason is : " + reason;
        }

        // Re-enabled whatever the reason, so the user can try again.
        enableLoginUI(true);
    }

    // Si le login est bien réaliser, redirection : Register ou Login détaillé
    public void OnLogin(BaseEvent evt)
    {
        switch (type_process)
        {
            case process_register:
                {
                    // LoadScene takes effect after this frame, so the following lines still run on
                    // this object before it is destroyed.
                    SceneManager.LoadScene("Register_Android");
                    enableLoginUI(true);
                    // The connection lives on in the register scene, and removing these handlers
                    // keeps them from firing on the discarded login object.
                    UnregisterSFSSceneCallbacks();
                    break;
                }

            case process_login:
                {
                    // The login alone does not move on. The next step waits for the UDP_INIT
                    // event, handled in onUdpInit.
                    sfs.InitUDP(SFS_Login.serverIP, serverPort_UDP);
                    // The login reply's data object carries GENDER, AV_TYP and LEVELCODE, which
                    // are stored in StaticSwitches for later scenes.
                    ISFSObject data = (SFSObject)evt.Params["data"];
                    string gender = data.GetUtfString("GENDER");
                    string rank = data.GetUtfString("AV_TYP");
                    string levelCode = data.GetUtfString("LEVELCODE");

                    StaticSwitches.avatarType = rank;
                    StaticSwitches.avatarGenre = gender;
                    StaticSwitches.levelCode = levelCode;
                    break;
                }
        }
    }

    // En cas d'erreur pour la procedure Login
    public void OnLoginError(BaseEvent evt)
    {
        errorText.color = Color.red;
        errorText.text = "Login failed : \n " + ((string)evt.Params["errorMessage"]);

        // The disconnect reports the MANUAL reason, which OnConnectionLost leaves silent, so this
        // error text stays visible.
        sfs.Disconnect();
        enableLoginUI(true);
    }

    // si les tests udp sont ok, lancement de la procedure de changement de scene
    private void onUdpInit(BaseEvent evt)
    {
        if ((bool)evt.Params["success"])
        {
            Debug.Log("UDP operationnel");
            errorText.color = Color.green;
            errorText.text = " Your Login is correct! \n You are directed to the Base \n Please wait!";

            // The requested scene comes from SFS_Login.nom_scene. The "CSc" reply handled in
            // OnExtensionResponse decides which room and scene are actually used.
            charger_scene(SFS_Login.nom_scene);
        }
        else
        {
            Debug.Log("Probleme connection UDP");
            errorText.color = Color.red;
            errorText.text = "The connection with the server failed ...";

            enableLoginUI(true);
            if (sfs != null)
            {
                UnregisterSFSSceneCallbacks();
                // The logged-in client is closed before init replaces it.
                sfs.Disconnect();
            }
            init();
        }
    }

    public void charger_scene(string scene_name)
    {
        // "cmd" repeats the extension command name inside the payload, next to the requested scene
        // name.
        ISFSObject objectOut = new SFSObject();
        objectOut.PutUtfString("cmd", "CSc");
        objectOut.PutUtfString("scene", scene_name);

        sfs.Send(new ExtensionRequest("CSc", objectOut));
    }

    public void OnExtensionResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        // params holds the extension's reply payload. Only "CSc" is handled, and any other command
        // is ignored.
        ISFSObject dataObj = (SFSObject)evt.Params["params"];

        switch (cmd)
        {
            case "CSc":
                {
                    string room = dataObj.GetUtfString("room");
                    string scene = dataObj.GetUtfString("scene");

                    // The room and the scene both come from the server reply, not from the scene
                    // name that was requested.
                    sfs.Send(new Sfs2X.Requests.JoinRoomRequest(room));
                    SceneManager.LoadScene(scene);

                    // This is the last step of the login flow. Handlers are removed so this
                    // object, discarded with the scene, no longer receives events from the shared
                    // client.
                    UnregisterSFSSceneCallbacks();
                    enableLoginUI(true);
                    break;
                }
        }
    }
}
