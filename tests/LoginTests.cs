using System;
using System.Threading;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using Xunit;

/// <summary>
/// xUnit runs tests in the same collection one after another, so these tests never talk to the
/// shared server at the same time.
/// </summary>
[Collection("server")]
public class LoginTests
{
	/// <summary>
	/// Gives "t" plus the first 10 hex digits of a new GUID, 11 characters in all, so each sign-up
	/// uses a name that no earlier run has stored.
	/// </summary>
	static string NewName() => "t" + Guid.NewGuid().ToString("N").Substring(0, 10);

	/// <summary>Connects the PC login screen; the Login elements take the place of Connect.</summary>
	static void Connect(Game game)
	{
		// The list output must show the username field under LoginMenu and no longer show the
		// ipField of the connect screen.
		string o = game.Do("click Connect", "wait 1", "show ConnectInfo", "list usernameField", "list ipField");
		Assert.Contains("Server Connection \nsucceeded".Replace("\n", " ").Split(' ')[1], o);
		Assert.Contains("LoginMenu/usernameField", o);
		Assert.DoesNotContain("Canvas_UI_Log_Reg/ipField", o);
	}

	static void AssertInWorld(Game game)
	{
		game.WaitForAvatar();
		// Waiting for the avatar alone is not enough: the game output must also carry this exact
		// line once the player is in the world.
		Assert.Contains("UDP operationnel", game.Output);
	}

	/// <summary>The gender and avatar type that the server stored for the account made with password "pw".</summary>
	static void AssertStored(string name, string gender, string avatarType)
	{
		// Logs in as that account with "pw", the password that the sign-up tests type.
		ISFSObject data = Accounts.LoginData(name, "pw");
		Assert.Equal(gender, data.GetUtfString("GENDER"));
		Assert.Equal(avatarType, data.GetUtfString("AV_TYP"));
	}

	[Fact]
	public void PcLoginReachesTheWorld()
	{
		using Game game = new Game();
		// A port field that is not a number fails that Connect only.
		game.Do("type portField abc", "click Connect", "type portField 9933");
		Connect(game);
		game.Do("type usernameField " + Accounts.GM, "type passwordField " + Accounts.GMPassword, "click Login");
		AssertInWorld(game);
	}

	[Fact]
	public void PcLoginErrors()
	{
		using Game game = new Game();
		Connect(game);
		string o = game.Do("click Login", "show Message");
		// Splitting on the newline and taking index 1 leaves "Username and ", a piece that does
		// not depend on how the message breaks its lines.
		Assert.Contains("Please, fill the \nUsername and \nPassword fields".Split('\n')[1], o);
		o = game.Do("type usernameField " + Accounts.GM, "type passwordField wrong", "click Login", "wait 1", "show Message");
		// Index 1 of the split is "with this username".
		Assert.Contains("There is nobody \nwith this username".Split('\n')[1], o);
	}

	[Fact]
	public void InstantSignUp()
	{
		using Game game = new Game();
		Connect(game);
		string name = NewName();
		string o = game.Do("click CreateInstant", "wait 1", "list InstantMenu", "type usernameField_0 " + Accounts.GM,
			"type passwordField_0 x", "click Create_0", "wait 1", "show messageText_0");
		Assert.Contains("Canvas_UI_Log_Reg/InstantMenu", o);
		// The GM account exists already, so the first Create must be refused before the fresh name
		// is tried.
		Assert.Contains("The UserName already exists!", o);
		o = game.Do("type usernameField_0 " + name, "click Create_0", "wait 1", "show messageText_0", "list ImmediateLogin_0");
		Assert.Contains("The UserName is free!", o);
		Assert.Contains("InstantMenu/ImmediateLogin_0", o);
		game.Do("click ImmediateLogin_0");
		AssertInWorld(game);
	}

	[Fact]
	public void InstantBackReturnsToLogin()
	{
		using Game game = new Game();
		Connect(game);
		string o = game.Do("click CreateInstant", "wait 1", "click Back_0", "wait 1", "list Menu");
		Assert.Contains("Canvas_UI_Log_Reg/LoginMenu", o);
		Assert.DoesNotContain("Canvas_UI_Log_Reg/InstantMenu", o);
		game.Send("click Exit");
		// Exit on the login menu must end the game process.
		Assert.True(game.HasExited);
	}

	[Fact]
	public void AdvancedSignUpKeepsRankAndGender()
	{
		using Game game = new Game();
		Connect(game);
		string name = NewName();
		string o = game.Do("click CreateAdvanced", "wait 1", "type usernameField_1 " + name, "type passwordField_1 pw",
			"click isFemale_1", "click isHorde_1", "click Create_1", "wait 1", "show messageText_1");
		Assert.Contains("The UserName is free!", o);
		game.Do("click ImmediateLogin_1");
		AssertInWorld(game);
		// These are the values the server must store after isFemale_1 and isHorde_1 were clicked.
		AssertStored(name, "F", "E");
	}

	[Fact]
	public void MobileLogin()
	{
		using Game game = new Game(android: true);
		string o = game.Do("type nameInput " + Accounts.GM, "type psswdInput wrong", "click Login", "wait 1", "show errorText");
		Assert.Contains("Login failed", o);
		game.Do("type psswdInput " + Accounts.GMPassword, "click Login");
		AssertInWorld(game);
	}

