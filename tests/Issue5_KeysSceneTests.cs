/*
 * Checks the keyboard-driven features and fixed scene objects with scripted clients. These are the
 * effect keys that spawn EffectNN(Clone) objects, the removable keys that hide RemovableNN
 * objects, and the clean-up chords that clear server-side state. They also include the great
 * vessel's seats and piloting, the walk-in triggers, the URL kiosks and the cargo lock. Most tests
 * first send the Clean chord as the game master, so that state left by earlier games on the same
 * server cannot leak into their assertions. Keys turns a '|'-separated chord into separate
 * commands, Run drops the echoed command lines, and Pos extracts one object's position text, so
 * positions are compared as printed strings.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Issue 5: effect keys, removables, database clean-up keys, the great vessel and the scene's objects.</summary>
[Collection("server")]
public class Issue5_KeysSceneTests
{
	/// <summary>
	/// Right alt and insert are held around F1, followed by a half-second wait for the server.
	/// Several tests send this chord again at the end to leave the server as they found it.
	/// </summary>
	const string Clean = "hold right alt|hold insert|key f1|release insert|release right alt|wait 0.5";

	/// <summary>
	/// The split parts go to Do as one params array, so each step of the chord runs as its own
	/// command, in order.
	/// </summary>
	static string Keys(Game g, string keys) => g.Do(keys.Split('|'));

	/// <summary>What the game printed for the commands, without their echo.</summary>
	static string Run(Game g, params string[] commands) => string.Join("\n", g.Do(commands).Split('\n').Where(l => !l.StartsWith("> [")));

	/// <summary>The world position printed by `show` for the object whose path ends with that name.</summary>
	static string Pos(string output, string name)
	{
		// The escaped name must be followed by ": active", so the match anchors on that object's
		// own line. The position is the parenthesised group on the next line, indented two spaces.
		// With no match, the test fails and shows the whole output.
		Match m = Regex.Match(output, Regex.Escape(name) + @": active .*\n  position (\([^)]*\))");
		Assert.True(m.Success, "no position of " + name + " in\n" + output);
		return m.Groups[1].Value;
	}

	[Fact]
	public void EffectsFollowTheirOwner()
	{
		using Game a = new Game(), b = new Game();
		a.EnterWorld("gm", "gm");
		Keys(a, Clean);
		b.EnterWorld("reg", "reg");
		// C spawns Effect01(Clone) at A's own position, and B sees it at that same position.
		string o = Run(a, "key c", "wait 0.5", "show LocalPlayer", "show Effect01(Clone)");
		Assert.Equal(Pos(o, "LocalPlayer"), Pos(o, "Effect01(Clone)"));
		Assert.Equal(Pos(o, "LocalPlayer"), Pos(Run(b, "wait 0.5", "show Effect01(Clone)"), "Effect01(Clone)"));
		// A second press of C removes the effect on both screens.
		Assert.DoesNotContain("Effect01", Run(a, "key c", "wait 0.5", "list Effect"));
		Assert.DoesNotContain("Effect01", Run(b, "wait 0.5", "list Effect"));
		// 01Reg05: Alt+B gives 105, Alt+V gives 125; plain C (01) is not among its codes.
		Run(b, "hold left alt", "key b", "key v", "release left alt", "key c", "wait 0.5");
		// A now lists only B's two effects, in the order they were pressed. B's plain C added
		// nothing.
		Assert.Equal("Effect105(Clone) Effect125(Clone)", string.Join(" ", Run(a, "wait 0.5", "list Effect").Split('\n').Where(l => l.StartsWith("Effect"))));
		// A switches effect 01 on again before the newcomer joins.
		Run(a, "key c", "wait 0.5");
		using Game c = new Game();
		c.EnterWorld("newbie", "newbie");
		// The newcomer must see exactly three effect lines: A's 01 and B's 105 and 125, even after
		// pressing C itself.
		o = Run(c, "key c", "wait 1", "list Effect");
		Assert.Equal(3, o.Split('\n').Count(l => l.StartsWith("Effect")));
		// After A presses M, C no longer has Effect01, while B's Effect105 remains.
		Run(a, "key m", "wait 0.5");
		o = Run(c, "wait 0.5", "list Effect");
		Assert.DoesNotContain("Effect01", o);
		Assert.Contains("Effect105(Clone)", o);
		// Once B quits, none of its effects stay in C's scene. The two-second wait lets the
		// departure reach C.
		b.Send("quit");
		Assert.DoesNotContain("Effect", Run(c, "wait 2", "list Effect"));
		// Another player's quit leaves A's own key as it was: the next C takes A's effect away.
		Run(a, "key c", "wait 0.5");
		c.Send("quit");
		// The wait comes before C is pressed, so C's departure has been handled first.
		Assert.DoesNotContain("Effect01", Run(a, "wait 2", "key c", "wait 0.5", "list Effect"));
	}

	[Fact]
	public void EachEffectKeyTogglesOneEffectAndStopsOnlyIt()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		Keys(a, Clean);
		// Left alt + 2 is 32 alone, left alt + 9 is 39 alone, up + 2 is 42; R is 10 and left alt + R is 100.
		Run(a, "hold left alt", "key 2", "key 9", "key r", "release left alt", "hold up", "key 2", "release up", "key r", "key n", "wait 0.5");
		// R again stops 10 but not 100; the game master's left alt + B has no code and leaves N's 05 alone.
		// Right shift and left alt with 2 is 82 alone.
		string o = Run(a, "key r", "hold left alt", "key b", "hold right shift", "key 2", "release right shift", "release left alt", "wait 0.5", "list Effect");
		// The list follows the order in which the effects started: 32, 39 and 100 from the alt
		// block, 42 from up + 2, 05 from N, and 82 last. R's 10 was removed by the second R.
		Assert.Equal("Effect32(Clone) Effect39(Clone) Effect100(Clone) Effect42(Clone) Effect05(Clone) Effect82(Clone)", string.Join(" ", o.Split('\n').Where(l => l.StartsWith("Effect"))));
		// Clean runs again so these effects do not carry over into other tests on the server.
		Keys(a, Clean);
	}

	[Fact]
	public void RemovablesHideForEveryone()
	{
		using Game a = new Game(), b = new Game();
		a.EnterWorld("gm", "gm");
		// Whatever an earlier game left hidden: cleared on the server, shown again here.
		Keys(a, Clean + "|key [0]|wait 0.5");
		b.EnterWorld("member", "member");
		// [1] toggles Removable01: the first press hides it for both players, and the second press
		// shows it again.
		Assert.DoesNotContain("Removable01", Run(a, "key [1]", "wait 0.5", "list Removable"));
		Assert.DoesNotContain("Removable01", Run(b, "wait 0.5", "list Removable"));
		Assert.Contains("Removable01", Run(a, "key [1]", "wait 0.5", "list Removable"));
		Assert.Contains("Removable01", Run(b, "wait 0.5", "list Removable"));
		// A hides 02 and 03.
		Run(a, "key [2]", "key [3]", "wait 0.5");
		// The member's rank holds no removable code.
		Run(b, "key [5]", "wait 0.5");
		using Game c = new Game();
		c.EnterWorld("newbie", "newbie");
		// The newbie joins and must see 02 and 03 hidden, and 05 still present.
		string o = Run(c, "wait 0.5", "list Removable");
		Assert.DoesNotContain("Removable02", o);
		Assert.DoesNotContain("Removable03", o);
		Assert.Contains("Removable05", o);
		// [0] shows every removable again: C lists ten lines with "/Removable" in their path.
		Run(a, "key [0]", "wait 0.5");
		Assert.Equal(10, Run(c, "wait 0.5", "list Removable").Split('\n').Count(l => l.Contains("/Removable")));
	}

	[Fact]
	public void RemovableKeysFollowWhatTheOthersDid()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		// A starts with everything shown and then hides 01.
		Keys(a, Clean + "|key [0]|wait 0.5|key [1]|wait 0.5");
		// B arrives with 01 hidden: his key [1] restores it, and A's next [1] hides it again.
		using Game b = new Game();
		b.EnterWorld("gm2", "gm2");
		Assert.DoesNotContain("Removable01", Run(b, "wait 0.5", "list Removable"));
		Assert.Contains("Removable01", Run(b, "wait 1", "key [1]", "wait 0.5", "list Removable"));
		Assert.DoesNotContain("Removable01", Run(a, "wait 0.5", "key [1]", "wait 0.5", "list Removable"));
		// [0] shows everything again before the test ends.
		Run(a, "key [0]", "wait 0.5");
	}

	[Fact]
	public void CleanUpKeysEmptyTheServerTables()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		Keys(a, Clean);
		// Stores a vessel position, then seat 05, effect 01, removable 01 and the out-of-body state.
		Run(a, "click chair00", "hold up", "wait 0.2", "release up", "click GreatShuttle seat", "wait 0.3");
		// The vessel's position after A piloted it, which must differ from its start at (-150, 5,
		// 0).
		string vessel = Pos(Run(a, "show GreatVessel"), "GreatVessel");
		Assert.NotEqual("(-150, 5, 0)", vessel);
		Run(a, "click OBE", "wait 0.5", "click chair05", "key c", "key [1]", "wait 0.5");
		// After F3 and F4, a newcomer must see no Effect01, Removable01 shown, a remote at the
		// root rather than on chair05, no line ending in "/Body", and the vessel still at its
		// stored position.
		Keys(a, "hold right alt|hold insert|key f3|key f4|release insert|release right alt|wait 0.5");
		string o;
		using (Game c = new Game())
		{
			c.EnterWorld("newbie", "newbie");
			o = Run(c, "wait 1", "list Effect", "list Removable01", "list remote_", "list Body", "show GreatVessel");
		}
		Assert.DoesNotContain("Effect01", o);
		Assert.Contains("Removable01", o);
		Assert.Contains("\nremote_", o);
		Assert.DoesNotContain("chair05/remote_", o);
		Assert.Equal(0, o.Split('\n').Count(l => l.EndsWith("/Body")));
		Assert.Equal(vessel, Pos(o, "GreatVessel"));
		// After F2 and F5, the next newcomer sees exactly one Body again and finds the vessel back
		// at its start.
		Keys(a, "hold right alt|hold insert|key f2|key f5|release insert|release right alt|wait 0.5");
		using (Game c = new Game())
		{
			c.EnterWorld("newbie", "newbie");
			o = Run(c, "wait 1", "list Body", "show GreatVessel");
		}
		Assert.Equal(1, o.Split('\n').Count(l => l.EndsWith("/Body")));
		Assert.Equal("(-150, 5, 0)", Pos(o, "GreatVessel"));
		// A presses C and [1] twice each and then sends Clean. A newcomer must still find no
		// Effect01, and Removable01 shown.
		Run(a, "key c", "key c", "key [1]", "key [1]", "wait 0.5");
		Keys(a, Clean);
		using (Game c = new Game())
		{
			c.EnterWorld("newbie", "newbie");
			o = Run(c, "wait 1", "list Effect", "list Removable01");
		}
		Assert.DoesNotContain("Effect01", o);
		Assert.Contains("Removable01", o);
	}

	[Fact]
	public void GreatVesselSeatsAndPilot()
	{
		using Game a = new Game(), b = new Game();
		a.EnterWorld("gm", "gm");
		Keys(a, Clean);
		b.EnterWorld("reg", "reg");
		// chair05 seats A under GreatVessel on both screens, and "GreatShuttle seat" takes A off
		// again.
		Assert.Contains("GreatVessel/chair05/LocalPlayer", Run(a, "click chair05", "wait 0.3", "list LocalPlayer"));
		Assert.Contains("GreatVessel/chair05/remote_", Run(b, "wait 0.5", "list remote_"));
		Assert.DoesNotContain("chair05/LocalPlayer", Run(a, "click GreatShuttle seat", "wait 0.3", "list LocalPlayer"));
		Assert.DoesNotContain("chair05/remote_", Run(b, "wait 0.5", "list remote_"));
		// Pilot: the vessel rides with A, at A and at B.
		string o = Run(a, "click chair00", "hold up", "wait 0.3", "release up", "wait 0.5", "show GreatVessel");
		Assert.Contains("LocalPlayer/GreatVessel:", o);
		string at = Pos(o, "GreatVessel");
		Assert.NotEqual("(-150, 5, 0)", at);
		Assert.Contains(", 5, ", at); // it holds its height
		o = Run(b, "wait 1", "show GreatVessel");
		Assert.Matches(@"remote_\d+/GreatVessel:", o);
		// B's copy must match A's z, which is the third comma-separated part of the printed
		// position.
		Assert.Equal(at.Split(',')[2], Pos(o, "GreatVessel").Split(',')[2]);
		// B sits on chair05; A quits while piloting: B stores the vessel where A left it.
		Run(b, "click chair05", "wait 0.3");
		a.Send("quit");
		o = Run(b, "wait 2", "show GreatVessel");
		// The first line naming GreatVessel must begin with it, so the vessel has no parent once
		// its pilot has gone.
		Assert.StartsWith("GreatVessel:", o.Split('\n').First(l => l.Contains("GreatVessel:")));
		using Game c = new Game();
		c.EnterWorld("member", "member");
		o = Run(c, "wait 1", "show GreatVessel", "list remote_");
		// A newcomer receives the same position that B holds, and also sees B still seated on
		// chair05.
		Assert.Equal(Pos(Run(b, "show GreatVessel"), "GreatVessel"), Pos(o, "GreatVessel"));
		Assert.Contains("GreatVessel/chair05/remote_", o);
	}

	[Fact]
	public void WalkingForwardThroughTheTriggers()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		// Walking forward from the start passes a trigger that prints an OpenURL line and one that
		// plays the foot sound, and A ends parented under Base.
		string o = Run(a, "hold up", "wait 0.8", "release up", "show LocalPlayer");
		Assert.Contains("OpenURL: http://fairies-island.example/shop", o);
		Assert.Contains("I play Foot-Sound", o);
		Assert.Contains("Base/LocalPlayer:", o);
		// Walking on reaches a trigger that fades the camera and places A at (0, 1, 300).
		o = Run(a, "hold up", "wait 0.6", "release up", "wait 1.5", "show LocalPlayer", "show MainCamera");
		Assert.Equal("(0, 1, 300)", Pos(o, "LocalPlayer"));
		Assert.Contains("clip FadeInOut", o);
	}

	[Fact]
	public void UrlKiosksAndVehicleSeat()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		// Walking backward reaches a trigger that opens a page and places A at (0, 1, -300).
		string o = Run(a, "hold down", "wait 0.4", "release down", "wait 1.5", "show LocalPlayer");
		Assert.Contains("OpenURL: http://fairies-island.example/temple", o);
		Assert.Equal("(0, 1, -300)", Pos(o, "LocalPlayer"));
		// Clicking either kiosk opens a page, and OpenURL_Click also moves A back to (0, 1, 300).
		Assert.Contains("OpenURL: http://fairies-island.example/forum", Run(a, "click OnMouseURL_Click"));
		o = Run(a, "click OpenURL_Click", "wait 1.5", "show LocalPlayer");
		Assert.Contains("OpenURL: http://fairies-island.example/portal", o);
		Assert.Equal("(0, 1, 300)", Pos(o, "LocalPlayer"));
		// VehicleSeat parents the vehicle under LocalPlayer, and `gui?` lists an "Off Seat"
		// button. Pressing that button puts the vehicle back at the root and removes the button.
		o = Run(a, "click VehicleSeat", "wait 0.2", "show Vehicle", "gui?");
		Assert.Contains("LocalPlayer/Vehicle:", o);
		Assert.Contains("button: Off Seat", o);
		o = Run(a, "gui Off Seat", "wait 0.2", "show Vehicle", "gui?");
		Assert.Matches("(?m)^Vehicle:", o);
		Assert.DoesNotContain("Off Seat", o);
	}

	[Fact]
	public void VesselCarriesTheCargoAndChairsSit()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		// chair05 plays the sit clip. A then leaves that chair and takes the pilot's chair00.
		Assert.Contains("clip sit", Run(a, "click chair05", "wait 0.2", "show UnitaryM(Clone)"));
		Run(a, "click GreatShuttle seat", "click chair00");
		// LOCK is offered only once the vessel has moved. LOCK parents Cargo under GreatVessel,
		// and "UN LOCK" returns Cargo to the root.
		Assert.DoesNotContain("LOCK", Run(a, "wait 0.1", "gui?"));
		Assert.Contains("button: LOCK", Run(a, "hold up", "wait 0.3", "release up", "wait 0.1", "gui?"));
		Assert.Contains("GreatVessel/Cargo:", Run(a, "gui LOCK", "wait 0.2", "show Cargo"));
		Assert.Matches("(?m)^Cargo:", Run(a, "gui UN LOCK", "wait 0.2", "show Cargo"));
	}

	[Fact]
	public void ShuttleLabelNamesItsOwner()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		// After five seconds, the spawned shuttle's label reads the owner's login followed by "'s
		// Shuttle".
		Assert.Contains("text \"gm's Shuttle\"", Run(a, "click Shuttle", "wait 5", "show OwnerLabel"));
	}
}
