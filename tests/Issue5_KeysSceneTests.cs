using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Issue 5: effect keys, removables, database clean-up keys, the great vessel and the scene's objects.</summary>
[Collection("server")]
public class Issue5_KeysSceneTests
{
	const string Clean = "hold right alt|hold insert|key f1|release insert|release right alt|wait 0.5";

	static string Keys(Game g, string keys) => g.Do(keys.Split('|'));

	/// <summary>The world position printed by `show` for the object whose path ends with that name.</summary>
	static string Pos(string output, string name)
	{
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
		string o = a.Do("key c", "wait 0.5", "show LocalPlayer", "show Effect01(Clone)");
		Assert.Equal(Pos(o, "LocalPlayer"), Pos(o, "Effect01(Clone)"));
		Assert.Equal(Pos(o, "LocalPlayer"), Pos(b.Do("wait 0.5", "show Effect01(Clone)"), "Effect01(Clone)"));
		a.Do("key c", "wait 0.5");
		Assert.DoesNotContain("Effect01", b.Do("wait 0.5", "list Effect"));
		// 01Reg05: Alt+B gives 105, Alt+V gives 125; plain C (01) is not among its codes.
		b.Do("hold left alt", "key b", "key v", "release left alt", "key c", "wait 0.5");
		Assert.Equal("Effect105(Clone) Effect125(Clone)", string.Join(" ", a.Do("wait 0.5", "list Effect").Split('\n').Where(l => l.StartsWith("Effect"))));
		a.Do("key c", "wait 0.5");
		using Game c = new Game();
		c.EnterWorld("newbie", "newbie");
		o = c.Do("key c", "wait 1", "list Effect");
		Assert.Equal(3, o.Split('\n').Count(l => l.StartsWith("Effect")));
		a.Do("key m", "wait 0.5");
		o = c.Do("wait 0.5", "list Effect");
		Assert.DoesNotContain("Effect01", o);
		Assert.Contains("Effect105(Clone)", o);
		b.Send("quit");
		Assert.DoesNotContain("Effect", c.Do("wait 2", "list Effect"));
	}

	[Fact]
	public void RemovablesHideForEveryone()
	{
		using Game a = new Game(), b = new Game();
		a.EnterWorld("gm", "gm");
		Keys(a, Clean);
		b.EnterWorld("member", "member");
		a.Do("key [1]", "wait 0.5");
		Assert.DoesNotContain("Removable01", b.Do("wait 0.5", "list Removable"));
		a.Do("key [1]", "wait 0.5");
		Assert.Contains("Removable01", b.Do("wait 0.5", "list Removable"));
		a.Do("key [2]", "key [3]", "wait 0.5");
		// The member's rank holds no removable code.
		b.Do("key [5]", "wait 0.5");
		using Game c = new Game();
		c.EnterWorld("newbie", "newbie");
		string o = c.Do("wait 0.5", "list Removable");
		Assert.DoesNotContain("Removable02", o);
		Assert.DoesNotContain("Removable03", o);
		Assert.Contains("Removable05", o);
		a.Do("key [0]", "wait 0.5");
		Assert.Equal(10, c.Do("wait 0.5", "list Removable").Split('\n').Count(l => l.Contains("/Removable")));
	}

