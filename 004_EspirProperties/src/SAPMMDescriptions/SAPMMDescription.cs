namespace Espir_Properties.SAPMMDescriptions {
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Text;
    using System.Xml.Serialization;

    /// <summary>
    /// SAPMMDescription is used to generate a SAP Material Master description.
    /// </summary>
    [Serializable]
    public class SAPMMDescription {
        /// <summary>
        /// Character to use to separate the SAP MM description segments on.
        /// </summary>
        public const string SAPMMDescriptionSegmentSeparator = ",";
        
        // Description variables
        private string editedDescription;
        private string mainBulkDescription;
        private int segment1Id;
        private SAPMMDescriptionSegment segment1;
        private int segment2Id;
        private SAPMMDescriptionSegment segment2;
        private int segment3Id;
        private SAPMMDescriptionSegment segment3;
        private int segment4Id;
        private SAPMMDescriptionSegment segment4;

        // Description utility variables
        private string segment1Text;
        private string segment2Text;
        private string segment3Text;
        private string segment4Text;
        private SAPMMDescriptionConfiguration configuration;

        // Helper variables
        private bool dirty;

        /// <summary>
        /// Creates a new instance of SAPMMDescription.
        /// </summary>
        public SAPMMDescription() {
            // New descriptions truncate to the maximum length by default and start clean and
            // unloaded, so the first LazyLoadFromDb call does read the database.
            this.ForceTruncationToMaxLength = true;
            this.isDirty = false;
            this.HasBeenLoaded = false;
        }

        /// <summary>
        /// Creates a new instance of SAPMMDescription.
        /// </summary>
        /// <param name="spirId"></param>
        /// <param name="sparePartId"></param>
        public SAPMMDescription(int spirId, int sparePartId)
            : this() {
            this.SparePartId = sparePartId;
            this.SpirId = spirId;
        }

        /// <summary>
        /// Creates a new instance of SAPMMDescription by loading an existing description from the database.
        /// </summary>
        /// <param name="database">The database to load from.</param>
        /// <param name="configuration">The configuration to use for this description.</param>
        /// <param name="spirId">The id of the Spir that this segment is attatched to.</param>
        /// <param name="sparePartId">The id of the spare part in the specified spir.</param>
        public SAPMMDescription(IDatabase database, SAPMMDescriptionConfiguration configuration, int spirId, int sparePartId)
            : this(spirId, sparePartId) {
            // The configuration is set before loading, so the segment rules can be applied;
            // segments made later get rules only if Configuration is set again.
            this.Configuration = configuration;
            this.LazyLoadSegments(database);
        }

        /// <summary>
        /// True if the Asc Preparation window imports the material type of the spare,
        /// and there are no segments.
        /// </summary>
        [XmlIgnore]
        public bool IsAscSegmentImport {
            get {
                if (string.IsNullOrEmpty(this.MainBulkDescription)
                    && !string.IsNullOrEmpty(this.EditedDescription)
                    && (this.Segment1 == null || string.IsNullOrEmpty(this.Segment1.EditedValue))
                    && (this.Segment2 == null || string.IsNullOrEmpty(this.Segment2.EditedValue))
                    && (this.Segment3 == null || string.IsNullOrEmpty(this.Segment3.EditedValue))
                    && (this.Segment4 == null || string.IsNullOrEmpty(this.Segment4.EditedValue))) {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns true if the EditedDescription has more than 100 chars.
        /// </summary>
        [XmlIgnore]
        public bool EditedTextIsTooLong {
            get {
                if (string.IsNullOrEmpty(this.EditedDescription)) return false;
                return this.EditedDescription.Length > 100;
            }
        }

        /// <summary>
        /// Id of the spare part that this description encapsulates.
        /// </summary>
        [XmlIgnore]
        public int SparePartId { get; private set; }

        /// <summary>
        /// Id of the spir that this description encapsulates.
        /// </summary>
        [XmlIgnore]
        public int SpirId { get; private set; }
        
        /// <summary>
        /// The configuration that is to be used to generate and/or validate SAPMMDescriptions, as well
        /// as rule enumerators for the SAPMMDescriptionSegments.
        /// </summary>
        [XmlIgnore]
        public SAPMMDescriptionConfiguration Configuration {
            get { return this.configuration; }
            set {
                this.configuration = value;
                // Segment rules are copied when the configuration is assigned, so replacing a
                // segment afterwards leaves it without a rule until this setter runs again.
                this.UpdateSegmentRules();
            }
        }

        /// <summary>
        /// Returns true if the user has edited the description.  Returns false if it has not and 
        /// is just the generated description.
        /// </summary>
        [XmlIgnore]
        public bool HasBeenEdited {
            get {
                return !string.IsNullOrEmpty(editedDescription);
            }
        }

        /// <summary>
        /// Returns the edited description.
        /// </summary>
        [XmlIgnore]
        public string EditedDescription {
            get { return this.editedDescription; }
            set {
                this.editedDescription = value;
                this.isDirty = true;
            }
        }

        /// <summary>
        /// The main bulk description. This description always overwrites all the segments.
        /// </summary>
        public string MainBulkDescription {
            get { return this.mainBulkDescription; }
            set {
                mainBulkDescription = value;
                // Any assignment marks the description dirty, even with an unchanged value,
                // including assignments made while loading.
                isDirty = true;
            }
        }

        /// <summary>
        /// True if MainBulkDescription has a value.
        /// </summary>
        public bool HasMainBulkDescription {
            get { return !string.IsNullOrEmpty(mainBulkDescription); }
        }

        /// <summary>
        /// True if the spare part with this description  has been imported.
        /// </summary>
        public bool IsImportedButUnchecked {
            get { return !string.IsNullOrEmpty(EditedDescription) 
                    && !HasMainBulkDescription 
                    && !HasBeenSynced
                    && (this.Segment1 != null && string.IsNullOrEmpty(this.Segment1.EditedValue)); }
        }

        /// <summary>
        /// Returns the truncated SAPMMDescription, based on the loaded SAPMMDescriptionConfiguration.  
        /// Setting this property is the same as setting the EditedDescription property.
        /// </summary>
        /// <returns>The truncated description or an empty string if no description has been generated yet.</returns>
        [XmlIgnore]
        public string TruncatedDescription {
            get {
                // Outside Advisor builds this is always empty, whatever the segments hold.
                if (CurrentBuild.IsAdvisorBuild == false) {
                    return string.Empty;
                }

                return this.GetTruncatedDescription();
            }
            set { this.EditedDescription = value; }
        }

        /// <summary>
        /// Whether or not to force the TruncatedDescriptionMethod to truncate the description to the maximum
        /// allowable length.  If this is false, then it will return the entire concatenated description.
        /// </summary>
        [XmlIgnore]
        public bool ForceTruncationToMaxLength { get; set; }

        /// <summary>
        /// The first SAPMMDescriptionSegment that should make up part of this description.
        /// </summary>
        public SAPMMDescriptionSegment Segment1 {
            get { return this.segment1; }
            set {
                // Clearing a segment also clears its stored id, so Delete no longer targets that
                // segment row; a non-null value keeps the old id.
                if (value == null) {
                    this.segment1Id = 0;
                }
                this.segment1 = value;
            }
        }

        /// <summary>
        /// The second SAPMMDescriptionSegment that should make up part of this description.
        /// </summary>
        public SAPMMDescriptionSegment Segment2 {
            get { return this.segment2; }
            set {
                if (value == null) {
                    this.segment2Id = 0;
                }
                this.segment2 = value;
            }
        }

        /// <summary>
        /// The third SAPMMDescriptionSegment that should make up part of this description.
        /// </summary>
        public SAPMMDescriptionSegment Segment3 {
            get { return this.segment3; }
            set {
                if (value == null) {
                    this.segment3Id = 0;
                }
                this.segment3 = value;
            }
        }

        /// <summary>
        /// The fourth SAPMMDescriptionSegment that should make up part of this description.
        /// </summary>
        public SAPMMDescriptionSegment Segment4 {
            get { return this.segment4; }
            set {
                if (value == null) {
                    this.segment4Id = 0;
                }
                this.segment4 = value;
            }
        }

        /// <summary>
        /// Returns true if any of the segments in this description have been edited.
        /// </summary>
        public bool HasEditedSegments {
            get {
                // Only Segment1 is tested for null; when Segment1 exists, Segments 2 to 4 must
                // exist too, or this throws.
                if (this.Segment1 == null) { return false; }
                return this.Segment1.HasBeenEdited || this.Segment2.HasBeenEdited
                    || this.Segment3.HasBeenEdited || this.Segment4.HasBeenEdited;
            }
        }

        /// <summary>
        /// True if this description has been synced.
        /// </summary>
        public bool HasBeenSynced {
            get {
                return this.WasSyncedOn.HasValue;
            }
        }

        /// <summary>
        /// The DateTime of when this description was last synced on DB server time.
        /// </summary>
        [XmlIgnore]
        public DateTime? WasSyncedOn { get; set; }

        /// <summary>
        /// Whether or not this description has been instantiated from data in the database or is
        /// a new Description object.  LazyLoad methods use this variable to see if they should pull data.
        /// </summary>
        [XmlIgnore]
        public bool HasBeenLoaded { get; private set; }

        /// <summary>
        /// Whether or not this description has unsaved changes.
        /// </summary>
        [XmlIgnore]
        public bool isDirty {
            get { return this.dirty; }
            private set { this.dirty = value; }
        }

        /// <summary>
        /// Sets the spare part that this description encapsulates.
        /// </summary>
        /// <param name="newSparePartId">The id of the new spare part.</param>
        public void SetSparePartId(int newSparePartId) {
            if (newSparePartId.Equals(0)) {
                throw new ArgumentOutOfRangeException("newSparePartId", "SAP MM Description is not allowed to be set to spare part 0.");
            }
            this.SparePartId = newSparePartId;
        }

        /// <summary>
        /// Sets the spir that this description encapsulates.
        /// </summary>
        /// <param name="newSpirId">The id of the new spir.</param>
        public void SetSpirId(int newSpirId) {
            if (newSpirId.Equals(0)) {
                throw new ArgumentOutOfRangeException("newSpirId", "SAP MM Description is not allowed to be set to spir 0.");
            }
            this.SpirId = newSpirId;
        }

        /// <summary>
        /// Updates the EditedDescription property to the current TruncatedDescription.
        /// </summary>
        public void UpdateTruncatedDescription() {
            // Truncation is switched off so the edited description keeps the full joined text,
            // then the caller's setting is restored.
            bool tempForceTruncation = this.ForceTruncationToMaxLength;
            this.ForceTruncationToMaxLength = false;

            string originalDescription = this.editedDescription;
            this.editedDescription = this.GetTruncatedDescription();

            this.ForceTruncationToMaxLength = tempForceTruncation;

            // Throws if GetTruncatedDescription ever returns null; the dirty flag is set only when
            // the text really changed.
            if (this.editedDescription.Equals(originalDescription) == false) {
                this.isDirty = true;
            }
        }

        /// <summary>
        /// Clears all data in this description object--EditedDescription, as well as each segment, owned by
        /// this description.
        /// </summary>
        public void Clear() {
            this.EditedDescription = string.Empty;
            this.MainBulkDescription = string.Empty;
            this.WasSyncedOn = null;

            // Counts as loaded so a later LazyLoadFromDb does not bring back the cleared data, and
            // dirty so Save writes the blanks.
            this.HasBeenLoaded = true;
            this.isDirty = true;

            // All four segments must be present or this throws; the description fields above are
            // already cleared by then.
            this.Segment1.Clear();
            this.Segment2.Clear();
            this.Segment3.Clear();
            this.Segment4.Clear();
        }

        /// <summary>
        /// Pulls the original values from each segment and rebuilds the description.  This will use the
        /// description's SpirId and SparePartId properties.
        /// </summary>
        public void Regenerate(IDatabase database) {
            // A bulk description replaces the segments, so they are not reloaded from the database
            // in that case; all four must exist otherwise.
            if (!this.HasMainBulkDescription) {
                this.Segment1.Regenerate(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, this.Segment1.GetSegmentType(), this.SparePartId, this.SpirId));
                this.Segment2.Regenerate(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, this.Segment2.GetSegmentType(), this.SparePartId, this.SpirId));
                this.Segment3.Regenerate(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, this.Segment3.GetSegmentType(), this.SparePartId, this.SpirId));
                this.Segment4.Regenerate(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, this.Segment4.GetSegmentType(), this.SparePartId, this.SpirId));
            }

            bool forceTruncation = this.ForceTruncationToMaxLength;
            this.ForceTruncationToMaxLength = false;
            // Sets the field directly, so the dirty flag is not changed by a regeneration.
            this.editedDescription = this.GetTruncatedDescription();
            this.ForceTruncationToMaxLength = forceTruncation;
        }

        /// <summary>
        /// Loads the SAPMMDescription data from the database, for the spare part, with the spir,
        /// if it has not been loaded already.
        /// </summary>
        /// <param name="database">The database to load from.</param>
        public void LazyLoadFromDb(IDatabase database) {
            // Once loaded, later calls never reread the database, even if the ids were changed
            // through SetSparePartId or SetSpirId.
            if (this.HasBeenLoaded) { return; }

            // Load the data from the database
            StringBuilder descriptionDataCommand = new StringBuilder();
            descriptionDataCommand.Append("SELECT SpirSpare.sparepartdescr, SpirSpare.Segment1Id, SpirSpare.Segment2Id, SpirSpare.Segment3Id, SpirSpare.Segment4Id");
            descriptionDataCommand.Append(", SpirSpare.MainBulkDescription, SpirSpare.SMDSyncedOn");
            descriptionDataCommand.Append(" FROM SpirSpare");
            descriptionDataCommand.Append(" WHERE SparePartID = @SparePartId AND SpirId = @SpirId");

            List<DbParameter> dbParameters = new List<DbParameter>();
            dbParameters.Add(database.CreateParameter("@SparePartId", this.SparePartId));
            dbParameters.Add(database.CreateParameter("@SpirId", this.SpirId));

            DbCommand dbCommand = database.CreateSqlCommand(descriptionDataCommand.ToString(), dbParameters);
            using (DbDataReader dataReader = database.ExecuteReader(dbCommand)) {
                // With no matching row all fields keep their defaults, yet the object is still
                // marked loaded and clean.
                if (dataReader.HasRows) {
                    dataReader.Read();

                    int ordinal;
                    ordinal = dataReader.GetOrdinal("sparepartdescr");
                    if (dataReader.IsDBNull(ordinal) == false) { this.EditedDescription = dataReader.GetString(ordinal); }
                    
                    ordinal = dataReader.GetOrdinal("Segment1Id");
                    if (dataReader.IsDBNull(ordinal) == false) { this.segment1Id = dataReader.GetInt32(ordinal); }
     
                    ordinal = dataReader.GetOrdinal("Segment2Id");
                    if (dataReader.IsDBNull(ordinal) == false) { this.segment2Id = dataReader.GetInt32(ordinal); }
                    
                    ordinal = dataReader.GetOrdinal("Segment3Id");
                    if (dataReader.IsDBNull(ordinal) == false) { this.segment3Id = dataReader.GetInt32(ordinal); }
                    
                    ordinal = dataReader.GetOrdinal("Segment4Id");
                    if (dataReader.IsDBNull(ordinal) == false) { this.segment4Id = dataReader.GetInt32(ordinal); }
                    
                    ordinal = dataReader.GetOrdinal("MainBulkDescription");
                    // Going through the property sets dirty; that is reset at the end of this
                    // method.
                    if (dataReader.IsDBNull(ordinal) == false) { this.MainBulkDescription = dataReader.GetString(ordinal); }
                    
                    ordinal = dataReader.GetOrdinal("SMDSyncedOn");
                    if (dataReader.IsDBNull(ordinal) == false) { this.WasSyncedOn = dataReader.GetDateTime(ordinal); }
                }

                database.CloseAndDispose(dataReader);
            }

            // Build the segments
            if (this.segment1Id > 0) {
                SAPMMDescriptionSegmentFactory.LoadInstances(database, this, this.segment1Id, this.segment2Id, this.segment3Id, this.segment4Id);
            }

            // Must come after the loads above, which set dirty through property setters.
            this.isDirty = false;
            this.HasBeenLoaded = true;
        }

        /// <summary>
        /// Loads the SAPMMDescription data and its segments, if the segments have not already been loaded.
        /// This will greedily lazy-initialize the segments and bring them into memory.
        /// </summary>
        /// <param name="database">The database to load from.</param>
        public void LazyLoadSegments(IDatabase database) {
            this.LazyLoadFromDb(database);
            // Builds segments even when Segment1Id was 0, so a description always ends up with
            // segment objects once this returns.
            if (this.Segment1 == null) {
                SAPMMDescriptionSegmentFactory.LoadInstances(database, this, this.segment1Id, this.segment2Id, this.segment3Id, this.segment4Id);
            }
        }

        /// <summary>
        /// Loads the original values into the SAPMMDescriptionSegments, but leaves the description and
        /// edited values intact.  This is to be used when the SAPMMDescription object needs to be updated
        /// with the "original" data from the database, but does not need to blow away the EditedDescription
        /// or the SAPMMDescriptionSegment.EditedValue fields.
        /// </summary>
        /// <param name="database">The database to load the original values from.</param>
        public void LoadOriginalSegmentData(IDatabase database) {
            // Spare part 0 means no spare part is set, so there is nothing to load.
            if (this.SparePartId.Equals(0)) {
                return;
            }
            if (this.Segment1 != null) {
                this.Segment1.LoadOriginalData(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, this.Segment1.GetSegmentType(), this.SparePartId, this.SpirId));
            }
            if (this.Segment2 != null) {
                this.Segment2.LoadOriginalData(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, this.Segment2.GetSegmentType(), this.SparePartId, this.SpirId));
            }
            if (this.Segment3 != null) {
                this.Segment3.LoadOriginalData(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, this.Segment3.GetSegmentType(), this.SparePartId, this.SpirId));
            }
            if (this.Segment4 != null) {
                this.Segment4.LoadOriginalData(SAPMMDescriptionSegmentArgumentsFactory.LoadSAPMMDescriptionSegmentArguments(database, this.Segment4.GetSegmentType(), this.SparePartId, this.SpirId));
            }
        }

        /// <summary>
        /// Saves the SAPMMDescription and its segments to the database.
        /// </summary>
        /// <param name="database">The database to save to.</param>
        public void Save(IDatabase database) {
            // Segments are saved first and even when the description is clean, so each segment's
            // Id is set before it is written to the row.
            this.SaveSegments(database);
            if (this.isDirty == false) { return; }

            // Save the description data
            StringBuilder descriptionDataCommand = new StringBuilder();
            descriptionDataCommand.Append("UPDATE SpirSpare SET");
            descriptionDataCommand.Append(" sparepartdescr = @SpareDescr");
            // Each segment column adds its own leading comma, so any segment may be absent.
            if (this.Segment1 != null) { descriptionDataCommand.Append(", Segment1Id = @Segment1Id"); }
            if (this.Segment2 != null) { descriptionDataCommand.Append(", Segment2Id = @Segment2Id"); }
            if (this.Segment3 != null) { descriptionDataCommand.Append(", Segment3Id = @Segment3Id"); }
            if (this.Segment4 != null) { descriptionDataCommand.Append(", Segment4Id = @Segment4Id"); }
            descriptionDataCommand.Append(", MainBulkDescription = @MainBulkDescription");
            // A null sync time leaves the stored SMDSyncedOn unchanged rather than clearing it.
            if(this.WasSyncedOn != null ) { 
                descriptionDataCommand.Append(", SMDSyncedOn = @SMDSyncedOn"); 
            }

            descriptionDataCommand.Append(" WHERE SparePartID = @SparePartId AND SpirID = @SpirId");
            
            List<DbParameter> dbParameters = new List<DbParameter>();
            dbParameters.Add(database.CreateParameter("@SpareDescr", this.EditedDescription));
            if (this.Segment1 != null) { dbParameters.Add(database.CreateParameter("@Segment1Id", this.Segment1.Id)); }
            if (this.Segment2 != null) { dbParameters.Add(database.CreateParameter("@Segment2Id", this.Segment2.Id)); }
            if (this.Segment3 != null) { dbParameters.Add(database.CreateParameter("@Segment3Id", this.Segment3.Id)); }
            if (this.Segment4 != null) { dbParameters.Add(database.CreateParameter("@Segment4Id", this.Segment4.Id)); }
            dbParameters.Add(database.CreateParameter("@MainBulkDescription", this.MainBulkDescription));
            if (this.WasSyncedOn != null) { dbParameters.Add(database.GetSafeDateTimeNowParameter("@SMDSyncedOn", this.WasSyncedOn)); }
            dbParameters.Add(database.CreateParameter("@SparePartId", this.SparePartId));
            dbParameters.Add(database.CreateParameter("@SpirId", this.SpirId));

            DbCommand dbCommand = database.CreateSqlCommand(descriptionDataCommand.ToString(), dbParameters.ToArray());
            database.ExecuteNonQuery(dbCommand);

            this.isDirty = false;
        }

        /// <summary>
        /// Saves the SAPMMDescription segments to the database.
        /// </summary>
        /// <param name="database">The database to save to.</param>
        public void SaveSegments(IDatabase database) {
            if (this.Segment1 != null) { this.Segment1.Save(database); }
            if (this.Segment2 != null) { this.Segment2.Save(database); }
            if (this.Segment3 != null) { this.Segment3.Save(database); }
            if (this.Segment4 != null) { this.Segment4.Save(database); }
        }

        /// <summary>
        /// Deletes the SAPMMDescription data from the database.
        /// </summary>
        public void Delete(IDatabase database) {
            StringBuilder descriptionDataCommand = new StringBuilder();
            descriptionDataCommand.Append("DELETE FROM SAPMMDescriptionSegments");
            // Uses the ids from loading; unset ids are 0, so they match no segment unless a
            // segment row has id 0.
            descriptionDataCommand.Append(" WHERE SAPMMDescriptionSegmentId IN (@Segment1Id, @Segment2Id, @Segment3Id, @Segment4Id)");

            List<DbParameter> dbParameters = new List<DbParameter>();
            dbParameters.Add(database.CreateParameter("@Segment1Id", segment1Id));
            dbParameters.Add(database.CreateParameter("@Segment2Id", segment2Id));
            dbParameters.Add(database.CreateParameter("@Segment3Id", segment3Id));
            dbParameters.Add(database.CreateParameter("@Segment4Id", segment4Id));
            DbCommand dbCommand = database.CreateSqlCommand(descriptionDataCommand.ToString(), dbParameters.ToArray());
            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// The SAPMMDescriptionGenerationRule orders segment one to be the first
        /// segment in the output concatenated string, so if the edited description does not contain the 
        /// edited description for Segment1, then its validation fails.
        /// </summary>
        /// <returns>True if segment one is first, false if it is not.</returns>
        public bool Validate() {
            // Ensure it is the first segment.
            if (this.EditedDescription.StartsWith(Segment1.EditedValue) == false) {
                return false;
            }

            return true;
        }

        #region Data handling overrides (ToString())

        /// <summary>
        /// Returns the EditedDescription for this object.
        /// </summary>
        /// <returns>Returns the EditedDescription.</returns>
        public override string ToString() {
            return EditedDescription;
        }

        #endregion

        #region Private methods (GetTruncatedDescription(), GetConcatenatedSegments(), TotalSegmentsTextLength(), UpdateSegmentRules())
        /// <summary>
        /// Builds the TruncatedDescription.
        /// </summary>
        /// <returns>A truncated description built of segment text and separated by segment separator
        /// characters smaller than the Configuration.TruncationThreshold value.</returns>
        private string GetTruncatedDescription() {
            //If there is a main bulk description, then instead of segments it should use that.
            if (HasMainBulkDescription) {
                string mainBulkDescr = this.MainBulkDescription;
                // Cuts the bulk text to the threshold. Example: threshold 40 and a 55-character
                // bulk text give its first 40 characters; a 30-character text is returned whole.
                int maxLength = Configuration.TruncationThreshold < mainBulkDescr.Length ? Configuration.TruncationThreshold : mainBulkDescr.Length;
                return mainBulkDescr.Substring(0, maxLength);
            }
            
            if (this.Segment1 == null) { return string.Empty; }

            this.segment1Text = this.Segment1.CapitalizedValue;
            this.segment2Text = this.Segment2 == null ? string.Empty : this.Segment2.CapitalizedValue;
            this.segment3Text = this.Segment3 == null ? string.Empty : this.Segment3.CapitalizedValue;
            this.segment4Text = this.Segment4 == null ? string.Empty : this.Segment4.CapitalizedValue;

            // The total includes the separators. Example: threshold 40 with segments of 20, 10 and
            // 15 characters joins to 47 characters, leaving -7.
            int descriptionRemainingLength = this.Configuration.TruncationThreshold - this.TotalSegmentsTextLength();
            // Segments are shortened from the last to the first, so later segments lose text
            // before earlier ones. Adding the segment's length back gives the room it may use: 15
            // - 7 = 8 in the example, after which the remainder is 0.
            if (descriptionRemainingLength < 0 && this.Segment4 != null) {
                descriptionRemainingLength += this.segment4Text.Length;
                this.Segment4.Truncate(descriptionRemainingLength);
                this.segment4Text = this.Segment4.TruncatedValue;
                descriptionRemainingLength -= this.segment4Text.Length;
            }
            if (descriptionRemainingLength < 0 && this.Segment3 != null) {
                descriptionRemainingLength += this.segment3Text.Length;
                this.Segment3.Truncate(descriptionRemainingLength);
                this.segment3Text = this.Segment3.TruncatedValue;
                descriptionRemainingLength -= this.segment3Text.Length;
            }
            if (descriptionRemainingLength < 0 && this.Segment2 != null) {
                descriptionRemainingLength += this.segment2Text.Length;
                this.Segment2.Truncate(descriptionRemainingLength);
                this.segment2Text = this.Segment2.TruncatedValue;
                descriptionRemainingLength -= this.segment2Text.Length;
            }
            // Segment1 cannot be null here because of the early return above; the null test only
            // keeps the four steps alike.
            if (descriptionRemainingLength < 0 && this.Segment1 != null) {
                descriptionRemainingLength += this.segment1Text.Length;
                this.Segment1.Truncate(descriptionRemainingLength);
                this.segment1Text = this.Segment1.TruncatedValue;
                descriptionRemainingLength -= this.segment1Text.Length;
            }
            
            string concatenatedSegments = this.GetConcatenatedSegments();
            
            // Truncating segments may still leave separators over the limit, so when forced, the
            // joined text is cut hard at the threshold.
            if (this.ForceTruncationToMaxLength && concatenatedSegments.Length > this.Configuration.TruncationThreshold) {
                concatenatedSegments = concatenatedSegments.Substring(0, this.Configuration.TruncationThreshold);
            }

            return concatenatedSegments;
        }

        /// <summary>
        /// Gets the concatenated SAPMMDescription segments--Segment1 + "," + Segment2...
        /// </summary>
        /// <returns>The concatenated SAPMMDescription segments.</returns>
        private string GetConcatenatedSegments() {
            // Empty middle segments add no separator, so no double commas appear; only an empty
            // Segment1 can leave a leading separator, which is trimmed below.
            string concatenatedDescription = this.segment1Text;
            if (!string.IsNullOrEmpty(this.segment2Text)) { concatenatedDescription += (SAPMMDescription.SAPMMDescriptionSegmentSeparator + this.segment2Text); }
            if (!string.IsNullOrEmpty(this.segment3Text)) { concatenatedDescription += (SAPMMDescription.SAPMMDescriptionSegmentSeparator + this.segment3Text); }
            if (!string.IsNullOrEmpty(this.segment4Text)) { concatenatedDescription += (SAPMMDescription.SAPMMDescriptionSegmentSeparator + this.segment4Text); }
            // remove any leading "," when the first segment is blank
            if (concatenatedDescription.StartsWith(",")) {
                concatenatedDescription = concatenatedDescription.TrimStart(SAPMMDescription.SAPMMDescriptionSegmentSeparator.ToCharArray());
            }

            return concatenatedDescription;
        }

        /// <summary>
        /// Returns the total length of all loaded segment values.
        /// </summary>
        /// <returns>Returns the total length of all loaded segment values.</returns>
        private int TotalSegmentsTextLength() {
            // Measures the segment text fields as they stand, so they must be filled before this
            // is called, as GetTruncatedDescription does.
            return this.GetConcatenatedSegments().Length;
        }

        /// <summary>
        /// Updates each segment with its correlating rules.
        /// </summary>
        private void UpdateSegmentRules() {
            if (this.Segment1 != null) { this.Segment1.SAPMMDescriptionGenerationRule = this.Configuration.Segment1; }
            if (this.Segment2 != null) { this.Segment2.SAPMMDescriptionGenerationRule = this.Configuration.Segment2; }
            if (this.Segment3 != null) { this.Segment3.SAPMMDescriptionGenerationRule = this.Configuration.Segment3; }
            if (this.Segment4 != null) { this.Segment4.SAPMMDescriptionGenerationRule = this.Configuration.Segment4; }
        }

        #endregion
    }
}
