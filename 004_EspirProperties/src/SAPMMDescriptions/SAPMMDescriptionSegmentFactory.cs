/*
 * Builds SAP MM description segments, choosing the segment subclass from the segment type stored
 * on each segment's rule. LoadInstance loads one segment by id, together with its rule and fresh
 * original data, and falls back to an empty None segment on any failure. LoadInstances fills all
 * four segments of a description from one query. When none of the four ids exist, it instead
 * creates the segments from the shared configuration's rules, saves them and links them to the
 * SpirSpare row. Both of those creation steps return at once while CurrentBuild reports a supplier
 * build, which is how its static constructor sets it. CreateSegment is the single place that maps
 * a type value to a subclass.
 */
namespace Espir_Properties.SAPMMDescriptions
{
    using System;
    using System.Data.Common;
    using System.Text;

    /// <summary>
    /// A sap mm description segment factory
    /// </summary>
    public class SAPMMDescriptionSegmentFactory
    {
        /// <summary>
        /// Loads the instance.
        /// </summary>
        /// <param name="database">The database.</param>
        /// <param name="segmentId">The segment id.</param>
        /// <param name="sparePartId">The spare part id.</param>
        /// <param name="spirId">The spir id.</param>
        /// <returns>
        /// A SAP MM description segment instance.
        /// </returns>
        public static SAPMMDescriptionSegment LoadInstance(IDatabase database, int segmentId, double sparePartId, double spirId)
        {
            // The segment type is read from the joined rule row, not from the segment row, so the
            // rule decides which subclass is built.
            var sql = new StringBuilder();

            sql.Append("SELECT SAPMMDescriptionSegmentId, SegmentRuleId, RawValue, EditedValue, TruncatedValue, SAPMMDescriptionSegmentRules.SegmentType AS [SegmentType] ");
            sql.Append("FROM SAPMMDescriptionSegments ");
            sql.Append("INNER JOIN SAPMMDescriptionSegmentRules ON SAPMMDescriptionSegments.SegmentRuleId = SAPMMDescriptionSegmentRules.SAPMMDescriptionSegmentRuleId ");
            sql.Append("WHERE SAPMMDescriptionSegmentId = @SegmentID");

            var parameter = database.CreateParameter("@SegmentID", segmentId);
            var command = database.CreateSqlCommand(sql.ToString(), new[] { parameter });

            SAPMMDescriptionSegment instance;
            try
            {
                using (var reader = database.ExecuteReader(command))
                {
                    // Read is called before HasRows is checked, and only the first row is used; a
                    // missing id leads to the None branch.
                    reader.Read();
                    if (reader.HasRows)
                    {
                        // The stored integer is cast to the enum, and any value with no case in
                        // CreateSegment yields a None segment.
                        instance = CreateSegment((SAPMMDescriptionSegmentTypes)reader.GetInt32(reader.GetOrdinal("SegmentType")));
                        instance.Id = segmentId;

                        // Each NULL column is skipped and leaves the new instance's default value
                        // for that field.
                        if (!reader.IsDBNull(reader.GetOrdinal("RawValue")))
                        {
                            instance.OriginalValue = reader.GetString(reader.GetOrdinal("RawValue"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("EditedValue")))
                        {
                            instance.EditedValue = reader.GetString(reader.GetOrdinal("EditedValue"));
                        }

                        if (!reader.IsDBNull(reader.GetOrdinal("TruncatedValue")))
                        {
                            instance.TruncatedValue = reader.GetString(reader.GetOrdinal("TruncatedValue"));
                        }

                        // If SegmentRuleId is NULL, the instance keeps its default rule id, and
                        // that id is still used to load the rule below.
                        if (!reader.IsDBNull(reader.GetOrdinal("SegmentRuleId")))
                        {
                            instance.SegmentRuleId = reader.GetInt32(reader.GetOrdinal("SegmentRuleId"));
                        }

                        // The full rule is built through the rule's database-loading constructor,
                        // unlike FillSegment, which copies only three rule columns from its own
                        // query.
                        instance.SAPMMDescriptionGenerationRule = new SAPMMDescriptionGenerationRule(database, instance.SegmentRuleId);

                        // Original data is fetched again from the source tables for this part and
                        // spir. A subclass may overwrite the RawValue just read;
                        // AbbrevNameSubSupplier, for example, does so only when it finds a
                        // supplier row.
                        instance.LoadOriginalData(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, instance.GetSegmentType(), sparePartId, spirId));
                    }
                    else
                    {
                        instance = CreateSegment(SAPMMDescriptionSegmentTypes.None);
                    }

                    database.CloseAndDispose(reader);
                }
            }
            catch
            {
                // Any exception in the query, the rule load or LoadOriginalData is swallowed here,
                // and the caller receives a None segment with no error.
                instance = CreateSegment(SAPMMDescriptionSegmentTypes.None);
            }

            return instance;
        }

