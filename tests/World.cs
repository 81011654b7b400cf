using Xunit;

/// <summary>The steps that bring a player into FairiesIsland.</summary>
public static class World
{
	/// <summary>Connects the PC login screen, logs in and waits until the avatar stands in the world.</summary>
	public static string EnterWorld(this Game game, string user, string password)
	{
		game.Do("click Connect", "wait 1", "type usernameField " + user, "type passwordField " + password, "click Login");
		return game.WaitForAvatar();
	}

	/// <summary>Runs frames until LocalPlayer wears its model (the server's answers take real time).</summary>
	public static string WaitForAvatar(this Game game)
	{
		for (int i = 0; i < 40 && !game.Do("wait 0.5", "show LocalPlayer").Contains("(Clone)"); i++) { }
		Assert.Contains("(Clone)", game.Do("show LocalPlayer"));
		return game.Output;
	}
}
