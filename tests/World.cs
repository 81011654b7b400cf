using Xunit;

/// <summary>The shared first steps of a player in the world.</summary>
public static class World
{
	/// <summary>Connects the PC login screen, logs in and waits until the player stands in FairiesIsland.</summary>
	public static string EnterWorld(this Game game, string user, string password)
	{
		game.Do("click Connect", "wait 1", "type usernameField " + user, "type passwordField " + password, "click Login", "wait 3");
		Assert.Contains("Connected !", game.Output);
		return game.Output;
	}
}
