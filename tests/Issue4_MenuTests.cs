/*
 * Drives the PC in-game main menu through scripted game clients and checks what each click
 * produces on the clicker's screen, on a second player's screen and, in several tests, on a third
 * client that joins late. Most tests start from TwoPlayers, which logs a game master in as A and a
 * regular player as B and returns the name under which B's scene shows A. Assertions read the text
 * that Game.Do prints for the `list` and `show` commands. The waits between commands let network
 * updates arrive, so their lengths are part of each test's timing. The class is in the xUnit
 * "server" collection, so its tests do not run in parallel with other tests in that collection.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static World;

/// <summary>The in-game menu with two players: A (the game master "gm") uses it, B ("reg") watches.</summary>
[Collection("server")]
public class Issue4_MenuTests
{
	/// <summary>
	/// Path prefix of the main menu panel. Seat buttons such as "Shuttle seat" and "Robot seat" are
	/// checked as full paths under it, and they appear in `list seat` output only while the button
	/// exists.
	/// </summary>
	const string Main = "InterfaceCanvas/Panel_interface_PC_WebGL/Panel_MenuMain/";

	/// <summary>
	/// A enters first, and after B enters, A waits a second before B looks up its remote copy of
	/// gm, so B has time to receive A. The caller owns both games and disposes them, which every
	/// test here does with using blocks.
	/// </summary>
	static (Game a, Game b, string remoteA) TwoPlayers()
	{
		Game a = new Game(), b = new Game();
		a.EnterWorld("gm", "gm");
		b.EnterWorld("reg", "reg");
		a.Do("wait 1");
		return (a, b, b.RemoteOf("gm"));
	}

	/// <summary>How many objects of that name stand at the root of the game's scene.</summary>
	static int Count(Game game, string name) => Regex.Matches(game.Do("list " + name), "^" + Regex.Escape(name) + "$", RegexOptions.Multiline).Count;

	[Fact]
	public void AnimsPanelPlaysEachClipOnBothSides()
	{
		var (a, b, remoteA) = TwoPlayers();
		using (a) using (b)
		{
			// The panel is checked by the order of its children: the template button first, then
			// the clips in alphabetical order. The title text shows that this is the player's list
			// and not the robot's list.
			string o = a.Do("click Player Anims", "wait 0.1", "show Panel_MenuAnims", "show MenuAnims_title");
			Assert.Contains("children MenuAnims_title, Button_Template_MenuAnims, Cercle, Connect, Dance 1, Dance 2, Dance 3, Double Flip, Lotus, Sleep, Transat, Turn\n", o);
			Assert.Contains("text \"Player Anims\"", o);
			foreach (string anim in new[] { "Cercle", "Connect", "Dance 1", "Dance 2", "Dance 3", "Double Flip", "Lotus", "Sleep", "Transat", "Turn" })
			{
				// A clip name is the button label without spaces, in lower case: "Double Flip"
				// becomes "clip doubleflip" and "Dance 1" becomes "clip dance1". The trailing
				// newline means the clip name must end the line.
				string clip = "clip " + anim.Replace(" ", "").ToLowerInvariant() + "\n";
				// A's own body is UnitaryM(Clone). B then checks its remote copy of A for the same
				// clip, with a longer wait so the update can cross the network.
				Assert.Contains(clip, a.Do("click " + anim, "wait 0.2", "show UnitaryM(Clone)"));
				Assert.Contains(clip, b.Do("wait 0.3", "show " + remoteA));
			}
			// A second click on Player Anims closes the panel again.
			Assert.Contains("active False", a.Do("click Player Anims", "show Panel_MenuAnims"));
		}
	}

	[Fact]
	public void AuraOnAndOffLateComerAndFreeAura()
	{
		var (a, b, remoteA) = TwoPlayers();
		using (a) using (b)
		{
			// Clicking Aura spawns 141(Clone) under the clicker's LocalPlayer. After the update, B
			// sees the same object under its remote copy of A.
			Assert.Contains("LocalPlayer/141(Clone)", a.Do("click Aura", "wait 0.5", "list 141"));
			Assert.Contains(remoteA + "/141(Clone)", b.Do("wait 0.5", "list 141"));
			// C joins after A's aura is already on, so C can only show it from the state it
			// receives on entry. The "Robot" check on the same output confirms that a newbie's
			// main menu has no Robot button.
			using (Game c = new Game())
			{
				c.EnterWorld("newbie", "newbie");
				string o = c.Do("wait 2.5", "list 141", "show Panel_MenuMain");
				Assert.Contains(c.RemoteOf("gm") + "/141(Clone)", o);
				Assert.DoesNotContain("Robot", o);
				// A newbie may still switch on its own aura.
				Assert.Contains("LocalPlayer/141(Clone)", c.Do("click Aura", "wait 0.5", "list 141"));
			}
			// A second click on Aura removes A's aura on both screens. C has already been disposed
			// at this point.
			Assert.DoesNotContain("141(Clone)", a.Do("click Aura", "wait 0.5", "list 141"));
			Assert.DoesNotContain("141(Clone)", b.Do("wait 0.5", "list 141"));
		}
	}

	[Fact]
	public void RayIsStretchedAndTurnedTowardItsTarget()
	{
		var (a, b, remoteA) = TwoPlayers();
		using (a) using (b)
		{
			// The beam 150(Clone) sits 1.6 above A and 1 ahead of A in z, formatted like `show`
			// output with up to two decimals. For example, A at (-20, 1, 0) gives (-20, 2.6, 1).
			float[] pa = Pos(a.Do("show LocalPlayer"));
			string o = a.Do("click Ray", "wait 0.5", "show LocalPlayer/150(Clone)");
			Assert.Contains(string.Format(CultureInfo.InvariantCulture, "position ({0:0.##}, {1:0.##}, {2:0.##})", pa[0], pa[1] + 1.6f, pa[2] + 1), o);
			// No target: the beam aims at its owner, from (0, 1.6, 1) above and before it.
			o = b.Do("wait 0.5", "show " + remoteA + "/150(Clone)");
			// From the beam's offset (0, 1.6, 1) to A's origin the vector is (0, -1.6, -1). Its
			// length, sqrt(1 + 2.56) ≈ 1.89, becomes the z scale. atan(1.6 / 1) ≈ 57.99 degrees is
			// the tilt about x, and pointing toward negative z gives the 180 about y.
			Assert.Contains("rotation (57.99, 180, 0)", o);
			Assert.Contains("scale (1, 1, 1.89)", o);
			// A second click on Ray removes the beam for both players.
			Assert.DoesNotContain("150(Clone)", a.Do("click Ray", "wait 0.5", "list 150"));
			Assert.DoesNotContain("150(Clone)", b.Do("wait 0.5", "list 150"));
		}
	}

	[Fact]
	public void ShuttleSeatAndDelete()
	{
		var (a, b, remoteA) = TwoPlayers();
		using (a) using (b)
		{
			// At first only ShuttleParticles(Clone) exists. The shuttle 151_1(Clone) appears about
			// two seconds later, and exactly once.
			Assert.Contains("ShuttleParticles(Clone)", a.Do("click Shuttle", "wait 0.5", "list Particles"));
			Assert.DoesNotContain("151_1(Clone)", a.Do("list 151"));
			a.Do("wait 2");
			Assert.Equal(1, Count(a, "151_1(Clone)"));
			// B gets a longer wait. The leading newline makes the name start a line, so B sees the
			// shuttle at the scene root and not under a player.
			Assert.Contains("\n151_1(Clone)", b.Do("wait 2.5", "list 151"));
			// Sitting in PilotSeat moves the shuttle under LocalPlayer beside the body, plays the
			// lotus clip and adds a "Shuttle seat" button to the main menu.
			string o = a.Do("click PilotSeat", "wait 0.3", "show LocalPlayer", "show UnitaryM(Clone)", "list seat");
			Assert.Contains("children UnitaryM(Clone), 151_1(Clone)", o);
			Assert.Contains("clip lotus", o);
			Assert.Contains(Main + "Shuttle seat", o);
			// Seated and idle, the pilot holds his height: the shifted body stands on the ground.
			Assert.Equal(Pos(o)[1], Pos(a.Do("wait 3", "show LocalPlayer"))[1]);
			// Only the text after "children" is searched, so the check is that B's remote copy of
			// A carries the shuttle as a child.
			Assert.Contains("151_1(Clone)", b.Do("wait 0.5", "show " + remoteA).Split("children")[1]);
			// Clicking "Shuttle seat" gets A off: the shuttle leaves A's children and the button
			// disappears.
			o = a.Do("click Shuttle seat", "wait 0.3", "show LocalPlayer", "list seat");
			Assert.DoesNotContain("151", o.Split("children")[1]);
			Assert.DoesNotContain(Main + "Shuttle seat", o);
			// Off the seat, the player stands and walks as before sitting down.
			float[] left = Pos(a.Do("wait 1.5", "show LocalPlayer"));
			// After the landing wait, A's standing height is 1 again.
			Assert.Equal(1f, left[1]);
			// A short press of up must carry A more than 5 forward in z, so the seat no longer
			// holds A.
			a.Do("hold up", "wait 0.1", "release up");
			Assert.True(Pos(a.Do("show LocalPlayer"))[2] > left[2] + 5);
			Assert.DoesNotContain("151", b.Do("wait 0.5", "show " + remoteA).Split("children")[1]);
			// Clicking Shuttle again while a shuttle exists removes it on both screens.
			Assert.DoesNotContain("151_1(Clone)", a.Do("click Shuttle", "wait 0.3", "list 151"));
			Assert.DoesNotContain("151_1(Clone)", b.Do("wait 0.5", "list 151"));
		}
	}

	[Fact]
	public void ShuttleLeftElsewhereIsSeenThereByALateComer()
	{
		using Game a = new Game();
		// A plays alone here. The shuttle is called, boarded and taken Home, and A then leaves it
		// and walks forward, so the shuttle and A end up in different places.
		a.EnterWorld("gm", "gm");
		// Taken home on board, then left there while its pilot walks on.
		a.Do("click Shuttle", "wait 2.5", "click PilotSeat", "wait 0.2", "click Home", "wait 1.2", "click Shuttle seat", "hold up", "wait 0.5", "release up");
		using Game c = new Game();
		c.EnterWorld("member", "member");
		// C joins afterwards and must find the shuttle at the root, tagged myShuttle, at the home
		// spot (-30, y, -10).
		string o = c.Do("wait 2.5", "show 151_1(Clone)", "show " + c.RemoteOf("gm"));
		Assert.Matches(@"151_1\(Clone\): active True, tag myShuttle\n  position \(-30, [-\d.]+, -10\)", o);
		// The second pattern confirms that A itself walked away: no remote_ line may be followed
		// by the home position.
		Assert.DoesNotMatch(@"remote_\d+: .*\n  position \(-30, [-\d.]+, -10\)", o);
	}

	[Fact]
	public void SpellsFollowTheLevelCodeRights()
	{
		using Game reg = new Game(), newbie = new Game();
		reg.EnterWorld("reg", "reg");
		newbie.EnterWorld("newbie", "newbie");
		// The newbie gets an aura but no shuttle particles, so its shuttle is refused before it
		// starts. Reg's click then shows that the same button works for reg's rank.
		string o = newbie.Do("click Shuttle", "wait 0.5", "list Particles", "click Aura", "wait 0.5", "list 141");
		Assert.Contains("LocalPlayer/141(Clone)", o);
		Assert.DoesNotContain("ShuttleParticles(Clone)", o);
		Assert.Contains("ShuttleParticles(Clone)", reg.Do("click Shuttle", "wait 0.5", "list Particles"));
	}

	[Fact]
	public void RobotSeatDrivesTheRobotAndFreesThePilot()
	{
		var (a, b, remoteA) = TwoPlayers();
		using (a) using (b)
		{
			// The robot 152_1(Clone) appears exactly once for A after the call wait, and at the
			// root of B's scene.
			a.Do("click Robot", "wait 2.5");
			Assert.Equal(1, Count(a, "152_1(Clone)"));
			Assert.Contains("\n152_1(Clone)", b.Do("wait 2.5", "list 152"));
			// One batch seats A in the robot and opens the anims menu, so the button label, the
			// seat button and the robot's anim list all appear in the same output.
			string o = a.Do("click PilotSeat", "wait 0.3", "show LocalPlayer", "show " + Main + "Player Anims/Text", "list seat",
				"click Player Anims", "wait 0.1", "show Panel_MenuAnims", "show MenuAnims_title");
			// While A is seated, LocalPlayer hangs under PilotSeat, the anims button reads "Robot
			// Anims", and the anim list ends with Jump and Wave, which the player list lacks.
			Assert.Contains("PilotSeat/LocalPlayer:", o);
			Assert.Contains("text \"Robot Anims\"", o);
			Assert.Contains(Main + "Robot seat", o);
			Assert.Contains("Lotus, Jump, Sleep, Transat, Turn, Wave\n", o);
			// Anim buttons now play their clips on the robot 152_1(Clone), not on A's body.
			Assert.Contains("clip jump", a.Do("click Jump", "wait 0.2", "show 152_1(Clone)"));
			// Opening the anims menu again gives the robot back to its own idle.
			Assert.Contains("clip idle", a.Do("click Player Anims", "click Player Anims", "wait 0.2", "show 152_1(Clone)"));
			// Holding up while seated must move the robot more than 1 forward in z.
			float[] before = Pos(a.Do("show 152_1(Clone)"));
			a.Do("hold up", "wait 0.3", "release up", "wait 0.5");
			float[] driven = Pos(a.Do("show 152_1(Clone)"));
			Assert.True(driven[2] > before[2] + 1);
			// B's remote copy of A also sits under PilotSeat, and B's copy of the robot must end
			// within 1 of the position A drove it to.
			Assert.Contains("PilotSeat/" + remoteA + ":", b.Do("wait 0.5", "show " + remoteA));
			Assert.True(Distance(driven, Pos(b.Do("wait 1.5", "show 152_1(Clone)"))) < 1);
			// Leaving through "Robot seat" puts LocalPlayer back at the root, which the newline
			// before its name shows, and restores the "Player Anims" label.
			o = a.Do("click Robot seat", "wait 0.3", "show LocalPlayer", "list seat", "show " + Main + "Player Anims/Text");
			Assert.Contains("\nLocalPlayer:", o);
			Assert.DoesNotContain(Main + "Robot seat", o);
			Assert.Contains("text \"Player Anims\"", o);
			Assert.Contains("\n" + remoteA + ":", b.Do("wait 0.5", "show " + remoteA));
			// Deleting the robot with the pilot on board frees the pilot first.
			Assert.Contains("PilotSeat/LocalPlayer:", a.Do("click PilotSeat", "wait 0.3", "show LocalPlayer"));
			// B catches up on A being seated again before the robot is deleted.
			b.Do("wait 0.5");
			// Clicking Robot while seated deletes the robot. A must be back at the root and the
			// robot gone from both screens.
			o = a.Do("click Robot", "wait 1", "show LocalPlayer", "list 152");
			Assert.Contains("\nLocalPlayer:", o);
			Assert.DoesNotContain("152_1(Clone)", o);
			o = b.Do("wait 1", "show " + remoteA, "list 152");
			Assert.Contains("\n" + remoteA + ":", o);
			Assert.DoesNotContain("152_1(Clone)", o);
			// Freed, the pilot is seen walking on.
			float[] walked = Pos(a.Do("hold up", "wait 0.5", "release up", "wait 0.5", "show LocalPlayer"));
			// B's copy of A must end within 1 of A's walked position, so A's movement reaches B
			// again once the robot is gone.
			Assert.True(Distance(walked, Pos(b.Do("wait 1.5", "show " + remoteA))) < 1);
		}
	}

	[Fact]
	public void EachPilotTakesAndDrivesOnlyHisOwnRobot()
	{
		using Game a = new Game(), b = new Game();
		// Two game masters each call a robot, and both screens keep the robots in order of
		// creation.
		a.EnterWorld("gm", "gm");
		b.EnterWorld("gm2", "gm2");
		a.Do("wait 1");
		// B's robot comes first on both screens, so B's click finds its own seat.
		b.Do("click Robot", "wait 2.5");
		// A's robot is called after B's, so it comes second on both screens.
		a.Do("wait 2.5", "click Robot", "wait 2.5");
		// B boards its own robot.
		Assert.Contains("PilotSeat/LocalPlayer:", b.Do("wait 2.5", "click PilotSeat", "wait 0.5", "show LocalPlayer"));
		// B deletes it with him aboard, walks away and calls a new one, which comes after A's.
		b.Do("wait 0.5", "click Robot", "wait 1", "hold up", "wait 0.2", "release up", "click Robot", "wait 2.5");
		// B sitting in his robot left A's own seat free.
		Assert.Contains("PilotSeat/LocalPlayer:", a.Do("wait 2.5", "click PilotSeat", "wait 0.3", "show LocalPlayer"));
		// A drives from its own seat for 0.3 seconds.
		a.Do("hold up", "wait 0.3", "release up", "wait 0.5");
		float[] driven = Pos(a.Do("show 152_1(Clone)"));
		// Only A's robot sends A's moves: B sees it where A drove it.
		string seen = b.Do("wait 1.5", "show 152_1(Clone)");
		Assert.True(Distance(driven, Pos(seen)) < 1);
		// B's deleted robot no longer listens: the two robots left each hear A sit down once.
		Assert.Equal(2, Regex.Matches(seen, "state = 1,").Count);
	}

	[Fact]
	public void ObeHidesTheBodyHereThereAndForALateComer()
	{
		var (a, b, remoteA) = TwoPlayers();
		using (a) using (b)
		{
			// OBE removes A's own body UnitaryM(Clone), and B no longer lists a Body under its
			// remote copy of A.
			Assert.DoesNotContain("UnitaryM(Clone)", a.Do("click OBE", "wait 0.3", "list UnitaryM"));
			Assert.DoesNotContain(remoteA + "/Body", b.Do("wait 0.5", "list Body"));
			using (Game c = new Game())
			{
				// C joins while OBE is on. A's remote has no Body, while reg's remote still has
				// one, so the out-of-body state is handed to newcomers per player.
				c.EnterWorld("member", "member");
				string o = c.Do("wait 0.5", "list Body");
				Assert.DoesNotContain(c.RemoteOf("gm") + "/Body", o);
				Assert.Contains(c.RemoteOf("reg") + "/Body", o);
				// A second click on OBE gives the body back on all three screens.
				Assert.Contains("LocalPlayer/UnitaryM(Clone)", a.Do("click OBE", "wait 0.3", "list UnitaryM"));
				Assert.Contains(remoteA + "/Body", b.Do("wait 0.5", "list Body"));
				Assert.Contains(c.RemoteOf("gm") + "/Body", c.Do("wait 0.5", "list Body"));
			}
		}
	}

	[Fact]
	public void TimeCyclesTheSkyAndHomeFadesAndMoves()
	{
		using Game a = new Game(), m = new Game();
		a.EnterWorld("gm", "gm");
		// Each click on Time moves the camera's skybox one step: Day, Sunset, Night, and back to
		// Day.
		Assert.Contains("skybox Sky_Day", a.Do("show MainCamera"));
		Assert.Contains("skybox Sky_Sunset", a.Do("click Time", "show MainCamera"));
		Assert.Contains("skybox Sky_Night", a.Do("click Time", "show MainCamera"));
		Assert.Contains("skybox Sky_Day", a.Do("click Time", "show MainCamera"));
		// Home plays the camera fade, and once the fade has run, the game master stands at (-30,
		// 1, -10). The member m, who joins later, is sent to (-20, 1, -10), so the destination
		// differs between these two players.
		Assert.Contains("clip FadeInOut", a.Do("click Home", "wait 0.5", "show MainCamera"));
		Assert.Contains("position (-30, 1, -10)", a.Do("wait 0.6", "show LocalPlayer"));
		m.EnterWorld("member", "member");
		Assert.Contains("position (-20, 1, -10)", m.Do("click Home", "wait 1.1", "show LocalPlayer"));
	}

	[Fact]
	public void CentralizeListsThePlayersAndSummonsOne()
	{
		var (a, b, remoteA) = TwoPlayers();
		using (a) using (b)
		using (Game c = new Game())
		{
			c.EnterWorld("member", "member");
			// The list names the other players, member and then reg, and leaves A out. While the
			// list is open, the camera reports "player camera False".
			string o = a.Do("click Centralize", "wait 0.5", "show Panel_centralize_list", "show MainCamera");
			Assert.Contains("children Button_Template_MenuCentralize, member, reg\n", o);
			Assert.Contains("player camera False", o);
			float[] pa = Pos(a.Do("show LocalPlayer"));
			// Clicking a name summons that player. After B catches up, B stands between 0 and 3
			// ahead of A in both x and z.
			a.Do("click reg", "wait 0.3");
			b.Do("wait 0.5");
			float[] pb = Pos(b.Do("show LocalPlayer"));
			Assert.InRange(pb[0] - pa[0], 0, 3);
			Assert.InRange(pb[2] - pa[2], 0, 3);
			// Closing the list with a second click on Centralize gives the camera back to the
			// player.
			Assert.Contains("player camera True", a.Do("click Centralize", "show MainCamera"));
		}
	}

	[Fact]
	public void MenuButtonsFollowTheRanks()
	{
		using Game gm = new Game(), reg = new Game(), member = new Game();
		gm.EnterWorld("gm", "gm");
		reg.EnterWorld("reg", "reg");
		member.EnterWorld("member", "member");
		// Lower ranks see fewer buttons: reg loses Robot and Ray, and member also loses
		// Centralize.
		Assert.Contains("children Button_Template_MenuMain, Centralize, Chat, Time, Player Anims, Robot, Shuttle, OBE, Ray, Aura, Home\n", gm.Do("show Panel_MenuMain"));
		Assert.Contains("children Button_Template_MenuMain, Centralize, Chat, Time, Player Anims, Shuttle, OBE, Aura, Home\n", reg.Do("show Panel_MenuMain"));
		Assert.Contains("children Button_Template_MenuMain, Chat, Time, Player Anims, Shuttle, OBE, Aura, Home\n", member.Do("show Panel_MenuMain"));
	}
}
