using System;

namespace AldeVex.ClientSDKCommon
{
	/// <summary>
	/// Whether the VEW server is online, as the Communication Daemon reports it.
	/// </summary>
	[Serializable]
	public class ConnectionStatus
	{
		private bool mIsOnline = false;

		/// <summary>
		/// Constructor for an offline status.
		/// </summary>
		public ConnectionStatus(){}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="isOnline">True when the server is online</param>
		public ConnectionStatus(bool isOnline)
		{
			mIsOnline = isOnline;
		}

		/// <summary>
		/// True when the server is online.
		/// </summary>
		public bool IsOnline
		{
			get{return this.mIsOnline;}
		}

		/// <summary>
		/// Two statuses are equal when they say the same.
		/// </summary>
		public override bool Equals(object obj)
		{
			ConnectionStatus other = obj as ConnectionStatus;
			return other != null && other.mIsOnline == mIsOnline;
		}

		/// <summary>
		/// Hash code that agrees with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return mIsOnline.GetHashCode();
		}
	}

	/// <summary>
	/// Tells that the link to the Communication Daemon dropped, and why.
	/// </summary>
	[Serializable]
	public class ConnectionLostStatus
	{
		private string mReason;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="reason">What ended the link</param>
		public ConnectionLostStatus(string reason)
		{
			mReason = reason;
		}

		/// <summary>
		/// What ended the link.
		/// </summary>
		public string Reason
		{
			get{return this.mReason;}
		}
	}

	/// <summary>
	/// Thrown when no Communication Daemon answers.
	/// </summary>
	[Serializable]
	public class CommunicationDaemonOfflineException : ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public CommunicationDaemonOfflineException(string message) : base(message){}
	}

	/// <summary>
	/// Thrown when the Communication Daemon answers but the VEW server behind it does not.
	/// </summary>
	[Serializable]
	public class VEWServerOfflineException : ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public VEWServerOfflineException(string message) : base(message){}
	}
}
