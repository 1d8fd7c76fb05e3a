using System;
using AldeVex.ClientSDKCommon;
using Util;

namespace AldeVex.ClientSDKUtils
{
	/// <summary>
	/// The console client that receives alerts and asks for the server's status and properties.
	/// It registers for alerts when it connects.
	/// </summary>
	public class AlertConsoleClient : ConsoleClient
	{
		private volatile bool mCreateAlertWithImages = false;

		/// <summary>
		/// Constructor.
		/// </summary>
		public AlertConsoleClient(ILogger logger) : base(logger){}

		/// <summary>
		/// True to hand on alerts with their images; when false their images are released.
		/// </summary>
		public bool CreateAlertWithImages
		{
			get{return this.mCreateAlertWithImages;}
			set{this.mCreateAlertWithImages = value;}
		}

		/// <summary>
		/// Asks for the server's status, answered by a ConnectionStatus.
		/// </summary>
		/// <returns>False when the request could not be sent.</returns>
		public bool QueryServerStatus()
		{
			return this.Send(ConsoleCommand.QueryServerStatus, Guid.Empty, null);
		}

		/// <summary>
		/// Asks for the server's properties, answered by a ServerPropertiesContainer.
		/// </summary>
		/// <returns>False when the request could not be sent.</returns>
		public bool QueryServerProperties()
		{
			return this.Send(ConsoleCommand.QueryServerProperties, Guid.Empty, null);
		}

		protected override void OnConnected()
		{
			this.Send(ConsoleCommand.RegisterForAlerts, Guid.Empty, null);
		}

		protected override object OnReceived(object packet)
		{
			Alert alert = packet as Alert;
			if(alert != null && !mCreateAlertWithImages)
			{
				alert.Dispose();
			}
			return packet;
		}
	}
}
