/*
 * Holds the B.o.M. title format: a truncation threshold and four segment rules, shared through one
 * static instance whose allowed characters are SAPBigRulesCharacters. Load fills it from the
 * EquipmentBoMTitleConfigurations row of a region and builds each segment rule from its stored id.
 * CreateNew writes a default row whose four rules all truncate at 40. Save inserts when Id is
 * unset and otherwise updates only when something is dirty, then passes on to each segment rule.
 * The dirty state joins this object's own flag, raised only by TruncationThreshold, with each
 * segment's IsDirty.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Espir_Properties
{
    /// <summary>
    /// Represent the BoMTitleConfiguration.
    /// 
    /// Conforms to the singleton pattern.
    /// <remarks>
    /// Wish I could make this class easier on the eye. There are several
    /// issues concerning updating the class. Like when loading it from a db,
    /// and updating it with a newer project file. It would then be required 
    /// to update the db information too.
    /// </remarks>
    /// </summary>
    [Serializable]
    public class BoMTitleConfiguration
    {
        /// <summary>
        /// Sole shared instance, built once by the static constructor and returned by GetInstance.
        /// </summary>
        private static readonly BoMTitleConfiguration instance;
        /// <summary>
        /// Tracks changes to this row's own columns only; segment changes are tracked by the rules
        /// themselves and joined in CheckIsDirty.
        /// </summary>
        private bool isDirty = false;
        private int truncationThreshold;

        static BoMTitleConfiguration()
        {
            instance = new BoMTitleConfiguration();
            // Only the shared instance gets a character checker here; other instances built in
            // this class, as in CreateNew, leave AllowedCharacters at its default.
            instance.AllowedCharacters = new SAPBigRulesCharacters();
        }

        private BoMTitleConfiguration()
        {
        }

        /// <summary>
        /// There is a lack in change detection for the class itself but only for the db.
        /// </summary>
        public bool IsDirty
        {
            // True when the threshold changed since the last load or write, or when any of the
            // four segments reports IsDirty; a null segment makes this throw.
            get { return CheckIsDirty(); }
        }

        /// <summary>
        /// The saved database id.
        /// </summary>
        [XmlIgnore()] //  Prevent entities to be saved in the project file.
        public int? Id { get; set; }
        /// <summary>
        /// Indication of the configuration being loaded from the database.
        /// </summary>
        [XmlIgnore()] // Prevent entities to be saved in the project file.
        public bool IsLoaded { get; set; }

        /// <summary>
        /// The saved database regions code.
        /// </summary>
        [XmlIgnore()] //  Prevent entities to be saved in the project file.
        public int RegionCode { get; set; }

        // Defines the threshold with which a BoM title should be truncated.
        // Hence, do not pass it on to the Rules.
        public int TruncationThreshold
        {
            get { return truncationThreshold; }
            set
            {
                // Assigning the current value returns early, so only a real change raises the
                // dirty flag.
                if (truncationThreshold == value)
                {
                    return;
                }
                truncationThreshold = value;
                isDirty = true;
            }
        }

        /// <summary>
        /// Segment rules live in their own table; this row stores only their ids, read from each
        /// rule's Id when the row is written.
        /// </summary>
        public BoMTitleGenerationRule Segment1 { get; set; }
        public BoMTitleGenerationRule Segment2 { get; set; }
        public BoMTitleGenerationRule Segment3 { get; set; }
        public BoMTitleGenerationRule Segment4 { get; set; }
        /// <summary>
        /// The allowed characters of the standard B.o.M. title format.
        /// </summary>
        [XmlIgnore()] //  Prevent entities to be saved in the project file.
        public ICharacterChecker AllowedCharacters { get; private set; }

        /// <summary>
        /// Writes a default configuration for regionCode without touching the shared instance:
        /// threshold 40 and segments ObjectType, MfcFullName, MfcModelNr and Description, each
        /// truncated at 40.
        /// </summary>
        public static void CreateNew(IDatabase database, int regionCode)
        {
            var newBoMTitleConfiguration = new BoMTitleConfiguration
            {
                RegionCode = regionCode,
                TruncationThreshold = 40,
                Segment1 = new BoMTitleGenerationRule
                {
                    Type = BoMTitleSegmentTypes.ObjectType,
                    TruncateToLength = 40
                },
                Segment2 = new BoMTitleGenerationRule
                {
                    Type = BoMTitleSegmentTypes.MfcFullName,
                    TruncateToLength = 40
                },
                Segment3 = new BoMTitleGenerationRule
                {
                    Type = BoMTitleSegmentTypes.MfcModelNr,
                    TruncateToLength = 40
                },
                Segment4 = new BoMTitleGenerationRule
                {
                    Type = BoMTitleSegmentTypes.Description,
                    TruncateToLength = 40
                }
            };
            // The rules need to be saved individually, since they aren't a child of this one.
            newBoMTitleConfiguration.Segment1.Save(database);
            // The rules are saved ahead of SaveAsNew because its insert reads the four segment Id
            // values as parameters.
            newBoMTitleConfiguration.Segment2.Save(database);
            newBoMTitleConfiguration.Segment3.Save(database);
            newBoMTitleConfiguration.Segment4.Save(database);
            // Save the Bom title configuration itself.
            newBoMTitleConfiguration.SaveAsNew(database);
        }

        /// <summary>
        /// Returns the static instance, so every caller reads and changes the same object.
        /// </summary>
        public static BoMTitleConfiguration GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Replaces this object's state with the stored configuration of regionCode; region 1 reads
        /// nothing and keeps whatever is already in memory.
        /// </summary>
        public void Load(IDatabase database, int regionCode)
        {
            // Already have the default.
            if (regionCode.Equals(1))
            {
                return;
            }

            // Selects by RegionCode; if several rows match, only the first one read is used.
            var queryBuilder = new StringBuilder();
            queryBuilder.Append("SELECT EquipmentBoMTitleConfigurationId, TruncationThreshold, Segment1RuleId, Segment2RuleId, Segment3RuleId, Segment4RuleId");
            queryBuilder.Append(" FROM EquipmentBoMTitleConfigurations");
            queryBuilder.Append(" WHERE RegionCode = @RegionCode");
            var parameter = database.CreateParameter("@RegionCode", regionCode);
            var bomTitleConfigurationLoader = database.CreateSqlCommand(queryBuilder.ToString(), new[] { parameter });
            int firstSegmentRuleId;
            int secondSegmentRuleId;
            int thirdSegmentRuleId;
            int fourthSegmentRuleId;

            using (var bomDescriptionDataReader = database.ExecuteReader(bomTitleConfigurationLoader))
            {
                // A region without a row fails with InvalidDataException before any property of
                // this object is changed.
                if (!bomDescriptionDataReader.HasRows)
                {
                    throw new InvalidDataException(string.Format("There is no B.o.M. title configuration for region {0}", regionCode));
                }
                bomDescriptionDataReader.Read();
                var ordinal = bomDescriptionDataReader.GetOrdinal("EquipmentBoMTitleConfigurationId");
                Id = bomDescriptionDataReader.GetInt32(ordinal);
                RegionCode = regionCode;
                ordinal = bomDescriptionDataReader.GetOrdinal("TruncationThreshold");
                // Going through the property raises isDirty when the value differs, which is why
                // the flag is cleared at the end of Load.
                TruncationThreshold = bomDescriptionDataReader.GetInt32(ordinal);
                ordinal = bomDescriptionDataReader.GetOrdinal("Segment1RuleId");
                firstSegmentRuleId = bomDescriptionDataReader.GetInt32(ordinal);
                ordinal = bomDescriptionDataReader.GetOrdinal("Segment2RuleId");
                secondSegmentRuleId = bomDescriptionDataReader.GetInt32(ordinal);
                ordinal = bomDescriptionDataReader.GetOrdinal("Segment3RuleId");
                thirdSegmentRuleId = bomDescriptionDataReader.GetInt32(ordinal);
                ordinal = bomDescriptionDataReader.GetOrdinal("Segment4RuleId");
                fourthSegmentRuleId = bomDescriptionDataReader.GetInt32(ordinal);

                database.CloseAndDispose(bomDescriptionDataReader);
            }

            // Each rule is built from its id after the reader block ends, replacing any previous
            // segment objects.
            Segment1 = new BoMTitleGenerationRule(database, firstSegmentRuleId);
            Segment2 = new BoMTitleGenerationRule(database, secondSegmentRuleId);
            Segment3 = new BoMTitleGenerationRule(database, thirdSegmentRuleId);
            Segment4 = new BoMTitleGenerationRule(database, fourthSegmentRuleId);

            IsLoaded = true;
            // Considered to be loaded from the db in the base state.
            isDirty = false;
        }

        /// <summary>
        /// Copies threshold, segment settings and region code from another configuration and writes
        /// the result, keeping this object's Id and segment objects; all four segments must already
        /// be set.
        /// </summary>
        public void UpdateWith(BoMTitleConfiguration bomTitleConfiguration, IDatabase database)
        {
            TruncationThreshold = bomTitleConfiguration.TruncationThreshold;
            // Segments are updated in place rather than replaced, so their ids stay the ones this
            // row references.
            Segment1.UpdateWith(bomTitleConfiguration.Segment1);
            Segment2.UpdateWith(bomTitleConfiguration.Segment2);
            Segment3.UpdateWith(bomTitleConfiguration.Segment3);
            Segment4.UpdateWith(bomTitleConfiguration.Segment4);
            // RegionCode has no dirty tracking and only the insert in SaveAsNew writes it; Update
            // leaves the stored region as it was.
            RegionCode = bomTitleConfiguration.RegionCode;
            Save(database);
        }

        /// <summary>
        /// Inserts when Id is null, otherwise updates only if IsDirty reports a change in this row
        /// or a segment; a clean saved object causes no database call.
        /// </summary>
        public void Save(IDatabase database)
        {
            if (database == null)
            {
                throw new ArgumentNullException("database", "A database is required to write the data too.");
            }
            if (Id.HasValue)
            {
                if (IsDirty)
                {
                    Update(database);
                }
                return;
            }
            SaveAsNew(database);
        }

        /// <summary>
        /// Writes the configuration row only when its own flag is set, then always asks each
        /// segment to save, so a change confined to one rule still reaches the database through
        /// that rule.
        /// </summary>
        private void Update(IDatabase database)
        {
            if (isDirty) // Update call to the Bom title configuration table.
            {
                var queryBuilder = new StringBuilder();
                queryBuilder.Append("UPDATE EquipmentBoMTitleConfigurations");
                queryBuilder.Append(" SET TruncationThreshold = @TruncationThreshold");
                queryBuilder.Append(" ,Segment1RuleId = @Segment1RuleId");
                queryBuilder.Append(" ,Segment2RuleId = @Segment2RuleId");
                queryBuilder.Append(" ,Segment3RuleId = @Segment3RuleId");
                queryBuilder.Append(" ,Segment4RuleId = @Segment4RuleId");
                queryBuilder.Append(" WHERE EquipmentBoMTitleConfigurationId = @EquipmentBoMTitleConfigurationId");
                var parameters = new[]
                {
                    database.CreateParameter("@TruncationThreshold", TruncationThreshold),
                    database.CreateParameter("@Segment1RuleId", Segment1.Id),
                    database.CreateParameter("@Segment2RuleId", Segment2.Id),
                    database.CreateParameter("@Segment3RuleId", Segment3.Id),
                    database.CreateParameter("@Segment4RuleId", Segment4.Id),
                    database.CreateParameter("@EquipmentBoMTitleConfigurationId", Id)
                };
                var createUpdateCommand = database.CreateSqlCommand(queryBuilder.ToString(), parameters);
                database.ExecuteNonQuery(createUpdateCommand);
                // Cleared only after ExecuteNonQuery returns, so a failing update leaves the
                // object dirty.
                isDirty = false;
            }

            Segment1.Save(database);
            Segment2.Save(database);
            Segment3.Save(database);
            Segment4.Save(database);
        }

        /// <summary>
        /// Inserts a row for RegionCode inside a transaction, takes the new identity as Id, then
        /// saves the segment rules.
        /// </summary>
        private void SaveAsNew(IDatabase database)
        {
            var queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO EquipmentBoMTitleConfigurations ");
            queryBuilder.Append("(RegionCode, TruncationThreshold, Segment1RuleId, Segment2RuleId, Segment3RuleId, Segment4RuleId)");
            queryBuilder.Append(" VALUES (@RegionCode, @TruncationThreshold, @Segment1RuleId, @Segment2RuleId, @Segment3RuleId, @Segment4RuleId)");
            var parameters = new[]
            {
                database.CreateParameter("@RegionCode", RegionCode),
                database.CreateParameter("@TruncationThreshold", TruncationThreshold),
                database.CreateParameter("@Segment1RuleId", Segment1.Id),
                database.CreateParameter("@Segment2RuleId", Segment2.Id),
                database.CreateParameter("@Segment3RuleId", Segment3.Id),
                database.CreateParameter("@Segment4RuleId", Segment4.Id)
            };

            DbCommand createInsertCommand;
            var transaction = database.CreateTransaction();
            try
            {
                createInsertCommand = database.CreateSqlCommand(queryBuilder.ToString(), parameters);
                database.ExecuteNonQuery(transaction, createInsertCommand);
                // The identity is read in the same transaction as the insert, before Commit.
                Id = database.GetLatestIdentity(transaction, "EquipmentBoMTitleConfigurations");
                transaction.Commit();
            }
            catch (Exception updateException)
            {
                // A failure in the insert, identity lookup or commit rolls back and is rethrown as
                // InvalidOperationException with the cause as inner exception.
                transaction.Rollback();
                throw new InvalidOperationException("Failed to create the B.o.M. title configuration", updateException);
            }
            finally
            {
                // The transaction is handed back and disposed on success and failure alike.
                database.ReturnTransaction(transaction);
                transaction.Dispose();
            }
            // Reached only after a successful commit, since the catch always rethrows.
            isDirty = false;

            Segment1.Save(database);
            Segment2.Save(database);
            Segment3.Save(database);
            Segment4.Save(database);
        }

        /// <summary>
        /// There is a lack in change detection for the class itself but only for the db.
        /// </summary>
        private bool CheckIsDirty()
        {
            // Checked in order, stopping at the first dirty part; each segment reached must be
            // non-null.
            if (isDirty)
            {
                return true;
            }
            if (Segment1.IsDirty)
            {
                return true;
            }
            if (Segment2.IsDirty)
            {
                return true;
            }
            return Segment3.IsDirty || Segment4.IsDirty;
        }
    }
}
