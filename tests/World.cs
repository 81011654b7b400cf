using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The steps that bring a player into FairiesIsland.</summary>
public static class World
{
	/// <summary>Logs in through whichever login screen is up (PC or mobile) and waits until the avatar stands in the world.</summary>
	public static string EnterWorld(this Game game, string user, string password)
	{
		if (game.Do("list nameInput").Contains("\nCanvas/nameInput"))
			game.Do("type nameInput " + user, "type psswdInput " + password, "click Login");
		else
		{
			string o = game.Do("click Connect");
			for (int i = 0; i < 20 && !o.Contains("succeeded"); i++) o = game.Do("wait 0.5", "show ConnectInfo");
			game.Do("type usernameField " + user, "type passwordField " + password, "click Login");
		}
		return game.WaitForAvatar();
	}

	/// <summary>Runs frames until LocalPlayer wears its model (the server's answers take real time).</summary>
	public static string WaitForAvatar(this Game game)
	{
		for (int i = 0; i < 40 && !game.Do("wait 0.5", "show LocalPlayer").Contains("(Clone)"); i++) { }
		Assert.Contains("(Clone)", game.Do("show LocalPlayer"));
		return game.Output;
	}

	/// <summary>The position printed by `show` (the first one in the text).</summary>
	public static float[] Pos(string shown)
	{
		Match m = Regex.Match(shown, @"position \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
		Assert.True(m.Success, shown);
		return Enumerable.Range(1, 3).Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
	}

	public static float Distance(float[] a, float[] b) => (float)Math.Sqrt(a.Zip(b, (x, y) => (x - y) * (x - y)).Sum());

	/// <summary>The name of the remote avatar ("remote_&lt;id&gt;") that shows that player on this game's screen.</summary>
	public static string RemoteOf(this Game game, string user)
	{
		foreach (Match m in Regex.Matches(game.Do("wait 1", "list remote_"), @"^(remote_\d+)$", RegexOptions.Multiline).Cast<Match>())
			if (game.Do("show " + m.Groups[1].Value + "/NameLabel").Contains("text \"" + user + "\""))
				return m.Groups[1].Value;
		return null;
	}
}
