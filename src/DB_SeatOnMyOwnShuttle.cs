/*
 * Lets the local player board a shuttle they own and fly it with their own mover, and shows other
 * players boarding or leaving their shuttles. The player is not parented to the seat: the shuttle
 * root becomes a child of the player, and the player's mover switches to shuttle driving with
 * gravity off. A click on a collider tagged pilotSeat triggers OnMouseDown, and onSt messages
 * report each sit and leave. Incoming OnSt responses with spell code 151 from other users are
 * applied by ManageRemotePlayersOnSeat.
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
public class DB_SeatOnMyOwnShuttle : MonoBehaviour {
	/// <summary>
	/// Awake replaces these with 1000, 2 and 200 before they reach the player's mover.
	/// </summary>
	public float speed;
	public float rotateSpeed;
	public float verticalMag;
	public Vector3 controllerCenterOn;
    public GUISkin gSkin;
    public int guiDepth;
    public Texture buttonTexture;
    public Vector3 controllerCenterOff;
	/// <summary>
	/// Stops a second sit in OnMouseDown and a leave with no sit in OffSeat; remote boardings never
	/// set it.
	/// </summary>
	public bool seatBusy;
	public int maxCamDistance=10000;
	/// <summary>
	/// The Off values keep their Inspector settings, because Awake does not touch them, and are
	/// restored when the player leaves.
	/// </summary>
	public float speedOff=10;
	public float rotateSpeedOff=1.2f;
	public float verticalMagOff=50;
	public int maxCamDistanceOff=10000;
	public float gravityOff=15;
	public bool gravityFieldOff=true;
	private MAv_UniversalMove_01 mavUnivMove;
	private SimpleMove06_Anims anim06;
	private WowCamera_003 scrpt;
	private CharacterController controller;
	private GameObject localPlayer;
	private GameObject camera_01;
	// SFS Objects
	private SmartFox smartFox  = new SmartFox();
	public string spell_03_Code = "151";
	private bool onOff;
	/// <summary>
	/// 1 after a sit, 2 for the leave that follows it, and 0 for any other leave.
	/// </summary>
	private int onOf;
	private int shuttleId;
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
		// Every component comes from the local player, because the shuttle just follows the player
		// as its child.
		controller=localPlayer.GetComponent<CharacterController>();
		mavUnivMove=localPlayer.GetComponent<MAv_UniversalMove_01>();
		scrpt=camera_01.GetComponent<WowCamera_003>();
	}

	void Update() {
		if(smartFox!=null) {
			smartFox.ProcessEvents();
		}
		// Holds the seated pose on every frame; if the animation component is missing, a message
		// is printed on every frame instead.
		if(seatBusy){   
			if(anim06!=null){
				anim06.Lotus();
			}
			else{
				print (" dans DBSeatOnMyOwnShuttle, pas trouvé SimpleMove06_Anims");
			}
		}
	}
	void FixedUpdate() {
		if (Input.GetMouseButton(0)){
			Ray ray= Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){
				if(hit.collider.tag=="pilotSeat"){
					hit.collider.SendMessage("OnMouseDown");
				}
			}
		}
	}
	void OnMouseDown () {
		MA_SpellOwner ownerScrpt=transform.root.GetComponent<MA_SpellOwner>();
		if(ownerScrpt!=null){
			shuttleId=ownerScrpt.ownerCode;
			// Only the owner, whose SmartFox id equals ownerCode on the shuttle root, can board,
			// and only while the seat is free.
			if(smartFox.MySelf.Id==shuttleId && !seatBusy ){
				localPlayer.transform.position=transform.position;
				localPlayer.transform.rotation=transform.rotation;
				seatBusy=true;
				anim06=localPlayer.GetComponentInChildren<SimpleMove06_Anims>();
				// The parenting runs the other way from the robot: the shuttle root becomes the
				// player's child, and from then on transform.root resolves to the player's root.
				transform.root.parent=(localPlayer.transform);
				controller.center=controllerCenterOn;
				SendOnSeat(true);
				StaticSwitches.walking=false;
				// Appeler la maj de la position en crossmap:
				GameObject interfCamContainer=GameObject.FindWithTag("GlobalInterfaceController");
				GlobalInterfaceController global=interfCamContainer.GetComponent<GlobalInterfaceController>();
				global.MAJ_Seat_Shuttle();
				if(mavUnivMove!=null){
					mavUnivMove.drivingShuttle=true;
					mavUnivMove.speed=speed;
					mavUnivMove.rotateSpeed=rotateSpeed;
					mavUnivMove.verticMagnitude=verticalMag;//par exprérience pour dépasser la gravité par de petits décollages
					// With no gravity and not grounded, the player's own mover flies.
					mavUnivMove.gravity=0;
					mavUnivMove.gravityField=false;
					mavUnivMove.grounded=false;
				}
				
				if(camera_01!=null){
					scrpt.maxDistance=maxCamDistance;
				}
			}
		}
	}
	public void OffSeat () {
		if(seatBusy ){
			// The state has to be sent before MakeThePlayerFree, because
			// SendNetworkLastShuttleState only finds shuttles that are still children of the
			// player.
			SendNetworkLastShuttleState();
			MakeThePlayerFree();
		}
	}
	
	
	//Send shuttle last state
	void SendNetworkLastShuttleState(){
		// Sends one SpSt per myShuttle object under the player, with an empty anim, quaternion
		// parts under t, u, v and w, and link 2; if no shuttle is under the player, nothing is
		// sent.
		GameObject[] myShuttles =GameObject.FindGameObjectsWithTag("myShuttle");
		foreach(GameObject mShuttle in myShuttles){
			if(mShuttle.transform.IsChildOf(localPlayer.transform)){
			string anim=string.Empty;//anim jamais utilisé cote demon
			float posx= mShuttle.transform.position.x;
			float posy= mShuttle.transform.position.y;
			float posz= mShuttle.transform.position.z;
			float rotx= mShuttle.transform.rotation.x;
			float roty= mShuttle.transform.rotation.y;
			float rotz= mShuttle.transform.rotation.z;
			float rotw= mShuttle.transform.rotation.w;
			int linkedToShuttle=2;
			SFSObject outObj = new SFSObject();
			outObj.PutUtfString("cmd", "SpSt");
			outObj.PutUtfString("anim",anim);
			outObj.PutUtfString("spellCode",spell_03_Code);
			outObj.PutFloat("x", posx);
			outObj.PutFloat("y", posy);
			outObj.PutFloat("z", posz);
			outObj.PutFloat("t", rotx);
			outObj.PutFloat("u",roty);
			outObj.PutFloat("v",rotz);
			outObj.PutFloat("w", rotw);
			outObj.PutInt("link", linkedToShuttle);
			smartFox.Send(new ExtensionRequest("SpSt", outObj));
			}
		}
	}
	public void MakeThePlayerFree(){
		// While boarded, these look up the shuttle clone among the direct children of the player's
		// root; 151_1(Clone) is detached only when 151(Clone) is absent.
		Transform shuttleClone=transform.root.Find("151(Clone)");
    	Transform shuttleClone_1=transform.root.Find("151_1(Clone)");
    	if(shuttleClone!=null){
    		shuttleClone.transform.parent=null;
    	}
    	else{
    		if(shuttleClone_1!=null){
    			shuttleClone_1.transform.parent=null;
    		}
    	}
		controller.center=controllerCenterOff;
		SendOnSeat(false);
		if(mavUnivMove!=null){
			mavUnivMove.drivingShuttle=false;
			mavUnivMove.speed=speedOff;
			mavUnivMove.rotateSpeed=rotateSpeedOff;
			mavUnivMove.verticMagnitude=verticalMagOff;
			mavUnivMove.gravity=gravityOff;
			mavUnivMove.gravityField=gravityFieldOff;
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
	/// Worked example: a sit sends 1, the next leave sends 2, and another leave with no sit in
	/// between sends 0.
	/// </summary>
	void SendOnSeat(bool onOff){
		if(onOff==false){
			if(onOf==1){
				onOf=2;//On affiche le joueur sur le vehicule
			}
			else{
				onOf=0;//On quitte "simplement"
			}
		}
		else onOf=1;
		SFSObject outObj = new SFSObject();
		outObj.PutUtfString("cmd", "onSt");
		outObj.PutInt("onOf",onOf);
		outObj.PutUtfString("spellCode",spell_03_Code);
		smartFox.Send(new ExtensionRequest("onSt", outObj));
	}
	void OnExtensionResponse(BaseEvent evt){ 
		string cmd = (string)evt.Params["cmd"];
		ISFSObject dataObj = (SFSObject)evt.Params["params"];
		switch(cmd){
			case "OnSt":	int sPlayerId=dataObj.GetInt("sid");
							string spCode=dataObj.GetUtfString("spellCode");
							int onOff=dataObj.GetInt("onOf");
							// This client's own echoes and other spell codes are ignored.
							if(sPlayerId!=smartFox.MySelf.Id && spCode.Equals("151")){
								ManageRemotePlayersOnSeat(sPlayerId,onOff);
							}
							break;
		}
	}
	
	/// <summary>
	/// Finds the Humanoid named remote_&lt;id&gt; and tries each myShuttle object against it. State
	/// 1 reads the owner from the shuttle root and, on a match, moves the avatar onto that
	/// shuttle's direct PilotSeat child and parents the shuttle root to the avatar. Other states
	/// detach any 151 clones directly under the avatar.
	/// </summary>
	public void ManageRemotePlayersOnSeat(int remotePlayerId, int state ){
		GameObject[] shuttles =GameObject.FindGameObjectsWithTag("myShuttle");
		GameObject[] humanoids=GameObject.FindGameObjectsWithTag("Humanoid");
		Transform shuttleClone=null;
		Transform shuttleClone_1=null;
		Transform remShuttleSeat=null;
		MA_SpellOwner ownerScrpt=null;
		if(humanoids!=null){
			foreach(GameObject hum in humanoids){
				string sr=hum.transform.name;//humanoide hum->remote_i
				if(sr== "remote_"+remotePlayerId){
					if(shuttles!=null){
						foreach (GameObject shut in shuttles){
							// Reset for each shuttle so an owner or a seat found earlier does
							// not carry over.
							ownerScrpt=null;
							remShuttleSeat=null;
							if(state==1){
								ownerScrpt=shut.transform.root.GetComponent<MA_SpellOwner>();
								}
							else{
								// Only state 0 reads an owner. For state 2 ownerScrpt stays null
								// and no seat is found, but the detach below still runs.
								if(state==0){
									shuttleClone=hum.transform.Find("151(Clone)");
    								shuttleClone_1=hum.transform.Find("151_1(Clone)");
    								if(shuttleClone!=null){
    								ownerScrpt=shuttleClone.GetComponent<MA_SpellOwner>();
    								}
    								if(shuttleClone_1!=null){
    								ownerScrpt=shuttleClone_1.GetComponent<MA_SpellOwner>();
    								}
								}
							}
							if(ownerScrpt!=null && ownerScrpt.ownerCode==remotePlayerId){
  								remShuttleSeat=shut.transform.Find("PilotSeat");
							}
							if(state==1){
								if(remShuttleSeat!=null){
									hum.transform.position=remShuttleSeat.transform.position;
									hum.transform.rotation=remShuttleSeat.transform.rotation;
									// The shuttle root is reparented, not the avatar, the same way
									// as a local boarding.
									remShuttleSeat.transform.root.parent=hum.transform;
								}
							}
							else{
								// This runs on each pass of the shuttle loop; once the clones are
								// detached, Find returns null and later passes change nothing.
								shuttleClone=hum.transform.Find("151(Clone)");
   								shuttleClone_1=hum.transform.Find("151_1(Clone)");
   								if(shuttleClone!=null){
   									shuttleClone.transform.parent=null;
   								}
   								if(shuttleClone_1!=null){
   									shuttleClone_1.transform.parent=null;
   								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// The listener is removed on both quit and destroy, so a destroyed component gets no more
	/// responses from the shared connection.
	/// </summary>
	void OnApplicationQuit() {
        UnSubscribeEvents();
    }
	void OnDestroy() {
        UnSubscribeEvents();
    }
}
