using AldeVex.Configuration;

namespace AldeVex.ClientSDKUtils
{
	/// <summary>
	/// Where the console clients find the Communication Daemon.
	/// </summary>
	public class ConsoleClientConfig : Config
	{
		/// <summary>
		/// The daemon's host name or address.
		/// </summary>
		public string DaemonAddress = "localhost";

		/// <summary>
		/// The daemon's TCP port.
		/// </summary>
		public int DaemonPort = 9500;

		/// <summary>
		/// Constructor; reads ConsoleClientConfig.xml where there is one.
		/// </summary>
		public ConsoleClientConfig() : base(true)
		{
		}
	}
}
