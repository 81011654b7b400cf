// The scene "FairiesIsland" as the Unity scene file lays it out: the local player, the network
// controller with its spawn points, the camera, both interface panels, the great vessel with its
// 109 chairs, the removables and the scene's triggers, seats and URL kiosks.
// Ground top is y = 0; players stand at y = 1. The spawn rows face +z: walking forward from them
// crosses OnMouseURL_Trigger (z 30), FootstepTrigger (z 50), Base (z 70..90) and
// TeleportAllianceTemple (z 120); walking back crosses OpenURL_Trigger (z -30).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class FairiesIslandScene
{
	/// <summary>
	/// Forwards to the shared helper. Inside this class the simple name Build resolves to the Build
	/// method below, so the helper class has to be reached as global::Build.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, string tag = null)
	{
		return global::Build.Go(name, parent, tag);
	}

	/// <summary>
	/// Sets localPosition, so under a parent the numbers are relative to it. A chair placed at (0,
	/// 1, 12) under the vessel at (-150, 5, 0) ends up at (-150, 6, 12) in the world.
	/// </summary>
	static GameObject At(string name, float x, float y, float z, GameObject parent = null, string tag = null)
	{
		GameObject go = Go(name, parent, tag);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Trigger boxes only report overlaps, while solid boxes such as the ground and the chairs take
	/// part in collisions. The size is the full extent, centred on the collider's centre.
	/// </summary>
	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		Text t = Go(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// A null onClick leaves the button without a listener. PcTemplate and the speed and joystick
	/// buttons use this, and add their controller's handler themselves once that controller is set
	/// up.
	/// </summary>
	static Button Btn(string name, GameObject parent, UnityAction onClick)
	{
		GameObject go = Go(name, parent);
		go.AddComponent<Image>();
		Button b = go.AddComponent<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>
	/// Builds three points 2 apart, centred on x, at y 1 and z 0. For x = 20 this gives
	/// SpawnPoint_Guilde0..2 at x 18, 20 and 22 (20 + 2·i − 2 for i = 0..2).
	/// </summary>
	static Transform[] Row(GameObject parent, string name, float x)
	{
		Transform[] points = new Transform[3];
		for (int i = 0; i < 3; i++) points[i] = At(name + i, x + 2 * i - 2, 1, 0, parent).transform;
		return points;
	}

	/// <summary>
	/// Objects are created in an order that lets every reference point at something that already
	/// exists. The player comes before the camera, the spawn controller, Vitesse and both panels,
	/// and its body centre is set before the vehicle seat copies it.
	/// </summary>
	public static void Build()
	{
		Go("EventSystem").AddComponent<EventSystem>();
		Go("FPS", null, "FPS").AddComponent<FPSStorage>();
		// A 2000 × 1 × 2000 box centred 0.5 below the origin runs from y −1 to 0, so its top is
		// the ground level y = 0.
		Box(Go("Ground"), new Vector3(2000, 1, 2000), false).center = new Vector3(0, -0.5f, 0);

		// --- the local player: no children in the scene, its model is added at login
		GameObject player = At("LocalPlayer", 0, 1, 0, null, "Player");
		// The centre that the seats give back (their "standard" one); the height keeps the feet 1 below the player.
		CharacterController body = player.AddComponent<CharacterController>();
		body.center = new Vector3(0, 0.75f, 0);
		// The capsule's bottom is at 0.75 − 3.5 / 2 = −1 in local space. With the player at y 1,
		// that puts it exactly on the ground top.
		body.height = 3.5f;
		MAv_UniversalMove_01 move = player.AddComponent<MAv_UniversalMove_01>();
		// A single InputInterfaceManager feeds the mover. It is also kept in input so that the
		// Android joystick's up and down buttons drive that same instance.
		InputInterfaceManager input = move.inputcontroller = player.AddComponent<InputInterfaceManager>();
		player.AddComponent<NetworkTransformSender>();
		player.AddComponent<Animation>();
		DB_DefineLocalPlayer_02 define = player.AddComponent<DB_DefineLocalPlayer_02>();
		// The spell and emitter prefabs are filled into these components right here, as they are
		// added, so the fields hold their prefabs from the scene's first frame.
		FairiesIslandPrefabs.Spells(player.AddComponent<DB_PersonalSpells_03>());
		FairiesIslandPrefabs.Emitters(player.AddComponent<DB_MA_FugaceItems_02>());
		player.AddComponent<AnimsController>();
		PierreDeFoyer home = player.AddComponent<PierreDeFoyer>();
		// HomePoint and GM_HomePoint are root objects, not children of the player, so they keep
		// their place when the player moves.
		home.homePoint = At("HomePoint", -20, 1, -10);
		home.GM_HomePoint = At("GM_HomePoint", -30, 1, -10);
		player.AddComponent<DB_Centralize>();
		player.AddComponent<obe>();

		// --- the camera behind the player
		GameObject cam = At("MainCamera", 0, 4, -9, null, "MainCamera");
		cam.AddComponent<Camera>();
		WowCamera_003 wow = cam.AddComponent<WowCamera_003>();
		wow.target = player.transform;
		cam.AddComponent<Animation>().defaultClip = "FadeInOut";
		// All three sky materials go to SkyboxSwitch, and the day one is made current at once.
		// Show reports the current skybox's name next to the camera's state.
		Material[] skies = { new Material("Sky_Day"), new Material("Sky_Sunset"), new Material("Sky_Night") };
		cam.AddComponent<SkyboxSwitch>().skyboxes = skies;
		RenderSettings.skybox = skies[0];

		// --- the great vessel: chair00 is the pilot seat
		GameObject vessel = At("GreatVessel", -150, 5, 0, null, "Vessel");
		vessel.AddComponent<DB_FlyShipCentralCommand>();
		// Chair 0 is the pilot chair at (0, 1, 12), tagged chair00. Chairs 1..108 fill 12 columns
		// and 9 rows: x = (i−1) % 12 · 2 − 11 runs from −11 to 11, and z = (i−1) / 12 · 2 − 10
		// runs from −10 to 6. For i = 13 that is (−11, −8); for i = 108 it is (11, 6), named
		// "chair108".
		for (int i = 0; i < 109; i++)
		{
			GameObject chair = i == 0 ? At("chair00", 0, 1, 12, vessel, "chair00")
				: At("chair" + i.ToString("00"), (i - 1) % 12 * 2 - 11, 1, (i - 1) / 12 * 2 - 10, vessel, "chair");
			chair.AddComponent<DB_VesselSeatsManagement_02>();
			// Chairs are solid rather than triggers. Their box sits 1.5 below the chair's point,
			// at vessel-local y −0.5.
			Box(chair, Vector3.one, false).center = new Vector3(0, -1.5f, 0);
		}
		GameObject cargo = At("Cargo", -150, 1, 50);
		// The 30 × 20 × 40 trigger at (-150, 5, 50) spans x −165..−135, y −5..15 and z 30..70.
		// That volume contains the Cargo it attaches.
		AttachTrigger attach = At("AttachTrigger", -150, 5, 50).AddComponent<AttachTrigger>();
		Box(attach.gameObject, new Vector3(30, 20, 40), true);
		attach.elementToAttach = cargo.transform;
		attach.colorButton = Color.white;

		// --- the network controller and the spawn points
		GameObject net = Go("NetworkController");
		net.AddComponent<NetworkController>();
		// The spawn controller shares its object with NetworkController. It is given the local
		// player's transform, which the scene places before any avatar model exists.
		DB_PlayerSpawnController_02 spawn = net.AddComponent<DB_PlayerSpawnController_02>();
		spawn.localPlayerObject = player.transform;
		GameObject points = Go("SpawnPoints");
		// Unitary has one spawn point at x −20. Each of the other four factions gets a Row of
		// three points at x 0, 20, 40 and 60.
		spawn.spawnPoint1 = At("SpawnPoint_Unitary", -20, 1, 0, points).transform;
		spawn.spawnPoints2 = Row(points, "SpawnPoint_Alliance", 0);
		spawn.spawnPoints3 = Row(points, "SpawnPoint_Guilde", 20);
		spawn.spawnPoints4 = Row(points, "SpawnPoint_Tribe", 40);
		spawn.spawnPoints5 = Row(points, "SpawnPoint_Horde", 60);
		// Each of the ten names is both a field of DB_DefineLocalPlayer_02 (the local model) and a
		// field of DB_PlayerSpawnController_02 (the remote model). Build.Set writes them by name
		// at any visibility, and throws MissingFieldException if a name matches no field, so the
		// scene build stops.
		foreach (string field in FairiesIslandPrefabs.Avatars)
		{
			global::Build.Set(define, field, FairiesIslandPrefabs.LocalAvatar(field).transform);
			global::Build.Set(spawn, field, FairiesIslandPrefabs.RemoteAvatar(field).transform);
		}

		// --- database keys: removables, table clean-up, remote shuttles
		GameObject db = Go("DataBase");
		GameObject[] removables = new GameObject[10];
		// Creates Removable01..Removable10 under DataBase, 5 apart along x from 100 to 145 (100 +
		// 5·9), at z −60.
		for (int i = 0; i < 10; i++) removables[i] = At("Removable" + (i + 1).ToString("00"), 100 + 5 * i, 1, -60, db);
		db.AddComponent<DB_Removables>().removables = removables;
		db.AddComponent<DB_Management>();
		db.AddComponent<DB_RemoteShuttle>().remoteShuttle = FairiesIslandPrefabs.RemoteShuttle();

		// --- GUI on/off, IMGUI chat window, speed keys
		GameObject gui = Go("GUI_Buttons");
		gui.AddComponent<GUI_Buttons>();
		gui.AddComponent<GUIOnOff>();
		Go("DB_GlobalGUI_00").AddComponent<DB_GlobalGUI_00>();
		Go("Vitesse").AddComponent<Vitesse>().joueur = player;

		// --- triggers, kiosks and seats
		Transform temple = At("TempleDestination", 0, 1, 300).transform;
		// This 100 × 10 × 4 box at x 20 covers x −30..70, as do the other three 100-wide triggers.
		// That spans every spawn point (x −20..62), so walking straight along z from any of them
		// crosses it. TempleDestination is shared with the clickable kiosk below.
		Box(At("TeleportAllianceTemple", 20, 5, 120), new Vector3(100, 10, 4), true).gameObject.AddComponent<TeleportAllianceTemple>().destination = temple;
		// This walking variant leaves EnterWithMouse off. Its destination at z −300 is the only
		// one of its own; the other kiosk reuses the temple point.
		OpenURL_ByMouseOrTrigger urlTrigger = At("OpenURL_Trigger", 20, 5, -30).AddComponent<OpenURL_ByMouseOrTrigger>();
		Box(urlTrigger.gameObject, new Vector3(100, 10, 4), true);
		urlTrigger.URL_ToOpen = "http://fairies-island.example/temple";
		urlTrigger.destination = At("URLDestination", 0, 1, -300).transform;
		// The click variants have EnterWithMouse set and a unit box at x −60, outside the 100-wide
		// walking triggers. They are reached through the host's click, which sends a mouse-down to
		// non-UI objects.
		OpenURL_ByMouseOrTrigger urlClick = At("OpenURL_Click", -60, 1, 20).AddComponent<OpenURL_ByMouseOrTrigger>();
		Box(urlClick.gameObject, Vector3.one, true);
		urlClick.EnterWithMouse = true;
		urlClick.URL_ToOpen = "http://fairies-island.example/portal";
		urlClick.destination = temple;
		OnMouseURL mouseTrigger = At("OnMouseURL_Trigger", 20, 5, 30).AddComponent<OnMouseURL>();
		Box(mouseTrigger.gameObject, new Vector3(100, 10, 4), true);
		mouseTrigger.URL_ToOpen = "http://fairies-island.example/shop";
		OnMouseURL mouseClick = At("OnMouseURL_Click", -60, 1, 30).AddComponent<OnMouseURL>();
		Box(mouseClick.gameObject, Vector3.one, true);
		mouseClick.EnterWithMouse = true;
		mouseClick.URL_ToOpen = "http://fairies-island.example/forum";
		GameObject sound = At("FootstepTrigger", 20, 0, 50);
		sound.AddComponent<InstantSoundTrigger>();
		// The box is 2 high and centred at y 0, so it spans y −1..1 around the ground top, where a
		// standing player's feet and foot collider are.
		Box(sound, new Vector3(100, 2, 4), true);
		// The 100 × 10 × 20 box centred at z 80 spans z 70..90, the Base band named in the header.
		Box(At("Base", 20, 5, 80), new Vector3(100, 10, 20), true).gameObject.AddComponent<AttachPlayersOnBase>();
		GameObject vehicle = At("Vehicle", -80, 0, 0, null, "vehicle");
		// The seat is a child at local (0, 1, 0), so it sits at (−80, 1, 0) in the world, beside
		// the unitary spawn point rather than on any spawn row.
		MoveVehicleMonoPlay seat = At("VehicleSeat", 0, 1, 0, vehicle).AddComponent<MoveVehicleMonoPlay>();
		Box(seat.gameObject, Vector3.one, true);
		seat.speed = 20; seat.rotateSpeed = 2; seat.verticalMag = 10;
		// Both centres copy the player's body.center (0, 0.75, 0). Vector3 is a struct, so later
		// changes to body.center do not reach the seat. The Off values repeat the ones the prefab
		// seats give back.
		seat.controllerCenter = seat.controllerCenterOff = body.center;
		seat.speedOff = 100; seat.rotateSpeedOff = 5; seat.verticalMagOff = 10; seat.gravityOff = 10; seat.gravityFieldOff = true;

		// --- the interface: GlobalInterfaceController wakes before the panels and keeps one
		GameObject canvas = Go("InterfaceCanvas", null, "GlobalInterfaceController");
		canvas.AddComponent<Canvas>();
		GlobalInterfaceController global = canvas.AddComponent<GlobalInterfaceController>();
		global.Panel_interface_PC_WebGL = Go("Panel_interface_PC_WebGL", canvas);
		global.Panel_interface_Android = Go("Panel_interface_Android", canvas);
		// Each panel builder returns its own menu controller for GlobalInterfaceController. The PC
		// one receives the mover for its chat; the Android one receives the input manager and the
		// camera script for its joystick.
		global.contr_PC = PcPanel(global.Panel_interface_PC_WebGL, player, cam, move);
		global.contr_Android = AndroidPanel(global.Panel_interface_Android, player, cam, input, wow);
	}

	/// <summary>One menu's button template: a Button whose ButtonMenuController is wired back to the menu.</summary>
	static GameObject PcTemplate(string name, GameObject parent, InterfaceMenuController menu)
	{
		Button b = Btn(name, parent, null);
		ButtonMenuController c = b.gameObject.AddComponent<ButtonMenuController>();
		c.ButtonText = Label("Text", b.gameObject);
		c.menu_controller = menu;
		c.color_bt_on = Color.green;
		c.color_bt_off = Color.white;
		// The listener is added only now that the controller exists. MenuButtonName renames each
		// clone of this template after its entry.
		b.onClick.AddListener(c.Button_Click);
		b.gameObject.AddComponent<MenuButtonName>();
		return b.gameObject;
	}

	static InterfaceMenuController PcPanel(GameObject panel, GameObject player, GameObject cam, MAv_UniversalMove_01 move)
	{
		InterfaceMenuController menu = panel.AddComponent<InterfaceMenuController>();
		// All ten PC menu flags are switched on. The Android panel sets the same flags except
		// Chat, and gets its chat from a separate InterfaceChatController.
		menu.Menu_Centralize_actif = menu.Menu_Chat_actif = menu.Menu_OBE_actif = menu.Menu_Robot_actif = menu.Menu_Anims_actif = true;
		menu.Menu_Time_actif = menu.Menu_Shuttle_actif = menu.Menu_Ray_actif = menu.Menu_Aura_actif = menu.Menu_Home_actif = true;
		menu.local_player = player;
		menu.main_camera = cam;

		menu.Panel_MenuMain = Go("Panel_MenuMain", panel);
		menu.Button_Template_MenuMain = PcTemplate("Button_Template_MenuMain", menu.Panel_MenuMain, menu);
		menu.Panel_MenuAnims = Go("Panel_MenuAnims", panel);
		menu.MenuAnims_title = Label("MenuAnims_title", menu.Panel_MenuAnims, "Player Anims");
		menu.Button_Template_MenuAnims = PcTemplate("Button_Template_MenuAnims", menu.Panel_MenuAnims, menu);
		menu.Panel_MenuCentralize = Go("Panel_MenuCentralize", panel);
		menu.panel_centralize_list = Go("Panel_centralize_list", menu.Panel_MenuCentralize);
		// The centralize list is fixed at 200 × 450; the button template is created inside it.
		menu.panel_centralize_list.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 450);
		menu.Button_Template_MenuCentralize = PcTemplate("Button_Template_MenuCentralize", menu.panel_centralize_list, menu);

		// One ChatController on the panel itself is shared. menu.controler_chat points to it, and
		// menu.Panel_Chat is the same object as chat.panel_chat.
		ChatController chat = menu.controler_chat = panel.AddComponent<ChatController>();
		menu.Panel_Chat = chat.panel_chat = Go("Panel_Chat", panel);
		chat.chatScrollView = Go("ChatScrollView", menu.Panel_Chat).AddComponent<ScrollRect>();
		chat.chat_text = Label("ChatText", chat.chatScrollView.gameObject);
		chat.msgField = Go("ChatInput", menu.Panel_Chat).AddComponent<InputField>();
		chat.mytargetScript = move;
		chat.main_camera = cam;
		return menu;
	}

	static InterfaceMenuController_Android AndroidPanel(GameObject panel, GameObject player, GameObject cam, InputInterfaceManager input, WowCamera_003 wow)
	{
		InterfaceMenuController_Android menu = panel.AddComponent<InterfaceMenuController_Android>();
		// The menu, global and chat controllers all sit on the panel object.
		InterfaceGlobalController global = panel.AddComponent<InterfaceGlobalController>();
		InterfaceChatController chat = panel.AddComponent<InterfaceChatController>();
		global.camera = cam;
		global.player = player;
		global.interface_android = panel;
		// A single pair of sprites, normal and clicked, is shared by the menu, the chat, the
		// button template and the joystick.
		Sprite bt = new Sprite("ui_bt_5"), clicked = new Sprite("ui_bt_5_clicked");
		menu.image_bt = chat.image_bt = bt;
		menu.image_bt_clicked = chat.image_bt_clicked = clicked;
		menu.Menu_Centralize_actif = menu.Menu_OBE_actif = menu.Menu_Robot_actif = menu.Menu_Anims_actif = menu.Menu_Time_actif = true;
		menu.Menu_Shuttle_actif = menu.Menu_Ray_actif = menu.Menu_Aura_actif = menu.Menu_Home_actif = true;
		menu.local_player = player;
		menu.main_camera = cam;

		menu.PanelMenu = Go("PanelMenu_Android", panel);
		menu.MenuPanelAnim = menu.PanelMenu.AddComponent<Animator>();
		menu.menu_title = Label("MenuTitle_Android", menu.PanelMenu);
		menu.MenuFrame = Go("MenuFrame_Android", menu.PanelMenu);
		menu.MenuFrame.AddComponent<LayoutElement>();
		menu.Scrollview = Go("Scrollview_Android", menu.MenuFrame);
		menu.Scrollview.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 360);
		menu.Scrollview.AddComponent<ScrollRect>();
		Button template = Btn("Button_Template_Android", Go("Content_Android", menu.Scrollview), null);
		template.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(160, 40);
		ButtonMenuController_Android tc = template.gameObject.AddComponent<ButtonMenuController_Android>();
		tc.image_bt = bt;
		tc.image_bt_clicked = clicked;
		tc.ButtonText = Label("Text", template.gameObject);
		tc.menu_controller = menu;
		template.onClick.AddListener(tc.Button_Click);
		template.gameObject.AddComponent<MenuButtonName>();
		menu.Button_Template = template.gameObject;
		menu.bt_main_menu = Btn("Button_menu_Android", panel, menu.Menu_Button_Click).gameObject;
		menu.bt_joystick = Btn("Button_joystick_Android", panel, menu.Jojstick_Button_Click).gameObject;

		menu.PanelJoystick = Go("PanelJoystick_Android", panel);
		JoystickController joy = menu.PanelJoystick.AddComponent<JoystickController>();
		joy.joueur = player;
		joy.image_bt = bt;
		joy.image_bt_clicked = clicked;
		Button[] speeds = new Button[4];
		// Creates Button_Speed_1..4, labelled "1".."4". Each has a ButtonSpeedController pointing
		// back at the joystick, and they are stored in order as bt_f1..bt_f4.
		for (int i = 0; i < 4; i++)
		{
			speeds[i] = Btn("Button_Speed_" + (i + 1), menu.PanelJoystick, null);
			ButtonSpeedController sc = speeds[i].gameObject.AddComponent<ButtonSpeedController>();
			sc.joystick_controller = joy;
			sc.txt = Label("Text", speeds[i].gameObject, (i + 1).ToString());
			speeds[i].onClick.AddListener(sc.Button_Click);
		}
		joy.bt_f1 = speeds[0]; joy.bt_f2 = speeds[1]; joy.bt_f3 = speeds[2]; joy.bt_f4 = speeds[3];
		// The up and down buttons act on the player's InputInterfaceManager. The zoom buttons act
		// on the WowCamera_003 and are also kept on the joystick controller.
		Btn("Button_Joystick_up", menu.PanelJoystick, null).gameObject.AddComponent<Button_Joystick_up>().inputcontroller = input;
		Btn("Button_Joystick_down", menu.PanelJoystick, null).gameObject.AddComponent<Button_Joystick_down>().inputcontroller = input;
		joy.zoom_in = Btn("Button_Joystick_zoom_in", menu.PanelJoystick, null);
		joy.zoom_in.gameObject.AddComponent<Button_Joystick_zoom_in>().my_camera = wow;
		joy.zoom_out = Btn("Button_Joystick_zoom_out", menu.PanelJoystick, null);
		joy.zoom_out.gameObject.AddComponent<Button_Joystick_zoom_out>().my_camera = wow;

		GameObject chatPanel = Go("ChatPanel_Android", panel);
		chat.chatPanelAnim = chatPanel.AddComponent<Animator>();
		chat.chatScrollView = Go("ChatScrollView_Android", chatPanel).AddComponent<ScrollRect>();
		chat.chatText = Label("ChatText_Android", chat.chatScrollView.gameObject);
		chat.chatControls = Go("ChatControls_Android", chatPanel).AddComponent<CanvasGroup>();
		Go("ChatInput_Android", chat.chatControls.gameObject).AddComponent<InputField>();
		Btn("ChatSend_Android", chat.chatControls.gameObject, chat.OnSendMessageButtonClick);
		chat.bt_chat = Btn("ChatTab_Android", panel, chat.OnChatTabClick);
		// Btn already added an Image to the tab button; this fetches that same Image for the chat
		// controller.
		chat.image_tab_chat = chat.bt_chat.GetComponent<Image>();
		return menu;
	}
}
