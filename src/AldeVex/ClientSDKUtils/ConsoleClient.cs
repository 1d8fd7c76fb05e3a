using System;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using AldeVex.ClientSDKCommon;
using Util;

namespace AldeVex.ClientSDKUtils
{
	/// <summary>
	/// One TCP connection to the Communication Daemon. Requests go out as serialized
	/// ConsoleRequest objects; every object the daemon sends back is read on a listener thread
	/// and raised as a DataPacketEvent.
	/// </summary>
	public abstract class ConsoleClient
	{
		/// <summary>
		/// Raised for every object read from the daemon, with the object in DataPacketArgs.ConsoleEvent,
		/// and with a ConnectionLostStatus when the link drops while connected.
		/// </summary>
		public event EventHandler DataPacketEvent		= null;

		private ILogger mLogger							= null;
		private TcpClient mClient						= null;
		private NetworkStream mStream					= null;
		private bool mIsConnected						= false;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="logger">Where failures are written</param>
		protected ConsoleClient(ILogger logger)
		{
			mLogger = logger;
		}

		/// <summary>
		/// True while the connection to the daemon is open.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				lock(this)
				{
					return mIsConnected;
				}
			}
		}

		/// <summary>
		/// Opens the connection to the daemon named by ConsoleClientConfig and starts listening.
		/// </summary>
		/// <returns>True when connected, false when no daemon answers.</returns>
		public bool Connect()
		{
			lock(this)
			{
				if(!mIsConnected)
				{
					ConsoleClientConfig config = new ConsoleClientConfig();
					try
					{
						mClient = new TcpClient(config.DaemonAddress, config.DaemonPort);
						mStream = mClient.GetStream();
					}
					catch(SocketException ex)
					{
						mLogger.WriteLine(this, "Communication Daemon at {0}:{1} does not answer: {2}", config.DaemonAddress, config.DaemonPort, ex.Message);
						return false;
					}
					mIsConnected = true;
					Thread listener = new Thread(new ParameterizedThreadStart(this.Listen));
					listener.IsBackground = true;
					listener.Start(mStream);
					this.OnConnected();
				}
				return true;
			}
		}

		/// <summary>
		/// Closes the connection. The listener thread ends on its own, so this may be called from
		/// a DataPacketEvent handler.
		/// </summary>
		/// <returns>True when the connection is closed.</returns>
		public bool Disconnect()
		{
			lock(this)
			{
				if(mIsConnected)
				{
					mIsConnected = false;
					try
					{
						mClient.Close();
					}
					catch(Exception ex)
					{
						mLogger.WriteLine(this, "Closing the connection failed: {0}", ex.Message);
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Sends one request to the daemon.
		/// </summary>
		/// <returns>False when the request could not be sent.</returns>
		protected bool Send(ConsoleCommand command, Guid cameraID, string daemonIP)
		{
			lock(this)
			{
				if(!mIsConnected)
				{
					return false;
				}
				try
				{
					new BinaryFormatter().Serialize(mStream, new ConsoleRequest(command, cameraID, daemonIP));
					return true;
				}
				catch(Exception ex)
				{
					mLogger.WriteLine(this, "Sending {0} failed: {1}", command, ex.Message);
					return false;
				}
			}
		}

		/// <summary>
		/// Called once the connection is open, before Connect returns.
		/// </summary>
		protected virtual void OnConnected(){}

		/// <summary>
		/// Lets a subclass change an object read from the daemon before it is raised.
		/// </summary>
		protected virtual object OnReceived(object packet)
		{
			return packet;
		}

		/// <summary>
		/// The listener thread: raises every object read from the stream until the stream ends.
		/// </summary>
		private void Listen(object state)
		{
			NetworkStream stream = (NetworkStream)state;
			BinaryFormatter formatter = new BinaryFormatter();
			string reason;
			while(true)
			{
				object packet;
				try
				{
					packet = formatter.Deserialize(stream);
				}
				catch(Exception ex)
				{
					reason = ex.Message;
					break;
				}
				this.Raise(this.OnReceived(packet));
			}
			lock(this)
			{
				// Ended through Disconnect, or a newer connection has replaced this one.
				if(!mIsConnected || mStream != stream)
				{
					return;
				}
			}
			mLogger.WriteLine(this, "Connection to the Communication Daemon lost: {0}", reason);
			this.Raise(new ConnectionLostStatus(reason));
			this.Disconnect();
		}

		private void Raise(object packet)
		{
			EventHandler handler = this.DataPacketEvent;
			if(handler != null)
			{
				handler(this, new DataPacketArgs(packet));
			}
		}
	}

	/// <summary>
	/// Carries one object read from the Communication Daemon.
	/// </summary>
	public class DataPacketArgs : EventArgs
	{
		private object mConsoleEvent;

		/// <summary>
		/// Constructor.
		/// </summary>
		public DataPacketArgs(object consoleEvent)
		{
			mConsoleEvent = consoleEvent;
		}

		/// <summary>
		/// The object read from the daemon.
		/// </summary>
		public object ConsoleEvent
		{
			get{return this.mConsoleEvent;}
		}
	}
}
