// Replacement of the SmartFoxServer 2X client API (class Sfs2X.SmartFox), written for this project
// from the calls in src/. One TCP connection carries one JSON object a line each way; a background
// thread reads the lines into a queue, and ProcessEvents turns them into events on the caller's
// thread, so the client's state (MySelf, rooms, users) only changes there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
	public class SmartFox
	{
		const int UdpTimeoutMs = 3000;

		readonly object sync = new object();
		readonly object writeLock = new object();
		readonly Queue<object> queue = new Queue<object>(); // a JsonObject from the server or a ready event
		readonly Queue<object> ready = new Queue<object>(); // what arrived before the last ProcessEvents began
		int roundFrame = -1;                                  // the engine's frame of the last round
		readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
		readonly Dictionary<int, User> users = new Dictionary<int, User>();
		readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();

		TcpClient tcp;
		StreamWriter writer;
		int generation;      // bumped when a connection ends, so a late reader cannot end the next one
		bool connecting;
		volatile bool connected;
		string session;      // named by the server on connection, sent back in the UDP handshake

		public SmartFox()
		{
			ThreadSafeMode = true;
			UserManager = new UserManager();
		}

		/// <summary>Kept for the callers: events are dispatched from ProcessEvents whatever its value.</summary>
		public bool ThreadSafeMode { get; set; }
		public bool IsConnected { get { return connected; } }
		public User MySelf { get; private set; }
		public Room LastJoinedRoom { get; private set; }
		public UserManager UserManager { get; private set; }
		internal string Zone { get; private set; }

		public void AddEventListener(string eventType, EventListenerDelegate listener)
		{
			List<EventListenerDelegate> list;
			if (!listeners.TryGetValue(eventType, out list)) listeners[eventType] = list = new List<EventListenerDelegate>();
			if (!list.Contains(listener)) list.Add(listener);
		}

		public void RemoveEventListener(string eventType, EventListenerDelegate listener)
		{
			List<EventListenerDelegate> list;
			if (listeners.TryGetValue(eventType, out list)) list.Remove(listener);
		}

		public void RemoveAllEventListeners()
		{
			foreach (List<EventListenerDelegate> list in listeners.Values) list.Clear();
			listeners.Clear();
		}

		/// <summary>Connects in the background; the outcome comes as a CONNECTION event.</summary>
		public void Connect(ConfigData cfg)
		{
			int gen;
			lock (sync)
			{
				if (connected || connecting) return;
				connecting = true;
				gen = generation;
			}
			Zone = cfg.Zone;
			string host = cfg.Host;
			int port = cfg.Port;
			Thread t = new Thread(() => Run(host, port, gen)) { IsBackground = true, Name = "Sfs2X reader" };
			t.Start();
		}

		/// <summary>Closes the connection; a CONNECTION_LOST event with reason MANUAL follows.</summary>
		public void Disconnect()
		{
			int gen;
			lock (sync) gen = generation;
			End(gen, ClientDisconnectionReason.MANUAL);
		}

		public void Send(BaseRequest request)
		{
			StreamWriter w;
			lock (sync) w = connected ? writer : null;
			if (w == null) return;
			string line = request.ToMessage(this).ToJsonString();
			lock (writeLock)
			{
				try { w.WriteLine(line); }
				catch (Exception) { } // the reader thread reports the loss
			}
		}

		/// <summary>
		/// Sends one datagram naming this session to host:port and waits a short time for the
		/// server's answer; UDP_INIT tells whether it came.
		/// </summary>
		public void InitUDP(string host, int port)
		{
			string s;
			lock (sync) s = session;
			Thread t = new Thread(() =>
			{
				bool ok = false;
				try
				{
					using (UdpClient udp = new UdpClient())
					{
						udp.Client.ReceiveTimeout = UdpTimeoutMs;
						udp.Connect(host, port);
						byte[] hello = Encoding.UTF8.GetBytes(new JsonObject { ["t"] = "udp", ["session"] = s }.ToJsonString());
						udp.Send(hello, hello.Length);
						IPEndPoint from = null;
						JsonNode reply = JsonNode.Parse(Encoding.UTF8.GetString(udp.Receive(ref from)));
						ok = s != null && (string)reply["t"] == "udp" && (string)reply["session"] == s && (bool)reply["ok"];
					}
				}
				catch (Exception) { }
				Enqueue(Event(SFSEvent.UDP_INIT, "success", ok));
			}) { IsBackground = true, Name = "Sfs2X UDP" };
			t.Start();
		}

		/// <summary>Dispatches, on the calling thread, the events that had arrived before the previous
		/// call began: as over a real network, no answer to a request sent from a handler comes back
		/// within the same round of calls (a frame of the game: under the engine, only the first call
		/// of a frame moves on, since the login scene pumps the client three times a frame).</summary>
		public void ProcessEvents()
		{
			object[] items = new object[0];
			int frame = UnityEngine.Time.frameCount;
			lock (sync)
			{
				if (frame == 0 || frame != roundFrame)
				{
					roundFrame = frame;
					items = ready.ToArray();
					ready.Clear();
					while (queue.Count > 0) ready.Enqueue(queue.Dequeue());
				}
			}
			foreach (object item in items)
			{
				BaseEvent evt = item as BaseEvent ?? Apply((JsonObject)item);
				if (evt != null) Dispatch(evt);
			}
		}

		void Dispatch(BaseEvent evt)
		{
			if (evt.Type == SFSEvent.CONNECTION_LOST) Reset();
			List<EventListenerDelegate> list;
			if (!listeners.TryGetValue(evt.Type, out list)) return;
			foreach (EventListenerDelegate d in list.ToArray())
			{
				if (!list.Contains(d)) continue; // removed by an earlier listener of this event
				try { d(evt); }
				catch (Exception e) { Console.WriteLine("[Sfs2X] a " + evt.Type + " listener failed: " + e); }
			}
		}

		// Turns a server message into an event, updating the client's view of users and rooms first.
		BaseEvent Apply(JsonObject m)
		{
			switch ((string)m["t"])
			{
				case "login":
					MySelf = UserOf(m["user"]);
					UserManager.Clear();
					UserManager.Add(MySelf);
					return Event(SFSEvent.LOGIN, "user", MySelf, "data", SFSObject.FromJson(m["data"]));
				case "loginError":
					return Event(SFSEvent.LOGIN_ERROR, "errorMessage", (string)m["msg"]);
				case "logout":
					Reset();
					return Event(SFSEvent.LOGOUT);
				case "join":
				{
					Room room = RoomOf(m["room"]);
					LastJoinedRoom = room;
					UserManager.Clear();
					if (MySelf != null) UserManager.Add(MySelf);
					foreach (JsonNode u in m["users"].AsArray()) UserManager.Add(UserOf(u));
					return Event(SFSEvent.ROOM_JOIN, "room", room);
				}
				case "enter":
				{
					User u = UserOf(m["user"]);
					UserManager.Add(u);
					return Event(SFSEvent.USER_ENTER_ROOM, "user", u, "room", RoomOf(m["room"]));
				}
				case "exit":
				{
					User u = UserOf(m["user"]);
					UserManager.Remove(u);
					return Event(SFSEvent.USER_EXIT_ROOM, "user", u, "room", RoomOf(m["room"]));
				}
				case "pub":
					return Event(SFSEvent.PUBLIC_MESSAGE, "sender", UserOf(m["sender"]), "message", (string)m["msg"], "room", RoomOf(m["room"]));
				case "obj":
					return Event(SFSEvent.OBJECT_MESSAGE, "sender", UserOf(m["sender"]), "message", SFSObject.FromJson(m["data"]));
				case "ext":
					return Event(SFSEvent.EXTENSION_RESPONSE, "cmd", (string)m["cmd"], "params", SFSObject.FromJson(m["data"]));
				default:
					Console.WriteLine("[Sfs2X] unknown message from the server: " + m.ToJsonString());
					return null;
			}
		}

		void Reset()
		{
			MySelf = null;
			LastJoinedRoom = null;
			UserManager.Clear();
		}

		User UserOf(JsonNode n)
		{
			int id = (int)n["id"];
			User u;
			if (!users.TryGetValue(id, out u)) users[id] = u = new SFSUser(id, (string)n["name"]);
			return u;
		}

		Room RoomOf(JsonNode n)
		{
			if (n == null) return null;
			int id = (int)n["id"];
			Room r;
			if (!rooms.TryGetValue(id, out r)) rooms[id] = r = new Room(id, (string)n["name"]);
			return r;
		}

		static SFSEvent Event(string type, params object[] pairs)
		{
			Hashtable args = new Hashtable();
			for (int i = 0; i < pairs.Length; i += 2) args[pairs[i]] = pairs[i + 1];
			return new SFSEvent(type, args);
		}

		void Enqueue(object item)
		{
			lock (sync) queue.Enqueue(item);
		}

		// The reader thread: connects, waits for the server's hello, then queues every line.
		void Run(string host, int port, int gen)
		{
			TcpClient client = new TcpClient();
			StreamReader reader;
			try
			{
				client.NoDelay = true;
				client.Connect(host, port);
				NetworkStream stream = client.GetStream();
				reader = new StreamReader(stream, new UTF8Encoding(false));
				lock (sync)
				{
					if (gen != generation) { client.Close(); return; }
					tcp = client;
					writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
				}
			}
			catch (Exception e)
			{
				client.Close();
				lock (sync)
				{
					if (gen != generation) return;
					connecting = false;
				}
				Enqueue(Event(SFSEvent.CONNECTION, "success", false, "error", e.Message));
				return;
			}
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					JsonObject m = JsonNode.Parse(line).AsObject();
					if ((string)m["t"] == "hello")
					{
						lock (sync)
						{
							if (gen != generation) return;
							session = (string)m["session"];
							connected = true;
							connecting = false;
						}
						Enqueue(Event(SFSEvent.CONNECTION, "success", true));
					}
					else Enqueue(m);
				}
			}
			catch (Exception) { }
			End(gen, ClientDisconnectionReason.UNKNOWN);
		}

		// Ends connection number gen, once: a connection that never got the server's hello is
		// reported as a failed CONNECTION, an established one as CONNECTION_LOST.
		void End(int gen, string reason)
		{
			bool wasConnected, wasConnecting;
			lock (sync)
			{
				if (gen != generation) return;
				generation++;
				wasConnected = connected;
				wasConnecting = connecting;
				connected = false;
				connecting = false;
				session = null;
				if (tcp != null) tcp.Close();
				tcp = null;
				writer = null;
			}
			if (wasConnected) Enqueue(Event(SFSEvent.CONNECTION_LOST, "reason", reason));
			else if (wasConnecting) Enqueue(Event(SFSEvent.CONNECTION, "success", false, "error", "Connection closed: " + reason));
		}
	}
}
