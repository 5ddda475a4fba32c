using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data;
using Espir_Data;
using System.Globalization;
using System.Reflection;
using Rentetix.Loggers;
using Espir_Properties;


namespace ObmeRex
{
    /// <summary>
    /// Holds the per-run state in instance fields: the export options, the error flags,
    /// WarningMessage and the SPIR being written. Lookup tables and bus objects live in static
    /// fields. The public export methods set that state, and the private builders and checkers read
    /// and update it.
    /// </summary>
    public class ExportAdvisor : BaseBus
    {
        /// <summary>
        /// The bus helpers are static, so every ExportAdvisor instance shares the same objects,
        /// created once when the type is initialized.
        /// </summary>
        private static SpirBus spirBus = new SpirBus();
        /// <summary>
        /// sparepartbus is used only to strip leading zeros from SAPMMArtNo, in both the flat rows
        /// and PreProcessXMLSPIR.
        /// </summary>
        private static SparePartBus sparepartbus = new SparePartBus();
        private static SpareSupplierBus sparesupplierbus = new SpareSupplierBus();
        /// <summary>
        /// baseTables is the source of the constructor's table copies. Rec0010 and ExpAdvisorXML
        /// also read its HistSpir table directly for plant number and plant name.
        /// </summary>
        private static BaseTables baseTables = new BaseTables();
        private static BaseTablesBus baseTablesBus = new BaseTablesBus();
        private static EquipmentBus equipmentBus = new EquipmentBus();
        /// <summary>
        /// The SPIR currently being written. Rec0010 and Rec0020 read this field instead of taking
        /// a parameter, so ExpAdvisor assigns it before calling ConvertToDataTable. ExpAdvisorXML
        /// overwrites it while logging article number warnings and while saving revisions.
        /// </summary>
        private Spir ExportSpir;
        /// <summary>
        /// The fields from here to Reason are copied from the public method's arguments. Rec0010,
        /// Rec0030 and PreProcessXMLSPIR read them, so they only make sense after ExpAdvisor or
        /// ExpAdvisorXML has set them.
        /// </summary>
        private Project proj;
        private bool ChangeCurrency;
        private string newCurrency;
        /// <summary>
        /// A percentage applied to prices as the factor (1 + dblAdjustment / 100). A value of 10
        /// raises each price by ten percent, -5 lowers it by five percent, and 0 leaves it
        /// unchanged.
        /// </summary>
        private double dblAdjustment;
        private string Reason;
        /// <summary>
        /// Set when a ParseToAsciFile message starts with "Warning character", or when
        /// CheckStringOnInvalidChars finds a disallowed character. A true value blocks the revision
        /// save and switches the final message to the failure text.
        /// </summary>
        private bool hasErrorsInvalChar = false;
        /// <summary>
        /// Set when a ParseToAsciFile message starts with "Warning empty", when a blank value's
        /// lowercased property key is in DicMandatoryFields, or when EquipmSuppl, EquipManuf or
        /// CompanyID is zero.
        /// </summary>
        private bool hasErrorsEmptyMandatoryField = false;
        /// <summary>
        /// The two duplicate part number flags are part of every success test in both export paths.
        /// In ExpAdvisor, a true value together with checkData also deletes the output file that
        /// was already written.
        /// </summary>
        private bool hasDuplicateOrigPartNo = false;
        private bool hasDuplicateEqPartNo = false;
        /// <summary>
        /// Width of the flat export table. Rec0030 writes up to column index 101, so this must stay
        /// at least 102 or the DataRow indexing throws.
        /// </summary>
        private const int NrColumnsInExport = 102;
        /// <summary>
        /// Collects per-SPIR problems, such as SPIRs without equipment or a conversion that failed,
        /// plus one explanation for each raised flag. It is appended to the text of the final
        /// decision event.
        /// </summary>
        private string WarningMessage = string.Empty;
        /// <summary>
        /// Built as the purchase order, then " - ", then the SPIR description. Rec0010 and Rec0020
        /// build it in that order, and CheckSpirListOnInvalidChars builds it for each SPIR it
        /// walks.
        /// </summary>
        private string PO_SPIRDescr = string.Empty;
        /// <summary>
        /// Supplies each SPIR's spare part list for the article number check that both export paths
        /// run before building their output.
        /// </summary>
        private static SPBus spBus = new SPBus();
        /// <summary>
        /// A database handle obtained once for the type. Rec0030 passes it to LazyLoadFromDb to
        /// fetch each spare part's article description.
        /// </summary>
        private static IDatabase theDataBase = DatabaseBus.GetDatabase();

        /// <summary>
        /// The lookup tables are static but are reassigned by every constructor call, so all
        /// instances read the copies made by the most recently built ExportAdvisor. The record
        /// builders filter their DefaultView, and ExpAdvisorXML clones their schemas and imports
        /// their rows.
        /// </summary>
        private static DataTable dtCompany = null;
        private static DataTable dtCurrencies = null;
        private static DataTable dtAbbrevSuppl = null;
        private static DataTable dtClassif = null;
        private static DataTable dtOrigSpareManuf = null;
        private static DataTable dtMaterial = null;
        private static DataTable dtTypeIndic = null;
        private static DataTable dtObjectType = null;
        private static DataTable dtMeasure = null;

        /// <summary>
        /// Maps a lowercased property key to the label written to the log.
        /// CheckStringOnInvalidChars and CheckIntOnZeros treat any key found here as mandatory. For
        /// a DataTable cell the key is the property name followed by the column name, so ExpCompany
        /// with a Name column gives expcompanyname.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> DicMandatoryFields = new System.Collections.Generic.Dictionary<string, string>();

        private System.Collections.Generic.Dictionary<string, string> DicWarnings = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// Copies the lookup tables from baseTables with Copy(). Filters set later on the copies'
        /// DefaultView therefore leave the source tables' views alone. The original spare
        /// manufacturer list comes from a bus query rather than a copy.
        /// </summary>
        public ExportAdvisor()
        {
            dtCompany = baseTables.Company.Copy();
            dtCurrencies = baseTables.Currency.Copy();
            dtAbbrevSuppl = baseTables.Abbrevsuppl.Copy();
            dtClassif = baseTables.Classif.Copy();
            dtOrigSpareManuf = baseTablesBus.GetOriginalSpareManufacturers();
            dtMaterial = baseTables.Material.Copy();
            dtTypeIndic = baseTables.TypeIndicator.Copy();
            dtObjectType = baseTables.ObjectType.Copy();
            dtMeasure = baseTables.Measure.Copy();

            // Every key is lowercase because both lookups lowercase the property name first; a key
            // added with capitals would never match. Dictionary.Add throws on a repeated key, so
            // each key may appear only once.
            DicMandatoryFields.Add("supplref", "Supplier Reference");
            DicMandatoryFields.Add("spirdescrip", "SPIR Description");
            DicMandatoryFields.Add("purchaseorder", "Purchase Order Number");
            DicMandatoryFields.Add("strprojectname", "Project Name");
            DicMandatoryFields.Add("stroperating", "Operating Company");
            DicMandatoryFields.Add("equipmsuppl", "Equipment Supplier");
            DicMandatoryFields.Add("equipmanuf", "Equipment Manufacturer");
            DicMandatoryFields.Add("equipmodel", "Equipment Description");
            DicMandatoryFields.Add("equiptype", "Equipment Manuf. Model/Type No.");
            DicMandatoryFields.Add("numberunits", "Number of Units");
            DicMandatoryFields.Add("supplordernumb", "Equipment Manufacturer Part Number");
            DicMandatoryFields.Add("manufactorderno", "Original Manufacturer Part Number");
            DicMandatoryFields.Add("manufact", "Original Manufacturer");
            DicMandatoryFields.Add("sparedescr", "Spare Part Description");
            DicMandatoryFields.Add("currency", "Currency");    
            DicMandatoryFields.Add("supplprice", "Spare Part Price");
            DicMandatoryFields.Add("leadtimetype", "Delivery Time Type");
            DicMandatoryFields.Add("suppldelivtime", "Delivery Time");
            DicMandatoryFields.Add("nopartsequip", "Parts per Unit");
            DicMandatoryFields.Add("drawno", "Drawing Number");
            DicMandatoryFields.Add("posno", "Position Number");
            DicMandatoryFields.Add("companyid", "Equipment Manufacturer");
            DicMandatoryFields.Add("measure", "Unit of Measure");
            DicMandatoryFields.Add("typeindicator", "Spare Part Indicator");
            DicMandatoryFields.Add("material", "Material");
            DicMandatoryFields.Add("advartno", "Article Number");
            DicMandatoryFields.Add("supplcom", "Supplier Comm Advice");
            DicMandatoryFields.Add("supplinit", "Supplier Init Advice");
            DicMandatoryFields.Add("supplnorm", "Supplier Norm Advice"); 
            DicMandatoryFields.Add("expcompanyname", "Company Name");
            DicMandatoryFields.Add("expcompanyaddress1", "Company Address1");
            DicMandatoryFields.Add("expcompanyfocalpoint", "Company Contact Person");
            DicMandatoryFields.Add("expcompanycountry", "Company Country");
            DicMandatoryFields.Add("expcompanyphone", "Company Phone");
            DicMandatoryFields.Add("expcompanyemail", "Company Email");
            DicMandatoryFields.Add("expcurrenciesisocode", "Currency Isocode");
            DicMandatoryFields.Add("expcurrenciesdescription", "Currency Description");
            DicMandatoryFields.Add("expcurrenciesexchangerate", "Currency Exchangerate");
            DicMandatoryFields.Add("expmeasuremeasurecode", "Measure Code");
            DicMandatoryFields.Add("expmeasuredescription", "Measure Description");
            DicMandatoryFields.Add("expabbrevsupplsupplcode", "Manufacturer List Supplier Code");
            DicMandatoryFields.Add("expclassifclassifcode", "Clasification Code");
            DicMandatoryFields.Add("expclassifclassifdescr", "Clasification Description");  
            DicMandatoryFields.Add("expmaterialgroupcode", "Material Code");
            DicMandatoryFields.Add("expmaterialdescription", "Material Description");
            DicMandatoryFields.Add("expobjecttypeobjtype", "Object Type");
            DicMandatoryFields.Add("exptypeindicindex", "Spare Part Indicator");
            DicMandatoryFields.Add("exptypeindicdescription", "Spare Part Indicator Description");
        }




