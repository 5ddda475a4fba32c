using System;
using Espir_Properties;

namespace Espir_Data.DatabaseUpdates
{
	/// <summary>
	/// Makes the SAP data regional: SAPLocations and VersionCheck get a RegionCode.
	/// </summary>
	public class UpdateToVersion32 : IDatabaseUpdate
	{
		public int UpdatesToVersion
		{
			get { return 32; }
		}

		public IDatabase Database { get; private set; }

		/// <summary>
		/// Runs the update whatever version the database has; the mandatory patches use this when
		/// the RegionCode column is missing.
		/// </summary>
		public bool Force { get; set; }

		public UpdateToVersion32(IDatabase database)
		{
			if (database == null) throw new ArgumentNullException("database");
			Database = database;
		}

		public void Execute()
		{
			// Each step checks its own precondition, so running Execute again changes nothing.
			if (!ShouldBeExecuted()) return;
			AddRegionCodeFieldTo("SAPLocations");
			AddRegionCodeFieldTo("VersionCheck");
		}

		public bool ShouldBeExecuted()
		{
			return Force || Database.CurrentVersion < UpdatesToVersion;
		}

		private void AddRegionCodeFieldTo(string tableName)
		{
			if (!Database.TableExists(tableName) || Database.ColumnExists(tableName, "RegionCode")) return;
			Database.ExecuteNonQuery(Database.CreateSqlCommand("ALTER TABLE " + tableName + " ADD RegionCode int NULL"));
			// SAP data loaded before it became regional is given to the central region.
			var updateSql = Database.CreateSqlCommand("UPDATE " + tableName + " SET RegionCode = @CentralRegionCode",
				Database.CreateParameter("@CentralRegionCode", ESPIR_Environment.CentralAdmininstratorRegionCode));
			Database.ExecuteNonQuery(updateSql);
		}
	}
}
