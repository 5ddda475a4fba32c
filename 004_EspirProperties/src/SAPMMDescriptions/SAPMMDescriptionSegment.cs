/*
 * Models one segment of a generated SAP MM description as an abstract base: a subclass fills the
 * original value in LoadOriginalData, Regenerate copies it into the edited value without
 * unsupported characters, and the assigned generation rule derives the capitalized and truncated
 * forms from the edited value. Setters of the stored fields raise a dirty flag. Save uses IsNew
 * and that flag to choose between an INSERT, an UPDATE or no database work. Of the public
 * properties, only EditedValue is written by XML serialization, because the rest are marked
 * XmlIgnore or are read-only.
 */
namespace Espir_Properties.SAPMMDescriptions
{
  using System;
  using System.Collections.Generic;
  using System.Data.Common;
  using System.Linq;
  using System.Text;
  using System.Data.SqlClient;
  using System.Xml.Serialization;

    /*
     * This is the data structure for each segment.
     * Each section contains information about a original value, an edited value, a truncated value, and a capitalized value.
     * 
    */

  [XmlInclude(typeof(SAPMMDescriptionSegmentNone))]
  [XmlInclude(typeof(SAPMMDescriptionSegmentAbbrevNameSubSupplier))]
  [XmlInclude(typeof(SAPMMDescriptionSegmentMfcPartNr))]
  [XmlInclude(typeof(SAPMMDescriptionSegmentSparePartDescription))]
  [XmlInclude(typeof(SAPMMDescriptionSegmentSubSupplierPartNrOrAbbrevNameMfc))]
  [XmlInclude(typeof(SAPMMDescriptionSegmentSubSupplierPartNrOrMfcPartNr))]
  [XmlInclude(typeof(SAPMMDescriptionSegmentUOM))]
  [XmlInclude(typeof(SAPMMDescriptionSegmentSubSupplierPartNr))]
  [XmlInclude(typeof(SAPMMDescriptionSegmentAbbrevNameMfc))]
  [Serializable]
  public abstract class SAPMMDescriptionSegment
  {
    /// <summary>
    /// Raised by every setter of a persisted field and cleared only by ClearDirty or a completed
    /// Update or SaveAsNew.
    /// </summary>
    private bool dirty;
    private int id;
    private int segmentRuleId;
    private string originalValue;
    private string editedValue;
    private string truncatedValue;
    /// <summary>
    /// Created on first use through CharChecker and then reused for every Regenerate call.
    /// </summary>
    private SAPBigRulesCharacters charChecker;

    [XmlIgnore]
    private SAPMMDescriptionGenerationRule sapMMDescriptionGenerationRule;



    /// <summary>
    /// Subclasses must set OriginalValue here, because Regenerate derives the edited value from it
    /// straight afterwards.
    /// </summary>
    public abstract void LoadOriginalData(SAPMMDescriptionSegmentArguments args);
    public abstract SAPMMDescriptionSegmentTypes GetSegmentType();


    [XmlIgnore]
    public bool isDirty
    {
      get { return this.dirty; }
      private set { this.dirty = value; }
    }

    /// <summary>
    /// Starting all three strings as empty keeps the Equals call in the EditedValue setter and the
    /// HasBeenEdited check off null for a fresh segment.
    /// </summary>
    protected SAPMMDescriptionSegment()
      : base()
    {
      this.originalValue = string.Empty;
      this.editedValue = string.Empty;
      this.truncatedValue = string.Empty;
    }

    /// <summary>
    /// Assigning through the property marks the new segment dirty at once.
    /// </summary>
    protected SAPMMDescriptionSegment(int segmentId)
      : this()
    {
      this.Id = segmentId;
    }

    #region properties

