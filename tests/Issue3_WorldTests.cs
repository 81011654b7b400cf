/*
 * Drives one or two host processes against the shared loopback server and checks the world scene:
 * where the local avatar spawns, how it moves, which clip its model plays, how far the follow
 * camera stays, how other players appear, move and leave, and how both chat interfaces behave.
 * Each test starts its own Game processes and disposes them when it ends. Results are read from
 * the text the host prints for show, list and gui? commands: Clip takes the clip name, RemoteIds
 * the remote object numbers, and Pos the position. Two-player tests enter the first player before
 * the second, so the first can pick out the newcomer by comparing remote ids taken before and
 * after.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static World;

[Collection("server")]
public class Issue3_WorldTests
{
	// reg: female alliance (B); member: male guild (C)
	const string Model = "AllianceF(Clone)";

	/// <summary>
	/// Takes the first run of non-space characters after "clip " in the show answer. An object with
	/// no such line gives an empty string, so the Assert.Equal calls fail instead of throwing.
	/// </summary>
	static string Clip(Game game, string obj) => Regex.Match(game.Do("show " + obj), @"clip (\S*)").Groups[1].Value;

	/// <summary>
	/// Multiline lets ^ and $ match at each printed line, so only lines that are exactly remote_
	/// plus digits count, and child paths such as remote_7/NameLabel are skipped.
	/// </summary>
	static int[] RemoteIds(Game game) =>
		Regex.Matches(game.Do("list remote_"), @"^remote_(\d+)$", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value)).ToArray();

	/// <summary>The id of the player who entered second, as the first sees it.</summary>
	static int OtherId(Game first, int[] before)
	{
		// The wait gives the first game time to receive the newcomer. Single throws unless exactly
		// one id is new, so it fails both when the newcomer is missing and when more than one
		// appeared.
		first.Do("wait 1");
		return RemoteIds(first).Single(id => !before.Contains(id));
	}

	[Fact]
	public void OwnAvatarAtItsFactionSpawnPoint()
	{
		using Game game = new Game();
		// A fresh ten-character name gives every run a new account, so creating it cannot clash
		// with one the server already holds.
		string name = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
		game.Do("click Connect", "wait 1", "click CreateAdvanced", "wait 1", "type usernameField_1 " + name, "type passwordField_1 pw", // male is the default
			"click isTribe_1", "click Create_1", "wait 1", "click ImmediateLogin_1");
		game.WaitForAvatar();
		string o = game.Do("show LocalPlayer");
		Assert.Contains("children TribeM(Clone)", o);
		// The tribe spawn allows three x values, while height 1 and z 0 are fixed.
		Assert.Contains(Pos(o)[0], new[] { 38f, 40f, 42f });
		Assert.Equal(new[] { 1f, 0f }, Pos(o).Skip(1));
		// The model stands on the player, not where the player stood before the spawn.
		Assert.Equal(Pos(o), Pos(game.Do("show LocalPlayer/TribeM(Clone)")));
		Assert.Equal("idle", Clip(game, "TribeM(Clone)"));
	}

	[Fact]
	public void UpWalksAndRunsAfterF2()
	{
		using Game game = new Game();
		game.EnterWorld("reg", "reg");
		float z = Pos(game.Do("show LocalPlayer"))[2];
		game.Do("hold up", "wait 0.1");
		Assert.Equal("walk", Clip(game, Model));
		// Up moves the avatar along +z, so z must grow by more than 5 while the key is held.
		Assert.True(Pos(game.Do("show LocalPlayer"))[2] > z + 5);
		game.Do("release up", "wait 0.1");
		Assert.Equal("idle", Clip(game, Model));
		// Pressing F2 before holding up turns the same key from a walk into a run.
		game.Do("key f2", "hold up", "wait 0.1");
		Assert.Equal("run", Clip(game, Model));
	}

	[Fact]
	public void SpaceThrustsUpAndFlies()
	{
		using Game game = new Game();
		game.EnterWorld("reg", "reg");
		game.Do("hold space", "wait 0.2");
		Assert.Equal("flyidle", Clip(game, Model));
		// Height rises above 2 while space is held. After both keys are released, three seconds
		// bring it back to the ground height of 1 and the clip back to idle.
		Assert.True(Pos(game.Do("show LocalPlayer"))[1] > 2);
		game.Do("hold up", "wait 0.1");
		Assert.Equal("fly", Clip(game, Model));
		game.Do("release up", "release space", "wait 3");
		Assert.Equal(1f, Pos(game.Do("show LocalPlayer"))[1]);
		Assert.Equal("idle", Clip(game, Model));
	}

	[Fact]
	public void XSitsInLotusAndF1ToF4CrossFadeVitesse()
	{
		using Game game = new Game();
		game.EnterWorld("reg", "reg");
		game.Do("key x", "wait 0.1");
		Assert.Equal("lotus", Clip(game, Model));
		for (int i = 1; i <= 4; i++)
		{
			game.Do("key f" + i);
			// The Vitesse clips are read from LocalPlayer itself, not from the model child that
			// the movement clips are read from.
			Assert.Equal("Vitesse" + i, Clip(game, "LocalPlayer"));
		}
	}

	[Fact]
	public void LotusNeedsNoRightShiftAndEndsWhenMoving()
	{
		using Game game = new Game();
		game.EnterWorld("reg", "reg");
		// Pressing X while right shift is held must not start the lotus pose, so the clip stays
		// idle.
		game.Do("hold right shift", "key x", "release right shift", "wait 0.1");
		Assert.Equal("idle", Clip(game, Model));
		game.Do("key x", "wait 0.5");
		Assert.Equal("lotus", Clip(game, Model));
		game.Do("hold up", "wait 0.1");
		Assert.Equal("walk", Clip(game, Model));
	}

	[Fact]
	public void CameraFollowsAboveBehindAndZoomsWithinLimits()
	{
		using Game game = new Game();
		game.EnterWorld("reg", "reg");
		// Gap measures from the camera to a point 3 above the player. The default is 9, one scroll
		// up gives the minimum of 0.6 and one scroll down the maximum of 100. Assert.Equal with
		// precision 1 compares the values after rounding to one decimal place.
		float Gap() => Distance(Pos(game.Do("show MainCamera")), Pos(game.Do("show LocalPlayer")).Select((v, i) => i == 1 ? v + 3 : v).ToArray());
		Assert.Equal(9f, Gap(), 1);
		game.Do("hold up", "wait 0.2", "release up", "wait 0.1");
		Assert.Equal(9f, Gap(), 1);
		// A camera z above 0 after walking forward shows that the camera moved with the player.
		Assert.True(Pos(game.Do("show MainCamera"))[2] > 0);
		game.Do("axis Mouse ScrollWheel 1", "wait 0.5");
		Assert.Equal(0.6f, Gap(), 1);
		game.Do("axis Mouse ScrollWheel -1", "wait 0.5");
		Assert.Equal(100f, Gap(), 1);
	}

	[Fact]
	public void SecondPlayerAppearsMovesAnimatesAndLeaves()
	{
		using Game first = new Game(), second = new Game();
		first.EnterWorld("reg", "reg");
		int[] before = RemoteIds(first);
		second.EnterWorld("member", "member");
		int id = OtherId(first, before);
		string remote = "remote_" + id;
		// The member account's guild model shows as GuildeM_Mesh under the remote's Body, and its
		// name label carries the account name.
		Assert.Contains(remote + "/Body/GuildeM_Mesh", first.Do("list _Mesh"));
		Assert.Contains("text \"member\"", first.Do("show " + remote + "/NameLabel"));
		Assert.Equal("idle", Clip(first, remote));

		float[] start = Pos(first.Do("show " + remote));
		second.Do("hold up", "wait 0.2");
		// Remote updates reach the first game with a delay, so each check on the remote waits a
		// second first.
		first.Do("wait 1");
		Assert.Equal("walk", Clip(first, remote));
		Assert.True(Pos(first.Do("show " + remote))[2] > start[2] + 10);
		float[] there = Pos(second.Do("release up", "wait 0.5", "show LocalPlayer"));
		first.Do("wait 1");
		// Once the second player stops, the first game must place the remote within 0.1 of where
		// the second game reports itself.
		Assert.True(Distance(there, Pos(first.Do("show " + remote))) < 0.1f);
		Assert.Equal("idle", Clip(first, remote));

		second.Send("quit");
		// HasExited waits up to three seconds for the process to end after quit.
		Assert.True(second.HasExited);
		first.Do("wait 1");
		Assert.DoesNotContain(id, RemoteIds(first));
	}

	[Fact]
	public void NewcomerSeesThosePresentWithTheirLastAnimation()
	{
		using Game first = new Game(), second = new Game();
		first.EnterWorld("reg", "reg");
		// The first player sits in lotus before the second enters, so the newcomer must receive
		// the current clip and position, not only later changes.
		first.Do("key x", "wait 0.5");
		float[] there = Pos(first.Do("show LocalPlayer"));
		second.EnterWorld("member", "member");
		first.Do("wait 0.5");
		string remote = second.RemoteOf("reg");
		Assert.Equal("lotus", Clip(second, remote));
		Assert.Contains("text \"reg\"", second.Do("show " + remote + "/NameLabel"));
		Assert.True(Distance(there, Pos(second.Do("show " + remote))) < 0.1f);
	}

	[Fact]
	public void ChatPanelTalksToBothPlayers()
	{
		using Game first = new Game(), second = new Game();
		first.EnterWorld("reg", "reg");
		second.EnterWorld("member", "member");
		string o = first.Do("click Chat", "wait 0.1", "list Panel_Chat");
		Assert.Contains("Panel_interface_PC_WebGL/Panel_Chat", o);
		// With the panel open, return focuses the chat input, so the avatar must not move after up
		// is released.
		float[] at = Pos(first.Do("key return", "hold up", "wait 0.2", "release up", "show LocalPlayer"));
		Assert.Equal(at, Pos(first.Do("wait 0.1", "show LocalPlayer")));
		first.Do("type ChatInput hello all", "key return", "wait 1");
		Assert.Contains("You : </color></b> hello all", first.Do("show ChatText"));
		second.Do("wait 1");
		Assert.Contains("reg : </color></b> hello all", second.Do("show ChatText"));
		// The Chat button label turns orange for the receiver, who never opened the panel, and
		// stays white for the sender.
		Assert.Contains("color (1, 0.64, 0)", second.Do("show InterfaceCanvas/Panel_interface_PC_WebGL/Panel_MenuMain/Chat/Text"));
		Assert.Contains("color (1, 1, 1)", first.Do("show InterfaceCanvas/Panel_interface_PC_WebGL/Panel_MenuMain/Chat/Text"));
	}

	[Fact]
	public void ChatEnterNeedsTheOpenPanelAndSendsNoEmptyLine()
	{
		using Game game = new Game();
		game.EnterWorld("reg", "reg");
		// With the panel closed, return does not take the keys, so up still walks more than 5
		// along z.
		float z = Pos(game.Do("key return", "hold up", "wait 0.1", "release up", "show LocalPlayer"))[2];
		Assert.True(z > 5);
		// Two returns with an empty input must leave the chat text empty, so no blank line is
		// sent.
		game.Do("click Chat", "wait 0.1", "key return", "key return", "wait 1");
		Assert.Contains("text \"\"", game.Do("show ChatText"));
		// After return and a second click on Chat, up must move the avatar again.
		game.Do("key return", "click Chat", "hold up", "wait 0.1", "release up");
		Assert.True(Pos(game.Do("show LocalPlayer"))[2] > z + 5);
	}

	[Fact]
	public void ImguiChatWindowSendsOnEnterAndCtrlAltHidesTheButtons()
	{
		using Game game = new Game();
		game.EnterWorld("reg", "reg");
		// gui? lists the immediate-mode controls the host draws.
		Assert.Contains("button: Chat On", game.Do("gui?"));
		string o = game.Do("gui Chat On", "wait 0.1", "gui?");
		Assert.Contains("window: Chat", o);
		Assert.Contains("button: Chat Off", o);
		float[] at = Pos(game.Do("key return", "wait 0.1", "show LocalPlayer"));
		// With the window open, return keeps up from moving the avatar, so both positions are
		// equal.
		Assert.Equal(at, Pos(game.Do("hold up", "wait 0.1", "release up", "show LocalPlayer")));
		// guitype fills the window's text field. The sent line then appears in the window under
		// the account name and in the uGUI chat text as "You".
		o = game.Do("guitype hi there", "wait 0.1", "key return", "wait 1", "gui?", "show ChatText");
		Assert.Contains("label: reg: hi there", o);
		Assert.Contains("You : </color></b> hi there", o);
		// Left alt alone keeps the buttons visible. Ctrl held with left alt hides them, and a
		// second ctrl and alt brings them back.
		Assert.Contains("button: Chat Off", game.Do("key left alt", "wait 0.1", "gui?"));
		Assert.DoesNotContain("button: Chat", game.Do("hold left ctrl", "key left alt", "release left ctrl", "wait 0.1", "gui?"));
		Assert.Contains("button: Chat Off", game.Do("hold left ctrl", "key left alt", "release left ctrl", "wait 0.1", "gui?"));
	}
}
