using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Xml.Serialization;

namespace Espir_Properties
{
    /// <summary>
    /// One segment of an equipment BoM title, stored in EquipmentBoMTitleSegments. It holds the
    /// original value read from the equipment, the value as edited and the truncated value.
    /// </summary>
    [XmlInclude(typeof(BomTitleSegmentNone))]
    [XmlInclude(typeof(BomTitleSegmentAbbreviatedName))]
    [XmlInclude(typeof(BoMTitleSegmentDescription))]
    [XmlInclude(typeof(BomTitleSegmentMfcAbbrevOrFullName))]
    [XmlInclude(typeof(BomTitleSegmentMfcFullName))]
    [XmlInclude(typeof(BomTitleSegmentMfcModelNr))]
    [XmlInclude(typeof(BoMTitleSegmentObjectType))]
    [Serializable]
    public abstract class BomTitleSegment
    {
        private bool isDirty;
        private int id;
        private int segmentRuleId;
        private string originalValue = string.Empty;
        private string editedValue = string.Empty;
        private string truncatedValue = string.Empty;
        private SAPBigRulesCharacters charChecker;
        private BoMTitleGenerationRule boMTitleGenerationRule;

        /// <summary>
        /// Reads the segment's value from the equipment into OriginalValue.
        /// </summary>
        public abstract void LoadOriginalData(IDatabase database, double equipmentId);

        /// <summary>
        /// Ids of zero or below mean no row exists yet.
        /// </summary>
        public bool IsNew
        {
            get { return this.Id <= 0; }
        }

        [XmlIgnore]
        public int Id
        {
            get { return this.id; }
            set
            {
                this.id = value;
                this.isDirty = true;
            }
        }

        [XmlIgnore]
        public int SegmentRuleId
        {
            get { return this.segmentRuleId; }
            set
            {
                this.segmentRuleId = value;
                this.isDirty = true;
            }
        }

        /// <summary>
        /// Assigning a rule with an Id also takes that Id as SegmentRuleId.
        /// </summary>
        [XmlIgnore]
        public BoMTitleGenerationRule BoMTitleGenerationRule
        {
            get { return this.boMTitleGenerationRule; }
            set
            {
                this.boMTitleGenerationRule = value;
                if (value != null && value.Id != null)
                {
                    this.SegmentRuleId = (int)value.Id;
                }
            }
        }

        /// <summary>
        /// True when the edited value is not empty and differs from the original value.
        /// </summary>
        public bool HasBeenEdited
        {
            get
            {
                if (string.IsNullOrEmpty(this.EditedValue))
                {
                    return false;
                }
                return !this.editedValue.Equals(this.OriginalValue);
            }
        }

        [XmlIgnore]
        public string OriginalValue
        {
            get { return this.originalValue; }
            set
            {
                this.originalValue = value;
                this.isDirty = true;
            }
        }

        /// <summary>
        /// The value as the user sees and edits it; assigning the same text leaves the segment unchanged.
        /// </summary>
        public string EditedValue
        {
            get { return this.editedValue; }
            set
            {
                if (this.editedValue.Equals(value))
                {
                    return;
                }
                this.editedValue = value;
                this.isDirty = true;
            }
        }

        /// <summary>
        /// An empty stored value is rebuilt with target size 0 on read.
        /// </summary>
        [XmlIgnore]
        public string TruncatedValue
        {
            get
            {
                if (string.IsNullOrEmpty(this.truncatedValue))
                {
                    this.Truncate(0);
                }
                return this.truncatedValue;
            }
            set
            {
                this.isDirty = true;
                this.truncatedValue = value;
            }
        }

        /// <summary>
        /// The edited value, in capitals when the rule asks for it and the user has not edited it.
        /// </summary>
        public string CapitalizedValue
        {
            get { return this.BoMTitleGenerationRule.Capitalize(this.EditedValue, HasBeenEdited); }
        }

        private SAPBigRulesCharacters CharChecker
        {
            get { return this.charChecker ?? (this.charChecker = new SAPBigRulesCharacters()); }
        }

        /// <summary>
        /// Empties the original, edited and truncated values.
        /// </summary>
        public void Clear()
        {
            this.OriginalValue = string.Empty;
            this.EditedValue = string.Empty;
            this.TruncatedValue = string.Empty;
        }

        /// <summary>
        /// Reloads the original value and makes it the edited value, without the characters the
        /// SAP big rules do not allow; the truncated value is rebuilt on its next read.
        /// </summary>
        public void Regenerate(IDatabase database, double equipmentId)
        {
            this.LoadOriginalData(database, equipmentId);
            this.EditedValue = this.CharChecker.RemoveUnsupportedCharactersFrom(this.OriginalValue);
            this.TruncatedValue = string.Empty;
        }

        /// <summary>
        /// New segments are always inserted; existing ones are written only when something has changed.
        /// </summary>
        public virtual void Save(IDatabase database)
        {
            if (this.IsNew)
            {
                this.SaveAsNew(database);
            }
            else if (this.isDirty)
            {
                this.Update(database);
            }
        }

        /// <summary>
        /// Truncated text comes from the generation rule, so a rule must be assigned first.
        /// </summary>
        public virtual void Truncate(int targetSize)
        {
            this.TruncatedValue = this.BoMTitleGenerationRule.Truncate(this.EditedValue, this.HasBeenEdited, targetSize);
        }

        private void Update(IDatabase database)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("UPDATE EquipmentBoMTitleSegments SET");
            sql.Append(" SegmentRuleId = @SegmentRuleId");
            sql.Append(" ,RawValue = @RawValue");
            sql.Append(" ,EditedValue = @EditedValue");
            sql.Append(" ,TruncatedValue = @TruncatedValue");
            sql.Append(" WHERE EquipmentBoMTitleSegmentId = @SegmentId");

            DbParameter[] par = new DbParameter[]
            {
                database.CreateParameter("@SegmentRuleId", this.SegmentRuleId),
                database.CreateParameter("@RawValue", this.OriginalValue),
                database.CreateParameter("@EditedValue", this.EditedValue),
                database.CreateParameter("@TruncatedValue", this.TruncatedValue),
                database.CreateParameter("@SegmentId", this.Id)
            };

            database.ExecuteNonQuery(database.CreateSqlCommand(sql.ToString(), par));
            this.isDirty = false;
        }

        private void SaveAsNew(IDatabase database)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO EquipmentBoMTitleSegments");
            sql.Append(" (SegmentRuleId, RawValue, EditedValue, TruncatedValue)");
            sql.Append(" VALUES");
            sql.Append(" (@SegmentRuleId, @RawValue, @EditedValue, @TruncatedValue)");

            List<DbParameter> par = new List<DbParameter>
            {
                database.CreateParameter("@SegmentRuleId", this.SegmentRuleId),
                database.CreateParameter("@RawValue", this.OriginalValue),
                database.CreateParameter("@EditedValue", this.EditedValue),
                database.CreateParameter("@TruncatedValue", this.TruncatedValue)
            };

            // The insert and the identity read share one transaction, so the id read belongs to
            // this insert.
            ITransaction transaction = database.CreateTransaction();
            try
            {
                database.ExecuteNonQuery(transaction, database.CreateSqlCommand(sql.ToString(), par));
                this.Id = database.GetLatestIdentity(transaction, "EquipmentBoMTitleSegments");
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw new InvalidOperationException("Failed to save new BoM title segment", ex);
            }
            finally
            {
                database.ReturnTransaction(transaction);
                transaction.Dispose();
            }
            this.isDirty = false;
        }
    }
}
