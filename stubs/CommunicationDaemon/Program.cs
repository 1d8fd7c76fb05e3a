// Stand-in for the Communication Daemon and the VEW server: the program that runs it.
using System;

namespace CommunicationDaemonStandIn
{
	/// <summary>
	/// Runs the stand-in with a site file and takes commands typed on its console.
	/// </summary>
	public class Program
	{
		private const string Commands = "commands: alert <cameraId> <text> | quit";

		public static int Main(string[] args)
		{
			if(args.Length != 1)
			{
				Console.Error.WriteLine("usage: mono CommunicationDaemon.exe <site file>");
				return 2;
			}
			Site site = Site.Load(args[0]);
			CommunicationDaemon daemon = new CommunicationDaemon(site);
			daemon.Start();
			Console.WriteLine("Stand-in Communication Daemon \"{0}\" listening on port {1}; {2}", site.ServerName, site.Port, Commands);
			string line;
			while((line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				string[] words = line.Trim().Split(new char[] { ' ' }, 3);
				Guid camera;
				if(words[0] == "alert" && words.Length > 1 && Guid.TryParse(words[1], out camera))
				{
					int count = daemon.SendAlert(camera, (words.Length > 2) ? words[2] : String.Empty);
					Console.WriteLine("alert sent to {0} connection(s)", count);
				}
				else if(words[0] != String.Empty)
				{
					Console.WriteLine(Commands);
				}
			}
			daemon.Stop();
			return 0;
		}
	}
}
