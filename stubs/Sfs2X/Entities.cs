// Replacement of the SmartFoxServer 2X client API (Sfs2X.Entities), written for this project from
// the calls in src/: users, rooms and the users known to the client.
using System.Collections.Generic;

namespace Sfs2X.Entities
{
	public interface User
	{
		int Id { get; }
		string Name { get; }
	}

	/// <summary>The client keeps one instance per id, so the same user compares equal by reference.</summary>
	public class SFSUser : User
	{
		public SFSUser(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public int Id { get; private set; }
		public string Name { get; private set; }

		public override string ToString() { return "[User: " + Name + ", Id: " + Id + "]"; }
	}

	public class Room
	{
		public Room(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public int Id { get; private set; }
		public string Name { get; private set; }

		public override string ToString() { return "[Room: " + Name + ", Id: " + Id + "]"; }
	}

	/// <summary>The logged-in user and the users of the joined room.</summary>
	public class UserManager
	{
		readonly Dictionary<int, User> users = new Dictionary<int, User>();

		public User GetUserById(int id)
		{
			User u;
			return users.TryGetValue(id, out u) ? u : null;
		}

		internal void Add(User u) { users[u.Id] = u; }
		internal void Remove(User u) { users.Remove(u.Id); }
		internal void Clear() { users.Clear(); }
	}
}
