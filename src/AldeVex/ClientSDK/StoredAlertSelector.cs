using System;
using System.Collections;

using AldeVex.ClientSDKCommon;
using AldeVex.ClientSDKUtils;
using SystemInfrastructure;
using SystemInfrastructure.Data;

using Util;

namespace AldeVex.ClientSDK
{
	/// <summary>
	/// The StoredAlertSelector class provides functionality for querying the AlertData database
	/// and retrieving alert data.  It can be used alone or together with AlertCollector to get
	/// both recent and stored alert data.
	/// </summary>
	public class StoredAlertSelector : IStoredAlertSelector, IDisposable
	{
		#region Private variables
		/// <summary>
		/// AlertStore is the VA's infrastructure object that provides data access to the
		/// database's alert storage.  This class uses it to query the database and retrieve
		/// alert metadata as well as image data.
		/// </summary>
		private AlertStore mAlertStore = null;

		/// <summary>
		/// ILogger is an instance of our common logger interface.  This class uses it for simple
		/// error reporting.
		/// </summary>
		private Util.ILogger mLogger = null;

		/// <summary>
		/// Kept beside mAlertStore because GetViewsForCamera passes the connect string to the store
		/// again on every call.
		/// </summary>
		private string mDBConnectString = null;
		#endregion	// Private variables

		#region Constructors / Destructors
		/// <summary>
		/// Constructor that creates a new StoredAlertSelector object.  A valid database connect string
		/// as well as an ILogger instance must be provided.
		/// </summary>
		/// <param name="dbConnectString">A database connect string</param>
		/// <param name="logger">An instance of an object implementing the ILogger interface</param>
		public StoredAlertSelector(String dbConnectString, ILogger logger)
		{
			// An empty string is rejected the same way as null, so a constructed selector always
			// holds a non-empty connect string.
			if ((dbConnectString == null) || dbConnectString.Equals(String.Empty))
			{
				throw new ApplicationException("StoredAlertSelector: database connection string not provided");
			}

			// Every query path logs through mLogger without a null check, so a missing logger has
			// to be rejected here rather than later.
			if ((logger == null))
			{
				throw new ApplicationException("StoredAlertSelector: no logger provided");
			}

			// mAlertStore is created only after both checks pass, so a constructor that throws
			// never leaves a store behind that would need disposing.
			mLogger = logger;
			mAlertStore = new AlertStore(dbConnectString);
			mDBConnectString = dbConnectString;
		}

		#endregion	// Constructors / Destructors

		#region Private methods
		/// <summary>
		/// Helper method that extracts a camera ID from a CameraInfo object
		/// </summary>
		/// <param name="ci">A CameraInfo object</param>
		/// <returns>A camera ID string</returns>
		private String ExtractCameraId(CameraInfo ci)
		{
			// A null camera becomes String.Empty, which the query overloads treat the same as a
			// null camera ID.
			if (ci == null)
			{
				return String.Empty;
			}

			// If the ID is an Empty ID, use String.Empty as the return value.
			if (ci.ID.Equals(Guid.Empty))
			{
				// Guid.Empty is mapped to String.Empty so that an unset ID acts as "no camera"
				// instead of matching no rows.
				return String.Empty;
			}
			
			return ci.ID.ToString();
		}

		/// <summary>
		/// Helper method that extracts a camera ID from a string
		/// </summary>
		/// <param name="cameraId">The camera ID</param>
		/// <returns>A valid camera ID string</returns>
		private String ExtractCameraId(String cameraId)
		{
			if (cameraId == null)
				return String.Empty;
			
			// This compares against the default Guid.ToString() form of Guid.Empty, which is 36
			// characters of zeros and hyphens. The same empty Guid written in another format, such
			// as braced or uppercase, passes through unchanged.
			if (cameraId.Equals(Guid.Empty.ToString()))
				return String.Empty;

			return cameraId;
		}
		#endregion	// Private methods

		#region Public interface
		/// <summary>
		/// Queries the database for matching alerts, without image data.  Use this method to
		/// place a limit on the number of returned alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <param name="maxRecords">The maximum number of database records to be returned</param>
		/// <returns>An Alert array containing the query results</returns>
		public Alert[] QueryAlerts(DateTime from, DateTime to, int maxRecords)
		{
			return QueryAlerts(from, to, maxRecords, false);
		}

