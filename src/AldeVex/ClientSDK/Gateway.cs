using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using AldeVex.ClientSDKCommon;
using AldeVex.ClientSDKUtils;
using Util;

namespace AldeVex.ClientSDK
{
	/// <summary>
	/// <p>A Gateway is a connection to a VEW system consisting of an <see cref="AlertConsoleClient"/> and an <see cref="AdminConsoleClient"/> type objects.</p>
	/// 
	/// <p>Instances are obtained through <see cref="AldeVexClientFactory.GetGateway()">GetGateway()</see>.</p>
	/// 
	/// <code>
	/// IGateway mSystem1 = AldeVexClientFactory.GetGateway();
	/// mSystem1.ServerStatusReceived += new ServerStatusEventHandler(OnServerStatus);
	/// mSystem1.Connect();
	/// </code>
	/// 
	/// <p>Remember to explictly Disconnect from the system prior to closing your app.</p>
	/// </summary>
	public class Gateway : IGateway, IDisposable
	{
		/// <summary>
		/// The time in seconds to wait for the server properties when connecting.
		/// </summary>
		private const int mRequestTimeout = 30;

		/// <summary>
		/// The file prefix for log files
		/// </summary>
		private const string mLogFilePrefix = "ClientSDK";

		/// <summary>
		/// Event for alert arrival
		/// </summary>
		public event AlertEventHandler AlertReceived		= null;

		/// <summary>
		/// Event for alert with images arrival
		/// </summary>
		public event AlertWithImagesEventHandler AlertWithImagesReceived
		{
			add 
			{
				// The image flag is set only when mAlertConsole is not null; the constructor
				// always assigns it.
				mAlertWithImagesReceived += value;
				if(mAlertConsole != null)
				{
					mAlertConsole.CreateAlertWithImages = true;
				}
			}
			remove 
			{
				mAlertWithImagesReceived -= value;
				if(mAlertConsole != null)
				{
					// The flag stays set while any image handler is still subscribed.
					mAlertConsole.CreateAlertWithImages = mAlertWithImagesReceived != null;
				}
			}
		}
		#region Events

		/// <summary>
		/// Event for server status message arrival
		/// </summary>
		public event ServerStatusEventHandler ServerStatusReceived = null;

		/// <summary>
		/// Event for camera health status message arrival
		/// </summary>
		public event CameraHealthEventHandler CameraHealthReceived = null;

		/// <summary>
		/// Event for camera status message arrival
		/// </summary>
		public event CameraStatusEventHandler CameraStatusReceived = null;

		/// <summary>
		/// Event for camera info message arrival
		/// </summary>
		public event CameraInfoEventHandler CameraInfoReceived = null;

		/// <summary>
		/// Event for camera views message arrival
		/// </summary>
		public event CameraViewsEventHandler CameraViewsReceived = null;

		/// <summary>
		/// Event for connection lost notification
		/// </summary>
		public event ConnectionLostEventHandler ConnectionLost = null;

		/// <summary>
		/// Event for camera rules notification
		/// </summary>
		public event CameraRulesEventHandler CameraRulesReceived = null;

		/// <summary>
		/// Handlers for alert with images arrival
		/// </summary>
		private event AlertWithImagesEventHandler mAlertWithImagesReceived = null;
		#endregion

		/// <summary>
		/// Object which collects Alerts.
		/// </summary>
		private AlertCollector mAlertCollector					= null;

		/// <summary>
		/// Object which selects stored Alerts.
		/// </summary>
		private StoredAlertSelector mStoredAlertSelector		= null;

		/// <summary>
		/// The console clients used to communicate with the Communication Daemon.
		/// </summary>
		private AlertConsoleClient mAlertConsole					= null;
		private AdminConsoleClient mAdminConsole					= null;


		/// <summary>
		/// The serverProperties container, the object which maintains serverProperties (through messages from the GetProperties).
		/// </summary>
		private ServerPropertiesContainer mServerPropsContainer = new ServerPropertiesContainer();