	[Fact]
	public void CleanUpKeysEmptyTheServerTables()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		Keys(a, Clean);
		// Stores a vessel position, then seat 05, effect 01, removable 01 and the aura.
		a.Do("click chair00", "hold up", "wait 0.2", "release up", "click GreatShuttle seat", "wait 0.3");
		string vessel = Pos(a.Do("show GreatVessel"), "GreatVessel");
		Assert.NotEqual("(-150, 5, 0)", vessel);
		a.Do("click chair05", "key c", "key [1]", "click Aura", "wait 0.5");
		Keys(a, "hold right alt|hold insert|key f3|key f4|release insert|release right alt|wait 0.5");
		string o;
		using (Game c = new Game())
		{
			c.EnterWorld("newbie", "newbie");
			o = c.Do("wait 1", "list Effect", "list Removable01", "list chair05/", "list 141", "show GreatVessel");
		}
		Assert.DoesNotContain("Effect01", o);
		Assert.Contains("Removable01", o);
		Assert.DoesNotContain("chair05/remote_", o);
		Assert.Contains("/141(Clone)", o);
		Assert.Equal(vessel, Pos(o, "GreatVessel"));
		Keys(a, "hold right alt|hold insert|key f2|key f5|release insert|release right alt|wait 0.5");
		using (Game c = new Game())
		{
			c.EnterWorld("newbie", "newbie");
			o = c.Do("wait 1", "list 141", "show GreatVessel");
		}
		Assert.DoesNotContain("141(Clone)", o);
		Assert.Equal("(-150, 5, 0)", Pos(o, "GreatVessel"));
		a.Do("key c", "key c", "key [1]", "key [1]", "wait 0.5");
		Keys(a, Clean);
		using (Game c = new Game())
		{
			c.EnterWorld("newbie", "newbie");
			o = c.Do("wait 1", "list Effect", "list Removable01");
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
		Assert.Contains("GreatVessel/chair05/LocalPlayer", a.Do("click chair05", "wait 0.3", "list LocalPlayer"));
		Assert.Contains("GreatVessel/chair05/remote_", b.Do("wait 0.5", "list remote_"));
		Assert.DoesNotContain("chair05/LocalPlayer", a.Do("click GreatShuttle seat", "wait 0.3", "list LocalPlayer"));
		Assert.DoesNotContain("chair05/remote_", b.Do("wait 0.5", "list remote_"));
		// Pilot: the vessel rides with A, at A and at B.
		string o = a.Do("click chair00", "hold up", "wait 0.3", "release up", "wait 0.5", "show GreatVessel");
		Assert.Contains("LocalPlayer/GreatVessel:", o);
		string at = Pos(o, "GreatVessel");
		Assert.NotEqual("(-150, 5, 0)", at);
		o = b.Do("wait 1", "show GreatVessel");
		Assert.Matches(@"remote_\d+/GreatVessel:", o);
		Assert.Equal(at, Pos(o, "GreatVessel"));
		// B sits on chair05; A quits while piloting: B stores the vessel where A left it.
		b.Do("click chair05", "wait 0.3");
		a.Send("quit");
		o = b.Do("wait 2", "show GreatVessel");
		Assert.StartsWith("GreatVessel:", o.Split('\n').First(l => l.Contains("GreatVessel:")));
		using Game c = new Game();
		c.EnterWorld("member", "member");
		o = c.Do("wait 1", "show GreatVessel", "list chair05/");
		Assert.Equal(Pos(b.Do("show GreatVessel"), "GreatVessel"), Pos(o, "GreatVessel"));
		Assert.Contains("GreatVessel/chair05/remote_", o);
	}

	[Fact]
	public void WalkingForwardThroughTheTriggers()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		string o = a.Do("hold up", "wait 0.8", "release up", "show LocalPlayer");
		Assert.Contains("OpenURL: http://fairies-island.example/shop", o);
		Assert.Contains("I play Foot-Sound", o);
		Assert.Contains("Base/LocalPlayer:", o);
		o = a.Do("hold up", "wait 0.6", "release up", "wait 1.5", "show LocalPlayer", "show MainCamera");
		Assert.Equal("(0, 1, 300)", Pos(o, "LocalPlayer"));
		Assert.Contains("clip FadeInOut", o);
	}

	[Fact]
	public void UrlKiosksAndVehicleSeat()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		string o = a.Do("hold down", "wait 0.4", "release down", "wait 1.5", "show LocalPlayer");
		Assert.Contains("OpenURL: http://fairies-island.example/temple", o);
		Assert.Equal("(0, 1, -300)", Pos(o, "LocalPlayer"));
		Assert.Contains("OpenURL: http://fairies-island.example/forum", a.Do("click OnMouseURL_Click"));
		o = a.Do("click OpenURL_Click", "wait 1.5", "show LocalPlayer");
		Assert.Contains("OpenURL: http://fairies-island.example/portal", o);
		Assert.Equal("(0, 1, 300)", Pos(o, "LocalPlayer"));
		o = a.Do("click VehicleSeat", "wait 0.2", "show Vehicle", "gui?");
		Assert.Contains("LocalPlayer/Vehicle:", o);
		Assert.Contains("button: Off Seat", o);
		o = a.Do("gui Off Seat", "wait 0.2", "show Vehicle", "gui?");
		Assert.Contains("\nVehicle:", o);
		Assert.DoesNotContain("Off Seat", o);
	}

	[Fact]
	public void VesselCarriesTheCargoAndChairsSit()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		Assert.Contains("clip sit", a.Do("click chair05", "wait 0.2", "show UnitaryM(Clone)"));
		a.Do("click GreatShuttle seat", "click chair00");
		Assert.DoesNotContain("LOCK", a.Do("wait 0.1", "gui?"));
		Assert.Contains("button: LOCK", a.Do("hold up", "wait 0.3", "release up", "wait 0.1", "gui?"));
		Assert.Contains("GreatVessel/Cargo:", a.Do("gui LOCK", "wait 0.2", "show Cargo"));
		Assert.Contains("\nCargo:", a.Do("gui UN LOCK", "wait 0.2", "show Cargo"));
	}

	[Fact]
	public void ShuttleLabelNamesItsOwner()
	{
		using Game a = new Game();
		a.EnterWorld("gm", "gm");
		Assert.Contains("text \"gm's Shuttle\"", a.Do("click Shuttle", "wait 5", "show OwnerLabel"));
	}
}
