using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace Espir_Properties
{
	/// <summary>
	///Represents the Purchase Order column for the report named 'SPIR_Progress_Tracking' 
	/// </summary>
	public class SpirPurchaseOrderColumn : IEspirColumn
	{
		/// <summary>
		/// Stores the SpirIds parameter passed into the constructor.
		/// </summary>
		private readonly List<int> spirIds;

		/// <summary>
		/// Stores the database parameter passed into the constructor.
		/// </summary>
		private readonly IDatabase database;

		/// <summary>
		/// Gets the collection of data associated with the column.
		/// </summary>
		public List<string> Data { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SpirPurchaseOrderColumn"/> class.
		/// </summary>
		/// <param name="spirIds">The spir numbers.</param>
		/// <param name="database">The database.</param>
		/// <exception cref="ArgumentNullException">
		/// 'spirIds' will be thrown when 'spirIds' has been set to null.
		/// Or
		/// 'database' will be thrown when the 'database' is null.
		/// </exception>
		public SpirPurchaseOrderColumn(List<int> spirIds, IDatabase database)
		{
			if (spirIds == null)
			{
				throw new ArgumentNullException("spirIds");
			}

			if (database == null)
			{
				throw new ArgumentNullException("database");
			}

			Data = new List<string>();
			this.spirIds = spirIds;
			this.database = database;
		}

		/// <summary>
		/// Gets the name of the column as it appears in the header in the DataGridView.
		/// </summary>
		public string ColumnHeaderName
		{
			get { return "PO nr"; }
		}

		/// <summary>
		/// Loads the collection of data according to the column parameters.
		/// </summary>
		public void Load()
		{
			// Invariant culture keeps each id as plain digits whatever the current culture is, so
			// the text placed in the query does not vary by machine.
			List<string> spirIds1 = spirIds.ConvertAll(x =>
			{
				return x.ToString(CultureInfo.InvariantCulture);
			});

			// Data is rebuilt on every call, so calling Load again replaces the earlier results
			// rather than appending to them.
			Data = new List<string>();

			foreach (string spirId in spirIds1)
			{
				StringBuilder plainQuery = new StringBuilder();

				plainQuery.Append("SELECT SPIRID, PurchaseOrder");
				plainQuery.Append(" FROM Spir");
				plainQuery.AppendFormat(" WHERE SPIRID = {0}", spirId);

				DbCommand query = database.CreateSqlCommand(plainQuery.ToString());

				using (DbDataReader reader = database.ExecuteReader(query))
				{
					// No matching row still adds an empty entry, so Data keeps one entry per SPIR
					// id in the same order as spirIds; a SPIR id matching several rows adds one
					// entry per row.
					if (!reader.HasRows)
					{
						Data.Add(string.Empty);
					}

					while (reader.Read())
					{
						int fieldId = reader.GetOrdinal("PurchaseOrder");

						// GetString throws on a database NULL, so a row without a purchase order
						// stops the load.
						Data.Add(reader.GetString(fieldId));
					}

					database.CloseAndDispose(reader);
				}
			}
		}
	}
}
