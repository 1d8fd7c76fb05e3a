// Stand-in for the Communication Daemon and the VEW server: the site file it serves.
using System;
using System.IO;
using System.Xml.Serialization;
using AldeVex.ClientSDKCommon;

namespace CommunicationDaemonStandIn
{
	/// <summary>
	/// What the stand-in serves, read from a site file (XML): its port, the server's name and
	/// version, the alert database's connection string, and the cameras with their views and rules.
	/// </summary>
	public class Site
	{
		public int Port									= 9500;
		public string ServerName						= String.Empty;
		public string Version							= String.Empty;
		public string DatabaseConnectionString			= String.Empty;
		public CameraInfo[] Cameras						= new CameraInfo[0];
		public ViewInfo[] Views							= new ViewInfo[0];
		public CameraRuleInfo[] Rules					= new CameraRuleInfo[0];

		/// <summary>
		/// Reads a site file.
		/// </summary>
		public static Site Load(string path)
		{
			using(FileStream file = File.OpenRead(path))
			{
				return (Site)new XmlSerializer(typeof(Site)).Deserialize(file);
			}
		}
	}
}
