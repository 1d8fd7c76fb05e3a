using AldeVex.Configuration;

namespace AldeVex.ClientSDK
{
	/// <summary>
	/// Configuration naming the IGateway implementation to load.
	/// </summary>
	public class ClientSDKConfig : Config
	{
		/// <summary>
		/// Property for IGateway Implementation
		/// </summary>
		public string IGatewayImplementationAssemblyName = "ClientSDK";
		/// <summary>
		/// Both names are used by AldeVexClientFactory through reflection, and TryLoad may replace
		/// these defaults.
		/// </summary>
		public string IGatewayImplementationClassName = "AldeVex.ClientSDK.Gateway";


		public ClientSDKConfig() : base(false)
		{
			TryLoad();
		}

	}
}