		/// <summary>
		/// Queries the database for matching alerts, with or without image data.  Use this method to
		/// place a limit on the number of returned alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <param name="maxRecords">The maximum number of database records to be returned</param>
		/// <param name="includeImages">To include image data, specify true for this parameter</param>
		/// <returns></returns>
		public Alert[] QueryAlerts(DateTime from, DateTime to, int maxRecords, bool includeImages)
		{
			// Null string passes "all cameras" filter to query method.
			return QueryAlerts(from, to, maxRecords, includeImages, (String)null);
		}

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
		/// <returns></returns>
		public Alert[] QueryAlerts(DateTime from, DateTime to, int maxRecords, bool includeImages, CameraInfo ci)
		{		
			// The CameraInfo is reduced to an ID string, so this overload follows the same
			// filtering rules as the string overload.
			return QueryAlerts(from, to, maxRecords, includeImages, ExtractCameraId(ci));
		}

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
		/// <returns></returns>
		public Alert[] QueryAlerts(DateTime from, DateTime to, int maxRecords, bool includeImages, String cameraID)
		{
			// Construct a query to pass to the Alert Store.
			AlertQueryInfo query = new AlertQueryInfo(from, to, ExtractCameraId(cameraID));
			// adc stays null only if the query throws, and that path rethrows, so
			// ProcessAlertQueryResults never receives null from here.
			AlertDataCollection adc = null;

			// The store query is the only step whose failure reaches the caller. Conversion
			// failures further down are logged and skipped.
			try
			{
				// Execute the query, using no ordering or paging (yet).
				adc = mAlertStore.StandaloneQuery(query, 0, maxRecords);
			}
			catch (Exception ex)
			{
				// Log the details of the failure before passing the exception on to the caller.
				mLogger.WriteLine(this, "StoredAlertSelector.QueryAlerts: caught " + ex.GetType().ToString() + " exception during actual query: " + ex.Message);
				if (ex.InnerException != null)
				{
					mLogger.WriteLine(this, "inner exception: " + ex.InnerException.Message);
				}
				mLogger.WriteLine(this, ex.StackTrace);
				// A bare throw keeps the original stack trace. Using throw ex would reset it to
				// this line.
				throw;
			}

			// This string is built only after a successful query, and it is used just to enrich
			// the message when Transformer returns null.
			string debugQueryData = "from: " + from.ToString() + "; to: " + to.ToString() +
				"; maxRecords: " + maxRecords.ToString() + "; includeImages: " + includeImages.ToString() +
				"; Camera ID: ";

			// The raw cameraID is logged here, not the normalised one, so a caller-supplied
			// Guid.Empty string shows up as given.
			if (cameraID == null)
			{
				debugQueryData += "null";
			}
			else
			{
				debugQueryData += cameraID;
			}

			// The result can hold fewer than maxRecords items, because alerts that fail conversion
			// are dropped.
			return ProcessAlertQueryResults(adc, debugQueryData, includeImages);
		}

		/// <summary>
		/// Processes the AlertDataCollection returned by a query to the Alert Store, converting
		/// each AlertData instance into an Alert and creating an array of Alerts to return to the caller.
		/// </summary>
		/// <param name="adc">An instance of the AlertDataCollection</param>
		/// <param name="debugQueryData">A string containing information about the query that was executed</param>
		/// <param name="includeImages">
		/// Indicates whether or not to include the image data in the converted alert.
		/// Specify true to include the image data.  If false, the image data will not be retrieved from the database.
		/// This option can considerably affect the speed and performance of queries, so choose this option wisely. 
		/// </param>
		/// <returns></returns>
		private Alert[] ProcessAlertQueryResults(AlertDataCollection adc, String debugQueryData, bool includeImages)
		{
			// Convert the AlerDataCollection into an Alert array and return it to the caller.
			ArrayList alerts = new ArrayList();
			// a is reassigned on every pass, and the null check below keeps a null result out of
			// the list.
			Alert a;

			foreach (AlertData tmp in adc)
			{
				try
				{
					a = Transformer.ToAlert(tmp, includeImages);

					if (a == null)
					{
						// Throwing here sends a null conversion down the same logged-and-skipped
						// path as a Transformer exception.
						throw new ApplicationException("StoredAlertSelector.ProcessAlertQueryResults(): Transformer returned null when attempting to convert AlertDescriptor to an Alert. Query Data: " + debugQueryData);
					}

					alerts.Add(a);
				}
				catch (Exception ex)
				{
					// Do not throw, just log the transform error for later "debugging".
					mLogger.WriteLine(this, ex.Message);
				}
			}

			// An empty or fully failing result gives an empty array, never null.
			return alerts.ToArray(typeof(Alert)) as Alert[];
		}

		/// <summary>
		/// Counts the database for matching alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <returns>A count of the alerts that match the query criteria</returns>
		public int CountAlerts(DateTime from, DateTime to)
		{
			// Null string passes "all cameras" filter to query method.
			return CountAlerts(from, to, (String)null);
		}

		/// <summary>
		/// Counts the database for matching alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <param name="ci">CameraInfo class instance.</param>
		/// <returns>A count of the alerts that match the query criteria</returns>
		public int CountAlerts(DateTime from, DateTime to, CameraInfo ci)
		{		
			// A null CameraInfo, or one with an empty ID, counts alerts for all cameras.
			return CountAlerts(from, to, ExtractCameraId(ci));
		}

