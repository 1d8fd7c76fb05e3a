// Stand-in for the Communication Daemon and the VEW server behind it. It answers the console
// clients' requests from its site and from what it was asked; it is not the real daemon.
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using AldeVex.ClientSDKCommon;
using AldeVex.ClientSDKUtils;

namespace CommunicationDaemonStandIn
{
	/// <summary>
	/// Listens for console clients on the site's port and answers each ConsoleRequest with the
	/// objects Gateway dispatches on. Alerts go to the connections registered for them.
	/// </summary>
	public class CommunicationDaemon
	{
		private Site mSite;
		private TcpListener mListener				= null;
		private ArrayList mConnections				= new ArrayList();
		private ArrayList mRegistered				= new ArrayList();
		private Hashtable mStreaming				= new Hashtable();

		/// <summary>
		/// Constructor.
		/// </summary>
		public CommunicationDaemon(Site site)
		{
			mSite = site;
		}

		/// <summary>
		/// Starts listening on the site's port.
		/// </summary>
		public void Start()
		{
			mListener = new TcpListener(IPAddress.Any, mSite.Port);
			mListener.Start();
			Thread accept = new Thread(new ThreadStart(this.Accept));
			accept.IsBackground = true;
			accept.Start();
		}

		/// <summary>
		/// Stops listening and closes every connection.
		/// </summary>
		public void Stop()
		{
			mListener.Stop();
			lock(this)
			{
				foreach(TcpClient client in mConnections)
				{
					client.Close();
				}
				mConnections.Clear();
				mRegistered.Clear();
			}
		}

		/// <summary>
		/// Sends an alert with a blank placeholder image to every connection registered for alerts.
		/// </summary>
		/// <returns>How many connections it was sent to</returns>
		public int SendAlert(Guid cameraID, string text)
		{
			Alert alert = new Alert(Guid.NewGuid(), cameraID, DateTime.Now, text, new AlertImage[] { new AlertImage(new byte[64 * 48]) });
			ArrayList registered;
			lock(this)
			{
				registered = (ArrayList)mRegistered.Clone();
			}
			foreach(TcpClient client in registered)
			{
				Send(client, alert);
			}
			return registered.Count;
		}

		private void Accept()
		{
			try
			{
				while(true)
				{
					TcpClient client = mListener.AcceptTcpClient();
					lock(this)
					{
						mConnections.Add(client);
					}
					Thread reader = new Thread(new ParameterizedThreadStart(this.Serve));
					reader.IsBackground = true;
					reader.Start(client);
				}
			}
			catch(SocketException)
			{
				// The listener was stopped.
			}
		}

		/// <summary>
		/// Reads one connection's requests until it closes.
		/// </summary>
		private void Serve(object state)
		{
			TcpClient client = (TcpClient)state;
			BinaryFormatter formatter = new BinaryFormatter();
			try
			{
				while(true)
				{
					this.Answer(client, (ConsoleRequest)formatter.Deserialize(client.GetStream()));
				}
			}
			catch(Exception)
			{
				// The connection closed.
			}
			lock(this)
			{
				mConnections.Remove(client);
				mRegistered.Remove(client);
			}
			client.Close();
		}

		private void Answer(TcpClient client, ConsoleRequest request)
		{
			Guid id = request.CameraID;
			switch(request.Command)
			{
				case ConsoleCommand.RegisterForAlerts:
					lock(this)
					{
						mRegistered.Add(client);
					}
					break;
				case ConsoleCommand.QueryServerStatus:
					Send(client, new ConnectionStatus(true));
					break;
				case ConsoleCommand.QueryServerProperties:
					Send(client, new ServerPropertiesContainer(new ServerProperties(mSite.ServerName, mSite.Version), new ClassifiedServerProperties(mSite.DatabaseConnectionString)));
					break;
				case ConsoleCommand.QueryCameraInfo:
					Send(client, mSite.Cameras);
					break;
				case ConsoleCommand.QueryCameraViews:
					ArrayList views = new ArrayList();
					foreach(ViewInfo view in mSite.Views)
					{
						if(view.CameraID == id)
						{
							views.Add(view);
						}
					}
					Send(client, new ViewInfoSet(id, (ViewInfo[])views.ToArray(typeof(ViewInfo))));
					break;
				case ConsoleCommand.QueryCameraStatus:
					lock(this)
					{
						Send(client, new CameraStatus(id, mStreaming[id] != null && (bool)mStreaming[id]));
					}
					Send(client, new CameraHealth(id, this.IsSiteCamera(id)));
					break;
				case ConsoleCommand.QueryCameraRules:
					ArrayList rules = new ArrayList();
					foreach(CameraRuleInfo rule in mSite.Rules)
					{
						if(rule.CameraID == id)
						{
							rules.Add(rule);
						}
					}
					Send(client, (CameraRuleInfo[])rules.ToArray(typeof(CameraRuleInfo)));
					break;
				case ConsoleCommand.StartCamera:
				case ConsoleCommand.StopCamera:
					if(this.IsSiteCamera(id))
					{
						lock(this)
						{
							mStreaming[id] = (request.Command == ConsoleCommand.StartCamera);
						}
					}
					break;
			}
		}

		private bool IsSiteCamera(Guid id)
		{
			foreach(CameraInfo camera in mSite.Cameras)
			{
				if(camera.ID == id)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Writes one object to a connection; a connection that has closed is left to its reader.
		/// </summary>
		private static void Send(TcpClient client, object packet)
		{
			lock(client)
			{
				try
				{
					new BinaryFormatter().Serialize(client.GetStream(), packet);
				}
				catch(Exception)
				{
				}
			}
		}
	}
}
