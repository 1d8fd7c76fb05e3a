using System;
using AldeVex.ClientSDKCommon;
using SystemInfrastructure;
using SystemInfrastructure.Data;

namespace AldeVex.ClientSDKUtils
{
	/// <summary>
	/// Turns what the alert store reads into the ClientSDK's types.
	/// </summary>
	public class Transformer
	{
		/// <summary>
		/// Converts a stored alert; its images are read from the database only when
		/// includeImages is true.
		/// </summary>
		public static Alert ToAlert(AlertData data, bool includeImages)
		{
			AlertImage[] images = new AlertImage[0];
			if(includeImages)
			{
				images = new AlertImage[data.Images.Count];
				for(int i = 0; i < images.Length; i++)
				{
					images[i] = new AlertImage((byte[])data.Images[i]);
				}
			}
			return new Alert(data.ID, data.CameraID, data.Time, data.Description, images);
		}

		/// <summary>
		/// Converts a stored camera.
		/// </summary>
		public static CameraInfo ToCameraInfo(AlertDataStore.AlertSourcesRow row)
		{
			return new CameraInfo(row.ID, row.Name);
		}

		/// <summary>
		/// Converts a stored view.
		/// </summary>
		public static ViewInfo ToViewInfo(AlertStore.ViewData view)
		{
			return new ViewInfo(view.ID, view.CameraID, view.Name);
		}
	}
}
