/*
 * Checks three things about the settings: the factory's default gateway type, that a settings file
 * overrides only the values it names, and that the file logger writes a format with no arguments
 * exactly as given.
 */
using System;
using System.IO;
using AldeVex.ClientSDK;
using Util;
using Xunit;

namespace ClientSDK.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void FactoryCreatesTheConfiguredGateway()
		{
			Assert.IsType<Gateway>(AldeVexClientFactory.GetGateway());
		}

		[Fact]
		public void SettingsFileReplacesOnlyTheDefaultsItNames()
		{
			ClientSDKConfig config = new ClientSDKConfig();
			// The file names only the class, so the assembly name must keep its default.
			File.WriteAllText(config.FileName, "<ClientSDKConfig><IGatewayImplementationClassName>Other.Gateway</IGatewayImplementationClassName></ClientSDKConfig>");
			try
			{
				config = new ClientSDKConfig();
				Assert.Equal("Other.Gateway", config.IGatewayImplementationClassName);
				Assert.Equal("ClientSDK", config.IGatewayImplementationAssemblyName);
			}
			finally
			{
				File.Delete(config.FileName);
			}
		}

		[Fact]
		public void LogWritesTextWithoutArgumentsAsItIs()
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SettingsTests.log");
			File.Delete(path);
			ILogger logger = SystemLog.File("SettingsTests");
			// With no arguments, the braces stay as written instead of making String.Format throw.
			logger.WriteLine(this, "at {0} in Main()");
			logger.WriteLine(this, "{0} of {1}", 1, 2);
			string[] lines = File.ReadAllLines(path);
			Assert.EndsWith("at {0} in Main()", lines[0]);
			Assert.EndsWith("1 of 2", lines[1]);
		}
	}
}