		/// <summary>
		/// An object which maintains the state of the connection to the daemon and server.
		/// </summary>
		private ConnectionStatus mServerConnection			= new ConnectionStatus();
		/// <summary>
		/// Object which writes the log file.
		/// </summary>
		private ILogger mLogger							= SystemLog.File(mLogFilePrefix);

		/// <summary>
		/// Flag which indicates that connection has been disposed.
		/// </summary>
		private bool mDisposed								= false;

		/// <summary>
		/// Constructor for the connection.
		/// </summary>
		public Gateway()
		{
			//Initiate the console clients so that they may send messages
			mAlertConsole		= new AlertConsoleClient(mLogger);
			mAdminConsole		= new AdminConsoleClient(mLogger);
		}

		/// <summary>
		/// Destructor for this object.
		/// </summary>
		~Gateway()
		{
			// Disconnect throws ObjectDisposedException if Dispose already ran, since that path
			// only suppresses finalization after Dispose(true) returns.
			this.Disconnect();
			this.Dispose(false);
		}

		/// <summary>
		/// Public method for disposing this object.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Private method for disposing of this object.
		/// </summary>
		/// <param name="disposing">True to dispose managed resources.</param>
		private void Dispose(bool disposing)
		{
			lock(this)
			{
				if(!mDisposed)
				{
					try
					{
						if(disposing)
						{
							Disconnect();

							// Clearing handlers keeps subscribers from being held alive by this
							// object after it is disposed.
							this.AlertReceived					= null;
							this.mAlertWithImagesReceived		= null;
							this.ServerStatusReceived			= null;
							this.CameraHealthReceived			= null;
							this.CameraStatusReceived			= null;
							this.CameraInfoReceived				= null;
							this.CameraViewsReceived			= null;
							this.ConnectionLost					= null;
						}
					}
					catch(Exception ex)
					{
						mLogger.WriteLine(this, "{0}", ex.Message);
					}
					finally
					{
						mDisposed = true;
					}
				}
			}
		}

		/// <summary>
		/// Check if this object has been disposed, and throw an exception if so.
		/// </summary>
		private void CheckIfDisposed()
		{
			if(mDisposed)
			{
				throw new ObjectDisposedException(typeof(Gateway).ToString());
			}
		}

		/// <summary>
		/// Public implementation of the ToString() method inherited from System.Object.
		/// </summary>
		/// <returns>A string representing text that can be used to identify this object.</returns>
		public override string ToString()
		{
			this.CheckIfDisposed();
			return base.ToString ();
		}

