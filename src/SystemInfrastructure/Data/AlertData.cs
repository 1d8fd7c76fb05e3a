using System;
using System.Collections;

namespace SystemInfrastructure.Data
{
	/// <summary>
	/// One alert read from the alert database. Its images are read only when Images is first
	/// asked for.
	/// </summary>
	public class AlertData
	{
		private AlertStore mStore;
		private Guid mID;
		private Guid mCameraID;
		private DateTime mTime;
		private string mDescription;
		private ArrayList mImages			= null;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">The store that reads the alert's images</param>
		public AlertData(AlertStore store, Guid id, Guid cameraID, DateTime time, string description)
		{
			mStore = store;
			mID = id;
			mCameraID = cameraID;
			mTime = time;
			mDescription = description;
		}

		/// <summary>
		/// The alert's ID.
		/// </summary>
		public Guid ID
		{
			get{return this.mID;}
		}

		/// <summary>
		/// The camera that raised the alert.
		/// </summary>
		public Guid CameraID
		{
			get{return this.mCameraID;}
		}

		/// <summary>
		/// When the alert was raised.
		/// </summary>
		public DateTime Time
		{
			get{return this.mTime;}
		}

		/// <summary>
		/// What the alert is about.
		/// </summary>
		public string Description
		{
			get{return this.mDescription;}
		}

		/// <summary>
		/// The alert's encoded images, each a byte array, read from the database on first use.
		/// </summary>
		public ArrayList Images
		{
			get
			{
				if(mImages == null)
				{
					mImages = mStore.ReadImages(mID);
				}
				return mImages;
			}
		}
	}

	/// <summary>
	/// The alerts a query returned.
	/// </summary>
	public class AlertDataCollection : CollectionBase
	{
		/// <summary>
		/// Adds an alert.
		/// </summary>
		public void Add(AlertData alert)
		{
			this.List.Add(alert);
		}
	}
}
