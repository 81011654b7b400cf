/*
 * Lets the local player sit in a robot they own and drive it, and shows other players sitting in
 * or leaving their robots. A left click that hits a collider tagged robotSeat calls OnMouseDown.
 * If the robot's owner code matches the local SmartFox user, the player is parented to the seat,
 * an onSt message is sent and StaticSwitches.LinkedToRobot is raised. Update then moves the mover,
 * CharacterController and transform sender from the player to the robot root until
 * MakeThePlayerFree clears the flag. OnSt responses from other users go to
 * ManageRemotePlayersOnSeat.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Entities;
using MA_SpellOwner = MA_ShuttleOwner;

[ExecuteInEditMode]
public class DB_SeatOnMyOwnRobot : MonoBehaviour {
	/// <summary>
	/// Awake overwrites these three with 1000, 2 and 200 before OnMouseDown copies them onto the
	/// robot's mover.
	/// </summary>
	public float speed;
	public float rotateSpeed;
	public float verticalMag;
	/// <summary>
	/// Awake also replaces both centers: the On center goes onto the player's CharacterController
	/// while seated, and the Off center when the player is freed.
	/// </summary>
	public Vector3 controllerCenterOn;
    public GUISkin gSkin;
    public int guiDepth;
    public Texture buttonTexture;
    public Vector3 controllerCenterOff;
	/// <summary>
	/// Set by a local sit and by a remote sit handled in ManageRemotePlayersOnSeat; OnMouseDown
	/// refuses a sit while it is true, and OffSeat does nothing while it is false.
	/// </summary>
	public bool seatBusy;
	public bool linkedToR;
	public int maxCamDistance=10000;
	public float speedOff=10;
	public float rotateSpeedOff=1.2f;
	public float verticalMagOff=50;
	public int maxCamDistanceOff=10000;
	public float gravityOff=15;
	public bool gravityFieldOff=true;
	/// <summary>
	/// The _00 fields belong to the local player and the _01 fields to this robot's root; Update
	/// keeps one side enabled and the other disabled.
	/// </summary>
	private MAv_UniversalMove_01 mavUnivMove_00;
	private MAv_UniversalMove_01 mavUnivMove_01;
	private SimpleMove06_Anims anim06;
	private WowCamera_003 scrpt;
	private CharacterController controller_00;
	private CharacterController controller_01;
	private NetworkTransformSender ntwkTrSender_00;
	private NetworkTransformSender ntwkTrSender_01;
	private NetworkTransformReceiver ntwkTrReceiver_00;
	private NetworkTransformReceiver ntwkTrReceiver_01;
	private AnimationSynchronizer_02 animSync_01;
	private GameObject localPlayer;
	private GameObject camera_01;
	// SFS Objects
	private SmartFox smartFox  = new SmartFox();
	public string spell_04_Code = "152";
	private bool onOff;
	/// <summary>
	/// Last seat state sent, kept as a digit string so SendOnSeat can tell a leave that follows a
	/// sit ("1") from any other leave.
	/// </summary>
	private string onOf=string.Empty;
	private int robotId;
	public bool readyToFire;
	public bool debug;
// Package management
    private void SubscribeEvents() {
        smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }
    private void UnSubscribeEvents() {
        smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }
	void Awake() {
		// Uses the shared connection when it exists; otherwise the SmartFox from the field
		// initializer is kept, and the listener goes on whichever instance remains.
		if(SFS2X_Connection.IsInitialized){
			smartFox=SFS2X_Connection.Connection;
		}
		SubscribeEvents();
		speed=1000; //1000 initial-> utilisé pour pouvoir monter sur les plateformes, doit ressembler à mavUnivMove_01.speed c'est pour cela
		rotateSpeed=2.0f;//1st2 initial
		verticalMag=200;//50 initial
		maxCamDistance=10000;
		// tiré du standard :
		controllerCenterOn=new Vector3(0,-1,10);
		controllerCenterOff=new Vector3(0,0.75f,0);
	}
	void Start () {
		camera_01=GameObject.FindWithTag("MainCamera");
		localPlayer=GameObject.FindWithTag("Player");
		controller_00=localPlayer.GetComponent<CharacterController>();
		// The _01 components are read from transform.root, so this seat has to sit somewhere under
		// the robot's root object.
		controller_01=transform.root.GetComponent<CharacterController>();
		mavUnivMove_00=localPlayer.GetComponent<MAv_UniversalMove_01>();
		mavUnivMove_01=transform.root.GetComponent<MAv_UniversalMove_01>();
		ntwkTrSender_00=localPlayer.GetComponent<NetworkTransformSender>();
		ntwkTrSender_01=transform.root.GetComponent<NetworkTransformSender>();
		ntwkTrReceiver_01=transform.root.GetComponent<NetworkTransformReceiver>();
		animSync_01=transform.root.GetComponent<AnimationSynchronizer_02>();
		scrpt=camera_01.GetComponent<WowCamera_003>();
		// The robot starts out passive, and Update turns it on once the player is seated in it.
		controller_01.enabled=false;
		mavUnivMove_01.enabled=false;
		ntwkTrSender_01.enabled=false;
		linkedToR=false;
	}

	void Update() {
		if(smartFox!=null) {
			smartFox.ProcessEvents();
		}
		if(seatBusy && anim06!=null){
			anim06.Lotus();
		}
		// Every frame, exactly one of the player or the robot has its mover, controller and
		// transform sender active, chosen by the global switch; only the robot the player sits in
		// takes over.
		if(!StaticSwitches.LinkedToRobot){
			mavUnivMove_00.enabled=true;
			mavUnivMove_01.enabled=false;
			controller_00.enabled=true;
			controller_01.enabled=false;
			ntwkTrSender_00.enabled=true;
		    ntwkTrSender_01.enabled=false;
		    linkedToR=false;
		}
		else if(localPlayer.transform.IsChildOf(transform)){
			mavUnivMove_00.enabled=false;
			mavUnivMove_01.enabled=true;
			controller_00.enabled=false;
			controller_01.enabled=true;
			ntwkTrSender_00.enabled=false;
		    ntwkTrSender_01.enabled=true;
		    linkedToR=true;
		    // StartSending is sent on every frame the player stays seated, not only once.
		    ntwkTrSender_01.SendMessage("StartSending");
		}
	}
	void FixedUpdate() {
		// While the button is held, a ray is cast on every physics step; SendMessage reaches every
		// component on the hit object that has an OnMouseDown method.
		if (Input.GetMouseButton(0)){
			Ray ray= Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){
				if(hit.collider.tag=="robotSeat"){
					hit.collider.SendMessage("OnMouseDown");
				}
			}
		}
	}
	void OnMouseDown () {
		// MA_SpellOwner is an alias for MA_ShuttleOwner. Only the client whose SmartFox id equals
		// ownerCode can sit, and only while the seat is free.
		MA_SpellOwner ownerScrpt=transform.root.GetComponent<MA_SpellOwner>();
		if(ownerScrpt!=null){
				robotId=ownerScrpt.ownerCode;
				if(robotId==smartFox.MySelf.Id && !seatBusy){
				// The world pose is set before parenting, and Unity keeps that pose when the
				// parent changes, so the player lands on the seat and then moves with it.
				localPlayer.transform.position=transform.position;
				localPlayer.transform.rotation=transform.rotation;
				seatBusy=true;
				anim06=localPlayer.GetComponentInChildren<SimpleMove06_Anims>();
				localPlayer.transform.parent=transform;
				controller_00.center=controllerCenterOn;
				// SendOnSeat(true) stores "1" so that the next leave reports 2, and LinkedToRobot
				// hands control to the robot on the next Update.
				SendOnSeat(true);
				StaticSwitches.walking=false;
				StaticSwitches.LinkedToRobot=true;
				// Appeler la maj de la position en crossmap:
				GameObject interfCamContainer=GameObject.FindWithTag("GlobalInterfaceController");
				GlobalInterfaceController global=interfCamContainer.GetComponent<GlobalInterfaceController>();
				global.MAJ_Seat_Robot();
				if(mavUnivMove_01!=null){
					mavUnivMove_01.drivingRobot=true;
					mavUnivMove_01.speed=speed;
					mavUnivMove_01.rotateSpeed=rotateSpeed;
					mavUnivMove_01.verticMagnitude=verticalMag;
					mavUnivMove_01.gravity=10; //AddForce pas appliqué si inférieur à 10 je ne sais pas pourquoi mais c'est le constat
					mavUnivMove_01.gravityField=true;
					mavUnivMove_01.grounded=true;
					mavUnivMove_01.InitComponents();
				}
				if(camera_01!=null){
					scrpt.maxDistance=maxCamDistance;
				}
			}
		}
	}

	public void OffSeat () {
		if(seatBusy ){
			// The final pose is sent before the onSt leave message that MakeThePlayerFree sends.
			SendNetworkLastRobotState(animSync_01.lastState);
			MakeThePlayerFree();
		}
	}
	public void OffSeat(int spel_owner_id) {
		if(seatBusy ){
			GameObject remoteP=GameObject.Find("remote_"+spel_owner_id);
			if(remoteP!=null){
				remoteP.transform.parent=null;
			}
		}
	}

	//Send robot last state
	void SendNetworkLastRobotState(string anim){
		// Takes the root's position and the raw quaternion components, not Euler angles; the
		// rotation goes under t, u, v and w, and link is always 2.
		float posx= transform.root.position.x;
		float posy= transform.root.position.y;
		float posz= transform.root.position.z;
		float rotx= transform.root.rotation.x;
		float roty= transform.root.rotation.y;
		float rotz= transform.root.rotation.z;
		float rotw= transform.root.rotation.w;
		int linkedToRobot=2;
		SFSObject outObj = new SFSObject();
		outObj.PutUtfString("cmd", "SpSt");
		outObj.PutUtfString("anim",anim);
		outObj.PutUtfString("spellCode",spell_04_Code);
		outObj.PutFloat("x", posx);
		outObj.PutFloat("y", posy);
		outObj.PutFloat("z", posz);
		outObj.PutFloat("t", rotx);
		outObj.PutFloat("u",roty);
		outObj.PutFloat("v",rotz);
		outObj.PutFloat("w", rotw);
		outObj.PutInt("link", linkedToRobot);
		smartFox.Send(new ExtensionRequest("SpSt", outObj));
	}

	public void MakeThePlayerFree(){
		if(localPlayer!=null){
			localPlayer.transform.parent=null;
		}
		else{
			Debug.Log("localPlayer dans Maketheplayerfree-Robot n'existe pas");
		}
			// Without a slash, Find searches only the root's direct children; 152_1(Clone) is
			// detached only when 152(Clone) is absent.
			Transform robotClone=transform.root.Find("152(Clone)");
    		Transform robotClone_1=transform.root.Find("152_1(Clone)");
    			if(robotClone!=null){
    				robotClone.transform.parent=null;
    			}
    			else{
    				if(robotClone_1!=null){
    					robotClone_1.transform.parent=null;
    				}
    			}
		controller_00.center=controllerCenterOff;
		StaticSwitches.LinkedToRobot=false;
		SendOnSeat(false);
		if(mavUnivMove_00!=null){
			mavUnivMove_00.drivingRobot=false;
			mavUnivMove_00.speed=speedOff;
			mavUnivMove_00.rotateSpeed=rotateSpeedOff;
			mavUnivMove_00.verticMagnitude=verticalMagOff;
			mavUnivMove_00.gravity=gravityOff;
			mavUnivMove_00.gravityField=gravityFieldOff;
			mavUnivMove_00.InitComponents();
			}
		if(camera_01!=null){
			scrpt.maxDistance=maxCamDistanceOff;
		}
		seatBusy=false;
		if(anim06!=null){
			anim06.FlyIdle();
		}
		
	}

	/// <summary>
	/// Worked example: a sit sends 1, the leave after it sees "1" and sends 2, and a further leave
	/// with no new sit sends 0.
	/// </summary>
	void SendOnSeat(bool onOff){
		if(onOff==false){
			if(onOf=="1"){
				onOf="2";
			}
			else{
				onOf="0";//On quitte "simplement"
			}
		}
		else onOf="1";
		SFSObject outObj = new SFSObject();
		outObj.PutUtfString("cmd", "onSt");
		outObj.PutInt("onOf",int.Parse(onOf));
		outObj.PutUtfString("spellCode", spell_04_Code);
		smartFox.Send(new ExtensionRequest("onSt", outObj));
	}
	void OnExtensionResponse(BaseEvent evt){
		string cmd = (string)evt.Params["cmd"];
		ISFSObject dataObj = (SFSObject)evt.Params["params"];
		switch(cmd){
			case "OnSt":	int sPlayerId=dataObj.GetInt("sid");
							int onOff=dataObj.GetInt("onOf");
							string spCode=dataObj.GetUtfString("spellCode");
							// This client's own seat echoes are ignored, and so is any other spell
							// code.
							if(sPlayerId!=smartFox.MySelf.Id && spCode.Equals("152")){
								ManageRemotePlayersOnSeat(sPlayerId,onOff);
							}
							break;
			default:		break;
		}
	}
	
	/// <summary>
	/// Finds the Humanoid named remote_&lt;id&gt; and tries every myRobot object against it. State
	/// 1 seats the avatar on the matching robot's PilotSeat bone, and any other state (0 or 2)
	/// detaches it. Also overwrites the ntwkTrReceiver_01 field with the robot it handles.
	/// </summary>
	public void ManageRemotePlayersOnSeat(int remotePlayerId, int state ){

		GameObject[] robots =GameObject.FindGameObjectsWithTag("myRobot");
		GameObject[] remotePlayers=GameObject.FindGameObjectsWithTag("Humanoid");
		Transform robotClone=null;
		Transform robotClone_1=null;
		Transform remRobotSeat=null;
		MA_SpellOwner ownerScrpt=null;
		Debug.Log("state = "+ state + ", et remotePlayerId = " + remotePlayerId);
		if(remotePlayers!=null){
			foreach(GameObject rem in remotePlayers){
				string sr=rem.transform.name;//remote_i
				Debug.Log(" In RemotePlayersContainer, " + sr + " is present !" );
				if(sr== "remote_"+remotePlayerId){
					if(robots!=null){
						foreach (GameObject rob in robots){
						// For a sit, the owner is read from each robot's root; for a leave, from a
						// robot clone under the remote player's root. Reset for each robot so that
						// nothing found for an earlier robot carries over.
						ownerScrpt=null;
						remRobotSeat=null;
						if(state==1){
							Debug.Log("je suis dans remRobot qui existe, avec state == "+ state);
							ownerScrpt=rob.transform.root.GetComponent<MA_SpellOwner>();
						}
						else{
							Debug.Log("je suis dans remRobot qui existe, avec state == "+ state);
							// Both clones are looked up as direct children of the avatar's root;
							// if both exist, the owner from 152_1 is kept.
							robotClone=rem.transform.root.Find("152(Clone)");
    						robotClone_1=rem.transform.root.Find("152_1(Clone)");
    						if(robotClone!=null){
    							ownerScrpt=robotClone.GetComponent<MA_SpellOwner>();
    						}
    						if(robotClone_1!=null){
    							Debug.Log("je suis dans remRobot_1 qui existe, avec state == "+ state);
    							ownerScrpt=robotClone_1.GetComponent<MA_SpellOwner>();
    						}
						}
						if(ownerScrpt!=null){
							Debug.Log("ownerScrpt2.ownerCode = "+ ownerScrpt.ownerCode + ", et remotePlayerId = " + remotePlayerId);
							if(ownerScrpt.ownerCode==remotePlayerId){
								Debug.Log("(ownerScrpt2.ownerCode == remotePlayerId)");
  								// The seat is found by a fixed bone path. If the rig lacks it,
  								// Find returns null and the sit is only logged.
  								remRobotSeat=rob.transform.Find(
  									"Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Spine3/Bip01 Neck/Bip01 Head/PilotSeat");
							}
						}
						NetworkTransformReceiver ntwkTrr=rem.GetComponent<NetworkTransformReceiver>();
								if(state==1){//-> Déjà testé! Fonctionne
									Debug.Log("Dans state == 1, state == "+ state);
									if(remRobotSeat!=null){
										Debug.Log("j'attache le remote player : "+rem.name + " a son Robot !");
										ntwkTrReceiver_01=rob.GetComponent<NetworkTransformReceiver>();
										// The avatar's own receiver is switched off and the
										// robot's receiver takes over, because the avatar now
										// rides as a child of the seat.
										ntwkTrr.enabled=false;
										ntwkTrReceiver_01.enabled=true;
										ntwkTrReceiver_01.StartReceiving();//reboucle de temps en temps, mais fonctionne
										rem.transform.parent=remRobotSeat.transform; 
										rem.transform.position=remRobotSeat.transform.position;
										rem.transform.rotation=remRobotSeat.transform.rotation;
										rob.GetComponentInChildren<DB_SeatOnMyOwnRobot>().seatBusy=true;
									}
									else{
									Debug.Log("remRobotSeat EST null");
									}
								}
								else{ //->
									// The player gets his own receiver back, even when the robot
									// has already let him go; only the robot he leaves is turned off.
									if(rem.transform.IsChildOf(rob.transform)){
										rem.transform.parent=null;
										ntwkTrReceiver_01=rob.GetComponent<NetworkTransformReceiver>();
										ntwkTrReceiver_01.enabled=false;//Je l'enleve du robot
									}
									ntwkTrr.enabled=true;
								}
		
							}
						}
				}
			}
		}
	}

	void OnApplicationQuit() {
        UnSubscribeEvents();
    }
	void OnDestroy() {
        UnSubscribeEvents();
    }
}
