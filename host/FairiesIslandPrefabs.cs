// The assets of the scene "FairiesIsland" that the scripts instantiate: the avatars, the spells,
// the effect emitters and the remote shuttle, laid out as their Unity prefabs would be.
using System.Reflection;
using UnityEngine;

static class FairiesIslandPrefabs
{
	/// <summary>The avatar models by their DB_DefineLocalPlayer_02 / DB_PlayerSpawnController_02 field.</summary>
	public static readonly string[] Avatars = { "unitaryM", "unitaryF", "allianceM", "allianceF", "guildeM", "guildeF", "tribeM", "tribeF", "hordM", "hordF" };

	static GameObject Prefab(string name, string tag)
	{
		return Build.Go(name, null, tag);
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static void Animated(GameObject go)
	{
		go.AddComponent<Animation>().defaultClip = "idle";
		go.AddComponent<SimpleMove06_Anims>();
		go.AddComponent<AnimationSynchronizer_02>();
	}

	/// <summary>The model the local player wears (named as its field, e.g. "allianceM"); its foot
	/// collider is the "groundPlane" that sets off the footstep sound trigger.</summary>
	public static GameObject LocalAvatar(string field)
	{
		GameObject av = Prefab(char.ToUpper(field[0]) + field.Substring(1), "localAvatar");
		Animated(av);
		av.AddComponent<AmISit>();
		GameObject foot = Build.Go("Foot", av, "groundPlane");
		foot.transform.localPosition = new Vector3(0, -0.9f, 0);
		Box(foot, new Vector3(0.3f, 0.2f, 0.3f), true);
		return EngineHost.AsPrefab(av);
	}

	/// <summary>Another player's avatar: "Body" is what OBE hides, "NameLabel" and "Bubble" show
	/// the player's name and chat.</summary>
	public static GameObject RemoteAvatar(string field)
	{
		GameObject av = Prefab(char.ToUpper(field[0]) + field.Substring(1) + "_Remote", "Humanoid");
		Animated(av);
		av.AddComponent<NetworkTransformReceiver>();
		RemotePlayerLabel label = av.AddComponent<RemotePlayerLabel>();
		Build.Go(av.name.Replace("_Remote", "_Mesh"), Build.Go("Body", av)); // the model's mesh, named after it
		GameObject name = Build.Go("NameLabel", av);
		name.transform.localPosition = new Vector3(0, 2.2f, 0);
		label.nameText = name.AddComponent<TextMesh>();
		GameObject bubble = Build.Go("Bubble", av);
		bubble.transform.localPosition = new Vector3(0, 2.8f, 0);
		label.bubbleText = bubble.AddComponent<TextMesh>();
		return EngineHost.AsPrefab(av);
	}

	/// <summary>A spell named by its code, with its owner.</summary>
	static GameObject Spell(string code, string tag)
	{
		GameObject go = Prefab(code, tag);
		go.AddComponent<MA_ShuttleOwner>();
		return go;
	}

	static GameObject Shuttle(string code)
	{
		GameObject sh = Spell(code, "myShuttle");
		GameObject seat = Build.Go("PilotSeat", sh, "pilotSeat");
		seat.transform.localPosition = new Vector3(0, 0.5f, 0);
		DB_SeatOnMyOwnShuttle pilot = seat.AddComponent<DB_SeatOnMyOwnShuttle>();
		// The player's own values (MAv_UniversalMove_01's), given back when he leaves the seat.
		pilot.speedOff = 100; pilot.rotateSpeedOff = 5; pilot.verticalMagOff = 10; pilot.gravityOff = 10; pilot.gravityFieldOff = true;
		Box(seat, Vector3.one, true);
		GameObject label = Build.Go("OwnerLabel", sh);
		label.transform.localPosition = new Vector3(0, 3f, 0);
		label.AddComponent<TextMesh>();
		label.AddComponent<DynamicOwnerLabel>().parentObject = sh.transform;
		return EngineHost.AsPrefab(sh);
	}

	static GameObject Robot(string code)
	{
		GameObject rb = Spell(code, "myRobot");
		rb.AddComponent<CharacterController>();
		MAv_UniversalMove_01 move = rb.AddComponent<MAv_UniversalMove_01>();
		move.inputcontroller = rb.AddComponent<InputInterfaceManager>();
		rb.AddComponent<NetworkTransformSender>();
		rb.AddComponent<NetworkTransformReceiver>();
		Animated(rb);
		GameObject bone = rb;
		foreach (string b in new[] { "Bip01", "Bip01 Pelvis", "Bip01 Spine", "Bip01 Spine1", "Bip01 Spine2", "Bip01 Spine3", "Bip01 Neck", "Bip01 Head" })
			bone = Build.Go(b, bone);
		bone.transform.localPosition = new Vector3(0, 4f, 0);
		GameObject seat = Build.Go("PilotSeat", bone, "pilotSeat");
		DB_SeatOnMyOwnRobot pilot = seat.AddComponent<DB_SeatOnMyOwnRobot>();
		pilot.speedOff = 100; pilot.rotateSpeedOff = 5; pilot.verticalMagOff = 10; pilot.gravityOff = 10; pilot.gravityFieldOff = true;
		Box(seat, Vector3.one, true);
		return EngineHost.AsPrefab(rb);
	}

	/// <summary>The spell prefabs of DB_PersonalSpells_03.</summary>
	public static void Spells(DB_PersonalSpells_03 spells)
	{
		spells.spell01 = EngineHost.AsPrefab(Spell("141", "AvSpell"));
		spells.spell02 = EngineHost.AsPrefab(Spell("150", "AvSpell"));
		spells.spell03 = Shuttle("151");
		spells.spell03_1 = Shuttle("151_1");
		spells.spell04 = Robot("152");
		spells.spell04_1 = Robot("152_1");
		spells.shuttleParticles = EngineHost.AsPrefab(Prefab("ShuttleParticles", null));
		spells.botParticles = EngineHost.AsPrefab(Prefab("BotParticles", null));
	}

	/// <summary>One emitter per "emitterNN" field, named "EffectNN" after its code.</summary>
	public static void Emitters(DB_MA_FugaceItems_02 items)
	{
		foreach (FieldInfo f in typeof(DB_MA_FugaceItems_02).GetFields())
			if (f.FieldType == typeof(GameObject) && f.Name.StartsWith("emitter"))
				f.SetValue(items, EngineHost.AsPrefab(Spell("Effect" + f.Name.Substring("emitter".Length), "Spell")));
	}

	public static GameObject RemoteShuttle()
	{
		return EngineHost.AsPrefab(Spell("RemoteShuttle", "RemoteShuttle"));
	}
}

/// <summary>Names a menu button clone after its entry ("Aura", "Dance 1", a player's name), so that
/// the host's commands reach it; Unity leaves every clone "&lt;template&gt;(Clone)".</summary>
class MenuButtonName : MonoBehaviour
{
	static readonly FieldInfo androidField = typeof(ButtonMenuController_Android).GetField("my_button", BindingFlags.Instance | BindingFlags.NonPublic);

	void LateUpdate()
	{
		if (!name.EndsWith("(Clone)")) return;
		ButtonMenuController pc = GetComponent<ButtonMenuController>();
		ButtonMenuController_Android android = GetComponent<ButtonMenuController_Android>();
		Button_menu pcEntry = pc != null ? pc.get_My_Button_menu() : null;
		Button_menu_Android androidEntry = android != null ? (Button_menu_Android)androidField.GetValue(android) : null;
		if (pcEntry != null) name = pcEntry.Name;
		else if (androidEntry != null) name = androidEntry.Name;
	}
}
