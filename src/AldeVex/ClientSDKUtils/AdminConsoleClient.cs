using System;
using Util;

namespace AldeVex.ClientSDKUtils
{
	/// <summary>
	/// The console client that queries and runs the cameras. Each query returns false when it
	/// could not be sent; the answer arrives as a DataPacketEvent.
	/// </summary>
	public class AdminConsoleClient : ConsoleClient
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public AdminConsoleClient(ILogger logger) : base(logger){}

		/// <summary>
		/// Asks for the cameras, answered by a CameraInfo array.
		/// </summary>
		public bool QueryCameraInfo()
		{
			return this.Send(ConsoleCommand.QueryCameraInfo, Guid.Empty, null);
		}

		/// <summary>
		/// Asks for a camera's views, answered by a ViewInfoSet.
		/// </summary>
		public bool QueryCameraViews(Guid cameraID)
		{
			return this.Send(ConsoleCommand.QueryCameraViews, cameraID, null);
		}

		/// <summary>
		/// Asks for a camera's status, answered by a CameraStatus and a CameraHealth.
		/// </summary>
		public bool QueryCameraStatus(Guid cameraID)
		{
			return this.Send(ConsoleCommand.QueryCameraStatus, cameraID, null);
		}

		/// <summary>
		/// Asks for a camera's rules, answered by a CameraRuleInfo array.
		/// </summary>
		public bool QueryCameraRules(Guid cameraID)
		{
			return this.Send(ConsoleCommand.QueryCameraRules, cameraID, null);
		}

		/// <summary>
		/// Asks the daemon at daemonIP to start streaming a camera.
		/// </summary>
		public bool StartCamera(string daemonIP, Guid cameraID)
		{
			return this.Send(ConsoleCommand.StartCamera, cameraID, daemonIP);
		}

		/// <summary>
		/// Asks the daemon at daemonIP to stop streaming a camera.
		/// </summary>
		public bool StopCamera(string daemonIP, Guid cameraID)
		{
			return this.Send(ConsoleCommand.StopCamera, cameraID, daemonIP);
		}
	}
}
