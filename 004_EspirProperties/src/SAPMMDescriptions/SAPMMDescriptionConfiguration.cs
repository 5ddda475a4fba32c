namespace Espir_Properties.SAPMMDescriptions
{
	using System;
	using System.Collections.Generic;
	using System.Data.Common;
	using System.IO;
	using System.Text;
	using System.Xml.Serialization;

	/// <summary>
	/// A configuration instance for the SAP MM description generation
	/// </summary>
	[Serializable]
	public class SAPMMDescriptionConfiguration
	{
		/// <summary>
		/// The current instance
		/// </summary>
		private static SAPMMDescriptionConfiguration instance;

		/// <summary>
		/// Indicates whether the instance is modified
		/// </summary>
		private bool isDirty;

		/// <summary>
		/// The truncation threshold
		/// </summary>
		private int truncationThreshold;

		/// <summary>
		/// Initializes static members of the <see cref="SAPMMDescriptionConfiguration"/> class.
		/// </summary>
		static SAPMMDescriptionConfiguration()
		{
			// The single shared instance exists from type load on, but it has no segment rules
			// until Load or a caller sets them.
			instance = new SAPMMDescriptionConfiguration();
			instance.AllowedCharacters = new SAPBigRulesCharacters();
		}

		/// <summary>
		/// Prevents a default instance of the <see cref="SAPMMDescriptionConfiguration" /> class from being created.
		/// </summary>
		private SAPMMDescriptionConfiguration()
		{
		}

		/// <summary>
		/// Indicates whether the configuration is modified
		/// </summary>
		public bool IsDirty
		{
			get { return this.CheckIsDirty(); }
		}

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>
		/// The id.
		/// </value>
		[XmlIgnore]
		public int? Id { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether loading of this instance has completed.
		/// </summary>
		/// <value>
		/// <c>true</c> if loading has completed; otherwise, <c>false</c>.
		/// </value>
		[XmlIgnore]
		public bool IsLoaded { get; set; }

		/// <summary>
		/// Gets or sets the region code.
		/// </summary>
		/// <value>
		/// The region code.
		/// </value>
		[XmlIgnore]
		public int RegionCode { get; set; }

		/// <summary>
		/// The truncation threshold
		/// </summary>
		public int TruncationThreshold
		{
			// The default configuration created below uses 40 here and 40 for each segment's
			// TruncateToLength.
			get
			{
				return this.truncationThreshold;
			}

			set
			{
				// Setting the same value does not mark the configuration dirty.
				if (this.truncationThreshold == value)
				{
					return;
				}

				this.truncationThreshold = value;
				this.isDirty = true;
			}
		}

		/// <summary>
		/// Gets or sets the description configuration for description segment 1.
		/// </summary>
		public SAPMMDescriptionGenerationRule Segment1 { get; set; }

		/// <summary>
		/// Gets or sets the description configuration for description segment 2.
		/// </summary>
		public SAPMMDescriptionGenerationRule Segment2 { get; set; }

		/// <summary>
		/// Gets or sets the description configuration for description segment 3.
		/// </summary>
		public SAPMMDescriptionGenerationRule Segment3 { get; set; }

		/// <summary>
		/// Gets or sets the description configuration for description segment 4.
		/// </summary>
		public SAPMMDescriptionGenerationRule Segment4 { get; set; }

		/// <summary>
		/// Gets the allowed character finding instance
		/// </summary>
		[XmlIgnore]
		public ICharacterChecker AllowedCharacters { get; private set; }

		/// <summary>
		/// Creates a new configuration
		/// </summary>
		/// <param name="database">The database</param>
		/// <param name="regionCode">The region code</param>
		public static void CreateNew(IDatabase database, int regionCode)
		{
			// Default layout for a new region: description, sub-supplier part number, manufacturer
			// part number, manufacturer abbreviation.
			var saveConfiguration = new SAPMMDescriptionConfiguration
				{
					RegionCode = regionCode,
					TruncationThreshold = 40,
					Segment1 = new SAPMMDescriptionGenerationRule
						{
							Type = SAPMMDescriptionSegmentTypes.SparePartDescription,
							TruncateToLength = 40
						},
					Segment2 = new SAPMMDescriptionGenerationRule
						{
							Type = SAPMMDescriptionSegmentTypes.SubSupplierPartNr,
							TruncateToLength = 40
						},
					Segment3 = new SAPMMDescriptionGenerationRule
						{
							Type = SAPMMDescriptionSegmentTypes.MfcPartNr,
							TruncateToLength = 40
						},
					Segment4 = new SAPMMDescriptionGenerationRule
						{
							Type = SAPMMDescriptionSegmentTypes.AbbrevNameMfc,
							TruncateToLength = 40
						}
				};

			// Rules are saved first so their ids exist before the configuration row stores them.
			saveConfiguration.Segment1.Save(database);
			saveConfiguration.Segment2.Save(database);
			saveConfiguration.Segment3.Save(database);
			saveConfiguration.Segment4.Save(database);

			saveConfiguration.SaveAsNew(database);
		}

		/// <summary>
		/// Gets the current instance.
		/// </summary>
		/// <returns>The current instance</returns>
		public static SAPMMDescriptionConfiguration GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// Resets this system re description configuration.
		/// </summary>
		public static void Reset()
		{
			// Reset swaps in a fresh instance whose segment rules are null, like the one made at
			// type load.
			lock (instance)
			{
				instance = new SAPMMDescriptionConfiguration { AllowedCharacters = new SAPBigRulesCharacters() };
			}
		}

		/// <summary>
		/// Loads the SAP MM description properties based on the last entry in the database.
		/// </summary>
		/// <param name="database">The database.</param>
		/// <param name="regionCode">The region code.</param>
		/// <exception cref="InvalidDataException">There is no SAP MM description configuration for region</exception>
		public void Load(IDatabase database, int regionCode)
		{
			// Region code 1 returns at once and loads nothing, leaving the instance as it is.
			if (regionCode.Equals(1))
			{
				return;
			}
			var sql = new StringBuilder();
			sql.Append("SELECT SAPMMDescriptionConfigurationId, TruncationThreshold, Segment1RuleId, Segment2RuleId, Segment3RuleId, Segment4RuleId");
			sql.Append(" FROM SAPMMDescriptionConfigurations");
			sql.Append(" WHERE RegionCode = @RegionCode");

			var parameter = database.CreateParameter("@RegionCode", regionCode);
			var command = database.CreateSqlCommand(sql.ToString(), new[] { parameter });

			int segment1Rule;
			int segment2Rule;
			int segment3Rule;
			int segment4Rule;

			using (var reader = database.ExecuteReader(command))
			{
				// A region without a configuration row is treated as an error, not as a default;
				// call CreateNew for the region first.
				if (!reader.HasRows)
				{
					// No configuration exists already for the region
					throw new InvalidDataException(string.Format("There is no SAP MM description configuration for region {0}", regionCode));
				}

				reader.Read();

				var idColumn = reader.GetOrdinal("SAPMMDescriptionConfigurationId");
				this.Id = reader.GetInt32(idColumn);
				this.RegionCode = regionCode;

				var thresholdColumn = reader.GetOrdinal("TruncationThreshold");
				this.TruncationThreshold = reader.GetInt32(thresholdColumn);

				var segment1Column = reader.GetOrdinal("Segment1RuleId");
				segment1Rule = reader.GetInt32(segment1Column);

				var segment2Column = reader.GetOrdinal("Segment2RuleId");
				segment2Rule = reader.GetInt32(segment2Column);

				var segment3Column = reader.GetOrdinal("Segment3RuleId");
				segment3Rule = reader.GetInt32(segment3Column);

				var segment4Column = reader.GetOrdinal("Segment4RuleId");
				segment4Rule = reader.GetInt32(segment4Column);

				database.CloseAndDispose(reader);
			}

			// Rules are loaded after the reader is disposed so each rule query runs with no reader
			// open.
			this.Segment1 = new SAPMMDescriptionGenerationRule(database, segment1Rule);
			this.Segment2 = new SAPMMDescriptionGenerationRule(database, segment2Rule);
			this.Segment3 = new SAPMMDescriptionGenerationRule(database, segment3Rule);
			this.Segment4 = new SAPMMDescriptionGenerationRule(database, segment4Rule);
			this.IsLoaded = true;
			// The threshold setter above marked the instance dirty; loaded data is clean.
			this.isDirty = false;
		}

		/// <summary>
		/// Updates the configuration with the given configuration and saves it
		/// </summary>
		/// <param name="configuration">The configuration data</param>
		/// <param name="database">The database</param>
		public void UpdateWith(SAPMMDescriptionConfiguration configuration, IDatabase database)
		{
			// Each rule is updated in place instead of replaced, so this configuration keeps its
			// rule ids and only the values change.
			this.TruncationThreshold = configuration.TruncationThreshold;
			this.Segment1.UpdateWith(configuration.Segment1);
			this.Segment2.UpdateWith(configuration.Segment2);
			this.Segment3.UpdateWith(configuration.Segment3);
			this.Segment4.UpdateWith(configuration.Segment4);
			this.RegionCode = configuration.RegionCode;
			this.Save(database);
		}

		/// <summary>
		/// Saves the specified database.
		/// </summary>
		/// <param name="database">The database.</param>
		public void Save(IDatabase database)
		{
			if (database == null)
			{
				throw new ArgumentNullException("database", "A database is required to write the data too.");
			}

			// A configuration that already has an id is updated only when dirty, and the segments
			// are saved only inside Update.
			if (this.Id != null)
			{
				if (this.IsDirty)
				{
					this.Update(database);
				}
				return;
			}

			this.SaveAsNew(database);
		}

		/// <summary>
		/// Updates the specified database.
		/// </summary>
		/// <param name="database">The database.</param>
		private void Update(IDatabase database)
		{
			// The row update runs only when dirty, but the segment saves below always run, as each
			// rule checks its own state.
			if (this.IsDirty)
			{
				var sql = new StringBuilder();
				sql.Append("UPDATE SAPMMDescriptionConfigurations");
				sql.Append(" SET TruncationThreshold = @TruncationThreshold");
				sql.Append(" ,Segment1RuleId = @Segment1RuleId");
				sql.Append(" ,Segment2RuleId = @Segment2RuleId");
				sql.Append(" ,Segment3RuleId = @Segment3RuleId");
				sql.Append(" ,Segment4RuleId = @Segment4RuleId");
				sql.Append(" WHERE SAPMMDescriptionConfigurationId = @SAPMMDescriptionConfigurationId");

				var parameters = new[]
							{
								database.CreateParameter("@TruncationThreshold", this.TruncationThreshold),
								database.CreateParameter("@Segment1RuleId", this.Segment1.Id),
								database.CreateParameter("@Segment2RuleId", this.Segment2.Id),
								database.CreateParameter("@Segment3RuleId", this.Segment3.Id),
								database.CreateParameter("@Segment4RuleId", this.Segment4.Id),
								database.CreateParameter("@SAPMMDescriptionConfigurationId", this.Id)
							};

				var command = database.CreateSqlCommand(sql.ToString(), parameters);
				database.ExecuteNonQuery(command);
				this.isDirty = false;
			}

			this.Segment1.Save(database);
			this.Segment2.Save(database);
			this.Segment3.Save(database);
			this.Segment4.Save(database);
		}

		/// <summary>
		/// Saves as a new row, if an existing one doesn't exist.
		/// </summary>
		/// <param name="database">The database.</param>
		/// <exception cref="InvalidOperationException">Failed to create the SAP MM Description configuration</exception>
		private void SaveAsNew(IDatabase database)
		{
			// Insert the item into the database
			var sql = new StringBuilder();

			sql.Append("INSERT INTO SAPMMDescriptionConfigurations ");
			sql.Append("(RegionCode, TruncationThreshold, Segment1RuleId, Segment2RuleId, Segment3RuleId, Segment4RuleId)");
			sql.Append(" VALUES (@RegionCode, @TruncationThreshold, @Segment1RuleId, @Segment2RuleId, @Segment3RuleId, @Segment4RuleId)");

			var parameters = new List<DbParameter>
					{
						database.CreateParameter("@RegionCode", this.RegionCode),
						database.CreateParameter("@TruncationThreshold", this.TruncationThreshold),
						database.CreateParameter("@Segment1RuleId", this.Segment1.Id),
						database.CreateParameter("@Segment2RuleId", this.Segment2.Id),
						database.CreateParameter("@Segment3RuleId", this.Segment3.Id),
						database.CreateParameter("@Segment4RuleId", this.Segment4.Id)
					};

			var transaction = database.CreateTransaction();
			try
			{
				var command = database.CreateSqlCommand(sql.ToString(), parameters.ToArray());
				database.ExecuteNonQuery(transaction, command);

				// The new identity is read inside the same transaction so the id belongs to this
				// insert.
				this.Id = database.GetLatestIdentity(transaction, "SAPMMDescriptionConfigurations");
				transaction.Commit();
			}
			catch (Exception exception)
			{
				transaction.Rollback();
				throw new InvalidOperationException("Failed to create the SAP MM Description configuration", exception);
			}
			finally
			{
				// The transaction is handed back to the database object before disposal on both
				// success and failure.
				database.ReturnTransaction(transaction);
				transaction.Dispose();
			}

			// Segments are saved after the commit; a segment failure here leaves the configuration
			// row already committed.
			this.isDirty = false;
			this.Segment1.Save(database);
			this.Segment2.Save(database);
			this.Segment3.Save(database);
			this.Segment4.Save(database);
		}

		/// <summary>
		/// Checks if the instance is dirty
		/// </summary>
		/// <returns>True if dirty, otherwise false</returns>
		private bool CheckIsDirty()
		{
			// Dirty when the threshold changed or any of the four rules reports changes; all four
			// segments must be set, or this throws.
			if (this.isDirty)
			{
				return true;
			}

			if (this.Segment1.IsDirty)
			{
				return true;
			}

			if (this.Segment2.IsDirty)
			{
				return true;
			}

			if (this.Segment3.IsDirty)
			{
				return true;
			}

			return this.Segment4.IsDirty;
		}
	}
}
