// Replacement of the SmartFoxServer 2X client API (Sfs2X.Util), written for this project from the
// calls in src/: connection settings and disconnection reasons.
namespace Sfs2X.Util
{
	public class ConfigData
	{
		public string Host = "127.0.0.1";
		public int Port = 9933;
		public string Zone;
		/// <summary>Kept for the callers; the connection is always a plain socket.</summary>
		public bool UseBlueBox;
	}

	public static class ClientDisconnectionReason
	{
		/// <summary>The client called Disconnect.</summary>
		public const string MANUAL = "manual";
		/// <summary>The server closed the connection or the socket failed.</summary>
		public const string UNKNOWN = "unknown";
	}
}