    public bool IsNew
    {
      // A zero or negative id means the row has not been inserted yet, so Save takes the INSERT
      // path.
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

    [XmlIgnore]
    public SAPMMDescriptionGenerationRule SAPMMDescriptionGenerationRule
    {
      get
      {
        return this.sapMMDescriptionGenerationRule;
      }
      set
      {
        this.sapMMDescriptionGenerationRule = value;
        // If the rule has no id, SegmentRuleId keeps its earlier value instead of being reset.
        if (value != null && value.Id != null)
        {
          this.SegmentRuleId = (int)value.Id;
        }
      }
    }

    public bool HasBeenEdited
    {
      get
      {
        // An empty edited value counts as unedited, even when the original value is not empty.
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
    public string EditedValue
    {
      get { return this.editedValue; }
      set
      {
        // Assigning an identical value returns early, so the dirty flag is not raised for a no-op
        // edit.
        if (this.editedValue.Equals(value))
        {
          return;
        }
        this.editedValue = value;
        this.isDirty = true;
      }
    }

    [XmlIgnore]
    public string TruncatedValue
    {
      get
      {
        // An empty cached value is computed on read with target size 0, which needs a rule to be
        // assigned, and the assignment through the setter marks the segment dirty.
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

    public string CapitalizedValue
    {
      get
      {
        // Needs SAPMMDescriptionGenerationRule to be set, and is recomputed on every read rather
        // than stored.
        return this.SAPMMDescriptionGenerationRule.Capitalize(this.EditedValue, HasBeenEdited);
      }
    }

    private SAPBigRulesCharacters CharChecker
    {
      get { return this.charChecker ?? (this.charChecker = new SAPBigRulesCharacters()); }
    }

    #endregion


    #region functions

    /// <summary>
    /// Goes through the setters, so clearing also marks the segment dirty.
    /// </summary>
    public void Clear()
    {
      this.OriginalValue = string.Empty;
      this.EditedValue = string.Empty;
      this.TruncatedValue = string.Empty;
    }

    public void ClearDirty()
    {
      this.isDirty = false;
    }

    /// <summary>
    /// The order matters: the original value is loaded first, the edited value is derived from it,
    /// and the truncated value is emptied so the next TruncatedValue read truncates the new edited
    /// value.
    /// </summary>
    public void Regenerate(SAPMMDescriptionSegmentArguments args)
    {
      this.LoadOriginalData(args);
      this.EditedValue = this.CharChecker.RemoveUnsupportedCharactersFrom(this.OriginalValue);
      this.TruncatedValue = string.Empty;
    }

    /// <summary>
    /// A new segment is always inserted, while an existing one is written only if something changed
    /// since the last save.
    /// </summary>
    public virtual void Save(IDatabase database)
    {
      if (this.IsNew)
      {
        this.SaveAsNew(database);
      }
      else
      {
        if (this.isDirty)
        {
          this.Update(database);
        }
      }
    }

    /// <summary>
    /// The meaning of targetSize, including 0 as used by the TruncatedValue getter, is left to the
    /// rule.
    /// </summary>
    public virtual void Truncate(int targetSize)
    {
      this.TruncatedValue = this.SAPMMDescriptionGenerationRule.Truncate(this.EditedValue, this.HasBeenEdited, targetSize);
    }

    #endregion


    #region database

    private void Update(IDatabase database)
    {
      StringBuilder sql = new StringBuilder();
      sql.Append("UPDATE SAPMMDescriptionSegments SET");
      sql.Append(" SegmentRuleId = @SegmentRuleId");
      sql.Append(" ,RawValue = @RawValue");
      sql.Append(" ,EditedValue = @EditedValue");
      sql.Append(" ,TruncatedValue = @TruncatedValue");
      sql.Append(" WHERE SAPMMDescriptionSegmentId = @SegmentId");

      DbParameter[] par = new DbParameter[]{
        database.CreateParameter("@SegmentRuleId", this.SegmentRuleId),
        database.CreateParameter("@RawValue", this.OriginalValue),
        database.CreateParameter("@EditedValue", this.EditedValue),
        database.CreateParameter("@TruncatedValue", this.TruncatedValue),
        database.CreateParameter("@SegmentId", this.Id)
      };

      var cmd = database.CreateSqlCommand(sql.ToString(), par);
      database.ExecuteNonQuery(cmd);
      // The flag is cleared only after the command returns, so a failed update leaves the segment
      // dirty.
      this.isDirty = false;
    }

    private void SaveAsNew(IDatabase database)
    {
      StringBuilder sql = new StringBuilder();
      sql.Append("INSERT INTO SAPMMDescriptionSegments");
      // The id column is left out because the database assigns it, and it is read back below.
      sql.Append(" (SegmentRuleId, RawValue, EditedValue, TruncatedValue)");
      sql.Append(" VALUES");
      sql.Append(" (@SegmentRuleId, @RawValue, @EditedValue, @TruncatedValue)");

      List<DbParameter> par = new List<DbParameter>{
        database.CreateParameter("@SegmentRuleId", this.SegmentRuleId),
        database.CreateParameter("@RawValue", this.OriginalValue),
        database.CreateParameter("@EditedValue", this.EditedValue),
        database.CreateParameter("@TruncatedValue", this.TruncatedValue)
      };

      // The insert and the identity lookup share one transaction, so the id that is read belongs
      // to this insert.
      ITransaction transaction = database.CreateTransaction();
      try
      {
        var cmd = database.CreateSqlCommand(sql.ToString(), par);
        database.ExecuteNonQuery(transaction, cmd);
        // Setting Id raises the dirty flag, which is why the flag is cleared again after the try
        // block.
        this.Id = database.GetLatestIdentity(transaction, "SAPMMDescriptionSegments");
        transaction.Commit();
      }
      catch (Exception ex)
      {
        transaction.Rollback();
        // The rollback happens before the wrapped exception is thrown, so the caller sees
        // InvalidOperationException with the database error as its inner exception.
        throw new InvalidOperationException("Failed to save new SAP MM Description segment", ex);
      }
      finally
      {
        // Runs on both the success and failure paths, so the transaction is always handed back and
        // disposed.
        database.ReturnTransaction(transaction);
        transaction.Dispose();
      }
      this.isDirty = false;
    }

    #endregion

  }
}
