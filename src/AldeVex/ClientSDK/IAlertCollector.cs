using System;
using AldeVex.ClientSDKCommon;
using AldeVex.ClientSDKUtils;

namespace AldeVex.ClientSDK
{
	#region IAlertCollector

	/// <summary>
	/// The AlertCollector provides an asynchronous alert-collection algorithm for the ClientSDK.
	/// The application tells the Gateway to begin connecting to the server, but any gateway-related
	/// methods called after the connection process has been initiated will block until the
	/// connect operation has completed.  Therefore, applications would be unresponsive to user
	/// input.    Alert collectors provide a workaround for this blocking issue by enabling
	/// immediate return from the Connect()
	/// call and buffering the alerts until the application can call a non-blocking method to 
	/// retrieve the alerts.  It is important to note utilizing this method of alert retrieval,
	/// all camera-related methods will also return immediately without blocking.
	/// The application calls the
	/// StartCollecting method from the Gateway to start the alert collection process. This method
	/// immediately returns an AlertCollector reference that the application must use to access
	/// the alert buffer. Once the application calls StartCollecting, it 
	/// may call the non-blocking RetrieveCollectedAlerts method from the alert collector at any
	/// time to retrieve the alerts received from the server up to that point in time.
	/// </summary>
	public interface IAlertCollector
	{
		/// <summary>
		/// Start collecting alerts from the Gateway.  Alerts that arrive from
		/// the point-in-time that StartCollecting() is called until StopCollecting() is
		/// called will be collected by the AlertCollector instance.
		/// </summary>
		void StartCollecting(bool withImages);

		/// <summary>
		/// Gets the array of Alert instances that represent the alerts that have been
		/// collected by the AlertCollector instance since the last call to this method.
		/// </summary>
		/// <returns>An array of Alert objects collected since the last call to this method</returns>
		Alert[] RetrieveCollectedAlerts();

		/// <summary>
		/// Stops the current alert-collection operation.
		/// </summary>
		void StopCollecting();
	}
	#endregion IAlertCollector

	#region IStoredAlertSelector

	/// <summary>
	/// This is the StoredAlertSelector interface.
	/// </summary>
	public interface IStoredAlertSelector
	{
		/// <summary>
		/// Queries the database for matching alerts, without image data.  Use this method to
		/// place a limit on the number of returned alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <param name="maxRecords">The maximum number of database records to be returned</param>
		/// <returns>An Alert array containing the query results</returns>
		Alert[] QueryAlerts(DateTime from, DateTime to, int maxRecords);

		/// <summary>
		/// Queries the database for matching alerts, with or without image data.  Use this method to
		/// place a limit on the number of returned alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <param name="maxRecords">The maximum number of database records to be returned</param>
		/// <param name="includeImages">To include image data, specify true for this parameter</param>
		/// <returns>An Alert array containing the query results</returns>
		Alert[] QueryAlerts(DateTime from, DateTime to, int maxRecords, bool includeImages);

		/// <summary>
		/// Queries the database for matching alerts, with or without image data, 
		/// from a specified camera.  Use this method to
		/// place a limit on the number of returned alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <param name="maxRecords">The maximum number of database records to be returned</param>
		/// <param name="includeImages">To include image data, specify true for this parameter</param>
		/// <param name="ci">Camera Information.</param>
		/// <returns>An Alert array containing the query results</returns>
        Alert[] QueryAlerts(DateTime from, DateTime to, int maxRecords, bool includeImages, CameraInfo ci);

		/// <summary>
		/// Queries the database for matching alerts, with or without image data, 
		/// from a specified camera.  Use this method to
		/// place a limit on the number of returned alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <param name="maxRecords">The maximum number of database records to be returned</param>
		/// <param name="includeImages">To include image data, specify true for this parameter</param>
		/// <param name="cameraID">A camera id (can be null)</param>
		/// <returns>An Alert array containing the query results</returns>
        Alert[] QueryAlerts(DateTime from, DateTime to, int maxRecords, bool includeImages, String cameraID);

		/// <summary>
		/// Counts the database for matching alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <returns>A count of the alerts that match the query criteria</returns>
		int CountAlerts(DateTime from, DateTime to);

		/// <summary>
		/// Counts the database for matching alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <param name="ci">CameraInfo class instance.</param>
		/// <returns>A count of the alerts that match the query criteria</returns>
        int CountAlerts(DateTime from, DateTime to, CameraInfo ci);

		/// <summary>
		/// Counts the database for matching alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <param name="cameraID">A camera id (can be null)</param>
		/// <returns>A count of the alerts that match the query criteria</returns>
        int CountAlerts(DateTime from, DateTime to, String cameraID);

		/// <summary>
		/// Retrieves a list of CameraInfo from the database.
		/// </summary>
		/// <returns>An array of CameraInfo</returns>
		CameraInfo[] GetCameraList();