		/// <summary>
		/// Counts the database for matching alerts.
		/// </summary>
		/// <param name="from">The beginning of the query time range</param>
		/// <param name="to">The end of the query time range</param>
		/// <param name="cameraID">A camera id (can be null)</param>
		/// <returns>A count of the alerts that match the query criteria</returns>
		public int CountAlerts(DateTime from, DateTime to, String cameraID)
		{
			// Construct a query to pass to the Alert Store.
			AlertQueryInfo query = new AlertQueryInfo(from, to, ExtractCameraId(cameraID));			
			// Store exceptions are not caught or logged here, unlike in QueryAlerts.
			return mAlertStore.CountAlerts(query);
		}

		/// <summary>
		/// Retrieves a list of CameraInfo from the database.
		/// </summary>
		/// <returns>An array of CameraInfo</returns>
		public CameraInfo[] GetCameraList()
		{
			// The first iteration will read in the cameras from the database
			// so the code below can work with the cameras accessed via the .Cameras property.
			object cameras = mAlertStore.Cameras;
			// The value read from Cameras above is not used. The read is kept only so that
			// AlertSources is filled before the loop runs.
			ArrayList ciList = new ArrayList();
			CameraInfo ci;

			// This iterates the store's in-memory data set rows, not a fresh query result.
			foreach (AlertDataStore.AlertSourcesRow tmp in mAlertStore.AlertDataStore.AlertSources)
			{
				try
				{
					// Rows that convert to null are silently skipped. Rows whose conversion throws
					// are logged and skipped.
					ci = Transformer.ToCameraInfo(tmp);

					if (ci != null)
					{
						ciList.Add(ci);
					}
				}
				catch (Exception ex)
				{
					// Do not throw, just log the transform error for later "debugging".
					mLogger.WriteLine(this, ex.Message);
				}
			}

			// The result holds one entry per row that converted successfully. It may be empty but
			// is never null.
			return ciList.ToArray(typeof(CameraInfo)) as CameraInfo[];
		}

		/// <summary>
		/// Retrieves a list of ViewInfo from the database for the specified camera.
		/// </summary>
		/// <param name="ci">The camera ID</param>
		/// <returns>An array of ViewInfo</returns>
		public ViewInfo[] GetViewsForCamera(CameraInfo ci)
		{
			// A null CameraInfo or Guid.Empty turns into String.Empty, which the string overload
			// rejects with a log entry and an empty array.
			return GetViewsForCamera(this.ExtractCameraId(ci));
		}

		/// <summary>
		/// Retrieves a list of ViewInfo from the database for the specified camera.
		/// </summary>
		/// <param name="cameraID">The camera ID</param>
		/// <returns>An array of ViewInfo</returns>
		public ViewInfo[] GetViewsForCamera(String cameraID)
		{
			// The list is created first so that every early exit can return an empty array instead
			// of null.
			ArrayList viList = new ArrayList();

			if ((cameraID == null) || cameraID.Equals(String.Empty))
			{
				mLogger.WriteLine(this, "StoredAlertSelector.GetViewsForCamera(): null or empty cameraID supplied");
				return viList.ToArray(typeof(ViewInfo)) as ViewInfo[];
			}

			Guid camera;
			try
			{
				// The Guid constructor throws FormatException or OverflowException for text it
				// cannot parse. The catch turns that into an empty result.
				camera = new Guid(cameraID);
			}
			catch (Exception)
			{
				mLogger.WriteLine(this, "StoredAlertSelector.GetViewsForCamera(): invalid cameraID supplied: \"" + cameraID + "\"");
				return viList.ToArray(typeof(ViewInfo)) as ViewInfo[];
			}

			// The store's exceptions are not caught here and reach the caller.
			ArrayList alList = mAlertStore.GetViewsForCamera(camera, mDBConnectString);
			ViewInfo vi;

			foreach (AlertStore.ViewData tmp in alList)
			{
				// Null entries from the store are skipped without being logged.
				if (tmp != null)
				{
					try
					{
						vi = Transformer.ToViewInfo(tmp);

						if (vi != null)
						{
							viList.Add(vi);
						}
					}
					catch (Exception ex)
					{
						// Do not throw, just log the transform error for later "debugging".
						mLogger.WriteLine(this, ex.Message);
					}
				}
			}

			return viList.ToArray(typeof(ViewInfo)) as ViewInfo[];
		}
		#endregion	// Public interface

		#region IDisposable Members

		/// <summary>
		/// This is the standard dispose pattern. Suppressing finalization stops the finalizer from
		/// running again after an explicit Dispose.
		/// </summary>
		public void Dispose()
		{
			// Dispose(true) may run more than once. Each call disposes mAlertStore again, because
			// the field is never cleared.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Subclasses override this method to release their own resources and should call the base
		/// implementation.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// When called from the finalizer (disposing is false), mAlertStore is not touched,
			// because it may already have been finalized.
			if (disposing)
			{
				// get rid of managed resources.
				if (mAlertStore != null)
					mAlertStore.Dispose();
			}
		}

		/// <summary>
		/// Disposes only with disposing set to false, so the finalizer itself releases nothing.
		/// </summary>
		~StoredAlertSelector()
		{
			 Dispose(false);
		}

		#endregion
	}
}
