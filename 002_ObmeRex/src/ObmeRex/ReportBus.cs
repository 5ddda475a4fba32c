/*
 * Builds report data sets for a reporting layer by fetching them through shared static data
 * objects and then reshaping their tables for layout. Most report methods follow the same path:
 * fetch the ReportDataSet, optionally mark the fetched items as ordered when not in preview, then
 * insert blank EMPTYn spacer columns beside named anchor columns via InsertAfter. The progress
 * report also rewrites cell values and pads the top with blank rows, and the stock proposal report
 * first splits each row in two via AddRows. The yellow-symbol methods only pass their arguments on
 * to ReportData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Espir_Properties;
using Espir_Properties.Objects;
using Espir_Data;
using System.Data;

namespace ObmeRex
{
    public class ReportBus
    {
        /// <summary>
        /// Static, so every ReportBus instance shares these three data objects; the static
        /// constructor creates them once before first use.
        /// </summary>
        static ReportDataSpareParts reportDataSpareParts;
        static ReportData reportData;
        static BaseTablesBus baseTablesBus;

        static ReportBus()
        {
            reportDataSpareParts = new ReportDataSpareParts();
            reportData = new ReportData();
            baseTablesBus = new BaseTablesBus();
        }
        
        public ReportDataSetSpareParts getSparePartsReport(int spirID, long UserCode, bool blnDrawNos)
        {
            return reportDataSpareParts.Get(spirID, UserCode, blnDrawNos);
        }

        public ReportDataSet GetExpendituresOverview(int spirId)
        {
            return reportData.GetExpendituresOverview(spirId);
        }

        public ReportDataSet GetTotalExpendituresOverview(string projectCode)
        {
            return reportData.GetTotalExpendituresOverview(projectCode);
        }

        /// <summary>
        /// Spacers go in pairs or triples after one anchor in reverse name order, because each
        /// insert lands right after the anchor and pushes earlier inserts right. For example,
        /// EMPTY5, EMPTY4, then EMPTY3 after Comments give Comments, EMPTY3, EMPTY4, EMPTY5.
        /// </summary>
        public ReportDataSet GetProgressReport(string ProjectCode)
        {
            ReportDataSet rds = reportData.GetProgressReport(ProjectCode);
            string tmp = string.Empty;
            DataColumn column = new DataColumn();
            column.ColumnName = "EMPTY1";
            rds = InsertAfter(rds, column, rds.datatable.Columns["Empty0"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY2";
            rds = InsertAfter(rds, column, rds.datatable.Columns["Supplier"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY5";
            rds = InsertAfter(rds, column, rds.datatable.Columns["Comments"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY4";
            rds = InsertAfter(rds, column, rds.datatable.Columns["Comments"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY3";
            rds = InsertAfter(rds, column, rds.datatable.Columns["Comments"]);


            column = new DataColumn();
            column.ColumnName = "EMPTY6";
            rds = InsertAfter(rds, column, rds.datatable.Columns["SupplierValue"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY7";
            rds = InsertAfter(rds, column, rds.datatable.Columns["PurchasedValue"]);
            // Runs before SPIRID and UserCode are removed below, because each row reads both
            // columns here.
            foreach (DataRow r in rds.datatable.Rows)
            {
                tmp = baseTablesBus.getUserDescr(ProjectCode, Convert.ToInt64(r["UserCode"]), Convert.ToInt32(r["SPIRID"]), true);
                // Substring(0) returns the whole string, so any description of three or more
                // characters is copied in full; shorter ones leave EMPTY1 empty.
                if (tmp.Length >= 3)
                {
                    r["EMPTY1"] = tmp.Substring(0);
                }
                if (r["usercode"] != null)
                {
                    int code = 0;
                    int.TryParse(r["usercode"].ToString(), out code);
                    // This check comes after the description step, so a usercode equal to
                    // Int32.MaxValue always shows "Archive" and overrides the looked-up
                    // description. A value that does not parse as an int leaves code at 0 and is
                    // not treated as archive.
                    if (code == Int32.MaxValue)
                    {
                        r["EMPTY1"] = "Archive";
                    }
                }
                // A DBNull cell converts to an empty string, so both missing and empty values in
                // these three columns become "0".
                if (r["Spareparts_SPIR"].ToString() == string.Empty)
                {
                    r["Spareparts_SPIR"] = "0";
                }
                if (r["SupplierValue"].ToString() == string.Empty)
                {
                    r["SupplierValue"] = "0";
                }
                if (r["PurchasedValue"].ToString() == string.Empty)
                {
                    r["PurchasedValue"] = "0";
                }
            }
            // Sets the sort order on the default view only; the Rows collection keeps its own
            // order, which the blank rows inserted below depend on.
            rds.datatable.DefaultView.Sort = "PurchaseOrder ASC";
            rds.datatable.Columns.Remove("SPIRID");
            rds.datatable.Columns.Remove("UserCode");

            DataRow dummyRow = null;
            // Inserts 13 empty rows, each at index 0, so all of them end up ahead of the data rows
            // in the Rows collection.
            for (int i = 0; i < 13; i++)
            {
                dummyRow = rds.datatable.NewRow();
                rds.datatable.Rows.InsertAt(dummyRow, 0);
            }

            return rds;
        }

        public ReportDataSet GetOrderRequisistionReport(int SpirID, string Originator, string RequisitionNo, string date, bool preview)
        {
            // The report is fetched before OrderSpir runs, so it reflects the state from before
            // the order is placed.
            ReportDataSet rds = reportData.GetOrderRequisistionReport(SpirID, Originator, RequisitionNo, date, preview);


            if (!preview)
            {
                reportData.OrderSpir(SpirID);
            }

            DataColumn column = new DataColumn();
            column.ColumnName = "EMPTY2";
            // EMPTY2 is inserted before EMPTY1 after the same anchor so the final order reads
            // operatorArtNo, EMPTY1, EMPTY2; the later pairs follow the same rule.
            rds = InsertAfter(rds, column, rds.datatable.Columns["operatorArtNo"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY1";
            rds = InsertAfter(rds, column, rds.datatable.Columns["operatorArtNo"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY4";
            rds = InsertAfter(rds, column, rds.datatable.Columns["SpareDescr"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY3";
            rds = InsertAfter(rds, column, rds.datatable.Columns["SpareDescr"]);


            column = new DataColumn();
            column.ColumnName = "EMPTY6";
            rds = InsertAfter(rds, column, rds.datatable.Columns["ManufactOrderNo"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY5";
            rds = InsertAfter(rds, column, rds.datatable.Columns["ManufactOrderNo"]);


            column = new DataColumn();
            column.ColumnName = "EMPTY7";
            rds = InsertAfter(rds, column, rds.datatable.Columns["OrderQnty"]);


            column = new DataColumn();
            column.ColumnName = "EMPTY8";
            rds = InsertAfter(rds, column, rds.datatable.Columns["Measure"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY9";
            rds = InsertAfter(rds, column, rds.datatable.Columns["SupplPrice"]);

            return rds;
        }

        public ReportDataSet GetStockProposalReport(StockProposalReportArguments stockProposalReportArguments, bool previewMode) 
        {
            ReportDataSet rds = reportData.GetStockProposalReport(stockProposalReportArguments, previewMode);

            if (!previewMode)
            {
                reportData.OrderSpir(stockProposalReportArguments.SpirId);
            }

            // AddRows runs before the spacer inserts and removes the Description column, so the
            // spacer anchors only name columns that remain after the split.
            rds = AddRows(rds);

            DataColumn column = new DataColumn();
            column.ColumnName = "EMPTY1";
            rds = InsertAfter(rds, column, rds.datatable.Columns["AdvArtNo"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY3";
            rds = InsertAfter(rds, column, rds.datatable.Columns["SpareDescr"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY5";
            rds = InsertAfter(rds, column, rds.datatable.Columns["SupplOrderNumb"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY4";
            rds = InsertAfter(rds, column, rds.datatable.Columns["SupplOrderNumb"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY6";
            rds = InsertAfter(rds, column, rds.datatable.Columns["Consumption"]);


            column = new DataColumn();
            column.ColumnName = "EMPTY7";
            rds = InsertAfter(rds, column, rds.datatable.Columns["OrderQnty"]);


            column = new DataColumn();
            column.ColumnName = "EMPTY8";
            rds = InsertAfter(rds, column, rds.datatable.Columns["SupplPrice"]);


            return rds;
        }

        public ReportDataSet GetGenRequisitionReport(DataTable dtSpares, string Requisitioner, string date, bool Preview)
        {
            ReportDataSet rds = reportData.GetGenRequisitionReport(dtSpares, Requisitioner, date, Preview);

            // Each row of dtSpares must carry SpirID and SparePartID; every spare part is ordered
            // on its own call, and only after the report data has been fetched.
            if (!Preview)
            {
                foreach (DataRow r in dtSpares.Rows)
                {
                    reportData.OrderSpareParts(Convert.ToInt64(r["SpirID"]), Convert.ToInt64(r["SparePartID"]));
                }
            }

            DataColumn column = new DataColumn();
            column.ColumnName = "SupplPrice2";
            // SupplPrice2 is placed directly after SupplPrice and filled with underscores.
            // Removing SupplPrice then leaves the fill-in line in the old price position, so no
            // price value reaches the report.
            rds = InsertAfter(rds, column, rds.datatable.Columns["SupplPrice"]);

            foreach (DataRow r in rds.datatable.Rows)
            {
                r["SupplPrice2"] = "_______";
            }
            rds.datatable.Columns.Remove(rds.datatable.Columns["SupplPrice"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY2";
            rds = InsertAfter(rds, column, rds.datatable.Columns["OperatorArtNo"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY1";
            rds = InsertAfter(rds, column, rds.datatable.Columns["OperatorArtNo"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY4";
            rds = InsertAfter(rds, column, rds.datatable.Columns["SpareDescr"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY3";
            rds = InsertAfter(rds, column, rds.datatable.Columns["SpareDescr"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY5";
            rds = InsertAfter(rds, column, rds.datatable.Columns["CompanyName"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY6";
            rds = InsertAfter(rds, column, rds.datatable.Columns["ManufactOrderNo"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY7";
            rds = InsertAfter(rds, column, rds.datatable.Columns["Measure"]);

            column = new DataColumn();
            column.ColumnName = "EMPTY8";
            rds = InsertAfter(rds, column, rds.datatable.Columns["SupplPrice2"]);

            return rds;
        }


        // Insert a DataColumn object after another column in the report.
        private ReportDataSet InsertAfter(ReportDataSet RDS, DataColumn newColumn, DataColumn currentColumn)
        {
            // Checks the anchor's name against the table; when it is absent, the data set comes
            // back unchanged. Otherwise the new column is appended and then moved to anchor
            // ordinal + 1, which shifts every later column one place right.
            if (RDS.datatable.Columns.Contains(currentColumn.ColumnName))
            {
                RDS.datatable.Columns.Add(newColumn);
                RDS.datatable.Columns[newColumn.ColumnName].SetOrdinal(currentColumn.Ordinal + 1);
                return RDS;
            }
            return RDS;
        }

        /// <summary>
        /// Returns a new data set with the same schema, attributes and name, in which each source
        /// row becomes two rows. The first keeps the original values but with SupplOrderNumb,
        /// Description and EPCArtNo cleared. The second holds only those three values, with
        /// Description moved into TypeIndicator. For example, 3 input rows give 6 output rows,
        /// alternating main and supplementary.
        /// </summary>
        private ReportDataSet AddRows(ReportDataSet RDS)
        {
            ReportDataSet reportDataSet = new ReportDataSet();
            // Clone copies the table's schema but no rows, so the new table starts empty.
            reportDataSet.datatable = RDS.datatable.Clone();
            reportDataSet.attributes = RDS.attributes;
            reportDataSet.name = RDS.name;

          // Iterates over a copy so that clearing the three fields below leaves the caller's table
          // untouched.
          foreach (DataRow row in RDS.datatable.Copy().Rows)
            {

                DataRow rowNew = reportDataSet.datatable.NewRow();
                // The values are saved before the cells are cleared, because the supplementary row
                // needs them.
                string spl = row["SupplOrderNumb"].ToString();
                string ty = row["Description"].ToString();
                string ep = row["EPCArtNo"].ToString();
                row["SupplOrderNumb"] = System.DBNull.Value;
                row["Description"] = System.DBNull.Value;
                row["EPCArtNo"] = System.DBNull.Value;
                rowNew = row;
                // ImportRow copies the cleared row's values into the new table; rowNew is just an
                // alias of the copied source row at this point.
                reportDataSet.datatable.ImportRow(rowNew);

                DataRow rowSup = reportDataSet.datatable.NewRow();
                rowSup["SupplOrderNumb"] = spl;
                rowSup["TypeIndicator"] = ty;
                rowSup["EPCArtNo"] = ep;
                reportDataSet.datatable.Rows.Add(rowSup);
            }
            // Description is removed only after every row is processed, since its value has
            // already been carried into TypeIndicator.
            reportDataSet.datatable.Columns.Remove("Description");
          return reportDataSet;
          
        }

        public SpareAdviceList CancelYellowSymbolsSpir(Spir SelectedSpir)
        {
           return reportData.CancelYellowSymbolsSpir(SelectedSpir);
        }

        public void CancelYellowSymbolsEquipment(Equipment SelectedEquipment)
        {
            reportData.CancelYellowSymbolsEquipment(SelectedEquipment);
        }

        public void CancelYellowSymbolsSP(SP SelectedSP)
        {
            // The spare part ID and the SPIR ID come from two different sub-objects of the SP, so
            // both SpareParts and SpareAdvices must be populated before this call.
            long sparePartID = SelectedSP.SpareParts.SparepartID;
            long spirId = SelectedSP.SpareAdvices.SpirID;
            reportData.CancelYellowSymbolsSP(spirId, sparePartID);
        }
    }
}
