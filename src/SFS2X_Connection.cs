// Written for this project from its callers: the one SmartFox client that every scene's scripts share.
using Sfs2X;

public static class SFS2X_Connection {

	// Set by the login screens once the client is connected.
	public static SmartFox Connection;

	public static bool IsInitialized {
		get { return Connection != null; }
	}
}
