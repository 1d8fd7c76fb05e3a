/*
 * Reports on the camera server through the gateway by printing what it hears. It attaches
 * console-printing handlers for each kind of reply, connects, and asks for the camera list. It
 * then collects live alerts, reads stored cameras, views and the last day's alerts, and
 * disconnects. The camera-info handler chains further work: for each camera it starts it and
 * issues the views, status and rules queries, whose replies reach the other handlers.
 */
using System;
using AldeVex.ClientSDK;
using AldeVex.ClientSDKCommon;

namespace Example
{
	/// <summary>
	/// A client program: talks to the VEW system through the ClientSDK and prints what it hears.
	/// </summary>
	public class Program
	{
		public static void Main()
		{
			// Every handler is attached before Connect and QueryCameraInfo, so replies to those
			// calls already find a subscriber.
			IGateway gateway = AldeVexClientFactory.GetGateway();
			gateway.ServerStatusReceived += delegate(object sender, ServerStatusEventArgs e) { Console.WriteLine("Server online: {0}", e.ReceivedConnectionStatus.IsOnline); };
			gateway.CameraInfoReceived += delegate(object sender, CameraInfoEventArgs e)
			{
				foreach(CameraInfo camera in e.ReceivedCameraInfo)
				{
					Console.WriteLine("Camera {0}: {1}", camera.ID, camera.Name);
					gateway.StartCamera("localhost", camera.ID);
					gateway.QueryCameraViews(camera.ID);
					gateway.QueryCameraStatus(camera.ID);
					gateway.QueryCameraRules(camera.ID);
				}
			};
			gateway.CameraViewsReceived += delegate(object sender, CameraViewsEventArgs e)
			{
				foreach(ViewInfo view in e.ReceivedViewInfo)
				{
					Console.WriteLine("  view of {0}: {1}", e.CameraIDString, view.Name);
				}
			};
			gateway.CameraStatusReceived += delegate(object sender, CameraStatusEventArgs e) { Console.WriteLine("  status of {0}: streaming {1}", e.ReceivedCameraStatus.CameraID, e.ReceivedCameraStatus.IsStreaming); };
			gateway.CameraHealthReceived += delegate(object sender, CameraHealthEventArgs e) { Console.WriteLine("  health of {0}: healthy {1}", e.ReceivedCameraHealth.CameraID, e.ReceivedCameraHealth.IsHealthy); };
			gateway.CameraRulesReceived += delegate(object sender, CameraRulesEventArgs e)
			{
				foreach(CameraRuleInfo rule in e.ReceivedRuleInfo)
				{
					Console.WriteLine("  rule of {0}: {1}", rule.CameraID, rule.Name);
				}
			};
			gateway.ConnectionLost += delegate(object sender, ConnectionLostEventArgs e) { Console.WriteLine("Connection lost: {0}", e.Status.Reason); };

			gateway.Connect();
			Console.WriteLine("Connected to {0}, version {1}", gateway.VEWServerProperties.ServerName, gateway.VEWServerProperties.Version);
			gateway.QueryCameraInfo();

			IAlertCollector collector = gateway.AlertCollector;
			collector.StartCollecting(true);
			Console.WriteLine("Waiting for alerts: type \"alert <cameraId> <text>\" on the stand-in's console.");
			foreach(Alert alert in collector.RetrieveCollectedAlerts())
			{
				// AlertImages is never null, because its setter swaps null for an empty array, so
				// an alert without images prints 0 here.
				Console.WriteLine("Alert {0} from {1} at {2}: {3} ({4} image(s))", alert.ID, alert.CameraID, alert.Time, alert.Description, alert.AlertImages.Length);
			}
			collector.StopCollecting();

			IStoredAlertSelector selector = gateway.StoredAlertSelector;
			foreach(CameraInfo camera in selector.GetCameraList())
			{
				Console.WriteLine("Stored camera {0}: {1}", camera.ID, camera.Name);
				foreach(ViewInfo view in selector.GetViewsForCamera(camera))
				{
					Console.WriteLine("  stored view: {0}", view.Name);
				}
			}
			DateTime to = DateTime.Now;
			// The window is exactly one day back from now: a run at 12:00 covers 12:00 the
			// previous day through 12:00 today.
			DateTime from = to.AddDays(-1);
			Console.WriteLine("Stored alerts of the last day: {0}", selector.CountAlerts(from, to));
			foreach(Alert alert in selector.QueryAlerts(from, to, 10))
			{
				Console.WriteLine("  {0} {1}: {2}", alert.Time, alert.CameraID, alert.Description);
			}
			gateway.Disconnect();
		}
	}
}
