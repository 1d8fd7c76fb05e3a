/*
 * These tests need a PostgreSQL alert database reachable through StandInTest's connection string,
 * which the daemon sends to Gateway in its server properties. Each test seeds four alerts: three
 * within ten minutes of a random start and one an hour after it. The tests then check filtering by
 * range, camera and limit, the counts, and the lists of cameras and views.
 */
using System;
using AldeVex.ClientSDK;
using AldeVex.ClientSDKCommon;
using Npgsql;
using Xunit;

namespace ClientSDK.Tests
{
	/// <summary>
	/// Writes alerts for the site's two cameras into the alert database, in a time range of
	/// their own, and reads them through Gateway.StoredAlertSelector.
	/// </summary>
	public class StoredAlertSelectorTests : StandInTest
	{
		/// <summary>
		/// A random minute offset gives each run a time range of its own, apart from rows left by
		/// other runs.
		/// </summary>
		private readonly DateTime mStart = new DateTime(1990, 1, 1).AddMinutes(new Random().Next(1000000));

		public StoredAlertSelectorTests()
		{
			// The cameras use StandInTest's random IDs, so these rows belong to this test instance
			// only.
			Execute("INSERT INTO AlertSources VALUES (@a, 'North'), (@b, 'South')");
			Execute("INSERT INTO Views VALUES (@id, @a, 'Door'), (gen_random_uuid(), @b, 'Yard')");
			// The alert 'outside' lies an hour after the start, beyond the ten-minute queries but
			// inside the two-hour counts.
			Execute("INSERT INTO Alerts VALUES (@id, @a, @t + interval '1 minute', 'first'), (gen_random_uuid(), @a, @t + interval '2 minutes', 'second'), "
				+ "(gen_random_uuid(), @b, @t + interval '3 minutes', 'third'), (gen_random_uuid(), @a, @t + interval '1 hour', 'outside')");
			// Only 'first' gets an image, the bytes 1 and 2, so an image query with limit 1 finds
			// it.
			Execute("INSERT INTO AlertImages (AlertID, ImageData) SELECT ID, '\\x0102'::bytea FROM Alerts WHERE Description = 'first' AND CameraID = @a");
		}

		private void Execute(string sql)
		{
			using(NpgsqlConnection connection = new NpgsqlConnection(AlertDatabase))
			using(NpgsqlCommand command = new NpgsqlCommand(sql, connection))
			{
				connection.Open();
				// Every statement gets all four parameters, whether or not its SQL uses them, and
				// each call gets a fresh @id.
				command.Parameters.AddWithValue("a", mCamera1);
				command.Parameters.AddWithValue("b", mCamera2);
				command.Parameters.AddWithValue("id", Guid.NewGuid());
				command.Parameters.AddWithValue("t", mStart);
				command.ExecuteNonQuery();
			}
		}

		public override void Dispose()
		{
			Execute("DELETE FROM AlertSources WHERE ID IN (@a, @b)");
			base.Dispose();
		}

		private string[] Descriptions(Alert[] alerts)
		{
			return Array.ConvertAll(alerts, a => a.Description);
		}

		[Fact]
		public void QueryAlertsKeepsToRangeCameraAndLimit()
		{
			mGateway.Connect();
			IStoredAlertSelector selector = mGateway.StoredAlertSelector;
			DateTime to = mStart.AddMinutes(10);
			Assert.Equal(new[] { "first", "second", "third" }, Descriptions(selector.QueryAlerts(mStart, to, 10)));
			// A null camera string means all cameras, and a limit of 2 keeps the two earliest
			// alerts.
			Assert.Equal(new[] { "first", "second" }, Descriptions(selector.QueryAlerts(mStart, to, 2, false, (string)null)));
			Assert.Equal(new[] { "third" }, Descriptions(selector.QueryAlerts(mStart, to, 10, false, mCamera2.ToString())));
			Assert.Equal(new[] { "first", "second" }, Descriptions(selector.QueryAlerts(mStart, to, 10, false, new CameraInfo(mCamera1, "North"))));
			// An empty Guid, whether given as a CameraInfo or as a string, also means all cameras,
			// so all three alerts come back.
			Assert.Equal(3, selector.QueryAlerts(mStart, to, 10, false, new CameraInfo(Guid.Empty, "")).Length);
			Assert.Equal(3, selector.QueryAlerts(mStart, to, 10, false, Guid.Empty.ToString()).Length);
			// Without the images flag, alerts come back with no images, even the one that has an
			// image.
			Assert.Empty(selector.QueryAlerts(mStart, to, 1)[0].AlertImages);
			Assert.Equal(new byte[] { 1, 2 }, Assert.Single(selector.QueryAlerts(mStart, to, 1, true)[0].AlertImages).ImageData);
		}

		[Fact]
		public void CountAlertsAgreesWithTheRows()
		{
			mGateway.Connect();
			IStoredAlertSelector selector = mGateway.StoredAlertSelector;
			// The two-hour range also takes 'outside', which gives four alerts; three of them are
			// camera1's.
			Assert.Equal(4, selector.CountAlerts(mStart, mStart.AddHours(2)));
			Assert.Equal(1, selector.CountAlerts(mStart, mStart.AddMinutes(10), mCamera2.ToString()));
			Assert.Equal(3, selector.CountAlerts(mStart, mStart.AddHours(2), new CameraInfo(mCamera1, "North")));
		}

		[Fact]
		public void CamerasAndTheirViewsAreListed()
		{
			mGateway.Connect();
			IStoredAlertSelector selector = mGateway.StoredAlertSelector;
			CameraInfo[] cameras = selector.GetCameraList();
			Assert.Contains(cameras, c => c.ID == mCamera1 && c.Name == "North");
			Assert.Contains(cameras, c => c.ID == mCamera2 && c.Name == "South");
			Assert.Equal("Door", Assert.Single(selector.GetViewsForCamera(new CameraInfo(mCamera1, "North"))).Name);
			Assert.Equal("Yard", Assert.Single(selector.GetViewsForCamera(mCamera2.ToString())).Name);
			// A blank or unparsable camera string yields no views rather than an exception.
			Assert.Empty(selector.GetViewsForCamera(""));
			Assert.Empty(selector.GetViewsForCamera("not a camera"));
		}

		[Fact]
		public void SelectorBeforeConnectThrows()
		{
			// The selector is available only after Connect.
			Assert.Throws<ApplicationException>(() => mGateway.StoredAlertSelector);
		}
	}
}
