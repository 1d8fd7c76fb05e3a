using System;

namespace AldeVex.ClientSDKCommon
{
	/// <summary>
	/// An alert raised by the VEW server for one camera.
	/// </summary>
	[Serializable]
	public class Alert : ICloneable, IDisposable
	{
		private Guid mID						= Guid.Empty;
		private Guid mCameraID					= Guid.Empty;
		private DateTime mTime					= DateTime.MinValue;
		private string mDescription				= String.Empty;
		private AlertImage[] mAlertImages		= new AlertImage[0];

		/// <summary>
		/// Constructor for an empty alert.
		/// </summary>
		public Alert(){}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="id">The alert's ID</param>
		/// <param name="cameraID">The ID of the camera that raised it</param>
		/// <param name="time">When it was raised</param>
		/// <param name="description">What it is about</param>
		/// <param name="images">Its images (null: none)</param>
		public Alert(Guid id, Guid cameraID, DateTime time, string description, AlertImage[] images)
		{
			mID = id;
			mCameraID = cameraID;
			mTime = time;
			mDescription = description;
			this.AlertImages = images;
		}

		/// <summary>
		/// The alert's ID.
		/// </summary>
		public Guid ID
		{
			get{return this.mID;}
			set{this.mID = value;}
		}

		/// <summary>
		/// The ID of the camera that raised the alert.
		/// </summary>
		public Guid CameraID
		{
			get{return this.mCameraID;}
			set{this.mCameraID = value;}
		}

		/// <summary>
		/// When the alert was raised.
		/// </summary>
		public DateTime Time
		{
			get{return this.mTime;}
			set{this.mTime = value;}
		}

		/// <summary>
		/// What the alert is about.
		/// </summary>
		public string Description
		{
			get{return this.mDescription;}
			set{this.mDescription = value;}
		}

		/// <summary>
		/// The alert's images; never null, empty when the alert carries none.
		/// </summary>
		public AlertImage[] AlertImages
		{
			get{return this.mAlertImages;}
			set{this.mAlertImages = (value == null) ? new AlertImage[0] : value;}
		}

		/// <summary>
		/// Returns a copy of the alert with copies of its images.
		/// </summary>
		public object Clone()
		{
			AlertImage[] images = new AlertImage[mAlertImages.Length];
			for(int i = 0; i < images.Length; i++)
			{
				images[i] = (AlertImage)mAlertImages[i].Clone();
			}
			return new Alert(mID, mCameraID, mTime, mDescription, images);
		}

		/// <summary>
		/// Releases the alert's images.
		/// </summary>
		public void Dispose()
		{
			foreach(AlertImage image in mAlertImages)
			{
				image.Dispose();
			}
			mAlertImages = new AlertImage[0];
		}
	}

	/// <summary>
	/// One image of an alert: the encoded picture as the server stored it.
	/// </summary>
	[Serializable]
	public class AlertImage : ICloneable, IDisposable
	{
		private byte[] mImageData;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="imageData">The encoded picture</param>
		public AlertImage(byte[] imageData)
		{
			mImageData = imageData;
		}

		/// <summary>
		/// The encoded picture; null once the image is disposed.
		/// </summary>
		public byte[] ImageData
		{
			get{return this.mImageData;}
		}

		/// <summary>
		/// Returns a copy of the image with its own data.
		/// </summary>
		public object Clone()
		{
			return new AlertImage((mImageData == null) ? null : (byte[])mImageData.Clone());
		}

		/// <summary>
		/// Releases the image's data.
		/// </summary>
		public void Dispose()
		{
			mImageData = null;
		}
	}
}
