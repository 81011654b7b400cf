/*
 * Runs the registration scene. The player picks a gender with two toggles and one of five avatar
 * types with previous and next buttons, and that pair selects a portrait from a 5×2 sprite grid
 * and a one-letter type code. The scene reuses the connection left by the login scene when one
 * exists and sends the name, password, code and gender as a "nwLg" extension request. A "GdUsr"
 * reply shows success and logs out three seconds later, while a "WrgUsr" reply asks for another
 * name. Logging out disconnects and returns to "Login_Android", and events are dispatched from
 * Update through ProcessEvents.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Util;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;

public class DB_Register : MonoBehaviour {

    public InputField nameInput;
    public InputField psswdInput;

    public Toggle toogle_male;
    public Toggle toogle_female;
    private const string gender_male = "M";
    private const string gender_femelle = "F";
    private string gender_avatar;
    /// <summary>
    /// Column index into liste_images_types_avatars, 0 for male and 1 for female.
    /// get_selected_gender keeps it in step with gender_avatar.
    /// </summary>
    private int index_gender_avatar;

    public Button nextAvButton;
    public Button prevAvButton;
    public Text TypeAvText;
    private const string type_unitary = "Unitary";
    private const string type_alliance = "Alliance";
    private const string type_guilde = "Guilde";
    private const string type_tribe = "Tribe";
    private const string type_horde = "Horde";

    private string type_avatar;
    private string code_type_avatar;
    /// <summary>
    /// Position in liste_types_avatars and also the row in liste_images_types_avatars, so both must
    /// share the same order.
    /// </summary>
    private int index_type_avatar;
    private List<string> liste_types_avatars;
    public GameObject panel_image_avatar;

    // Images avatars
    public Sprite guiStyleAvatarMA;
    public Sprite guiStyleAvatarMB;
    public Sprite guiStyleAvatarMC;
    public Sprite guiStyleAvatarMD;
    public Sprite guiStyleAvatarME;
    public Sprite guiStyleAvatarFA;
    public Sprite guiStyleAvatarFB;
    public Sprite guiStyleAvatarFC;
    public Sprite guiStyleAvatarFD;
    public Sprite guiStyleAvatarFE;
    private Sprite[,] liste_images_types_avatars;
    
    /// <summary>
    /// The field initializer gives a fresh, unconnected client. Awake replaces it with the shared
    /// connection when SFS2X_Connection is initialized.
    /// </summary>
    SmartFox sfs = new SmartFox();

    public Button registerButton;
    public Button cancelButton;
    public Text errorText;

    /// <summary>
    /// Sent as the "levelcode" value of the register request.
    /// </summary>
    private string levelCode = System.String.Empty;

    private void Awake()
    {
        gender_avatar = gender_male;
        index_gender_avatar = 0;

        // Both toggles call ToggleValueChanged, which reads the state of both, so the order in
        // which they fire does not matter.
        toogle_male.onValueChanged.AddListener
            (delegate
            {
                ToggleValueChanged(toogle_male);
            }
            );

        toogle_female.onValueChanged.AddListener
            (delegate
            {
                ToggleValueChanged(toogle_female);
            }
        );
                
        // Horde sits at index 0, so the type codes run from "E" at index 0 down to "A" at index 4.
        liste_types_avatars = new List<string>() { type_horde, type_tribe, type_guilde, type_alliance, type_unitary };       
        type_avatar = type_horde;
        index_type_avatar = 0;
        code_type_avatar = getCode_Type_Avatar();

        // Built before MAJ_Avatar, which reads it. For example, index_type_avatar 2 with female
        // gives guiStyleAvatarFC and code "C".
        liste_images_types_avatars = new Sprite[,]
        {
            { guiStyleAvatarME, guiStyleAvatarFE } ,
            { guiStyleAvatarMD, guiStyleAvatarFD } ,
            { guiStyleAvatarMC, guiStyleAvatarFC } ,
            { guiStyleAvatarMB, guiStyleAvatarFB } ,
            { guiStyleAvatarMA, guiStyleAvatarFA }
        };
        MAJ_Avatar();

        errorText.text = System.String.Empty;

        Application.runInBackground = true;

        // When the login scene's random-name session is still open, this reuses that logged-in
        // client, so register requests go out over it.
        if (SFS2X_Connection.IsInitialized)
        {
            sfs = SFS2X_Connection.Connection;
        }

        // Subscribing after the swap attaches the handlers to the client actually in use.
        SubscribeEvents();
    }

    void SubscribeEvents()
    {
        sfs.AddEventListener(SFSEvent.LOGOUT, OnLogOut);
        sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
    }

    void UnsubscribeEvents()
    {
        sfs.RemoveEventListener(SFSEvent.LOGOUT, OnLogOut);
        sfs.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        sfs.RemoveEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
    }

    // Update is called once per frame
    void Update () {
        if (sfs != null)
        {
            sfs.ProcessEvents();
        }
    }

    private void afficher_image_avatar()
    {
        // The sprite comes from the avatar type's row and the gender's column.
        panel_image_avatar.GetComponent<Image>().sprite = liste_images_types_avatars[index_type_avatar, index_gender_avatar];
        TypeAvText.text = type_avatar;
    }

    private string getCode_Type_Avatar()
    {
        // A type not listed falls back to "E", the Horde code.
        string code = "E";
        switch( type_avatar )
        {
            case type_horde:
                code = "E";
                break;

            case type_tribe:
                code = "D";
                break;

            case type_guilde:
                code = "C";
                break;

            case type_alliance:
                code = "B";
                break;

            case type_unitary:
                code = "A";
                break;

        default:
               break;
        }

        return code;
    }

    public void ToggleValueChanged(Toggle change)
    {
        // Called both for the toggle switched on and for the one switched off, so the picture is
        // refreshed from the current state each time.
        gender_avatar = get_selected_gender();
        afficher_image_avatar();
    }
    
    private string get_selected_gender()
    {
        // Besides returning the letter, this sets index_gender_avatar. When neither toggle is on,
        // male is assumed.
        if (toogle_male.isOn)
        {
            index_gender_avatar = 0;  
            return gender_male;
        }
        else if ( toogle_female.isOn )
        {
            index_gender_avatar = 1;
            return gender_femelle;
        }
        else {
          index_gender_avatar = 0;
          return gender_male;
        }     
    }

    public void bouton_next_avatar_click()
    {
        // Stops at the end of the list instead of wrapping; prev does the same at zero.
        int next = index_type_avatar + 1;
        if ( next < liste_types_avatars.Count )
        {
            index_type_avatar = next;
            MAJ_Avatar();
        }
    }

    public void bouton_prev_avatar_click()
    {
        int prev = index_type_avatar - 1;
        if (prev >= 0)
        {
            index_type_avatar = prev;
            MAJ_Avatar();
        }
    }

    private void MAJ_Avatar()
    {
        // The type name and code are derived from the index, and then the picture and the button
        // states follow.
        type_avatar = liste_types_avatars[index_type_avatar];
        code_type_avatar = getCode_Type_Avatar();

        afficher_image_avatar();
        enable_boutons_next_prev_avatar();
    }

    private void enable_boutons_next_prev_avatar()
    {
        // Both buttons are reset first and then at most one is disabled: prev at index 0, next at
        // the last index. With five types, index 4 disables only next.
        prevAvButton.enabled = true;
        nextAvButton.enabled = true;

        if (index_type_avatar == 0)
        {
            prevAvButton.enabled = false;
        }
        else if (index_type_avatar == (liste_types_avatars.Count - 1))
        {
            nextAvButton.enabled = false;
        }
    }

    public void OnConnectionLost(BaseEvent evt)
    {
        errorText.color = Color.red;
        errorText.text = "The connection with the server was lost. \n you are redirected to the login page.";
    }

    public void bouton_register_click()
    {
        // After Awake, code_type_avatar and gender_avatar always hold a letter, so in practice
        // this catches an empty name or password.
        if (nameInput.text == System.String.Empty ||
         psswdInput.text == System.String.Empty ||
         code_type_avatar == System.String.Empty ||
         gender_avatar == System.String.Empty)
        {
            errorText.color = Color.red;
            errorText.text = "Some fields are empty, please complete !";
        }
        else
        {
            // Unitary ("A") passes the empty check but is refused here, so this screen never sends
            // code "A".
            if (type_avatar == type_unitary)
            {
                errorText.color = Color.red;
                errorText.text = "This Avatar is locked, please select an other one !";
            }
            else
            {
                errorText.text = System.String.Empty;

                AjouterNouveauUserDB(nameInput.text, psswdInput.text, code_type_avatar, gender_avatar);
            }
        }
    }

    public void bouton_cancel_click()
    {
        // When connected, the logout reply drives OnLogOut, which disconnects and changes scene.
        // Otherwise the scene is left right away.
        if (sfs.IsConnected)
        {
            sfs.Send(new Sfs2X.Requests.LogoutRequest());
        }
        else
        {
            UnsubscribeEvents();
            SceneManager.LoadScene("Login_Android");
        }
    }

    public void AjouterNouveauUserDB( string username, string password, string av, string avG )
    {
        // "cmd" duplicates the command name in the payload. The replies handled for it are "GdUsr"
        // and "WrgUsr" in OnExtensionResponse.
        ISFSObject objectOut = new SFSObject();
        objectOut.PutUtfString("cmd", "nwLg");
        objectOut.PutUtfString("username", username);
        objectOut.PutUtfString("password", password);
        objectOut.PutUtfString("avatar", av);
        objectOut.PutUtfString("gender", avG);
        objectOut.PutUtfString("levelcode", levelCode);

        sfs.Send(new ExtensionRequest("nwLg", objectOut));
    } 

    private void OnLogOut(BaseEvent evt)
    {
        Debug.Log("Logged out Successfully");

        // The client is closed before leaving, and the login scene's Awake then builds its own new
        // client.
        sfs.Disconnect();

        UnsubscribeEvents();

        SceneManager.LoadScene("Login_Android");
    }

    public void OnExtensionResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        // Any command other than these two leaves the screen unchanged.
        ISFSObject dataObj = (SFSObject)evt.Params["params"];

        switch (cmd)
        {
            case "GdUsr":
                errorText.color = Color.green;
                errorText.text = " The UserName is free! You can proceed further !";

                // The logout is sent by the coroutine after the 3 seconds, so the message can be
                // read; OnLogOut then disconnects and returns to the login scene.
                StartCoroutine(GiveSomeDelay(3.0f));
                
                break;
            case "WrgUsr":
                errorText.color = Color.red;
                errorText.text = "The UserName already exists ! Please choose a different one !";
                // The player stays here to choose another name, and nothing is sent.
                break;
            default:
                break;
        }
    }

    private IEnumerator GiveSomeDelay(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        sfs.Send(new Sfs2X.Requests.LogoutRequest());
    }

    private void OnApplicationQuit()
    {
        // Removes this object's handlers from the client, which may be the shared one.
        UnsubscribeEvents();
    }
}
