using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;

namespace Espir_Properties.SAPMMDescriptions
{
    [Serializable()]
    public class SAPMMDescriptionGenerationRule
    {
        /// <summary>
        /// Appended to text cut short, to mark that the original was longer.
        /// </summary>
        public const string TruncationSymbol = "+";

        private SAPMMDescriptionSegmentTypes type;
        private bool isEditable;
        private int? truncateToLength;
        private bool allCapitals = false;

        public SAPMMDescriptionGenerationRule()
        {
        }

        public SAPMMDescriptionGenerationRule(IDatabase database, int id)
        {
            Load(database, id);
        }

        /// <summary>
        /// There is lack of change detection for this class. It is only meant as a filter
        /// for the UI, nothing else.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()] //  Prevent entities to be saved in the project file.
        public bool IsDirty { get; private set; }

        /// <summary>
        /// The saved database id.
        /// 
        /// Control access purely from the repository if needed.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()] //  Prevent entities to be saved in the project file.
        public int? Id { get; set; }

        public SAPMMDescriptionSegmentTypes Type
        {
            get { return type; }
            set
            {
                if (type == value)
                {
                    return;
                }
                type = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Whether the UI should allow the user to edit this particular
        /// rule or not.
        /// </summary>
        public bool IsEditable
        {
            get { return isEditable; }
            set
            {
                if (isEditable == value)
                {
                    return;
                }
                isEditable = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// It is expected that the UI won't be able to shrink portrait.
        /// But to ensure that the description is complete in the end it is capitalized during the composition.
        /// So the UI will not have to call this particularly.
        /// </summary>
        public bool AllCapitals
        {
            get { return allCapitals; }
            set
            {
                if (allCapitals == value)
                {
                    return;
                }
                allCapitals = value;
                IsDirty = true;
            }
        }

        public bool TruncateWhenOverflowing
        {
            get
            {
                return truncateToLength.HasValue;
            }
        }

        /// <summary>
        /// Bear in mind that truncating should happen prior to the whole description for the Spare Part
        /// (all segments) reaches the capacity of the SAP spec sheet SPIR cell.
        /// </summary>
        public int? TruncateToLength
        {
            get
            {
                return truncateToLength;
            }
            set
            {
                if (truncateToLength == value)
                {
                    return;
                }
                truncateToLength = value;
                IsDirty = true;
            }
        }

        /// <summary>
        /// Null or empty text is returned unchanged. Truncation happens before capitalisation; an
        /// edited value is never capitalised.
        /// </summary>
        public string Truncate(string text, bool wasEdited = false, int targetSize = 0)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            if (TruncateWhenOverflowing)
            {
                // Placeholder only; this branch runs just when TruncateToLength has a value, which
                // then overrides it.
                int maximumLength = 99;
                if (TruncateToLength != null)
                {
                    maximumLength = TruncateToLength.Value;
                }

                // A larger target size widens the limit to targetSize - 1, leaving one character
                // for the truncation symbol.
                if (targetSize > maximumLength + 1) {
                    // Using the truncated symbol to have a marker
                    // To indicate that the description can exceed the truncated point.
                    maximumLength = targetSize - 1;
                }

                // Text one character over the limit is kept whole. With a limit of 40: 41
                // characters pass, 42 become the first 40, trailing spaces and dots trimmed, plus
                // "+".
                if (text.Length > maximumLength + 1)
                {
                    text = text.Substring(0, maximumLength).TrimEnd(' ', '.') + TruncationSymbol;
                }
            }
            if (AllCapitals && !wasEdited)
            {
                text = text.ToUpperInvariant();
            }
            return text;
        }

        /// <summary>
        /// Used in the UI when exposing the description types.
        /// </summary>
        /// <returns>The text description attached.</returns>
        public string TypeDescription()
        {
            // Extract the description attribute.
            var fieldInfo = typeof(SAPMMDescriptionSegmentTypes).GetField(Type.ToString());
            // Falls back to the enum name when the value has no Description attribute.
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));

            if (attribute == null)
            {
                return Type.ToString();
            }

            return attribute.Description;
        }

        /// <summary>
        /// Inserts when there is no Id; otherwise writes only if dirty.
        /// </summary>
        public void Save(IDatabase database)
        {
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

        public void UpdateWith(SAPMMDescriptionGenerationRule generationRule)
        {
            AllCapitals = generationRule.allCapitals;
            Type = generationRule.Type;
            // Uses the property, so a change to IsEditable alone marks the rule dirty.
            IsEditable = generationRule.IsEditable;
            TruncateToLength = generationRule.TruncateToLength;
        }

        /// <summary>
        /// Exposes the capitalization logic.
        /// </summary>
        /// <param name="value">The expressional value</param>
        /// <param name="hasBeenEdited">Whether the user override the value in the UI</param>
        /// <returns>The formatted value</returns>
        internal string Capitalize(string value, bool hasBeenEdited)
        {
            if (hasBeenEdited || !AllCapitals)
            {
                return value;
            }
            return value.ToUpperInvariant();
        }

        // Commits a new SAP MM generation rule to the database.
        // Saves the database ID on successful update.
        private void SaveAsNew(IDatabase database)
        {
            var queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO SAPMMDescriptionSegmentRules");
            queryBuilder.Append(" (SegmentType, IsEditable, AllCapitals, TruncateToLength)");
            queryBuilder.Append(" VALUES(@SegmentType, @IsEditable, @AllCapitals, @TruncateToLength)");
            var parameters = new List<System.Data.Common.DbParameter>
            {
                database.CreateParameter("@SegmentType", Type),
                database.CreateParameter("@IsEditable", IsEditable),
                database.CreateParameter("@AllCapitals", AllCapitals),
                database.CreateParameter("@TruncateToLength", TruncateToLength)
            };

            System.Data.Common.DbCommand command;
            var transaction = database.CreateTransaction();
            try
            {
                command = database.CreateSqlCommand(queryBuilder.ToString(), parameters.ToArray());
                database.ExecuteNonQuery(transaction, command);
                // Extract the id of the created entity.
                Id = database.GetLatestIdentity(transaction, "SAPMMDescriptionSegmentRules");

                transaction.Commit();
            }
            catch (Exception updateException)
            {
                transaction.Rollback();
                throw new InvalidOperationException("Failed to update the SAP MM description segment rule.", updateException);
            }
            finally
            {
                database.ReturnTransaction(transaction);
                transaction.Dispose();
            }
            // Cleared only after a successful commit; on failure the rule stays dirty.
            IsDirty = false;
        }

        // Updates the SAP MM generation rule to the database.
        private void Update(IDatabase database)
        {
            var queryBuilder = new StringBuilder();
            queryBuilder.Append("UPDATE SAPMMDescriptionSegmentRules");
            queryBuilder.Append(" SET SegmentType = @SegmentType");
            queryBuilder.Append(", IsEditable = @IsEditable");
            queryBuilder.Append(", AllCapitals = @AllCapitals");
            queryBuilder.Append(", TruncateToLength = @TruncateToLength");
            queryBuilder.Append(" WHERE SAPMMDescriptionSegmentRuleId = @RuleId");
            var parameters = new List<System.Data.Common.DbParameter>
            {
                database.CreateParameter("@SegmentType", (int)Type),
                database.CreateParameter("@IsEditable", IsEditable),
                database.CreateParameter("@AllCapitals", AllCapitals),
                database.CreateParameter("@TruncateToLength", TruncateToLength),
                database.CreateParameter("@RuleId", Id)
            };
            var createUpdateCommand = database.CreateSqlCommand(queryBuilder.ToString(), parameters.ToArray());
            database.ExecuteNonQuery(createUpdateCommand);
            IsDirty = false;
        }

        // Load the SAP MM description segment rule from the database given an id.
        private void Load(IDatabase database, int id)
        {
            if (database == null)
            {
                throw new ArgumentNullException("database", "A reference to a database is required to load data from.");
            }

            var queryBuilder = new StringBuilder();
            queryBuilder.Append("SELECT SAPMMDescriptionSegmentRuleId, SegmentType, IsEditable, AllCapitals, TruncateToLength");
            queryBuilder.Append(" FROM SAPMMDescriptionSegmentRules");
            queryBuilder.Append(" WHERE SAPMMDescriptionSegmentRuleId = @RuleId");
            var parameters = new[]
            {
                database.CreateParameter("@RuleId", id)
            };
            var command = database.CreateSqlCommand(queryBuilder.ToString(), parameters);
            using (var dataReader = database.ExecuteReader(command))
            {
                if (!dataReader.HasRows)
                {
                    database.CloseAndDispose(dataReader);
                    throw new System.IO.InvalidDataException(string.Format("SAP MM generation rule with id {0} does not exist.", id));
                }

                dataReader.Read();
                Id = id;
                Type = (SAPMMDescriptionSegmentTypes)dataReader.GetInt32(dataReader.GetOrdinal("SegmentType"));
                IsEditable = dataReader.GetBoolean(dataReader.GetOrdinal("IsEditable"));
                AllCapitals = dataReader.GetBoolean(dataReader.GetOrdinal("AllCapitals"));
                // A null column leaves TruncateToLength unset, which disables truncation for the
                // rule.
                if (!dataReader.IsDBNull(dataReader.GetOrdinal("TruncateToLength")))
                {
                    TruncateToLength = dataReader.GetInt32(dataReader.GetOrdinal("TruncateToLength"));
                }

                database.CloseAndDispose(dataReader);
            }
            // The property setters above mark the rule dirty, so the flag is cleared after
            // loading.
            IsDirty = false;
        }
    }
}
