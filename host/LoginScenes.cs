// The login scenes as the Unity scene files lay them out: the PC login canvas ("login") and the
// mobile login and sign-up screens ("Login_Android", "Register_Android").
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class LoginScenes
{
	static Text Label(string name, GameObject parent, string tag = null)
	{
		return Build.Go(name, parent, tag).AddComponent<Text>();
	}

	static InputField Field(string name, GameObject parent, string tag = null)
	{
		return Build.Go(name, parent, tag).AddComponent<InputField>();
	}

	/// <summary>
	/// The button's label shows the object's own name, so "Connect" reads "Connect". Unlike the
	/// island scene's Btn, this one adds no Image and always adds the listener.
	/// </summary>
	static Button Btn(string name, GameObject parent, UnityAction onClick, string tag = null)
	{
		Button b = Build.Go(name, parent, tag).AddComponent<Button>();
		Label("Text", b.gameObject).text = name;
		b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>A toggle in its group: switching it on switches the others of the group off.</summary>
	static Toggle Tgl(string name, GameObject parent, bool on, ToggleGroup group)
	{
		// In every call here exactly one toggle per group is created on. Gender starts male, and
		// the advanced faction group starts on Alliance.
		Toggle t = Build.Go(name, parent).AddComponent<Toggle>();
		t.isOn = on;
		t.group = group;
		return t;
	}

	static ToggleGroup Group(string name, GameObject parent)
	{
		return Build.Go(name, parent).AddComponent<ToggleGroup>();
	}

	/// <summary>The event system, with Tab moving focus from one field to the one below.</summary>
	static void Events(InputField upper, InputField lower)
	{
		// Only the one downward link is set here. BuildLogin adds its other links after calling
		// this, and the EventSystem is created only once every field exists.
		Build.Go("EventSystem").AddComponent<EventSystem>();
		Build.Go("InputNavigator").AddComponent<InputNavigator>();
		upper.selectOnDown = lower;
	}

	public static void BuildLogin()
	{
		// The scripts' object wakes first: SFS_Login takes the Connect and Login elements in Awake,
		// before SFS_Supervisor hides the menus.
		GameObject sfsObject = Build.Go("SFS");
		// All three SFS scripts share the object "SFS", which is created before the canvas and its
		// SFS_Supervisor.
		SFS_Login login = sfsObject.AddComponent<SFS_Login>();
		SFS_InstantRegister instant = sfsObject.AddComponent<SFS_InstantRegister>();
		SFS_AdvancedRegister advanced = sfsObject.AddComponent<SFS_AdvancedRegister>();

		GameObject canvasObject = Build.Go("Canvas_UI_Log_Reg");
		Canvas canvas = canvasObject.AddComponent<Canvas>();
		SFS_Supervisor supervisor = canvasObject.AddComponent<SFS_Supervisor>();
		// The login and both registration scripts all receive the same Canvas.
		login.canvas_UI_Log_Reg = instant.canvas_UI_Log_Reg = advanced.canvas_UI_Log_Reg = canvas;

		login.title = Label("Title", canvasObject);
		login.connectInfoText = Label("ConnectInfo", canvasObject);
		login.messageText = Label("Message", canvasObject);
		// The "Connect" and "Login" tags mark the elements SFS_Login collects. The title and
		// message labels carry no tag and are handed over directly.
		login.ipField = Field("ipField", canvasObject, "Connect");
		login.portField = Field("portField", canvasObject, "Connect");
		login.connect_Button = Btn("Connect", canvasObject, login.ConnectMenu, "Connect").gameObject;

		GameObject loginMenu = Build.Go("LoginMenu", canvasObject);
		login.usernameField = Field("usernameField", loginMenu, "Login");
		login.passwordField = Field("passwordField", loginMenu, "Login");
		login.login_Button = Btn("Login", loginMenu, login.LoginMenu, "Login").gameObject;
		Btn("CreateInstant", loginMenu, login.CreateInstantMenu, "Login");
		Btn("CreateAdvanced", loginMenu, login.CreateAdvancedMenu, "Login");
		Btn("Exit", loginMenu, login.Exit, "Login");

		GameObject instantMenu = Build.Go("InstantMenu", canvasObject);
		instant.usernameField_0 = Field("usernameField_0", instantMenu);
		instant.passwordField_0 = Field("passwordField_0", instantMenu);
		ToggleGroup gender0 = Group("Gender_0", instantMenu);
		instant.isMale_0 = Tgl("isMale_0", instantMenu, true, gender0);
		instant.isFemale_0 = Tgl("isFemale_0", instantMenu, false, gender0);
		// The instant form has no faction toggles, so its faction is fixed here. The advanced form
		// below offers all five, with Alliance on.
		instant.imposedHierarchy = SFS_InstantRegister.Hierarchies.Alliance;
		instant.messageText_0 = Label("messageText_0", instantMenu);
		instant.createNP_Button_0 = Btn("Create_0", instantMenu, instant.PrepareDataInstantPlayer).gameObject;
		instant.immLoginButton_0 = Btn("ImmediateLogin_0", instantMenu, instant.ImmediateLogin).gameObject;
		// The Back buttons are not stored anywhere; their listener is their only link.
		Btn("Back_0", instantMenu, instant.BT_Back_clic);

		GameObject advancedMenu = Build.Go("AdvancedMenu", canvasObject);
		advanced.usernameField_1 = Field("usernameField_1", advancedMenu);
		advanced.passwordField_1 = Field("passwordField_1", advancedMenu);
		ToggleGroup gender1 = Group("Gender_1", advancedMenu), faction1 = Group("Faction_1", advancedMenu);
		advanced.isMale_1 = Tgl("isMale_1", advancedMenu, true, gender1);
		advanced.isFemale_1 = Tgl("isFemale_1", advancedMenu, false, gender1);
		advanced.isUnitaire_1 = Tgl("isUnitaire_1", advancedMenu, false, faction1);
		advanced.isAlliance_1 = Tgl("isAlliance_1", advancedMenu, true, faction1);
		advanced.isGuilde_1 = Tgl("isGuilde_1", advancedMenu, false, faction1);
		advanced.isTribe_1 = Tgl("isTribe_1", advancedMenu, false, faction1);
		advanced.isHorde_1 = Tgl("isHorde_1", advancedMenu, false, faction1);
		advanced.messageText_1 = Label("messageText_1", advancedMenu);
		advanced.createNP_Button_1 = Btn("Create_1", advancedMenu, advanced.PrepareDataForAdvancedPlayer).gameObject;
		advanced.immLoginButton_1 = Btn("ImmediateLogin_1", advancedMenu, advanced.ImmediateLogin).gameObject;
		Btn("Back_1", advancedMenu, advanced.bt_Back_clic);

		// The supervisor receives the three menu roots, while the connect elements stay directly
		// under the canvas.
		supervisor.loginMenu = loginMenu;
		supervisor.createInstantMenu = instantMenu;
		supervisor.createAdvancedMenu = advancedMenu;
		// The Tab order becomes username → password, ip → port, and username → password on each
		// registration form.
		Events(login.usernameField, login.passwordField);
		login.ipField.selectOnDown = login.portField;
		instant.usernameField_0.selectOnDown = instant.passwordField_0;
		advanced.usernameField_1.selectOnDown = advanced.passwordField_1;
	}

	public static void BuildLoginAndroid()
	{
		GameObject canvas = Build.Go("Canvas");
		canvas.AddComponent<Canvas>();
		DB_LoginGUI gui = canvas.AddComponent<DB_LoginGUI>();
		// This mobile login keeps its fields on DB_LoginGUI. No tags are used, and Register is
		// wired but not stored.
		gui.nameInput = Field("nameInput", canvas);
		gui.psswdInput = Field("psswdInput", canvas);
		gui.errorText = Label("errorText", canvas);
		gui.loginButton = Btn("Login", canvas, gui.BT_Login_Click);
		Btn("Register", canvas, gui.BT_Register_Click);
		Btn("Exit", canvas, gui.BT_Exit_Click);
		Events(gui.nameInput, gui.psswdInput);
	}

	public static void BuildRegisterAndroid()
	{
		GameObject canvas = Build.Go("Canvas");
		canvas.AddComponent<Canvas>();
		DB_Register reg = canvas.AddComponent<DB_Register>();
		reg.nameInput = Field("nameInput", canvas);
		reg.psswdInput = Field("psswdInput", canvas);
		ToggleGroup gender = Group("Gender", canvas);
		reg.toogle_male = Tgl("toggle_male", canvas, true, gender);
		reg.toogle_female = Tgl("toggle_female", canvas, false, gender);
		reg.TypeAvText = Label("TypeAvText", canvas);
		reg.panel_image_avatar = Build.Go("AvatarImage", canvas);
		reg.panel_image_avatar.AddComponent<Image>();
		// The ten avatar pictures, named placeholders.
		foreach (string g in new[] { "M", "F" })
			foreach (string r in new[] { "A", "B", "C", "D", "E" })
				Build.Set(reg, "guiStyleAvatar" + g + r, new Sprite("avatar_" + g + r));
		reg.errorText = Label("errorText", canvas);
		reg.nextAvButton = Btn("Next", canvas, reg.bouton_next_avatar_click);
		reg.prevAvButton = Btn("Previous", canvas, reg.bouton_prev_avatar_click);
		// The four buttons are stored on DB_Register and also wired to its click methods.
		reg.registerButton = Btn("RegisterButton", canvas, reg.bouton_register_click);
		reg.cancelButton = Btn("Cancel", canvas, reg.bouton_cancel_click);
		Events(reg.nameInput, reg.psswdInput);
	}
}