		/// <summary>
		/// Retrieves a list of ViewInfo from the database for the specified camera.
		/// </summary>
		/// <param name="ci">The camera ID</param>
		/// <returns>An array of ViewInfo</returns>
		ViewInfo[] GetViewsForCamera(CameraInfo ci);

		/// <summary>
		/// Retrieves a list of ViewInfo from the database for the specified camera.
		/// </summary>
		/// <param name="cameraID">The camera ID</param>
		/// <returns>An array of ViewInfo</returns>
		ViewInfo[] GetViewsForCamera(String cameraID);
	}
	#endregion IStoredAlertSelector

	#region IGateway
	// Delegates for Gateway  Events.
	public delegate void AlertEventHandler(object sender, AlertEventArgs e);
	/// <summary>
	/// This has the same signature as AlertEventHandler. It is kept as a separate type so the
	/// events that carry images can be told apart from those that do not.
	/// </summary>
	public delegate void AlertWithImagesEventHandler(object sender, AlertEventArgs e);
	/// <summary>
	/// Every handler follows the standard (sender, EventArgs) event pattern, with its own argument
	/// type.
	/// </summary>
	public delegate void ServerStatusEventHandler(object sender, ServerStatusEventArgs e);
	/// <summary>
	/// The status and health events use separate argument types, so a subscriber to one does not
	/// receive the other.
	/// </summary>
	public delegate void CameraStatusEventHandler(object sender, CameraStatusEventArgs e);
	public delegate void CameraHealthEventHandler(object sender, CameraHealthEventArgs e);
	public delegate void CameraInfoEventHandler(object sender, CameraInfoEventArgs e);
	public delegate void CameraViewsEventHandler(object sender, CameraViewsEventArgs e);
	/// <summary>
	/// Per the Gateway summary, this event is raised after the connection is torn down. Handlers
	/// should not assume the link is still usable.
	/// </summary>
	public delegate void ConnectionLostEventHandler(object sender, ConnectionLostEventArgs e);
	/// <summary>
	/// Rules arrive through this event only in response to QueryCameraRules.
	/// </summary>
	public delegate void CameraRulesEventHandler(object sender, CameraRulesEventArgs e);	
	
	/// <summary>
	/// The Gateway class provides neccesary functionality for direct access to the
	/// VEW server.  To connect to the VEW server, the application must first 
	/// create an instance of the Gateway object and then subscribe
	/// to the events it provides.  Then the application calls the Connect method
	/// to initiate a connection to the server.  The Disconnect method closes the
	/// connection.  The IsConnected property provides the connected status.  When
	/// the connection to the server is lost, the ConnectionLostEvent is generated.
	/// </summary>
	public interface IGateway
	{
		#region Public Methods

		/// <summary>
		/// This method will attempt to open a connection to a VEW server. It will read
		/// the default VEW server address and port from the client configuration file.
		/// 
		/// Connect must be called before any method which requests or sends data is
		/// called. This includes, but not limited to QueryCameraInfo, StartCamera calls 
		/// and etc. 
		/// </summary>
       void Connect();

		/// <summary>
		/// Disconnect from the VEW server.
		/// </summary>
       void Disconnect();
		
       /// <summary>
        /// Gets a nonpublic access alert collector object reference from Gateway.  
        /// </summary>
       IAlertCollector AlertCollector
       {
           // This is read-only on the interface, so the Gateway implementation owns the
           // collector's lifetime.
           get;
       }

		/// <summary>
		/// Gets a nonpublic access stored alert selector object reference from Gateway.  
		/// </summary>
       IStoredAlertSelector StoredAlertSelector
       {
           // This is read-only here as well. The selector comes from the Gateway rather than being
           // built by the caller.
           get;
       }

		/// <summary>
		/// Gets a status to describe if Gateway is connected to server
		/// </summary>
       bool IsConnected
       {
           // Callers should check this before the query or camera methods, which require Connect
           // to have been called first.
           get;
       }

		/// <summary>
		/// Gets a VEW server properties from a connected server.
		/// </summary>
       ServerProperties VEWServerProperties { get; }
		#endregion	// Public Methods
		
		#region QueryMethods
		/// <summary>
		/// Queries for information about all the cameras that are attached to the server.  The
		/// gateway dispatches a CameraInfoReceived event when a camera information record is
		/// returned from the server.  There can be one of these events dispatched for each camera
		/// attached to the server at the specific time that this method is called.  The camera
		/// information should include the camera id, name, type, streaming status, and configuration.
		/// </summary>
       void QueryCameraInfo();
		
		/// <summary>
		/// Queries for the set of viewing zones that are configured for this camera.  The
		/// gateway dispatches a CameraViewsEvent when this information is returned from the
		/// server.  The event arguments contain the view record for each view is configured
		/// for the camera.
		/// </summary>
		/// <param name="cameraID">The camera id</param>
       void QueryCameraViews(Guid cameraID);
		/// <summary>
		/// Queries for the set of viewing zones that are configured for this camera.  The
		/// gateway dispatches a CameraViewsEvent when this information is returned from the
		/// server.  The event arguments contain the view record for each view is configured
		/// for the camera.
		/// </summary>
		/// <param name="cameraID">The camera id</param>
       void QueryCameraViews(String cameraID);

