/*
 * Fills Excel workbook templates (.xlt files in the working directory) with report data through
 * COM interop, then shows and saves the result. Each template marks its fields and its repeating
 * page block ("template") with named ranges; further pages come from copying that block straight
 * below the previous one and shifting range lookups down by its height. The spare-parts report
 * runs from the public toExcel through a per-page overload and a per-part-list overload to a
 * per-row overload, all sharing the currentpage counter that locate uses. The expenditure,
 * progress and requisition reports turn a DataTable into a string grid with toArray, cut it into
 * page-sized chunks with splitArray, and copy a totals row after the data. The plain-table exports
 * build a new workbook directly, and most failures are reported by raising a decision event rather
 * than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Espir_Data;
using Espir_Properties;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace ObmeRex
{
    /// <summary>
    /// One instance holds one Excel application, opened by the constructor and hidden until a
    /// report is ready. The spare-parts fields below (currentpage, dtTagNumbers, DicItemNo, the
    /// currency settings) are not reset at the start of a report, so their values carry over
    /// between reports made with the same instance.
    /// </summary>
    public class ExcelConnector : BaseBus
    {
        /// <summary>
        /// Excel instance used by the spare-parts, expenditure and requisition reports; the
        /// progress report and the three table exports each create their own local Application
        /// instead.
        /// </summary>
        Application oXL;
        /// <summary>
        /// 1-based index of the page block that locate offsets into; nextpage increments it, and
        /// SetSheetNo reads it as the total page count.
        /// </summary>
        int currentpage = 1;

        /// <summary>
        /// The bus objects are static, so all ExcelConnector instances share them.
        /// </summary>
        static BaseTablesBus baseTableBus = new BaseTablesBus();
        static SPBus spBus = new SPBus();
        static EquipmentBus equipmentBus = new EquipmentBus();
        static ProjectBus projectBus = new ProjectBus();

        /// <summary>
        /// Loaded from the database on the first page whose table is still empty, then reused;
        /// equipment rows are matched to tag numbers by SpirEquipID.
        /// </summary>
        DataTable dtTagNumbers = new DataTable();
        /// <summary>
        /// Units per equipment ID for the page being written, cleared at the start of each page;
        /// when an ID repeats, the first value is kept.
        /// </summary>
        Dictionary<double, Int64> DicNrUnits = new Dictionary<double, Int64>();
        /// <summary>
        /// Total returned by the most recent GetTotalSparePartsInSpir call, written to the "tot"
        /// column.
        /// </summary>
        private long NumberOfSpares;
        /// <summary>
        /// Item numbers already written; a later row with the same SPIRItemNo gets "**" in place of
        /// totals and quantities. Entries are only ever added, never removed.
        /// </summary>
        private Dictionary<string, string> DicItemNo = new Dictionary<string, string>();
        DecisionEventArgs Decision;
        /// <summary>
        /// When false, the drawing/position cell of each part shows "-/-".
        /// </summary>
        private bool DrawNo = true;

        /// <summary>
        /// Currency that all part prices are written in; starts as EUR and can be replaced from the
        /// "eur" attribute.
        /// </summary>
        private string strCurrency = "EUR";
        /// <summary>
        /// Percentage added to supplier prices in the supplier build, for example 5 gives a factor
        /// of 1.05.
        /// </summary>
        private double dbladjustment;
        /// <summary>
        /// Forces price conversion in the supplier build even when the supplier's currency already
        /// matches strCurrency.
        /// </summary>
        private bool blnChangeCurrency;

        /// <summary>
        /// Starting Excel here means constructing the class needs Excel installed and launches a
        /// hidden Excel process.
        /// </summary>
        public ExcelConnector()
        {
            oXL = new Application();
            oXL.Visible = false;
        }

        /// <summary>
        /// Builds the spare-parts report: picks the template for the build, fills the header
        /// attributes and logo, writes each page's equipment and parts, numbers the sheets, then
        /// shows Excel and saves. Currency, adjustment and reason are used only outside the Advisor
        /// build; openTemplate throws if the template file is missing.
        /// </summary>
        public void toExcel(ReportDataSetSpareParts data, bool blnDrawNo, string projectCode, string Reason, string Currency, double adjustment, bool ChangeCurrency)
        {
            Workbook oWB;
            if (CurrentBuild.IsAdvisorBuild)
            {
                oWB = openTemplate("AdvDraw.xlt");
            }
            else
            {
                oWB = openTemplate("SupDraw.xlt");
            }

            // The workbook just added from the template is the active one, so its active sheet is
            // the report sheet.
            Worksheet oSheet = (Worksheet)oXL.ActiveSheet;

            DrawNo = blnDrawNo;

            Range range;
            // The currency settings are stored before the attribute loop because the loop's "eur"
            // case reads ChangeCurrency and may overwrite strCurrency.
            if (!CurrentBuild.IsAdvisorBuild)
            {
                Range locRange = this.locate("Reason");
                locRange.Value2 = Reason;
            
                blnChangeCurrency = ChangeCurrency;
                strCurrency = Currency;
                dbladjustment = adjustment;
            }

            // Each attribute key is also the name of a range in the template; locate shifts it to
            // the current page block.
            foreach (string n in data.attributes.Keys)
            {
                if (CurrentBuild.IsAdvisorBuild)
                {
                    range = this.locate(n);
                    if (n == "LastRevision")
                    {
                        // Commas become dots so the invariant parse accepts either decimal mark,
                        // e.g. "2,37" parses as 2.37 before BOFunctions.Floor(…, 1) and N1
                        // formatting. This branch formats with the current culture, so the decimal
                        // mark may differ from the supplier branch.
                        range.Value2 = BOFunctions.Floor(Convert.ToDouble(data.attributes[n].Replace(",", "."), CultureInfo.InvariantCulture), 1).ToString("N1");
                    }
                    else
                    {
                        // In the Advisor build the "eur" attribute sets the currency that every
                        // later price is converted into.
                        if (n == "eur")
                            strCurrency = data.attributes[n];
                        range.Value2 = data.attributes[n];
                    }
                }
                else
                {
                    // The SubmitDateSuppl value itself is not written; its presence puts a fixed
                    // information sentence into the SupplInfo range, and AdvSPIRNo is skipped
                    // entirely in this build.
                    if (n == "SubmitDateSuppl")
                    {
                        range = this.locate("SupplInfo");
                        range.Value2 = "For more information about the electronic version of this E-SPIR form please visit: WWW.SPAREPARTS-FORMS.EXAMPLE";
                    }
                    else if (n != "AdvSPIRNo")
                    {
                        range = this.locate(n);
                        if (n == "LastRevision")
                        {
                            range.Value2 = BOFunctions.Floor(Convert.ToDouble(data.attributes[n].Replace(",", "."), CultureInfo.InvariantCulture), 1).ToString("N1", CultureInfo.InvariantCulture);
                        }
                        else if (n == "eur")
                        {
                            // Unless a currency change was requested, the data set's own currency
                            // replaces the Currency argument; either way the cell shows the
                            // currency the prices will be written in.
                            if (!ChangeCurrency)
                                strCurrency = data.attributes[n];
                            range.Value2 = strCurrency;
                        }
                        else
                        {
                            range.Value2 = data.attributes[n];
                        }
                    }
                }
            }

            // Print date in the current culture's short date format, placed on the current page
            // block.
            range = this.locate("date");
            range.Value2 = DateTime.Now.ToShortDateString();


            Range logorange = this.locate("Logo");

            // The company logo path comes first; the project's LOGO column is only read when that
            // path is null or empty.
            string logopath = projectBus.GetCompanyLogoPath(projectCode);

            if (string.IsNullOrEmpty(logopath))
            {
                DataTable dt = baseTableBus.GetProject(projectCode);
                if (dt != null && dt.Rows.Count > 0)
                {
                    logopath = dt.Rows[0]["LOGO"].ToString();
                }
            }

            // Clears the logo cell and, if a path was found, inserts the picture scaled to fit the
            // cell. Any failure (missing file, COM error) is swallowed and leaves the cell cleared
            // without a picture.
            try
            {
                logorange.ClearContents();
                object missing = System.Reflection.Missing.Value;
                Pictures pics = oSheet.Pictures(missing) as Pictures;
                if (!string.IsNullOrEmpty(logopath))
                {
                    Picture pic = pics.Insert(logopath, missing);
                    double rangeheight = Convert.ToDouble(logorange.Height);
                    double rangewidth = Convert.ToDouble(logorange.Width);

                    double picwidth = pic.Width;
                    double picheight = pic.Height;


                    // portrait
                    if (rangeheight / picheight < rangewidth / picwidth)
                    {
                        pic.Height = rangeheight - 3;
                        pic.Width = picwidth * (rangeheight / picheight) - 3;
                        pic.Left = Convert.ToDouble(logorange.Left) + (rangewidth - pic.Width) / 2 + 2;
                        pic.Top = Convert.ToDouble(logorange.Top) + 2;
                    }
                    // landscape
                    else
                    {
                        pic.Height = picheight * (rangewidth / picwidth) - 3;
                        pic.Width = rangewidth - 3;
                        pic.Top = Convert.ToDouble(logorange.Top) + (rangeheight - pic.Height) / 2 + 2;
                        pic.Left = Convert.ToDouble(logorange.Left) + 2;
                    }
                }
            }
            catch
            {
                //do nothing
            }

            // Each page writes its equipment and parts; the per-page call may itself add pages
            // when there are more than 14 parts.
            for (int i = 0; i < data.pages.Count; i++)
            {
                ReportPageSpareParts p = data.pages[i];
                toExcel(p);

                // The template, equipment and part ranges are looked up before nextpage so they
                // refer to the page just written; shifting them by one block height then lands on
                // the new copy, whose tables are cleared so the previous page's values do not
                // remain.
                if (i < data.pages.Count - 1)
                {
                    Range template = locate("template");
                    int templateHeight = template.Rows.Count;

                    Range equipTable = locate("equiptable");
                    Range partTable = locate("parttable");


                    nextpage();

                    equipTable = equipTable.get_Offset(templateHeight);
                    equipTable.Value = string.Empty;
                    partTable = partTable.get_Offset(templateHeight);
                    partTable.Value = string.Empty;


                }
            }
            // Writes "n of total" on every page. The step of 49 rows matches the page blocks only
            // when the template block is 49 rows tall, whereas locate uses the measured height.
            SetSheetNo(49);


            // Excel is made visible before saving, so the user gets the workbook even if SaveAs
            // fails.
            oXL.Visible = true;


            try
            {
                // The E-SPIRreports folder is created under the user's Documents folder; SaveAs
                // itself receives a relative path, with exclusive access mode.
                if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\E-SPIRreports"))
                {
                    Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\E-SPIRreports");
                }
                oWB.SaveAs(@"E-SPIRreports\" + replaceIllegalFileChars(data.name), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Missing.Value);
            }
            catch
            {
                // When saving fails for any reason, the unsaved workbook's window caption still
                // shows the report name.
                oWB.Windows[1].Caption = replaceIllegalFileChars(data.name);
            }
        }

        /// <summary>
        /// Writes each page number beside the total and adds a horizontal page break just below
        /// each sheetno cell. With currentpage 3 and len 49 it writes "  1 of 3" at sheetno, "  2
        /// of 3" 49 rows lower and "  3 of 3" 98 rows lower.
        /// </summary>
        private void SetSheetNo(int len)
        {
            Worksheet oSheet = (Worksheet)oXL.ActiveSheet;

            Range r = oSheet.get_Range("sheetno", "sheetno");
            for (int i = 1; i < currentpage + 1; i++)
            {
                r.Value = "  " + i + " of " + currentpage;
                oSheet.HPageBreaks.Add(r.get_Offset(1));
                r = r.get_Offset(len);
            }
        }

        /// <summary>
        /// Copies the current page's template block to the rows directly below it, then moves
        /// currentpage onto the copy. The copy must happen first, because locate("template")
        /// depends on currentpage.
        /// </summary>
        private void nextpage()
        {
            Worksheet oSheet = (Worksheet)oXL.ActiveSheet;

            Range template = locate("template");

            template.Copy(template.get_Offset(template.Rows.Count));
            currentpage++;
        }

        /// <summary>
        /// Resolves a named range as defined on the first page block and shifts it to the current
        /// page: with a 49-row template and currentpage 3 the range moves 98 rows down. Every name
        /// passed in must exist in the template.
        /// </summary>
        private Range locate(string rng)
        {
            Worksheet oSheet = (Worksheet)oXL.ActiveSheet;

            Range template = oSheet.get_Range("template", "template");
            int templateHeight = template.Rows.Count;

            Range range = oSheet.get_Range(rng, rng);
            range = range.get_Offset(templateHeight * (currentpage - 1));

            return range;
        }

        /// <summary>
        /// Writes one report page: equipment rows first, then the page's parts. Equipment number i
        /// selects the numbered cells _ty1, _des1, _tag1 and so on, so the template must define a
        /// set of names for each equipment on a page.
        /// </summary>
        private void toExcel(ReportPageSpareParts data)
        {
            DicNrUnits.Clear();

            if (dtTagNumbers.Rows.Count == 0)
            {
                dtTagNumbers = equipmentBus.GetAllEquipmentSerialnumbers();
            }

            Worksheet oSheet = (Worksheet)oXL.ActiveSheet;

            Range range;
            string crange;
            Int64 nr;
            int i = 1;

            foreach (Equipment e in data.eqlist)
            {
                // A piece of equipment whose ID differs from its parent ID is marked as
                // sub-equipment; top-level rows leave the _ty cell as the template has it.
                if (e.SpirEquipID != e.ParentEquip)
                {
                    crange = "_ty" + i;
                    range = locate(crange);
                    range.Value2 = "subequipment";
                }

                crange = "_des" + i;
                range = locate(crange);
                range.Value2 = e.EquipModel;
                crange = "_mod" + i;
                range = locate(crange);
                range.Value2 = e.EquipType;


          
                // The filter is built by string concatenation on SpirEquipID; only the first
                // matching row's tag is written, and with no match the tag cell keeps its template
                // content.
                DataRow[] rows = dtTagNumbers.Select("SpirEquipID = '" + e.SpirEquipID + "'");

                if (rows.Length != 0)
                {
                    crange = "_tag" + i;
                    range = locate(crange);
                    range.Value2 = rows[0]["TAGNumber"].ToString();
                }
                
                if (CurrentBuild.IsAdvisorBuild)
                {
                    crange = "_cla" + i;
                    range = locate(crange);
                    range.Value2 = e.ClassifCode;
                }
                crange = "_no" + i;
                range = locate(crange);

                // Each equipment row makes its own database call for its unit total.
                nr = equipmentBus.GetTotalNumberOfUnits(e.SpirID, e.SpirEquipID);
                range.Value2 = nr.ToString();

                i++;

                if (!DicNrUnits.ContainsKey(e.SpirEquipID))
                    DicNrUnits.Add(e.SpirEquipID, nr);
            }
            // Parts are written after the equipment, starting on the current page block.
            toExcel(data.spList());
        }

        /// <summary>
        /// Writes the parts in groups of 14 per page, two sheet rows per part. The column ranges
        /// are located once, on the page current at entry, and all later rows are placed by row
        /// offset from them, including on the pages this method adds.
        /// </summary>
        private void toExcel(List<ReportRowSparepart> sprows)
        {
            Dictionary<string, Range> ranges = new Dictionary<string, Range>();

            int i;
            List<string> names;

            // The Advisor template has five extra columns (art, advc, advi, advn, qty); the row
            // writer only touches them in that build.
            if (CurrentBuild.IsAdvisorBuild)
            {
                names = new string[] { "_nr1", "_nr2", "_nr3", "_nr4", "_nr5", "_nr6", "_nr7", "tot", "ino", "des", "pos", "_man1", "_man2", "_par1", "_par2", "art", "uom", "eur", "wks", "manc", "mani", "mann", "advc", "advi", "advn", "qty" }.ToList();
            }
            else
            {
                names = new string[] { "_nr1", "_nr2", "_nr3", "_nr4", "_nr5", "_nr6", "_nr7", "tot", "ino", "des", "pos", "_man1", "_man2", "_par1", "_par2", "uom", "eur", "wks", "manc", "mani", "mann" }.ToList();
            }
            i = 1;
            foreach (string n in names)
            {
                ranges[n] = this.locate(n);
            }

            // Example: 30 parts give groups of 14, 14 and 2, so two extra pages are added.
            List<List<ReportRowSparepart>> splist = splitList(sprows, 14);

            Worksheet oSheet = (Worksheet)oXL.ActiveSheet;

            Range template = locate("template");
            int templateHeight = template.Rows.Count;

            Range partTable = locate("parttable");
            for (int j = 0; j < splist.Count; j++) //j is page#
            {
                List<ReportRowSparepart> list = splist[j];
                foreach (ReportRowSparepart s in list)
                {
                    toExcel(s, ranges, i);
                    // Each part takes two rows, so with 14 parts the offsets run 1, 3, … 27.
                    i += 2;
                }

                if (j < splist.Count - 1)
                {
                    // After a new page is added, the part table is cleared and i jumps to the same
                    // first row one block further down: with a 49-row block, the second group
                    // starts at offset 1+49 = 50 and the third at 99.
                    nextpage();

                    partTable = partTable.get_Offset(templateHeight);
                    partTable.Value = string.Empty;
                    i = 1 + templateHeight * (j + 1);
                }
            }

            // Read without locate, so the vertical page break is placed eight columns right of the
            // first page's sheetno cell whichever page is current.
            Range r = oSheet.get_Range("sheetno", "sheetno");
            oSheet.VPageBreaks.Add(r.get_Offset(0, 8));
        }

        /// <summary>
        /// Writes one part into two sheet rows at the given offset below each column's named range:
        /// the first row carries counts, totals, item number, supplier data and price; the second
        /// carries position, manufacturer and manufacturer order number.
        /// </summary>
        private void toExcel(ReportRowSparepart r, Dictionary<string, Range> ranges, int offset)
        {
            var n1Items = new[] { "_nr1", "_nr2", "_nr3", "_nr4", "_nr5", "_nr6", "_nr7" };

            // There are only seven count columns, so counts can hold at most seven entries; an
            // eighth index would fall outside n1Items.
            for (int i = 0; i < r.counts.Length; i++)
            {
                string n = n1Items[i];
                ranges[n].get_Offset(offset).Value2 = r.counts[i];
            }

            // The first time an item number is seen on this instance, its total and supplier
            // quantities are written; every repeat shows "**" in those columns instead.
            if (!DicItemNo.ContainsKey(r.sparepart.SpareAdvices.SPIRItemNo))
            {
                DicItemNo.Add(r.sparepart.SpareAdvices.SPIRItemNo, r.sparepart.SpareAdvices.SPIRItemNo);

                NumberOfSpares = spBus.GetTotalSparePartsInSpir(r.sparepart.SpareAdvices.SpirID, r.sparepart.SpareAdvices.SparePartID);

                ranges["tot"].get_Offset(offset).Value2 = NumberOfSpares.ToString();
                ranges["manc"].get_Offset(offset).Value2 = r.sparepart.SpareAdvices.SupplCom;
                ranges["mani"].get_Offset(offset).Value2 = r.sparepart.SpareAdvices.SupplInit;
                ranges["mann"].get_Offset(offset).Value2 = r.sparepart.SpareAdvices.SupplNorm;

                if (CurrentBuild.IsAdvisorBuild)
                {
                    // An empty advice value is shown as "0"; a null value is not equal to
                    // string.Empty and so is written as it is.
                    if (r.sparepart.SpareAdvices.AdvCom == string.Empty)
                    {
                        ranges["advc"].get_Offset(offset).Value2 = "0";
                    }
                    else
                    {
                        ranges["advc"].get_Offset(offset).Value2 = r.sparepart.SpareAdvices.AdvCom;
                    }

                    if (r.sparepart.SpareAdvices.AdvInit == string.Empty)
                    {
                        ranges["advi"].get_Offset(offset).Value2 = "0";
                    }
                    else
                    {
                        ranges["advi"].get_Offset(offset).Value2 = r.sparepart.SpareAdvices.AdvInit;
                    }

                    if (r.sparepart.SpareAdvices.AdvNorm == string.Empty)
                    {
                        ranges["advn"].get_Offset(offset).Value2 = "0";
                    }
                    else
                    {
                        ranges["advn"].get_Offset(offset).Value2 = r.sparepart.SpareAdvices.AdvNorm;
                    }

                    // A missing order quantity is written as the number 0, not as text.
                    if (r.sparepart.SpareAdvices.OrderQnty == null)
                    {
                        ranges["qty"].get_Offset(offset).Value2 = 0;
                    }
                    else
                    {
                        ranges["qty"].get_Offset(offset).Value2 = r.sparepart.SpareAdvices.OrderQnty;
                    }
                }
            }
            else
            {
                ranges["tot"].get_Offset(offset).Value2 = "**";
                if (CurrentBuild.IsAdvisorBuild)
                {
                    ranges["advc"].get_Offset(offset).Value2 = "**";
                    ranges["advi"].get_Offset(offset).Value2 = "**";
                    ranges["advn"].get_Offset(offset).Value2 = "**";
                    ranges["qty"].get_Offset(offset).Value2 = "**";
                }
                ranges["manc"].get_Offset(offset).Value2 = "**";
                ranges["mani"].get_Offset(offset).Value2 = "**";
                ranges["mann"].get_Offset(offset).Value2 = "**";
            }

            ranges["ino"].get_Offset(offset).Value2 = r.sparepart.SpareAdvices.SPIRItemNo;
            ranges["des"].get_Offset(offset).Value2 = r.sparepart.SpareParts.SpareDescr;
            // Drawing and position numbers go on the part's second row, joined as "DrawNo/PosNo".
            if (DrawNo)
                ranges["pos"].get_Offset(offset + 1).Value2 = r.sparepart.SpareSpirEquips.DrawNo + "/" + r.sparepart.SpareSpirEquips.PosNo;
            else
                ranges["pos"].get_Offset(offset + 1).Value2 = "-/-";

            // Supplier company name and supplier order number use the first row; manufacturer and
            // its order number use the second.
            ranges["_man1"].get_Offset(offset).Value2 = baseTableBus.getCompanyFullName(r.sparepart.SpareSupplier.CompanyID);
            ranges["_man2"].get_Offset(offset + 1).Value2 = r.sparepart.SpareParts.Manufact;

            ranges["_par1"].get_Offset(offset).Value2 = r.sparepart.SpareSupplier.SupplOrderNumb;
            ranges["_par2"].get_Offset(offset + 1).Value2 = r.sparepart.SpareParts.ManuFactOrderNo;

            if (CurrentBuild.IsAdvisorBuild)
            {
                ranges["art"].get_Offset(offset).Value2 = r.sparepart.SpareParts.AdvArtNo;
                // The SAP material number goes on the second row, one column right of "art", with
                // leading zeros removed: "000123450" becomes "123450".
                ranges["art"].get_Offset(offset + 1, 1).Value2 = r.sparepart.SpareParts.SAPMMArtNo.TrimStart(new char[] { '0' });
            }


            // In the Advisor build a price is converted and rounded to two decimals only when the
            // supplier's currency differs from strCurrency; otherwise the stored price is written
            // unchanged.
            if (CurrentBuild.IsAdvisorBuild)
            {
                if (strCurrency != r.sparepart.SpareSupplier.Currency)
                {
                    ranges["eur"].get_Offset(offset).Value2 = Math.Round(baseTableBus.CurrencyConvertPrice(r.sparepart.SpareSupplier.Currency, strCurrency, r.sparepart.SpareSupplier.SupplPrice), 2);
                }
                else
                {
                    ranges["eur"].get_Offset(offset).Value2 = r.sparepart.SpareSupplier.SupplPrice;
                }
            }
            else
            {
                // In the supplier build the adjustment percentage applies to every price. Example:
                // a price converting to 90 with adjustment 10 gives Round(90*1.1, 2) = 99. The
                // unconverted branch applies the factor without rounding.
                if (blnChangeCurrency || strCurrency != r.sparepart.SpareSupplier.Currency)
                {
                    ranges["eur"].get_Offset(offset).Value2 = Math.Round(baseTableBus.CurrencyConvertPrice(r.sparepart.SpareSupplier.Currency, strCurrency, r.sparepart.SpareSupplier.SupplPrice) * (1 + dbladjustment / 100), 2);

                }
                else
                {
                    ranges["eur"].get_Offset(offset).Value2 = r.sparepart.SpareSupplier.SupplPrice * (1 + dbladjustment / 100);
                }
            }

            ranges["uom"].get_Offset(offset).Value2 = r.sparepart.SpareParts.Measure;

            ranges["wks"].get_Offset(offset).Value2 = r.sparepart.SpareSupplier.SupplDelivTime;
        }

        /// <summary>
        /// Builds one of two expenditure reports from a generic data set. The category text chooses
        /// both the template and how the totals row is placed; for any other category a "could not
        /// be found" event is raised in the switch and a second one in the final else, since the
        /// template path stays empty.
        /// </summary>
        public void ToExcel(string reportCategory, ReportDataSet reportDataSet)
        {
            Workbook oWB = null;
            string sTemplateFile = string.Empty;
            oXL.Visible = false;

            switch (reportCategory)
            {
                //Do not change the switch-cases, 'reportCategory' contains an enum value.
                case "Expenditures_Overview":
                    sTemplateFile = Directory.GetCurrentDirectory() + "\\" + "Expenditures_Overview" + ".xlt";
                    break;
                case "Total_Expenditures_Overview":
                    sTemplateFile = Directory.GetCurrentDirectory() + "\\" + "Total_Expenditures_Overview" + ".xlt";
                    break;
                default:
                    this.Decision = new DecisionEventArgs("E_SPIR next", "The File could not be found", DecisionEventArgs.CYButtons.OK);
                    this.RaiseDecisionEvent(this.Decision);
                    break;
            }
            // The workbook is added from the template path matching the category, so oWB is set
            // whenever this branch runs.
            if (System.IO.File.Exists(sTemplateFile)) // bool check file existence
            {
                switch (reportCategory)
                {
                    case "Expenditures_Overview":
                        oWB = oXL.Workbooks.Add(Directory.GetCurrentDirectory() + "\\" + "Expenditures_Overview" + ".xlt");
                        break;
                    case "Total_Expenditures_Overview":
                        oWB = oXL.Workbooks.Add(Directory.GetCurrentDirectory() + "\\" + "Total_Expenditures_Overview" + ".xlt");
                        break;
                }             
                Worksheet oSheet = (Worksheet)oXL.ActiveSheet;

                // Attribute keys name ranges on the first page block and are written once, before
                // any page is copied, so the copied blocks carry them too.
                foreach (string key in reportDataSet.attributes.Keys)
                {
                    Range range = oSheet.get_Range(key, key);
                    range.Value2 = reportDataSet.attributes[key];
                }

                string[,] newtable = toArray(reportDataSet.datatable);
                

                Range templateRange = oSheet.get_Range("template", "template");
                Range datatableRange = oSheet.get_Range("datatable", "datatable");
                Range sheetno = oSheet.get_Range("sheetno", "sheetno");
                Range totalsRange = oSheet.get_Range("totals", "totals");
                // Only the total overview has a print-date field, filled with the current date and
                // time in the current culture's formats.
                if (reportCategory == "Total_Expenditures_Overview")
                {
                    Range dateRange = oSheet.get_Range("Date", "Date");
                    dateRange[1,1] = String.Format("Date Printed: {0} {1}", System.DateTime.Now.ToShortDateString(), System.DateTime.Now.ToShortTimeString());
                }

                int templateHeight = templateRange.Rows.Count;
                int datatableHeight = datatableRange.Rows.Count;

                // Example: a 20-row data area and 45 data rows give chunks of 20, 20 and 5 rows,
                // the last padded with null rows.
                List<string[,]> chunks = splitArray(newtable, datatableHeight);

                // The totals row needs free space after the data: when the last chunk's last row
                // is filled, a page is added just for totals. With 45 rows and a 20-row area the
                // last row of chunk 3 is null, so there are 3 sheets; with 40 rows there are 2
                // chunks but 3 sheets. An empty table gives no chunks but still 1 sheet.
                int totalSheet;
                if (chunks.Count == 0)
                {
                    totalSheet = 1;
                }
                else
                {
                    totalSheet = chunks.Count;

                    if (chunks[chunks.Count - 1][datatableHeight - 1, 0] != null)
                    {
                        //the last chunk is not empty, so add one extra page
                        totalSheet++;
                    }
                }

                // Each chunk is written cell by cell into the data area of its page block,
                // followed by its sheet number and a page break under the sheetno cell.
                for (int k = 0; k < chunks.Count; k++)
                {
                    string[,] chunk = chunks[k];
                    int width = chunk.GetUpperBound(1) + 1;
                    datatableRange = datatableRange.get_Resize(datatableHeight, width);
                    for (int i = 0; i <= chunk.GetUpperBound(0); i++)
                    {
                        for (int j = 0; j <= chunk.GetUpperBound(1); j++)
                        {
                            datatableRange[i + 1, j + 1] = chunk[i, j];
                        }
                    }
                    sheetno[1, 1] = "Sheet no: " + (k + 1) + " of " + totalSheet;
                    oSheet.HPageBreaks.Add(sheetno.get_Offset(1));
                    // On the last chunk with no extra page, the totals row is copied just above
                    // the sheetno row for the plain overview, or seven rows above it for the total
                    // overview.
                    if (k == chunks.Count - 1 && totalSheet == chunks.Count)
                    {
                        totalsRange = totalsRange.EntireRow;

                        //Do not print an empty row when excel data is empty
                        if (chunks.Count == 0)
                        {
                            continue;
                        }
                        else
                        {
                            switch (reportCategory)
                            {
                                //Do not change the switch-cases, 'reportCategory' contains an enum value.
                                case "Expenditures_Overview":
                                    totalsRange.Copy(sheetno.EntireRow.get_Offset(-1));
                                    break;
                                case "Total_Expenditures_Overview":
                                    totalsRange.Copy(sheetno.EntireRow.get_Offset(-7));
                                    break;
                                default:
                                    break;
                            }
                        }                        
                    }
                    else
                    {
                        // Otherwise the page block is copied downward and all working ranges move
                        // onto the copy; this also happens after a full last chunk, which is how
                        // the empty totals page is created.
                        templateRange.Copy(templateRange.get_Offset(templateHeight));
                        templateRange = templateRange.get_Offset(templateHeight);
                        datatableRange = datatableRange.get_Offset(templateHeight);
                        sheetno = sheetno.get_Offset(templateHeight);
                    }
                }

                // Reached when a totals-only page was added, or when the table was empty. The new
                // page's data area is cleared; with data, the plain overview copies totals three
                // rows below the data area's first row, while the total overview copies nothing
                // here. An empty table ends up as "Sheet no: 1 of 1".
                if (totalSheet != chunks.Count)
                {
                    //The dataset filled the last sheet completely
                    //Copy the Totals at the end of an empty sheet
                    datatableRange.Value2 = string.Empty;
                    totalsRange = totalsRange.EntireRow;
                    if (chunks.Count != 0) //no need to show empty result in excel
                    {
                        switch (reportCategory)
                        {
                            case "Expenditures_Overview":
                                totalsRange.Copy(datatableRange.get_Offset(3).get_Resize(1, 1).EntireRow);
                                break;
                            case "Total_Expenditures_Overview":
                                break; 
                        }
                    }
                        
                    sheetno[1, 1] = "Sheet no: " + totalSheet + " of " + totalSheet;
                }
                switch (reportCategory)
                {
                    case "Expenditures_Overview":
                        oSheet.VPageBreaks.Add(sheetno.get_Offset(0, 1));
                        break;
                    case "Total_Expenditures_Overview":
                        oSheet.VPageBreaks.Add(sheetno.get_Offset(0, 5));
                        break;
                    default:
                        break;
                }


                // By this point totalsRange has been switched to its entire row in every path, so
                // the template's original totals row is deleted after all copies were taken from
                // it.
                totalsRange.Delete(0);

                oXL.Visible = true;

                try
                {
                    if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\E-SPIRreports"))
                    {
                        Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\E-SPIRreports");
                    }
                    oWB.SaveAs(string.Format(@"E-SPIRreports\{0}", replaceIllegalFileChars(reportDataSet.name)), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Missing.Value);
                }
                catch
                {
                    oWB.Windows[1].Caption = replaceIllegalFileChars(reportDataSet.name);
                }
            }
            else
            {
                this.Decision = new DecisionEventArgs("E_SPIR next", string.Concat(reportCategory, ".xlt could not be found."), DecisionEventArgs.CYButtons.OK);
                this.RaiseDecisionEvent(this.Decision);
            }
        }

        /// <summary>
        /// Builds the progress report with its own new Excel instance, not oXL. A missing template
        /// raises a decision event and returns before a workbook is added.
        /// </summary>
        public void toExcel_ProgressReport(ReportDataSet reportDataSet, double? budget, string projectCode)
        {
            Application oXL = new Application();
            Workbook oWB = null;
            string templateFilename = string.Empty;
            templateFilename = Directory.GetCurrentDirectory() + "\\" + "Progress_Report_all_SPIRS" + ".xlt";
            if (!File.Exists(templateFilename))
            {
                this.Decision = new DecisionEventArgs("E-SPIR next", "Progress_Report_all_SPIRS.xlt could not be found.", DecisionEventArgs.CYButtons.OK);
                this.RaiseDecisionEvent(this.Decision);
                return;
            }
            oWB = oXL.Workbooks.Add(templateFilename);

            Worksheet oSheet = (Worksheet)oXL.ActiveSheet;
            foreach (string key in reportDataSet.attributes.Keys)
            {
                Range range = oSheet.get_Range(key, key);
                range.Value2 = reportDataSet.attributes[key];
            }

            string[,] newtable = toArray(reportDataSet.datatable);

            Range templateRange = oSheet.get_Range("template", "template");
            Range datatableRange = oSheet.get_Range("datatable", "datatable");
            Range sheetno = oSheet.get_Range("sheetno", "sheetno");
            Range totalsRange = oSheet.get_Range("totals", "totals");
            Range totalsRange2 = oSheet.get_Range("totals2", "totals2");
            Range reviewinfo = oSheet.get_Range("ReviewInfo", "ReviewInfo");
            Range progress = oSheet.get_Range("Progress", "Progress");
            Range bgt = oSheet.get_Range("budget", "budget");
            Range logorange = oSheet.get_Range("logo", "logo");

            int templateHeight = templateRange.Rows.Count;

            int datatableHeight = datatableRange.Rows.Count;

            // totalSheet starts as the chunk count, so an empty table gives 0 sheets, writes no
            // sheet number and copies no totals.
            List<string[,]> chunks = splitArray(newtable, datatableHeight);
            int totalSheet = chunks.Count;

            // A page for totals is added when the last chunk has data in row datatableHeight-6
            // (0-based), i.e. fewer than five free rows remain: with a 30-row area, 25 or more
            // rows in the last chunk add a page. The data area needs at least six rows for this
            // index.
            if (chunks.Count > 0 && chunks[chunks.Count - 1][datatableHeight - 6, 0] != null)
            {
                //the last chunk is not empty, so add one extra page
                totalSheet++;
            }

            // A null budget converts to an empty string, so the budget cell is only filled when a
            // value is given.
            if (budget.ToString() != string.Empty)
            {
                bgt[1, 1] = budget.ToString();
            }

            string logopath = projectBus.GetCompanyLogoPath(projectCode);

            if (string.IsNullOrEmpty(logopath))
            {
                DataTable dt = baseTableBus.GetProject(projectCode);
                if (dt != null && dt.Rows.Count > 0)
                {
                    logopath = dt.Rows[0]["LOGO"].ToString();
                }
            }

            Picture pic = null;

            for (int k = 0; k < chunks.Count; k++)
            {
                string[,] chunk = chunks[k];
                int width = chunk.GetUpperBound(1) + 1;
                datatableRange = datatableRange.get_Resize(datatableHeight, width);
                for (int i = 0; i <= chunk.GetUpperBound(0); i++)
                {
                    for (int j = 0; j <= chunk.GetUpperBound(1); j++)
                    {
                        datatableRange[i + 1, j + 1] = chunk[i, j];
                    }
                }
                sheetno[1, 1] = "Sheet no: " + (k + 1) + " of " + totalSheet;
                
                // With a budget the "totals" row is used, otherwise "totals2"; either is copied to
                // the row one block height above the current sheetno row.
                if (k == chunks.Count - 1 && totalSheet == chunks.Count)
                {
                    if (budget.ToString() != string.Empty) //If it is a ProgressReport no Budgettable needed for the requirement
                    {
                        totalsRange = totalsRange.EntireRow;
                        totalsRange.Copy(sheetno.EntireRow.get_Offset(-templateHeight));
                    }
                    else
                    {
                        totalsRange2 = totalsRange2.EntireRow;
                        totalsRange2.Copy(sheetno.EntireRow.get_Offset(-templateHeight));
                    }
                }
                else
                {
                    templateRange.Copy(templateRange.get_Offset(templateHeight));

                    templateRange = templateRange.get_Offset(templateHeight);
                    datatableRange = datatableRange.get_Offset(templateHeight);
                    sheetno = sheetno.get_Offset(templateHeight);
                }
            }

            // For the added totals page, its copied data area is cleared before the totals row and
            // the final sheet number are written.
            if (totalSheet != chunks.Count)
            {
                datatableRange.Value2 = string.Empty;
                if (budget.ToString() != string.Empty) //If it is a ProgressReport no Budgettable needed for the requirement
                {
                    totalsRange = totalsRange.EntireRow;
                    totalsRange.Copy(sheetno.EntireRow.get_Offset(-templateHeight));
                }
                else
                {
                    totalsRange2 = totalsRange2.EntireRow;
                    totalsRange2.Copy(sheetno.EntireRow.get_Offset(-templateHeight));
                }
                 

                sheetno[1, 1] = "Sheet no: " + totalSheet + " of " + totalSheet;
            }
            oSheet.VPageBreaks.Add(sheetno.get_Offset(0, 1));
          
            // Both template totals rows are deleted, whichever one was copied.
            totalsRange = totalsRange.EntireRow;
            totalsRange2 = totalsRange2.EntireRow;
            totalsRange.Delete(0);
            totalsRange2.Delete(0);
            
            // Every step from here on, logo, review info and saving, sits in a try whose failures
            // are swallowed without a decision event.
            try
            {
                if (!string.IsNullOrEmpty(logopath))
                {
                    try
                    {
                        logorange.ClearContents();
                        object missing = System.Reflection.Missing.Value;
                        Pictures pics = oSheet.Pictures(missing) as Pictures;

                        pic = pics.Insert(logopath, missing);
                        double rangeheight = Convert.ToDouble(logorange.Height);
                        double rangewidth = Convert.ToDouble(logorange.Width);

                        double picwidth = pic.Width;
                        double picheight = pic.Height;


                        // portrait
                        if (rangeheight / picheight < rangewidth / picwidth)
                        {
                            pic.Height = rangeheight - 3;
                            pic.Width = picwidth * (rangeheight / picheight) - 3;
                            pic.Left = Convert.ToDouble(logorange.Left) + (rangewidth - pic.Width) / 2 + 2;
                            pic.Top = Convert.ToDouble(logorange.Top) + 2;
                        }
                        // landscape
                        else
                        {
                            pic.Height = picheight * (rangewidth / picwidth) - 3;
                            pic.Width = rangewidth - 3;
                            pic.Top = Convert.ToDouble(logorange.Top) + (rangeheight - pic.Height) / 2 + 2;
                            pic.Left = Convert.ToDouble(logorange.Left) +2;
                        }
                    }
                    catch
                    {
                        //do nothing
                    }
                }                  
                // The ReviewInfo range is copied onto the Progress position, and then ReviewInfo's
                // entire row is deleted.
                reviewinfo.Copy(progress.get_Offset(0, 0));
                reviewinfo = reviewinfo.EntireRow;
                reviewinfo.Delete(0);
                if (pic != null)
                {
                    try
                    {
                        pic.Delete();
                    }
                    catch
                    { 
                        //Do nothing
                    }
                }
                oXL.Visible = true;

                try
                {
                    if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\E-SPIRreports"))
                    {
                        Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\E-SPIRreports");
                    }
                    oWB.SaveAs(@"E-SPIRreports\" + replaceIllegalFileChars(reportDataSet.name), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Missing.Value);
                }
                catch
                {
                    oWB.Windows[1].Caption = replaceIllegalFileChars(reportDataSet.name);
                }
            }
            catch
            {
            }                  
        }

        /// <summary>
        /// Adds a new workbook based on the named template in the working directory. Unlike the
        /// public report methods, a missing template throws here instead of raising a decision
        /// event.
        /// </summary>
        private Workbook openTemplate(string template)
        {
            oXL.Visible = false;
            string templateFilename = Directory.GetCurrentDirectory() + "\\" + template;
            if (!File.Exists(templateFilename))
            {
                throw new Exception("Could not find template, processing of Excel report cancelled");
            }

            return oXL.Workbooks.Add(templateFilename);
        }

        /// <summary>
        /// Converts every row to strings, with width taken from the first row; DBNull values become
        /// empty strings. An empty table gives a 0 by 0 array, which splitArray turns into no
        /// chunks.
        /// </summary>
        private string[,] toArray(DataTable datatable)
        {
            DataRow[] rows = datatable.Select();

            string[,] result;
            if (rows.Length == 0)
                result = new string[0, 0];
            else
                result = new string[rows.Length, rows[0].ItemArray.Length];

            for (int i = 0; i < rows.Length; i++)
            {
                object[] rowitems = rows[i].ItemArray;

                for (int j = 0; j < rowitems.Length; j++)
                {
                    result[i, j] = rowitems[j].ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Cuts a row-major grid into chunks of maxrows rows by copying flat element runs;
        /// Array.Copy treats same-rank multidimensional arrays as flat sequences. Example: 45 rows
        /// by 4 columns with maxrows 20 copies 80, 80 and then 20 elements, so the third chunk has
        /// 5 filled rows and 15 rows of nulls. maxrows must be positive; with 0 the copy length is
        /// 0 and index never advances.
        /// </summary>
        private List<string[,]> splitArray(string[,] array, long maxrows)
        {
            List<string[,]> returnvalue = new List<string[,]>();
            int width, height;
            height = array.GetUpperBound(0);
            width = array.GetUpperBound(1) + 1;

            long totallength = maxrows * width;
            long index = 0;

            string[,] chunk;
            while (index < array.Length)
            {
                chunk = new string[maxrows, width];
                if (index + totallength > array.Length)
                    totallength = array.Length - index;
                Array.Copy(array, index, chunk, 0, totallength);
                returnvalue.Add(chunk);
                index += totallength;
            }
            return returnvalue;
        }

        /// <summary>
        /// Example: 30 items with maxlength 14 give ranges 0–13, 14–27 and 28–29; an empty list
        /// gives no groups.
        /// </summary>
        private List<List<ReportRowSparepart>> splitList(List<ReportRowSparepart> splist, int maxlength)
        {
            List<List<ReportRowSparepart>> returnvalue = new List<List<ReportRowSparepart>>();

            for (int i = 0; i < splist.Count; i += maxlength)
            {
                returnvalue.Add(splist.GetRange(i, Math.Min(maxlength, splist.Count - i)));
            }

            return returnvalue;
        }

        /// <summary>
        /// Replaces each character Path.GetInvalidFileNameChars lists with '-', so on Windows
        /// "A/B:C" becomes "A-B-C".
        /// </summary>
        private string replaceIllegalFileChars(string filename)
        {
            char[] invalidfilechars = Path.GetInvalidFileNameChars();
            foreach (char c in invalidfilechars)
            {
				filename = filename.Replace(c, '-');
			}
            return filename;
        }

        /// <summary>
        /// Writes the table to a new workbook in a new visible Excel instance: column names in bold
        /// on row 1, all values as strings from row 2 in one assignment, then column widths fitted.
        /// UserControl hands the instance to the user; any exception becomes a decision event
        /// carrying the message.
        /// </summary>
        public void ExportDataTabletoXLS(DataTable dt)
        {
            try
            {
                string lastColumn;
                string lastRow;
                string lastCell;
                Application oXL;
                Workbook oWB;
                Worksheet oSheet;

                // The data block ends on row Rows.Count+1 because row 1 holds the headers.
                lastRow = (dt.Rows.Count + 1).ToString();
                // Builds a column letter from the column count: 3 gives "@C", and replacing '@'
                // with a space then trimming leaves "C"; 28 gives "AB". More than 702 columns goes
                // past "ZZ".
                lastColumn = Convert.ToChar((dt.Columns.Count - 1) / 26 + 64).ToString() + Convert.ToChar((dt.Columns.Count - 1) % 26 + 65);
                lastColumn = lastColumn.Replace(Convert.ToChar(64), Convert.ToChar(32)).Trim();
                lastCell = lastColumn + lastRow;

                oXL = new Application();
                oXL.Visible = false;


                // Take the first instance of the template
                // and create a new copy for current workbook
                oWB = oXL.Workbooks.Add("workbook");

                // Take the first worksheet, in the new workbook
                oSheet = (Worksheet)oWB.ActiveSheet;

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    oSheet.Cells[1, i + 1] = dt.Columns[i].ColumnName;
                }

                oSheet.get_Range("A1", lastColumn + "1").Font.Bold = true;
                oSheet.get_Range("A1", lastColumn + "1").VerticalAlignment = XlVAlign.xlVAlignCenter;

                string[,] o = new string[dt.Rows.Count, dt.Columns.Count];
                for (int n = 0; n < dt.Rows.Count; n++)
                {
                    for (int v = 0; v < dt.Columns.Count; v++)
                    {
                        o[n, v] = dt.Rows[n][v].ToString();
                    }
                }

                // Assigning the whole 2-D array at once fills the block in one COM call instead of
                // one per cell.
                oSheet.get_Range("A2", lastCell).Value2 = o;

                oSheet.get_Range("A2", lastCell).Columns.AutoFit();

                oXL.Visible = true;
                oXL.UserControl = true;

            }
            catch (Exception ex)
            {
                this.Decision = new DecisionEventArgs("E_SPIR next",
                    string.Concat("Export data to Excel is not possible.\nOriginal message: ", ex.Message),
                    DecisionEventArgs.CYButtons.OK);
                this.RaiseDecisionEvent(this.Decision);
                return;
            }
        }

        /// <summary>
        /// Same export as above, but saves the workbook in the working directory under the cleaned
        /// file name and then quits Excel. If SaveAs fails, only the caption is set; alerts are
        /// turned off first so Quit does not prompt.
        /// </summary>
        public void ExportDataTabletoXLS(DataTable dt, String fileName)
        {
            try
            {
                string lastColumn;
                string lastRow;
                string lastCell;
                Application oXL;
                Workbook oWB;
                Worksheet oSheet;

                lastRow = (dt.Rows.Count + 1).ToString();
                lastColumn = Convert.ToChar((dt.Columns.Count - 1) / 26 + 64).ToString() + Convert.ToChar((dt.Columns.Count - 1) % 26 + 65);
                lastColumn = lastColumn.Replace(Convert.ToChar(64), Convert.ToChar(32)).Trim();
                lastCell = lastColumn + lastRow;

                oXL = new Application();
                oXL.Visible = false;
                oWB = oXL.Workbooks.Add("workbook");

                oSheet = (Worksheet)oWB.ActiveSheet;

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    oSheet.Cells[1, i + 1] = dt.Columns[i].ColumnName;
                }

                oSheet.get_Range("A1", lastColumn + "1").Font.Bold = true;
                oSheet.get_Range("A1", lastColumn + "1").VerticalAlignment = XlVAlign.xlVAlignCenter;

                string[,] o = new string[dt.Rows.Count, dt.Columns.Count];
                for (int n = 0; n < dt.Rows.Count; n++)
                {
                    for (int v = 0; v < dt.Columns.Count; v++)
                    {
                        o[n, v] = dt.Rows[n][v].ToString();
                    }
                }

                oSheet.get_Range("A2", lastCell).Value2 = o;
                oSheet.get_Range("A2", lastCell).Columns.AutoFit();

                try
                {
                    oWB.SaveAs(Directory.GetCurrentDirectory() + "\\" + replaceIllegalFileChars(fileName), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Missing.Value);
                }
                catch
                {
                    oWB.Windows[1].Caption = replaceIllegalFileChars(fileName);
                }

                oXL.DisplayAlerts = false;
                oXL.Quit();
            }
            catch (Exception ex)
            {
                this.Decision = new DecisionEventArgs("E_SPIR next",
                    string.Concat("Export data to Excel is not possible.\nOriginal message: ", ex.Message),
                    DecisionEventArgs.CYButtons.OK);
                this.RaiseDecisionEvent(this.Decision);
                return;
            }
        }

        /// <summary>
        /// Exports the table like ExportDataTabletoXLS, with extra formatting: "Check date" values
        /// become short dates, "Revision" values pass through BOFunctions.Floor(…, 1) and N1, and
        /// the whole block gets a thick border.
        /// </summary>
        public void ExportProgressControlTracking(DataTable dt)
        {
            try
            {
                string lastColumn;
                string lastRow;
                string lastCell;
                Application oXL;
                Workbook oWB;
                Worksheet oSheet;

                lastRow = (dt.Rows.Count + 1).ToString();
                lastColumn = Convert.ToChar((dt.Columns.Count - 1) / 26 + 64).ToString() + Convert.ToChar((dt.Columns.Count - 1) % 26 + 65);
                lastColumn = lastColumn.Replace(Convert.ToChar(64), Convert.ToChar(32)).Trim();
                lastCell = lastColumn + lastRow;

                oXL = new Application();
                oXL.Visible = false;

                oWB = oXL.Workbooks.Add("workbook");

                oSheet = (Worksheet)oWB.ActiveSheet;

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    oSheet.Cells[1, i + 1] = dt.Columns[i].ColumnName;
                }

                oSheet.get_Range("A1", lastColumn + "1").Font.Bold = true;
                oSheet.get_Range("A1", lastColumn + "1").VerticalAlignment = XlVAlign.xlVAlignCenter;

                string[,] o = new string[dt.Rows.Count, dt.Columns.Count];
                for (int n = 0; n < dt.Rows.Count; n++)
                {
                    for (int v = 0; v < dt.Columns.Count; v++)
                    {
                        if (dt.Columns[v].ColumnName == "Check date")
                        {
                            // A value that cannot be converted to a date leaves its cell null,
                            // which shows as empty.
                            try
                            {
                                o[n, v] = Convert.ToDateTime(dt.Rows[n][v]).ToShortDateString();
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            if(dt.Columns[v].ColumnName == "Revision")
                            {
                                o[n, v] = BOFunctions.Floor(Convert.ToDouble(dt.Rows[n][v]), 1).ToString("N1");
                            }
                            else
                            {
                                o[n, v] = dt.Rows[n][v].ToString();
                            }
                        }
                    }
                }

                oSheet.get_Range("A2", lastCell).Value2 = o;
                // Unlike the other exports, AutoFit here includes the header row.
                oSheet.get_Range("A1", lastCell).Columns.AutoFit();

                Range r = oSheet.get_Range("A1", lastCell);
                r.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlThick, XlColorIndex.xlColorIndexAutomatic, 1);

                // The gray fill covers A1:F1, six columns, whatever the table's column count.
                oSheet.get_Range("A1", "F1").Interior.Color = Color.Gray.ToArgb();
                oSheet.get_Range("A2", lastCell).Interior.Color = Color.White.ToArgb();


                oXL.Visible = true;
                oXL.UserControl = true;

            }
            catch (Exception ex)
            {
                this.Decision = new DecisionEventArgs("E_SPIR next",
                    string.Concat("Export data to Excel is not possible.\nOriginal message: ", ex.Message),
                    DecisionEventArgs.CYButtons.OK);
                this.RaiseDecisionEvent(this.Decision);
                return;
            }
        }

        /// <summary>
        /// Builds an order requisition, stock proposal or generic requisition, chosen by the first
        /// five characters of the "Title" attribute. Title must exist and be at least five
        /// characters long; an unknown prefix leaves the template path empty, so nothing is built
        /// and no event is raised.
        /// </summary>
        public void toExcel_OrderRequisistionReport(ReportDataSet reportDataSet, string projectCode)
        {
            Microsoft.Office.Interop.Excel.Workbook oWB = null;
            oXL.Visible = false;

            string templateFilename = string.Empty;
            string filename = reportDataSet.attributes["Title"];

            switch (filename.Substring(0, 5))
            {
                case "REQUI":
                    templateFilename = Directory.GetCurrentDirectory() + "\\" + "Order_Requisition" + ".xlt";
                    break;
                case "STOCK":
                    templateFilename = Directory.GetCurrentDirectory() + "\\" + "Stock_Proposal" + ".xlt";
                    break;
                case "GENER":
                    templateFilename = Directory.GetCurrentDirectory() + "\\" + "Generic_Requisition" + ".xlt";
                    break;
            }
            if (File.Exists(templateFilename))
            {
                switch (filename.Substring(0, 5))
                {
                    case "REQUI":
                        oWB = oXL.Workbooks.Add(Directory.GetCurrentDirectory() + "\\" + "Order_Requisition" + ".xlt");
                        break;
                    case "STOCK":
                        oWB = oXL.Workbooks.Add(Directory.GetCurrentDirectory() + "\\" + "Stock_Proposal" + ".xlt");
                        break;
                    case "GENER":
                        oWB = oXL.Workbooks.Add(Directory.GetCurrentDirectory() + "\\" + "Generic_Requisition" + ".xlt");
                        break;
                }
                Worksheet oSheet = (Worksheet)oXL.ActiveSheet;
                foreach (string key in reportDataSet.attributes.Keys)
                {
                    Range range = oSheet.get_Range(key, key);
                    range.Value2 = reportDataSet.attributes[key];
                }
                // The logo is looked up and fitted as in the spare-parts report, and any failure
                // is swallowed.
                Range logorange = oSheet.get_Range("Logo", "Logo");

                string logopath = projectBus.GetCompanyLogoPath(projectCode);

                if (string.IsNullOrEmpty(logopath))
                {
                    DataTable dt = baseTableBus.GetProject(projectCode);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        logopath = dt.Rows[0]["LOGO"].ToString();
                    }
                }

                if (logopath != string.Empty)
                {
                    try
                    {
                        logorange.ClearContents();
                        object missing = System.Reflection.Missing.Value;
                        Pictures pics = oSheet.Pictures(missing) as Pictures;
                        Picture pic = pics.Insert(logopath, missing);
                        double rangeheight = Convert.ToDouble(logorange.Height);
                        double rangewidth = Convert.ToDouble(logorange.Width);

                        double picwidth = pic.Width;
                        double picheight = pic.Height;


                        // portrait
                        if (rangeheight / picheight < rangewidth / picwidth)
                        {
                            pic.Height = rangeheight - 3;
                            pic.Width = picwidth * (rangeheight / picheight) - 3;
                            pic.Left = Convert.ToDouble(logorange.Left) + (rangewidth - pic.Width) / 2 + 2;
                            pic.Top = Convert.ToDouble(logorange.Top) + 2;
                        }
                        // landscape
                        else
                        {
                            pic.Height = picheight * (rangewidth/picwidth) - 3;
                            pic.Width = rangewidth - 3;
                            pic.Top = Convert.ToDouble(logorange.Top) + (rangeheight - pic.Height) / 2 + 2;
                            pic.Left = Convert.ToDouble(logorange.Left) + 2;
                        }
                    }
                    catch
                    {
                    }
                }
               
                string[,] newtable = toArray(reportDataSet.datatable);

                Range templateRange = oSheet.get_Range("template", "template");
                Range datatableRange = oSheet.get_Range("datatable", "datatable");
                Range sheetno = oSheet.get_Range("sheetno", "sheetno");
                // The generic requisition has no totals range, so sheetno's range fills
                // totalsRange; it is never copied for GENER, and the final delete skips it.
                Range totalsRange;
                if (!filename.Substring(0, 5).Equals("GENER"))
                {
                    totalsRange = oSheet.get_Range("totals", "totals");
                }
                else
                {
                    totalsRange = oSheet.get_Range("sheetno", "sheetno");
                }
                int templateHeight = templateRange.Rows.Count;

                int datatableHeight;
                // The stock proposal uses one row less of the data area per sheet: a 25-row area
                // holds 24 data rows.
                if (!filename.Substring(0, 5).Equals("STOCK"))
                {
                    datatableHeight = datatableRange.Rows.Count;
                }
                else
                {
                    datatableHeight = datatableRange.Rows.Count-1;
                }

                List<string[,]> chunks = splitArray(newtable, datatableHeight);
                // totalSheet counts filled pages, while totalSheetCount is the printed total: 1
                // for an empty table, and one more than the chunk count when the last chunk is
                // full.
                int totalSheet = chunks.Count;
                int totalSheetCount;
                if (chunks.Count == 0)
                {
                    totalSheetCount = 1;
                }
                else
                {
                    totalSheetCount = totalSheet;
                    if (chunks[chunks.Count - 1][datatableHeight - 1, 0] != null)
                    {
                        //the last chunk is not empty, so add one extra page
                        totalSheetCount++;
                    }
                }
                    
                for (int k = 0; k < chunks.Count; k++)
                {
                    string[,] chunk = chunks[k];
                    int width = chunk.GetUpperBound(1) + 1;
                    datatableRange = datatableRange.get_Resize(datatableHeight, width);
                    for (int i = 0; i <= chunk.GetUpperBound(0); i++)
                    {
                        for (int j = 0; j <= chunk.GetUpperBound(1); j++)
                        {
                            datatableRange[i + 1, j + 1] = chunk[i, j];
                        }
                    }
                    sheetno[1, 1] = "Sheet no: " + (k + 1) + " of " + totalSheetCount;
                    oSheet.HPageBreaks.Add(sheetno.get_Offset(1));
                    if (k == chunks.Count - 1 && totalSheetCount == chunks.Count)
                    {
                        totalsRange = totalsRange.EntireRow;
                        if (chunks.Count == 0)
                        {
                            continue;
                        }
                        else
                        {
                            // Totals go one row above sheetno for requisitions and seven rows
                            // above for stock proposals; the generic requisition gets no totals
                            // row.
                            switch (filename.Substring(0, 5))
                            {
                                case "REQUI":
                                    totalsRange.Copy(sheetno.EntireRow.get_Offset(-1));
                                    break;
                                case "STOCK":
                                    totalsRange.Copy(sheetno.EntireRow.get_Offset(-7));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        templateRange.Copy(templateRange.get_Offset(templateHeight));

                        templateRange = templateRange.get_Offset(templateHeight);
                        datatableRange = datatableRange.get_Offset(templateHeight);
                        sheetno = sheetno.get_Offset(templateHeight);

                    }
                }

                // On the added totals page, totals are copied three rows below the data area's
                // first row, only for requisitions and stock proposals that had data.
                if (totalSheetCount != chunks.Count)
                {
                    datatableRange.Value2 = string.Empty;
                    totalsRange = totalsRange.EntireRow;
                    if (chunks.Count != 0 && (filename.Substring(0, 5).Equals("REQUI") || filename.Substring(0, 5).Equals("STOCK")))
                    {
                        totalsRange.Copy(datatableRange.get_Offset(3).get_Resize(1, 1).EntireRow);
                    }
                    sheetno[1, 1] = "Sheet no: " + totalSheetCount + " of " + totalSheetCount;
                }
                oSheet.VPageBreaks.Add(sheetno.get_Offset(0, 1));
                
                if (!filename.Substring(0, 5).Equals("GENER"))
                {
                    totalsRange.Delete(0);
                }
                
                oXL.Visible = true;

                //Save file to E-SPIRreports folder in Documents
                try
                {
                    if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\E-SPIRreports"))
                    {
                        Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\E-SPIRreports");
                    }
                    oWB.SaveAs(@"E-SPIRreports\" + replaceIllegalFileChars(reportDataSet.name), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Missing.Value);
                }
                catch
                {
                    oWB.Windows[1].Caption = replaceIllegalFileChars(reportDataSet.name);
                }
            }
            else
            {
                // This switch runs when the template file is missing; an unknown prefix matches no
                // case here either, so no message appears.
                switch (filename.Substring(0, 5))
                {
                    case "REQUI":
                        Decision = new DecisionEventArgs("E_SPIR next", "Order_Requisition.xlt could not be found.", DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(Decision);
                        break;
                    case "STOCK":
                        Decision = new DecisionEventArgs("E_SPIR next", "Stock_Proposal.xlt could not be found.", DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(Decision);
                        break;
                    case "GENER":
                        Decision = new DecisionEventArgs("E_SPIR next", "Generic_Requisition.xlt could not be found.", DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(Decision);
                        break;
                }
            }
        }
    }
}
