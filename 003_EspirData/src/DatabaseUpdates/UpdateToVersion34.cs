/*
 * Brings the database to schema version 34: it adds a BAG row to Measure, adds a MergeScopeCode
 * column to Project with every row set to 2, then runs the data fixers registered for version 34.
 * ShouldBeExecuted also asks for a rerun when the version is already 34 or higher but the column
 * or the BAG row is absent. Each step first checks whether its own change is there, so running
 * Execute again skips changes already present.
 */
using System;
using System.Data.Common;
using System.Text;
using Espir_Properties;

namespace Espir_Data.DatabaseUpdates
{
	public class UpdateToVersion34 : IDatabaseUpdate
	{
		public int UpdatesToVersion
		{
			get { return 34; }
		}

		public IDatabase Database { get; private set; }

		public UpdateToVersion34(IDatabase database)
		{
			if (database == null) throw new ArgumentNullException("database");
			Database = database;
		}

		public void Execute()
		{
			if (!ShouldBeExecuted()) return;
			InsertUomOfBagIntoMeasureTable();
			AddMergeScopeCodeFieldToProjectTable();
			ApplyDataFixes();
		}

		public bool ShouldBeExecuted()
		{
			if (Database.CurrentVersion < UpdatesToVersion) return true;
			if (!Database.ColumnExists("Project", "MergeScopeCode")) return true;
			return !UomOfBagExists();
		}

		private void ApplyDataFixes()
		{
			var dataFixers = DataFixerFactory.Create(UpdatesToVersion);
			foreach (var dataFixer in dataFixers)
			{
				// A fixer runs only when FixHasNotBeenApplied reports true, so fixes already
				// present are skipped on a rerun.
				if (!dataFixer.FixHasNotBeenApplied(Database)) continue;
				dataFixer.ApplyFixTo(Database);
			}
		}

		private bool UomOfBagExists()
		{
			var sql = new StringBuilder();
			sql.Append("SELECT 1");
			sql.Append(" FROM Measure");
			sql.Append(" WHERE MEASURECODE = 'BAG'");
			var insertCommand = Database.CreateSqlCommand(sql.ToString(), new DbParameter[] { });
			using (var reader = Database.ExecuteReader(insertCommand))
			{
				// HasRows is read before CloseAndDispose because the reader is closed afterwards;
				// any Measure row with MEASURECODE 'BAG' counts.
				var hasRows = reader.HasRows;
				Database.CloseAndDispose(reader);
				return hasRows;
			}
		}

		private void InsertUomOfBagIntoMeasureTable()
		{
			if (UomOfBagExists()) return;
			var insertCommand = Database.CreateSqlCommand("INSERT into Measure (MEASURECODE, DESCRIPTION) VALUES ('BAG', 'BAG')", new DbParameter[] { });
			Database.ExecuteNonQuery(insertCommand);
		}

		private void AddMergeScopeCodeFieldToProjectTable()
		{
			if (Database.ColumnExists("Project", "MergeScopeCode")) return;
			Database.ExecuteNonQuery(Database.CreateSqlCommand("ALTER TABLE Project ADD MergeScopeCode INT NOT NULL", new DbParameter[] { }));
			// Runs only right after the column is created, so existing rows are set to 2 once and
			// a rerun leaves later edits alone.
			SetDefaultValueMergeScopeCodeColumn();
		}

		private void SetDefaultValueMergeScopeCodeColumn()
		{
			// The default covers rows inserted later, and the UPDATE that follows gives every
			// existing Project row the value 2.
			var sql = Database.CreateSqlCommand("ALTER TABLE Project ALTER COLUMN MergeScopeCode SET DEFAULT 2", new DbParameter[] { });
			Database.ExecuteNonQuery(sql);
			var updateSql = Database.CreateSqlCommand("UPDATE Project SET MergeScopeCode=2", new DbParameter[] { });
			Database.ExecuteNonQuery(updateSql);
		}
	}
}
