// Stand-in for SmartFoxServer 2X, written for this project: the server core (connections, zone
// login, rooms, public and object messages, the UDP handshake). The zone extension's commands are
// in ZoneExtension.cs. All state is in memory; one lock serialises the handling of requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace SfsServer
{
	public partial class Server
	{
		public const string Zone = "Prepa_Monoscene_II";
		const string GuestPassword = "temporary_user";

		sealed class Account
		{
			public string Name, Password, Gender, AvTyp, LevelCode;
		}

		sealed class Session
		{
			public int Number;           // connection number, for the log
			public string Token;         // names the session in the UDP handshake
			public TcpClient Tcp;
			public StreamWriter Out;
			public int UserId;           // 0 until logged in
			public string Name;
			public Account Account;      // null for a guest
			public Room Room;
			public string LastAnim = "idle";

			public string Who { get { return UserId == 0 ? "#" + Number : "#" + Number + " " + Name + "(" + UserId + ")"; } }
		}

		sealed class Room
		{
			public int Id;
			public string Name;
			public readonly List<Session> Users = new List<Session>();
		}

		readonly int port;
		readonly string accountsPath;
		readonly object gate = new object();
		readonly List<Session> sessions = new List<Session>();
		readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		readonly List<Room> rooms = new List<Room>();
		TcpListener listener;
		UdpClient udp;
		volatile bool running;
		int nextSession = 1, nextUserId = 1, nextRoomId = 1;

		public Server(int port, string accountsPath)
		{
			this.port = port;
			this.accountsPath = accountsPath;
		}

		/// <summary>Loads the accounts and listens on 127.0.0.1 (TCP and UDP); returns once listening.</summary>
		public void Start()
		{
			LoadAccounts();
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
			running = true;
			new Thread(AcceptLoop) { IsBackground = true, Name = "SfsServer accept" }.Start();
			new Thread(UdpLoop) { IsBackground = true, Name = "SfsServer UDP" }.Start();
			Log("zone " + Zone + " listening on 127.0.0.1:" + port + " (TCP and UDP), " + accounts.Count + " accounts");
		}

		/// <summary>Closes the listeners and every connection.</summary>
		public void Stop()
		{
			if (!running) return;
			running = false;
			listener.Stop();
			udp.Close();
			lock (gate)
				foreach (Session s in sessions) s.Tcp.Close();
			Log("stopped");
		}

		static void Log(string line) { Console.WriteLine("[SfsServer] " + line); }

		void LoadAccounts()
		{
			if (!File.Exists(accountsPath))
			{
				Log("no accounts file at " + accountsPath);
				return;
			}
			foreach (string raw in File.ReadAllLines(accountsPath))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (f.Length < 4)
				{
					Log("accounts: line skipped: " + line);
					continue;
				}
				accounts[f[0]] = new Account { Name = f[0], Password = f[1], Gender = f[2], AvTyp = f[3], LevelCode = f.Length > 4 ? f[4] : "" };
			}
		}

		// ---------------------------------------------------------------- connections

		void AcceptLoop()
		{
			while (running)
			{
				TcpClient c;
				try { c = listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				c.NoDelay = true;
				Session s = new Session { Tcp = c, Token = Guid.NewGuid().ToString("N") };
				s.Out = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
				lock (gate)
				{
					s.Number = nextSession++;
					sessions.Add(s);
					Log(s.Who + " connected from " + c.Client.RemoteEndPoint);
					Send(s, new JsonObject { ["t"] = "hello", ["session"] = s.Token });
				}
				new Thread(() => Serve(s)) { IsBackground = true, Name = "SfsServer session" }.Start();
			}
		}

		void Serve(Session s)
		{
			try
			{
				StreamReader reader = new StreamReader(s.Tcp.GetStream(), new UTF8Encoding(false));
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					JsonObject m;
					try { m = JsonNode.Parse(line).AsObject(); }
					catch (Exception) { Log(s.Who + " sent a line that is not a JSON object, ignored: " + line); continue; }
					lock (gate) Handle(s, m);
				}
			}
			catch (Exception) { }
			lock (gate) Drop(s);
		}

		void Drop(Session s)
		{
			if (!sessions.Remove(s)) return;
			s.Tcp.Close();
			Log(s.Who + " disconnected");
			if (s.UserId != 0) LeaveZone(s);
		}

		void UdpLoop()
		{
			while (running)
			{
				IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
				byte[] data;
				try { data = udp.Receive(ref from); }
				catch (ObjectDisposedException) { return; }
				catch (SocketException) { if (!running) return; continue; }
				try
				{
					JsonNode m = JsonNode.Parse(Encoding.UTF8.GetString(data));
					string token = (string)m["session"];
					lock (gate)
					{
						Session s = sessions.FirstOrDefault(x => x.Token == token);
						if ((string)m["t"] != "udp" || s == null)
						{
							Log("UDP datagram from " + from + " names no session, no answer");
							continue;
						}
						Log(s.Who + " UDP handshake from " + from);
						byte[] reply = Encoding.UTF8.GetBytes(new JsonObject { ["t"] = "udp", ["session"] = token, ["ok"] = true }.ToJsonString());
						udp.Send(reply, reply.Length, from);
					}
				}
				catch (Exception e) { Log("UDP datagram from " + from + " not understood: " + e.Message); }
			}
		}

		/// <summary>
		/// Each message goes out as one line of JSON text, unlike SmartFoxServer 2X, whose socket
		/// protocol carries its objects in a binary form.
		/// </summary>
		static void Send(Session s, JsonObject m)
		{
			try { s.Out.WriteLine(m.ToJsonString()); }
			catch (Exception) { } // its reader thread drops the session
		}

		static JsonObject UserJson(Session s) { return new JsonObject { ["id"] = s.UserId, ["name"] = s.Name }; }
		static JsonObject RoomJson(Room r) { return new JsonObject { ["id"] = r.Id, ["name"] = r.Name }; }

		// ---------------------------------------------------------------- requests

		void Handle(Session s, JsonObject m)
		{
			string t = (string)m["t"];
			switch (t)
			{
				case "login":
					Log(s.Who + " login user=\"" + (string)m["user"] + "\" zone=" + (string)m["zone"]);
					Login(s, (string)m["user"] ?? "", (string)m["pass"] ?? "", (string)m["zone"]);
					break;
				case "logout":
					Log(s.Who + " logout");
					if (s.UserId != 0)
					{
						LeaveZone(s);
						s.UserId = 0;
						s.Name = null;
						s.Account = null;
					}
					Send(s, new JsonObject { ["t"] = "logout" });
					break;
				case "join":
					Log(s.Who + " join room \"" + (string)m["room"] + "\"");
					Join(s, (string)m["room"]);
					break;
				case "pub":
					Log(s.Who + " public message \"" + (string)m["msg"] + "\"");
					if (s.UserId == 0 || s.Room == null) { Log(s.Who + " is in no room, message dropped"); break; }
					JsonObject pub = new JsonObject { ["t"] = "pub", ["sender"] = UserJson(s), ["msg"] = (string)m["msg"], ["room"] = RoomJson(s.Room) };
					foreach (Session u in s.Room.Users) Send(u, (JsonObject)pub.DeepClone());
					break;
				case "obj":
					ObjectMessage(s, m);
					break;
				case "ext":
				{
					string cmd = (string)m["cmd"];
					Data d = Data.FromJson(m["data"]);
					Log(s.Who + " extension " + cmd + " " + d);
					if (s.UserId == 0) { Log(s.Who + " is not logged in, " + cmd + " ignored"); break; }
					Extension(s, cmd, d);
					break;
				}
				default:
					Log(s.Who + " unknown request ignored: " + m.ToJsonString());
					break;
			}
		}

		void Login(Session s, string name, string password, string zone)
		{
			if (s.UserId != 0) { LoginError(s, "You are already logged in as " + s.Name); return; }
			if (zone != Zone) { LoginError(s, "The zone '" + zone + "' does not exist"); return; }
			Account account = null;
			if (password != GuestPassword)
			{
				if (!accounts.TryGetValue(name, out account) || account.Password != password)
				{
					LoginError(s, "There is nobody with the username '" + name + "' and this password");
					return;
				}
			}
			s.UserId = nextUserId++;
			s.Name = name.Length > 0 ? name : "Guest#" + s.UserId;
			s.Account = account;
			s.LastAnim = "idle";
			Log(s.Who + " logged in " + (account == null ? "as a guest" : "(levelcode \"" + account.LevelCode + "\")"));
			Send(s, new JsonObject { ["t"] = "login", ["user"] = UserJson(s), ["data"] = AvatarData(s).ToJson() });
		}

		void LoginError(Session s, string message)
		{
			Log(s.Who + " login refused: " + message);
			Send(s, new JsonObject { ["t"] = "loginError", ["msg"] = message });
		}

		// GENDER, AV_TYP, LEVELCODE of the session's account; empty for a guest.
		static Data AvatarData(Session s)
		{
			Account a = s.Account;
			return new Data().Put("GENDER", a == null ? "" : a.Gender).Put("AV_TYP", a == null ? "" : a.AvTyp).Put("LEVELCODE", a == null ? "" : a.LevelCode);
		}

		void Join(Session s, string name)
		{
			if (s.UserId == 0) { Log(s.Who + " is not logged in, join ignored"); return; }
			if (s.Room != null && s.Room.Name == name) { Log(s.Who + " is already in room " + name); return; }
			Room room = rooms.FirstOrDefault(r => r.Name == name);
			// Joining a room name that does not exist creates the room here, unlike SmartFoxServer
			// 2X, where a join request for a missing room fails with an error and rooms are made
			// by a separate create request.
			if (room == null)
			{
				room = new Room { Id = nextRoomId++, Name = name };
				rooms.Add(room);
				Log("room " + room.Id + " \"" + name + "\" created");
			}
			LeaveRoom(s);
			room.Users.Add(s);
			s.Room = room;
			Log(s.Who + " joined room " + room.Id + " \"" + name + "\" (" + room.Users.Count + " users)");
			JsonArray users = new JsonArray();
			foreach (Session u in room.Users) users.Add(UserJson(u));
			Send(s, new JsonObject { ["t"] = "join", ["room"] = RoomJson(room), ["users"] = users });
			foreach (Session u in room.Users)
				if (u != s) Send(u, new JsonObject { ["t"] = "enter", ["user"] = UserJson(s), ["room"] = RoomJson(room) });
		}

		void LeaveRoom(Session s)
		{
			Room room = s.Room;
			if (room == null) return;
			room.Users.Remove(s);
			s.Room = null;
			Log(s.Who + " left room " + room.Id + " \"" + room.Name + "\"");
			foreach (Session u in room.Users)
				Send(u, new JsonObject { ["t"] = "exit", ["user"] = UserJson(s), ["room"] = RoomJson(room) });
		}

		// On logout or disconnection: out of the room, and the user's session data is dropped.
		void LeaveZone(Session s)
		{
			LeaveRoom(s);
			ForgetUser(s.UserId);
		}

		// To the listed recipients in the sender's room, or with none listed to the others there.
		void ObjectMessage(Session s, JsonObject m)
		{
			Data d = Data.FromJson(m["data"]);
			List<int> to = new List<int>();
			if (m["to"] != null)
				foreach (JsonNode n in m["to"].AsArray()) to.Add((int)n);
			Log(s.Who + " object message " + d + " to " + (to.Count == 0 ? "the room" : "users " + string.Join(",", to)));
			if (s.UserId == 0 || s.Room == null) { Log(s.Who + " is in no room, message dropped"); return; }
			foreach (Session u in s.Room.Users)
			{
				if (to.Count == 0 ? u == s : !to.Contains(u.UserId)) continue;
				Send(u, new JsonObject { ["t"] = "obj", ["sender"] = UserJson(s), ["data"] = d.ToJson() });
			}
		}
	}
}
