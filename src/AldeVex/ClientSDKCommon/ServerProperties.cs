using System;

namespace AldeVex.ClientSDKCommon
{
	/// <summary>
	/// The properties of a VEW server that any client may read.
	/// </summary>
	[Serializable]
	public class ServerProperties
	{
		private string mServerName		= String.Empty;
		private string mVersion			= String.Empty;

		/// <summary>
		/// Constructor for empty properties.
		/// </summary>
		public ServerProperties(){}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ServerProperties(string serverName, string version)
		{
			mServerName = serverName;
			mVersion = version;
		}

		/// <summary>
		/// The server's name.
		/// </summary>
		public string ServerName
		{
			get{return this.mServerName;}
		}

		/// <summary>
		/// The server's version.
		/// </summary>
		public string Version
		{
			get{return this.mVersion;}
		}

		/// <summary>
		/// Properties are equal when all their values are.
		/// </summary>
		public override bool Equals(object obj)
		{
			ServerProperties other = obj as ServerProperties;
			return other != null && other.mServerName == mServerName && other.mVersion == mVersion;
		}

		/// <summary>
		/// Hash code that agrees with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return (mServerName + "/" + mVersion).GetHashCode();
		}
	}

	/// <summary>
	/// The properties of a VEW server that only the ClientSDK itself reads.
	/// </summary>
	[Serializable]
	public class ClassifiedServerProperties
	{
		private string mDatabaseConnectionString = String.Empty;

		/// <summary>
		/// Constructor for empty properties.
		/// </summary>
		public ClassifiedServerProperties(){}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ClassifiedServerProperties(string databaseConnectionString)
		{
			mDatabaseConnectionString = databaseConnectionString;
		}

		/// <summary>
		/// The connection string of the server's alert database.
		/// </summary>
		public string DatabaseConnectionString
		{
			get{return this.mDatabaseConnectionString;}
		}

		/// <summary>
		/// Properties are equal when all their values are.
		/// </summary>
		public override bool Equals(object obj)
		{
			ClassifiedServerProperties other = obj as ClassifiedServerProperties;
			return other != null && other.mDatabaseConnectionString == mDatabaseConnectionString;
		}

		/// <summary>
		/// Hash code that agrees with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return (mDatabaseConnectionString == null) ? 0 : mDatabaseConnectionString.GetHashCode();
		}
	}

	/// <summary>
	/// Both kinds of server properties, as the daemon sends them. A new container is not ready
	/// and holds empty properties.
	/// </summary>
	[Serializable]
	public class ServerPropertiesContainer
	{
		private bool mIsReady												= false;
		private ServerProperties mUnclassifiedServerProperties				= new ServerProperties();
		private ClassifiedServerProperties mClassifiedServerProperties		= new ClassifiedServerProperties();

		/// <summary>
		/// Constructor for a container that is not ready.
		/// </summary>
		public ServerPropertiesContainer(){}

		/// <summary>
		/// Constructor for a ready container holding the server's properties.
		/// </summary>
		public ServerPropertiesContainer(ServerProperties unclassified, ClassifiedServerProperties classified)
		{
			mUnclassifiedServerProperties = unclassified;
			mClassifiedServerProperties = classified;
			mIsReady = true;
		}

		/// <summary>
		/// True once the container holds the server's properties.
		/// </summary>
		public bool IsReady
		{
			get{return this.mIsReady;}
		}

		/// <summary>
		/// The properties any client may read.
		/// </summary>
		public ServerProperties UnclassifiedServerProperties
		{
			get{return this.mUnclassifiedServerProperties;}
		}

		/// <summary>
		/// The properties only the ClientSDK reads.
		/// </summary>
		public ClassifiedServerProperties ClassifiedServerProperties
		{
			get{return this.mClassifiedServerProperties;}
		}

		/// <summary>
		/// Containers are equal when their readiness and all their properties are.
		/// </summary>
		public override bool Equals(object obj)
		{
			ServerPropertiesContainer other = obj as ServerPropertiesContainer;
			return other != null && other.mIsReady == mIsReady
				&& Object.Equals(other.mUnclassifiedServerProperties, mUnclassifiedServerProperties)
				&& Object.Equals(other.mClassifiedServerProperties, mClassifiedServerProperties);
		}

		/// <summary>
		/// Hash code that agrees with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return mIsReady.GetHashCode() ^ mUnclassifiedServerProperties.GetHashCode() ^ mClassifiedServerProperties.GetHashCode();
		}
	}
}