        /// <summary>
        /// Loads the instances.
        /// </summary>
        /// <param name="database">The database.</param>
        /// <param name="sapMMDescription">The sap MM description.</param>
        /// <param name="segment1Id">The segment1 id.</param>
        /// <param name="segment2Id">The segment2 id.</param>
        /// <param name="segment3Id">The segment3 id.</param>
        /// <param name="segment4Id">The segment4 id.</param>
        public static void LoadInstances(IDatabase database, SAPMMDescription sapMMDescription, int segment1Id, int segment2Id, int segment3Id, int segment4Id)
        {
            // A single query fetches the four segments together with the rule columns FillSegment
            // needs.
            var sql = new StringBuilder();

            sql.Append("SELECT SegmentRuleId, SAPMMDescriptionSegmentId, RawValue, EditedValue, TruncatedValue, SAPMMDescriptionSegmentRules.SegmentType AS [SegmentType], SAPMMDescriptionSegmentRules.AllCapitals as [AllCapitals], SAPMMDescriptionSegmentRules.IsEditable as [IsEditable], SAPMMDescriptionSegmentRules.TruncateToLength as [TruncateToLength]");
            sql.Append(" FROM SAPMMDescriptionSegments ");
            sql.Append(" INNER JOIN SAPMMDescriptionSegmentRules ON SAPMMDescriptionSegments.SegmentRuleId = SAPMMDescriptionSegmentRules.SAPMMDescriptionSegmentRuleId ");
            sql.Append(" WHERE SAPMMDescriptionSegmentId IN (@Segment1ID, @Segment2ID, @Segment3ID, @Segment4ID)");
            // Rows are handed out in ascending id order, so the ids must ascend from segment 1 to
            // 4 and all four must exist. For example, ids 12, 13, 14 and 15 fill Segment1 to
            // Segment4 in that order.
            sql.Append(" ORDER BY SAPMMDescriptionSegmentId ASC");

            var parameters = new[]
						{
								database.CreateParameter("@Segment1ID", segment1Id),
								database.CreateParameter("@Segment2ID", segment2Id),
								database.CreateParameter("@Segment3ID", segment3Id),
								database.CreateParameter("@Segment4ID", segment4Id)
						};

            var command = database.CreateSqlCommand(sql.ToString(), parameters);
            using (var reader = database.ExecuteReader(command))
            {
                // If no data is found, we need to create it
                if (!reader.HasRows)
                {
                    // The reader is closed before creation starts, because creation issues further
                    // commands on the same database.
                    database.CloseAndDispose(reader);
                    CreateNewInstances(sapMMDescription, database);
                    SaveInstances(sapMMDescription, database);
                    return;
                }

                // The columns in the data:
                // 1. Column: Rule Type
                // 2. Column: Raw value
                // 3. Column: Edited value
                // 4. Column: Truncated value
                reader.Read();
                // The ordinal is looked up once and reused, since every row has the same columns.
                var segmentTypeOrdinal = reader.GetOrdinal("SegmentType");
                sapMMDescription.Segment1 = CreateSegment((SAPMMDescriptionSegmentTypes)reader.GetInt32(segmentTypeOrdinal));
                // The Id comes from the parameter for this position, not from the row, so it
                // depends on the ordering rule above.
                sapMMDescription.Segment1.Id = segment1Id;
                FillSegment(sapMMDescription.Segment1, reader);
                // ClearDirty runs only after FillSegment has set the values.
                sapMMDescription.Segment1.ClearDirty();

                reader.Read();
                sapMMDescription.Segment2 = CreateSegment((SAPMMDescriptionSegmentTypes)reader.GetInt32(segmentTypeOrdinal));
                sapMMDescription.Segment2.Id = segment2Id;
                FillSegment(sapMMDescription.Segment2, reader);
                sapMMDescription.Segment2.ClearDirty();

                reader.Read();
                sapMMDescription.Segment3 = CreateSegment((SAPMMDescriptionSegmentTypes)reader.GetInt32(segmentTypeOrdinal));
                sapMMDescription.Segment3.Id = segment3Id;
                FillSegment(sapMMDescription.Segment3, reader);
                sapMMDescription.Segment3.ClearDirty();

                reader.Read();
                sapMMDescription.Segment4 = CreateSegment((SAPMMDescriptionSegmentTypes)reader.GetInt32(segmentTypeOrdinal));
                sapMMDescription.Segment4.Id = segment4Id;
                FillSegment(sapMMDescription.Segment4, reader);
                sapMMDescription.Segment4.ClearDirty();

                database.CloseAndDispose(reader);
            }
        }

