using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Shared steps of the world tests: entering FairiesIsland with an account.</summary>
static class World
{
	/// <summary>Logs the game in (PC or mobile login screen, whichever is up), waits in the world and returns its output.</summary>
	public static string EnterWorld(this Game game, string user, string password)
	{
		if (game.Do("list nameInput").Contains("nameInput"))
			game.Do("type nameInput " + user, "type psswdInput " + password, "click Login");
		else
			game.Do("click Connect", "wait 1", "type usernameField " + user, "type passwordField " + password, "click Login");
		string o = game.Do("wait 3", "list NetworkController");
		Assert.Contains("\nNetworkController", o);
		return game.Output;
	}

	/// <summary>The name of the remote avatar ("remote_&lt;id&gt;") that shows that player on this game's screen.</summary>
	public static string RemoteOf(this Game game, string user)
	{
		foreach (Match m in Regex.Matches(game.Do("wait 1", "list remote_"), @"^(remote_\d+)$", RegexOptions.Multiline).Cast<Match>())
			if (game.Do("show " + m.Groups[1].Value + "/NameLabel").Contains("text \"" + user + "\""))
				return m.Groups[1].Value;
		return null;
	}
}
