public static class NetworkManager
{
	public static bool EnableLogging = false;

	/// <summary>
	/// host:port of the game's server; the start points it at its own.
	/// </summary>
	public static string OutGameServerURL = "localhost";
}