        /// <summary>
        /// Saves the instances.
        /// </summary>
        /// <param name="sapMMDescription">The sap MM description.</param>
        /// <param name="database">The database.</param>
        private static void SaveInstances(SAPMMDescription sapMMDescription, IDatabase database)
        {
        		// When this guard returns, nothing is written, even though LoadInstances found no
        		// stored segments.
        		if (CurrentBuild.IsSupplierBuild)
        		{
        			return;
        		}
            // The segments are saved before their Ids are read into the parameters below.
            sapMMDescription.Segment1.Save(database);
            sapMMDescription.Segment2.Save(database);
            sapMMDescription.Segment3.Save(database);
            sapMMDescription.Segment4.Save(database);

            var sql = new StringBuilder();
            sql.Append("UPDATE SpirSpare");
            sql.Append(" SET Segment1Id = @Segment1Id");
            sql.Append(", Segment2Id = @Segment2Id");
            sql.Append(", Segment3Id = @Segment3Id");
            sql.Append(", Segment4Id = @Segment4Id");
            // The SpirSpare row is matched on both the spare part id and the spir id.
            sql.Append(" WHERE SparePartId = @SparePartId AND SpirID = @SpirId");

            var parameters = new[]
						{
							database.CreateParameter("@Segment1Id", sapMMDescription.Segment1.Id),
							database.CreateParameter("@Segment2Id", sapMMDescription.Segment2.Id),
							database.CreateParameter("@Segment3Id", sapMMDescription.Segment3.Id),
							database.CreateParameter("@Segment4Id", sapMMDescription.Segment4.Id),
							database.CreateParameter("@SparePartId", sapMMDescription.SparePartId),
							database.CreateParameter("@SpirId", sapMMDescription.SpirId)
						};
            var command = database.CreateSqlCommand(sql.ToString(), parameters);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Creates the new instances.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="database">The database.</param>
        private static void CreateNewInstances(SAPMMDescription description, IDatabase database)
        {
 					// When this guard returns, the description's segments are left unchanged.
 					if (CurrentBuild.IsSupplierBuild)
        		{
        			return;
        		}
            // The shared configuration's segment rules are null after type load and after Reset
            // until something such as Load sets them, so reading .Type below needs them set.
            var sapMMDescriptionConfiguration = SAPMMDescriptionConfiguration.GetInstance();

            description.Segment1 = CreateSegment(sapMMDescriptionConfiguration.Segment1.Type);
            description.Segment1.SAPMMDescriptionGenerationRule = sapMMDescriptionConfiguration.Segment1;
            // Each segment's original value is loaded from the source tables using the
            // description's part and spir ids, with arguments chosen by the segment's own type.
            description.Segment1.LoadOriginalData(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, description.Segment1.GetSegmentType(), description.SparePartId, description.SpirId));

            description.Segment2 = CreateSegment(sapMMDescriptionConfiguration.Segment2.Type);
            description.Segment2.SAPMMDescriptionGenerationRule = sapMMDescriptionConfiguration.Segment2;
            description.Segment2.LoadOriginalData(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, description.Segment2.GetSegmentType(), description.SparePartId, description.SpirId));

            description.Segment3 = CreateSegment(sapMMDescriptionConfiguration.Segment3.Type);
            description.Segment3.SAPMMDescriptionGenerationRule = sapMMDescriptionConfiguration.Segment3;
            description.Segment3.LoadOriginalData(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, description.Segment3.GetSegmentType(), description.SparePartId, description.SpirId));

