using Xunit;

/// <summary>Login steps shared by the tests that play in the world.</summary>
public static class World
{
	/// <summary>Connects the PC login screen, logs in and waits in FairiesIsland until the room is
	/// joined (a few more seconds for a loaded machine); returns what the game printed.</summary>
	public static string EnterWorld(this Game game, string user, string password)
	{
		string o = game.Do("click Connect");
		for (int i = 0; i < 20 && !o.Contains("succeeded"); i++) o += game.Do("wait 0.5", "show ConnectInfo");
		o += game.Do("type usernameField " + user, "type passwordField " + password, "click Login");
		for (int i = 0; i < 20 && !o.Contains("Connected !"); i++) o += game.Do("wait 0.5");
		o += game.Do("wait 2", "list NetworkController");
		Assert.True(o.Contains("\nNetworkController"), "not in the world:\n" + game.Output);
		return o;
	}
}
