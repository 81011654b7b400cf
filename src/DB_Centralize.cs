using UnityEngine;
using System.Collections;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Variables;

[ExecuteInEditMode]
public class DB_Centralize : MonoBehaviour 
{
	AsyncOperation async;
	int onLevel;
	int roomNr;
	string levelCod;
	
	public GameObject player;
	
	//variable destinée au controler du menu 
	private GlobalInterfaceController controller_menu;

	//SFS client
	private SmartFox smartFox = new SmartFox ();

	//***********************************************************************
	// Events
	//***********************************************************************
	private void SubscribeEvents()
	{
		smartFox.AddEventListener (SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}
	
	private void UnSubscribeEvents()
	{
		smartFox.RemoveEventListener (SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
	}
	
	void Awake()
	{
		// If the shared connection is not ready, the client created in the field initialiser is
		// kept, and listeners attach to that one.
		if (SFS2X_Connection.IsInitialized)
			smartFox = SFS2X_Connection.Connection;
		
		SubscribeEvents ();
	}
	
	// Use this for initialization
	void Start () 
    {
		player = GameObject.FindWithTag ("Player");
		var go = GameObject.FindWithTag ("GlobalInterfaceController");
		controller_menu = go.GetComponent<GlobalInterfaceController> ();
	}
	
	//FUNCTIONS
    public void AskOnGamePlayers()
    {
        SFSObject objOut = new SFSObject();
        objOut.PutUtfString("cmd", "Ctr");
        objOut.PutUtfString("mode", "mono");
       
        smartFox.Send(new ExtensionRequest("Ctr", objOut));
    }//function
	
	public void PrepareTransfert (Player playerSelected)
	{
		string sboy_id = playerSelected.username;
		string sfs_id = playerSelected.sfs_ID;
		string sroom_id = playerSelected.room_ID;

		// Level 2 is mapped to 3 when sent as the target level. Any other index is sent unchanged.
		int currentLevel = Application.loadedLevel;

        if (currentLevel == 2)
        {
            onLevel = currentLevel + 1;
        }
        else
        {
            onLevel = currentLevel;
        }

		Debug.Log ("etant dans le level no = " + onLevel + ", je dois recentraliser le player ayant le nom " + sboy_id + ", le sfs_id = " + sfs_id + ", venant de la room : " + sroom_id);

		System.Random rnd = new System.Random();
		Vector3 pos =  transform.position;
		
		// Adds a random offset of 0 to 2 on x and z, so summoned players do not all land on the
		// same spot. For example, x = 4.2 plus 1 gives Ceiling(5.2) = 6.
		int posX = (int)(System.Math.Ceiling (pos.x + rnd.Next (3)));
		int posY = (int)System.Math.Ceiling (pos.y );
		int posZ = (int)(System.Math.Ceiling (pos.z + rnd.Next (3)));
		
		roomNr = smartFox.LastJoinedRoom.Id;
        // sfs_id comes from the integer id_p in the "Cent" reply, so Parse accepts it.
        int sfs_id_int = System.Int32.Parse(sfs_id);
		
		
		SFSObject objOut = new SFSObject();
		objOut.PutUtfString("cmd", "Src");
		objOut.PutInt ("x_c",posX);
		objOut.PutInt ("y_c",posY);
		objOut.PutInt ("z_c",posZ);
        objOut.PutInt("pl_s", sfs_id_int);
		objOut.PutInt ("ct_r",roomNr);
		objOut.PutInt ("toLvl", onLevel);
		
		smartFox.Send (new ExtensionRequest("Src", objOut));

	}//PrepareTransfer
    public void OnExtensionResponse(BaseEvent evt)
    {
        
        string cmd = (string)evt.Params["cmd"];
        ISFSObject sso = (SFSObject)evt.Params["params"];
        switch (cmd)
        {
	        //Synchro pour les joueurs 
            //on va traiter les cas :
            /*
             * on souhaite: 
             * - recupérer un player present dans la room ou vous courrez les boys
             * - recupérer les infos d'un player d'une autre room uniquement si on est out les boys, 
             */
			case "Cent":
				//cas de la recuperation des joueurs du monde
                    string user_name = sso.GetUtfString("name_p");
                    // The ids are turned into strings for the menu and parsed back to integers
                    // when sent.
                    string id_player = "" + sso.GetInt("id_p");
                    string ctr_room_id = "" + sso.GetInt("room");


                    //si c'est pas nous
                    if (System.Int32.Parse(id_player) != smartFox.MySelf.Id)
                    {
						controller_menu.Centralize_add_player_to_playerlist(user_name, id_player, ctr_room_id);
                    }//if 
	                break;

			case "Rctr":

				float x_latest = sso.GetInt("x_c");
				float y_latest = sso.GetInt("y_c");
				float z_latest = sso.GetInt("z_c");
				int player_soi = sso.GetInt("pl_s");
				int rm = sso.GetInt ("ct_room");
				int lvl = sso.GetInt ("toLevel");
				
				MoveNow(x_latest,y_latest,z_latest,player_soi, rm, lvl);

			break;

        }//switch
    }//onExtensionResponse

    void MoveNow(float x, float y, float z, int dest_id, int roomNr, int lev)
	{
		Vector3 pos = new Vector3(x,y,z);
		Room currentRoom = smartFox.LastJoinedRoom;
		int roomTransfert = currentRoom.Id;


		// Only the player named in the request moves. The move happens when the level matches
		// onLevel or the room matches the last joined room.
		if(smartFox.MySelf.Id == dest_id)
        {
            Debug.Log("OK, smartFox.myUserId == dest_id");
            if (lev == onLevel || roomNr == roomTransfert)
            {
				Debug.Log("OK, lev == currentlevel ");
				transform.position = pos;
			}
        }//if
        

	}//void MoveNow
   

	IEnumerator LoadLevelWithBar(int level, Vector3 nextPos, int roomi)
	{
		async = Application.LoadLevelAsync (level);
		
		//we stop until async loader is despose
		while(!async.isDone)
		{
			yield return async;
		}//while
		
		if (async.isDone) 
		{
			Debug.Log ("le level no = " + level + " est chargé");
			transform.position = nextPos;
			
			yield return async;
			
		}//if
	}//IEnumerator


	IEnumerator MoveToPosition (float waitTime, Vector3 pos)
	{
		
		yield return new WaitForSeconds(waitTime);
		transform.position = pos;
		
	}//IEnumerator


	/// <summary>
	/// The listener is removed on quit, and when this object is destroyed by a scene change.
	/// </summary>
	private void OnApplicationQuit()
	{
		UnSubscribeEvents ();
	}

	private void OnDestroy()
	{
		UnSubscribeEvents ();
	}
}//class
