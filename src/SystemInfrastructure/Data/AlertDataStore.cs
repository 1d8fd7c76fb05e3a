using System;
using System.Collections;
using System.Data;

namespace SystemInfrastructure.Data
{
	/// <summary>
	/// Typed data set of the alert database's cameras.
	/// </summary>
	public class AlertDataStore : DataSet
	{
		private AlertSourcesDataTable mAlertSources = new AlertSourcesDataTable();

		/// <summary>
		/// Constructor.
		/// </summary>
		public AlertDataStore()
		{
			this.Tables.Add(mAlertSources);
		}

		/// <summary>
		/// The cameras.
		/// </summary>
		public AlertSourcesDataTable AlertSources
		{
			get{return this.mAlertSources;}
		}

		/// <summary>
		/// The table of cameras; enumerates its rows.
		/// </summary>
		public class AlertSourcesDataTable : DataTable, IEnumerable
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public AlertSourcesDataTable() : base("AlertSources")
			{
				this.Columns.Add("ID", typeof(Guid));
				this.Columns.Add("Name", typeof(string));
			}

			/// <summary>
			/// Adds a camera.
			/// </summary>
			public AlertSourcesRow AddAlertSourcesRow(Guid id, string name)
			{
				AlertSourcesRow row = (AlertSourcesRow)this.NewRow();
				row.ID = id;
				row.Name = name;
				this.Rows.Add(row);
				return row;
			}

			/// <summary>
			/// Enumerates the rows.
			/// </summary>
			public IEnumerator GetEnumerator()
			{
				return this.Rows.GetEnumerator();
			}

			protected override Type GetRowType()
			{
				return typeof(AlertSourcesRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new AlertSourcesRow(builder);
			}
		}

		/// <summary>
		/// One camera.
		/// </summary>
		public class AlertSourcesRow : DataRow
		{
			internal AlertSourcesRow(DataRowBuilder builder) : base(builder){}

			/// <summary>
			/// The camera's ID.
			/// </summary>
			public Guid ID
			{
				get{return (Guid)this["ID"];}
				set{this["ID"] = value;}
			}

			/// <summary>
			/// The camera's name.
			/// </summary>
			public string Name
			{
				get{return (string)this["Name"];}
				set{this["Name"] = value;}
			}
		}
	}
}