        /// <summary>
        /// Export of Advisor SPIR
        /// </summary>
        /// <param name="path">File path to export file. </param>
        /// <param name="SpirIds">Array of SpirIds to be exported. </param>
        /// <param name="project">Project and Operating Company of SPIRs to be exported. </param>
        /// <param name="changecurrency">Boolean which indicates if all prices should be converted to other than their currency. </param>
        /// <param name="newcurrency">String which describes the currency where all prices must be converted into. </param>
        /// <param name="reason">String which describes the reason of the export. </param>
        /// <param name="priceadjustment">Adjustment with which all prices must be increased or decreased. </param>
        /// <param name="checkData">Boolean which indicates wether the data must be checked on validity. </param>
        /// <returns>Returns the path of the export file. </returns>
        public string ExpAdvisor(string path, int[] SpirIds, Project project, bool changecurrency, string newcurrency, string reason, double priceadjustment, bool checkData)
        {
            // The progress events in this method carry only a status text. All numeric arguments
            // are zero, and only the text changes from one phase to the next.
            ProgressEventArgs prog = new ProgressEventArgs("", "Starting Advisor Export", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(prog);
            // Counts spare parts whose article number check returned a message. It only adds a
            // note to the success text and never blocks the export.
            int ContCertified = 0;
            // These fields must be set before the record builders run, because Rec0010 and Rec0030
            // read them instead of taking parameters.
            proj = project;
            ChangeCurrency = changecurrency;
            newCurrency = newcurrency;
            dblAdjustment = priceadjustment;
            Reason = reason;


            // Clears the character and mandatory-field flags, so results from an earlier run on
            // this instance do not affect this run's message scan.
            hasErrorsInvalChar = false;
            hasErrorsEmptyMandatoryField = false;
            // Any log already at this path is deleted first, so the new FileLogger starts without
            // earlier content.
            if (File.Exists(path + ".log"))
            {
                File.Delete(path + ".log");
            }

            ActiveLog = new FileLogger(path + ".log");
            if (SpirIds.Length > 1)
            {
                ActiveLog.LogMessage("Export Multiple Advisor SPIR");
            }
            else
            {
                ActiveLog.LogMessage("Export Advisor SPIR");
            }

            // MultipleSpir decides two things: whether a blank separator row follows each SPIR
            // block, and whether the final message uses the plural wording.
            bool MultipleSpir = false;
            if (SpirIds.Length > 1)
            {
                MultipleSpir = true;
            }

            // Every column is a string column, named "Column 0" through "Column 101". Numbers and
            // flags assigned to these columns later are stored as text.
            DataTable dtExportAdvisor = new DataTable();

            for (int i = 0; i < NrColumnsInExport; i++)
            {
                DataColumn dc = new DataColumn("Column " + i, typeof(string));
                dtExportAdvisor.Columns.Add(dc);
            }

            // Each SPIR adds its own 0001, 0010 and 0020 rows followed by its 0030 rows. The
            // blocks appear in the order in which the ids are given.
            foreach (int spirid in SpirIds)
            {
                // A fresh ProgressEventArgs is created for each phase and raised at once; nothing
                // keeps the earlier instances.
                prog = new ProgressEventArgs("", "Collecting SPIR data", "", 0, 0, 0, 0, true);
                RaiseProgressEvent(prog);
                this.ExportSpir = new Spir();
                this.ExportSpir.SpirID = spirid;
                // Loads the SPIR by id into the field that Rec0010 and Rec0020 read. The Spir
                // built on the two lines above is replaced here.
                ExportSpir = spirBus.getFullSpir(spirid);

                prog = new ProgressEventArgs("", "Preparing Export", "", 0, 0, 0, 0, true);
                RaiseProgressEvent(prog);

                //Check for Sparepart in SAP
                SPList splist = spBus.GetSpirSP(spirid);
                // The article number check runs only when GetSpirSP returned a non-empty list and
                // checkData is set. A null list is treated like an empty one.
                if (splist != null && splist.Count != 0)
                {
                    if (checkData)
                    {
                        foreach (SP sparep in splist)
                        {
                            // An empty string means the article number passed the check. Any other
                            // text is the reason, and it is logged together with the SPIR,
                            // equipment and spare part names.
                            string SAPMMCheckMessage = baseTablesBus.CheckSAPMMArticleNumber(sparep.SpareParts.SAPMMArtNo);
                            if (SAPMMCheckMessage != string.Empty)
                            {
                                ContCertified++;
                                // The equipment is loaded only to name the spare part's equipment
                                // model and type in the log line.
                                Equipment equ = equipmentBus.getFullEquipment(sparep.SpareSpirEquips.SpirEquipID);
                                AddToActiveLog("Warning in SPIR :'" + ExportSpir.PurchaseOrder + " - " + ExportSpir.SpirDescrip + "' Equipment :'" + equ.EquipModel + " - " + equ.EquipType + "' SparePart :'" + sparep.SpareParts.SpareDescr + "'. " + SAPMMCheckMessage);
                            }
                        }
                    }
                }

                // FillCompleteSpir returns the object that is exported. Its Equipments list
                // decides below whether any rows are written for this SPIR.
                ExportSpir = spirBus.FillCompleteSpir(ExportSpir);

                ExportSpir.LastRevision = ExportSpir.LastRevision.Replace(",", ".");
                double lr = Convert.ToDouble(ExportSpir.LastRevision, CultureInfo.InvariantCulture);
                // The raised revision exists only in memory and goes into column 10 of the 0020
                // record. The stored SPIR is raised separately, and only after a check that raised
                // no flag.
                ExportSpir.LastRevision = Convert.ToString(lr + 0.1, CultureInfo.InvariantCulture);

                // A SPIR without equipment adds no rows at all, not even its 0001 to 0020 rows. It
                // only adds a line to WarningMessage.
                if (ExportSpir.Equipments != null && ExportSpir.Equipments.Count != 0)
                {
                    // ConvertToDataTable returns false when any record builder throws, for example
                    // on a delivery time that is not a whole number. The SPIR is then noted in
                    // WarningMessage and the loop continues with the next id.
                    if (!ConvertToDataTable(ExportSpir, dtExportAdvisor))
                    {
                        WarningMessage += " - There was a problem writing SPIR " + ExportSpir.PurchaseOrder + " - " + ExportSpir.SpirDescrip + " to the export file." + Environment.NewLine;
                    }

                    // The blank row separates the SPIR blocks. When more than one id was given, it
                    // is added after every exported SPIR, including the last one.
                    if (MultipleSpir)
                    {
                        DataRow EmptyRow = dtExportAdvisor.NewRow();
                        dtExportAdvisor.Rows.Add(EmptyRow);
                    }
                }
                else
                {
                    // A SPIR with a null or empty equipment list is still processed by the article
                    // number check and the revision save; only its rows are missing.
                    WarningMessage += " - SPIR " + ExportSpir.PurchaseOrder + " - " + ExportSpir.SpirDescrip + " has no equipment, and was not exported. " + Environment.NewLine;
                }
            }

            prog = new ProgressEventArgs("", "Writing ascii file", "", 0, 0, 0, 0, true);
            RaiseProgressEvent(prog);

            // When no SPIR produced any rows, ParseToAsciFile is not called, no file is written,
            // and the message scan is skipped.
            if (dtExportAdvisor.Rows.Count != 0)
            {
                System.Collections.Generic.List<string> messageList = new System.Collections.Generic.List<string>();
                // ParseToAsciFile receives the whole table, the target path and checkData, and
                // returns its messages as strings. Every message is copied into the log whatever
                // its kind.
                messageList = BOFunctions.ParseToAsciFile(dtExportAdvisor, path, true, checkData);

                foreach (string msg in messageList)
                {
                    AddToActiveLog(msg);
                }

                // Messages are classified by their opening words. A message starting with the 17
                // characters "Warning character" marks an invalid character, and one starting with
                // the 13 characters "Warning empty" marks an empty mandatory field. All other
                // messages only go to the log.
                if (checkData && messageList.Count > 0)
                {
                    for (int i = 0; i < messageList.Count; i++)
                    {
                        if (messageList[i].ToString().Substring(0, 17) == "Warning character")
                        {
                            hasErrorsInvalChar = true;
                        }
                        else if (messageList[i].ToString().Substring(0, 13) == "Warning empty")
                        {
                            hasErrorsEmptyMandatoryField = true;
                        }
                    }
                }
                // Deleting the output file depends on checkData, so with checking off the written
                // file always stays on disk.
                if (checkData)
                {
                    // Only a duplicate part number flag removes the written file. Invalid
                    // characters or empty mandatory fields leave the file in place, even though
                    // the final message says the export was not completed.
                    if (hasDuplicateEqPartNo || hasDuplicateOrigPartNo)
                    {
                        FileInfo fi = new FileInfo(path);
                        if (fi.Exists)
                        {
                            // Deleting a read-only file throws, so the attribute is cleared first.
                            fi.IsReadOnly = false;
                            fi.Delete();
                        }
                    }
                }
            }
            
            // Revisions are written back only after a check that raised no flag. With checkData
            // off, the file carries the raised revision while the stored SPIRs keep their old
            // value.
            if (checkData && !hasDuplicateEqPartNo && !hasDuplicateOrigPartNo && !hasErrorsEmptyMandatoryField && !hasErrorsInvalChar)
            {
                foreach (int spirid in SpirIds)
                {
                    // The SPIR is read again instead of reusing the exported object, and raised by
                    // 0.1 with the same parse. The saved revision therefore matches the one
                    // written into the 0020 record, as long as the stored value did not change in
                    // between.
                    this.ExportSpir = spirBus.getFullSpir(spirid);

                    double lr = Convert.ToDouble(ExportSpir.LastRevision.Replace(",", "."), CultureInfo.InvariantCulture);
                    ExportSpir.LastRevision = Convert.ToString(lr + 0.1, CultureInfo.InvariantCulture);
                    // An exception from SaveSpir is discarded, so the remaining SPIRs are still
                    // saved and the final message is still raised.
                    try
                    {
                        spirBus.SaveSpir(ExportSpir);
                    }
                    catch
                    {
                    }
                }
            }

            if (SpirIds.Length > 1)
            {
                ActiveLog.LogMessage("Export Multiple Advisor SPIR finished");
            }
            else
            {
                ActiveLog.LogMessage("Export Advisor SPIR finished");
            }

            string message;

            // Any raised flag makes the run count as failed. The message then says the export was
            // not completed, and WarningMessage gets one explanation for each raised flag, worded
            // for one SPIR or for several.
            if (hasErrorsEmptyMandatoryField || hasErrorsInvalChar || hasDuplicateEqPartNo || hasDuplicateOrigPartNo)
            {
                if (MultipleSpir)
                {
                    message = "Export multiple Advisor SPIRS has not been completed.";
                    if (hasErrorsInvalChar)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIRs contain illegal characters. " + Environment.NewLine + "Please remove these illegal characters to successfully complete the export.";
                    }
                    if (hasErrorsEmptyMandatoryField)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIRs contain empty mandatory fields. " + Environment.NewLine + "Please enter valid entries to successfully complete the export.";
                    }
                    if (hasDuplicateEqPartNo)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIRs contain duplicate equipment manufacturer part numbers. " + Environment.NewLine + "Please merge duplicate spare parts, or change the part numbers to complete the export.";
                    }
                    if (hasDuplicateOrigPartNo)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIRs contain duplicate original manufacturer part numbers." + Environment.NewLine + "Please merge duplicate spare parts, or change the part numbers to complete the export.";
                    }
                }
                else
                {
                    message = "Advisor SPIR has not been exported.";
                    if (hasErrorsInvalChar)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIR contains illegal characters. " + Environment.NewLine + "Please remove these illegal characters to successfully complete the export.";
                    }
                    if (hasErrorsEmptyMandatoryField)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIR contains empty mandatory fields. " + Environment.NewLine + "Please enter valid entries to successfully complete the export.";
                    }
                    if (hasDuplicateEqPartNo)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIR contains duplicate equipment manufacturer part numbers. " + Environment.NewLine + "Please merge duplicate spare parts, or change the part numbers to complete the export.";
                    }
                    if (hasDuplicateOrigPartNo)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIR contains duplicate original manufacturer part numbers." + Environment.NewLine + "Please merge duplicate spare parts, or change the part numbers to complete the export.";
                    }
                }

            }
            else
            {
                // On success, a non-zero article number warning count is added to the message,
                // with a pointer to the log.
                if (MultipleSpir)
                {
                    message = "Export multiple Advisor SPIRs successfully finished.";
                    if (ContCertified > 0)
                    {
                        message += " \n\n" + ContCertified + " Spare part(s) have a SAP MM Article number that is not available in the SAP MM data inventory. \nPlease check the export log for more information.";
                    }
                }
                else
                {
                    message = "Advisor SPIR exported successfully.";
                    if (ContCertified > 0)
                    {
                        message += " \n\n" + ContCertified + " Spare part(s) have a SAP MM Article number that is not available in the SAP MM data inventory. \nPlease check the export log for more information.";
                    }
                }
            }

            // The icon follows the same failure test as the message. The success text puts two
            // line breaks before WarningMessage, which then holds per-SPIR notes such as SPIRs
            // skipped for lack of equipment.
            if (hasErrorsEmptyMandatoryField || hasErrorsInvalChar || hasDuplicateEqPartNo || hasDuplicateOrigPartNo)
            {
                DecisionEventArgs dea = new DecisionEventArgs("Export Advisor SPIR", message + WarningMessage, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Warning);
                RaiseDecisionEvent(dea);
            }
            else
            {
                DecisionEventArgs dea = new DecisionEventArgs("Export Advisor SPIR", message + Environment.NewLine + Environment.NewLine + WarningMessage, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Information);
                RaiseDecisionEvent(dea);
            }

            // The given path is returned unchanged, whether the file was written, never written,
            // or deleted again.
            return path;
        }


        /// <summary>
        /// Appends one SPIR's rows in a fixed order: header 0001, project 0010, supplier 0020, then
        /// the 0030 rows. Rec0010 and Rec0020 take the SPIR from the ExportSpir field, while
        /// Rec0030 takes the equipment list from the parameter, so both must be the same SPIR. Any
        /// exception is caught and reported as false.
        /// </summary>
        private bool ConvertToDataTable(Spir ExportSpir, DataTable dtExport)
        {
            bool rc = false;
            try
            {
                Rec001(dtExport);
                Rec0010(ref dtExport);
                Rec0020(ref dtExport);
                Rec0030(ref dtExport, ExportSpir.Equipments);
                

                rc = true;
            }
            catch
            {
                rc = false;
            }
            return rc;
        }


        /// <summary>
        /// Writes the 0001 header row: the record code, a fixed label joined with
        /// Application.ProductName and ProductVersion, and two fixed codes in columns 2 and 3. All
        /// other columns stay DBNull. Because this runs once per SPIR, a multi-SPIR file has one
        /// 0001 row per block.
        /// </summary>
        private void Rec001(DataTable exportFile)
        {
            DataRow rec0001 = exportFile.NewRow();
            rec0001[0] = "0001";
            rec0001[1] = "Northwind Technical Services " + Application.ProductName + " Advisor " + Application.ProductVersion;
            rec0001[2] = "0009";
            rec0001[3] = "9002";

            exportFile.Rows.Add(rec0001);
        }


        /// <summary>
        /// Builds the 0010 row from the plant history, the project passed to the export, the chosen
        /// currency and its exchange rate, the export reason and the purchase order. The rate comes
        /// from dtCurrencies: a found row gives its parsed Exchangerate, an unknown code gives 1,
        /// and an empty code leaves the rate at 0.
        /// </summary>
        private void Rec0010(ref DataTable dtExport)
        {
            string Plant_No = string.Empty;
            string Plant = string.Empty;
            string StrProjectName = string.Empty;
            string StrOperating = string.Empty;
            double DblExchangeRate = 0;
            string StrIsocode = string.Empty;

            // HistSpir is copied before filtering, so the shared table's own view is not changed.
            // The first matching row gives the plant number and plant name; both stay empty when
            // no row matches.
            DataView dv5 = baseTables.HistSpir.Copy().DefaultView;
            dv5.RowFilter = "SPIRID = '" + ExportSpir.SpirID + "'";
            if (dv5.Count != 0)
            {
                Plant_No = dv5[0]["Hist_Plant_No"].ToString();
                Plant = dv5[0]["Hist_Plant"].ToString();
            }
            baseTables.HistSpir.Copy().DefaultView.RowFilter = string.Empty;
            StrProjectName = proj.ProjectName.Trim();
            StrOperating = proj.Operating.Trim();
            // With ChangeCurrency set, the record names the target currency and its rate;
            // otherwise it names the SPIR's original currency. Rec0030 switches its prices on the
            // same flag, so this record and the price columns agree.
            if (ChangeCurrency)
            {
                StrIsocode = newCurrency;
                if (StrIsocode != string.Empty)
                {
                    DataView dv8 = dtCurrencies.DefaultView;
                    dv8.RowFilter = "ISOCODE = '" + StrIsocode.Trim() + "'";
                    if (dv8.Count != 0)
                    {
                        // TryParse uses the current culture. It sets the rate to 0 when the
                        // Exchangerate text does not parse.
                        double.TryParse(dv8[0]["Exchangerate"].ToString(), out DblExchangeRate);
                    }
                    else
                    {
                        DblExchangeRate = 1;
                    }
                    // DefaultView belongs to the static table, so its filter is cleared after the
                    // lookup and any later reader of that view sees every row.
                    dtCurrencies.DefaultView.RowFilter = string.Empty;
                }
            }
            else
            {
                StrIsocode = ExportSpir.OrgCurrency.Trim();
                if (StrIsocode != string.Empty)
                {
                    DataView dv = dtCurrencies.DefaultView;
                    dv.RowFilter = "ISOCODE = '" + StrIsocode.Trim() + "'";
                    if (dv.Count != 0)
                    {
                        double.TryParse(dv[0]["Exchangerate"].ToString(), out DblExchangeRate);
                    }
                    else
                    {
                        DblExchangeRate = 1;
                    }
                    dtCurrencies.DefaultView.RowFilter = string.Empty;
                }
            }

            // A null Reason makes Trim throw, and ConvertToDataTable turns that into a failed
            // SPIR.
            string Strremarks = Reason.Trim();

            string PurchaseOrder = ExportSpir.PurchaseOrder.Trim();
            // PO_SPIRDescr starts here with the purchase order and Rec0020 appends the SPIR
            // description, so Rec0010 must run first.
            PO_SPIRDescr = PurchaseOrder;

            // Columns 0 to 8 hold the record code and these values. The double exchange rate is
            // stored as text in its string column.
            DataRow rec0010 = dtExport.NewRow();
            rec0010[0] = "0010";
            rec0010[1] = Plant_No;
            rec0010[2] = Plant;
            rec0010[3] = StrProjectName;
            rec0010[4] = StrOperating;
            rec0010[5] = DblExchangeRate;
            rec0010[6] = StrIsocode;
            rec0010[7] = Strremarks;
            rec0010[8] = PurchaseOrder;

            dtExport.Rows.Add(rec0010);
        }
        /// <summary>
        /// Builds the 0020 row for the SPIR's equipment supplier. Columns 1 to 11 hold SPIR header
        /// fields, and columns 12 to 21 hold the supplier company's name, address and contact data
        /// from dtCompany. Columns 22 to 26 are blank, and columns 27 and 28 hold the abbreviated
        /// and full names from dtAbbrevSuppl. The company fields stay empty when EquipmSuppl is 0
        /// or is not found.
        /// </summary>
        private void Rec0020(ref DataTable dtExport)
        {
            string equipmsuppl = string.Empty;
            string Focalpointsuppl = string.Empty;
            string strSupplref = string.Empty;
            string spirdescrip = string.Empty;
            string Remarks = string.Empty;
            string Sparepartadvisor = string.Empty;
            string Submitdatesuppl = string.Empty;
            string Spiridsuppl = string.Empty;
            string Advspirno = string.Empty;
            string Lastrevision = string.Empty;
            string Spareitems = string.Empty;
            string SupplierCode = string.Empty;
            string SupplierName = string.Empty;
            string Address1 = string.Empty;
            string Address2 = string.Empty;
            string Address3 = string.Empty;
            string Fax = string.Empty;
            string Focalpoint = string.Empty;
            string Phone = string.Empty;
            string Email = string.Empty;
            string Country = string.Empty; ;
            string EqpSuppCode = string.Empty;
            string AbbrevName = string.Empty;
            string Fullname = string.Empty;

            

            // Numeric ids are written as decimal text, so an unset supplier id appears as "0"
            // rather than as an empty cell.
            int equipmsuppl1 = ExportSpir.EquipmSuppl;
            equipmsuppl = equipmsuppl1.ToString().Trim();
            Focalpointsuppl = ExportSpir.FocalPointSuppl.Trim();
            strSupplref = ExportSpir.SupplRef.Trim();
            spirdescrip = ExportSpir.SpirDescrip.Trim();
            // Completes the purchase order and description text that Rec0010 began.
            PO_SPIRDescr = PO_SPIRDescr + " - " + spirdescrip;
            Remarks = ExportSpir.Remarks.Trim();
            Sparepartadvisor = ExportSpir.SparePartAdvisor.Trim();

            if (ExportSpir.SubmitDateSuppl.HasValue)
            {
                // The quoted slashes force '/' as the separator whatever the current culture's
                // date separator is, giving a four-digit year followed by a two-digit month and
                // day. The field stays empty when no submit date is set.
                Submitdatesuppl = String.Format("{0:yyyy'/'MM'/'dd}", ExportSpir.SubmitDateSuppl.Value);
            }

            int spiridsuppl1 = ExportSpir.SpirIDSuppl;
            Spiridsuppl = spiridsuppl1.ToString().Trim();
            Advspirno = ExportSpir.AdvSpirNo.Trim();
            // Picks up the revision that ExpAdvisor has already raised by 0.1 in memory.
            Lastrevision = ExportSpir.LastRevision.Trim();
            Spareitems = ExportSpir.SpareItems.ToString().Trim();

            if (ExportSpir.EquipmSuppl != 0)
            {
                DataView dv = dtCompany.DefaultView;
                // The company id is matched as quoted text in the RowFilter, and only the first
                // matching row is used.
                dv.RowFilter = "COMPANYID = '" + ExportSpir.EquipmSuppl + "'";
                if (dv.Count > 0)
                {
                    SupplierName = dv[0]["Name"].ToString().Trim();
                    Address1 = dv[0]["ADDRESS1"].ToString().Trim();
                    Address2 = dv[0]["ADDRESS2"].ToString().Trim();
                    Address3 = dv[0]["ADDRESS3"].ToString().Trim();
                    Fax = dv[0]["Fax"].ToString().Trim();
                    Focalpoint = dv[0]["FOCALPOINT"].ToString().Trim();
                    Country = dv[0]["COUNTRY"].ToString().Trim();
                    Phone = dv[0]["Phone"].ToString().Trim();
                    Email = dv[0]["EMAIL"].ToString().Trim();
                    SupplierCode = dv[0]["SupplierCode"].ToString().Trim();
                }
                dtCompany.DefaultView.RowFilter = string.Empty;
            }
            // The abbreviation lookup needs the SupplierCode from the company row, so it runs only
            // when the company lookup found a row with a non-empty code.
            if (SupplierCode != string.Empty)
            {
                DataView dv1 = dtAbbrevSuppl.DefaultView;
                dv1.RowFilter = "SupplCode = '" + SupplierCode + "'";
                if (dv1.Count > 0)
                {
                    AbbrevName = dv1[0]["AbbrevSupplName"].ToString().Trim();
                    Fullname = dv1[0]["FullName"].ToString().Trim();
                }
                dtAbbrevSuppl.DefaultView.RowFilter = string.Empty;
            }

            DataRow rec0020 = dtExport.NewRow();
            rec0020[0] = "0020";
            rec0020[1] = equipmsuppl;
            rec0020[2] = Focalpointsuppl;
            rec0020[3] = strSupplref;
            rec0020[4] = spirdescrip;
            rec0020[5] = Remarks;
            rec0020[6] = Sparepartadvisor;
            rec0020[7] = Submitdatesuppl;
            rec0020[8] = Spiridsuppl;
            rec0020[9] = Advspirno;
            rec0020[10] = Lastrevision;
            rec0020[11] = Spareitems;
            rec0020[12] = SupplierName;
            rec0020[13] = Address1;
            rec0020[14] = Address2;
            rec0020[15] = Address3;
            rec0020[16] = Fax;
            rec0020[17] = Focalpoint;
            rec0020[18] = Country;
            rec0020[19] = Phone;
            rec0020[20] = Email;
            rec0020[21] = SupplierCode;
            // Columns 22 to 26 are written as empty strings rather than left DBNull.
            rec0020[22] = string.Empty;
            rec0020[23] = string.Empty;
            rec0020[24] = string.Empty;
            rec0020[25] = string.Empty;
            rec0020[26] = string.Empty;
            rec0020[27] = AbbrevName;
            rec0020[28] = Fullname;


            dtExport.Rows.Add(rec0020);

        }
        /// <summary>
        /// Writes the 0030 rows for an equipment list, then recurses into each equipment's
        /// SubEquipment, so sub-equipment rows follow their parent's rows. For each unit it fills a
        /// base row; each spare part then gets its own copy of that base. A unit yields one bare
        /// row when Spareparts is null and no row when it is empty. An equipment without units
        /// yields no rows of its own.
        /// </summary>
        private void Rec0030(ref DataTable dtExport, EquipmentList equiplist)
        {
            string Equipno = string.Empty;
            string EquOrderRef = string.Empty;
            string NumberUnits = string.Empty;
            string EquipType = string.Empty;
            string EquipModel = string.Empty;
            string UnitNo = string.Empty;
            string PenaltyCost = string.Empty;
            string PathToDoc = string.Empty;
            string SpirEquipID = string.Empty;
            string ParentEquipID = string.Empty;
            int booCheckfieldSE = 0;
            string ClassifCode = string.Empty;
            string SerialNumber  = string.Empty;
            string TAGnumber = string.Empty;
            string EquipManCompany = string.Empty;
            string EquipAddress1 = string.Empty;
            string EquipAddress2 = string.Empty;
            string EquipAddress3 = string.Empty;
            string EquipFax = string.Empty;
            string EquipFocalPoint = string.Empty;
            string EquipCountry = string.Empty;
            string EquipPhone = string.Empty;
            string EquipEmail = string.Empty;
            string NoPartEquip = string.Empty;
            string DrawNo = string.Empty;
            string PosNo = string.Empty;
            int CheckfieldSSE = 0;
            string SpareDescrip = string.Empty;
            string Manufact = string.Empty;
            string ManufactOrderNo = string.Empty;
            int? MinimalStock = null;
            int ActualStock = 0;
            string AdvArtNo = string.Empty;
            string Dimension = string.Empty;
            string Hazardous = string.Empty;
            string ShelfLife = string.Empty;
            string UserDef1 = string.Empty;
            string UserDef2 = string.Empty;
            string TypeIndID = string.Empty;
            string MaterialID = string.Empty;
            string MeasureCode = string.Empty;
            double SupplPrice;
            string SupplOrderNumb = string.Empty;
            string SupplSpareID = string.Empty;
            string SupplDelivTime = string.Empty;
            int LeadTime = 0;
            string LeadTimeType = string.Empty;
            string Currency = string.Empty;
            string SupplDate = string.Empty;
            string SpareSupCompany  = string.Empty;
            string SpareSupAddress1 = string.Empty;
            string SpareSupAddress2 = string.Empty;
            string SpareSupAddress3 = string.Empty;
            string SpareSupFax = string.Empty;
            string SpareSupFocalPoint = string.Empty;
            string SpareSupCountry = string.Empty;
            string SpareSupPhone = string.Empty;
            string SpareSupEmail = string.Empty;
            string SupplCom = string.Empty;
            string SupplInit = string.Empty;
            string SupplNorm = string.Empty;
            string AdvCom = string.Empty;
            string AdvInit = string.Empty;
            string AdvNorm = string.Empty;
            string OrderQty = string.Empty;
            int Status = 0;
            int TotalUnits = 0;
            string SpirItemNo = "0";
            string DateOrdered = string.Empty;
            string PartIndicator = string.Empty;
            string MaterialGrpDesc = string.Empty;
            string TypeIndicatorDesc = string.Empty;
            string SparePartMaterial = string.Empty;
            string URLManuTechSpec = string.Empty;
            string URLEquipManuDrawning = string.Empty;
            string URLManuTechManual = string.Empty;
            string SupplCodeEqptMfr = string.Empty;
            string SupplCodeOrigEqptMfr = string.Empty;
            string ClassifDesc = string.Empty;
            string CAbbrevName = string.Empty;
            string CFullName = string.Empty;
            string OAbbrevName = string.Empty;
            string OFullName = string.Empty;
            string EquipAbbrevName = string.Empty;
            string EquipFullName = string.Empty;
            string EquipBoM = string.Empty;
            string ObjType = string.Empty;
            string ObjText = string.Empty;
            int BulkIndicator = 0;
            string EquipSupplierCode = string.Empty;
            string SerialID = string.Empty;
            string ParentTagId = string.Empty;
            string EmergencyStock = string.Empty;
            string SAPMMArtNo =string.Empty;

            DataRow rec0030;

            // Views are taken from the static tables' DefaultView. Each filter is cleared after
            // its lookup, so the shared views are left showing every row.
            DataView dv1 = null;
            DataView dv11 = null;
            DataView dv12 = null;


            // Equipment order in the list decides row order. Each equipment's units come first,
            // then its sub-equipment through the recursive call.
            foreach (Equipment equipment in equiplist)
            {
                // One base row is built per equipment unit. The unit supplies the operator
                // equipment number, serial number, tag number, serial id and parent id.
                foreach (EquipUnit equipunit1 in equipment.EquipmentUnits)
                {
                    rec0030 = dtExport.NewRow();
                    rec0030[0] = "0030"; //Record Code ADVISOR PART 2 (Spare Part/Eqpt. Manuf. Combination Data)
                    Equipno = equipunit1.OperatorEquipNumber.Trim();
                    rec0030[1] = Equipno;
                    EquOrderRef = equipment.EquipOrderRef.Trim();
                    rec0030[2] = EquOrderRef;
                    NumberUnits = equipment.NumberUnits.Trim();
                    rec0030[3] = NumberUnits;
                    EquipType = equipment.EquipType.Trim();
                    rec0030[4] = EquipType;
                    EquipModel = equipment.EquipModel.Trim();
                    rec0030[5] = EquipModel;
                    UnitNo = equipment.UnitNo.Trim();
                    rec0030[6] = UnitNo;
                    PenaltyCost = equipment.PenaltyCost.Trim();
                    rec0030[7] = PenaltyCost;
                    PathToDoc = equipment.PathToDoc.Trim();
                    rec0030[8] = PathToDoc;
                    SpirEquipID = equipment.SpirEquipID.ToString().Trim();
                    rec0030[9] = SpirEquipID;
                    ParentEquipID = equipment.ParentEquip.ToString().Trim();
                    rec0030[10] = ParentEquipID;

                    // Booleans are written as -1 for true and 0 for false. The same encoding is
                    // used for the bulk indicator, the spare link's check field and the advice
                    // status.
                    booCheckfieldSE = 0;
                    if (equipment.CheckField)
                    {
                        booCheckfieldSE = -1;
                    }
                    rec0030[11] = booCheckfieldSE.ToString().Trim();

                    // ClassifCode is written only when it is set; a null value leaves the cell
                    // DBNull.
                    if (equipment.ClassifCode != null)
                    {
                        ClassifCode = equipment.ClassifCode.Trim();
                        rec0030[12] = ClassifCode;
                    }

                    // Serial and tag numbers come from the unit, not the equipment, so they are
                    // the only fields in columns 1 to 14 that differ between units of one
                    // equipment; the rest come from the equipment.
                    SerialNumber = equipunit1.SerialNumber.Trim();
                    rec0030[13] = SerialNumber;

                    TAGnumber = equipunit1.TAGNumber.Trim();
                    rec0030[14] = TAGnumber;

                    // The manufacturer's details go to columns 15 to 23 and its supplier code goes
                    // to column 81. An id of 0, or an id not found in dtCompany, leaves those
                    // cells empty.
                    if (equipment.EquipManuf != 0)
                    {
                        dv11 = dtCompany.DefaultView;
                        dv11.RowFilter = "COMPANYID = '" + equipment.EquipManuf + "'";
                        if (dv11.Count > 0)
                        {
                            EquipManCompany = dv11[0]["Name"].ToString().Trim();
                            rec0030[15] = EquipManCompany;
                            EquipAddress1 = dv11[0]["ADDRESS1"].ToString().Trim();
                            rec0030[16] = EquipAddress1;
                            EquipAddress2 = dv11[0]["ADDRESS2"].ToString().Trim();
                            rec0030[17] = EquipAddress2;
                            EquipAddress3 = dv11[0]["ADDRESS3"].ToString().Trim();
                            rec0030[18] = EquipAddress3;
                            EquipFax = dv11[0]["Fax"].ToString().Trim();
                            rec0030[19] = EquipFax;
                            EquipFocalPoint = dv11[0]["FOCALPOINT"].ToString().Trim();
                            rec0030[20] = EquipFocalPoint;
                            EquipCountry = dv11[0]["COUNTRY"].ToString().Trim();
                            rec0030[21] = EquipCountry;
                            EquipPhone = dv11[0]["Phone"].ToString().Trim();
                            rec0030[22] = EquipPhone;
                            EquipEmail = dv11[0]["EMAIL"].ToString().Trim();
                            rec0030[23] = EquipEmail;
                            EquipSupplierCode = dv11[0]["SupplierCode"].ToString().Trim();
                            rec0030[81] = EquipSupplierCode;
                        }
                        dtCompany.DefaultView.RowFilter = String.Empty;
                    }

                    // The abbreviated and full names for the manufacturer's supplier code go to
                    // columns 89 and 90.
                    if (EquipSupplierCode != string.Empty)
                    {
                        DataView dv13 = dtAbbrevSuppl.DefaultView;
                        dv13.RowFilter = "SupplCode = '" + EquipSupplierCode + "'";
                        if (dv13.Count > 0)
                        {
                            EquipAbbrevName = dv13[0]["AbbrevSupplName"].ToString().Trim();
                            rec0030[89] = EquipAbbrevName;
                            EquipFullName = dv13[0]["FullName"].ToString().Trim();
                            rec0030[90] = EquipFullName;
                        }
                        dtAbbrevSuppl.DefaultView.RowFilter = String.Empty;
                    }

                    // The equipment's bulk flag is written to column 80 as -1 or 0.
                    BulkIndicator = 0;
                    if (equipment.BulkIndicator)
                    {
                        BulkIndicator = -1;
                    }
                    rec0030[80] = BulkIndicator;

                    // The serial id goes to column 82 as decimal text. A null ParentID leaves
                    // column 83 DBNull.
                    SerialID = equipunit1.SerialID.ToString().Trim();
                    rec0030[82] = SerialID;

                    if (equipunit1.ParentID.HasValue)
                    {
                        ParentTagId = equipunit1.ParentID.ToString().Trim();
                        rec0030[83] = ParentTagId;
                    }

                    // The bill of materials text goes to column 92 unchanged except for trimming.
                    EquipBoM = equipment.EquipBom.Trim();
                    rec0030[92] = EquipBoM;

                    // The object type code and its text come from dtObjectType and go to columns
                    // 93 and 94.
                    if (!string.IsNullOrEmpty(equipment.ObjectType))
                    {
                        dv12 = dtObjectType.DefaultView;
                        dv12.RowFilter = "ObjType = '" + equipment.ObjectType + "'";
                        if (dv12.Count > 0)
                        {
                            ObjType = dv12[0]["ObjType"].ToString().Trim();
                            rec0030[93] = ObjType;
                            ObjText = dv12[0]["ObjText"].ToString().Trim();
                            rec0030[94] = ObjText;
                        }
                        dtObjectType.DefaultView.RowFilter = string.Empty;
                    }

                    // rec31 keeps the finished equipment and unit row. Each spare part row starts
                    // as a copy of its ItemArray, so the equipment columns repeat on every spare
                    // row, while one part's spare columns never reach the next part's row.
                    DataRow rec31 = rec0030;
                    if (equipment.Spareparts != null)
                    {
                        foreach (SP splistunit in equipment.Spareparts)
                        {
                            rec0030 = dtExport.NewRow();
                            rec0030.ItemArray = rec31.ItemArray;

                            // The number of parts per unit, the drawing number and the position
                            // number come from the spare part's SpareSpirEquips object rather than
                            // from SpareParts.
                            NoPartEquip = splistunit.SpareSpirEquips.NoPartsEquip.ToString().Trim();
                            rec0030[24] = NoPartEquip;
                            DrawNo = splistunit.SpareSpirEquips.DrawNo.Trim();
                            // Drawing numbers longer than 30 characters and position numbers
                            // longer than 7 are cut to that length. For example, the
                            // nine-character position number A12345678 becomes A123456.
                            if (DrawNo.Length > 30)
                            {
                                rec0030[25] = DrawNo.Substring(0, 30);
                            }
                            else
                            {
                                rec0030[25] = DrawNo;
                            }
                            PosNo = splistunit.SpareSpirEquips.PosNo.Trim();
                            if (PosNo.Length > 7)
                            {
                                rec0030[26] = PosNo.Substring(0, 7);
                            }
                            else
                            {
                                rec0030[26] = PosNo;
                            }

                            CheckfieldSSE = 0;
                            if (splistunit.SpareSpirEquips.CheckField)
                            {
                                CheckfieldSSE = -1;
                            }
                            rec0030[27] = CheckfieldSSE;

                            SpareDescrip = splistunit.SpareParts.SpareDescr.Trim();
                            rec0030[28] = SpareDescrip;

                            Manufact = splistunit.SpareParts.Manufact.Trim();
                            rec0030[29] = Manufact;
                            ManufactOrderNo = splistunit.SpareParts.ManuFactOrderNo.Trim();
                            rec0030[30] = ManufactOrderNo;

                            // MinimalStock is nullable, and a null value leaves column 31 DBNull.
                            // ActualStock is always written.
                            if (splistunit.SpareParts.MinimalStock != null)
                            {
                                MinimalStock = splistunit.SpareParts.MinimalStock;
                                rec0030[31] = MinimalStock.ToString().Trim();
                            }
                            // Stock, article number, dimension, hazardous, shelf life and the two
                            // user fields are copied as trimmed text into columns 32 to 38.
                            ActualStock = splistunit.SpareParts.ActualStock;
                            rec0030[32] = ActualStock.ToString().Trim();

                            AdvArtNo = splistunit.SpareParts.AdvArtNo.Trim();
                            rec0030[33] = AdvArtNo;
                            Dimension = splistunit.SpareParts.Dimension.Trim();
                            rec0030[34] = Dimension;


                            Hazardous = splistunit.SpareParts.Hazardous.Trim();
                            rec0030[35] = Hazardous;
                            ShelfLife = splistunit.SpareParts.ShelfLife.Trim();
                            rec0030[36] = ShelfLife;
                            UserDef1 = splistunit.SpareParts.Userdef1.Trim();
                            rec0030[37] = UserDef1;
                            UserDef2 = splistunit.SpareParts.Userdef2.Trim();
                            rec0030[38] = UserDef2;

                            // The raw type indicator, material and measure codes are written here.
                            // Descriptions for the first two are looked up further down.
                            TypeIndID = splistunit.SpareParts.TypeIndicator.Trim();
                            rec0030[39] = TypeIndID;
                            MaterialID = splistunit.SpareParts.Material.Trim();
                            rec0030[40] = MaterialID;
                            MeasureCode = splistunit.SpareParts.Measure.Trim();
                            rec0030[41] = MeasureCode;

                            Currency = splistunit.SpareSupplier.Currency.Trim();
                            // With ChangeCurrency set, CurrencyConvertPrice converts the price to
                            // the new currency; it is then multiplied by 1000 and by the
                            // adjustment factor and rounded to two decimals. Otherwise only the
                            // 1000 and adjustment factors apply, with no rounding. A price of 2.5
                            // with a 10 percent adjustment and no currency change is written as
                            // 2750.
                            if (ChangeCurrency)
                            {
                                rec0030[48] = newCurrency;
                                SupplPrice = baseTablesBus.CurrencyConvertPrice(Currency, newCurrency, splistunit.SpareSupplier.SupplPrice) * 1000 * (1 + dblAdjustment / 100);
                                rec0030[42] = Math.Round(SupplPrice, 2);
                            }
                            else
                            {
                                rec0030[48] = Currency;
                                SupplPrice = splistunit.SpareSupplier.SupplPrice * 1000 * (1 + dblAdjustment / 100);
                                rec0030[42] = SupplPrice;
                            }

                            SupplOrderNumb = splistunit.SpareSupplier.SupplOrderNumb.Trim();
                            rec0030[43] = SupplOrderNumb;
                            SupplSpareID = splistunit.SpareSupplier.SupplSpareID.Trim();
                            rec0030[44] = SupplSpareID;
                            SupplDelivTime = splistunit.SpareSupplier.SupplDelivTime.Trim();
                            rec0030[45] = SupplDelivTime;
                            // LeadTime is the delivery time in days. Days keeps the number, Weeks
                            // multiplies it by 7, and any other type, months included, multiplies
                            // it by 30, so 3 weeks gives 21. A delivery time that is empty or not
                            // a whole number makes Convert.ToInt32 throw, and ConvertToDataTable
                            // then reports the SPIR as failed.
                            if (splistunit.SpareSupplier.LeadTimeType.Trim() == "Days")
                            {
                                LeadTime = Convert.ToInt32(SupplDelivTime);
                            }
                            else if (splistunit.SpareSupplier.LeadTimeType.Trim() == "Weeks")
                            {
                                LeadTime = Convert.ToInt32(SupplDelivTime) * 7;
                            }
                            else
                            {
                                LeadTime = Convert.ToInt32(SupplDelivTime) * 30;
                            }
                            rec0030[46] = LeadTime;
                            LeadTimeType = splistunit.SpareSupplier.LeadTimeType.Trim();
                            rec0030[47] = LeadTimeType;

                            // The supply date uses the same literal-slash format as the submit
                            // date in Rec0020. A null date leaves column 49 DBNull.
                            if (splistunit.SpareSupplier.SupplDate != null)
                            {
                                SupplDate = String.Format("{0:yyyy'/'MM'/'dd}", splistunit.SpareSupplier.SupplDate);
                                rec0030[49] = SupplDate;
                            }

                            // The spare supplier company's details fill columns 50 to 58, and its
                            // supplier code goes to column 77. That code then drives the
                            // abbreviation lookup for columns 85 and 86.
                            if (splistunit.SpareSupplier.CompanyID != 0)
                            {
                                dv1 = dtCompany.DefaultView;
                                dv1.RowFilter = "COMPANYID = '" + splistunit.SpareSupplier.CompanyID + "'";
                                if (dv1.Count > 0)
                                {
                                    SpareSupCompany = dv1[0]["Name"].ToString().Trim();
                                    rec0030[50] = SpareSupCompany;
                                    SpareSupAddress1 = dv1[0]["ADDRESS1"].ToString().Trim();
                                    rec0030[51] = SpareSupAddress1;
                                    SpareSupAddress2 = dv1[0]["ADDRESS2"].ToString().Trim();
                                    rec0030[52] = SpareSupAddress2;
                                    SpareSupAddress3 = dv1[0]["ADDRESS3"].ToString().Trim();
                                    rec0030[53] = SpareSupAddress3;
                                    SpareSupFax = dv1[0]["Fax"].ToString().Trim();
                                    rec0030[54] = SpareSupFax;
                                    SpareSupFocalPoint = dv1[0]["FOCALPOINT"].ToString().Trim();
                                    rec0030[55] = SpareSupFocalPoint;
                                    SpareSupCountry = dv1[0]["COUNTRY"].ToString().Trim();
                                    rec0030[56] = SpareSupCountry;
                                    SpareSupPhone = dv1[0]["Phone"].ToString().Trim();
                                    rec0030[57] = SpareSupPhone;
                                    SpareSupEmail = dv1[0]["EMAIL"].ToString().Trim();
                                    rec0030[58] = SpareSupEmail;
                                    SupplCodeEqptMfr = dv1[0]["SupplierCode"].ToString().Trim();
                                    rec0030[77] = SupplCodeEqptMfr;
                                }
                                dtCompany.DefaultView.RowFilter = String.Empty;
                            }

                            // The supplier advice values go to columns 59 to 61 and the advisor
                            // values to 62 to 64. Columns 98 to 100 later receive the EPC advice
                            // values.
                            SupplCom = splistunit.SpareAdvices.SupplCom.Trim();
                            rec0030[59] = SupplCom;
                            SupplInit = splistunit.SpareAdvices.SupplInit.Trim();
                            rec0030[60] = SupplInit;
                            SupplNorm = splistunit.SpareAdvices.SupplNorm.Trim();
                            rec0030[61] = SupplNorm;
                            // The AdvCom, AdvInit and AdvNorm locals are reassigned from the EPC
                            // fields further down, after their cells here have been written.
                            AdvCom = splistunit.SpareAdvices.AdvCom.Trim();
                            rec0030[62] = AdvCom;
                            AdvInit = splistunit.SpareAdvices.AdvInit.Trim();
                            rec0030[63] = AdvInit;
                            AdvNorm = splistunit.SpareAdvices.AdvNorm.Trim();
                            rec0030[64] = AdvNorm;

                            // OrderQnty is written only when it is set; a null value leaves column
                            // 65 DBNull.
                            if (splistunit.SpareAdvices.OrderQnty != null)
                            {
                                OrderQty = splistunit.SpareAdvices.OrderQnty.ToString().Trim();
                                rec0030[65] = OrderQty;
                            }

                            Status = 0;
                            if (splistunit.SpareAdvices.Status)
                            {
                                Status = -1;
                            }
                            rec0030[66] = Status;

                            // TotalUnits goes to column 67. SPIRItemNo is copied as it is, without
                            // trimming.
                            TotalUnits = splistunit.SpareAdvices.TotalUnits;
                            rec0030[67] = TotalUnits;
                            SpirItemNo = splistunit.SpareAdvices.SPIRItemNo;
                            rec0030[68] = SpirItemNo;
                            if (splistunit.SpareAdvices.Ordered != null)
                            {
                                DateOrdered = String.Format("{0:yyyy'/'MM'/'dd}", splistunit.SpareAdvices.Ordered);
                                rec0030[69] = DateOrdered;
                            }

                            // A null PartIndic leaves column 70 DBNull.
                            if (splistunit.SpareSpirEquips.PartIndic != null)
                            {
                                PartIndicator = splistunit.SpareSpirEquips.PartIndic.Trim();
                                rec0030[70] = PartIndicator;
                            }
                            // The material group description from dtMaterial goes to column 71,
                            // and the type indicator description from dtTypeIndic goes to column
                            // 72. Both are looked up only for non-empty codes.
                            if (MaterialID != string.Empty)
                            {
                                dv1 = dtMaterial.DefaultView;
                                dv1.RowFilter = "groupcode = '" + MaterialID + "'";
                                if (dv1.Count > 0)
                                {
                                    MaterialGrpDesc = dv1[0]["description"].ToString().Trim();
                                    rec0030[71] = MaterialGrpDesc;
                                }
                                dtMaterial.DefaultView.RowFilter = String.Empty;
                            }

                            if (TypeIndID != string.Empty)
                            {
                                DataView dv2 = dtTypeIndic.DefaultView;
                                dv2.RowFilter = "index = '" + TypeIndID + "'";
                                if (dv2.Count > 0)
                                {
                                    TypeIndicatorDesc = dv2[0]["description"].ToString().Trim();
                                    rec0030[72] = TypeIndicatorDesc;
                                }
                                dtTypeIndic.DefaultView.RowFilter = String.Empty;
                            }

                            // Material text and the three document links from the spare part's
                            // SpareSpirEquips object go to columns 73 to 76.
                            SparePartMaterial = splistunit.SpareParts.SparepartMaterial.Trim();
                            rec0030[73] = SparePartMaterial;
                            URLManuTechSpec = splistunit.SpareSpirEquips.URLTechSpec.Trim();
                            rec0030[74] = URLManuTechSpec;
                            URLEquipManuDrawning = splistunit.SpareSpirEquips.URLManufDraw.Trim();
                            rec0030[75] = URLEquipManuDrawning;
                            URLManuTechManual = splistunit.SpareSpirEquips.URLTechManual.Trim();
                            rec0030[76] = URLManuTechManual;

                            // The original manufacturer is matched by company name. Single quotes
                            // are doubled because the name sits inside a quoted RowFilter literal,
                            // so A'B is searched as 'A''B'. The supplier code found goes to column
                            // 78 and feeds the lookup for columns 87 and 88.
                            if (Manufact != string.Empty)
                            {
                                DataView dv10 = dtOrigSpareManuf.DefaultView;
                                dv10.RowFilter = "CompanyName = '" + Manufact.Replace("'", "''") + "'";
                                if (dv10.Count > 0)
                                {
                                    SupplCodeOrigEqptMfr = dv10[0]["SupplierCode"].ToString().Trim();
                                    rec0030[78] = SupplCodeOrigEqptMfr;
                                }
                                dtOrigSpareManuf.DefaultView.RowFilter = String.Empty;
                            }

                            // A null EmergencyStock leaves column 79 DBNull.
                            if (splistunit.SpareParts.EmergencyStock != null)
                            {
                                EmergencyStock = splistunit.SpareParts.EmergencyStock.ToString().Trim();
                                rec0030[79] = EmergencyStock;
                            }

                            // The classification description from dtClassif goes to column 84.
                            if (ClassifCode != string.Empty)
                            {
                                DataView dv13 = dtClassif.DefaultView;
                                dv13.RowFilter = "CLASSIFCODE = '" + ClassifCode + "'";
                                if (dv13.Count > 0)
                                {
                                    ClassifDesc = dv13[0]["CLASSIFDESCR"].ToString().Trim();
                                    rec0030[84] = ClassifDesc;
                                }
                                dtClassif.DefaultView.RowFilter = String.Empty;
                            }

                            // The spare supplier's code, taken from the company lookup above,
                            // gives the abbreviated and full names in columns 85 and 86.
                            if (SupplCodeEqptMfr != string.Empty)
                            {
                                DataView dv13 = dtAbbrevSuppl.DefaultView;
                                dv13.RowFilter = "SupplCode = '" + SupplCodeEqptMfr + "'";
                                if (dv13.Count > 0)
                                {
                                    CAbbrevName = dv13[0]["AbbrevSupplName"].ToString().Trim();
                                    rec0030[85] = CAbbrevName;
                                    CFullName = dv13[0]["FullName"].ToString().Trim();
                                    rec0030[86] = CFullName;
                                }
                                dtAbbrevSuppl.DefaultView.RowFilter = String.Empty;
                            }

                            if (SupplCodeOrigEqptMfr != string.Empty)
                            {
                                DataView dv13 = dtAbbrevSuppl.DefaultView;
                                dv13.RowFilter = "SupplCode = '" + SupplCodeOrigEqptMfr + "'";
                                if (dv13.Count > 0)
                                {
                                    OAbbrevName = dv13[0]["AbbrevSupplName"].ToString().Trim();
                                    rec0030[87] = OAbbrevName;
                                    OFullName = dv13[0]["FullName"].ToString().Trim();
                                    rec0030[88] = OFullName;
                                }
                                dtAbbrevSuppl.DefaultView.RowFilter = String.Empty;
                            }

                            // Fills the columns that GetMapping lists as SAPMMArtNo, EPCArtNo,
                            // EPCComm, EPCInit and EPCNorm. Leading zeros are stripped from the
                            // article number, and the supplier spare id and advice locals are
                            // reused for the EPC values after their own columns were already
                            // written.
                            SAPMMArtNo = sparepartbus.RemoveLeadingZerosFromString(splistunit.SpareParts.SAPMMArtNo.Trim());
                            SupplSpareID = splistunit.SpareSupplier.EPCArtNo.Trim();
                            AdvCom = splistunit.SpareAdvices.EPCCom.Trim();
                            AdvInit = splistunit.SpareAdvices.EPCInit.Trim();
                            AdvNorm = splistunit.SpareAdvices.EPCNorm.Trim();
                            // Column 95 has an empty name in GetMapping and is always written as
                            // an empty string.
                            rec0030[95] = string.Empty;
                            rec0030[96] = SAPMMArtNo;
                            rec0030[97] = SupplSpareID;
                            rec0030[98] = AdvCom;
                            rec0030[99] = AdvInit;
                            rec0030[100] = AdvNorm;

                            // The article description is loaded on demand from the database.
                            // Column 91 receives its truncated text and column 101 its bulk
                            // description flag.
                            splistunit.SpareAdvices.SAPMMDescription.LazyLoadFromDb(theDataBase);
                            rec0030[91] = splistunit.SpareAdvices.SAPMMDescription.TruncatedDescription;
                            rec0030[101] = splistunit.SpareAdvices.SAPMMDescription.HasMainBulkDescription;
                            dtExport.Rows.Add(rec0030);
                        }
                        // continue skips adding the bare equipment row, so that row is only
                        // written when Spareparts is null.
                        continue;
                    }
                    dtExport.Rows.Add(rec0030);
                }


                // The recursion handles sub-equipment at any depth, and its rows come after every
                // row of the parent equipment.
                if (equipment.SubEquipment != null)
                {
                    Rec0030(ref dtExport ,equipment.SubEquipment);
                }
            }
        }
        #region "Export XML Advisor"
        /// <summary>
        /// Maps the Import Scheme
        /// </summary>
        internal static System.Collections.Hashtable GetMapping(string VariableName)
        {
            // Builds a map from 0030 column index to field name for indexes 1 to 100, following
            // the cells that Rec0030 writes. Column 0 holds the record code and column 101 the
            // bulk description flag, and neither is listed. A new Hashtable is built on every
            // call.
            System.Collections.Hashtable rc = new System.Collections.Hashtable();
            // Keys are boxed ints, so lookups must use an int key; the string "1" finds nothing.
            rc.Add(1, "Equipno");
            rc.Add(2, "EquipOrderRef");
            rc.Add(3, "NumberUnits");
            rc.Add(4, "EquipType");
            rc.Add(5, "EquipModel");
            rc.Add(6, "UnitNo");
            rc.Add(7, "PenaltyCost");
            rc.Add(8, "PathToDoc");
            rc.Add(9, "SpirEquipId");
            rc.Add(10, "ParentEquipId");
            rc.Add(11, "booCheckfieldSE");
            rc.Add(12, "ClassifCode");
            rc.Add(13, "SerialNumber");
            rc.Add(14, "TAGnumber");
            rc.Add(15, "EquipManCompany");
            rc.Add(16, "EquipAddress1");
            rc.Add(17, "EquipAddress2");
            rc.Add(18, "EquipAddress3");
            rc.Add(19, "EquipFax");
            rc.Add(20, "EquipFocalPoint");
            rc.Add(21, "EquipCountry");
            rc.Add(22, "EquipPhone");
            rc.Add(23, "EquipEmail");
            rc.Add(24, "NoPartEquip");
            rc.Add(25, "DrawNo");
            rc.Add(26, "PosNo");
            rc.Add(27, "CheckfieldSSE");
            rc.Add(28, "SpareDescrip");
            rc.Add(29, "Manufact");
            rc.Add(30, "ManufactOrderNo");
            rc.Add(31, "MinimalStock");
            rc.Add(32, "ActualStock");
            rc.Add(33, "AdvArtNo");
            rc.Add(34, "Dimension");
            rc.Add(35, "Hazardous");
            rc.Add(36, "ShelfLife");
            rc.Add(37, "UserDef1");
            rc.Add(38, "UserDef2");
            rc.Add(39, "TypeIndID");
            rc.Add(40, "MaterialID");
            rc.Add(41, "MeasureCode");
            rc.Add(42, "SupplPrice");
            rc.Add(43, "SupplOrderNumb");
            rc.Add(44, "SupplSpareID");
            rc.Add(45, "SupplDelivTime");
            rc.Add(46, "LeadTime");
            rc.Add(47, "LeadTimeType");
            rc.Add(48, "Currency");
            rc.Add(49, "SupplDate");
            rc.Add(50, "SpareSupCompany");
            rc.Add(51, "SpareSupAddress1");
            rc.Add(52, "SpareSupAddress2");
            rc.Add(53, "SpareSupAddress3");
            rc.Add(54, "SpareSupFax");
            rc.Add(55, "SpareSupFocalPoint");
            rc.Add(56, "SpareSupCountry");
            rc.Add(57, "SpareSupPhone");
            rc.Add(58, "SpareSupEmail");
            rc.Add(59, "SupplCom");
            rc.Add(60, "SupplInit");
            rc.Add(61, "SupplNorm");
            rc.Add(62, "AdvCom");
            rc.Add(63, "AdvInit");
            rc.Add(64, "AdvNorm");
            rc.Add(65, "OrderQty");
            rc.Add(66, "Status");
            rc.Add(67, "TotalUnits");
            rc.Add(68, "SpirItemNo");
            rc.Add(69, "DateOrdered");
            rc.Add(70, "PartIndicator");
            rc.Add(71, "MaterialGrpDesc");
            rc.Add(72, "TypeIndicatorDesc");
            rc.Add(73, "SparePartMaterial");
            rc.Add(74, "URLManuTechSpec");
            rc.Add(75, "URLEquipManuDrawning");
            rc.Add(76, "URLManuTechManual");
            rc.Add(77, "SupplCodeEqptMfr");
            rc.Add(78, "SupplCodeOrigEqptMfr");
            rc.Add(79, "EmergencyStock");
            rc.Add(80, "BulkIndicator");
            rc.Add(81, "EquipSupplierCode");
            rc.Add(82, "SerialID");
            rc.Add(83, "ParentTagId");
            rc.Add(84, "ClassifDesc");
            rc.Add(85, "CAbbrevName");
            rc.Add(86, "CFullName");
            rc.Add(87, "OAbbrevName");
            rc.Add(88, "OFullName");
            rc.Add(89, "EquipAbbrevName");
            rc.Add(90, "EquipFullName");
            rc.Add(91, "SparePartDescr");
            rc.Add(92, "EquipBoM");
            rc.Add(93, "ObjType");
            rc.Add(94, "ObjText");
            // Index 95 maps to an empty name, matching the empty string that Rec0030 writes there.
            rc.Add(95, "");
            rc.Add(96, "SAPMMArtNo");
            rc.Add(97, "EPCArtNo");
            rc.Add(98, "EPCComm");
            rc.Add(99, "EPCInit");
            rc.Add(100, "EPCNorm");
            return rc;
        }

        /// <summary>
        /// Exports a list of spirs to an XML file
        /// </summary>
        /// <param name="path">The location where the file will be saved to</param>
        /// <param name="spirIds">An array of integer pointing to the spir ids of the spirs to be exported</param>
        /// <param name="project">The project which the spirs must be exported</param>
        /// <param name="changecurrency">if currency will be changed or not for the export</param>
        /// <param name="currency">if currency changed, which currency to use</param>
        /// <param name="reason">The comment / reason for the export</param>
        /// <param name="priceAdjustment">percentage by which to increase / decrease prices</param>
        public string ExpAdvisorXML(string path, int[] spirIds, Project project, bool changecurrency, string currency, string reason, double priceAdjustment, bool checkData)
        {
            string Plant = string.Empty;
            string Plant_No = string.Empty;
            // Counts article number warnings for the success message, as in ExpAdvisor.
            int ContCertified = 0;

            // These are the same option fields as in ExpAdvisor. PreProcessXMLSPIR reads
            // ChangeCurrency, newCurrency and dblAdjustment while it rewrites spare part prices.
            proj = project;
            ChangeCurrency = changecurrency;
            newCurrency = currency;
            dblAdjustment = priceAdjustment;
            Reason = reason;
            // expspir collects every SPIR together with the lookup rows they reference, and it is
            // the single object serialized to path at the end.
            ExportSpir expspir = new ExportSpir();

            if (File.Exists(path + ".log"))
            {
                File.Delete(path + ".log");
            }
            
            // As in ExpAdvisor, any existing log at this path is deleted first and a new one is
            // opened.
            ActiveLog = new FileLogger(path + ".log");
            string message = (spirIds.Length > 1) ? "Export Multiple Advisor SPIR" : "Export Advisor SPIR";
            ActiveLog.LogMessage(message);

            // BoolAdvisor and StrRemarks are set once for the whole export. StrRemarks holds the
            // export reason, and the check walk labels it "Reason for export".
            expspir.BoolAdvisor = true;
            expspir.StrRemarks = reason;

            // Tables that start empty are set to null so that the loop below recreates them from
            // the lookup schemas.
            if (expspir.ExpAbbrevSuppl.Rows.Count == 0)
                expspir.ExpAbbrevSuppl = null;
            if (expspir.ExpClassif.Rows.Count == 0)
                expspir.ExpClassif = null;
            if (expspir.ExpCompany.Rows.Count == 0)
                expspir.ExpCompany = null;
            if (expspir.ExpMaterial.Rows.Count == 0)
                expspir.ExpMaterial = null;
            if (expspir.ExpMeasure.Rows.Count == 0)
                expspir.ExpMeasure = null;
            if (expspir.ExpObjectType.Rows.Count == 0)
                expspir.ExpObjectType = null;
            if (expspir.ExpTypeIndic.Rows.Count == 0)
                expspir.ExpTypeIndic = null;
            if (expspir.ExpOrigSpareManuf.Rows.Count == 0)
                expspir.ExpOrigSpareManuf = null;


            foreach (int id in spirIds)
            {
                // Runs the same article number check as ExpAdvisor. Here the SPIR is loaded again
                // for each warning, only to name it in the log line.
                SPList splist = spBus.GetSpirSP(id);
                if (checkData && splist != null && splist.Count != 0)
                {
                    foreach (SP sparep in splist)
                    {
                        string SAPMMCheckMessage = baseTablesBus.CheckSAPMMArticleNumber(sparep.SpareParts.SAPMMArtNo);
                        if (!string.IsNullOrEmpty(SAPMMCheckMessage))
                        {
                            ContCertified++;
                            Equipment equ = equipmentBus.getFullEquipment(sparep.SpareSpirEquips.SpirEquipID);
                            // This overwrites the ExportSpir field. The object that is actually
                            // exported is the separate spir variable loaded below.
                            ExportSpir = spirBus.getFullSpir(id);
                            AddToActiveLog(string.Format("Warning in SPIR :'{0} - {1}' Equipment :'{2} - {3}' SparePart :'{4}'. {5}",
                                ExportSpir.PurchaseOrder, ExportSpir.SpirDescrip, equ.EquipModel, equ.EquipType, sparep.SpareParts.SpareDescr, SAPMMCheckMessage));
                        }
                    }
                }


                // Null tables are recreated with Clone, which copies the lookup table's columns
                // without any rows, so ImportRow in PreProcessXMLSPIR finds matching columns.
                // Tables that already hold rows keep them, so lookup rows accumulate across all
                // SPIRs.
                if (expspir.ExpCompany == null)
                    expspir.ExpCompany = dtCompany.Clone();
                if (expspir.ExpAbbrevSuppl == null)
                    expspir.ExpAbbrevSuppl = dtAbbrevSuppl.Clone();
                if (expspir.ExpClassif == null)
                    expspir.ExpClassif = dtClassif.Clone();
                if (expspir.ExpObjectType == null)
                    expspir.ExpObjectType = dtObjectType.Clone();
                if (expspir.ExpTypeIndic == null)
                    expspir.ExpTypeIndic = dtTypeIndic.Clone();
                if (expspir.ExpMaterial == null)
                    expspir.ExpMaterial = dtMaterial.Clone();
                if (expspir.ExpOrigSpareManuf == null)
                    expspir.ExpOrigSpareManuf = dtOrigSpareManuf.Clone();
                if (expspir.ExpMeasure == null)
                    expspir.ExpMeasure = dtMeasure.Clone();

                ProgressEventArgs progress = new ProgressEventArgs(string.Empty, "Collecting SPIR data", string.Empty, 0, 0, 0, 0, true);
                RaiseProgressEvent(progress);

                // The exported SPIR is loaded fresh here and completed before the lookup rows are
                // collected.
                Spir spir = spirBus.getFullSpir(id);

                progress = new ProgressEventArgs(string.Empty, string.Format("Exporting SPIR: {0} - {1}", spir.PurchaseOrder, spir.SpirDescrip), string.Empty, 0, 0, 0, 0, true);
                RaiseProgressEvent(progress);

                spir = spirBus.FillCompleteSpir(spir);
                // The progress and user role are read by SPIR id and user code, and travel inside
                // the serialized SPIR.
                spir.SpirProgress = baseTablesBus.getProgress(spir.SpirID);
                spir.SpirUserRole = baseTablesBus.GetUserRole(spir.UserCode);

                // Copies the lookup rows this SPIR references into expspir and rewrites its spare
                // part prices in place. Every Exp table must be non-null at this point, which the
                // block above ensures.
                PreProcessXMLSPIR(spir, expspir);

                // After each SPIR, any table that received no row is set back to null. At the end,
                // a table is null in the serialized object when no SPIR referenced any of its
                // rows.
                if (expspir.ExpAbbrevSuppl.Rows.Count == 0)
                    expspir.ExpAbbrevSuppl = null;
                if (expspir.ExpClassif.Rows.Count == 0)
                    expspir.ExpClassif = null;
                if (expspir.ExpCompany.Rows.Count == 0)
                    expspir.ExpCompany = null;
                if (expspir.ExpMaterial.Rows.Count == 0)
                    expspir.ExpMaterial = null;
                if (expspir.ExpMeasure.Rows.Count == 0)
                    expspir.ExpMeasure = null;
                if (expspir.ExpObjectType.Rows.Count == 0)
                    expspir.ExpObjectType = null;
                if (expspir.ExpTypeIndic.Rows.Count == 0)
                    expspir.ExpTypeIndic = null;
                if (expspir.ExpOrigSpareManuf.Rows.Count == 0)
                    expspir.ExpOrigSpareManuf = null;


                // The plant data come from the first HistSpir row for the SPIR, searched in a copy
                // as in Rec0010.
                DataView dv = baseTables.HistSpir.Copy().DefaultView;
                dv.RowFilter = "SPIRID = '" + spir.SpirID + "'";
                if (dv.Count != 0)
                {
                    Plant_No = dv[0]["Hist_Plant_No"].ToString().Trim();
                    Plant = dv[0]["Hist_Plant"].ToString().Trim();
                }
                baseTables.HistSpir.Copy().DefaultView.RowFilter = string.Empty;
                spir.StrPlant = Plant;
                spir.StrPlantnumber = Plant_No;
                spir.StrProjectname = proj.ProjectName.Trim();
                spir.StrOperating = proj.Operating.Trim();
                // LastRevision is raised by 0.1 in the exported object only, using the same
                // comma-to-dot parse as ExpAdvisor, so "2,0" is exported as "2.1".
                spir.LastRevision = spir.LastRevision.Replace(",", ".");
                spir.LastRevision = Convert.ToString(Convert.ToDouble(spir.LastRevision, CultureInfo.InvariantCulture) + 0.1, CultureInfo.InvariantCulture);
                // The exchange rate follows the same rule as Rec0010: a found currency gives its
                // parsed rate (0 if the text does not parse), and an unknown code gives 1. An
                // empty code leaves DblExchangerate as it was loaded.
                if (ChangeCurrency)
                {
                    spir.StrIsocode = newCurrency;
                    if (newCurrency != string.Empty)
                    {
                        DataView dv5 = dtCurrencies.DefaultView;
                        dv5.RowFilter = "ISOCODE = '" + newCurrency + "'";
                        if (dv5.Count != 0)
                        {
                            double exchrt = 0;
                            double.TryParse(dv5[0]["Exchangerate"].ToString(), out exchrt);
                            spir.DblExchangerate = exchrt;
                        }
                        else
                        {
                            spir.DblExchangerate = 1;
                        }
                        dtCurrencies.DefaultView.RowFilter = string.Empty;
                    }
                }
                else
                {
                    spir.StrIsocode = spir.OrgCurrency.Trim();

                    if (spir.OrgCurrency.Trim() != string.Empty)
                    {
                        DataView dv6 = dtCurrencies.DefaultView;
                        dv6.RowFilter = "ISOCODE = '" + spir.OrgCurrency + "'";
                        if (dv6.Count != 0)
                        {
                            double exchrt = 0;
                            double.TryParse(dv6[0]["Exchangerate"].ToString(), out exchrt);
                            spir.DblExchangerate = exchrt;
                        }
                        else
                        {
                            spir.DblExchangerate = 1;
                        }
                        dtCurrencies.DefaultView.RowFilter = string.Empty;
                    }
                }

                // The completed SPIR, with its rewritten prices, is added to the list that gets
                // serialized.
                expspir.SpirList.Add(spir);
            }

            // The reflection checks run over the whole ExportSpir after every SPIR has been added,
            // and they set the flags tested below.
            if (checkData)
            {
                CheckExportSpirOnInvalidChars(expspir);
            }

            // Unlike the flat export, any raised flag means no file is written at all. The
            // revision save additionally needs checkData, as in ExpAdvisor.
            if (!hasErrorsEmptyMandatoryField && !hasErrorsInvalChar && !hasDuplicateEqPartNo && !hasDuplicateOrigPartNo)
            {
                XMLFunctions.SerializeObject(expspir, path);
                if (checkData)
                {
                    foreach (int spirid in spirIds)
                    {
                        // Reloads the SPIR and raises it by 0.1 again, so the stored revision
                        // matches the one inside the serialized SPIR.
                        this.ExportSpir = spirBus.getFullSpir(spirid);

                        double lr = Convert.ToDouble(ExportSpir.LastRevision.Replace(",", "."), CultureInfo.InvariantCulture);
                        ExportSpir.LastRevision = Convert.ToString(lr + 0.1, CultureInfo.InvariantCulture);
                        // Save errors are discarded, so every remaining SPIR is still attempted
                        // and the final message is still raised.
                        try
                        {
                            spirBus.SaveSpir(ExportSpir);
                        }
                        catch
                        {
                        }
                    }
                }
            }

            ActiveLog.LogMessage((spirIds.Length > 1) ? "Export Multiple Advisor SPIR finished" : "Export Advisor SPIR finished");

            // Message text and icon follow the same rules as ExpAdvisor, with the plural wording
            // chosen from the number of ids.
            if (hasErrorsEmptyMandatoryField || hasErrorsInvalChar || hasDuplicateEqPartNo || hasDuplicateOrigPartNo)
            {
                if (spirIds.Length > 1)
                {
                    message = "Export multiple Advisor SPIRS has not been completed.";
                    if (hasErrorsInvalChar)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIRs contain illegal characters. " + Environment.NewLine + "Please remove these illegal characters to successfully complete the export.";
                    }
                    if (hasErrorsEmptyMandatoryField)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIRs contain empty mandatory fields. " + Environment.NewLine + "Please enter valid entries to successfully complete the export.";
                    }
                    if (hasDuplicateEqPartNo)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIRs contain duplicate equipment manufacturer part numbers. " + Environment.NewLine + "Please merge duplicate spare parts, or change the part numbers to complete the export.";
                    }
                    if (hasDuplicateOrigPartNo)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIRs contain duplicate original manufacturer part numbers." + Environment.NewLine + "Please merge duplicate spare parts, or change the part numbers to complete the export.";
                    }
                }
                else
                {
                    message = "Advisor SPIR has not been exported.";
                    if (hasErrorsInvalChar)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIR contains illegal characters. " + Environment.NewLine + "Please remove these illegal characters to successfully complete the export.";
                    }
                    if (hasErrorsEmptyMandatoryField)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIR contains empty mandatory fields. " + Environment.NewLine + "Please enter valid entries to successfully complete the export.";
                    }
                    if (hasDuplicateEqPartNo)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIR contains duplicate equipment manufacturer part numbers. " + Environment.NewLine + "Please merge duplicate spare parts, or change the part numbers to complete the export.";
                    }
                    if (hasDuplicateOrigPartNo)
                    {
                        WarningMessage += Environment.NewLine + "The selected SPIR contains duplicate original manufacturer part numbers." + Environment.NewLine + "Please merge duplicate spare parts, or change the part numbers to complete the export.";
                    }
                }
            }
            else
            {
                if (spirIds.Length > 1)
                {
                    message = "Export multiple Advisor SPIRS successfully finished.";
                    if (ContCertified > 0)
                    {
                        message += " \n\n" + ContCertified + " Spare part(s) have a SAP MM Article number that is not available in the SAP MM data inventory. \nPlease check the export log for more information.";
                    }
                }
                else
                {
                    message = "Advisor SPIR exported successfully.";
                    if (ContCertified > 0)
                    {
                        message += " \n\n" + ContCertified + " Spare part(s) have a SAP MM Article Number that is not available in the SAP MM data inventory. \nPlease check the export log for more information.";
                    }
                }
            }

            if (hasErrorsEmptyMandatoryField || hasErrorsInvalChar || hasDuplicateEqPartNo || hasDuplicateOrigPartNo)
            {
                DecisionEventArgs dea = new DecisionEventArgs("Export Advisor SPIR", message + WarningMessage, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Warning);
                RaiseDecisionEvent(dea);
            }
            else
            {
                DecisionEventArgs dea = new DecisionEventArgs("Export Advisor SPIR", message + Environment.NewLine + Environment.NewLine + WarningMessage, DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Information);
                RaiseDecisionEvent(dea);
            }
            // Returns the given path whether or not a file was written.
            return path;
        }

        /// <summary>
        /// Walks a Spir, Equipment or SP, chosen by runtime type name, and copies each lookup row
        /// it references from the static tables into the matching expspir table, skipping rows
        /// already there. A Spir recurses into its equipment, and an equipment into its
        /// sub-equipment and spare parts. For spare parts it also rewrites the price and article
        /// number in place. Any Exp table it writes to must be non-null on entry.
        /// </summary>
        private void PreProcessXMLSPIR(object Imp_object, ExportSpir expspir)
        {
            string rowFilter;
            // Only the simple type name is compared, so a derived class with a different name
            // matches no branch and is ignored.
            Type t = Imp_object.GetType();

            if (t.Name == "Spir")
            {
                Spir TheSpir = Imp_object as Spir;
                // CompanyID is numeric, so the id goes into the filter without quotes. The first
                // Select finds the source rows; the second shows whether expspir already holds
                // that company.
                rowFilter = "CompanyID = " + TheSpir.EquipmSuppl;
                DataRow[] dr1 = dtCompany.Select(rowFilter);
                DataRow[] dr2;

                // A null or empty export table counts as having no match, so the first company
                // found for it is imported.
                if (expspir.ExpCompany != null && expspir.ExpCompany.Rows.Count != 0)
                    dr2 = expspir.ExpCompany.Select(rowFilter);
                else
                    dr2 = new DataRow[0];

                // ImportRow copies the source row's values into the export table. Only the first
                // source match is imported.
                if (dr2.Length == 0 && dr1.Length != 0)
                    expspir.ExpCompany.ImportRow(dr1[0]);

                // When the company has a supplier code, its abbreviated supplier row is collected
                // the same way; an empty code skips this lookup.
                if (dr1.Length != 0 && !string.IsNullOrEmpty(dr1[0]["SupplierCode"].ToString()))
                {
                    rowFilter = "SupplCode = '" + dr1[0]["SupplierCode"] + "'";
                    dr1 = dtAbbrevSuppl.Select(rowFilter);
                    if (expspir.ExpAbbrevSuppl != null && expspir.ExpAbbrevSuppl.Rows.Count != 0)
                        dr2 = expspir.ExpAbbrevSuppl.Select(rowFilter);
                    else
                        dr2 = new DataRow[0];

                    if (dr2.Length == 0 && dr1.Length != 0)
                        expspir.ExpAbbrevSuppl.ImportRow(dr1[0]);
                }


                // Each equipment enters the Equipment branch below, which then recurses further
                // down.
                foreach (Equipment Equip in TheSpir.Equipments)
                {
                    PreProcessXMLSPIR(Equip, expspir);
                }
            }
            else if (t.Name == "Equipment")
            {
                Equipment Eqpt = Imp_object as Equipment;

                // The equipment manufacturer's company row and its abbreviation row are collected
                // first, in the same way as the SPIR's supplier.
                rowFilter = "CompanyID = " + Eqpt.EquipManuf;
                DataRow[] dr1 = dtCompany.Select(rowFilter);
                DataRow[] dr2;

                if (expspir.ExpCompany != null && expspir.ExpCompany.Rows.Count != 0)
                    dr2 = expspir.ExpCompany.Select(rowFilter);
                else
                    dr2 = new DataRow[0];

                if (dr2.Length == 0 && dr1.Length != 0)
                    expspir.ExpCompany.ImportRow(dr1[0]);

                if (dr1.Length != 0 && !string.IsNullOrEmpty(dr1[0]["SupplierCode"].ToString()))
                {
                    rowFilter = "SupplCode = '" + dr1[0]["SupplierCode"] + "'";
                    dr1 = dtAbbrevSuppl.Select(rowFilter);
                    dr2 = expspir.ExpAbbrevSuppl.Select(rowFilter);
                    if (dr2.Length == 0 && dr1.Length != 0)
                        expspir.ExpAbbrevSuppl.ImportRow(dr1[0]);
                }

                // The object type and the classification are matched as quoted text and collected
                // only when their codes are non-empty.
                if (!string.IsNullOrEmpty(Eqpt.ObjectType))
                {
                    rowFilter = "ObjType ='" + Eqpt.ObjectType + "'";
                    dr1 = dtObjectType.Select(rowFilter);
                    dr2 = expspir.ExpObjectType.Select(rowFilter);
                    if (dr2.Length == 0 && dr1.Length != 0)
                        expspir.ExpObjectType.ImportRow(dr1[0]);
                }

                // The classification row is imported only if neither the source lookup misses nor
                // the export table already has it.
                if (!string.IsNullOrEmpty(Eqpt.ClassifCode))
                {
                    rowFilter = "CLASSIFCODE ='" + Eqpt.ClassifCode + "'";
                    dr1 = dtClassif.Select(rowFilter);
                    dr2 = expspir.ExpClassif.Select(rowFilter);
                    if (dr2.Length == 0 && dr1.Length != 0)
                        expspir.ExpClassif.ImportRow(dr1[0]);
                }

                // Sub-equipment recurses through this branch. Spare parts go through the SP
                // branch, which also rewrites prices, so each SP object must be visited only once.
                if (Eqpt.SubEquipment != null)
                {
                    foreach (Equipment Equip in Eqpt.SubEquipment)
                    {
                        PreProcessXMLSPIR(Equip, expspir);
                    }
                }

                // A null Spareparts list is skipped, so such equipment contributes only its own
                // lookup rows.
                if (Eqpt.Spareparts != null)
                {
                    foreach (SP sp in Eqpt.Spareparts)
                    {
                        PreProcessXMLSPIR(sp, expspir);
                    }
                }

            }
            else if (t.Name == "SP")
            {
                SP sp = Imp_object as SP;

                // The spare supplier's company row and its abbreviation row are collected as for
                // the SPIR's equipment supplier.
                rowFilter = "CompanyID = " + sp.SpareSupplier.CompanyID;
                DataRow[] dr1 = dtCompany.Select(rowFilter);
                DataRow[] dr2;

                if (expspir.ExpCompany != null && expspir.ExpCompany.Rows.Count != 0)
                    dr2 = expspir.ExpCompany.Select(rowFilter);
                else
                    dr2 = new DataRow[0];

                if (dr2.Length == 0 && dr1.Length != 0)
                    expspir.ExpCompany.ImportRow(dr1[0]);

                if (dr1.Length != 0 && !string.IsNullOrEmpty(dr1[0]["SupplierCode"].ToString()))
                {
                    rowFilter = "SupplCode = '" + dr1[0]["SupplierCode"] + "'";
                    dr1 = dtAbbrevSuppl.Select(rowFilter);
                    dr2 = expspir.ExpAbbrevSuppl.Select(rowFilter);
                    if (dr2.Length == 0 && dr1.Length != 0)
                        expspir.ExpAbbrevSuppl.ImportRow(dr1[0]);
                }

                // Type indicator, material, original manufacturer and measure rows are collected
                // only for non-empty codes.
                if (!string.IsNullOrEmpty(sp.SpareParts.TypeIndicator))
                {
                    rowFilter = "Index ='" + sp.SpareParts.TypeIndicator + "'";
                    dr1 = dtTypeIndic.Select(rowFilter);
                    dr2 = expspir.ExpTypeIndic.Select(rowFilter);
                    if (dr2.Length == 0 && dr1.Length != 0)
                        expspir.ExpTypeIndic.ImportRow(dr1[0]);
                }

                if (!string.IsNullOrEmpty(sp.SpareParts.Material))
                {
                    rowFilter = "GROUPCODE ='" + sp.SpareParts.Material + "'";
                    dr1 = dtMaterial.Select(rowFilter);
                    dr2 = expspir.ExpMaterial.Select(rowFilter);
                    if (dr2.Length == 0 && dr1.Length != 0)
                        expspir.ExpMaterial.ImportRow(dr1[0]);
                }

                if (!string.IsNullOrEmpty(sp.SpareParts.Manufact))
                {
                    // The company name sits inside a quoted filter literal, so single quotes are
                    // doubled before filtering. A matched original manufacturer also pulls in its
                    // abbreviated supplier row.
                    rowFilter = "CompanyName ='" + sp.SpareParts.Manufact.Replace("'", "''") + "'";
                    dr1 = dtOrigSpareManuf.Select(rowFilter);
                    dr2 = expspir.ExpOrigSpareManuf.Select(rowFilter);
                    if (dr2.Length == 0 && dr1.Length != 0)
                        expspir.ExpOrigSpareManuf.ImportRow(dr1[0]);

                    if (dr1.Length != 0 && !string.IsNullOrEmpty(dr1[0]["SupplierCode"].ToString()))
                    {
                        rowFilter = "SupplCode = '" + dr1[0]["SupplierCode"] + "'";
                        dr1 = dtAbbrevSuppl.Select(rowFilter);
                        dr2 = expspir.ExpAbbrevSuppl.Select(rowFilter);
                        if (dr2.Length == 0 && dr1.Length != 0)
                            expspir.ExpAbbrevSuppl.ImportRow(dr1[0]);
                    }
                }

                // The measure row is matched on MEASURECODE; the export's check walk later reports
                // its cells under keys such as expmeasuremeasurecode.
                if (!string.IsNullOrEmpty(sp.SpareParts.Measure))
                {
                    rowFilter = "MEASURECODE ='" + sp.SpareParts.Measure + "'";
                    dr1 = dtMeasure.Select(rowFilter);
                    dr2 = expspir.ExpMeasure.Select(rowFilter);
                    if (dr2.Length == 0 && dr1.Length != 0)
                        expspir.ExpMeasure.ImportRow(dr1[0]);
                }
                // With ChangeCurrency set, the price is converted, multiplied by (1 +
                // dblAdjustment / 100), rounded to two decimals, and given the new currency.
                // Otherwise only the factor is applied, without rounding. No 1000 factor is used
                // here, so 2.5 with a 10 percent adjustment is serialized as about 2.75. A second
                // visit to the same SP would apply the factor twice.
                if (ChangeCurrency)
                {
                    sp.SpareSupplier.SupplPrice = Math.Round(baseTablesBus.CurrencyConvertPrice(sp.SpareSupplier.Currency, newCurrency, sp.SpareSupplier.SupplPrice) * (1 + dblAdjustment / 100), 2);
                    sp.SpareSupplier.Currency = newCurrency;
                }
                else
                {
                    sp.SpareSupplier.SupplPrice = sp.SpareSupplier.SupplPrice * (1 + dblAdjustment / 100);
                }

                // Leading zeros are stripped, as in column 96 of the flat export.
                sp.SpareParts.SAPMMArtNo = sparepartbus.RemoveLeadingZerosFromString(sp.SpareParts.SAPMMArtNo);
            }
        }



        /// <summary>
        /// Checks the data to be exported by using reflection in order to find string properties, 
        /// those strings get checked on invalid characters.
        /// </summary>
        private void CheckExportSpirOnInvalidChars(ExportSpir expspir)
        {
            // Walks every readable public property of ExportSpir and skips those named Error or
            // Item; an indexer shows up to reflection as Item, and GetValue without index
            // arguments would throw on it. Properties are dispatched on the full name of their
            // type: strings are checked directly, while the SPIR list and each DataTable go to
            // their own walkers together with a readable label.
            foreach (PropertyInfo prop in typeof(ExportSpir).GetProperties())
            {
                if (prop.CanRead && prop.Name != "Error" && prop.Name != "Item")
                {
                    if (prop.PropertyType.FullName == "System.String")
                    {
                        if (prop.GetValue(expspir, null) != null)
                        {
                            // Labels only change the log text, and the mandatory key stays the
                            // property name. StrRemarks and StrVersion are therefore checked for
                            // characters, but their lowercase names are not keys in
                            // DicMandatoryFields.
                            if (prop.Name == "StrRemarks")
                            {
                                CheckStringOnInvalidChars(prop.GetValue(expspir, null).ToString(), "Reason for export", prop.Name);
                            }
                            else if (prop.Name == "StrVersion")
                            {
                                CheckStringOnInvalidChars(prop.GetValue(expspir, null).ToString(), "Version number xml file", prop.Name);
                            }
                            else
                            {
                                CheckStringOnInvalidChars(prop.GetValue(expspir, null).ToString(), prop.Name, prop.Name);
                            }
                        }
                    }
                    else if (prop.PropertyType.FullName == "Espir_Properties.SpirList")
                    {
                        // A null SPIR list is skipped, and so is any property whose type name
                        // matches none of these branches.
                        if (prop.GetValue(expspir, null) != null)
                        {
                            CheckSpirListOnInvalidChars(prop.GetValue(expspir, null) as SpirList);
                        }

                    }
                    else if (prop.PropertyType.FullName == "System.Data.DataTable")
                    {
                        if (prop.GetValue(expspir, null) != null)
                        {
                            // Table labels are the names written to the log. The key passed on is
                            // the property name, which CheckDatatableOnInvalidChars extends with
                            // each column name, so ExpMeasure cells can match keys such as
                            // expmeasuremeasurecode.
                            if (prop.Name == "ExpAbbrevSuppl")
                            {
                                CheckDatatableOnInvalidChars(prop.GetValue(expspir, null) as DataTable, "Abbreviated Supplier Names Table", prop.Name);
                            }
                            else if (prop.Name == "ExpClassif")
                            {
                                CheckDatatableOnInvalidChars(prop.GetValue(expspir, null) as DataTable, "Classification Codes Table", prop.Name);
                            }
                            else if (prop.Name == "ExpCompany")
                            {
                                CheckDatatableOnInvalidChars(prop.GetValue(expspir, null) as DataTable, "Suppliers & Manufacturers Table", prop.Name);
                            }
                            else if (prop.Name == "ExpMaterial")
                            {
                                CheckDatatableOnInvalidChars(prop.GetValue(expspir, null) as DataTable, "Material Table", prop.Name);
                            }
                            else if (prop.Name == "ExpMeasure")
                            {
                                CheckDatatableOnInvalidChars(prop.GetValue(expspir, null) as DataTable, "Unit of Measure Table", prop.Name);
                            }
                            else if (prop.Name == "ExpObjectType")
                            {
                                CheckDatatableOnInvalidChars(prop.GetValue(expspir, null) as DataTable, "Object Type Table", prop.Name);
                            }
                            else if (prop.Name == "ExpOrigSpareManuf")
                            {
                                CheckDatatableOnInvalidChars(prop.GetValue(expspir, null) as DataTable, "Original Manufacturer Table", prop.Name);
                            }
                            else if (prop.Name == "ExpTypeIndic")
                            {
                                CheckDatatableOnInvalidChars(prop.GetValue(expspir, null) as DataTable, "Spare Part Indicator Table", prop.Name);
                            }
                            else
                            {
                                CheckDatatableOnInvalidChars(prop.GetValue(expspir, null) as DataTable, prop.Name, prop.Name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// checks the spirs by reflection
        /// </summary>
        private void CheckSpirListOnInvalidChars(SpirList spirlist)
        {
            // Each SPIR gets a description from its purchase order and SPIR description, and that
            // description starts every log line below it. Strings, Int32 values and the equipment
            // list are checked; other property types are ignored.
            string description;
            foreach (Spir spir in spirlist)
            {
                description = "SPIR: " + spir.PurchaseOrder + " - " + spir.SpirDescrip;
                PO_SPIRDescr = spir.PurchaseOrder + " - " + spir.SpirDescrip;
                foreach (PropertyInfo prop in typeof(Spir).GetProperties())
                {
                    if (prop.CanRead && prop.Name != "Error" && prop.Name != "Item")
                    {
                        if (prop.PropertyType.FullName == "System.String")
                        {
                            if (prop.GetValue(spir, null) != null)
                            {
                                CheckStringOnInvalidChars(prop.GetValue(spir, null).ToString(), description, prop.Name);
                            }
                        }
                        else if (prop.PropertyType.FullName == "System.Int32")
                        {
                            if (prop.GetValue(spir, null) != null)
                            {
                                // Int32 properties go to CheckIntOnZeros, which reacts only to the
                                // names EquipmSuppl, EquipManuf and CompanyID. On a SPIR, a zero
                                // EquipmSuppl is reported as the missing Equipment Supplier.
                                CheckIntOnZeros(Convert.ToInt32(prop.GetValue(spir, null)), description, prop.Name);
                            }
                        }
                        else if (prop.PropertyType.FullName == "Espir_Properties.EquipmentList")
                        {
                            if (prop.GetValue(spir, null) != null)
                            {
                                CheckEquipmentOnInvalidChars(prop.GetValue(spir, null) as EquipmentList, description);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// checks the equipments by reflection
        /// </summary>
        private void CheckEquipmentOnInvalidChars(EquipmentList equipmentList, string descr)
        {
            // Adds the model and type to the description, so each log line names the equipment. A
            // nested EquipmentList property recurses with the longer text, so sub-equipment lines
            // carry the whole chain of parent names.
            string description;
            foreach (Equipment equipment in equipmentList)
            {
                description = descr + "; Equipment: " + equipment.EquipModel + " - " + equipment.EquipType;
                foreach (PropertyInfo prop in typeof(Equipment).GetProperties())
                {
                    if (prop.CanRead && prop.Name != "Error" && prop.Name != "Item")
                    {
                        if (prop.PropertyType.FullName == "System.String")
                        {
                            if (prop.GetValue(equipment, null) != null)
                            {
                                CheckStringOnInvalidChars(prop.GetValue(equipment, null).ToString(), description, prop.Name);
                            }
                        }
                        else if (prop.PropertyType.FullName == "System.Int32")
                        {
                            if (prop.GetValue(equipment, null) != null)
                            {
                                // A zero EquipManuf is reported as the missing Equipment
                                // Manufacturer.
                                CheckIntOnZeros(Convert.ToInt32(prop.GetValue(equipment, null)), description, prop.Name);
                            }
                        }
                        else if (prop.PropertyType.FullName == "Espir_Properties.EquipmentList")
                        {
                            if (prop.GetValue(equipment, null) != null)
                            {
                                // Sub-equipment is checked recursively with the same rules, so
                                // mandatory keys such as equipmodel and equiptype apply at every
                                // level.
                                CheckEquipmentOnInvalidChars(prop.GetValue(equipment, null) as EquipmentList, description);
                            }
                        }
                        else if (prop.PropertyType.FullName == "Espir_Properties.EquipmentUnitsList")
                        {
                            if (prop.GetValue(equipment, null) != null)
                            {
                                // Units and spare part lists are handed to their own walkers, with
                                // the equipment description as prefix.
                                CheckUnitOnInvalidChars(prop.GetValue(equipment, null) as EquipmentUnitsList, description);
                            }
                        }
                        else if (prop.PropertyType.FullName == "Espir_Properties.SPList")
                        {
                            if (prop.GetValue(equipment, null) != null)
                            {
                                CheckSPOnInvalidChars(prop.GetValue(equipment, null) as SPList, description);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// checks the sps by reflection
        /// </summary>
        private void CheckSPOnInvalidChars(SPList sPList, string descr)
        {
            // Only the SP's four child objects, chosen by type, are checked; string properties on
            // the SP itself are not examined. The description gains the spare part's description.
            string description;
            foreach (SP sp in sPList)
            {
                description = descr + "; Spare Part: " + sp.SpareParts.SpareDescr;
                foreach (PropertyInfo prop in typeof(SP).GetProperties())
                {
                    if (prop.CanRead && prop.Name != "Error" && prop.Name != "Item")
                    {
                        // Each child object goes to its own walker; a null child is skipped.
                        if (prop.PropertyType.FullName == "Espir_Properties.SpareSpirEquip")
                        {
                            if (prop.GetValue(sp, null) != null)
                            {
                                CheckSpareSpirEquipOnInvalidChars(prop.GetValue(sp, null) as SpareSpirEquip, description);
                            }
                        }
                        else if (prop.PropertyType.FullName == "Espir_Properties.Sparepart")
                        {
                            if (prop.GetValue(sp, null) != null)
                            {
                                CheckSparePartOnInvalidChars(prop.GetValue(sp, null) as Sparepart, description);
                            }
                        }
                        else if (prop.PropertyType.FullName == "Espir_Properties.SpareSupplier")
                        {
                            if (prop.GetValue(sp, null) != null)
                            {
                                CheckSpareSupplOnInvalidChars(prop.GetValue(sp, null) as SpareSupplier, description);
                            }
                        }
                        else if (prop.PropertyType.FullName == "Espir_Properties.SpareAdvice")
                        {
                            if (prop.GetValue(sp, null) != null)
                            {
                                CheckSpareAdviceOnInvalidChars(prop.GetValue(sp, null) as SpareAdvice, description);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// checks the spareadvice by reflection
        /// </summary>
        private void CheckSpareAdviceOnInvalidChars(SpareAdvice spareAdvice, string descr)
        {
            // Checks every string property of the advice and adds the property name to the
            // description. SupplCom, SupplInit and SupplNorm count as mandatory because their
            // lowercase names are keys in the dictionary.
            foreach (PropertyInfo prop in typeof(SpareAdvice).GetProperties())
            {
                if (prop.CanRead && prop.Name != "Error" && prop.Name != "Item")
                {
                    if (prop.PropertyType.FullName == "System.String")
                    {
                        if (prop.GetValue(spareAdvice, null) != null)
                        {
                            CheckStringOnInvalidChars(prop.GetValue(spareAdvice, null).ToString(), descr + "; " + prop.Name, prop.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// checks the sparesupplier by reflection
        /// </summary>
        private void CheckSpareSupplOnInvalidChars(SpareSupplier spareSupplier, string descr)
        {
            // Before checking, LeadTime is recomputed in days from SupplDelivTime: Days as is,
            // Weeks times 7, Months times 30, so 2 months gives 60. Any other type keeps the
            // stored LeadTime, and a conversion error is ignored. The types are compared without
            // trimming. Since this runs only in the check walk, the serialized LeadTime is
            // recomputed only when checkData is set.
            try
            {
                if (spareSupplier.LeadTimeType == "Days")
                {
                    spareSupplier.LeadTime = Convert.ToInt32(spareSupplier.SupplDelivTime);
                }
                else if (spareSupplier.LeadTimeType == "Weeks")
                {
                    spareSupplier.LeadTime = 7 * Convert.ToInt32(spareSupplier.SupplDelivTime);
                }
                else if (spareSupplier.LeadTimeType == "Months")
                {
                    spareSupplier.LeadTime = 30 * Convert.ToInt32(spareSupplier.SupplDelivTime);
                }
            }
            catch
            {
            }
            // Strings are checked for characters and for mandatory keys such as currency,
            // leadtimetype, suppldelivtime and supplordernumb. Int32 properties reach
            // CheckIntOnZeros, where a zero CompanyID is reported as missing.
            foreach (PropertyInfo prop in typeof(SpareSupplier).GetProperties())
            {
                if (prop.CanRead && prop.Name != "Error" && prop.Name != "Item")
                {
                    if (prop.PropertyType.FullName == "System.String")
                    {
                        if (prop.GetValue(spareSupplier, null) != null)
                        {
                            CheckStringOnInvalidChars(prop.GetValue(spareSupplier, null).ToString(), descr + "; " + prop.Name, prop.Name);
                        }
                    }
                    else if (prop.PropertyType.FullName == "System.Int32")
                    {
                        if (prop.GetValue(spareSupplier, null) != null)
                        {
                            CheckIntOnZeros(Convert.ToInt32(prop.GetValue(spareSupplier, null)), descr + "; " + prop.Name, prop.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// checks the spareparts by reflection
        /// </summary>
        private void CheckSparePartOnInvalidChars(Sparepart sparepart, string descr)
        {
            // A spare part with both manufacturer and manufacturer part number blank skips both
            // properties, so neither is reported as an empty mandatory field. If only one of them
            // is blank, that one is still reported. Both values must be non-null for the Trim
            // calls.
            bool isNSpare = false;

            if (sparepart.Manufact.Trim() == string.Empty && sparepart.ManuFactOrderNo.Trim() == string.Empty)
            {
                isNSpare = true;
            }
            foreach (PropertyInfo prop in typeof(Sparepart).GetProperties())
            {
                if (prop.CanRead && prop.Name != "Error" && prop.Name != "Item")
                {
                    if (isNSpare==true && prop.Name == "Manufact") continue;
                    if (isNSpare == true && prop.Name == "ManuFactOrderNo") continue;
                    if (prop.PropertyType.FullName == "System.String")
                    {
                        if (prop.GetValue(sparepart, null) != null)
                        {
                            CheckStringOnInvalidChars(prop.GetValue(sparepart, null).ToString(), descr + "; " + prop.Name, prop.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// checks the sparespirequip by reflection
        /// </summary>
        private void CheckSpareSpirEquipOnInvalidChars(SpareSpirEquip spareSpirEquip, string descr)
        {
            // Checks the string properties of the spare part's SpareSpirEquips object. The keys
            // drawno, posno and nopartsequip are mandatory, but only string-typed properties reach
            // the check.
            foreach (PropertyInfo prop in typeof(SpareSpirEquip).GetProperties())
            {
                if (prop.CanRead && prop.Name != "Error" && prop.Name != "Item")
                {
                    if (prop.PropertyType.FullName == "System.String")
                    {
                        if (prop.GetValue(spareSpirEquip, null) != null)
                        {
                            CheckStringOnInvalidChars(prop.GetValue(spareSpirEquip, null).ToString(), descr + "; " + prop.Name, prop.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// checks the units by reflection
        /// </summary>
        private void CheckUnitOnInvalidChars(EquipmentUnitsList equipmentUnitsList, string descr)
        {
            // Checks every unit's string properties. The description does not name the unit; it
            // only adds the property name after the word Unit.
            foreach (EquipUnit equipmentUnits in equipmentUnitsList)
            {
                foreach (PropertyInfo prop in typeof(EquipUnit).GetProperties())
                {
                    if (prop.CanRead && prop.Name != "Error" && prop.Name != "Item")
                    {
                        if (prop.PropertyType.FullName == "System.String")
                        {
                            if (prop.GetValue(equipmentUnits, null) != null)
                            {
                                CheckStringOnInvalidChars(prop.GetValue(equipmentUnits, null).ToString(), descr + "; Unit " + prop.Name, prop.Name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// checks datatables by reflection (there exists no CanRead like in list objects)
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="pDescription"></param>
        private void CheckDatatableOnInvalidChars(DataTable dataTable, string pDescription, string propertyname)
        {
            // Checks every cell of every row as text; DBNull becomes an empty string and so counts
            // as blank. The key is the property name joined with the column name, so a blank Name
            // cell in ExpCompany is reported as Company Name.
            string temp = string.Empty;
            foreach (DataRow dr in dataTable.Rows)
            {
                foreach (DataColumn dc in dataTable.Columns)
                {
                    temp = dr[dc.ColumnName].ToString();
                    CheckStringOnInvalidChars(temp, pDescription, propertyname + dc.ColumnName);
                }
            }
        }

        /// <summary>
        /// this method performs the checking on illegal chars in strings
        /// </summary>
        /// <param name="pString">the string to be checked</param>
        /// <param name="pDescription">Description of what exactly is being checked before checking</param>
        private void CheckStringOnInvalidChars(string pString, string pDescription, string propertyname)
        {
            // CheckAndReportInvalidChars returns the disallowed characters it found, or an empty
            // string when there are none. Any result sets the flag and logs the characters, the
            // full text and where it was found.
            string temp = BOFunctions.CheckAndReportInvalidChars(pString);
            if (!temp.Equals(string.Empty))
            {
                hasErrorsInvalChar = true;
                AddToActiveLog("Warning, character(s) '" + temp + "' in text '" + pString + "' is not a valid SAP character. In '" + pDescription + "'.");
            }
            // The blank test runs separately from the character test, so one value can raise both
            // flags. A blank value only counts when the lowercased property name is a dictionary
            // key; an empty SupplRef on a SPIR is logged as a missing Supplier Reference.
            if (pString.Trim() == string.Empty)
            {
                if (DicMandatoryFields.ContainsKey(propertyname.ToLower()))
                {
                    hasErrorsEmptyMandatoryField = true;
                    AddToActiveLog("Warning, the following mandatory field has no value:'" + DicMandatoryFields[propertyname.ToLower()].ToString() + "'. In '" + pDescription + "'.");
                }
            }
        }

        /// <summary>
        /// checks if an integer is zero
        /// </summary>
        /// <param name="pInt">the integer to be checked</param>
        /// <param name="pDescription">description of what exactly is being checked</param>
        /// <param name="propertyname">property name of the integer</param>
        private void CheckIntOnZeros(int pInt, string pDescription, string propertyname)
        {
            // Zero is the unset value for these three ids; any other name, or any non-zero value,
            // is ignored. The names lowercase to equipmsuppl, equipmanuf and companyid, which are
            // all dictionary keys, so the label lookup does not throw.
            if (pInt == 0)
            {
                if (propertyname == "EquipmSuppl" || propertyname == "EquipManuf" || propertyname == "CompanyID")
                {
                    hasErrorsEmptyMandatoryField = true;
                    AddToActiveLog("Warning, the following mandatory field has no value:'" + DicMandatoryFields[propertyname.ToLower()].ToString() + "'. In '" + pDescription + "'.");
                }
            }
        }
        #endregion


    }
}
