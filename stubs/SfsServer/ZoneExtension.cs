// Stand-in for SmartFoxServer 2X, written for this project: the game's zone extension, i.e. the
// extension commands of the zone Prepa_Monoscene_II (the table of DESIGN.md, section 3).
// Field names and types follow the scripts in src/ that send each request and read each reply.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace SfsServer
{
	public partial class Server
	{
		static readonly string[] Pose = { "x", "y", "z", "t", "u", "v", "w" };
		static readonly string[] LinkedPose = { "X", "Y", "Z", "T", "U", "V", "W" };

		sealed class Item
		{
			public int OwnerId;
			public string OwnerName, Effect;
			public float[] Pose;
		}

		sealed class Spell
		{
			public int OwnerId, Linked;
			public string OwnerName, Effect, Destinary, LevelCode, LastAnim = "";
			public float[] Pose;     // from SpSt
		}

		readonly List<Item> items = new List<Item>();                   // effects dropped with keys
		readonly List<Spell> spells = new List<Spell>();                // personal spells (aura, ray, shuttle, robot)
		readonly List<string> removed = new List<string>();             // removed scene elements
		readonly List<KeyValuePair<string, int>> seats = new List<KeyValuePair<string, int>>(); // vessel seat -> user id
		readonly Dictionary<int, int> obe = new Dictionary<int, int>(); // user id -> onOf, users in out-of-body mode
		Data vessel;                                                    // last VesPo received

		void Extension(Session s, string cmd, Data d)
		{
			switch (cmd)
			{
				case "CSc": // the room is named after the scene
				{
					string scene = d.Str("scene");
					Reply(s, "CSc", new Data().Put("room", scene).Put("scene", scene));
					break;
				}
				case "nwLg":
				{
					string name = d.Str("username") ?? "";
					if (name.Length == 0 || accounts.ContainsKey(name))
					{
						Log("account \"" + name + "\" refused: name empty or taken");
						Reply(s, "WrgUsr", new Data().Put("username", name));
						break;
					}
					accounts[name] = new Account { Name = name, Password = d.Str("password") ?? "", Gender = d.Str("gender") ?? "", AvTyp = d.Str("avatar") ?? "", LevelCode = d.Str("levelcode") ?? "" };
					Log("account \"" + name + "\" stored (gender " + d.Str("gender") + ", avatar " + d.Str("avatar") + ", levelcode \"" + d.Str("levelcode") + "\")");
					Reply(s, "GdUsr", new Data().Put("username", name));
					break;
				}
				case "loDa":
					Reply(s, "AvDa", AvatarData(s));
					break;
				case "RmPl":
				{
					List<Session> room = InRoom(s, true); // the sender too: its client counts the replies
					foreach (Session u in room)
					{
						Data a = AvatarData(u);
						Reply(s, "RmPl", new Data().Put("USERNAME", u.Name).Put("AV_TYP", a.Str("AV_TYP")).Put("GENDER", a.Str("GENDER"))
							.Put("LAST_ANIM", u.LastAnim).Put("SFS_ID", u.UserId).Put("Nb_RmPl", room.Count));
					}
					break;
				}
				case "RmDa":
				{
					Session u = User(d.Int("Remid"));
					if (u == null) { Log("RmDa: no user " + d.Int("Remid")); break; }
					Data a = AvatarData(u);
					Reply(s, "RmDa", new Data().Put("AV_TYP", a.Str("AV_TYP")).Put("GENDER", a.Str("GENDER")).Put("SFS_ID", u.UserId).Put("USERNAME", u.Name));
					break;
				}
				case "tr":
					ToRoom(s, "tr", d.Put("sid", s.UserId), false);
					break;
				case "an":
					s.LastAnim = d.Str("msg");
					ToRoom(s, "an", new Data().Put("sid", s.UserId).Put("msg", s.LastAnim), false);
					break;
				case "Ctr":
					foreach (Session u in sessions.Where(x => x.UserId != 0))
						Reply(s, "Cent", new Data().Put("name_p", u.Name).Put("id_p", u.UserId).Put("room", u.Room == null ? -1 : u.Room.Id));
					break;
				case "Src":
				{
					Session u = User(d.Int("pl_s"));
					if (u == null) { Log("Src: no user " + d.Int("pl_s")); break; }
					Log(s.Who + " summons " + u.Who);
					Reply(u, "Rctr", new Data().Put("x_c", d.Int("x_c")).Put("y_c", d.Int("y_c")).Put("z_c", d.Int("z_c"))
						.Put("pl_s", d.Int("pl_s")).Put("ct_room", d.Int("ct_r")).Put("toLevel", d.Int("toLvl")));
					break;
				}
				case "AdIt":
				{
					Item it = new Item { OwnerId = s.UserId, OwnerName = s.Name, Effect = d.Str("effect"), Pose = Pose.Select(d.Float).ToArray() };
					if (!d.Has("write") || d.Bool("write")) items.Add(it);
					ToRoom(s, "It", WithPose(new Data().Put("action", "Create").Put("effect", it.Effect), Pose, it.Pose).Put("sid", s.UserId).Put("snme", s.Name), true);
					break;
				}
				case "DlIt":
				{
					string effect = d.Str("effect");
					items.RemoveAll(i => i.OwnerId == s.UserId && i.Effect == effect);
					ToRoom(s, "DIt", new Data().Put("action", "Delete").Put("effect", effect).Put("sid", s.UserId).Put("snme", s.Name), true);
					break;
				}
				case "gtIt":
					foreach (Item i in items)
						Reply(s, "ItLi", WithPose(new Data().Put("effect", i.Effect), Pose, i.Pose).Put("user_id", i.OwnerId).Put("user_name", i.OwnerName));
					break;
				case "ClDB":
					items.RemoveAll(i => i.OwnerId == s.UserId);
					ToRoom(s, "Cln", new Data().Put("sid", s.UserId).Put("snme", s.Name), true);
					break;
				case "Out":
					ToRoom(s, "Out", new Data().Put("sid", s.UserId).Put("snme", s.Name), true);
					break;
				case "AdTSp":
				{
					Spell sp = new Spell { OwnerId = s.UserId, OwnerName = s.Name, Effect = d.Str("effect"), Linked = 0, Destinary = d.Str("destinary") ?? "", LevelCode = AvatarData(s).Str("LEVELCODE") };
					spells.RemoveAll(x => x.OwnerId == s.UserId && x.Effect == sp.Effect);
					spells.Add(sp);
					ToRoom(s, "Sp", new Data().Put("effect", sp.Effect).Put("sid", s.UserId).Put("snme", s.Name).Put("linked", 0)
						.Put("destinary", sp.Destinary).Put("levelcode", sp.LevelCode), true);
					break;
				}
				case "DlSp":
				{
					string effect = d.Str("effect");
					spells.RemoveAll(x => x.OwnerId == s.UserId && x.Effect == effect);
					ToRoom(s, "DSp", new Data().Put("effect", effect).Put("sid", s.UserId).Put("snme", s.Name), true);
					break;
				}
				case "GtSp":
					foreach (Spell sp in spells)
					{
						Data r = new Data().Put("effect", sp.Effect).Put("sid", sp.OwnerId).Put("snme", sp.OwnerName).Put("linked", sp.Linked)
							.Put("destinary", sp.Destinary == "" ? "z" : sp.Destinary).Put("levelcode", sp.LevelCode).Put("last_rb_anim", sp.LastAnim);
						// no target stored: "z", the client's mark for an untargeted spell (it parses anything else as a player id)
						if (sp.Linked == 2) WithPose(r, LinkedPose, sp.Pose ?? new float[7]);
						Reply(s, "SpLi", r);
					}
					break;
				case "SpSt":
				{
					Spell sp = OwnSpell(s, d.Str("spellCode"));
					if (sp == null) { Log("SpSt: " + s.Who + " has no spell " + d.Str("spellCode")); break; }
					sp.LastAnim = d.Str("anim") ?? "";
					sp.Linked = d.Int("link");
					sp.Pose = Pose.Select(d.Float).ToArray();
					break;
				}
				case "onSt":
				{
					int onOf = d.Int("onOf");
					Spell sp = OwnSpell(s, d.Str("spellCode"));
					if (onOf == 1 && sp != null) sp.Linked = 1;
					ToRoom(s, "OnSt", new Data().Put("sid", s.UserId).Put("onOf", onOf).Put("spellCode", d.Str("spellCode")), true);
					break;
				}
				case "SupR":
				{
					string remov = d.Str("remov");
					if (!removed.Contains(remov)) removed.Add(remov);
					ToRoom(s, "Supp", new Data().Put("remov", remov), true);
					break;
				}
				case "InsR":
				{
					string remov = d.Str("remov");
					if (remov == "00")
					{
						removed.Clear();
						ToRoom(s, "All1", new Data(), true);
					}
					else
					{
						removed.Remove(remov);
						ToRoom(s, "ReIn", new Data().Put("remov", remov), true);
					}
					break;
				}
				case "GtEl":
					foreach (string r in removed) Reply(s, "ElLi", new Data().Put("remov", r));
					break;
				case "LaPo":
					if (vessel != null) Reply(s, "VesPo", vessel);
					else Log("LaPo: no vessel position stored");
					break;
				case "GtSt":
					foreach (KeyValuePair<string, int> seat in seats)
						Reply(s, "StLi", new Data().Put("user_id", seat.Value.ToString()).Put("seat", seat.Key));
					break;
				case "UpSt":
				{
					string seat = d.Str("seat");
					seats.RemoveAll(x => x.Key == seat);
					seats.Add(new KeyValuePair<string, int>(seat, s.UserId));
					ToRoom(s, "UpSt", new Data().Put("seat", seat).Put("sid", s.UserId), true);
					break;
				}
				case "DlSt":
				{
					string seat = d.Str("seat");
					seats.RemoveAll(x => x.Key == seat);
					ToRoom(s, "DlSt", new Data().Put("sid", s.UserId).Put("seat", seat), true);
					break;
				}
				case "VesPo":
					vessel = new Data().Put("vesselId", d.Int("vesselId"));
					foreach (string k in Pose) vessel.Put(k, d.Float(k));
					break;
				case "ObOn":
				{
					int onOf = d.Int("onOf");
					if (onOf != 0) obe[s.UserId] = onOf; else obe.Remove(s.UserId);
					ToRoom(s, "ObOn", new Data().Put("sid", s.UserId).Put("onOf", onOf), false);
					break;
				}
				case "ObUp":
					foreach (KeyValuePair<int, int> o in obe) Reply(s, "ObOn", new Data().Put("sid", o.Key).Put("onOf", o.Value));
					break;
				case "rzup":
					spells.Clear();
					obe.Clear();
					foreach (Session u in sessions) u.LastAnim = "idle";
					Log("players' data cleared (spells, OBE, last animations)");
					break;
				case "rzgsi":
					items.Clear();
					removed.Clear();
					Log("scene inventory cleared (items, removed elements)");
					break;
				case "rzst":
					seats.Clear();
					Log("seats cleared");
					break;
				case "rzvp":
					vessel = null;
					Log("vessel position cleared");
					break;
				case "rzall":
					spells.Clear();
					obe.Clear();
					foreach (Session u in sessions) u.LastAnim = "idle";
					items.Clear();
					removed.Clear();
					seats.Clear();
					vessel = null;
					Log("all tables cleared");
					break;
				case "WGL": // keep-alive
					break;
				default:
					Log("unknown extension command " + cmd + " ignored");
					break;
			}
		}

		// A user's spells, seats and OBE state go with the user.
		void ForgetUser(int userId)
		{
			int n = spells.RemoveAll(x => x.OwnerId == userId) + seats.RemoveAll(x => x.Value == userId) + (obe.Remove(userId) ? 1 : 0);
			if (n > 0) Log("user " + userId + ": spells, seats and OBE state dropped");
		}

		Session User(int id) { return sessions.FirstOrDefault(x => x.UserId == id && id != 0); }

		Spell OwnSpell(Session s, string code) { return spells.FirstOrDefault(x => x.OwnerId == s.UserId && x.Effect == code); }

		static Data WithPose(Data d, string[] keys, float[] pose)
		{
			for (int i = 0; i < keys.Length; i++) d.Put(keys[i], pose[i]);
			return d;
		}

		// The sender's room (with or without the sender); only the sender when in no room.
		static List<Session> InRoom(Session s, bool withSender)
		{
			if (s.Room == null) return withSender ? new List<Session> { s } : new List<Session>();
			return s.Room.Users.Where(u => withSender || u != s).ToList();
		}

		void ToRoom(Session s, string cmd, Data d, bool withSender)
		{
			foreach (Session u in InRoom(s, withSender)) Reply(u, cmd, d);
		}

		static void Reply(Session to, string cmd, Data d)
		{
			Send(to, new JsonObject { ["t"] = "ext", ["cmd"] = cmd, ["data"] = d.ToJson() });
		}
	}
}
