/*
 * Each test gets a fresh daemon and Gateway from StandInTest, with cameras North and South, and
 * checks one part of Gateway: connecting, camera queries, streaming, alerts, the collector, losing
 * the connection and disposal. Query answers arrive as queued events that Next<T> takes. Alerts
 * are caught by handlers each test adds itself, because StandInTest queues no alert events.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AldeVex.ClientSDK;
using AldeVex.ClientSDKCommon;
using Xunit;

namespace ClientSDK.Tests
{
	public class GatewayTests : StandInTest
	{
		[Fact]
		public void ConnectReadsServerPropertiesAndDisconnectCloses()
		{
			mGateway.Connect();
			Assert.True(mGateway.IsConnected);
			// Reading the name right after Connect expects Connect to have fetched the server
			// properties, which the daemon fills from the site.
			Assert.Equal("Test site", mGateway.VEWServerProperties.ServerName);
			mGateway.Disconnect();
			Assert.False(mGateway.IsConnected);
		}

		[Fact]
		public void WithoutDaemonConnectAndQueriesThrowOffline()
		{
			// Before Connect, a query fails as offline even though the daemon is listening.
			// Connect itself fails only once the daemon has stopped.
			Assert.Throws<CommunicationDaemonOfflineException>(() => mGateway.QueryCameraInfo());
			mDaemon.Stop();
			Assert.Throws<CommunicationDaemonOfflineException>(() => mGateway.Connect());
			Assert.False(mGateway.IsConnected);
		}

		[Fact]
		public void ConnectClosesTheAlertConsoleWhenTheAdminConsoleFails()
		{
			mDaemon.Stop();
			TcpListener listener = new TcpListener(IPAddress.Any, mSite.Port);
			// No backlog: while the alert console's connection waits to be accepted, the admin
			// console's is dropped, and it is refused when retried after the listener stops.
			listener.Start(0);
			TcpClient accepted = null;
			// The accept is delayed so that Connect's later connection meets a full queue while
			// the first one is still pending.
			Thread accept = new Thread(() => { Thread.Sleep(500); accepted = listener.AcceptTcpClient(); listener.Stop(); });
			accept.Start();
			Assert.Throws<CommunicationDaemonOfflineException>(() => mGateway.Connect());
			Assert.True(accept.Join(5000));
			accepted.ReceiveTimeout = 5000;
			byte[] buffer = new byte[4096];
			// The loop ends only if Connect closed the accepted connection. The receive timeout
			// turns a connection left open into an exception instead of a hang.
			while(accepted.GetStream().Read(buffer, 0, buffer.Length) > 0)
			{
			}
			accepted.Close();
		}

		[Fact]
		public void CameraQueriesBringTheSiteData()
		{
			mGateway.Connect();
			mGateway.QueryCameraInfo();
			Assert.Equal(new[] { "North", "South" }, Array.ConvertAll(Next<CameraInfoEventArgs>().ReceivedCameraInfo, c => c.Name));

			mGateway.QueryCameraViews(mCamera1);
			CameraViewsEventArgs views = Next<CameraViewsEventArgs>();
			Assert.Equal(mCamera1, views.CameraID);
			Assert.Equal("Door", Assert.Single(views.ReceivedViewInfo).Name);
			mGateway.QueryCameraViews(mCamera2.ToString());
			Assert.Equal("Yard", Assert.Single(Next<CameraViewsEventArgs>().ReceivedViewInfo).Name);

			mGateway.QueryCameraStatus(mCamera2);
			Assert.Equal(mCamera2, Next<CameraStatusEventArgs>().ReceivedCameraStatus.CameraID);
			Assert.True(Next<CameraHealthEventArgs>().ReceivedCameraHealth.IsHealthy);
			// A fresh Guid is not a site camera, so Next passes over its status event and its
			// health is false.
			mGateway.QueryCameraStatus(Guid.NewGuid());
			Assert.False(Next<CameraHealthEventArgs>().ReceivedCameraHealth.IsHealthy);

			mGateway.QueryCameraRules(mCamera2);
			Assert.Equal("Intrusion", Assert.Single(Next<CameraRulesEventArgs>().ReceivedRuleInfo).Name);
			mGateway.QueryCameraRules(mCamera1);
			// A camera with no rules still gets an answer, which is an empty array.
			Assert.Empty(Next<CameraRulesEventArgs>().ReceivedRuleInfo);
		}

		[Fact]
		public void StartAndStopCameraChangeItsStreaming()
		{
			mGateway.Connect();
			mGateway.StartCamera("localhost", mCamera1);
			// The daemon keeps a streaming flag for each site camera, and the status query reports
			// it back.
			mGateway.QueryCameraStatus(mCamera1);
			Assert.True(Next<CameraStatusEventArgs>().ReceivedCameraStatus.IsStreaming);
			mGateway.StopCamera("localhost", mCamera1.ToString());
			mGateway.QueryCameraStatus(mCamera1);
			Assert.False(Next<CameraStatusEventArgs>().ReceivedCameraStatus.IsStreaming);
		}

		[Fact]
		public void AlertsReachBothEventsImagesOnlyWhereAsked()
		{
			BlockingCollection<Alert> plain = new BlockingCollection<Alert>();
			BlockingCollection<Alert> withImages = new BlockingCollection<Alert>();
			mGateway.AlertReceived += (s, e) => plain.Add(e.ReceivedAlert);
			mGateway.AlertWithImagesReceived += (s, e) => withImages.Add(e.ReceivedAlert);
			AlertWithImagesEventHandler other = (s, e) => { };
			mGateway.AlertWithImagesReceived += other;
			// Adding and then removing a second handler must leave the first one subscribed.
			mGateway.AlertWithImagesReceived -= other;
			mGateway.Connect();
			// After Connect, exactly one connection is registered for alerts. The daemon's image
			// is 64 by 48 zero bytes.
			Assert.Equal(1, mDaemon.SendAlert(mCamera1, "Person"));
			Alert alert;
			Assert.True(withImages.TryTake(out alert, 10000));
			Assert.Equal(64 * 48, Assert.Single(alert.AlertImages).ImageData.Length);
			Assert.True(plain.TryTake(out alert, 10000));
			Assert.Equal("Person", alert.Description);
			Assert.Equal(mCamera1, alert.CameraID);
			// The copy raised by AlertReceived carries no images.
			Assert.Empty(alert.AlertImages);
		}

		[Fact]
		public void CollectorHandsBackAlertsSinceLastCallUntilStopped()
		{
			mGateway.Connect();
			IAlertCollector collector = mGateway.AlertCollector;
			collector.StartCollecting(false);
			// A repeated StartCollecting must not collect an alert twice.
			collector.StartCollecting(false);
			BlockingCollection<Alert> seen = new BlockingCollection<Alert>();
			mGateway.AlertReceived += (s, e) => seen.Add(e.ReceivedAlert);
			mDaemon.SendAlert(mCamera1, "one");
			mDaemon.SendAlert(mCamera2, "two");
			Alert alert;
			Assert.True(seen.TryTake(out alert, 10000) && seen.TryTake(out alert, 10000));
			// Retrieve gives the alerts in arrival order and clears them, so the next call sees
			// only later ones.
			Assert.Equal(new[] { "one", "two" }, Array.ConvertAll(collector.RetrieveCollectedAlerts(), a => a.Description));

			collector.StartCollecting(true);
			collector.StartCollecting(true);
			mDaemon.SendAlert(mCamera1, "image");
			Assert.True(seen.TryTake(out alert, 10000));
			Assert.Single(Assert.Single(collector.RetrieveCollectedAlerts()).AlertImages);

			Alert[] released = null;
			// With nothing collected, Retrieve blocks, and StopCollecting releases it with an
			// empty array.
			Thread waiting = new Thread(() => released = collector.RetrieveCollectedAlerts());
			waiting.Start();
			Thread.Sleep(200);
			collector.StopCollecting();
			Assert.True(waiting.Join(5000));
			Assert.Empty(released);
		}

		[Fact]
		public void StoppingTheDaemonRaisesConnectionLost()
		{
			mGateway.Connect();
			mDaemon.Stop();
			Assert.NotNull(Next<ConnectionLostEventArgs>().Status.Reason);
			Assert.False(mGateway.IsConnected);
		}

		[Fact]
		public void DisposeClosesTheGatewayAndItsCollector()
		{
			mGateway.Connect();
			IAlertCollector collector = mGateway.AlertCollector;
			mGateway.Dispose();
			Assert.Throws<ObjectDisposedException>(() => mGateway.IsConnected);
			// Dispose also closes the collector taken before it, so both calls throw
			// ObjectDisposedException.
			Assert.Throws<ObjectDisposedException>(() => collector.StartCollecting(false));
		}
	}
}
