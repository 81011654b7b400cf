// Replacement of the SmartFoxServer 2X client API (Sfs2X.Requests), written for this project from
// the calls in src/: the requests a client sends, each turned into one line for the server.
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
	public abstract class BaseRequest
	{
		internal abstract JsonObject ToMessage(SmartFox sfs);
	}

	/// <summary>Logs in to the zone of the connection's ConfigData.</summary>
	public class LoginRequest : BaseRequest
	{
		readonly string userName, password;

		public LoginRequest(string userName, string password)
		{
			this.userName = userName;
			this.password = password;
		}

		internal override JsonObject ToMessage(SmartFox sfs)
		{
			return new JsonObject { ["t"] = "login", ["user"] = userName, ["pass"] = password, ["zone"] = sfs.Zone };
		}
	}

	public class LogoutRequest : BaseRequest
	{
		internal override JsonObject ToMessage(SmartFox sfs) { return new JsonObject { ["t"] = "logout" }; }
	}

	/// <summary>The server makes the room if no room has that name.</summary>
	public class JoinRoomRequest : BaseRequest
	{
		readonly string name;

		public JoinRoomRequest(string name) { this.name = name; }

		internal override JsonObject ToMessage(SmartFox sfs) { return new JsonObject { ["t"] = "join", ["room"] = name }; }
	}

	/// <summary>Goes to everyone in the sender's room, the sender included.</summary>
	public class PublicMessageRequest : BaseRequest
	{
		readonly string message;

		public PublicMessageRequest(string message) { this.message = message; }

		internal override JsonObject ToMessage(SmartFox sfs) { return new JsonObject { ["t"] = "pub", ["msg"] = message }; }
	}

	/// <summary>Goes to the recipients, or with no recipients to the others in the room.</summary>
	public class ObjectMessageRequest : BaseRequest
	{
		readonly ISFSObject obj;
		readonly Room room;
		readonly ICollection<User> recipients;

		public ObjectMessageRequest(ISFSObject obj, Room targetRoom, ICollection<User> recipients)
		{
			this.obj = obj;
			room = targetRoom;
			this.recipients = recipients;
		}

		internal override JsonObject ToMessage(SmartFox sfs)
		{
			JsonArray to = new JsonArray();
			if (recipients != null)
				foreach (User u in recipients)
					if (u != null) to.Add(u.Id);
			return new JsonObject
			{
				["t"] = "obj",
				["room"] = room == null ? null : (JsonNode)room.Id,
				["to"] = to,
				["data"] = obj == null ? new JsonObject() : ((SFSObject)obj).ToJson(),
			};
		}
	}

	/// <summary>A command for the zone extension; answers come back as EXTENSION_RESPONSE.</summary>
	public class ExtensionRequest : BaseRequest
	{
		readonly string cmd;
		readonly ISFSObject parameters;

		public ExtensionRequest(string extCmd, ISFSObject parameters)
		{
			cmd = extCmd;
			this.parameters = parameters;
		}

		internal override JsonObject ToMessage(SmartFox sfs)
		{
			return new JsonObject
			{
				["t"] = "ext",
				["cmd"] = cmd,
				["data"] = parameters == null ? new JsonObject() : ((SFSObject)parameters).ToJson(),
			};
		}
	}
}
