using System;

namespace AldeVex.ClientSDKUtils
{
	/// <summary>
	/// The commands a console client sends to the Communication Daemon.
	/// </summary>
	public enum ConsoleCommand
	{
		RegisterForAlerts,
		QueryServerStatus,
		QueryServerProperties,
		QueryCameraInfo,
		QueryCameraViews,
		QueryCameraStatus,
		QueryCameraRules,
		StartCamera,
		StopCamera
	}

	/// <summary>
	/// One request from a console client to the Communication Daemon.
	/// </summary>
	[Serializable]
	public class ConsoleRequest
	{
		private ConsoleCommand mCommand;
		private Guid mCameraID;
		private string mDaemonIP;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="command">What is asked</param>
		/// <param name="cameraID">The camera it is asked of (Guid.Empty: none)</param>
		/// <param name="daemonIP">The daemon that runs the camera (null: none)</param>
		public ConsoleRequest(ConsoleCommand command, Guid cameraID, string daemonIP)
		{
			mCommand = command;
			mCameraID = cameraID;
			mDaemonIP = daemonIP;
		}

		/// <summary>
		/// What is asked.
		/// </summary>
		public ConsoleCommand Command
		{
			get{return this.mCommand;}
		}

		/// <summary>
		/// The camera it is asked of.
		/// </summary>
		public Guid CameraID
		{
			get{return this.mCameraID;}
		}

		/// <summary>
		/// The daemon that runs the camera.
		/// </summary>
		public string DaemonIP
		{
			get{return this.mDaemonIP;}
		}
	}
}
