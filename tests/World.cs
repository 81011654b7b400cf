using Xunit;

/// <summary>Login steps shared by the tests that play in the world.</summary>
public static class World
{
	/// <summary>Connects the PC login screen, logs in and waits in FairiesIsland; returns what the game printed.</summary>
	public static string EnterWorld(this Game game, string user, string password)
	{
		string o = game.Do("click Connect", "wait 1", "type usernameField " + user, "type passwordField " + password, "click Login", "wait 3", "list NetworkController");
		Assert.True(o.Contains("\nNetworkController"), "not in the world:\n" + game.Output);
		return o;
	}
}
