/*
 * Validates one row of imported spreadsheet data against the SpirEquip table and can write its
 * changes back. The constructor stores a two-dimensional cell array and a row number, then reads
 * the id, description, model/type, bulk flag, object type and document path cells. Problems go to
 * IsCorrupt and ErrorMessage, and the current database values are then loaded into
 * OriginalEquipment. HasUpdates, GetImportMessage and GetDifferencesMessage compare the row with
 * those values, and Import issues an UPDATE. For the EPC contractor role code, the object type is
 * never read, compared or written.
 */
using System.Data.Common;
using System.Text;

namespace Espir_Properties
{
    using System;
    using System.Data;
    using System.Collections.Generic;

    public class ImportEquipment
    {
        /// <summary>
        /// Role code that excludes the object type from reading, comparing and updating; it has the
        /// same value as Role.EPCContractor.
        /// </summary>
        private const long EpcContractorRoleCode = 1;

        private readonly int rowNumber;
        /// <summary>
        /// Cells are read as [row, column] with GetValue; the columns used are 1 id, 5 description,
        /// 6 model/type, 10 object type, 11 bulk flag and 12 document path.
        /// </summary>
        private readonly Object[,] excelData;
        private readonly IDatabase database;
        private readonly long roleCode;

        public ImportEquipment(IDatabase database, Object[,] excelData, int rowNumber, long roleCode)
        {
            this.database = database;
            this.excelData = excelData;
            this.rowNumber = rowNumber;
            this.roleCode = roleCode;

            // Because loading happens in the constructor, creating an instance runs database
            // queries and can throw.
            Load();
        }

        public int RowNumber
        {
            get { return rowNumber; }
        }

        public bool IsCorrupt { get; private set; }

        /// <summary>
        /// Starts null; each problem found appends one line ending in a newline, so a row with
        /// several bad cells reports all of them.
        /// </summary>
        public string ErrorMessage { get; private set; }

        public ExportEquipment OriginalEquipment { get; private set; }

        public double SpirEquipId { get; private set; }

        public string Description { get; private set; }

        public string ModelType { get; private set; }

        public string ObjectType { get; private set; }

        public bool BulkItem { get; private set; }

        public string PathToDoc { get; private set; }

        public bool HasUpdates()
        {
            // Because && binds tighter than ||, the role check guards only the object type
            // comparison; the bulk flag and path are compared for every role. Example: with role
            // code 1 and an unchanged bulk flag and path, this returns false even if ObjectType
            // differs. OriginalEquipment must be loaded, which happens only when the database row
            // was found.
            return roleCode != EpcContractorRoleCode && ObjectType != OriginalEquipment.ObjectType ||
                   BulkItem != OriginalEquipment.BulkItem ||
                   PathToDoc != OriginalEquipment.PathToDoc;
        }

        public string GetImportMessage()
        {
            // Returns null rather than an empty string. IsCorrupt is tested first, so HasUpdates
            // is not reached for a row whose original data failed to load.
            if (IsCorrupt || !HasUpdates())
                return null;

            var importMessage = new StringBuilder();

            importMessage.AppendLine("Overwrite the current equipment information with the new value(s)?");
            importMessage.AppendLine();
            importMessage.Append(GetDifferencesMessage());

            return importMessage.ToString();
        }

        /// <summary>
        /// The header shows the spreadsheet id but the database description and model/type, and
        /// each changed field then gets an old line and a new line. This method does not check
        /// IsCorrupt, so OriginalEquipment must already be set.
        /// </summary>
        public string GetDifferencesMessage()
        {
            var differencesMessage = new StringBuilder();
            differencesMessage.AppendLine(string.Format("Equip Id: {0}", SpirEquipId));
            differencesMessage.AppendLine(string.Format("Equip description: {0}", OriginalEquipment.Description));
            differencesMessage.AppendLine(string.Format("Equip Model/Type: {0}", OriginalEquipment.ModelType));
            differencesMessage.AppendLine();

            if (!HasUpdates())
            {
                differencesMessage.AppendLine("No differences found.");
            }
            else
            {
                if (roleCode != EpcContractorRoleCode && ObjectType != OriginalEquipment.ObjectType)
                {
                    differencesMessage.AppendLine(string.Format("Old value Object Type        : {0}",
                        OriginalEquipment.ObjectType));
                    differencesMessage.AppendLine(string.Format("New value Object Type        : {0}", ObjectType));
                    differencesMessage.AppendLine();
                }

                if (BulkItem != OriginalEquipment.BulkItem)
                {
                    differencesMessage.AppendLine(string.Format("Old value Eq Bulk Item       : {0}",
                        OriginalEquipment.BulkItem));
                    differencesMessage.AppendLine(string.Format("New value Eq Bulk Item       : {0}", BulkItem));
                }

                if (PathToDoc != OriginalEquipment.PathToDoc)
                {
                    differencesMessage.AppendLine(string.Format("Old value Other Docs         : {0}",
                        OriginalEquipment.PathToDoc));
                    differencesMessage.AppendLine(string.Format("New value Other Docs         : {0}", PathToDoc));
                }
            }

            return differencesMessage.ToString();
        }

