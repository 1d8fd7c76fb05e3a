using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace AldeVex.ClientSDK
{
	/// <summary>
	/// Creates the IGateway implementation named in the configuration.
	/// </summary>
	public class AldeVexClientFactory
	{
        /// <summary>
        /// Cached for the process; every caller shares one gateway, and after it is disposed the
        /// same disposed instance is still returned.
        /// </summary>
        private static IGateway mGateway;

		private static ClientSDKConfig Config = new ClientSDKConfig();

		public AldeVexClientFactory()
		{
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static IGateway GetGateway()
		{
			// Synchronized, so two threads calling at once share the one instance.
			if (mGateway == null)
			{
				Assembly assembly = Assembly.Load(Config.IGatewayImplementationAssemblyName);
				// CreateInstance returns null when the type is not found in the assembly, which
				// the check below reports.
				mGateway = (IGateway)assembly.CreateInstance(Config.IGatewayImplementationClassName);
			
				if (mGateway == null)
				{
					throw new ApplicationException("Unable to create instance of type \"" + Config.IGatewayImplementationClassName + "\" from assembly name \"" + Config.IGatewayImplementationAssemblyName +"\"");
				}
			}
			return mGateway;
		}
	}
}
