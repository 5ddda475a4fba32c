using System.Data.Common;
using Espir_Properties.Objects;

namespace Espir_Properties.SAPMMDescriptions
{
    /// <summary>
    /// Loads the SAP main bulk material whose material number is the spare part's SAP MM article number.
    /// </summary>
    public class MainBulkDataLoader
    {
        private readonly IDatabase database;
        private readonly int sparePartId;
        private string sapMMArtNo;

        /// <summary>
        /// Creates a loader for one spare part.
        /// </summary>
        public MainBulkDataLoader(IDatabase database, int sparePartId)
        {
            this.database = database;
            this.sparePartId = sparePartId;
        }

        /// <summary>
        /// The spare part's SAP MM article number, read once; empty when it has none.
        /// </summary>
        private string SAPMMArtNo
        {
            get
            {
                if (sapMMArtNo == null)
                {
                    object value = database.ExecuteScalar(database.CreateSqlCommand(
                        "SELECT SAPMMArtNo FROM SparePart WHERE SparePartID = @SparePartID",
                        database.CreateParameter("@SparePartID", sparePartId)));
                    sapMMArtNo = value == null || value is System.DBNull ? string.Empty : value.ToString().Trim();
                }
                return sapMMArtNo;
            }
        }

        /// <summary>
        /// True when the spare part has a SAP MM article number.
        /// </summary>
        public bool HasSAPMMArtNo()
        {
            return SAPMMArtNo.Length > 0;
        }

        /// <summary>
        /// The matching material, or null when the spare part has no SAP MM article number or no
        /// material has it.
        /// </summary>
        public MainBulk Load()
        {
            if (!HasSAPMMArtNo())
            {
                return null;
            }

            DbCommand command = database.CreateSqlCommand(
                "SELECT MATNR, MEINS, MAKTX, MFRPN, MFRNR, MATKL, MTART, CleanMFRPN FROM MainBulk WHERE MATNR = @MATNR",
                database.CreateParameter("@MATNR", SAPMMArtNo));
            MainBulk mainBulk = null;
            using (DbDataReader reader = database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    mainBulk = new MainBulk
                    {
                        MaterialNo = GetText(reader, 0),
                        BaseUnitOfMeasure = GetText(reader, 1),
                        MaterialDescription = GetText(reader, 2),
                        ManufacturerPartNo = GetText(reader, 3),
                        ManufacturerNo = GetText(reader, 4),
                        MaterialGroup = GetText(reader, 5),
                        MaterialType = GetText(reader, 6),
                        CleanManufacturerPartNo = GetText(reader, 7)
                    };
                }
                database.CloseAndDispose(reader);
            }
            return mainBulk;
        }

        private static string GetText(DbDataReader reader, int ordinal)
        {
            return reader.IsDBNull(ordinal) ? null : reader.GetString(ordinal);
        }
    }
}
