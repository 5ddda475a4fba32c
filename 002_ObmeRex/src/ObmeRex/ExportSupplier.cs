/*
 * Builds one ExportSpir object for the given SPIR ids and serializes it to the XML file at path,
 * logging each step to a file next to it. For each SPIR it fills in the project names, exchange
 * rate and plant values, then walks the equipment tree to collect the company and original
 * manufacturer rows it refers to. Those rows come from copies of the base tables and are added
 * only once each. The static bus and table fields are shared by every instance, and the two
 * DataTable fields are set again at the start of each export.
 */
using System.Data;
using System.IO;
using Espir_Data;
using Espir_Properties;
using Rentetix.Loggers;

namespace ObmeRex
{
    /// <summary>
    /// Export of supplier SPIRs to the XML file that ImportSupplier.StartImportSupplierXML reads.
    /// </summary>
    public class ExportSupplier : BaseBus
    {
        private static SpirBus spirBus = new SpirBus();
        private static ProjectBus projectBus = new ProjectBus();
        private static BaseTables baseTables = new BaseTables();
        private static BaseTablesBus baseTablesBus = new BaseTablesBus();

        /// <summary>
        /// These are the source tables for AddCompany and AddEquipments. They are set only inside
        /// ExpSupplierXML, so those helpers work only during an export.
        /// </summary>
        private DataTable dtCompany;
        private DataTable dtOrigSpareManuf;

        /// <summary>
        /// Writes the SPIRs with their equipment and spare parts, and the companies and original
        /// manufacturers they refer to, to path. Returns the log file location (path).
        /// </summary>
        public string ExpSupplierXML(string path, int[] spirIds)
        {
            // Any earlier log at the same location is removed before the logger for this run is
            // created.
            if (File.Exists(path + ".log"))
            {
                File.Delete(path + ".log");
            }
            ActiveLog = new FileLogger(path + ".log");
            ActiveLog.LogMessage(spirIds.Length > 1 ? "Export Multiple Supplier SPIR" : "Export Supplier SPIR");

            // The exports work on copies, so the Select filters, row imports and the RowFilter on
            // the history view below leave the shared base tables unchanged.
            dtCompany = baseTables.Company.Copy();
            dtOrigSpareManuf = baseTablesBus.GetOriginalSpareManufacturers();
            DataTable dtCurrencies = baseTables.Currency.Copy();
            DataView history = baseTables.HistSpir.Copy().DefaultView;

            ExportSpir expspir = new ExportSpir();
            expspir.BoolAdvisor = false;
            // Clone gives the same columns with no rows; AddRow fills them as SPIRs refer to
            // companies and manufacturers.
            expspir.ExpCompany = dtCompany.Clone();
            expspir.ExpOrigSpareManuf = dtOrigSpareManuf.Clone();

            foreach (int id in spirIds)
            {
                Spir spir = spirBus.FillCompleteSpir(spirBus.getFullSpir(id));
                RaiseProgressEvent(new ProgressEventArgs(string.Empty, string.Format("Exporting SPIR: {0} - {1}", spir.PurchaseOrder, spir.SpirDescrip), string.Empty, 0, 0, 0, 0, true));

                Project project = projectBus.GetProjectByCode(spir.ProjectCode);
                spir.StrProjectname = project.ProjectName.Trim();
                spir.StrOperating = project.Operating.Trim();
                spir.StrIsocode = spir.OrgCurrency.Trim();
                DataRow[] currency = dtCurrencies.Select("ISOCODE = '" + spir.StrIsocode + "'");
                // When the SPIR's currency code is not in the currency table, the rate falls back
                // to 1.
                spir.DblExchangerate = currency.Length != 0 ? System.Convert.ToDouble(currency[0]["EXCHANGERATE"]) : 1;
                // The filter is reset for each SPIR. Only the first matching history row supplies
                // the plant values; with no match, the plant fields are left as they were.
                history.RowFilter = "SPIRID = " + spir.SpirID;
                if (history.Count != 0)
                {
                    spir.StrPlant = history[0]["Hist_Plant"].ToString().Trim();
                    spir.StrPlantnumber = history[0]["Hist_Plant_No"].ToString().Trim();
                }

                // The equipment supplier is added first, then every company found in the equipment
                // tree.
                AddCompany(expspir, spir.EquipmSuppl);
                AddEquipments(expspir, spir.Equipments);
                expspir.SpirList.Add(spir);
                AddToActiveLog(string.Format("Exported SPIR: {0} - {1}", spir.PurchaseOrder, spir.SpirDescrip));
            }

            XMLFunctions.SerializeObject(expspir, path);
            return ActiveLog.LogFileLocation;
        }

        /// <summary>
        /// Adds the companies and original manufacturers of the equipment, its sub-equipment and its
        /// spare parts.
        /// </summary>
        private void AddEquipments(ExportSpir expspir, EquipmentList equipments)
        {
            if (equipments == null)
            {
                return;
            }
            foreach (Equipment equipment in equipments)
            {
                AddCompany(expspir, equipment.EquipManuf);
                if (equipment.Spareparts != null)
                {
                    foreach (SP sp in equipment.Spareparts)
                    {
                        AddCompany(expspir, sp.SpareSupplier.CompanyID);
                        // The manufacturer name is trimmed and its single quotes are doubled to
                        // keep the Select expression valid; for example, A'B becomes 'A''B'.
                        AddRow(expspir.ExpOrigSpareManuf, dtOrigSpareManuf, "CompanyName = '" + sp.SpareParts.Manufact.Trim().Replace("'", "''") + "'");
                    }
                }
                // This recurses into the sub-equipment; a null list ends the branch at the check
                // above.
                AddEquipments(expspir, equipment.SubEquipment);
            }
        }

        private void AddCompany(ExportSpir expspir, int companyId)
        {
            AddRow(expspir.ExpCompany, dtCompany, "COMPANYID = " + companyId);
        }

        /// <summary>
        /// Copies the first row of source that matches the filter into target, once.
        /// </summary>
        private static void AddRow(DataTable target, DataTable source, string filter)
        {
            DataRow[] rows = source.Select(filter);
            // The same filter is tried on the target, so a company referred to by several SPIRs or
            // parts is imported once. A filter with no match in the source adds nothing.
            if (rows.Length != 0 && target.Select(filter).Length == 0)
            {
                target.ImportRow(rows[0]);
            }
        }
    }
}
