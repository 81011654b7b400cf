/*
 * Places the local avatar at a spawn point chosen by its avatar type, and creates remote avatars
 * from server extension replies. SpawnRemotePlayers sends one "RmPl" request. Each "RmPl" reply
 * carries one user plus the total Nb_RmPl. Once the number of handled replies reaches that total,
 * a single batch of follow-up requests goes out for spells, elements, vessel position and seats,
 * and pilot status. Users who join later go through UserEnterRoom, which asks "RmDa" for that one
 * user's data. Every remote avatar is a prefab clone named "remote_" plus its server user id, and
 * later animation, lookups and removal on leave all find it by that name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Requests;
using Sfs2X.Logging;



    public class DB_PlayerSpawnController_02 : MonoBehaviour
    {
    /// <summary>
    /// Either the shared connection or, when that isn't initialized, a fresh SmartFox instance;
    /// every request and the reply listener go through it.
    /// </summary>
    private SmartFox smartFox;
    /// <summary>
    /// Set in Start from StaticSwitches.avatarType. SpawnLocalPlayer reads it, so a call before
    /// Start sees the empty string and falls back to spawnPoint1.
    /// </summary>
    private string localAvType = string.Empty;

    /// <summary>
    /// Static, so every instance of this component draws from one shared random sequence.
    /// </summary>
    private static System.Random random = new System.Random();

    /// <summary>
    /// Counts "RmPl" replies handled, including the one about the local user. Nothing here resets
    /// it.
    /// </summary>
    private int remotePlayerCount = 0;

    private GameObject flyship_01;
    /// <summary>
    /// Ensures the follow-up batch runs at most once per component instance.
    /// </summary>
    private bool existingPaxVerified = false;

    private DB_VesselSeatsManagement_02 chairScript;
    /// <summary>
    /// Set by WaitABit the first time it cross-fades the robot, so later arrivals leave the robot's
    /// animation alone.
    /// </summary>
    private bool onceOnly = false;

    public bool vesselpassengersChecked = false;

    public bool debug = true;

    private SFSObject myObject;

    /// <summary>
    /// Avatar prefabs, one for each type letter A to E and each gender M or F; SpawnRemotePlayer
    /// picks among them.
    /// </summary>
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

    /// <summary>
    /// Must carry a component with a StartSending method, since SendMessage with default options
    /// logs an error when no receiver exists.
    /// </summary>
    public Transform localPlayerObject;
    public Transform spawnPoint1; // unitaries
    public Transform[] spawnPoints2; // alliance
    public Transform[] spawnPoints3; // guilde
    public Transform[] spawnPoints4; // tribe
    public Transform[] spawnPoints5; // horde





    // Use this for initialization
    void Awake()
     {
		// Reuses the connection set up earlier when there is one, so the listener is attached to
		// the live client.
		if (SFS2X_Connection.IsInitialized){
			smartFox = SFS2X_Connection.Connection;
		}
		else {
			smartFox = new SmartFox();
		}

		// Added in Awake and removed in both OnDestroy and OnApplicationQuit.
		SubscribeEvents();

        // Both lookups can return null in scenes without a vessel or seat; the vessel steps later
        // check for that.
        flyship_01 = GameObject.FindGameObjectWithTag("Vessel");
        
        GameObject chair = GameObject.FindGameObjectWithTag("chair00");
        if (chair != null) {
            chairScript = chair.GetComponent<DB_VesselSeatsManagement_02>();
        }

    }

    void Start()
    {
        
        localAvType = StaticSwitches.avatarType;
    }

    private void SubscribeEvents()
    {
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }

    private void UnSubscribeEvents()
    {
		smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }

    IEnumerator Wait()
    {

        yield return new WaitForSeconds(5);

    }

   
    // LOCAL PLAYER SPAWNS AT REQUESTED POSITION ACCORDING TO ITS AVATAR TYPE
    public void SpawnLocalPlayer()
    {
        
        // Starts at spawnPoint1, so a type other than B to E, including the empty string, spawns
        // there. B to E pick a random element of their array; for example, three alliance points
        // give random.Next(3), an index from 0 to 2. An empty array makes the lookup throw.
        Transform spawnPoint = spawnPoint1;

        if (localAvType == "A")
        {
            spawnPoint = spawnPoint1;
            
        }
        else if  (localAvType == "B")
        {
            spawnPoint = spawnPoints2[random.Next(spawnPoints2.Length)];
        }
        else if (localAvType == "C")
        {
            spawnPoint = spawnPoints3[random.Next(spawnPoints3.Length)];
        }
        else if (localAvType == "D")
        {
            spawnPoint = spawnPoints4[random.Next(spawnPoints4.Length)];
        }
        else if (localAvType == "E")
        {
            spawnPoint = spawnPoints5[random.Next(spawnPoints5.Length)];
        }

        // The move happens before StartSending is sent, so the player's components see the spawn
        // transform when they start.
        localPlayerObject.transform.position = spawnPoint.transform.position;
        localPlayerObject.transform.rotation = spawnPoint.transform.rotation;

        localPlayerObject.SendMessage("StartSending");


    }

   
    public void SpawnRemotePlayers()
    {    

        // This only sends the request. The avatars are created in OnExtensionResponse as the
        // "RmPl" replies arrive.
        var sfsObject = new SFSObject();
        sfsObject.PutUtfString("cmd", "RmPl");

        smartFox.Send(new ExtensionRequest("RmPl", sfsObject));
    }

    
    private void CheckRemotePlayer(User user)
    {
        string uName = user.Name;

        // Precondition: user is not null, since its Name is read first. The local user and users
        // with an empty name are skipped.
        if (uName != string.Empty && user != smartFox.MySelf)
        {
            RetrieveDataFromDB(user);
        }
    }

    private void RetrieveDataFromDB(User user){

		// Sends the server user id as "Remid". The answer comes back as an "RmDa" reply handled in
		// OnExtensionResponse.
		int userId= user.Id;

		var sfsObject= new SFSObject();
		sfsObject.PutUtfString("cmd", "RmDa");
		sfsObject.PutInt("Remid", userId);

        smartFox.Send( new ExtensionRequest("RmDa", sfsObject) );
    }


    private void OnExtensionResponse(BaseEvent evt)
    {
        // Both casts assume every extension reply carries a string "cmd" and an SFSObject
        // "params". Commands other than the two below are ignored here, because the other
        // components in this document also listen for replies on the same connection.
        string cmd = (string)evt.Params["cmd"];
        var dataObject =  (SFSObject)evt.Params["params"];
        
        switch (cmd)
        {
            case "RmPl": // SpawnRemotePlayerAtStart
           
            string dbUsernm = dataObject.GetUtfString("USERNAME");
            string db_avType = dataObject.GetUtfString("AV_TYP");
            string db_avGender = dataObject.GetUtfString("GENDER");
            string db_animation = dataObject.GetUtfString("LAST_ANIM");
            int db_sfsId = dataObject.GetInt("SFS_ID");
            // The total the server reports; remotePlayerCount is compared against it.
            int rmplCount = dataObject.GetInt("Nb_RmPl");

            // The local user is among the replies too, but gets no remote avatar.
            if (db_sfsId != smartFox.MySelf.Id)
                SpawnRemotePlayer(db_sfsId, db_avGender, db_avType, dbUsernm);
            // This runs for the local user too. With two users present, the count goes to 1 and
            // then to 2, which equals Nb_RmPl 2, and the batch fires on the second reply.
            remotePlayerCount ++;

            if (db_sfsId != smartFox.MySelf.Id) {
                // Runs right after the spawn, so GameObject.Find can locate the new "remote_"
                // object by name.
                ApplyRemoteAnimAtArrival(db_sfsId, db_animation);
            }

            // The equality fires once, when the counter reaches the total. existingPaxVerified
            // blocks a second batch in any case.
            if (remotePlayerCount == rmplCount && !existingPaxVerified)
            {
                existingPaxVerified = true;
                
                RequestRemotePersonalSpell();
                AskForElementsPresenceAtArrival();


                // The vessel position and seat requests need both the vessel and its seat script;
                // scenes without them skip this step.
                if (flyship_01  != null && chairScript != null)
                {
                    RetrievingVesselPosition();
                }
                
                AskForOBE_Situation();
            }


            break;

            case "RmDa": // SpawnRemotePlayerAtRequest

            

            string db_avTyp = dataObject.GetUtfString("AV_TYP");
            string dbGender = dataObject.GetUtfString("GENDER");
            int dbSfsId = dataObject.GetInt("SFS_ID");
            string dbUserName = dataObject.GetUtfString("USERNAME");
            string dbAnim = "idle";

            // A late joiner gets no animation, and does not touch the counter or the follow-up
            // batch.
            SpawnRemotePlayer(dbSfsId, dbGender, db_avTyp, dbUserName);


            break;

        }
    }

    private void SpawnRemotePlayer(int rem_UnitId, string rem_db_avG, string rem_av_typ, string rem_UnitName)
    {    
      
        // hordM is the default, so an unknown type letter falls back to it. A known letter with a
        // gender other than M or F also keeps hordM; for example, type "B" with gender "X" gives
        // hordM.
        Transform prefab = hordM;

        switch(rem_av_typ) {

            case "A":
            switch(rem_db_avG) {
                case "M":
                prefab = unitaryM;
                break;

                case "F":
                prefab = unitaryF;
                break;
            }

            break;

            case "B":
            switch(rem_db_avG) {
                case "M":
                prefab = allianceM;
                break;

                case "F":
                prefab = allianceF;
                break;
            }

            break;

            case "C":
            switch(rem_db_avG) {
                case "M":
                prefab = guildeM;
                break;

                case "F":
                prefab = guildeF;
                break;
            }

            break;

            case "D":
            switch(rem_db_avG) {
                case "M":
                prefab = tribeM;
                break;

                case "F":
                prefab = tribeF;
                break;
            }

            break;

            case "E":
            switch(rem_db_avG) {
                case "M":
                prefab = hordM;
                break;

                case "F":
                prefab = hordF;
                break;
            }

            break;
        }

	    
        // Created far away at (-10000, -10000, -10000) with identity rotation, so it is not seen
        // at the origin before the remote user's transform arrives.
        UnityEngine.Object clone = UnityEngine.Object.Instantiate(prefab, new UnityEngine.Vector3(-10000f, -10000f, -10000f), new UnityEngine.Quaternion(0, 0, 0, 1));
        // This name is the key that ApplyRemoteAnimAtArrival, UserLeaveRoom and DB_RemoteShuttle
        // use to find the avatar.
        clone.name = "remote_" + rem_UnitId;
        
        if (clone != null)
        {   
            (clone as  Component).SendMessage("StartReceiving");
            (clone as Component).SendMessage("GetAvatarName", rem_UnitName);
            // Asks the remote client for its transform right away.
            ForceRemotePlayerToSendTransform(rem_UnitId);
        }

        else {

        }
    }

    // CETTE FONCTION FORCE LES AVATARS DISTANT A ENVOYER LEUR TRANSFORM
    private void ForceRemotePlayerToSendTransform(int unit_Id) {

        // Sends an object message whose "_cmd" is "f" to this one user only, in the last joined
        // room.
        User rmtObjectWhisperedUser = smartFox.UserManager.GetUserById(unit_Id);
        var recipients = new List<User>();
        recipients.Add(rmtObjectWhisperedUser);


        ISFSObject dataObject = new SFSObject();
        dataObject.PutUtfString("_cmd", "f");

        smartFox.Send(new ObjectMessageRequest(dataObject, smartFox.LastJoinedRoom, recipients));
    }

    // Get Personal Spell
    private void RequestRemotePersonalSpell()
    {
        SFSObject sfsObject=new SFSObject();
        sfsObject.PutUtfString("cmd", "GtSp");
        smartFox.Send(new ExtensionRequest("GtSp", sfsObject));
    }

    // Get Personal Shuttle
    private void RequestRemotePersonalShuttle()
    {
        SFSObject sfsObject=new SFSObject();
        sfsObject.PutUtfString("cmd", "GtSh");
        smartFox.Send(new ExtensionRequest("GtSh", sfsObject));
    }

   


    // SPAWN REMOTE VESSEL, VESSEL SEATS AND VESSEL END

    // WHEN A NEW REMOTE PLAYER ENTERES, I NEED TO KNOW WHERE THE VESSEL IS.
    // OF COURSE, ONLY ONE CLIENT NEEDS TO POSITION THE VESSEL AT ITS RIGHT PLACE
    private void RetrievingVesselPosition() {

        // The vessel position is requested only when the seat is free. The seat list is requested
        // next in either case.
        if (!chairScript.occupiedSeat )
        {
            SFSObject sfsObject=new SFSObject();
            sfsObject.PutUtfString("cmd", "LaPo");
            smartFox.Send(new ExtensionRequest("LaPo", sfsObject));
        }
        else
        {
            Debug.Log(" dans RetrievingVesselPosition, il y a un probleme !");
        }

        CheckExistingVesselPassengers();

        
    }

    private void CheckExistingVesselPassengers()
    {

        SFSObject sfsObject=new SFSObject();
        sfsObject.PutUtfString("cmd", "GtSt");
        smartFox.Send(new ExtensionRequest("GtSt", sfsObject));
    }


    private void ApplyRemoteAnimAtArrival(int rem_dbSfsId, string rem_dbAnim) {
        // Finds the avatar by the name given in SpawnRemotePlayer. If no such object exists,
        // nothing happens.
        GameObject rem = GameObject.Find("remote_" + rem_dbSfsId);

        if (rem)
        {
            rem.SendMessage("PlayAnimation", rem_dbAnim);
            // After 4.5 seconds, WaitABit may copy this animation onto the local robot.
            StartCoroutine(WaitABit(4.5f, rem, rem_dbAnim));
        }

    }




    IEnumerator WaitABit(float sec, GameObject remote, string remAnim)
    {

        yield return new WaitForSeconds(sec);
        
        GameObject robot = GameObject.FindGameObjectWithTag("myRobot");
        GameObject pilotSeat = GameObject.FindGameObjectWithTag("pilotSeat");

        // Copies the animation only if the remote avatar has been placed under the pilot seat
        // during the wait, and only once per component. remote is checked because Unity treats a
        // destroyed object as null, for example when the user left within the 4.5 seconds.
        if (robot != null && pilotSeat != null && remote != null && !onceOnly && remote.transform.IsChildOf(pilotSeat.transform)) {
            // The Animation is reached through the SimpleMove06_Anims component, so the robot must
            // carry that component.
            SimpleMove06_Anims robotAnims = robot.GetComponent<SimpleMove06_Anims>();
            robotAnims.GetComponent<Animation>().CrossFade(remAnim);

            onceOnly = true;
        }

    }





// CETTE FONCTION INTERROGE LA DB SUR LA PRESENCE D'ELEMENTS
private void AskForElementsPresenceAtArrival() {

            SFSObject sfsObject=new SFSObject();
            sfsObject.PutUtfString("cmd", "GtEl");
            smartFox.Send(new ExtensionRequest("GtEl", sfsObject));
        }  


// CETTE FONCTION INTERROGE LA DB QUANT AU STATUT PILOT-OBE
private void AskForOBE_Situation() {

            SFSObject sfsObject=new SFSObject();
            sfsObject.PutUtfString("cmd", "ObUp");
            smartFox.Send(new ExtensionRequest("ObUp", sfsObject));
}

    
    /// <summary>
    /// Entry point for a user who joins after the initial spawn.
    /// </summary>
    public void UserEnterRoom(User user)
    {
        CheckRemotePlayer(user);
    }

    public void UserLeaveRoom(int userId)
    {
        // Only one object is found per name. If the vessel is parented under the leaving avatar,
        // it is detached first so that Destroy doesn't remove it along with the avatar; then its
        // position is reported and the seat is marked free.
        GameObject gOBj = GameObject.Find("remote_" + userId);
        if (gOBj != null) {
            if (flyship_01 != null && flyship_01.transform.IsChildOf(gOBj.transform)) {
                flyship_01.transform.parent = null;
                if (chairScript != null) {
                    chairScript.SendVesselPositionLeaving00();
                    chairScript.occupiedSeat = false;
                }
                Destroy(gOBj);

            }
            else if (gOBj != null) {
                 
                Destroy(gOBj);

            }
         
        }

        // A second object, named "formalRemote_" plus the id, is also removed when present.
        GameObject gOBjBis = GameObject.Find("formalRemote_" + userId);
        if (gOBjBis != null) {
            Destroy(gOBjBis); 
        }


    }

    void OnApplicationQuit()
    {

        UnSubscribeEvents();
    }

    void OnDestroy()
    {
        // The connection can outlive this scene, so the listener is removed here to stop it
        // calling into a destroyed component.
        UnSubscribeEvents();
    }




}
