using System;
using System.Collections;
using Npgsql;
using SystemInfrastructure.Data;

namespace SystemInfrastructure
{
	/// <summary>
	/// Data access to the alert database (PostgreSQL, schema in AlertDatabase.sql).
	/// </summary>
	public class AlertStore : IDisposable
	{
		/// <summary>
		/// One view of a camera, as the database holds it.
		/// </summary>
		public class ViewData
		{
			private Guid mID;
			private Guid mCameraID;
			private string mName;

			/// <summary>
			/// Constructor.
			/// </summary>
			public ViewData(Guid id, Guid cameraID, string name)
			{
				mID = id;
				mCameraID = cameraID;
				mName = name;
			}

			/// <summary>
			/// The view's ID.
			/// </summary>
			public Guid ID
			{
				get{return this.mID;}
			}

			/// <summary>
			/// The camera the view belongs to.
			/// </summary>
			public Guid CameraID
			{
				get{return this.mCameraID;}
			}

			/// <summary>
			/// The view's name.
			/// </summary>
			public string Name
			{
				get{return this.mName;}
			}
		}

		private string mConnectString;
		private AlertDataStore mAlertDataStore = new AlertDataStore();

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="connectString">The Npgsql connection string of the alert database</param>
		public AlertStore(string connectString)
		{
			mConnectString = connectString;
		}

		/// <summary>
		/// The data set that Cameras fills.
		/// </summary>
		public AlertDataStore AlertDataStore
		{
			get{return this.mAlertDataStore;}
		}

		/// <summary>
		/// The cameras of the database, read into AlertDataStore.AlertSources when it is still empty.
		/// </summary>
		public AlertDataStore.AlertSourcesDataTable Cameras
		{
			get
			{
				lock(this)
				{
					if(mAlertDataStore.AlertSources.Rows.Count == 0)
					{
						using(NpgsqlConnection connection = Open(mConnectString))
						using(NpgsqlCommand command = new NpgsqlCommand("SELECT ID, Name FROM AlertSources ORDER BY Name", connection))
						using(NpgsqlDataReader reader = command.ExecuteReader())
						{
							while(reader.Read())
							{
								mAlertDataStore.AlertSources.AddAlertSourcesRow(reader.GetGuid(0), reader.GetString(1));
							}
						}
					}
					return mAlertDataStore.AlertSources;
				}
			}
		}

		/// <summary>
		/// Reads the alerts of the query's time range (and camera, where it names one), ordered by
		/// time, skipping startRecord of them and returning at most maxRecords.
		/// </summary>
		public AlertDataCollection StandaloneQuery(AlertQueryInfo query, int startRecord, int maxRecords)
		{
			AlertDataCollection alerts = new AlertDataCollection();
			using(NpgsqlConnection connection = Open(mConnectString))
			using(NpgsqlCommand command = CreateCommand(connection, "SELECT ID, CameraID, AlertTime, Description FROM Alerts", query, " ORDER BY AlertTime, ID OFFSET @start LIMIT @max"))
			{
				command.Parameters.AddWithValue("start", startRecord);
				command.Parameters.AddWithValue("max", maxRecords);
				using(NpgsqlDataReader reader = command.ExecuteReader())
				{
					while(reader.Read())
					{
						alerts.Add(new AlertData(this, reader.GetGuid(0), reader.GetGuid(1), reader.GetDateTime(2), reader.GetString(3)));
					}
				}
			}
			return alerts;
		}

		/// <summary>
		/// Counts the alerts that StandaloneQuery would find with no limit.
		/// </summary>
		public int CountAlerts(AlertQueryInfo query)
		{
			using(NpgsqlConnection connection = Open(mConnectString))
			using(NpgsqlCommand command = CreateCommand(connection, "SELECT COUNT(*) FROM Alerts", query, ""))
			{
				return Convert.ToInt32(command.ExecuteScalar());
			}
		}

		/// <summary>
		/// Reads the images of one alert, in the order they were stored.
		/// </summary>
		/// <returns>The encoded images, each a byte array</returns>
		public ArrayList ReadImages(Guid alertID)
		{
			ArrayList images = new ArrayList();
			using(NpgsqlConnection connection = Open(mConnectString))
			using(NpgsqlCommand command = new NpgsqlCommand("SELECT ImageData FROM AlertImages WHERE AlertID = @alert ORDER BY ID", connection))
			{
				command.Parameters.AddWithValue("alert", alertID);
				using(NpgsqlDataReader reader = command.ExecuteReader())
				{
					while(reader.Read())
					{
						images.Add((byte[])reader[0]);
					}
				}
			}
			return images;
		}

		/// <summary>
		/// Reads the views of a camera from the database at connectString.
		/// </summary>
		/// <returns>ViewData items, ordered by name</returns>
		public ArrayList GetViewsForCamera(Guid camera, string connectString)
		{
			ArrayList views = new ArrayList();
			using(NpgsqlConnection connection = Open(connectString))
			using(NpgsqlCommand command = new NpgsqlCommand("SELECT ID, CameraID, Name FROM Views WHERE CameraID = @camera ORDER BY Name", connection))
			{
				command.Parameters.AddWithValue("camera", camera);
				using(NpgsqlDataReader reader = command.ExecuteReader())
				{
					while(reader.Read())
					{
						views.Add(new ViewData(reader.GetGuid(0), reader.GetGuid(1), reader.GetString(2)));
					}
				}
			}
			return views;
		}

		/// <summary>
		/// Releases the data set.
		/// </summary>
		public void Dispose()
		{
			mAlertDataStore.Dispose();
		}

		private static NpgsqlConnection Open(string connectString)
		{
			NpgsqlConnection connection = new NpgsqlConnection(connectString);
			connection.Open();
			return connection;
		}

		/// <summary>
		/// Builds select + the query's conditions + tail, with the values as parameters.
		/// </summary>
		private static NpgsqlCommand CreateCommand(NpgsqlConnection connection, string select, AlertQueryInfo query, string tail)
		{
			NpgsqlCommand command = new NpgsqlCommand();
			command.Connection = connection;
			string sql = select + " WHERE AlertTime >= @from AND AlertTime <= @to";
			command.Parameters.AddWithValue("from", query.From);
			command.Parameters.AddWithValue("to", query.To);
			if(!String.IsNullOrEmpty(query.CameraId))
			{
				sql += " AND CameraID = @camera";
				command.Parameters.AddWithValue("camera", new Guid(query.CameraId));
			}
			command.CommandText = sql + tail;
			return command;
		}
	}
}