            description.Segment4 = CreateSegment(sapMMDescriptionConfiguration.Segment4.Type);
            description.Segment4.SAPMMDescriptionGenerationRule = sapMMDescriptionConfiguration.Segment4;
            description.Segment4.LoadOriginalData(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, description.Segment4.GetSegmentType(), description.SparePartId, description.SpirId));
        }

        /// <summary>
        /// Fills the segment.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="reader">The reader.</param>
        private static void FillSegment(SAPMMDescriptionSegment segment, DbDataReader reader)
        {
            // Each NULL value column is skipped, leaving the segment's default.
            var rawDataColumn = reader.GetOrdinal("RawValue");
            if (!reader.IsDBNull(rawDataColumn))
            {
                segment.OriginalValue = reader.GetString(rawDataColumn);
            }

            var editedDataColumn = reader.GetOrdinal("EditedValue");
            if (!reader.IsDBNull(editedDataColumn))
            {
                segment.EditedValue = reader.GetString(editedDataColumn);
            }

            var truncatedDataColumn = reader.GetOrdinal("TruncatedValue");
            if (!reader.IsDBNull(truncatedDataColumn))
            {
                segment.TruncatedValue = reader.GetString(truncatedDataColumn);
            }

            var segmentRuleIdColumn = reader.GetOrdinal("SegmentRuleId");
            // Unlike LoadInstance, a NULL rule id throws here, and nothing in LoadInstances
            // catches it.
            if (reader.IsDBNull(segmentRuleIdColumn))
            {
                throw new InvalidOperationException(string.Format("No segment rule id found for segment {0}", segment.Id));
            }

            segment.SegmentRuleId = reader.GetInt32(segmentRuleIdColumn);
            // The rule is built only in memory, from this row's columns; only its Id and the three
            // flags below are set, and its Type is not.
            segment.SAPMMDescriptionGenerationRule = new SAPMMDescriptionGenerationRule
                                                         {
                                                                 Id = segment.SegmentRuleId,
                                                         };

            var allCapitalsColumn = reader.GetOrdinal("AllCapitals");
            if (!reader.IsDBNull(allCapitalsColumn))
            {
                segment.SAPMMDescriptionGenerationRule.AllCapitals = reader.GetBoolean(allCapitalsColumn);
            }

            var isEditableColumn = reader.GetOrdinal("IsEditable");
            if (!reader.IsDBNull(isEditableColumn))
            {
                segment.SAPMMDescriptionGenerationRule.IsEditable = reader.GetBoolean(isEditableColumn);
            }

            var truncateToLengthColumn = reader.GetOrdinal("TruncateToLength");
            if (!reader.IsDBNull(truncateToLengthColumn))
            {
                segment.SAPMMDescriptionGenerationRule.TruncateToLength = reader.GetInt32(truncateToLengthColumn);
            }
        }

        /// <summary>
        /// Creates the segment.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>SAP MM Description segment</returns>
        private static SAPMMDescriptionSegment CreateSegment(SAPMMDescriptionSegmentTypes type)
        {
            // Eight types each map to their own subclass, and None or any other value falls to the
            // default SAPMMDescriptionSegmentNone.
            switch (type)
            {
                case SAPMMDescriptionSegmentTypes.SparePartDescription:
                    return new SAPMMDescriptionSegmentSparePartDescription();

                case SAPMMDescriptionSegmentTypes.AbbrevNameSubSupplier:
                    return new SAPMMDescriptionSegmentAbbrevNameSubSupplier();

                case SAPMMDescriptionSegmentTypes.AbbrevNameMfc:
                    return new SAPMMDescriptionSegmentAbbrevNameMfc();

                case SAPMMDescriptionSegmentTypes.MfcPartNr:
                    return new SAPMMDescriptionSegmentMfcPartNr();

                case SAPMMDescriptionSegmentTypes.SubSupplierPartNr:
                    return new SAPMMDescriptionSegmentSubSupplierPartNr();

                case SAPMMDescriptionSegmentTypes.UOM:
                    return new SAPMMDescriptionSegmentUOM();

                case SAPMMDescriptionSegmentTypes.SubSupplierPartNrOrAbbrevNameMfc:
                    return new SAPMMDescriptionSegmentSubSupplierPartNrOrAbbrevNameMfc();

                case SAPMMDescriptionSegmentTypes.SubSupplierPartNrOrMfcPartNr:
                    return new SAPMMDescriptionSegmentSubSupplierPartNrOrMfcPartNr();

                default:
                    return new SAPMMDescriptionSegmentNone();
            }
        }
    }
}
