/*
 * Holds one title-segment rule (segment type, editability, upper-casing and an optional length
 * limit), applies it to text, and stores it in the EquipmentBoMTitleSegmentRules table. Each
 * setter marks the rule dirty only when the value actually changes. Load and a successful
 * SaveAsNew or Update clear the flag again. Save chooses between the two writes: a rule without an
 * Id is inserted and receives its generated Id, while a rule with an Id is written back only when
 * dirty. Truncate and Capitalize share one rule: text edited by hand is never upper-cased.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

namespace Espir_Properties
{
    [Serializable]
    public class BoMTitleGenerationRule
    {
        /// <summary>
        /// Appended to text that Truncate cuts short, so a cut result is one character longer than
        /// the cut length.
        /// </summary>
        public const string TruncationSymbol = "+";
        private BoMTitleSegmentTypes type;
        private bool isEditable;
        /// <summary>
        /// Null means no length limit; any value switches on TruncateWhenOverflowing.
        /// </summary>
        private int? truncateToLength;
        private bool allCapitals;

        /// <summary>
        /// XML serialization uses this constructor; all settings start at their defaults and Id
        /// stays null, so Save on such a rule inserts a new row.
        /// </summary>
        public BoMTitleGenerationRule() { }

        public BoMTitleGenerationRule(IDatabase database, int id)
        {
            // Load throws when database is null or no row has this id, so a rule built this way
            // holds the stored values.
            Load(database, id);
        }

        #region Properties

        /// <summary>
        /// Left out of XML along with Id, so a deserialized rule comes back clean and without an
        /// Id.
        /// </summary>
        [XmlIgnore]
        public bool IsDirty { get; private set; }

        [XmlIgnore]
        public int? Id { get; set; }

        public BoMTitleSegmentTypes Type
        {
            get { return type; }
            set
            {
                if (type == value) return;
                type = value;
                IsDirty = true;
            }
        }

        public bool IsEditable
        {
            get { return isEditable; }
            set
            {
                if (isEditable == value) return;
                isEditable = value;
                IsDirty = true;
            }
        }

        public bool AllCapitals
        {
            get { return allCapitals; }
            set
            {
                if (allCapitals == value) return;
                allCapitals = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Derived only from TruncateToLength; no separate flag is stored.
        /// </summary>
        public bool TruncateWhenOverflowing
        {
            get
            {
                return TruncateToLength != null;
            }
        }

        public int? TruncateToLength
        {
            get { return truncateToLength; }
            set
            {
                // Nullable comparison: null equals null, and null never equals a number, so
                // switching between no limit and a limit counts as a change.
                if ((truncateToLength == value)) return;
                truncateToLength = value;
                IsDirty = true;
            }
        }

        #endregion

        /// <summary>
        /// Returns null or empty text unchanged. With a limit, text may exceed it by one character
        /// before it is cut. For TruncateToLength 10, an 11-character text is kept, and a
        /// 12-character one becomes its first 10 characters, minus trailing spaces and dots, plus
        /// "+". A targetSize above limit + 1 raises the cut length to targetSize - 1, so the result
        /// fits targetSize: with targetSize 20 the cut is at 19.
        /// </summary>
        public string Truncate(string text, bool wasEdited = false, int targetSize = 0)
        {
            if (String.IsNullOrEmpty(text)) return text;
            if (TruncateWhenOverflowing)
            {
                int maxlength = 99;
                if (TruncateToLength != null) maxlength = (int)TruncateToLength;
                if (targetSize > maxlength + 1) maxlength = targetSize - 1;
                if (text.Length > maxlength + 1)
                {
                    text = text.Substring(0, maxlength).TrimEnd(new[] { ' ', '.' }) + TruncationSymbol;
                }
            }

            // Upper-casing runs after cutting and is skipped for edited text, the same rule
            // Capitalize applies.
            if (!wasEdited && AllCapitals) text = text.ToUpperInvariant();

            return text;
        }

        public string TypeDescription()
        {
            // Looks up the enum member by its name to read its Description attribute; a member
            // without one falls back to its name.
            FieldInfo fi = typeof(BoMTitleSegmentTypes).GetField(this.Type.ToString());
            DescriptionAttribute[] attributes =
                (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return (attributes.Length > 0) ? attributes[0].Description : this.Type.ToString();
        }

        public void Save(IDatabase database)
        {
            // Existing rules are updated only when dirty, so saving an unchanged rule issues no
            // SQL.
            if (this.Id != null)
            {
                if (this.IsDirty) this.Update(database);
                return;
            }

            this.SaveAsNew(database);
        }

        public void UpdateWith(BoMTitleGenerationRule bomTitleGenerationRule)
        {
            // Only the four settings are copied; Id stays as it is, and each setter marks the rule
            // dirty only where a value differs.
            AllCapitals = bomTitleGenerationRule.allCapitals;
            Type = bomTitleGenerationRule.Type;
            // This assigns through the property, so an IsEditable change marks the rule dirty.
            IsEditable = bomTitleGenerationRule.IsEditable;
            TruncateToLength = bomTitleGenerationRule.TruncateToLength;
        }

        /// <summary>
        /// Returns value as given when it was edited by hand or the rule asks for no capitals;
        /// otherwise returns its invariant upper-case form.
        /// </summary>
        internal string Capitalize(string value, bool hasBeenEdited)
        {
            if (hasBeenEdited || !AllCapitals)
            {
                return value;
            }
            return value.ToUpperInvariant();
        }

        private void SaveAsNew(IDatabase database)
        {
            var builder = new StringBuilder();
            builder.Append("INSERT INTO EquipmentBoMTitleSegmentRules");
            builder.Append(" (SegmentType, IsEditable, AllCapitals, TruncateToLength)");
            builder.Append(" VALUES(@SegmentType, @IsEditable, @AllCapitals, @TruncateToLength)");

            var parameters = new[]
                                 {
                                     database.CreateParameter("@SegmentType", Type),
                                     database.CreateParameter("@IsEditable", IsEditable),
                                     database.CreateParameter("@AllCapitals", AllCapitals),
                                     database.CreateParameter("@TruncateToLength", TruncateToLength)
                                 };

            DbCommand command;
            // The insert and the identity lookup run on the same transaction and are committed
            // together only when both succeed.
            ITransaction transaction = database.CreateTransaction();
            try
            {
                try
                {
                    command = database.CreateSqlCommand(builder.ToString(), parameters);
                    database.ExecuteNonQuery(transaction, command);
                    Id = database.GetLatestIdentity(transaction, "EquipmentBoMTitleSegmentRules");
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    // Any failure undoes the insert and surfaces as InvalidOperationException with
                    // the cause inside; the line clearing IsDirty is then never reached.
                    transaction.Rollback();
                    throw new InvalidOperationException("Failed to update the B.o.M. title configuration", e);
                }
            }
            finally
            {
                // Runs on success and failure alike, handing the transaction back before disposing
                // it.
                database.ReturnTransaction(transaction);
                transaction.Dispose();
            }
            this.IsDirty = false;
        }

        private void Update(IDatabase database)
        {
            StringBuilder command = new StringBuilder();
            command.Append("UPDATE EquipmentBoMTitleSegmentRules");
            command.Append(" SET SegmentType = @SegmentType");
            command.Append(", IsEditable = @IsEditable");
            command.Append(", AllCapitals = @AllCapitals");
            command.Append(", TruncateToLength = @TruncateToLength");
            command.Append(" WHERE EquipmentBoMTitleSegmentRuleId = @RuleId");

            var parameters = new[]
            {
                database.CreateParameter("@SegmentType", (int) Type),
                database.CreateParameter("@IsEditable", IsEditable),
                database.CreateParameter("@AllCapitals", AllCapitals),
                database.CreateParameter("@TruncateToLength", TruncateToLength),
                database.CreateParameter("@RuleId", Id)
            };

            var dbCommand = database.CreateSqlCommand(command.ToString(), parameters);
            // Runs without a transaction; the row is matched by Id alone.
            database.ExecuteNonQuery(dbCommand);
            IsDirty = false;
        }

        private void Load(IDatabase database, int id)
        {
            if (database == null) throw new ArgumentNullException("database", "A reference to a database is required to load data from.");

            StringBuilder command = new StringBuilder();
            command.Append("SELECT EquipmentBoMTitleSegmentRuleId, SegmentType, IsEditable, AllCapitals, TruncateToLength");
            command.Append(" FROM EquipmentBoMTitleSegmentRules");
            command.Append(" WHERE EquipmentBoMTitleSegmentRuleId = @RuleId");

            var parameters = new[] { database.CreateParameter("@RuleId", id) };
            var dbCommand = database.CreateSqlCommand(command.ToString(), parameters);
            using (DbDataReader reader = database.ExecuteReader(dbCommand))
            {
                // A missing row closes the reader before throwing, so the caller gets
                // InvalidDataException naming the id.
                if (!reader.HasRows)
                {
                    database.CloseAndDispose(reader);
                    throw new InvalidDataException(string.Format("BoM Title generation rule with id {0} does not exist.", id));
                }

                reader.Read();
                Id = id;
                Type = (BoMTitleSegmentTypes)reader.GetInt32(reader.GetOrdinal("SegmentType"));
                IsEditable = reader.GetBoolean(reader.GetOrdinal("IsEditable"));
                AllCapitals = reader.GetBoolean(reader.GetOrdinal("AllCapitals"));

                // A null column leaves TruncateToLength null, so the rule has no length limit.
                if (!reader.IsDBNull(reader.GetOrdinal("TruncateToLength"))) TruncateToLength = reader.GetInt32(reader.GetOrdinal("TruncateToLength"));

                database.CloseAndDispose(reader);
            }
            // The setters above marked the rule dirty, but the loaded values match the database,
            // so the flag is reset.
            IsDirty = false;
        }
    }
}