		/// <summary>
		/// Initiates the connection to both the Communication Daemon and VEW server.
		/// </summary>
		public void Connect()
		{
			lock(this)
			{
				this.CheckIfDisposed();
				try
				{
					// An existing connection is kept as it is; the finally block below then sees
					// it as connected and does not throw.
					if(!this.IsConnected)				//Don't re-connect if already connected...
					{
						if(mAlertConsole.Connect())		//Connect to the daemon
						{
							// Handlers are attached only after each console connects, so the
							// Disconnect helpers always remove one that was added.
							mAlertConsole.DataPacketEvent += new EventHandler(OnNewDataPacket);
							if(mAdminConsole.Connect())
							{
								mAdminConsole.DataPacketEvent += new EventHandler(OnNewDataPacket);
								// A false result means the daemon answered but the server did not,
								// and both consoles are closed.
								if(!mAlertConsole.QueryServerStatus()) //Try to get the server 
								{
									//Connected to the Communication Daemon, but unable to connect to the server...
									this.DisconnectAdminConsole();
									this.DisconnectAlertConsole();
								}
								else
								{
									//We have a connection to the server, now wait until we get server properties....
									DateTime timeOfRequest = DateTime.Now;
									bool doneWaitingForProps = false;
									// The lock is held for the whole wait, so other callers block
									// for up to mRequestTimeout (30 seconds).
									while(!doneWaitingForProps)
									{
										// Pumps the Windows message queue so packets delivered
										// through it keep arriving while this thread waits.
										System.Windows.Forms.Application.DoEvents();

										// Both flags are set only by OnNewDataPacket, when status
										// and property packets arrive.
										if(mServerConnection.IsOnline && mServerPropsContainer.IsReady)
										{
											doneWaitingForProps = true;
										}
										else
										{
											//If we have timed out prior to alert capabilities being established, so say good bye...
											if((DateTime.Now - timeOfRequest).TotalSeconds > mRequestTimeout)
											{
												this.DisconnectAdminConsole();
												this.DisconnectAlertConsole();
												doneWaitingForProps = true;
											}
											else
											{
												Thread.Sleep(50);
											}
										}
									}
								}
							}
							else
							{
								//Connected to the Communication Daemon through the alert console only...
								this.DisconnectAlertConsole();
							}
						}
					}					
				}
				catch (Exception ex)
				{
					// The exception is logged and both consoles are closed, so the finally block
					// turns any failure into a CommunicationDaemonOfflineException.
					mLogger.WriteLine(this, ex.Message);
					this.DisconnectAdminConsole();
					this.DisconnectAlertConsole();
				}
				finally
				{

					//If connection wasn't successful, then throw exception
					if(!this.IsConnected)
					{
						throw new CommunicationDaemonOfflineException("Connection Failure");
					}
				}
			}
		}

		/// <summary>
		/// Terminates the connection to the Communication Daemon and VEW server.
		/// </summary>
		public void Disconnect()
		{
			lock(this)
			{
				this.CheckIfDisposed();
				if(mAlertCollector != null)
				{
					// Stopping first wakes any thread blocked in RetrieveCollectedAlerts before
					// the collector is disposed.
					mAlertCollector.StopCollecting();
				}
				this.DisconnectAlertConsole();
				this.DisconnectAdminConsole();

				if(mStoredAlertSelector != null)
				{
					mStoredAlertSelector.Dispose();
					mStoredAlertSelector = null;
				}

				if(mAlertCollector != null)
				{
					mAlertCollector.Dispose();
					mAlertCollector = null;
				}

				// Fresh containers make the next Connect wait for new status and properties, not
				// reuse stale ones.
				mServerPropsContainer	= new ServerPropertiesContainer();
				mServerConnection		= new ConnectionStatus();
			}
		}