        public bool Import()
        {
            var importEquipment = new StringBuilder();
            // Placeholders appear in the same order as the parameters added below; keep the two in
            // step, because a provider that binds by position, as OleDb does, ignores the names.
            importEquipment.Append("UPDATE SpirEquip SET");
            importEquipment.Append(" BulkIndicator = @BulkItem");
            importEquipment.Append(", PathToDoc = @PATHTODOC");

            // The object type is written only for roles other than the EPC contractor, matching
            // Load and HasUpdates.
            if (roleCode != EpcContractorRoleCode)
            {
                importEquipment.Append(" , ObjectType = @ObjectType");
            }

            importEquipment.Append(" WHERE SpirEquipId = @SpirEquipId");

            var parameters = new List<DbParameter>();
            parameters.Add(database.CreateParameter("@BulkItem", BulkItem));
            parameters.Add(database.CreateParameter("@PATHTODOC", PathToDoc));

            if (roleCode != EpcContractorRoleCode)
            {
                parameters.Add(database.CreateParameter("@ObjectType", ObjectType));
            }

            parameters.Add(database.CreateParameter("@SpirEquipId", SpirEquipId));

            var command = database.CreateSqlCommand(importEquipment.ToString(),
                parameters.ToArray());

            database.ExecuteNonQuery(command);

            return true;
        }

        /// <summary>
        /// The id is read first because LoadOriginalEquipment looks the row up by it, and the cell
        /// checks run before that lookup so that a bad cell skips the query. A bad cell does not
        /// stop the later reads, so every problem reaches ErrorMessage.
        /// </summary>
        private void Load()
        {
            try
            {
                GetValueSpirEquipId();
                GetValueDescription();
                GetValueModelType();
                GetValueBulkItem();

                if (roleCode != EpcContractorRoleCode)
                {
                    GetValueObjectType();
                }

                GetValuePathToDoc();

                LoadOriginalEquipment();
            }
            catch (Exception)
            {
                // Any exception the cell readers do not handle, such as an index outside the array
                // or a database error, marks the row corrupt and is rethrown out of the
                // constructor.
                IsCorrupt = true;
                throw;
            }
        }

        private void LoadOriginalEquipment()
        {
            // Skips the lookup when an earlier cell was invalid, which leaves OriginalEquipment
            // null.
            if (IsCorrupt)
                return;

            var camEquipmentData = new StringBuilder();
            camEquipmentData.Append("SELECT SpirEquip.SpirEquipId,");
            camEquipmentData.Append(" Abbrevsuppl.AbbrevSupplName,");
            camEquipmentData.Append(" Abbrevsuppl.SupplCode,");
            camEquipmentData.Append(" SpirEquip.ObjectType,");
            camEquipmentData.Append(" SpirEquip.EquipModel,");
            camEquipmentData.Append(" SpirEquip.EquipType,");
            camEquipmentData.Append(" SpirEquip.BulkIndicator,");
            camEquipmentData.Append(" SpirEquip.PathToDoc");
            // The joins are nested in parentheses, as MS Access requires for several joins. The
            // right join keeps equipment whose company has no Abbrevsuppl row. The inner joins
            // require a Company row for EquipManuf, a SPIR row and a HistSpir row; without them
            // the id counts as not found.
            camEquipmentData.Append(" FROM (Abbrevsuppl");
            camEquipmentData.Append(" RIGHT JOIN (Company");
            camEquipmentData.Append(" INNER JOIN (SpirEquip INNER JOIN SPIR ON Spir.SPIRID = SpirEquip.SpirId)");
            camEquipmentData.Append(" ON (Company.COMPANYID = SpirEquip.EquipManuf))");
            camEquipmentData.Append(" ON Abbrevsuppl.SupplCode = Company.SupplierCode)");
            camEquipmentData.Append(" INNER JOIN HistSpir ON Spir.SPIRID = HistSpir.SPIRID");
            camEquipmentData.Append(" WHERE SpirEquip.SpirEquipId = @SpirEquipId");

            var parameter = database.CreateParameter("@SpirEquipId", SpirEquipId);
            var command = database.CreateSqlCommand(camEquipmentData.ToString(), parameter);

            using (var reader = database.ExecuteReader(command))
            {
                if (!reader.HasRows)
                {
                    IsCorrupt = true;
                    ErrorMessage += string.Format("SpirEquipID is not found in the database.{0}", Environment.NewLine);
                }

                // If the joins return several rows, for example with more than one HistSpir row,
                // only the first is used.
                if (reader.Read())
                {
                    OriginalEquipment = FillEquipment(reader);
                }

                database.CloseAndDispose(reader);
            }
        }

