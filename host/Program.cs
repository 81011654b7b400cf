// The host program: does the Unity player's part for the game's scripts. It registers the scenes,
// loads the first one and runs frames, taking the player's input as commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class HostProgram
{
	static int Main(string[] args)
	{
		bool android = false;
		// Never the address written in the game: this machine unless --server says otherwise.
		SFS_Login.serverIP = "127.0.0.1";
		for (int i = 0; i < args.Length; i++)
		{
			// --server takes the following argument and skips it with ++i; the last --server given
			// wins. A trailing --server with no value, and any unknown argument, are ignored.
			if (args[i] == "--server" && i + 1 < args.Length) SFS_Login.serverIP = args[++i];
			else if (args[i] == "--android") android = true;
		}
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
		// As over a real network, no answer comes back within the frame that sent its request.
		Sfs2X.SmartFox.Clock = () => Time.time;
		// Every scene is registered with its index before the first load.
		EngineHost.RegisterScene("login", 0, LoginScenes.BuildLogin);
		EngineHost.RegisterScene("FairiesIsland", 1, FairiesIslandScene.Build);
		EngineHost.RegisterScene("Login_Android", 2, LoginScenes.BuildLoginAndroid);
		EngineHost.RegisterScene("Register_Android", 3, LoginScenes.BuildRegisterAndroid);
		EngineHost.LoadScene(android ? "Login_Android" : "login");
		// One frame runs right after loading, so the scene's scripts start before the first
		// command is read.
		EngineHost.Frame();

		// n counts only echoed commands, since blank lines are skipped before numbering.
		int n = 0;
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			// The echo tells a reader that every earlier command has finished.
			Console.WriteLine("> [" + (++n) + "] " + line);
			// A failing command is reported as its exception type and message, and the loop goes
			// on with the next line.
			try { Execute(line); }
			catch (Exception e) { Console.WriteLine("host: " + e.GetType().Name + ": " + e.Message); }
		}
		// When input ends without a quit request, Application.Quit is still called, so shutdown
		// runs the same way as for the quit command.
		if (!EngineHost.QuitRequested) Application.Quit();
		return 0;
	}

	/// <summary>Runs frames for that much game time, giving the network a moment between frames.</summary>
	static void Wait(float seconds)
	{
		// At least one frame always runs. The 0.0001 margin absorbs float rounding: "wait 0.5" at
		// Time.time 10 stops once the time reaches 10.4999, and it also stops on a quit request.
		float end = Time.time + seconds;
		do
		{
			EngineHost.Frame();
			Thread.Sleep(2);
		} while (Time.time < end - 0.0001f && !EngineHost.QuitRequested);
	}

	static void Execute(string line)
	{
		// For "type usernameField ab cd", cmd is "type", words[0] is "usernameField" and arg is
		// "ab cd". Splitting into at most two parts keeps spaces inside the argument.
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		string[] words = rest.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		switch (cmd)
		{
			// wait, show, list, gui?, quit and unknown commands return without the frame at the
			// end. Every other command is followed by one frame, so its effect is processed.
			case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return;
			case "type": Find(words[0]).GetComponent<InputField>().text = arg; break;
			case "click": Click(Find(rest)); break;
			case "press": Pointer<IPointerDownHandler>(Find(rest), (h, e) => h.OnPointerDown(e)); break;
			case "unpress": Pointer<IPointerUpHandler>(Find(rest), (h, e) => h.OnPointerUp(e)); break;
			case "gui": GUI.Click(rest); break;
			case "guitype": GUI.Type(rest); break;
			// The key is down for exactly one frame. A "key" command therefore runs two frames:
			// this one and the one after the switch.
			case "key": Input.SetKey(rest, true); EngineHost.Frame(); Input.SetKey(rest, false); break;
			case "hold": Input.SetKey(rest, true); break;
			case "release": Input.SetKey(rest, false); break;
			// The last space separates the axis name from its value, so names can contain spaces:
			// "axis Mouse X 0.5" sets "Mouse X" to 0.5. Without any space, Substring throws and
			// Main reports it.
			case "axis": Input.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')), float.Parse(rest.Substring(rest.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture)); break;
			// "mouse 0 1" presses button 0; any other second word releases it.
			case "mouse": Input.SetMouseButton(int.Parse(words[0]), arg == "1"); break;
			case "show": Show(Find(rest)); return;
			case "list":
				// Lists only active objects whose name contains the text; an empty text matches
				// all of them.
				foreach (GameObject go in EngineHost.AllObjects.Where(o => o.activeInHierarchy && o.name.Contains(rest)))
					Console.WriteLine(Path(go.transform));
				return;
			case "gui?": foreach (string s in GUI.LastFrame) Console.WriteLine(s); return;
			case "quit": Application.Quit(); return;
			default: Console.WriteLine("host: unknown command " + cmd); return;
		}
		EngineHost.Frame();
	}

	static GameObject Find(string name)
	{
		GameObject go = EngineHost.Find(name);
		if (go == null) throw new ArgumentException("no object " + name);
		return go;
	}

	/// <summary>A click as the player makes it: on a UI control when it takes clicks, else on a world object.</summary>
	static void Click(GameObject go)
	{
		Button button = go.GetComponent<Button>();
		Toggle toggle = go.GetComponent<Toggle>();
		InputField field = go.GetComponent<InputField>();
		// A UI control takes the click only if it is active, enabled and interactable; otherwise
		// only a message is printed. Button wins over Toggle, and Toggle over InputField.
		if (button != null || toggle != null || field != null)
		{
			Selectable control = button ?? (Selectable)toggle ?? field;
			if (!go.activeInHierarchy || !control.enabled || !control.interactable)
			{
				Console.WriteLine("host: " + go.name + " takes no click");
				return;
			}
			// Pointer skips Button and Toggle components, so their own click handling does not run
			// alongside the direct onClick.Invoke and isOn flip below.
			Pointer<IPointerClickHandler>(go, (h, e) => h.OnPointerClick(e));
			if (button != null) button.onClick.Invoke();
			if (toggle != null) toggle.isOn = !toggle.isOn;
			if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(go);
		}
		else
		{
			// Objects without a UI control get a mouse-down from the engine host, which is how the
			// click kiosks are reached.
			EngineHost.SendMouseDown(go);
		}
	}

	static void Pointer<T>(GameObject go, Action<T, PointerEventData> call) where T : class
	{
		// A fresh PointerEventData is built for each call and handed to every matching handler on
		// the object.
		PointerEventData data = new PointerEventData(EventSystem.current);
		foreach (Component c in go.GetComponents<Component>())
			if (c is T handler && !(c is Button) && !(c is Toggle)) call(handler, data);
	}

	static string Path(Transform t)
	{
		// Walks up to the root, e.g. "InterfaceCanvas/Panel_interface_PC_WebGL/Panel_MenuMain".
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	static string F(Vector3 v)
	{
		// Prints at most two decimals in invariant culture, so (0.5, 1.0, −9.0) shows as "(0.5, 1,
		// -9)".
		return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
	}

	static void Show(GameObject go)
	{
		Transform t = go.transform;
		Console.WriteLine(Path(t) + ": active " + go.activeInHierarchy + ", tag " + go.tag);
		Console.WriteLine("  position " + F(t.position) + ", rotation " + F(t.eulerAngles));
		if (t.localScale != Vector3.one) Console.WriteLine("  scale " + F(t.localScale));
		Text text = go.GetComponent<Text>();
		if (text != null) Console.WriteLine("  text \"" + text.text + "\"");
		if (text != null) Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  color ({0:0.##}, {1:0.##}, {2:0.##})", text.color.r, text.color.g, text.color.b));
		InputField field = go.GetComponent<InputField>();
		if (field != null) Console.WriteLine("  input \"" + field.text + "\", interactable " + field.interactable);
		TextMesh mesh = go.GetComponent<TextMesh>();
		if (mesh != null) Console.WriteLine("  text \"" + mesh.text + "\"");
		Toggle toggle = go.GetComponent<Toggle>();
		if (toggle != null) Console.WriteLine("  toggle " + toggle.isOn);
		Button button = go.GetComponent<Button>();
		if (button != null) Console.WriteLine("  button enabled " + button.enabled + ", interactable " + button.interactable);
		Image image = go.GetComponent<Image>();
		if (image != null) Console.WriteLine("  sprite " + (image.sprite != null ? image.sprite.name : "none"));
		if (image != null) Console.WriteLine("  color " + image.color);
		RectTransform rect = go.GetComponent<RectTransform>();
		if (rect != null) Console.WriteLine("  size " + F(rect.sizeDelta));
		LayoutElement layout = go.GetComponent<LayoutElement>();
		if (layout != null) Console.WriteLine("  minHeight " + layout.minHeight.ToString(CultureInfo.InvariantCulture));
		Animator animator = go.GetComponent<Animator>();
		if (animator != null) Console.WriteLine("  menuOpen " + animator.GetBool("menuOpen") + ", panelOpen " + animator.GetBool("panelOpen"));
		// GetComponentInChildren checks the object first and then its children, so a player with
		// an avatar model added also shows that model's clip.
		Animation anim = go.GetComponentInChildren<Animation>();
		if (anim != null) Console.WriteLine("  clip " + anim.playingClip);
		WowCamera_003 wow = go.GetComponent<WowCamera_003>();
		if (wow != null) Console.WriteLine("  player camera " + wow.enabled + ", skybox " + (RenderSettings.skybox != null ? RenderSettings.skybox.name : "none"));
		EventSystem events = go.GetComponent<EventSystem>();
		if (events != null && events.currentSelectedGameObject != null) Console.WriteLine("  selected " + events.currentSelectedGameObject.name);
		// Only direct children are listed, by name.
		Console.WriteLine("  children " + string.Join(", ", t.Cast<Transform>().Select(c => c.name)));
	}
}
