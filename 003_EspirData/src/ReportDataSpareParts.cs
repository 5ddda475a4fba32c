using System;
using System.Data.Common;
using Espir_Properties;

namespace Espir_Data
{
    /// <summary>
    /// Builds the SPIR form: the SPIR's header fields as attributes, and its equipment with their
    /// spare parts, seven equipment to a page.
    /// </summary>
    public class ReportDataSpareParts
    {
        /// <summary>
        /// The number of equipment columns on one page of the form.
        /// </summary>
        private const int EquipmentPerPage = 7;

        private static Database database;
        private static EquipmentData equipmentData;

        static ReportDataSpareParts()
        {
            Database.GetInstance(ref database);
            equipmentData = new EquipmentData();
        }

        /// <summary>
        /// Builds the form of a SPIR. Each column of the header query becomes an attribute under
        /// its name; drawNos tells the pages to keep parts on other drawings or positions apart.
        /// </summary>
        public ReportDataSetSpareParts Get(int spirID, long userCode, bool drawNos)
        {
            ReportDataSetSpareParts result = new ReportDataSetSpareParts();

            string sql = "SELECT Project.PROJECTNAME, Spir.PurchaseOrder, Spir.SPIRDescrip, Company.Name, Spir.SupplRef, Spir.SubmitDateSuppl, " +
                         "Spir.AdvSPIRNo, Spir.LastRevision, Spir.OrgCurrency AS eur " +
                         "FROM (Spir LEFT JOIN Company ON Spir.EquipmSuppl = Company.COMPANYID) LEFT JOIN Project ON Spir.ProjectCode = Project.PROJECTCODE " +
                         "WHERE Spir.SPIRID = @SPIRID";
            using (DbDataReader reader = database.ExecuteReader(database.CreateSqlCommand(sql, database.CreateParameter("@SPIRID", spirID))))
            {
                if (reader.Read())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        object value = reader.GetValue(i);
                        result.attributes.Add(reader.GetName(i), value is DateTime ? ((DateTime)value).ToShortDateString() : Convert.ToString(value));
                    }
                }
                database.CloseAndDispose(reader);
            }

            string purchaseOrder;
            string description;
            result.attributes.TryGetValue("PurchaseOrder", out purchaseOrder);
            result.attributes.TryGetValue("SPIRDescrip", out description);
            result.name = "SPIR form " + purchaseOrder + " " + description;

            EquipmentList equipments = equipmentData.GetPopulatedEquipments(spirID);
            for (int i = 0; i < equipments.Count; i++)
            {
                if (i % EquipmentPerPage == 0)
                {
                    result.pages.Add(new ReportPageSpareParts { drawNos = drawNos });
                }
                result.pages[result.pages.Count - 1].eqlist.Add(equipments[i]);
            }
            return result;
        }
    }
}