		/// <summary>
		/// Queries the server for the current runtime status of the specified camera.  When the cameraID
		/// parameter is an empty string, the server sends a status for all cameras being serviced by the
		/// server.  When a camera id is supplied, the server only sends the status for the camera
		/// issuing the query.  The runtime status for a camera provides whether the camera is
		/// streaming, and if so, the frame rate and other statistics about the camera.
		/// </summary>
		/// <param name="cameraID">The camera id</param>
       void QueryCameraStatus(Guid cameraID);
		/// <summary>
		/// Queries the server for the current runtime status of the specified camera.  When the cameraID
		/// parameter is an empty string, the server sends a status for all cameras being serviced by the
		/// server.  When a camera id is supplied, the server only sends the status for the camera
		/// issuing the query.  The runtime status for a camera provides whether the camera is
		/// streaming, and if so, the frame rate and other statistics about the camera.
		/// </summary>
		/// <param name="cameraID">The camera id</param>
       void QueryCameraStatus(String cameraID);

		/// <summary>
		/// Query server for Rules configured for the given camera.
		/// </summary>
		/// <param name="cameraID">The camera id</param>
       void QueryCameraRules(Guid cameraID);
		/// <summary>
		/// Query server for Rules configured for the given camera.
		/// </summary>
		/// <param name="cameraID">The camera id</param>
       void QueryCameraRules(String cameraID);
		#endregion QueryMethods

		#region CameraMethods
		/// <summary>
		/// Request the VEW server to start streaming the specified camera.
		/// </summary>
		/// <param name="daemonIP">ip of the VEW server</param>
		/// <param name="cameraID">The camera id</param>
		void StartCamera(String daemonIP, Guid cameraID);
		/// <summary>
		/// Request the VEW server to start streaming the specified camera.
		/// </summary>
		/// <param name="daemonIP">ip of the VEW server</param>
		/// <param name="cameraID">The camera id</param>
       void StartCamera(String daemonIP, String cameraID);

		/// <summary>
		/// Request the VEW server to stop streaming the specified camera.
		/// </summary>
		/// <param name="daemonIP">ip of the VEW server</param>
		/// <param name="cameraID">The camera id</param>
       void StopCamera(String daemonIP, Guid cameraID);
		/// <summary>
		/// Request the VEW server to stop streaming the specified camera.
		/// </summary>
		/// <param name="daemonIP">ip of the VEW server</param>
		/// <param name="cameraID">The camera id</param>
       void StopCamera(String daemonIP, String cameraID);
		#endregion CameraMethods
		
		#region Events

		/// <summary>
		/// Generated when an alert has been received from the server.  The applicaiton should subscribe
		/// to this event and process incoming alerts if it receives them.
		/// </summary>
       event AlertEventHandler AlertReceived;
		/// <summary>
		/// Generated when an alert with images has been received from the server.  The applicaiton should subscribe
		/// to this event and process incoming alerts with images if it receives them.
		/// </summary>
       event AlertWithImagesEventHandler AlertWithImagesReceived;
		/// <summary>
		/// Generated when a server status message has been received from the server.  The applicaiton
		/// should subscribe to this event and process incoming alerts if it receives them.
		/// </summary>
       event ServerStatusEventHandler ServerStatusReceived;
		/// <summary>
		/// Generated when a camera status message has been received from the server.  The applicaiton
		/// should subscribe to this event and process incoming alerts if it receives them.
		/// </summary>
       event CameraStatusEventHandler CameraStatusReceived;
		/// <summary>
		/// Generated when the server has returned a camera health status.  The applicaiton
		/// should subscribe to this event and process incoming alerts if it receives them.
		/// </summary>
       event CameraHealthEventHandler CameraHealthReceived;
		/// <summary>
		/// Generated when the server has returned cmaera information.  The applicaiton
		/// should subscribe to this event and process incoming alerts if it receives them.
		/// </summary>
       event CameraInfoEventHandler CameraInfoReceived;
		/// <summary>
		/// Generated when the server has returned camera views.  The applicaiton
		/// should subscribe to this event and process incoming alerts if it receives them.
		/// </summary>
       event CameraViewsEventHandler CameraViewsReceived;
		/// <summary>
		/// Generated when the server has returned camera Rules.  The applicaiton
		/// should subscribe to this event and process incoming alerts if it receives them.
		/// </summary>
       event CameraRulesEventHandler CameraRulesReceived;

		/// <summary>
		/// Generated when the connection to the server has been lost.  The applicaiton
		/// should subscribe to this event and process incoming alerts if it receives them.
		/// The GateWay object destroy the network connection and link when this event is sent.
		/// </summary>
       event ConnectionLostEventHandler ConnectionLost;


		#endregion Events

    }
	#endregion IGateway

}
