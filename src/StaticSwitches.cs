// Written for this project from its callers: switches and login data shared by the scripts across scenes.
public static class StaticSwitches {

	// Login data, filled by the login and register screens.
	public static string Zone = "";
	public static string avatarType = "";
	public static string avatarGenre = "";
	public static string levelCode = "";

	// GUI shown (Ctrl+Alt toggles it), IMGUI chat window and web button.
	public static bool display = true;
	public static bool chatOnOff = false;
	public static bool webOnOff = false;
	public static bool hitWebScreen = false;

	// Movement state of the local player.
	public static bool walking = true;
	public static bool swimming = false;
	public static bool LinkedToRobot = false;
}
