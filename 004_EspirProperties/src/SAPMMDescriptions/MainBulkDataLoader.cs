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
        /// The matching material with its description (the only field read), or null when the spare
        /// part has no SAP MM article number or no material has it.
        /// </summary>
        public MainBulk Load()
        {
            if (!HasSAPMMArtNo())
            {
                return null;
            }

            DbCommand command = database.CreateSqlCommand(
                "SELECT MAKTX FROM MainBulk WHERE MATNR = @MATNR",
                database.CreateParameter("@MATNR", SAPMMArtNo));
            MainBulk mainBulk = null;
            using (DbDataReader reader = database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    mainBulk = new MainBulk { MaterialDescription = reader.IsDBNull(0) ? null : reader.GetString(0) };
                }
                database.CloseAndDispose(reader);
            }
            return mainBulk;
        }
    }
}
