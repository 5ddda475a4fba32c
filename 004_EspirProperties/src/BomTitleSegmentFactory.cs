/*
 * Builds the four title segments of an equipment item, choosing the segment subclass from each
 * rule's segment type. Stored segments are read from EquipmentBoMTitleSegments joined with their
 * rules. When the equipment has no stored first segment, new segments are made from
 * BoMTitleConfiguration, their source values are loaded, and then they are saved and linked to the
 * SpirEquip row. Supplier builds skip both creating and saving, leaving the title's segments as
 * they were. CreateSegment is the one place that maps a type to a class.
 */
using Espir_Properties.SAPMMDescriptions;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

namespace Espir_Properties
{
    public static class BoMTitleSegmentFactory
    {
        /// <summary>
        /// Reads one stored segment by its id. Any exception, like a missing row, yields a None
        /// segment instead of an error, so the caller gets a segment object in every case.
        /// </summary>
        public static BomTitleSegment LoadInstance(IDatabase database, int segmentId, double equipmentId)
        {
            StringBuilder command = new StringBuilder();
            command.Append("SELECT SegmentRuleId, EquipmentBoMTitleSegmentId, RawValue, EditedValue, TruncatedValue, EquipmentBomTitleSegmentRules.SegmentType AS [SegmentType] ");
            command.Append("FROM EquipmentBoMTitleSegments ");
            command.Append("INNER JOIN EquipmentBomTitleSegmentRules ON EquipmentBoMTitleSegments.SegmentRuleId = EquipmentBomTitleSegmentRules.EquipmentBoMTitleSegmentRuleId ");
            command.Append("WHERE EquipmentBoMTitleSegmentId = @SegmentID");

            DbParameter[] parameters = new DbParameter[]
            {
                database.CreateParameter("@SegmentID", segmentId)
            };

            DbCommand dbCommand = database.CreateSqlCommand(command.ToString(), parameters);

            BomTitleSegment result;
            try
            {
                using (DbDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Read is called before the HasRows check; with no row, HasRows is false and
                    // the None branch runs.
                    reader.Read();
                    if (reader.HasRows)
                    {
                        // The segment type is read from the joined SegmentType column.
                        result = CreateSegment((BoMTitleSegmentTypes)reader.GetInt32(reader.GetOrdinal("SegmentType")));
                        result.Id = segmentId;

                        // Null columns leave the segment's defaults in place.
                        if (!reader.IsDBNull(reader.GetOrdinal("RawValue"))) result.OriginalValue = reader.GetString(reader.GetOrdinal("RawValue"));
                        if (!reader.IsDBNull(reader.GetOrdinal("EditedValue"))) result.EditedValue = reader.GetString(reader.GetOrdinal("EditedValue"));
                        if (!reader.IsDBNull(reader.GetOrdinal("TruncatedValue"))) result.TruncatedValue = reader.GetString(reader.GetOrdinal("TruncatedValue"));
                        if (!reader.IsDBNull(reader.GetOrdinal("SegmentRuleId"))) result.SegmentRuleId = reader.GetInt32(reader.GetOrdinal("SegmentRuleId"));

                        // Unlike FillSegment, the rule is loaded with its own query; a rule id
                        // with no row throws InvalidDataException, which the catch below turns
                        // into a None segment.
                        result.BoMTitleGenerationRule = new BoMTitleGenerationRule(database, result.SegmentRuleId);
                        // Runs after the stored values are set, so for segment types whose
                        // LoadOriginalData finds a row, the current source value replaces the
                        // stored RawValue.
                        result.LoadOriginalData(database, equipmentId);
                    }
                    else
                    {
                        result = CreateSegment(BoMTitleSegmentTypes.None);
                    }

                    database.CloseAndDispose(reader);
                }
            }
            catch
            {
                result = CreateSegment(BoMTitleSegmentTypes.None);
            }

            return result;
        }

