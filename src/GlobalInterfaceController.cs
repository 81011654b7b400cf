using UnityEngine;

public class GlobalInterfaceController : MonoBehaviour {
    bool Interface_PC_WebGL;
    bool Interface_Android;

    //Référence du panneau PC_WebGL
    public GameObject Panel_interface_PC_WebGL;

    //Référence du controller PC_WebGL
    public InterfaceMenuController contr_PC;

    //Référence du panneau Android
    public GameObject Panel_interface_Android;

    //Référence du controller Android
    public InterfaceMenuController_Android contr_Android;

    //Les noms en correspondance des scènes Login
    const string scene_login_PC_WebGL = "login";
    const string scene_login_Android = "Login_Android";

    /// <summary>
    /// Application.platform picks the interface: Android gets the Android panel, any other
    /// platform the PC/WebGL one.
    /// </summary>
    void Awake() {
        Interface_Android = Application.platform == RuntimePlatform.Android;
        Panel_interface_PC_WebGL.SetActive(!Interface_Android);
        Panel_interface_Android.SetActive(Interface_Android);
        Interface_PC_WebGL = !Interface_Android;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Returns the login scene that matches the active interface.
    /// </summary>
    public string get_nom_scene_login()
    {
        string name = scene_login_PC_WebGL;

        if (Interface_Android)
            name = scene_login_Android; 

        return name;
    }//function

    /// <summary>
    /// Only the PC controller also refreshes its robot-dependent buttons.
    /// </summary>
    public void MAJ_Seat_Robot()
    {
        if (Interface_PC_WebGL) 
        {
			// These names must match the InterfaceMenuController constants exactly, or get_button
			// returns null.
			contr_PC.MAJ_bt_seat ("Robot seat", false);
			contr_PC.MAJ_bt_robot ();
		} 
		else 
        {
			contr_Android.MAJ_bt_seat ("Robot seat", false);
		}//if
	}//function

	public void MAJ_Seat_Shuttle()
	{
		if (Interface_PC_WebGL) 
			contr_PC.MAJ_bt_seat ("Shuttle seat", false);
		else
			contr_Android.MAJ_bt_seat ("Shuttle seat", false);
	}//function

	public void MAJ_Seat_Great_Shuttle(DB_VesselSeatsManagement_02 script)
	{
		if (Interface_PC_WebGL) 
		{
			contr_PC.setVesselScript (script);
			contr_PC.MAJ_bt_seat ("GreatShuttle seat", false);
		}
		else 
		{
			contr_Android.setVesselScript (script);
			contr_Android.MAJ_bt_seat ("GreatShuttle seat", false);
		}//if
	}//function

    /// <summary>
    /// Only the PC interface is updated when the robot is removed.
    /// </summary>
    public void MAJ_Delete_Robot()
    {
        if (Interface_PC_WebGL)
        {
            contr_PC.MAJ_bt_robot();
            contr_PC.MAJ_anims();
        }//if
    }//function

    public void Centralize_add_player_to_playerlist(string username, string sfsID, string roomID)
    {
        if (Interface_PC_WebGL)
        {
            contr_PC.Centralize_add_player_to_playerlist(username, sfsID, roomID);
        }
        else
        {
            contr_Android.Centralize_add_player_to_playerlist(username, sfsID, roomID);

        }//if
    }//function
}//class
