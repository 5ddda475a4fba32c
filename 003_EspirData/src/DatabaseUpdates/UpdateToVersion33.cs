/*
 * Brings a database to version 33 by creating the SAP MM description tables, tying them together
 * with foreign keys, adding description columns to SpirSpare and seeding a configuration per
 * region. Execute runs the steps only when ShouldBeExecuted agrees. Each step returns early when
 * its table or column already exists, so a rerun only adds what is still missing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Espir_Properties;
using Espir_Properties.SAPMMDescriptions;

namespace Espir_Data.DatabaseUpdates
{
	/// <summary>
	/// Adds the SAP MM descriptions: the segment rule, configuration and segment tables, the
	/// description columns of SpirSpare and one configuration per region.
	/// </summary>
	public class UpdateToVersion33 : IDatabaseUpdate
	{
		public int UpdatesToVersion
		{
			get { return 33; }
		}

		public IDatabase Database { get; private set; }

		public UpdateToVersion33(IDatabase database)
		{
			if (database == null) throw new ArgumentNullException("database");
			Database = database;
		}

		public void Execute()
		{
			// Each step checks its own precondition, so running Execute again changes nothing.
			if (!ShouldBeExecuted()) return;
			// The order matters: the rules table must exist before the configuration and segment
			// tables add foreign keys to it. The segments table must exist before the SpirSpare
			// columns that reference it. Configurations are seeded last, once their table exists.
			CreateTableSAPMMDescriptionSegmentRules();
			CreateTableSAPMMDescriptionConfigurations();
			CreateTableSAPMMDescriptionSegments();
			AddSAPMMDescriptionFieldsToSpirSpare();
			CreateSAPMMDescriptionConfigurations();
		}

		public bool ShouldBeExecuted()
		{
			// A database already numbered 33 or higher still runs the update when the segments
			// table or the SMDSyncedOn column is missing. The early returns in each step then fill
			// in only the absent parts.
			if (Database.CurrentVersion < UpdatesToVersion) return true;
			return !Database.TableExists("SAPMMDescriptionSegments") || !Database.ColumnExists("SpirSpare", "SMDSyncedOn");
		}

		private void CreateTableSAPMMDescriptionSegmentRules()
		{
			if (Database.TableExists("SAPMMDescriptionSegmentRules")) return;
			var sql = new StringBuilder();
			sql.Append("CREATE TABLE SAPMMDescriptionSegmentRules (");
			sql.Append("SAPMMDescriptionSegmentRuleId AUTOINCREMENT NOT NULL PRIMARY KEY, ");
			sql.Append("SegmentType int NOT NULL, ");
			sql.Append("IsEditable bit NOT NULL, ");
			sql.Append("AllCapitals bit NOT NULL, ");
			sql.Append("TruncateToLength int NULL)");
			Database.ExecuteNonQuery(Database.CreateSqlCommand(sql.ToString()));
		}

		private void CreateTableSAPMMDescriptionConfigurations()
		{
			if (Database.TableExists("SAPMMDescriptionConfigurations")) return;
			var sql = new StringBuilder();
			sql.Append("CREATE TABLE SAPMMDescriptionConfigurations (");
			sql.Append("SAPMMDescriptionConfigurationId AUTOINCREMENT NOT NULL PRIMARY KEY, ");
			sql.Append("RegionCode int NOT NULL, ");
			sql.Append("TruncationThreshold int NOT NULL, ");
			sql.Append("Segment1RuleId int NOT NULL, ");
			sql.Append("Segment2RuleId int NOT NULL, ");
			sql.Append("Segment3RuleId int NOT NULL, ");
			sql.Append("Segment4RuleId int NOT NULL)");
			Database.ExecuteNonQuery(Database.CreateSqlCommand(sql.ToString()));

			// One foreign key per Segment1RuleId to Segment4RuleId column, each pointing at a rule
			// row. As these columns are NOT NULL, every configuration must name four existing
			// rules.
			for (int segment = 1; segment <= 4; segment++)
			{
				Database.AddForeignKeyConstraintBetween("SAPMMDescriptionSegmentRules", "SAPMMDescriptionSegmentRuleId", "SAPMMDescriptionConfigurations", "Segment" + segment + "RuleId");
			}
			// Configurations follow their region: changing or deleting a region cascades.
			Database.AddForeignKeyConstraintBetween("Region", "RegionCode", "SAPMMDescriptionConfigurations", "RegionCode", true, true);
		}

		private void CreateTableSAPMMDescriptionSegments()
		{
			if (Database.TableExists("SAPMMDescriptionSegments")) return;
			var sql = new StringBuilder();
			sql.Append("CREATE TABLE SAPMMDescriptionSegments (");
			sql.Append("SAPMMDescriptionSegmentId AUTOINCREMENT NOT NULL PRIMARY KEY, ");
			sql.Append("SegmentRuleId int NOT NULL, ");
			sql.Append("RawValue nvarchar(255) NULL, ");
			sql.Append("EditedValue nvarchar(255) NULL, ");
			sql.Append("TruncatedValue nvarchar(255) NULL)");
			Database.ExecuteNonQuery(Database.CreateSqlCommand(sql.ToString()));
			Database.AddForeignKeyConstraintBetween("SAPMMDescriptionSegmentRules", "SAPMMDescriptionSegmentRuleId", "SAPMMDescriptionSegments", "SegmentRuleId");
		}

		private void AddSAPMMDescriptionFieldsToSpirSpare()
		{
			// All columns are added in one statement, so Segment1Id alone shows whether they exist.
			if (Database.ColumnExists("SpirSpare", "Segment1Id")) return;
			Database.ExecuteNonQuery(Database.CreateSqlCommand("ALTER TABLE SpirSpare ADD " +
				"Segment1Id int NULL, " +
				"Segment2Id int NULL, " +
				"Segment3Id int NULL, " +
				"Segment4Id int NULL, " +
				"MainBulkDescription nvarchar(255) NULL, " +
				"SMDSyncedOn datetime NULL"));

			// The four segment columns are nullable, so existing spare parts keep NULL there. A
			// NULL foreign key value is not checked against SAPMMDescriptionSegments.
			for (int segment = 1; segment <= 4; segment++)
			{
				Database.AddForeignKeyConstraintBetween("SAPMMDescriptionSegments", "SAPMMDescriptionSegmentId", "SpirSpare", "Segment" + segment + "Id");
			}
		}

		/// <summary>
		/// Every region without a configuration gets the default one with its own four rules.
		/// </summary>
		private void CreateSAPMMDescriptionConfigurations()
		{
			var regionCodes = new List<int>();
			// The NOT IN subquery leaves out regions that already have a configuration, so a rerun
			// never creates a second one for the same region.
			var command = Database.CreateSqlCommand("SELECT RegionCode FROM Region WHERE RegionCode NOT IN (SELECT RegionCode FROM SAPMMDescriptionConfigurations)");
			using (var reader = Database.ExecuteReader(command))
			{
				while (reader.Read())
				{
					// Rows with a NULL RegionCode are skipped, since only int codes are collected.
					if (!reader.IsDBNull(0)) regionCodes.Add(reader.GetInt32(0));
				}
				Database.CloseAndDispose(reader);
			}

			// The codes are gathered and the reader is closed before any configuration is created,
			// so CreateNew's writes never run while the reader is still open.
			foreach (int regionCode in regionCodes)
			{
				SAPMMDescriptionConfiguration.CreateNew(Database, regionCode);
			}
		}
	}
}