        /// <summary>
        /// A first segment id of 0 means the equipment has no stored title yet; only segment1Id is
        /// checked for that. Otherwise all four rows are read in one query.
        /// </summary>
        public static void LoadInstances(IDatabase database, EquipmentBoMTitle boMTitle, int segment1Id, int segment2Id, int segment3Id, int segment4Id)
        {
            if (segment1Id == 0)
            {
                CreateNewInstances(boMTitle,database);
                SaveInstances(boMTitle,database);
                return;
            }

            StringBuilder command = new StringBuilder();
            command.Append("SELECT SegmentRuleId, EquipmentBoMTitleSegmentId, RawValue, EditedValue, TruncatedValue, EquipmentBomTitleSegmentRules.SegmentType AS [SegmentType], EquipmentBomTitleSegmentRules.AllCapitals as [AllCapitals], EquipmentBomTitleSegmentRules.IsEditable as [IsEditable], EquipmentBomTitleSegmentRules.TruncateToLength as [TruncateToLength]");
            command.Append("FROM EquipmentBoMTitleSegments ");
            command.Append("INNER JOIN EquipmentBomTitleSegmentRules ON EquipmentBoMTitleSegments.SegmentRuleId = EquipmentBomTitleSegmentRules.EquipmentBoMTitleSegmentRuleId ");
            command.Append("WHERE EquipmentBoMTitleSegmentId IN (@Segment1ID, @Segment2ID, @Segment3ID, @Segment4ID)");
            // Rows come back by ascending segment id and are assigned to Segment1 through Segment4
            // in that order. This relies on segment1Id < segment2Id < segment3Id < segment4Id.
            command.Append("ORDER BY EquipmentBoMTitleSegmentId ASC");

            var parameters = new[]
                                 {
                                     database.CreateParameter("@Segment1ID", segment1Id),
                                     database.CreateParameter("@Segment2ID", segment2Id),
                                     database.CreateParameter("@Segment3ID", segment3Id),
                                     database.CreateParameter("@Segment4ID", segment4Id),
                                 };

            var dbCommand = database.CreateSqlCommand(command.ToString(), parameters);
            using (var reader = database.ExecuteReader(dbCommand))
            {
                // Each Read is expected to find a row; with fewer than four rows, reading
                // SegmentType from an exhausted reader throws.
                reader.Read();
                // The ordinal is looked up once and reused for all four rows, since every row has
                // the same column layout.
                int ordinal = reader.GetOrdinal("SegmentType");
                boMTitle.Segment1 = CreateSegment((BoMTitleSegmentTypes)reader.GetInt32(ordinal));
                boMTitle.Segment1.Id = segment1Id;
                FillSegment(boMTitle.Segment1, reader);

                reader.Read();
                boMTitle.Segment2 = CreateSegment((BoMTitleSegmentTypes)reader.GetInt32(ordinal));
                boMTitle.Segment2.Id = segment2Id;
                FillSegment(boMTitle.Segment2, reader);

                reader.Read();
                boMTitle.Segment3 = CreateSegment((BoMTitleSegmentTypes)reader.GetInt32(ordinal));
                boMTitle.Segment3.Id = segment3Id;
                FillSegment(boMTitle.Segment3, reader);

                reader.Read();
                boMTitle.Segment4 = CreateSegment((BoMTitleSegmentTypes)reader.GetInt32(ordinal));
                boMTitle.Segment4.Id = segment4Id;
                FillSegment(boMTitle.Segment4, reader);

                database.CloseAndDispose(reader);
            }
        }

