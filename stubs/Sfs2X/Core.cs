// Replacement of the SmartFoxServer 2X client API (Sfs2X.Core), written for this project from the
// calls in src/: events, their names and their parameters.
using System.Collections;

namespace Sfs2X.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);

	public class BaseEvent
	{
		public BaseEvent(string type, Hashtable args)
		{
			Type = type;
			Params = args ?? new Hashtable();
		}

		public string Type { get; private set; }

		/// <summary>A Hashtable, so a key the event lacks reads as null.</summary>
		public Hashtable Params { get; private set; }
	}

	public class SFSEvent : BaseEvent
	{
		public const string CONNECTION = "connection";
		public const string CONNECTION_LOST = "connectionLost";
		public const string LOGIN = "login";
		public const string LOGIN_ERROR = "loginError";
		public const string LOGOUT = "logout";
		public const string ROOM_JOIN = "roomJoin";
		public const string USER_ENTER_ROOM = "userEnterRoom";
		public const string USER_EXIT_ROOM = "userExitRoom";
		public const string PUBLIC_MESSAGE = "publicMessage";
		public const string OBJECT_MESSAGE = "objectMessage";
		public const string EXTENSION_RESPONSE = "extensionResponse";
		public const string UDP_INIT = "udpInit";

		public SFSEvent(string type, Hashtable args) : base(type, args) { }
	}
}
