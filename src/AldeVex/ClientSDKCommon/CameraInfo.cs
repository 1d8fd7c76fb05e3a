using System;

namespace AldeVex.ClientSDKCommon
{
	/// <summary>
	/// A camera attached to the VEW server.
	/// </summary>
	[Serializable]
	public class CameraInfo
	{
		private Guid mID			= Guid.Empty;
		private string mName		= String.Empty;

		/// <summary>
		/// Constructor for an empty record, as XmlSerializer needs.
		/// </summary>
		public CameraInfo(){}

		/// <summary>
		/// Constructor.
		/// </summary>
		public CameraInfo(Guid id, string name)
		{
			mID = id;
			mName = name;
		}

		/// <summary>
		/// The camera's ID.
		/// </summary>
		public Guid ID
		{
			get{return this.mID;}
			set{this.mID = value;}
		}

		/// <summary>
		/// The camera's name.
		/// </summary>
		public string Name
		{
			get{return this.mName;}
			set{this.mName = value;}
		}
	}

	/// <summary>
	/// A viewing zone configured for a camera.
	/// </summary>
	[Serializable]
	public class ViewInfo
	{
		private Guid mID			= Guid.Empty;
		private Guid mCameraID		= Guid.Empty;
		private string mName		= String.Empty;

		/// <summary>
		/// Constructor for an empty record, as XmlSerializer needs.
		/// </summary>
		public ViewInfo(){}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ViewInfo(Guid id, Guid cameraID, string name)
		{
			mID = id;
			mCameraID = cameraID;
			mName = name;
		}

		/// <summary>
		/// The view's ID.
		/// </summary>
		public Guid ID
		{
			get{return this.mID;}
			set{this.mID = value;}
		}

		/// <summary>
		/// The ID of the camera the view belongs to.
		/// </summary>
		public Guid CameraID
		{
			get{return this.mCameraID;}
			set{this.mCameraID = value;}
		}

		/// <summary>
		/// The view's name.
		/// </summary>
		public string Name
		{
			get{return this.mName;}
			set{this.mName = value;}
		}
	}

	/// <summary>
	/// The views of one camera, as the server answers a views query.
	/// </summary>
	[Serializable]
	public class ViewInfoSet
	{
		private Guid mCameraID;
		private ViewInfo[] mViewInfoList;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ViewInfoSet(Guid cameraID, ViewInfo[] viewInfoList)
		{
			mCameraID = cameraID;
			mViewInfoList = viewInfoList;
		}

		/// <summary>
		/// The camera the views belong to.
		/// </summary>
		public Guid CameraID
		{
			get{return this.mCameraID;}
		}

		/// <summary>
		/// The camera's views.
		/// </summary>
		public ViewInfo[] ViewInfoList
		{
			get{return this.mViewInfoList;}
		}
	}

	/// <summary>
	/// A rule configured for a camera.
	/// </summary>
	[Serializable]
	public class CameraRuleInfo
	{
		private Guid mID			= Guid.Empty;
		private Guid mCameraID		= Guid.Empty;
		private string mName		= String.Empty;

		/// <summary>
		/// Constructor for an empty record, as XmlSerializer needs.
		/// </summary>
		public CameraRuleInfo(){}

		/// <summary>
		/// The rule's ID.
		/// </summary>
		public Guid ID
		{
			get{return this.mID;}
			set{this.mID = value;}
		}

		/// <summary>
		/// The ID of the camera the rule belongs to.
		/// </summary>
		public Guid CameraID
		{
			get{return this.mCameraID;}
			set{this.mCameraID = value;}
		}

		/// <summary>
		/// The rule's name.
		/// </summary>
		public string Name
		{
			get{return this.mName;}
			set{this.mName = value;}
		}
	}

	/// <summary>
	/// The runtime status of a camera.
	/// </summary>
	[Serializable]
	public class CameraStatus
	{
		private Guid mCameraID;
		private bool mIsStreaming;

		/// <summary>
		/// Constructor.
		/// </summary>
		public CameraStatus(Guid cameraID, bool isStreaming)
		{
			mCameraID = cameraID;
			mIsStreaming = isStreaming;
		}

		/// <summary>
		/// The camera the status is of.
		/// </summary>
		public Guid CameraID
		{
			get{return this.mCameraID;}
		}

		/// <summary>
		/// True while the camera is streaming.
		/// </summary>
		public bool IsStreaming
		{
			get{return this.mIsStreaming;}
		}
	}

	/// <summary>
	/// The health of a camera.
	/// </summary>
	[Serializable]
	public class CameraHealth
	{
		private Guid mCameraID;
		private bool mIsHealthy;

		/// <summary>
		/// Constructor.
		/// </summary>
		public CameraHealth(Guid cameraID, bool isHealthy)
		{
			mCameraID = cameraID;
			mIsHealthy = isHealthy;
		}

		/// <summary>
		/// The camera the health is of.
		/// </summary>
		public Guid CameraID
		{
			get{return this.mCameraID;}
		}

		/// <summary>
		/// True when the camera is working.
		/// </summary>
		public bool IsHealthy
		{
			get{return this.mIsHealthy;}
		}
	}
}