		/// <summary>
		///  Returns true if both the Daemon and VEW server are connected.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				lock(this)
				{
					this.CheckIfDisposed();
					return mAdminConsole.IsConnected && mAlertConsole.IsConnected;
				}
			}
		}

		/// <summary>
		/// Returns a reference to the object which collects Alerts.
		/// </summary>
		public IAlertCollector AlertCollector
		{
			get
			{
				lock(this)
				{
					this.CheckIfDisposed();					
					return this.GetAlertCollector();
				}
			}
		}

		/// <summary>
		/// Returns readable properties from the server.
		/// </summary>
		public ServerProperties VEWServerProperties
		{
			get
			{
				lock(this)
				{
					this.CheckIfDisposed();
					this.CheckIfDaemonOffline();
					this.CheckIfVEWServerOffline();
					return mServerPropsContainer.UnclassifiedServerProperties;
				}
			}
		}

		/// <summary>
		/// Queries the cameras.
		/// </summary>
		public void QueryCameraInfo()
		{
			lock(this)
			{
				this.CheckIfDisposed();
				this.CheckIfDaemonOffline();
				this.CheckIfVEWServerOffline();
				mAdminConsole.QueryCameraInfo();
			}
		}

		/// <summary>
		/// Queries the camera views for specified camera, camera must have same ID as the one in database.
		/// </summary>
		public void QueryCameraViews(Guid cameraID) 
		{
			lock(this)
			{
				this.CheckIfDisposed();
				
				// An empty Guid is ignored and nothing is sent; the online checks are skipped too.
				if(cameraID != System.Guid.Empty)
				{
					this.CheckIfDaemonOffline();
					this.CheckIfVEWServerOffline();
					mAdminConsole.QueryCameraViews(cameraID);
				}
			}
		}

		/// <summary>
		/// Queries the camera views for specified camera, camera must have same ID as the one in database.
		/// </summary>
		public void QueryCameraViews(string cameraID)
		{
			// new Guid throws FormatException on text that is not a GUID; null or empty text is
			// ignored without a call.
			if(cameraID != null && cameraID != string.Empty && cameraID != "")
			{
				this.QueryCameraViews(new Guid(cameraID));
			}
		}

		/// <summary>
		/// Queries the camera status for specified camera.
		/// </summary>
		public void QueryCameraStatus(Guid cameraID)
		{
			lock(this)
			{
				this.CheckIfDisposed();
				
				if(cameraID != System.Guid.Empty)
				{
					this.CheckIfDaemonOffline();
					this.CheckIfVEWServerOffline();
					mAdminConsole.QueryCameraStatus(cameraID);
				}
			}
		}

		/// <summary>
		/// Queries the status for specified camera.
		/// </summary>
		public void QueryCameraStatus(string cameraID)
		{
			if(cameraID != null && cameraID != string.Empty && cameraID != "")
			{
				this.QueryCameraStatus(new Guid(cameraID));
			}
		}

		/// <summary>
		/// Queries the camera rules for the camera specified.
		/// </summary>
		public void QueryCameraRules(Guid cameraID)
		{
			lock(this)
			{
				this.CheckIfDisposed();
				
				if(cameraID != System.Guid.Empty)
				{
					this.CheckIfDaemonOffline();
					this.CheckIfVEWServerOffline();
					mAdminConsole.QueryCameraRules(cameraID);
				}
			}
		}

		/// <summary>
		/// Queries the camera rules for the camera specified by the IDString.
		/// </summary>
		public void QueryCameraRules(string cameraID)
		{
			if(cameraID != null && cameraID != string.Empty && cameraID != "")
			{
				this.QueryCameraRules(new Guid(cameraID));
			}
		}

		/// <summary>
		/// Starts the selected camera on the selected daemon.
		/// </summary>
		/// <remarks>
		/// The cameraID needs to match the ID sent by the gateway, which is made to conform to a GUID naming convention.
		/// </remarks>
		/// <param name="daemonIP">IP address of daemon</param>
		/// <param name="cameraID">ID of camera</param>
		public void StartCamera(string daemonIP, Guid cameraID)
		{
			lock(this)
			{
				this.CheckIfDisposed();

				if(cameraID != System.Guid.Empty)
				{
						this.CheckIfDaemonOffline();
						this.CheckIfVEWServerOffline();
						mAdminConsole.StartCamera(daemonIP, cameraID);
				}
			}
		}

		/// <summary>
		/// Starts the selected camera on the selected daemon.
		/// </summary>
		/// <param name="daemonIP">IP address of daemon</param>
		/// <param name="cameraID">ID of camera</param>
		public void StartCamera(string daemonIP, string cameraID)
		{
			lock(this)
			{
				// This overload does not check for disposal itself; the Guid overload it calls
				// does.
				if(daemonIP != null && daemonIP != string.Empty && daemonIP != "" && cameraID != null && cameraID != string.Empty && cameraID != "")
				{
					this.StartCamera(daemonIP, new Guid(cameraID));
				}
			}
		}

		/// <summary>
		/// Stops the selected camera on the selected daemon.
		/// </summary>
		/// <remarks>
		/// The cameraID needs to match the ID sent by the gateway, which is made to conform to a GUID naming convention.
		/// </remarks>
		/// <param name="daemonIP">IP address of daemon</param>
		/// <param name="cameraID">ID of camera</param>
		public void StopCamera(string daemonIP, Guid cameraID)
		{
			lock(this)
			{
				this.CheckIfDisposed();
				
				if(cameraID != System.Guid.Empty)
				{
					this.CheckIfDaemonOffline();
					this.CheckIfVEWServerOffline();
					mAdminConsole.StopCamera(daemonIP, cameraID);
				}
			}
		}

		/// <summary>
		/// Stops the selected camera on the selected daemon.
		/// </summary>
		/// <param name="daemonIP">IP address of daemon</param>
		/// <param name="cameraID">ID of camera</param>
		public void StopCamera(string daemonIP, string cameraID)
		{
			lock(this)
			{
				if(daemonIP != null && daemonIP != string.Empty && daemonIP != "" && cameraID != null && cameraID != string.Empty && cameraID != "")
				{
					this.StopCamera(daemonIP, new Guid(cameraID));
				}
			}
		}

		/// <summary>
		/// Returns a reference to the stored alert selector.
		/// </summary>
		public IStoredAlertSelector StoredAlertSelector
		{
			get
			{
				// Unlike the other members, this checks disposal outside the lock and does not
				// require a connection; properties not yet received would give an empty or failing
				// connection string.
				this.CheckIfDisposed();
				lock(this)
				{
					if(mStoredAlertSelector == null)
					{
						// Created once and cached until Disconnect disposes it.
						mStoredAlertSelector = new StoredAlertSelector(this.mServerPropsContainer.ClassifiedServerProperties.DatabaseConnectionString, mLogger);
					}
					return mStoredAlertSelector;
				}
			}
		}

		/// <summary>
		/// Method used to create/retrieve the AlertCollector object and check to see if it is disposed.
		/// </summary>
		/// <returns>A reference to the AlertCollector object.</returns>
		private IAlertCollector GetAlertCollector()
		{
			if(mAlertCollector == null)
			{
				// Created lazily and passed this gateway, so it subscribes to this object's alert
				// events.
				mAlertCollector = new AlertCollector(this);
			}
			return mAlertCollector;
		}
		
		/// <summary>
		/// Callback for new messages which are received from the console client.
		/// </summary>
		/// <param name="sender">AlertConsoleClientconsole client object</param>
		/// <param name="e">DataPacketArgs</param>
		private void OnNewDataPacket(object sender, EventArgs e)
		{
			DataPacketArgs args = null;
			if(e is DataPacketArgs)
			{
                args = (DataPacketArgs)e;
				if(args.ConsoleEvent == null)
				{
					return;
				}
			}
			else
			{
				return;
			}

			if(args.ConsoleEvent is Alert)
			{
				//msg is an Alert
				Alert alert = (Alert)args.ConsoleEvent;
				if(mAlertWithImagesReceived != null)
				{
                    // Each image handler gets its own clone, so one subscriber disposing its copy
                    // cannot affect another.
                    foreach(AlertWithImagesEventHandler handler in mAlertWithImagesReceived.GetInvocationList())
					{
						AlertEventArgs alertWithImagesArgs = new AlertEventArgs();
						alertWithImagesArgs.ReceivedAlert = (Alert)alert.Clone();
						handler(this, alertWithImagesArgs);
					}
				}

				if(AlertReceived != null)
				{
                    //Just in case there are both AlertReceived and AlertWithImages handlers, we dispose of the images of the original here.
					if(alert.AlertImages.Length > 0)
					{
						foreach(AlertImage image in alert.AlertImages)
						{
							image.Dispose();
						}
						alert.AlertImages = new AlertImage[0];
					}

					//And then clone the alert and send that no-image version out to everyone.
					foreach(AlertEventHandler handler in AlertReceived.GetInvocationList())
					{
						AlertEventArgs alertArgs = new AlertEventArgs();
						alertArgs.ReceivedAlert = (Alert)alert.Clone();
						handler(this, alertArgs);
					}
				}
                // The incoming alert is disposed here in every case; subscribers only hold clones.
                alert.Dispose();
			}
			else if(args.ConsoleEvent is ConnectionStatus)
			{
				ConnectionStatus status = (ConnectionStatus)args.ConsoleEvent;
				if(!status.Equals(mServerConnection))
				{
					// Properties are requested only on an offline-to-online change; Connect waits
					// for this answer.
					if(!mServerConnection.IsOnline && status.IsOnline)
					{
						mAlertConsole.QueryServerProperties();
					}
					// The new status replaces the old only when it differs, but subscribers are
					// told every time.
					mServerConnection = status;
				}
				if(ServerStatusReceived != null)
				{
                    ServerStatusEventArgs serverStatusArgs = new ServerStatusEventArgs();
					serverStatusArgs.ReceivedConnectionStatus = status;
					ServerStatusReceived(this, serverStatusArgs);
				}
			}
			else if(args.ConsoleEvent is ServerPropertiesContainer)
			{
				//Check to see if we've updated the server properties...
				ServerPropertiesContainer spc = (ServerPropertiesContainer)args.ConsoleEvent;
				// Replacing the container makes IsReady reflect the latest properties packet.
				if(!spc.Equals(mServerPropsContainer))
				{
					mServerPropsContainer = spc;
				}
			}
			else if(args.ConsoleEvent is CameraStatus)
			{
				if(CameraStatusReceived != null)
				{
					CameraStatusEventArgs cameraStatusArgs = new CameraStatusEventArgs();
					cameraStatusArgs.ReceivedCameraStatus = (CameraStatus)args.ConsoleEvent;
					CameraStatusReceived(this, cameraStatusArgs);
				}
			}
			else if(args.ConsoleEvent is CameraHealth)
			{
				if(CameraHealthReceived != null)
				{
                    CameraHealthEventArgs cameraHealthArgs = new CameraHealthEventArgs();
					cameraHealthArgs.ReceivedCameraHealth = (CameraHealth)args.ConsoleEvent;
					CameraHealthReceived(this, cameraHealthArgs);
				}		
			}
			else if(args.ConsoleEvent is CameraInfo[])
			{
				if(CameraInfoReceived != null)
				{
                    CameraInfoEventArgs cameraInfoArgs = new CameraInfoEventArgs();
					cameraInfoArgs.ReceivedCameraInfo = (CameraInfo[])args.ConsoleEvent;
					CameraInfoReceived(this, cameraInfoArgs);
				}
			}
			else if(args.ConsoleEvent is ViewInfoSet)
			{
				if(CameraViewsReceived != null)
				{
                    CameraViewsEventArgs cameraViewsArgs = new CameraViewsEventArgs();
					cameraViewsArgs.CameraID = ((ViewInfoSet)args.ConsoleEvent).CameraID;
					cameraViewsArgs.ReceivedViewInfo = ((ViewInfoSet)args.ConsoleEvent).ViewInfoList;
					CameraViewsReceived(this, cameraViewsArgs);
				}
			}
			else if(args.ConsoleEvent is ConnectionLostStatus)
			{
				// Sources are told apart by runtime type, so this assumes the two console classes
				// are different types.
				if(Object.ReferenceEquals(sender.GetType(), mAlertConsole.GetType()))
				{
					this.DisconnectAlertConsole();
					if(ConnectionLost != null)
					{
						// A full Disconnect runs only when someone listens to ConnectionLost;
						// otherwise only the alert console is closed.
						this.Disconnect();
						ConnectionLostEventArgs connLostArgs = new ConnectionLostEventArgs();
						connLostArgs.Status = (ConnectionLostStatus)args.ConsoleEvent;
						ConnectionLost(this, connLostArgs);
					}
				}
				if(Object.ReferenceEquals(sender.GetType(), mAdminConsole.GetType()))
				{
					this.DisconnectAdminConsole();
				}	
			}
			else if(args.ConsoleEvent is CameraRuleInfo[])
			{
				if(CameraRulesReceived != null)
				{
					CameraRulesEventArgs camRulesArgs = new CameraRulesEventArgs();
					camRulesArgs.ReceivedRuleInfo = args.ConsoleEvent as CameraRuleInfo[];
					CameraRulesReceived(this, camRulesArgs);
				}
			}
		}

		/// <summary>
		/// Method called to disconnect the alert console, which also terminates the thread for listening.
		/// </summary>
		private bool DisconnectAlertConsole()
		{
			bool discAlertConnectionSuccess = true;
			if(mAlertConsole.IsConnected)
			{
				// The handler is removed before disconnecting so no packet arrives during
				// shutdown.
				mAlertConsole.DataPacketEvent -= new EventHandler(OnNewDataPacket);
				discAlertConnectionSuccess = mAlertConsole.Disconnect();
			}
			return discAlertConnectionSuccess;
		}

		/// <summary>
		/// Method called to disconnect the admin console, which also terminates the thread for listening.
		/// </summary>
		private bool DisconnectAdminConsole()
		{
			bool discAdminConnectionSuccess = true;
			if(mAdminConsole.IsConnected)
			{
				mAdminConsole.DataPacketEvent -= new EventHandler(OnNewDataPacket);
				discAdminConnectionSuccess = mAdminConsole.Disconnect();
			}
			return discAdminConnectionSuccess;
		}

		/// <summary>
		/// Check to see if the communication daemon is offline or not, throw an exception if it is.
		/// </summary>
		private void CheckIfDaemonOffline()
		{
			// IsConnected needs both consoles, so losing either one counts as the daemon being
			// offline.
			if(!IsConnected)
			{
				throw new CommunicationDaemonOfflineException("Communication Daemon is Offline.");
			}
		}

		/// <summary>
		/// Check to see if the VEW Server is offline or not, throw an exception if it is.
		/// </summary>
		private void CheckIfVEWServerOffline()
		{
			if(!mServerConnection.IsOnline)
			{
				throw new VEWServerOfflineException("VEW Server is offline.");
			}
		}
	}

	#region GatewayEventArgs
	/// <summary>
	/// Wrapper for the alert arriving entities.
	/// </summary>
	public class AlertEventArgs : EventArgs
	{
		/// <summary>
		/// Alert data item.
		/// </summary>
		private Alert mAlert											= null;

		/// <summary>
		/// Constructor for AlertArrivedArgs
		/// </summary>
		public AlertEventArgs(){}

		/// <summary>
		/// This property IS the event.
		/// </summary>
		public AldeVex.ClientSDKCommon.Alert ReceivedAlert
		{
			get{return this.mAlert;}
			set{this.mAlert = value;}
		}
	}

	/// <summary>
	/// Wrapper for the server status entities.
	/// </summary>
	public class ServerStatusEventArgs : EventArgs
	{
		/// <summary>
		/// Connection status item.
		/// </summary>
		private ConnectionStatus mConnectionStatus					= null;

		/// <summary>
		/// Constructor for ServerStatusChangedArgs
		/// </summary>
		public ServerStatusEventArgs(){}

		/// <summary>
		/// This property IS the event.
		/// </summary>
		public ConnectionStatus ReceivedConnectionStatus
		{
			get{return this.mConnectionStatus;}
			set{this.mConnectionStatus = value;}
		}
	}

	/// <summary>
	/// Wrapper for the camera status entities.
	/// </summary>
	public class CameraStatusEventArgs : EventArgs
	{
		/// <summary>
		/// Camera status item.
		/// </summary>
		private CameraStatus mCameraStatus							= null;

		/// <summary>
		/// Constructor for CameraStatusArgs
		/// </summary>
		public CameraStatusEventArgs(){}

		/// <summary>
		/// This property IS the event.
		/// </summary>
		public CameraStatus ReceivedCameraStatus
		{
			get{return this.mCameraStatus;}
			set{this.mCameraStatus = value;}
		}
	}

	/// <summary>
	/// Wrapper for the camera health entities.
	/// </summary>
	public class CameraHealthEventArgs : EventArgs
	{
		/// <summary>
		/// Camera health item.
		/// </summary>
		private CameraHealth mCameraHealth							= null;

		/// <summary>
		/// Constructor for CameraHealthArgs
		/// </summary>
		public CameraHealthEventArgs(){}

		/// <summary>
		/// This property IS the event.
		/// </summary>
		public CameraHealth ReceivedCameraHealth
		{
			get{return this.mCameraHealth;}
			set{this.mCameraHealth = value;}
		}
	}

	/// <summary>
	/// Wrapper for the camera info entities.
	/// </summary>
	public class CameraInfoEventArgs : EventArgs
	{
		/// <summary>
		/// Camera info set item.
		/// </summary>
		private CameraInfo[] mCameraInfoSet							= null;

		/// <summary>
		/// Constructor for CameraInfoArgs
		/// </summary>
		public CameraInfoEventArgs(){}

		/// <summary>
		/// This property IS the event.
		/// </summary>
		public CameraInfo[] ReceivedCameraInfo
		{
			get{return this.mCameraInfoSet;}
			set{this.mCameraInfoSet = value;}
		}
	}

	/// <summary>
	/// Wrapper for the camera views entities.
	/// </summary>
	public class CameraViewsEventArgs : EventArgs
	{
		/// <summary>
		/// Camera ID for views.
		/// </summary>
		private Guid mCameraID										= Guid.Empty;

		/// <summary>
		/// Camera views set item.
		/// </summary>
		private ViewInfo[] mViewInfoSet								= null;

		/// <summary>
		/// Constructor for CameraViewsArgs
		/// </summary>
		public CameraViewsEventArgs(){}

		/// <summary>
		/// The id of the camera which the views belong to.
		/// </summary>
		public System.Guid CameraID
		{
			get{return this.mCameraID;}
			set{mCameraID = value;}
		}

		/// <summary>
		/// Returns the ID as a string.
		/// </summary>
		public string CameraIDString
		{
			get{return CameraID.ToString();}
		}

		/// <summary>
		/// This property IS the event.
		/// </summary>
		public ViewInfo[] ReceivedViewInfo
		{
			get{return this.mViewInfoSet;}
			set{this.mViewInfoSet = value;}
		}
	}

	/// <summary>
	/// Wrapper for the lost connection status.
	/// </summary>
	public class ConnectionLostEventArgs : EventArgs
	{
		/// <summary>
		/// Details of who (Daemon or Server) the disconnect came from.
		/// </summary>
		private ConnectionLostStatus mConnectionLostStatus;

		/// <summary>
		/// Constructor for the ConnectionLostArgs.
		/// </summary>
		public ConnectionLostEventArgs(){}

		/// <summary>
		/// The status which tells us if the daemon or the vew server went offline first.
		/// </summary>
		public ConnectionLostStatus Status
		{
			get{return this.mConnectionLostStatus;}
			set{this.mConnectionLostStatus = value;}
		}
	}

	/// <summary>
	/// Wrapper for the camera rules entities.
	/// </summary>
	public class CameraRulesEventArgs : EventArgs
	{
		/// <summary>
		/// Camera rules set item.
		/// </summary>
		private CameraRuleInfo[] mRules;

		/// <summary>
		/// Constructor for CameraRulesArgs
		/// </summary>
		public CameraRulesEventArgs(){}

		/// <summary>
		/// This property IS the event.
		/// </summary>
		public CameraRuleInfo[] ReceivedRuleInfo
		{
			get{return mRules;}
            set{mRules = value;}
		}
	}
	#endregion
}