        private ExportEquipment FillEquipment(IDataRecord dataRecord)
        {
            // EquipModel fills Description and EquipType fills ModelType. Null text becomes an
            // empty string, the same value the cell readers give a blank cell, so a database null
            // and a blank cell compare as equal.
            var exportEquipment = new ExportEquipment {SpirEquipId = SpirEquipId};

            var ordinal = dataRecord.GetOrdinal("EquipModel");
            exportEquipment.Description = !dataRecord.IsDBNull(ordinal) ? dataRecord.GetString(ordinal) : string.Empty;

            ordinal = dataRecord.GetOrdinal("EquipType");
            exportEquipment.ModelType = !dataRecord.IsDBNull(ordinal) ? dataRecord.GetString(ordinal) : string.Empty;

            ordinal = dataRecord.GetOrdinal("ObjectType");
            exportEquipment.ObjectType = !dataRecord.IsDBNull(ordinal) ? dataRecord.GetString(ordinal) : string.Empty;

            ordinal = dataRecord.GetOrdinal("BulkIndicator");
            // A null bulk indicator leaves BulkItem at whatever value ExportEquipment starts with.
            if (!dataRecord.IsDBNull(ordinal))
            {
                exportEquipment.BulkItem = dataRecord.GetBoolean(ordinal);
            }

            ordinal = dataRecord.GetOrdinal("PathToDoc");
            exportEquipment.PathToDoc = !dataRecord.IsDBNull(ordinal) ? dataRecord.GetString(ordinal) : string.Empty;

            return exportEquipment;
        }

        private void GetValueDescription()
        {
            Description = excelData.GetValue(RowNumber, 5) != null
                ? excelData.GetValue(RowNumber, 5).ToString().Trim()
                : string.Empty;
        }

        private void GetValueModelType()
        {
            ModelType = excelData.GetValue(RowNumber, 6) != null
                ? excelData.GetValue(RowNumber, 6).ToString().Trim()
                : string.Empty;
        }

        private void GetValueBulkItem()
        {
            try
            {
                // The cast unboxes, so the cell must hold a real boolean. A blank cell throws
                // NullReferenceException and text or a number throws InvalidCastException; either
                // marks the row corrupt, and any other exception is rethrown.
                BulkItem = (bool) excelData.GetValue(RowNumber, 11);
            }
            catch (Exception exception)
            {
                if (exception is NullReferenceException || exception is InvalidCastException)
                {
                    IsCorrupt = true;
                    ErrorMessage += string.Format("Eq Bulk Item value is invalid.{0}", Environment.NewLine);
                    return;
                }

                throw;
            }
        }

        private void GetValueObjectType()
        {
            ObjectType = excelData.GetValue(RowNumber, 10) != null
                ? excelData.GetValue(RowNumber, 10).ToString().Trim()
                : string.Empty;

            // A blank object type is accepted without a database check.
            if (string.IsNullOrEmpty(ObjectType))
                return;

            if (!ObjectTypeExists())
            {
                IsCorrupt = true;
                ErrorMessage += string.Format("ObjectType reference data is not found in the database.{0}",
                    Environment.NewLine);
            }
        }

        private void GetValuePathToDoc()
        {
            PathToDoc = excelData.GetValue(RowNumber, 12) != null
                ? excelData.GetValue(RowNumber, 12).ToString().Trim()
                : string.Empty;
        }

        private bool ObjectTypeExists()
        {
            if (string.IsNullOrEmpty(ObjectType))
                return false;

            bool retVal;
            var objectTypeReset = new StringBuilder();
            objectTypeReset.Append("SELECT 1");
            objectTypeReset.Append(" FROM ObjectType");
            objectTypeReset.Append(" WHERE ObjType = @ObjectType");

            var parameter = database.CreateParameter("@ObjectType", ObjectType);
            var command = database.CreateSqlCommand(objectTypeReset.ToString(), parameter);

            using (var reader = database.ExecuteReader(command))
            {
                retVal = reader.HasRows;
                database.CloseAndDispose(reader);
            }

            return retVal;
        }

        private void GetValueSpirEquipId()
        {
            if (IsCorrupt)
                return;

            var cellValue = excelData.GetValue(RowNumber, 1);
            double value;

            // The cell's text must parse as a double, so a cell holding 1234 gives 1234; a blank
            // cell or "abc" marks the row corrupt and leaves SpirEquipId at 0.
            if (cellValue == null || !double.TryParse(cellValue.ToString(), out value))
            {
                IsCorrupt = true;
                ErrorMessage += string.Format("SpirEquipID is null or not numeric.{0}", Environment.NewLine);
                return;
            }
            SpirEquipId = value;
        }
    }
}
