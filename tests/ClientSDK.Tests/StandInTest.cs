using System;
using System.Collections.Concurrent;
using AldeVex.ClientSDK;
using AldeVex.ClientSDKCommon;
using AldeVex.ClientSDKUtils;
using CommunicationDaemonStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientSDK.Tests
{
	/// <summary>
	/// Starts the stand-in daemon with a two-camera site on the port ConsoleClientConfig names,
	/// and a Gateway whose events are queued for the test to take.
	/// </summary>
	public abstract class StandInTest : IDisposable
	{
		public const string AlertDatabase = "Host=localhost;Database=alerts;Username=clientsdk;Password=clientsdk";
		protected readonly Guid mCamera1 = Guid.NewGuid();
		protected readonly Guid mCamera2 = Guid.NewGuid();
		protected readonly Site mSite = new Site();
		protected readonly CommunicationDaemon mDaemon;
		protected readonly Gateway mGateway = new Gateway();
		private readonly BlockingCollection<EventArgs> mEvents = new BlockingCollection<EventArgs>();

		protected StandInTest()
		{
			mSite.Port = new ConsoleClientConfig().DaemonPort;
			mSite.ServerName = "Test site";
			mSite.DatabaseConnectionString = AlertDatabase;
			mSite.Cameras = new CameraInfo[] { new CameraInfo(mCamera1, "North"), new CameraInfo(mCamera2, "South") };
			mSite.Views = new ViewInfo[] { new ViewInfo(Guid.NewGuid(), mCamera1, "Door"), new ViewInfo(Guid.NewGuid(), mCamera2, "Yard") };
			mSite.Rules = new CameraRuleInfo[] { new CameraRuleInfo { ID = Guid.NewGuid(), CameraID = mCamera2, Name = "Intrusion" } };
			mDaemon = new CommunicationDaemon(mSite);
			mDaemon.Start();
			mGateway.CameraInfoReceived += (s, e) => mEvents.Add(e);
			mGateway.CameraViewsReceived += (s, e) => mEvents.Add(e);
			mGateway.CameraStatusReceived += (s, e) => mEvents.Add(e);
			mGateway.CameraHealthReceived += (s, e) => mEvents.Add(e);
			mGateway.CameraRulesReceived += (s, e) => mEvents.Add(e);
			mGateway.ConnectionLost += (s, e) => mEvents.Add(e);
		}

		/// <summary>
		/// Takes the next queued event of type T, passing over others; fails after ten seconds.
		/// </summary>
		protected T Next<T>() where T : EventArgs
		{
			EventArgs item;
			while(mEvents.TryTake(out item, 10000))
			{
				if(item is T)
				{
					return (T)item;
				}
			}
			throw new Xunit.Sdk.XunitException("no " + typeof(T).Name + " arrived");
		}

		public virtual void Dispose()
		{
			mGateway.Dispose();
			mDaemon.Stop();
		}
	}
}
