/*
 * Runs the game with the Android interface and checks its menu panel, joystick panel, speed
 * buttons and chat tab against the PC behaviour. Mobile starts a client with android set and logs
 * it in. Both classes here build their clients through Mobile. The tests expect the menu, joystick
 * and chat panels to be exclusive, and expect an open menu or chat to block walking. Colour and
 * sprite checks compare exact printed strings, so the RGBA constants must match the format `show`
 * prints.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;
using static World;

/// <summary>The mobile in-game interface (--android): menu, joystick panel, speed buttons, chat tab.</summary>
[Collection("server")]
public class Issue6_MobileTests
{
	/// <summary>
	/// The chat tab shows this colour after another player's message arrives, and White after the
	/// tab is clicked again.
	/// </summary>
	const string Orange = "RGBA(1.000, 0.640, 0.000, 1.000)";
	const string White = "RGBA(1.000, 1.000, 1.000, 1.000)";

	/// <summary>
	/// The caller owns the returned client and disposes it.
	/// </summary>
	internal static Game Mobile(string user, string password)
	{
		Game game = new Game(android: true);
		game.EnterWorld(user, password);
		return game;
	}

	/// <summary>
	/// The straight-line distance between the camera and the player, which changes when the camera
	/// zooms.
	/// </summary>
	static float CameraDistance(Game game)
	{
		return Distance(Pos(game.Do("show MainCamera")), Pos(game.Do("show LocalPlayer")));
	}

	[Fact]
	public void MenuButtonOpensTheMenuAndLocksTheMovement()
	{
		using Game a = Mobile("gm", "gm");
		// Opening the menu hides the joystick panel and shows the menu button with its pressed
		// sprite.
		string o = a.Do("click Button_menu_Android", "show PanelMenu_Android", "show PanelJoystick_Android", "show Button_menu_Android");
		Assert.Contains("PanelMenu_Android: active True", o);
		Assert.Contains("menuOpen True", o);
		Assert.Contains("PanelJoystick_Android: active False", o);
		Assert.Contains("sprite ui_bt_5_clicked", o);
		float[] start = Pos(a.Do("show LocalPlayer"));
		// With the menu open, holding up leaves the position exactly unchanged.
		Assert.Equal(start, Pos(a.Do("hold up", "wait 0.5", "release up", "wait 0.2", "show LocalPlayer")));
		// Closing the menu frees walking again: A moves more than 5 forward in z.
		o = a.Do("click Button_menu_Android", "show PanelMenu_Android");
		Assert.Contains("PanelMenu_Android: active False", o);
		Assert.True(Pos(a.Do("hold up", "wait 0.5", "release up", "show LocalPlayer"))[2] > start[2] + 5);
	}

	[Fact]
	public void CurrentMenuFollowsTheListsAndTheFrameHoldsSixButtons()
	{
		using Game a = Mobile("gm", "gm");
		string o = a.Do("click Button_menu_Android", "show MenuTitle_Android", "show Content_Android", "show MenuFrame_Android", "show Scrollview_Android");
		Assert.Contains("text \"Menu\"", o);
		// The main list has ten buttons, ending with Quit Game.
		Assert.Contains("Centralize, Robot, Shuttle, Player Anims, Aura, OBE, Time, Ray, Home, Quit Game", o);
		// eleven buttons, a 40-high template: the frame and the view hold six, the rest scrolls
		Assert.Contains("minHeight 282", o);
		// The expected sizes scale with the rows shown: 282 = 6 × 47 and 94 = 2 × 47 for
		// minHeight, and 360 = 6 × 60 and 120 = 2 × 60 for the frame.
		Assert.Contains("size (200, 360, 0)", o);
		// A sub-menu replaces the content, retitles the panel and ends with a Main Menu button
		// that leads back.
		o = a.Do("click Player Anims", "show MenuTitle_Android", "show Content_Android");
		Assert.Contains("text \"Player Anims\"", o);
		Assert.Contains("Cercle, Connect, Dance 1, Dance 2, Dance 3, Double Flip, Lotus, Sleep, Transat, Turn, Main Menu", o);
		// Quit Game asks first and offers Cancel and Confirm.
		o = a.Do("click Main Menu", "click Quit Game", "show MenuTitle_Android", "show Content_Android", "show MenuFrame_Android", "show Scrollview_Android");
		Assert.Contains("text \"Quit ?\"", o);
		Assert.Contains("children Button_Template_Android, Cancel, Confirm", o);
		Assert.Contains("minHeight 94", o);
		Assert.Contains("size (200, 120, 0)", o);
		// Cancel closes the whole panel, and reopening it starts again at the main menu.
		o = a.Do("click Cancel", "show PanelMenu_Android", "click Button_menu_Android", "show MenuTitle_Android");
		Assert.Contains("PanelMenu_Android: active False", o);
		Assert.Contains("text \"Menu\"", o);
		// Centralize waits for the player list. The pattern accepts any names, or none, before
		// Main Menu.
		o = a.Do("click Centralize", "wait 1", "show MenuTitle_Android", "show Content_Android");
		Assert.Contains("text \"Centralize\"", o);
		Assert.Matches("children Button_Template_Android, (.+, )?Main Menu\n", o);
		Assert.Contains("text \"Menu\"", a.Do("click Main Menu", "show MenuTitle_Android"));
	}

	[Fact]
	public void AnimAuraTimeAndHomeDoWhatThePcButtonsDo()
	{
		using Game a = Mobile("gm", "gm");
		// Picking an anim plays it on A's body and closes the menu, and Aura does the same.
		string o = a.Do("click Button_menu_Android", "click Player Anims", "click Lotus", "wait 0.2", "show PanelMenu_Android", "show UnitaryM(Clone)");
		Assert.Contains("PanelMenu_Android: active False", o);
		Assert.Contains("clip lotus", o);
		o = a.Do("click Button_menu_Android", "click Aura", "wait 1", "list 141", "show PanelMenu_Android");
		Assert.Contains("LocalPlayer/141(Clone)", o);
		Assert.Contains("PanelMenu_Android: active False", o);
		// Time leaves the menu open, so it can be pressed twice in one batch.
		o = a.Do("click Button_menu_Android", "click Time", "show MainCamera", "click Time", "show MainCamera", "show PanelMenu_Android");
		Assert.Contains("skybox Sky_Sunset", o);
		Assert.Contains("skybox Sky_Night", o);
		Assert.Contains("PanelMenu_Android: active True", o);
		// Home from the still-open menu takes the game master to (-30, 1, -10), as on PC.
		o = a.Do("click Home", "wait 1", "show LocalPlayer");
		Assert.Contains("position (-30, 1, -10)", o);
	}

	[Fact]
	public void RobotAndItsSeatButtonIgnoringTheSpeedButtons()
	{
		using Game a = Mobile("gm", "gm");
		// A reaches the seat by clicking PilotSeat in the world, as on PC.
		string o = a.Do("click Button_menu_Android", "click Robot", "wait 3", "click PilotSeat", "wait 0.2", "show LocalPlayer");
		Assert.Contains("/PilotSeat/LocalPlayer", o);
		// While A is seated, speed button 3 changes nothing: button 1 keeps the highlighted sprite
		// and no Vitesse3 clip plays.
		o = a.Do("click Button_joystick_Android", "click Button_Speed_3", "show Button_Speed_1", "show Button_Speed_3", "show LocalPlayer");
		Assert.Contains("Button_Speed_1: active True, tag Untagged\n  position (0, 0, 0), rotation (0, 0, 0)\n  button enabled True, interactable True\n  sprite ui_bt_5_clicked", o);
		Assert.DoesNotContain("Vitesse3", o);
		// While A is seated, "Robot seat" follows Robot in the menu. Using it returns LocalPlayer
		// to the root, and the entry then disappears.
		o = a.Do("click Button_menu_Android", "show Content_Android", "click Robot seat", "wait 0.2", "show LocalPlayer");
		Assert.Contains("Robot, Robot seat, Shuttle", o);
		Assert.Contains("\nLocalPlayer: active True", o);
		o = a.Do("click Button_menu_Android", "show Content_Android");
		Assert.Contains("Robot, Shuttle", o);
	}

	[Fact]
	public void ShuttleSeatAndGreatShuttleSeat()
	{
		using Game a = Mobile("gm", "gm");
		// Seating A in the shuttle adds "Shuttle seat" right after Shuttle in the menu.
		string o = a.Do("click Button_menu_Android", "click Shuttle", "wait 3", "click PilotSeat", "wait 0.2", "show LocalPlayer",
			"click Button_menu_Android", "show Content_Android");
		Assert.Contains("children UnitaryM(Clone), 151_1(Clone)", o);
		Assert.Contains("Shuttle, Shuttle seat, Player Anims", o);
		o = a.Do("click Shuttle seat", "wait 0.2", "show LocalPlayer", "click Button_menu_Android", "show Content_Android");
		Assert.DoesNotContain("151_1(Clone)", o);
		Assert.Contains("Shuttle, Player Anims", o);
		// Sitting on chair05 adds "GreatShuttle seat" before Player Anims, and using that entry
		// removes it again.
		o = a.Do("click Button_menu_Android", "click chair05", "wait 0.2", "show LocalPlayer", "click Button_menu_Android", "show Content_Android");
		Assert.Contains("GreatVessel/chair05/LocalPlayer", o);
		Assert.Contains("GreatShuttle seat, Player Anims", o);
		o = a.Do("click GreatShuttle seat", "wait 0.2", "show LocalPlayer", "click Button_menu_Android", "show Content_Android");
		Assert.Contains("\nLocalPlayer: active True", o);
		Assert.DoesNotContain("GreatShuttle seat,", o);
	}

	[Fact]
	public void ObeAndCentralizeReachTheOtherPlayer()
	{
		using Game a = Mobile("gm", "gm");
		using Game b = Mobile("reg", "reg");
		// B's name for A, which must exist before B's view of A can be checked.
		string remoteA = b.RemoteOf("gm");
		Assert.NotNull(remoteA);
		// After OBE, B still has A's Body, but shows it as inactive.
		a.Do("click Button_menu_Android", "click OBE", "wait 0.5");
		Assert.Contains(remoteA + "/Body: active False", b.Do("wait 0.5", "show " + remoteA + "/Body"));
		// A walks off first, so the summon target differs from the start.
		a.Do("hold up", "wait 0.3", "release up");
		float[] there = Pos(a.Do("show LocalPlayer"));
		string o = a.Do("click Button_menu_Android", "click Centralize", "wait 1", "show Content_Android");
		// Only reg is listed, because A is not offered in its own list.
		Assert.Contains("children Button_Template_Android, reg, Main Menu", o);
		a.Do("click reg", "wait 0.5");
		float[] moved = Pos(b.Do("wait 0.5", "show LocalPlayer"));
		// the summoner's place, give or take the random step of up to 3 the game adds
		Assert.True(Math.Abs(there[0] - moved[0]) < 4 && Math.Abs(there[2] - moved[2]) < 4, string.Join(",", moved));
	}

	[Fact]
	public void QuitGameAsksThenConfirmQuits()
	{
		using Game a = Mobile("gm", "gm");
		string o = a.Do("click Button_menu_Android", "click Quit Game", "show Content_Android");
		Assert.Contains("Cancel, Confirm", o);
		// Confirm quits the client, which HasExited reports straight away.
		a.Send("click Confirm");
		Assert.True(a.HasExited);
	}

	[Fact]
	public void SpeedButtonsHighlightOnlyThePressedOneAndCrossFade()
	{
		using Game a = Mobile("gm", "gm");
		// At the start, speed 1 plays clip Vitesse1 and its button shows the highlighted sprite.
		string o = a.Do("show LocalPlayer", "show Button_Speed_1");
		Assert.Contains("clip Vitesse1", o);
		Assert.Contains("sprite ui_bt_5_clicked", o);
		o = a.Do("click Button_Speed_3", "show LocalPlayer", "show Button_Speed_1", "show Button_Speed_2", "show Button_Speed_3", "show Button_Speed_4");
		Assert.Contains("clip Vitesse3", o);
		// Exactly one of the four buttons is highlighted, and it is button 3. `[^>]*` stops the
		// match at the next echoed command, so the sprite found belongs to that button's block.
		Assert.Single(Regex.Matches(o, "sprite ui_bt_5_clicked"));
		Assert.Matches("Button_Speed_3:[^>]*sprite ui_bt_5_clicked", o);
		o = a.Do("click Button_Speed_4", "show LocalPlayer", "show Button_Speed_3", "show Button_Speed_4");
		Assert.Contains("clip Vitesse4", o);
		// Pressing 4 returns button 3 to the plain sprite. The newline keeps "ui_bt_5" from
		// matching "ui_bt_5_clicked".
		Assert.Matches("Button_Speed_3:[^>]*sprite ui_bt_5\n", o);
		Assert.Matches("Button_Speed_4:[^>]*sprite ui_bt_5_clicked", o);
	}

	[Fact]
	public void JoystickUpAndDownThrustLikeSpaceAndX()
	{
		using Game a = Mobile("gm", "gm");
		float y0 = Pos(a.Do("show LocalPlayer"))[1];
		// Holding joystick up for 0.4 seconds must raise A by more than 2.
		float up = Pos(a.Do("press Button_Joystick_up", "wait 0.4", "show LocalPlayer"))[1] - y0;
		Assert.True(up > 2, "up " + up);
		// a short thrust falls back, as a short press of space does, and space rises as much
		Assert.Equal(y0, Pos(a.Do("unpress Button_Joystick_up", "wait 1.5", "show LocalPlayer"))[1], 1);
		float space = Pos(a.Do("hold space", "wait 0.4", "show LocalPlayer"))[1] - y0;
		// Precision 0 compares the two rises rounded to whole units.
		Assert.Equal(up, space, 0);
		a.Do("release space", "wait 1.5");
		// a long thrust switches gravity off: releasing stops the player where it is
		float y1 = Pos(a.Do("press Button_Joystick_up", "wait 1", "unpress Button_Joystick_up", "wait 0.1", "show LocalPlayer"))[1];
		// Half a second later the height is unchanged to one decimal place.
		Assert.Equal(y1, Pos(a.Do("wait 0.5", "show LocalPlayer"))[1], 1);
		// Holding down for 0.2 seconds must drop A by more than 1, and releasing it also holds the
		// height.
		float y2 = Pos(a.Do("press Button_Joystick_down", "wait 0.2", "show LocalPlayer"))[1];
		Assert.True(y2 < y1 - 1, y1 + " -> " + y2);
		float y3 = Pos(a.Do("unpress Button_Joystick_down", "wait 0.1", "show LocalPlayer"))[1];
		Assert.Equal(y3, Pos(a.Do("wait 0.5", "show LocalPlayer"))[1], 1);
	}

	[Fact]
	public void ZoomButtonsChangeTheCameraDistanceWhileHeld()
	{
		using Game a = Mobile("gm", "gm");
		// Zoom in held for 0.3 seconds must bring the camera more than 1 closer. Half a second
		// without a press must then change the distance by less than 0.05, so the zoom acts only
		// while held.
		float d0 = CameraDistance(a);
		a.Do("press Button_Joystick_zoom_in", "wait 0.3", "unpress Button_Joystick_zoom_in", "wait 1");
		float d1 = CameraDistance(a);
		a.Do("wait 0.5");
		float d2 = CameraDistance(a);
		// Zoom out held twice as long must end more than 1 farther away than d1. All assertions
		// run after every measurement.
		a.Do("press Button_Joystick_zoom_out", "wait 0.6", "unpress Button_Joystick_zoom_out", "wait 1");
		float d3 = CameraDistance(a);
		Assert.True(d1 < d0 - 1, d0 + " -> " + d1);
		Assert.True(Math.Abs(d2 - d1) < 0.05, d1 + " -> " + d2);
		Assert.True(d3 > d1 + 1, d1 + " -> " + d3);
	}

	[Fact]
	public void ChatTabSendAndTheOtherPlayersMessage()
	{
		using Game a = Mobile("gm", "gm");
		using Game b = Mobile("reg", "reg");
		string remoteB = a.RemoteOf("reg");
		Assert.NotNull(remoteB);
		// Opening chat from the open menu closes both the menu and the joystick panel and
		// highlights the tab.
		string o = a.Do("click Button_menu_Android", "click ChatTab_Android", "show ChatPanel_Android", "show PanelMenu_Android", "show PanelJoystick_Android", "show ChatTab_Android");
		Assert.Contains("panelOpen True", o);
		Assert.Contains("PanelMenu_Android: active False", o);
		Assert.Contains("PanelJoystick_Android: active False", o);
		Assert.Contains("sprite ui_bt_5_clicked", o);
		// Sending shows A's own line with "You" as the speaker, and empties the input.
		o = a.Do("type ChatInput_Android hello from A", "click ChatSend_Android", "wait 0.5", "show ChatText_Android", "show ChatInput_Android");
		Assert.Contains("<b>You : </b> hello from A", o);
		Assert.Contains("input \"\"", o);
		// B's panel starts closed, so its tab click opens the panel before B types.
		b.Do("click ChatTab_Android", "type ChatInput_Android hi from B", "click ChatSend_Android");
		// A reads the tab once shortly after B's message and again a second later, along with the
		// text and the bubble over B's remote.
		o = a.Do("wait 0.1", "show ChatTab_Android", "wait 1", "show ChatText_Android", "show ChatTab_Android", "show " + remoteB + "/Bubble");
		Assert.Contains("<b>reg : </b> hi from B", o);
		Assert.Contains("color " + Orange, o);
		Assert.Contains("text \"hi from B\"", o);
		// Clicking the tab again closes the panel and resets the tab's colour and sprite.
		o = a.Do("click ChatTab_Android", "show ChatPanel_Android", "show ChatTab_Android");
		Assert.Contains("panelOpen False", o);
		Assert.Contains("color " + White, o);
		Assert.Contains("sprite ui_bt_5\n", o);
	}
}

/// <summary>The rules the mobile interface rests on: ranks, exclusive panels, the robot's anims, empty chat.</summary>
[Collection("server")]
public class Issue6_MobileRuleTests
{
	[Fact]
	public void MainMenuFollowsTheRankAndTheRightsStillApply()
	{
		// Reg's menu lacks Robot and Ray, as on PC.
		using (Game reg = Issue6_MobileTests.Mobile("reg", "reg"))
		{
			Assert.Contains("children Button_Template_Android, Centralize, Shuttle, Player Anims, Aura, OBE, Time, Home, Quit Game",
				reg.Do("click Button_menu_Android", "show Content_Android"));
		}
		using Game member = Issue6_MobileTests.Mobile("member", "member");
		// Member's menu also lacks Centralize, and Aura still works for a member.
		string o = member.Do("click Button_menu_Android", "show Content_Android", "click Shuttle", "wait 3", "list 151",
			"click Button_menu_Android", "click Aura", "wait 1", "list 141");
		Assert.Contains("children Button_Template_Android, Shuttle, Player Anims, Aura, OBE, Time, Home, Quit Game", o);
		Assert.DoesNotContain("151(Clone)", o);
		Assert.Contains("LocalPlayer/141(Clone)", o);
	}

	[Fact]
	public void PanelsStayExclusiveAndTheLockFollowsChatOrMenu()
	{
		using Game a = Issue6_MobileTests.Mobile("gm", "gm");
		// Opening the menu while chat is open closes the chat.
		string o = a.Do("click ChatTab_Android", "click Button_menu_Android", "show ChatPanel_Android", "show PanelMenu_Android");
		Assert.Contains("panelOpen False", o);
		Assert.Contains("PanelMenu_Android: active True", o);
		// The joystick button swaps the menu for the joystick panel and frees walking: the start
		// position (-20, 1, 0) appears before the walk.
		o = a.Do("click Button_joystick_Android", "show PanelMenu_Android", "show PanelJoystick_Android", "show LocalPlayer",
			"hold up", "wait 0.3", "release up", "show LocalPlayer");
		Assert.Contains("PanelMenu_Android: active False", o);
		Assert.Contains("PanelJoystick_Android: active True", o);
		Assert.Contains("position (-20, 1, 0)", o);
		// The text after the echoed "release up" must not hold the start position, so A has moved.
		Assert.DoesNotContain("position (-20, 1, 0)", o.Substring(o.IndexOf("release up")));
		// the chat locks too, and an empty message sends nothing
		o = a.Do("click ChatTab_Android", "show PanelJoystick_Android");
		Assert.Contains("PanelJoystick_Android: active False", o);
		// With chat open, holding up leaves the position unchanged.
		float[] here = Pos(a.Do("show LocalPlayer"));
		Assert.Equal(here, Pos(a.Do("hold up", "wait 0.3", "release up", "show LocalPlayer")));
		Assert.Contains("text \"\"", a.Do("click ChatSend_Android", "wait 0.5", "show ChatText_Android"));
	}

	[Fact]
	public void AnimsMenuShowsJumpAndWaveOnlyInTheRobot()
	{
		using Game a = Issue6_MobileTests.Mobile("gm", "gm");
		// Seated in the robot, the anims list is titled "Robot Anims", adds Jump after Lotus, and
		// ends with Wave.
		string o = a.Do("click Button_menu_Android", "click Robot", "wait 3", "click PilotSeat", "wait 0.2",
			"click Button_menu_Android", "click Player Anims", "show MenuTitle_Android", "show Content_Android");
		Assert.Contains("text \"Robot Anims\"", o);
		Assert.Contains("Double Flip, Lotus, Jump, Sleep, Transat, Turn, Wave, Main Menu", o);
		// After "Robot seat", the player's list returns without Jump and Wave.
		o = a.Do("click Main Menu", "click Robot seat", "wait 0.2", "click Button_menu_Android", "click Player Anims", "show MenuTitle_Android", "show Content_Android");
		Assert.Contains("text \"Player Anims\"", o);
		Assert.Contains("Double Flip, Lotus, Sleep, Transat, Turn, Main Menu", o);
	}
}