        /// <summary>
        /// Segments are saved first, so new ones get their Ids before those Ids are written into
        /// the equipment row.
        /// </summary>
        private static void SaveInstances(EquipmentBoMTitle boMTitle, IDatabase database)
        {
            //supplier is unable to alter B.o.m. titles.
            if (CurrentBuild.IsSupplierBuild)
            {
                return;
            }

            boMTitle.Segment1.Save(database);
            boMTitle.Segment2.Save(database);
            boMTitle.Segment3.Save(database);
            boMTitle.Segment4.Save(database);

            var command = new StringBuilder();
            command.Append("UPDATE SpirEquip");
            command.Append(" SET Segment1Id = @Segment1Id");
            command.Append(", Segment2Id = @Segment2Id");
            command.Append(", Segment3Id = @Segment3Id");
            command.Append(", Segment4Id = @Segment4Id");
            command.Append(" WHERE SPIREQUIPID = @SPIREQUIPID");

            List<DbParameter> parameters = new List<DbParameter>
                                               {
                                                   database.CreateParameter("@Segment1Id", boMTitle.Segment1.Id),
                                                   database.CreateParameter("@Segment2Id", boMTitle.Segment2.Id),
                                                   database.CreateParameter("@Segment3Id", boMTitle.Segment3.Id),
                                                   database.CreateParameter("@Segment4Id", boMTitle.Segment4.Id),
                                                   database.CreateParameter("@SPIREQUIPID", boMTitle.EquipmentId),
                                               };

            var dbCommand = database.CreateSqlCommand(command.ToString(), parameters.ToArray());
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Each segment gets the configured rule for its position and then loads its source value
        /// from the equipment data.
        /// </summary>
        private static void CreateNewInstances(EquipmentBoMTitle boMTitle, IDatabase database)
        {
            //supplier is unable to alter B.o.m. titles.
            if (CurrentBuild.IsSupplierBuild)
            {
                return;
            }

            var configuration = BoMTitleConfiguration.GetInstance();
            boMTitle.Segment1 = CreateSegment(configuration.Segment1.Type);
            boMTitle.Segment1.BoMTitleGenerationRule = configuration.Segment1;
            boMTitle.Segment1.LoadOriginalData(database, boMTitle.EquipmentId);

            boMTitle.Segment2 = CreateSegment(configuration.Segment2.Type);
            boMTitle.Segment2.BoMTitleGenerationRule = configuration.Segment2;
            boMTitle.Segment2.LoadOriginalData(database, boMTitle.EquipmentId);

            boMTitle.Segment3 = CreateSegment(configuration.Segment3.Type);
            boMTitle.Segment3.BoMTitleGenerationRule = configuration.Segment3;
            boMTitle.Segment3.LoadOriginalData(database, boMTitle.EquipmentId);

            boMTitle.Segment4 = CreateSegment(configuration.Segment4.Type);
            boMTitle.Segment4.BoMTitleGenerationRule = configuration.Segment4;
            boMTitle.Segment4.LoadOriginalData(database, boMTitle.EquipmentId);
        }

        /// <summary>
        /// Unlike LoadInstance, the rule is rebuilt from the joined columns instead of a second
        /// query. Only Id and the three settings are set, and null columns leave their defaults.
        /// </summary>
        private static void FillSegment(BomTitleSegment segment, DbDataReader reader)
        {
            var ordinal = reader.GetOrdinal("RawValue");
            if (!reader.IsDBNull(ordinal)) segment.OriginalValue = reader.GetString(ordinal);

            ordinal = reader.GetOrdinal("EditedValue");
            if (!reader.IsDBNull(ordinal)) segment.EditedValue = reader.GetString(ordinal);

            ordinal = reader.GetOrdinal("TruncatedValue");
            if (!reader.IsDBNull(ordinal)) segment.TruncatedValue = reader.GetString(ordinal);

            ordinal = reader.GetOrdinal("SegmentRuleId");
            // A missing rule id ends LoadInstances with an exception naming the segment id; there
            // is no None fallback here, unlike LoadInstance.
            if (reader.IsDBNull(ordinal)) throw new InvalidOperationException(string.Format("No segment rule id found for segment {0}", segment.Id));

            segment.SegmentRuleId = reader.GetInt32(ordinal);

            segment.BoMTitleGenerationRule = new BoMTitleGenerationRule { Id = segment.SegmentRuleId };

            ordinal = reader.GetOrdinal("AllCapitals");
            if (!reader.IsDBNull(ordinal)) segment.BoMTitleGenerationRule.AllCapitals = reader.GetBoolean(ordinal);

            ordinal = reader.GetOrdinal("IsEditable");
            if (!reader.IsDBNull(ordinal)) segment.BoMTitleGenerationRule.IsEditable = reader.GetBoolean(ordinal);

            ordinal = reader.GetOrdinal("TruncateToLength");
            if (!reader.IsDBNull(ordinal)) segment.BoMTitleGenerationRule.TruncateToLength = reader.GetInt32(ordinal);
        }

        /// <summary>
        /// Maps a segment type to its subclass; None and any value not listed fall through to
        /// BomTitleSegmentNone.
        /// </summary>
        private static BomTitleSegment CreateSegment(BoMTitleSegmentTypes type)
        {
            switch (type)
            {
                case BoMTitleSegmentTypes.AbbreviatedName:
                    return new BomTitleSegmentAbbreviatedName();
                case BoMTitleSegmentTypes.Description:
                    return new BoMTitleSegmentDescription();
                case BoMTitleSegmentTypes.MfcAbbrevOrFullName:
                    return new BomTitleSegmentMfcAbbrevOrFullName();
                case BoMTitleSegmentTypes.MfcFullName:
                    return new BomTitleSegmentMfcFullName();
                case BoMTitleSegmentTypes.MfcModelNr:
                    return new BomTitleSegmentMfcModelNr();
                case BoMTitleSegmentTypes.ObjectType:
                    return new BoMTitleSegmentObjectType();
                default:
                    return new BomTitleSegmentNone();
            }
        }
    }
}