	[Fact]
	public void MobileSignUp()
	{
		using Game game = new Game(android: true);
		string o = game.Do("click Register", "wait 1", "show TypeAvText", "show AvatarImage", "show Previous");
		Assert.Contains("text \"Horde\"", o);
		Assert.Contains("sprite avatar_ME", o);
		Assert.Contains("button enabled False", o);
		// Picks female, steps through the avatar types with four Next clicks, and then clicks Next
		// once more while it is disabled, so the type text must still read "Unitary".
		o = game.Do("click toggle_female", "click Next", "click Next", "click Next", "click Next", "show TypeAvText", "show AvatarImage", "show Next", "click Next", "show TypeAvText");
		Assert.Contains("text \"Unitary\"", o);
		Assert.Contains("sprite avatar_FA", o);
		Assert.Contains("button enabled False", o);
		o = game.Do("click RegisterButton", "show errorText");
		Assert.Contains("Some fields are empty", o);
		o = game.Do("type nameInput " + Accounts.GM, "type psswdInput pw", "click RegisterButton", "show errorText");
		Assert.Contains("This Avatar is locked", o);
		// Previous steps back from the locked avatar, so the next refusal comes from the existing
		// name.
		o = game.Do("click Previous", "click RegisterButton", "wait 1", "show errorText");
		Assert.Contains("The UserName already exists", o);
		string name = NewName();
		// Registration takes several seconds; the Exit button shows up only once it is done.
		o = game.Do("type nameInput " + name, "click RegisterButton", "wait 4", "list Exit");
		Assert.Contains("Canvas/Exit", o);
		game.Do("type nameInput " + name, "type psswdInput pw", "click Login");
		AssertInWorld(game);
		AssertStored(name, "F", "B");
	}

	[Fact]
	public void NoServerKeepsTheConnectScreens()
	{
		// Nothing listens on 127.0.0.2: the connection is refused.
		using (Game pc = new Game(server: "127.0.0.2"))
		{
			string o = pc.Do("click Connect", "wait 1", "show ConnectInfo", "list ipField", "list usernameField");
			Assert.Contains("Click on \"Connect\"", o);
			Assert.Contains("Canvas_UI_Log_Reg/ipField", o);
			Assert.DoesNotContain("LoginMenu/usernameField", o);
		}
		using (Game mobile = new Game(android: true, server: "127.0.0.2"))
		{
			string o = mobile.Do("type nameInput gm", "type psswdInput gm", "click Login", "wait 1", "show errorText", "show nameInput");
			Assert.Contains("The connection with the server failed ...", o);
			// After a refused connection the name field must still accept input.
			Assert.Contains("interactable True", o);
		}
	}

	[Fact]
	public void LoginUsesTheServerTypedInTheIpField()
	{
		// Nothing listens on the address the game starts with; the player types the server's.
		using Game pc = new Game(server: "127.0.0.2");
		string o = pc.Do("type ipField 127.0.0.1", "click Connect");
		// Polls every 0.5 s, 20 times at most (about 10 s), until ConnectInfo reports success.
		for (int i = 0; i < 20 && !o.Contains("succeeded"); i++) o = pc.Do("wait 0.5", "show ConnectInfo");
		pc.Do("type usernameField gm", "type passwordField gm", "click Login");
		pc.WaitForAvatar();
	}

	[Fact]
	public void TabMovesToThePasswordField()
	{
		using (Game game = new Game(android: true))
		{
			game.Do("click nameInput", "key tab");
			Assert.Contains("selected psswdInput", game.Do("show EventSystem"));
		}
		using (Game pc = new Game())
		{
			Connect(pc);
			pc.Do("click CreateAdvanced", "wait 1", "click usernameField_1", "key tab");
			Assert.Contains("selected passwordField_1", pc.Do("show EventSystem"));
		}
	}
}

/// <summary>The stored accounts the tests log in with, and a bare client to read an account's data.</summary>
static class Accounts
{
	public const string GM = "gm";
	public const string GMPassword = "gm";

	public static ISFSObject LoginData(string name, string password)
	{
		SmartFox sfs = new SmartFox();
		ISFSObject data = null;
		// The login request can only be sent once the connection is up, so it is sent from the
		// CONNECTION handler.
		sfs.AddEventListener(SFSEvent.CONNECTION, e => sfs.Send(new LoginRequest(name, password)));
		sfs.AddEventListener(SFSEvent.LOGIN, e => data = (ISFSObject)e.Params["data"]);
		sfs.Connect(new ConfigData { Host = "127.0.0.1", Port = 9933, Zone = "Prepa_Monoscene_II" });
		// Events reach the handlers only through ProcessEvents, so the loop pumps them every 50 ms
		// for up to 100 rounds (about 5 s). If no LOGIN event comes in that time, null is
		// returned, and the GetUtfString calls in AssertStored then throw.
		for (int i = 0; i < 100 && data == null; i++) { Thread.Sleep(50); sfs.ProcessEvents(); }
		sfs.Disconnect();
		return data;
	}
}
