using System;

namespace SystemInfrastructure.Data
{
	/// <summary>
	/// What an alert query asks for: a time range, and one camera or all.
	/// </summary>
	public class AlertQueryInfo
	{
		private DateTime mFrom;
		private DateTime mTo;
		private string mCameraId;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="from">The beginning of the time range</param>
		/// <param name="to">The end of the time range</param>
		/// <param name="cameraId">The camera's ID; empty or null for all cameras</param>
		public AlertQueryInfo(DateTime from, DateTime to, string cameraId)
		{
			mFrom = from;
			mTo = to;
			mCameraId = cameraId;
		}

		/// <summary>
		/// The beginning of the time range.
		/// </summary>
		public DateTime From
		{
			get{return this.mFrom;}
		}

		/// <summary>
		/// The end of the time range.
		/// </summary>
		public DateTime To
		{
			get{return this.mTo;}
		}

		/// <summary>
		/// The camera's ID; empty or null for all cameras.
		/// </summary>
		public string CameraId
		{
			get{return this.mCameraId;}
		}
	}
}
