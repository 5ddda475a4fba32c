/*
 * Keeps the bill-of-materials title of one equipment row in the SpirEquip table, built from up to
 * four segments whose texts are joined with commas. LoadFromDb reads the stored title and the four
 * segment ids, and LoadSegments hands those ids and this object to BoMTitleSegmentFactory to
 * create the segment instances. GetTruncatedTitle shortens segments from the last to the first
 * until the joined text fits the configured threshold, and it shares the per-segment text fields
 * with GetConcatenatedSegments. Save writes the segments first and then the row, and HasDuplicates
 * checks other equipment in a project or SPIR for the same four segment values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Espir_Properties
{
    [Serializable]
    public class EquipmentBoMTitle
    {
        public enum BoMTitleUniquenessScope
        {
            Project,
            Spir
        }

        /// <summary>
        /// Placed between non-empty segment texts, and counted in the title length that truncation
        /// measures.
        /// </summary>
        public const string BoMTitleSegmentSeparator = ",";

        private double equipmentId;
        private string editedTitle;

        /// <summary>
        /// Each segment id is the key read from SpirEquip. It is reset to 0 when its segment is set
        /// to null, and these ids are what Delete and LoadSegments use.
        /// </summary>
        private int segment1Id;
        private BomTitleSegment segment1 = null;
        private int segment2Id;
        private BomTitleSegment segment2 = null;
        private int segment3Id;
        private BomTitleSegment segment3 = null;
        private int segment4Id;
        private BomTitleSegment segment4 = null;

        /// <summary>
        /// Working copies of the segment texts, written by GetTruncatedTitle and read by
        /// GetConcatenatedSegments, so they only hold meaningful values during and after a
        /// truncation pass.
        /// </summary>
        private string segment1Text;
        private string segment2Text;
        private string segment3Text;
        private string segment4Text;

        private BoMTitleConfiguration configuration;

        public EquipmentBoMTitle()
        {
            ForceTruncationToMaxLength = true;
        }

        public EquipmentBoMTitle(double equipmentId) : this()
        {
            this.equipmentId = equipmentId;
        }

        /// <summary>
        /// The configuration is assigned before LoadFromDb runs, so at that moment no segment
        /// exists yet and UpdateSegmentRules finds nothing to update.
        /// </summary>
        public EquipmentBoMTitle(IDatabase database, BoMTitleConfiguration configuration, double equipmentId)
            : this(equipmentId)
        {
            Configuration = configuration;

            LoadFromDb(database);
        }

        public double EquipmentId
        {
            get { return equipmentId; }
        }

        [XmlIgnore]
        public BoMTitleConfiguration Configuration
        {
            get { return configuration; }
            // Setting the configuration pushes each segment's generation rule onto whichever
            // segments are already present. Segments that are still null are skipped.
            set
            {
                configuration = value;

                UpdateSegmentRules();
            }
        }

        [XmlIgnore]
        public bool HasBeenEdited
        {
            get { return !String.IsNullOrEmpty(EditedTitle); }
        }

        [XmlIgnore]
        public string EditedTitle
        {
            get { return editedTitle; }
            set { editedTitle = value; }
        }

        /// <summary>
        /// This is the title property that XmlSerializer writes and reads, because EditedTitle is
        /// ignored; on reading, the value lands in EditedTitle. Outside the advisor build the
        /// getter returns an empty string instead of computing a title.
        /// </summary>
        public string TruncatedTitle
        {
            get
            {
                if (!CurrentBuild.IsAdvisorBuild)
                    return string.Empty;

                return GetTruncatedTitle();
            }
            set
            {
                EditedTitle = value;
            }
        }

        [XmlIgnore]
        public bool ForceTruncationToMaxLength { get; set; }

        public BomTitleSegment Segment1
        {
            get { return segment1; }
            // Assigning null also zeroes the stored id. Assigning a segment leaves the id field
            // unchanged, and Save takes the id from the segment itself.
            set
            {
                if (value == null)
                    segment1Id = 0;

                segment1 = value;
            }
        }

        public BomTitleSegment Segment2
        {
            get { return segment2; }
            set
            {
                if (value == null)
                    segment2Id = 0;

                segment2 = value;
            }
        }

        public BomTitleSegment Segment3
        {
            get { return segment3; }
            set
            {
                if (value == null)
                    segment3Id = 0;

                segment3 = value;
            }
        }

        public BomTitleSegment Segment4
        {
            get { return segment4; }
            set
            {
                if (value == null)
                    segment4Id = 0;

                segment4 = value;
            }
        }

        /// <summary>
        /// True when any present segment reports an edit; null segments count as not edited.
        /// </summary>
        public bool HasEditedSegments
        {
            get
            {
                return (Segment1 != null && Segment1.HasBeenEdited) ||
                    (Segment2 != null && Segment2.HasBeenEdited) ||
                    (Segment3 != null && Segment3.HasBeenEdited) ||
                    (Segment4 != null && Segment4.HasBeenEdited);
            }
        }

        public void SetEquipmentId(double newEquipmentId)
        {
            // Equipment id 0 is rejected here, while LoadOriginalSegmentData treats 0 as meaning
            // no equipment and does nothing.
            if(newEquipmentId.Equals(0))
                throw new ArgumentOutOfRangeException("newEquipmentId", "BoM Title is not allowed to be set to equipment 0.");
            equipmentId = newEquipmentId;
        }

        /// <summary>
        /// Forced cutting is turned off during the call, so the stored title keeps the segment-wise
        /// truncated text even when it still exceeds the threshold. The previous flag is restored
        /// afterwards.
        /// </summary>
        public void UpdateTruncatedTitle()
        {
            bool wasForcingTruncation = ForceTruncationToMaxLength;
            ForceTruncationToMaxLength = false;

            editedTitle = GetTruncatedTitle();

            ForceTruncationToMaxLength = wasForcingTruncation;
        }

        public void Clear()
        {
            EditedTitle = String.Empty;
            Segment1.Clear();
            Segment2.Clear();
            Segment3.Clear();
            Segment4.Clear();
        }

        /// <summary>
        /// LoadFromDb without forceReload leaves already-loaded segments as they are. Each segment
        /// is then regenerated for this equipment before the title is rebuilt the same way as in
        /// UpdateTruncatedTitle.
        /// </summary>
        public void Regenerate(IDatabase database)
        {
            LoadFromDb(database);

            Segment1.Regenerate(database, equipmentId);
            Segment2.Regenerate(database, equipmentId);
            Segment3.Regenerate(database, equipmentId);
            Segment4.Regenerate(database, equipmentId);

            bool wasForcingTruncation = ForceTruncationToMaxLength;
            ForceTruncationToMaxLength = false;

            editedTitle = GetTruncatedTitle();

            ForceTruncationToMaxLength = wasForcingTruncation;
        }

        public void LoadFromDb(IDatabase database, bool forceReload = false)
        {
            // Once Segment1 is set the data counts as loaded, and the query is skipped unless
            // forceReload is true.
            if (!forceReload && Segment1 != null)
                return;

            StringBuilder sqlStringBuilder = new StringBuilder();
            sqlStringBuilder.Append("SELECT EquipBom, Segment1Id, Segment2Id, Segment3Id, Segment4Id ");
            sqlStringBuilder.Append("FROM SpirEquip ");
            sqlStringBuilder.Append("WHERE SPIREQUIPID = @EquipmentID");

            DbParameter[] parameters = new DbParameter[1];
            parameters[0] = database.CreateParameter("@EquipmentID", equipmentId);

            DbCommand command = database.CreateSqlCommand(sqlStringBuilder.ToString(), parameters);

            using(DbDataReader reader = database.ExecuteReader(command))
            {
                // Only the first row is read. A NULL column or a missing row leaves the current
                // field value in place, so the ids of a new object stay 0.
                if (reader.HasRows)
                {
                    reader.Read();
                    int column = reader.GetOrdinal("EquipBom");
                    if (!reader.IsDBNull(column))
                        editedTitle = reader.GetString(column);
                    column = reader.GetOrdinal("Segment1Id");
                    if (!reader.IsDBNull(column))
                        segment1Id = reader.GetInt32(column);
                    column = reader.GetOrdinal("Segment2Id");
                    if (!reader.IsDBNull(column))
                        segment2Id = reader.GetInt32(column);
                    column = reader.GetOrdinal("Segment3Id");
                    if (!reader.IsDBNull(column))
                        segment3Id = reader.GetInt32(column);
                    column = reader.GetOrdinal("Segment4Id");
                    if (!reader.IsDBNull(column))
                        segment4Id = reader.GetInt32(column);
                }
                database.CloseAndDispose(reader);
            }

            // Runs even when no row was found, passing whatever ids are currently held.
            LoadSegments(database);
        }

        public void LoadSegments(IDatabase database)
        {
            BoMTitleSegmentFactory.LoadInstances(database, this, segment1Id, segment2Id, segment3Id, segment4Id);
        }

        public void LoadOriginalSegmentData(IDatabase database)
        {
            if(equipmentId.Equals(0))
                return;

            if (Segment1 != null)
                Segment1.LoadOriginalData(database, equipmentId);
            if (Segment2 != null)
                Segment2.LoadOriginalData(database, equipmentId);
            if (Segment3 != null)
                Segment3.LoadOriginalData(database, equipmentId);
            if (Segment4 != null)
                Segment4.LoadOriginalData(database, equipmentId);
        }

        /// <summary>
        /// Segments are saved before the row update, which then reads each segment's Id.
        /// </summary>
        public void Save(IDatabase database)
        {
            if (Segment1 != null)
                Segment1.Save(database);
            if (Segment2 != null)
                Segment2.Save(database);
            if (Segment3 != null)
                Segment3.Save(database);
            if (Segment4 != null)
                Segment4.Save(database);

            StringBuilder sqlStringBuilder = new StringBuilder();
            sqlStringBuilder.Append("UPDATE SpirEquip SET");
            sqlStringBuilder.Append(" EquipBom = @EquipBom");
            // A null segment leaves its id column untouched. With only Segment1 present the
            // statement becomes UPDATE SpirEquip SET EquipBom = @EquipBom, Segment1Id =
            // @Segment1Id WHERE SPIREQUIPID = @SPIREQUIPID.
            if (Segment1 != null)
                sqlStringBuilder.Append(", Segment1Id = @Segment1Id");
            if (Segment2 != null)
                sqlStringBuilder.Append(", Segment2Id = @Segment2Id");
            if (Segment3 != null)
                sqlStringBuilder.Append(", Segment3Id = @Segment3Id");
            if (Segment4 != null)
                sqlStringBuilder.Append(", Segment4Id = @Segment4Id");
            sqlStringBuilder.Append(" WHERE SPIREQUIPID = @SPIREQUIPID");

            // Parameters are added in the same order as their placeholders appear in the
            // statement, which keeps them matched when a provider binds by position.
            var parameters = new List<DbParameter> { database.CreateParameter("@EquipBom", EditedTitle) };
            if (Segment1 != null)
                parameters.Add(database.CreateParameter("@Segment1Id", Segment1.Id));
            if (Segment2 != null)
                parameters.Add(database.CreateParameter("@Segment2Id", Segment2.Id));
            if (Segment3 != null)
                parameters.Add(database.CreateParameter("@Segment3Id", Segment3.Id));
            if (Segment4 != null)
                parameters.Add(database.CreateParameter("@Segment4Id", Segment4.Id));
            parameters.Add(database.CreateParameter("@SPIREQUIPID", EquipmentId));

            DbCommand command = database.CreateSqlCommand(sqlStringBuilder.ToString(), parameters.ToArray());

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Removes the four segment rows by the ids held in this object; the SpirEquip row itself
        /// is not changed.
        /// </summary>
        public void Delete(IDatabase database)
        {
            StringBuilder sqlStringBuilder = new StringBuilder();
            sqlStringBuilder.Append("DELETE FROM EquipmentBoMTitleSegments");
            sqlStringBuilder.Append(" WHERE EquipmentBomTitleSegmentId IN (@Segment1Id, @Segment2Id, @Segment3Id, @Segment4Id)");

            DbParameter[] parameters = new DbParameter[4];
            parameters[0] = database.CreateParameter("@Segment1Id", segment1Id);
            parameters[1] = database.CreateParameter("@Segment2Id", segment2Id);
            parameters[2] = database.CreateParameter("@Segment3Id", segment3Id);
            parameters[3] = database.CreateParameter("@Segment4Id", segment4Id);

            DbCommand command = database.CreateSqlCommand(sqlStringBuilder.ToString(), parameters);

            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// A title counts as valid only when it begins with the first segment's edited value.
        /// </summary>
        public bool Validate()
        {
            return EditedTitle.StartsWith(Segment1.EditedValue);
        }

        public bool HasDuplicates(IDatabase database, BoMTitleUniquenessScope scope, string scopedEntityId)
        {
            // An empty title never counts as a duplicate, and the query is not run.
            if (string.IsNullOrEmpty(EditedTitle))
                return false;

            StringBuilder sqlStringBuilder = new StringBuilder();
            sqlStringBuilder.Append("SELECT SPIREQUIPID");
            // Joins SpirEquip to Spir for the scope filters, and to the segment table four times,
            // once per segment id, so each alias carries that segment's EditedValue.
            sqlStringBuilder.Append(" FROM ( EquipmentBoMTitleSegments AS Segment2");
            sqlStringBuilder.Append(" INNER JOIN ( (EquipmentBoMTitleSegments AS Segment1");
            sqlStringBuilder.Append(" INNER JOIN (SpirEquip");
            sqlStringBuilder.Append(" INNER JOIN Spir ON SpirEquip.SpirId = Spir.SPIRID) ON Segment1.EquipmentBoMTitleSegmentId = SpirEquip.Segment1Id)");
            sqlStringBuilder.Append(" INNER JOIN EquipmentBoMTitleSegments AS Segment3 ON Segment3.EquipmentBoMTitleSegmentId = SpirEquip.Segment3Id ) ON Segment2.EquipmentBoMTitleSegmentId = SpirEquip.Segment2Id)");
            sqlStringBuilder.Append(" INNER JOIN EquipmentBoMTitleSegments AS Segment4 ON Segment4.EquipmentBoMTitleSegmentId = SpirEquip.Segment4Id");

            List<DbParameter> parameters = new List<DbParameter>();

            // Project scope filters on Spir.ProjectCode and SPIR scope filters on
            // SpirEquip.SpirId, both using the scopedEntityId string.
            switch (scope)
            {
                case BoMTitleUniquenessScope.Project:
                    sqlStringBuilder.Append(" WHERE Spir.ProjectCode = @ProjectCode");
                    parameters.Add(database.CreateParameter("@ProjectCode", scopedEntityId));
                    break;
                case BoMTitleUniquenessScope.Spir:
                    sqlStringBuilder.Append(" WHERE SpirEquip.SpirId = @SpirId");
                    parameters.Add(database.CreateParameter("@SpirId", scopedEntityId));
                    break;
            }

            // The equipment being checked is excluded so that it does not match itself. A
            // duplicate needs all four edited values to be equal.
            sqlStringBuilder.Append(" AND NOT SpirEquip.SPIREQUIPID = @EquipId");
            parameters.Add(database.CreateParameter("@EquipId", EquipmentId));

            sqlStringBuilder.Append(" AND Segment1.EditedValue = @Segment1EditedValue");
            parameters.Add(database.CreateParameter("@Segment1EditedValue", Segment1.EditedValue));
            sqlStringBuilder.Append(" AND Segment2.EditedValue = @Segment2EditedValue");
            parameters.Add(database.CreateParameter("@Segment2EditedValue", Segment2.EditedValue));
            sqlStringBuilder.Append(" AND Segment3.EditedValue = @Segment3EditedValue");
            parameters.Add(database.CreateParameter("@Segment3EditedValue", Segment3.EditedValue));
            sqlStringBuilder.Append(" AND Segment4.EditedValue = @Segment4EditedValue");
            parameters.Add(database.CreateParameter("@Segment4EditedValue", Segment4.EditedValue));

            DbCommand duplicatesCommand = database.CreateSqlCommand(sqlStringBuilder.ToString(), parameters.ToArray());

            using (DbDataReader reader = database.ExecuteReader(duplicatesCommand))
            {
                // Only the existence of a row matters, and the reader is closed before the result
                // is returned.
                bool hasRows = reader.HasRows;
                database.CloseAndDispose(reader);
                return hasRows;
            }
        }

        public override string ToString()
        {
            return EditedTitle;
        }

        private string GetTruncatedTitle()
        {
            // Without a first segment there is no title at all, even if later segments exist.
            if (Segment1 == null)
                return String.Empty;

            segment1Text = Segment1.CapitalizedValue;
            segment2Text = Segment2 != null ? Segment2.CapitalizedValue : String.Empty;
            segment3Text = Segment3 != null ? Segment3.CapitalizedValue : String.Empty;
            segment4Text = Segment4 != null ? Segment4.CapitalizedValue : String.Empty;

            // A negative result is the number of characters by which the joined text, separators
            // included, exceeds the threshold.
            int overflow = Configuration.TruncationThreshold - TotalSegmentsTextLength();

            // Each step gives back the whole length of one segment, asks that segment to truncate
            // to the resulting budget, and then charges its new length again, working from
            // Segment4 back to Segment1. For example, with a threshold of 28 and texts of 4, 11, 6
            // and 8 characters, the joined length is 32 and overflow is -4. Segment4 then gets a
            // budget of 4, and if its TruncatedValue comes back 4 long, overflow becomes 0 and the
            // other segments stay whole.
            if (overflow < 0 && Segment4 != null)
            {
                overflow += segment4Text.Length;
                Segment4.Truncate(overflow);
                segment4Text = Segment4.TruncatedValue;
                overflow -= segment4Text.Length;
            }

            if (overflow < 0 && Segment3 != null)
            {
                overflow += segment3Text.Length;
                Segment3.Truncate(overflow);
                segment3Text = Segment3.TruncatedValue;
                overflow -= segment3Text.Length;
            }

            if (overflow < 0 && Segment2 != null)
            {
                overflow += segment2Text.Length;
                Segment2.Truncate(overflow);
                segment2Text = Segment2.TruncatedValue;
                overflow -= segment2Text.Length;
            }

            if (overflow < 0 && Segment1 != null)
            {
                overflow += segment1Text.Length;
                Segment1.Truncate(overflow);
                segment1Text = Segment1.TruncatedValue;
                overflow -= segment1Text.Length;
            }

            string result = GetConcatenatedSegments();

            // If the joined text is still longer than the threshold, forced mode cuts it to
            // exactly that many characters.
            if (ForceTruncationToMaxLength && result.Length > Configuration.TruncationThreshold)
                result = result.Substring(0, Configuration.TruncationThreshold);

            return result;
        }

        private string GetConcatenatedSegments()
        {
            // Segments 2 to 4 are added with a separator only when they are non-empty. When
            // Segment1 is empty the text starts with a comma, which is then trimmed: empty, A and
            // B give ",A,B" and then "A,B".
            string result = segment1Text;
            if (!String.IsNullOrEmpty(segment2Text))
                result += BoMTitleSegmentSeparator + segment2Text;
            if (!String.IsNullOrEmpty(segment3Text))
                result += BoMTitleSegmentSeparator + segment3Text;
            if (!String.IsNullOrEmpty(segment4Text))
                result += BoMTitleSegmentSeparator + segment4Text;

            if (result.StartsWith(BoMTitleSegmentSeparator))
                result = result.TrimStart(BoMTitleSegmentSeparator.ToCharArray());

            return result;
        }

        /// <summary>
        /// Measures the joined text built from the current segment text fields, so those fields
        /// must be set before it is called.
        /// </summary>
        private int TotalSegmentsTextLength()
        {
            return GetConcatenatedSegments().Length;
        }

        private void UpdateSegmentRules()
        {
            if (Segment1 != null)
                Segment1.BoMTitleGenerationRule = Configuration.Segment1;
            if (Segment2 != null)
                Segment2.BoMTitleGenerationRule = Configuration.Segment2;
            if (Segment3 != null)
                Segment3.BoMTitleGenerationRule = Configuration.Segment3;
            if (Segment4 != null)
                Segment4.BoMTitleGenerationRule = Configuration.Segment4;
        }
    }
}
