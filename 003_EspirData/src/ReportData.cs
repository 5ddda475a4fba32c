/*
 * Builds the data behind several reports from one shared database: expenditures for one SPIR,
 * expenditure totals per purchase order for a project, a project progress summary, order and
 * generic requisitions, and a stock proposal. It also sets or clears the Ordered date on SpirSpare
 * rows. Most report methods run parameterized queries through the static database helper and copy
 * single-row header values into the result's attributes dictionary. They then load item rows into
 * a DataTable, add computed expression columns, and use DataView.ToTable to project a fixed list
 * of columns into the returned ReportDataSet. Both static fields are set once by the static
 * constructor, so all instances share them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Data.Common;
using System.Data;
using Espir_Properties;
using System.Windows.Forms;
using Espir_Properties.Objects;

namespace Espir_Data {
    /// <summary>
    /// Holds no instance state, so any instance gives the same results. Report names end in a local
    /// timestamp formatted yyyyMMddHHmmss.
    /// </summary>
    public class ReportData {
        /// <summary>
        /// Shared lookup helper, used here for currency multipliers and user roles.
        /// </summary>
        private static BaseTables baseTables;
        /// <summary>
        /// Shared data access object, filled through the ref argument in the static constructor;
        /// each query and update in this class goes through it.
        /// </summary>
        private static Database database;
        /// <summary>
        /// Runs once, before first use of the type; if either call throws, the type fails to
        /// initialize and later uses of ReportData throw TypeInitializationException.
        /// </summary>
        static ReportData() {
            Database.GetInstance(ref database);
            baseTables = new BaseTables();
        }

        /// <summary>
        /// Header values come from the first query and item rows from the second; quantity columns
        /// are turned into values by multiplying by supplier price and dividing by the currency's
        /// exchange rate. Example: SupplInit '3', supplprice 100 and exchangerate 2 give
        /// supplinitpr 3 * 100 / 2 = 150.
        /// </summary>
        public ReportDataSet GetExpendituresOverview(int spirId) {
            ReportDataSet result = new ReportDataSet();
            DbParameter parSpirId = database.CreateParameter("@SPIRID", spirId);

            StringBuilder sqlSpirAttsBuildr = new StringBuilder();
            // DISTINCT folds the one-row-per-spare join down to one header row. Because the joins
            // are inner joins, a SPIR with no spirspare rows returns no header row at all.
            sqlSpirAttsBuildr.Append("SELECT DISTINCT spir.PurchaseOrder, spir.SupplRef, spir.SPIRDescrip, company.Name as supplname ");
            sqlSpirAttsBuildr.Append("FROM spir, company, spirspare, sparesuppl ");
            sqlSpirAttsBuildr.Append("WHERE ");
            sqlSpirAttsBuildr.Append("spir.equipmsuppl = company.companyid AND ");
            sqlSpirAttsBuildr.Append("spir.spirid = spirspare.spirid AND ");
            sqlSpirAttsBuildr.Append("spirspare.supplierid = sparesuppl.sparesupplid AND ");
            sqlSpirAttsBuildr.Append("spir.spirid = @SPIRID");

            using (DbDataReader rdrSpirAtts = database.ExecuteReader(database.CreateSqlCommand(sqlSpirAttsBuildr.ToString(), parSpirId))) {
                // Only the first row is read, and each column is stored under its column name. If
                // there is no row, attributes has no PurchaseOrder key and the name lookup at the
                // end of the method throws KeyNotFoundException.
                if (rdrSpirAtts.HasRows) {
                    rdrSpirAtts.Read();
                    for (int i = 0; i < rdrSpirAtts.FieldCount; i++) {
                        string name = rdrSpirAtts.GetName(i);
                        // GetString needs a text value, so a NULL header column makes this read
                        // throw.
                        string val = rdrSpirAtts.GetString(i);
                        result.attributes.Add(name, val);
                    }
                }

                // Closes the reader before the next command runs; the using block disposes it
                // again on exit.
                database.CloseAndDispose(rdrSpirAtts);
            }

            // A new parameter object is built for the second command instead of reusing the one
            // already attached to the first command.
            parSpirId = database.CreateParameter("@SPIRID", spirId);

            sqlSpirAttsBuildr = new StringBuilder();
            // Inner joins drop any spare whose supplier price row or currency has no match. Rows
            // come back in SPIRItemNo order, which the report keeps.
            sqlSpirAttsBuildr.Append("SELECT spirspare.SPIRItemNo, sparepart.sparedescr, sparepart.advartno, sparepart.SAPMMArtNo, ");
            sqlSpirAttsBuildr.Append("spirspare.SupplInit AS SupplInit, ");
            sqlSpirAttsBuildr.Append("spirspare.AdvInit AS AdvInit, ");
            sqlSpirAttsBuildr.Append("spirspare.SupplNorm AS SupplNorm, ");
            sqlSpirAttsBuildr.Append("spirspare.AdvNorm AS AdvNorm, ");
            sqlSpirAttsBuildr.Append("sparesuppl.supplprice, ");
            sqlSpirAttsBuildr.Append("currencie.exchangerate ");
            sqlSpirAttsBuildr.Append("FROM spir, company, spirspare, sparesuppl, sparepart, currencie ");
            sqlSpirAttsBuildr.Append("WHERE ");
            sqlSpirAttsBuildr.Append("spir.equipmsuppl = company.companyid AND ");
            sqlSpirAttsBuildr.Append("spir.spirid = spirspare.spirid AND ");
            sqlSpirAttsBuildr.Append("spirspare.supplierid = sparesuppl.sparesupplid AND ");
            sqlSpirAttsBuildr.Append("spirspare.sparepartid = sparepart.sparepartid AND ");
            sqlSpirAttsBuildr.Append("sparesuppl.currency = currencie.isocode AND ");
            sqlSpirAttsBuildr.Append("spir.spirid = @SPIRID ");
            sqlSpirAttsBuildr.Append("ORDER BY spirspare.SPIRItemNo");

            DataTable mydt = database.ExecuteDataSet(database.CreateSqlCommand(sqlSpirAttsBuildr.ToString(), parSpirId)).Tables[0];

            mydt.Columns.Add("concatArtNo", typeof(string));
            // If SAPMMArtNo is non-empty, its last 10 characters are used (SUBSTRING is 1-based),
            // followed by ' / <advartno>'; otherwise the result is just '<advartno>'. Example:
            // 'ABC1234567890' (13 characters) starts at 13 - 9 = 4, giving '1234567890 / <X1>' for
            // advartno 'X1'.
            mydt.Columns["concatArtNo"].Expression = @"IIF(SAPMMArtNo<>'',IIF(LEN(SAPMMArtNo)>9,SUBSTRING(SAPMMArtNo,LEN(SAPMMArtNo)-9,10),SAPMMArtNo)+' / <','<')+advartno+'>'";
            
            mydt.Columns.Add("supplinitpr", typeof(double));
            // An empty quantity gives 0. Otherwise the text is converted to Int32, so quantities
            // are handled as whole numbers. Example: '4' with price 25 and rate 0.5 gives 200.
            mydt.Columns["supplinitpr"].Expression = @"IIF(SupplInit<>'', Convert(SupplInit,System.Int32) * supplprice / exchangerate, 0)";

            mydt.Columns.Add("advinitpr", typeof(double));
            mydt.Columns["advinitpr"].Expression = @"IIF(AdvInit<>'', Convert(AdvInit,System.Int32) * supplprice / exchangerate, 0)";

            mydt.Columns.Add("supplnormpr", typeof(double));
            mydt.Columns["supplnormpr"].Expression = @"IIF(SupplNorm<>'', Convert(SupplNorm,System.Int32) * supplprice / exchangerate, 0)";

            mydt.Columns.Add("advnormpr", typeof(double));
            mydt.Columns["advnormpr"].Expression = @"IIF(AdvNorm<>'', Convert(AdvNorm,System.Int32) * supplprice / exchangerate, 0)";

            DataView dv = new DataView(mydt);

            // ToTable copies only these columns, in this order, as plain values. The computed
            // columns become fixed numbers and supplprice stays in the supplier's own currency.
            // Passing false keeps duplicate rows.
            result.datatable = dv.ToTable(false, "SPIRItemNo", "sparedescr", "concatArtNo", "supplinitpr", "advinitpr", "supplnormpr", "advnormpr", "supplprice");

            // Requires the PurchaseOrder header attribute read above.
            result.name = string.Format("Expenditures_Overview_{0}_{1}", result.attributes["PurchaseOrder"], DateTime.Now.ToString("yyyyMMddHHmmss"));

            return result;
        }
        /// <summary>
        /// Reads all spare rows of the project ordered by purchase order and keeps running totals.
        /// When the purchase order changes it writes one row for the finished group, then writes
        /// the last group after the loop. Each total is quantity * price / exchange rate.
        /// </summary>
        public ReportDataSet GetTotalExpendituresOverview(string projectCode) {
            ReportDataSet result = new ReportDataSet();
            // Set true only when a row in the current group has a non-empty AdvInit (reader column
            // 1) and also has price and rate. A group is written out only when the flag is set, so
            // a purchase order with no AdvInit values produces no output row.
            bool isSupplInitiated = false;

            DbParameter parProjectCode = database.CreateParameter("@ProjectCode", projectCode);

            StringBuilder sqlOrderedSparePartsBuildr = new StringBuilder();

            sqlOrderedSparePartsBuildr.Append("SELECT SpirSpare.SupplInit, SpirSpare.AdvInit, SpirSpare.SupplNorm, SpirSpare.AdvNorm, ");
            sqlOrderedSparePartsBuildr.Append("SpareSuppl.SupplPrice, SpareSuppl.Currency, Currencie.EXCHANGERATE, Spir.SPIRId, Spir.SpirDescrip, ");
            sqlOrderedSparePartsBuildr.Append("Project.PROJECTNAME, SpirSpare.OrderQnty, Spir.PurchaseOrder ");
            sqlOrderedSparePartsBuildr.Append("FROM ");
            // Explicit inner joins keep only spares that have a supplier price row, a matching
            // currency and a SPIR in the project.
            sqlOrderedSparePartsBuildr.Append("(Currencie INNER JOIN SpareSuppl ON Currencie.ISOCODE = SpareSuppl.Currency) INNER JOIN ");
            sqlOrderedSparePartsBuildr.Append("((Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) INNER JOIN ");
            sqlOrderedSparePartsBuildr.Append("SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID ");
            sqlOrderedSparePartsBuildr.Append("WHERE project.projectcode = @ProjectCode ");
            sqlOrderedSparePartsBuildr.Append("ORDER BY Spir.PurchaseOrder asc ");


            string sqlOrderedSpareParts = sqlOrderedSparePartsBuildr.ToString();

            DataSet sparepartdst = new DataSet("test");

            // Output rows are filled by position, so the order of these six columns must match the
            // newrow[0..5] assignments below.
            DataTable tabletemp = new DataTable("rawexpenditurestable");
            sparepartdst.Tables.Add(tabletemp);
            tabletemp.Columns.Add("PurchaseOrder", typeof(string));
            tabletemp.Columns.Add("SupplInit", typeof(double));
            tabletemp.Columns.Add("SupplNorm", typeof(double));
            tabletemp.Columns.Add("AdvInit", typeof(double));
            tabletemp.Columns.Add("AdvNorm", typeof(double));
            tabletemp.Columns.Add("SavingsInit", typeof(double));

            // Reader columns by index: 0 SupplInit, 1 AdvInit, 2 SupplNorm, 3 AdvNorm, 4
            // SupplPrice, 5 Currency, 6 EXCHANGERATE, 7 SPIRId, 8 SpirDescrip, 9 PROJECTNAME, 10
            // OrderQnty, 11 PurchaseOrder.
            using (DbDataReader rd = database.ExecuteReader(database.CreateSqlCommand(sqlOrderedSpareParts, parProjectCode))) {
                if (rd.HasRows) {
                    Double supplinittotal = 0;
                    Double supplnormtotal = 0;
                    Double advinittotal = 0;
                    Double advnormtotal = 0;
                    Double savingsinittotal = 0;
                    string purchaseord = string.Empty;
                    while (rd.Read()) {
                        // Control break on purchase order. Example: with rows for A, A, B, the
                        // first B row writes A's totals and then resets. An empty or NULL purchase
                        // order matches the empty check on every row, so each such row starts its
                        // own group.
                        if (purchaseord == string.Empty || purchaseord != rd[11].ToString()) {
                            if (isSupplInitiated) {

                                DataRow newrow = sparepartdst.Tables["rawexpenditurestable"].NewRow();
                                newrow[0] = purchaseord;
                                newrow[1] = supplinittotal;
                                newrow[2] = supplnormtotal;
                                newrow[3] = advinittotal;
                                newrow[4] = advnormtotal;
                                newrow[5] = savingsinittotal;
                                tabletemp.Rows.Add(newrow);
                            }

                            // Totals are reset before the current row is added, so the row that
                            // triggered the break counts toward the new group.
                            supplinittotal = 0;
                            advinittotal = 0;
                            supplnormtotal = 0;
                            advnormtotal = 0;
                            savingsinittotal = 0;
                            purchaseord = rd[11].ToString();
                            isSupplInitiated = false;
                        }
                        // A row adds nothing unless both price (column 4) and exchange rate
                        // (column 6) have text. The division is done in double, so a rate of 0
                        // gives an infinite or NaN total rather than an exception.
                        if (rd[4].ToString() != string.Empty && rd[4] != null && rd[6].ToString() != string.Empty && rd[6] != null) {
                            if (rd[0].ToString() != string.Empty && rd[0] != null) {
                                // Example: SupplInit 2, price 50 and rate 1.25 add 2 * 50 / 1.25 =
                                // 80.
                                supplinittotal += Convert.ToDouble(rd[0]) * Convert.ToDouble(rd[4]) / Convert.ToDouble(rd[6]);
                            }

                            if (rd[2].ToString() != string.Empty && rd[2] != null) {
                                supplnormtotal += Convert.ToDouble(rd[2]) * Convert.ToDouble(rd[4]) / Convert.ToDouble(rd[6]);
                            }

                            if (rd[1].ToString() != string.Empty && rd[1] != null) {
                                isSupplInitiated = true;
                                advinittotal += Convert.ToDouble(rd[1]) * Convert.ToDouble(rd[4]) / Convert.ToDouble(rd[6]);
                            }

                            if (rd[3].ToString() != string.Empty && rd[3] != null) {
                                advnormtotal += Convert.ToDouble(rd[3]) * Convert.ToDouble(rd[4]) / Convert.ToDouble(rd[6]);
                            }

                            // Column 10 is OrderQnty; it is summed into the SavingsInit total with
                            // the same price and rate conversion.
                            if (rd[10].ToString() != string.Empty && rd[10] != null) {
                                savingsinittotal += Convert.ToDouble(rd[10]) * Convert.ToDouble(rd[4]) / Convert.ToDouble(rd[6]);
                            }
                        }
                    }
                    // Writes the last group, which no later purchase order change would otherwise
                    // trigger.
                    if (isSupplInitiated) {
                        DataRow newrow = sparepartdst.Tables["rawexpenditurestable"].NewRow();
                        newrow[0] = purchaseord;
                        newrow[1] = supplinittotal;
                        newrow[2] = supplnormtotal;
                        newrow[3] = advinittotal;
                        newrow[4] = advnormtotal;
                        newrow[5] = savingsinittotal;
                        tabletemp.Rows.Add(newrow);
                    }
                }

                database.CloseAndDispose(rd);
            }
            DataView dv = new DataView(tabletemp);
            // If the project has no matching rows, the table has its columns but no rows.
            result.datatable = dv.ToTable(false, "PurchaseOrder", "SupplInit", "SupplNorm", "AdvInit", "AdvNorm", "SavingsInit");
            result.name = string.Format("Total_Expenditures_Overview_{0}", DateTime.Now.ToString("yyyyMMddHHmmss"));
            return result;
        }



        /// <summary>
        /// Builds one row per SPIR of the project with supplier and purchased values. A second,
        /// per-SPIR count query fills the text columns of those rows and sorts each SPIR into a
        /// progress class. Summary counts go into attributes only when that second query returns
        /// rows.
        /// </summary>
        public ReportDataSet GetProgressReport(string ProjectCode) {
            // purchaseOrders counts SPIRs with no spirspare rows. supplierSelected, orderQtyTotal
            // and orderstowrite sum the LngOrdered, LngOrderQty and LngReady counts. The remaining
            // counters count SPIRs in each progress class.
            long purchaseOrders = 0, supplierSelected = 0, orderQtyTotal = 0, orderstowrite = 0, Spareparts_SPIRComplete = 0, orderstill = 0, nndOrdinit = 0, spirsUnderReview = 0;
            long tempSparepartsSpirPerSpir, dummySparepartsSpir;

            long SPIRsNoincluded = 0;
            long SPIRs = 0, Spareparts_SPIRTotal = 0;
            string projName = string.Empty;
            DbParameter parProjectCode, parCountProjectCode, parProjCode, parProjectCodeId;
            ReportDataSet result = new ReportDataSet();

            Dictionary<string, string> dicSpirIDs = new Dictionary<string, string>();
            string sqlCountAdvice = @"SELECT count(*) FROM Spir INNER JOIN (SparePart INNER JOIN SpirSpare ON SparePart.SparePartID = SpirSpare.SparePartID) ON Spir.SPIRID = SpirSpare.SpirID WHERE Spir.Projectcode=@ProjectCode AND SparePart.AdvArtNo IS NOT NULL AND SparePart.AdvArtNo <> ''";
            parCountProjectCode = database.CreateParameter("@ProjectCode", ProjectCode);
            using (DbDataReader rd = database.ExecuteReader(database.CreateSqlCommand(sqlCountAdvice, parCountProjectCode))) {
                while (rd.Read()) {
                    tempSparepartsSpirPerSpir = Convert.ToInt64(rd[0]);
                }

                database.CloseAndDispose(rd);
            }
            DataTable dt;
            // Reads the project name; if the code matches several rows the last one wins, and if
            // it matches none the name stays empty.
            string sqlProjectName = @"SELECT PROJECTNAME FROM PROJECT WHERE PROJECTCODE = @ProjectCode ";
            parProjCode = database.CreateParameter("@ProjectCode", ProjectCode);
            using (DbDataReader rd = database.ExecuteReader(database.CreateSqlCommand(sqlProjectName, parProjCode))) {
                while (rd.Read()) {
                    projName = rd[0].ToString();
                }

                database.CloseAndDispose(rd);
            }

            string sqlformat;
            // The provider setting chooses the SQL dialect: OleDb uses IIf/Val and bracketed
            // derived tables, while the other branch uses CASE WHEN IsNumeric(...) = 1 and
            // parenthesized subqueries.
            if (Espir_Data.Properties.Settings.Default.provstr == "System.Data.OleDb") {
                StringBuilder sql1 = new StringBuilder();
                sql1.Append("SELECT Spir.SPIRID, ");

                // Non-numeric quantities count as 0. The left joins keep SPIRs without spares,
                // whose sums come back NULL. Example: price 10, supplinit '3' and rate 2 add 15.
                sql1.Append("Sum((SpareSuppl.SupplPrice*IIf(IsNumeric(supplinit),Val(supplinit),0))/Currencie.EXCHANGERATE) AS SupplierValue, ");
                sql1.Append("Sum((SpareSuppl.SupplPrice*IIf(IsNumeric(OrderQnty),Val(OrderQnty),0))/Currencie.EXCHANGERATE) AS PurchasedValue ");

                sql1.Append("FROM (((Spir Left JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) ");
                sql1.Append("LEFT join SpareSuppl ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID ) ");
                sql1.Append("LEFT JOIN  Currencie ON Currencie.ISOCODE = SpareSuppl.Currency) ");
                sql1.Append("WHERE Spir.ProjectCode = @ProjectCode GROUP BY Spir.SPIRID ORDER BY Spir.SPIRID");
                sqlformat = sql1.ToString();
            } else {
                StringBuilder sql1 = new StringBuilder();
                sql1.Append("SELECT Spir.SPIRID, ");

                sql1.Append("Sum((SpareSuppl.SupplPrice*(CASE WHEN IsNumeric(supplinit) = 1 THEN supplinit ELSE 0 END))/Currencie.EXCHANGERATE) AS SupplierValue,   ");
                sql1.Append("Sum((SpareSuppl.SupplPrice*(CASE WHEN IsNumeric(OrderQnty) = 1 THEN OrderQnty else 0 END))/Currencie.EXCHANGERATE) AS PurchasedValue   ");

                sql1.Append("FROM (((Spir Left JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID)  ");
                sql1.Append("LEFT join SpareSuppl ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID )  ");
                sql1.Append("LEFT JOIN  Currencie ON Currencie.ISOCODE = SpareSuppl.Currency)  ");
                sql1.Append("WHERE Spir.ProjectCode = @ProjectCode GROUP BY Spir.SPIRID ORDER BY Spir.SPIRID ");
                sqlformat = sql1.ToString();
            }


            parProjectCode = database.CreateParameter("@ProjectCode", ProjectCode);
            dt = database.ExecuteDataSet(database.CreateSqlCommand(sqlformat, parProjectCode)).Tables[0];

            // These columns are filled from the second query by matching SPIRID. Empty0 is never
            // filled and only heads the output as a blank first column.
            dt.Columns.Add("UserCode", typeof(string));
            dt.Columns.Add("PurchaseOrder");
            dt.Columns.Add("Supplier");
            dt.Columns.Add("Spareparts_SPIR");
            dt.Columns.Add("Comments");
            dt.Columns.Add("Empty0");

            string sql;
            if (Espir_Data.Properties.Settings.Default.provstr == "System.Data.OleDb") {
                sql = @"SELECT T1.spirid, T1.PurchaseOrder, T1.SpirDescrip, T5.LngTeller, T2.LngOrdered, T3.LngOrderQty, T4.LngReady, 1 AS SPIRs, Company.Name, T6.Progress, T1.UserCode" +
                    "  FROM Company INNER JOIN (((((([SELECT PurchaseOrder, SpirDescrip, spirid, UserCode FROM Spir WHERE Projectcode=@PROJECTCODE]. AS T1 LEFT JOIN " +
                @"[SELECT count(*) AS LngOrdered, SpirID FROM spirspare WHERE len(AdvCom)>0 AND len(AdvInit)>0  AND len(advNorm)>0 AND LEN(OrderQnty)>0 AND ((NOT Ordered IS NULL) OR (OrderQnty=0 AND Ordered IS NULL))  GROUP BY spirid]. AS T2" +
                    "  ON T1.spirid = T2.SpirID) LEFT JOIN [SELECT count(*) AS LngOrderQty, SpirID FROM spirspare WHERE len(AdvCom)>0 AND LEN(AdvInit)>0 AND LEN(advNorm)>0 AND LEN(OrderQnty)>0 GROUP BY spirid]. AS T3" +
                    "  ON T1.spirid = T3.SpirID) LEFT JOIN [SELECT count(*) AS LngReady, SpirID FROM spirspare ";
                // In the OleDb branch, a supplier build counts a spare as ready from the supplier
                // fields and other builds use the adviser fields. The other provider branch always
                // uses the adviser fields.
                if (CurrentBuild.IsSupplierBuild) {
                    sql += "WHERE LEN(SupplCom)>0 AND LEN(SupplInit)>0 AND LEN(SupplNorm)>0 ";
                } else {
                    sql += "WHERE LEN(AdvCom)>0 AND LEN(AdvInit)>0 AND LEN(advNorm)>0 ";
                }
                sql += "GROUP BY spirid]. AS T4  ON T1.spirid = T4.SpirID) LEFT JOIN [SELECT count(*) AS LngTeller, SpirID FROM spirspare GROUP BY spirid]. AS T5 " +
                    "ON T1.spirid = T5.SpirID) INNER JOIN Spir ON T1.spirid = Spir.SPIRID) LEFT JOIN [select Progress, SPIRID FROM Progress WHERE linenumber=0 ]. AS T6" +
                    " ON Spir.SPIRID = T6.SPIRID) ON Company.COMPANYID = Spir.EquipmSuppl ORDER BY Spir.SPIRID ";
            } else {
                sql = @"SELECT T1.spirid, T1.PurchaseOrder, T1.SpirDescrip, T5.LngTeller, T2.LngOrdered, T3.LngOrderQty, T4.LngReady, 1 AS SPIRs, Company.Name, T6.Progress, T1.UserCode" +
                    "  FROM Company INNER JOIN (((((((SELECT PurchaseOrder, SpirDescrip, spirid, UserCode FROM Spir WHERE Projectcode=@PROJECTCODE) AS T1 LEFT JOIN " +
                @"(SELECT count(*) AS LngOrdered, SpirID FROM spirspare WHERE len(AdvCom)>0 AND len(AdvInit)>0  AND len(advNorm)>0 AND len(OrderQnty)>0 AND ((NOT Ordered IS NULL) OR (OrderQnty=0 AND Ordered IS NULL))  GROUP BY spirid) AS T2" +
                    "  ON T1.spirid = T2.SpirID) LEFT JOIN (SELECT count(*) AS LngOrderQty, SpirID FROM spirspare WHERE len(AdvCom)>0 AND len(AdvInit)>0 AND len(advNorm)>0 AND len(OrderQnty)>0 GROUP BY spirid) AS T3" +
                    "  ON T1.spirid = T3.SpirID) LEFT JOIN (SELECT count(*) AS LngReady, SpirID FROM spirspare WHERE len(AdvCom)>0 AND len(AdvInit)>0 AND len(advNorm)>0 group by spirid) AS T4" +
                    "  ON T1.spirid = T4.SpirID) LEFT JOIN (SELECT count(*) AS LngTeller, SpirID FROM spirspare GROUP BY spirid) AS T5 ON T1.spirid = T5.SpirID) INNER JOIN " +
                "  Spir ON T1.spirid = Spir.SPIRID) LEFT JOIN (select Progress, SPIRID from Progress where linenumber=0) AS T6 ON Spir.SPIRID = T6.SPIRID) ON Company.COMPANYID = Spir.EquipmSuppl ORDER BY Spir.SPIRID ";
            }
            parProjectCodeId = database.CreateParameter("@ProjectCode", ProjectCode);
            DbCommand cmd = database.CreateSqlCommand(sql, parProjectCodeId);
            using (DbDataReader rd = database.ExecuteReader(cmd)) {
                if (rd.HasRows) {
                    while (rd.Read()) {
                        // Lower-cased SPIR ids ensure each SPIR is counted once, even if the joins
                        // return several rows for it.
                        if (!dicSpirIDs.ContainsKey(rd[0].ToString().ToLower())) {
                            dicSpirIDs.Add(rd[0].ToString().ToLower(), rd[0].ToString().ToLower());
                            dummySparepartsSpir = 0;
                            // A NULL total count means the SPIR has no spirspare rows at all.
                            if (!rd.IsDBNull(3)) {
                                Spareparts_SPIRTotal += Convert.ToInt64(rd[3]);
                            } else {
                                purchaseOrders++;
                            }
                            if (!rd.IsDBNull(4)) {
                                supplierSelected += Convert.ToInt64(rd[4]);
                            }
                            if (!rd.IsDBNull(5)) {
                                orderQtyTotal += Convert.ToInt64(rd[5]);
                            }
                            if (!rd.IsDBNull(6)) {
                                orderstowrite += Convert.ToInt64(rd[6]);
                                // Marks that the SPIR has at least one ready spare; the
                                // classification below uses it.
                                dummySparepartsSpir++;
                            }
                            if (!rd.IsDBNull(7)) {
                                SPIRs += Convert.ToInt64(rd[7]);
                            }
                            // Slots 3–6 mirror reader columns 3–6, with NULL read as 0; slots 0–2
                            // stay unused.
                            long[] asb2 = new long[7];
                            for (int i = 3; i < 7; i++) {
                                if (rd.IsDBNull(i)) {
                                    asb2[i] = 0;
                                } else {
                                    asb2[i] = Convert.ToInt64(rd[i]);
                                }
                            }
                            // Classes, with total 5 as an example: no ready spares is
                            // SPIRsNoincluded; ready 5 but order quantity 3 is nndOrdinit; order
                            // quantity 5 and ordered equal to ready is complete; order quantity 5
                            // with ordered 2 is orderstill; anything else, such as ready 3, is
                            // under review.
                            if (dummySparepartsSpir == 0) {
                                SPIRsNoincluded++;
                            } else if (asb2[6] == asb2[3] && asb2[6] != asb2[5]) {
                                nndOrdinit++;
                            } else if (asb2[5] == asb2[3]) {
                                if (asb2[4] == asb2[6]) {
                                    Spareparts_SPIRComplete++;
                                } else {
                                    orderstill++;
                                }
                            } else {
                                spirsUnderReview++;
                            }
                            // Finds the value row by SPIRID. If none matches, dtR[0] throws and
                            // the empty catch leaves that SPIR's text columns blank.
                            DataRow[] dtR = dt.Select("SpirID = '" + rd[0] + "'");
                            try {
                                dtR[0]["PurchaseOrder"] = rd[1];
                                dtR[0]["Supplier"] = rd[8];
                                dtR[0]["Spareparts_SPIR"] = rd[3];
                                dtR[0]["Comments"] = rd[9];
                                dtR[0]["UserCode"] = rd[10];
                            } catch {
                            }
                        }
                    }
                    // SPIRs without spares also have no ready spares, so subtracting them from
                    // SPIRsNoincluded leaves the SPIRs that have spares but none ready.
                    result.attributes.Add("SPIRs_No_SpareParts", purchaseOrders.ToString());
                    result.attributes.Add("SPIRs_ReceivedOnly", (SPIRsNoincluded - purchaseOrders).ToString());
                    result.attributes.Add("SPIR_uReview", spirsUnderReview.ToString());
                    result.attributes.Add("SPIR_wAdvice", nndOrdinit.ToString());
                    result.attributes.Add("SPIR_wOrderQty", orderstill.ToString());
                    result.attributes.Add("SPIR_Completed", Spareparts_SPIRComplete.ToString());
                    result.attributes.Add("SPIRs", SPIRs.ToString());
                    // The spare counts form a chain: total ≥ ready ≥ with order quantity ≥
                    // ordered. Example: 10, 7, 5 and 2 give received-only 3, with advice 2, with
                    // order quantity 3 and completed 2.
                    result.attributes.Add("SpareParts_ReceivedOnly", (Spareparts_SPIRTotal - orderstowrite).ToString());
                    result.attributes.Add("SpareParts_wAdvice", (orderstowrite - orderQtyTotal).ToString());
                    result.attributes.Add("SpareParts_wOrderQnty", (orderQtyTotal - supplierSelected).ToString());
                    result.attributes.Add("SpareParts_Completed", supplierSelected.ToString());
                    result.attributes.Add("SpareParts_Spir", Spareparts_SPIRTotal.ToString());
                    // DateTime.Now is formatted with the current culture.
                    result.attributes.Add("Date", "Date Exported: " + DateTime.Now);
                    result.attributes.Add("Project", "Project: '" + projName + "'");
                }

                database.CloseAndDispose(rd);
            }

            DataView dv = new DataView(dt);
            // Sets the output column order; rows keep the SPIRID order of the value query.
            result.datatable = dv.ToTable(false, "Empty0", "PurchaseOrder", "Supplier", "Spareparts_SPIR", "Comments", "SupplierValue", "PurchasedValue", "UserCode", "SPIRID");
            result.name = "Progress_" + DateTime.Now.ToString("yyyyMMddHHmmss");

            return result;
        }

        /// <summary>
        /// Stamps today's date on each spare of the SPIR that has a non-zero order quantity and is
        /// not yet ordered; rows already stamped keep their earlier date. A failure shows a message
        /// box instead of throwing.
        /// </summary>
        public void OrderSpir(int SpirID) {
            string cmd = "Update SPIRSPARE SET Ordered=@Ordered Where SpirID=@SpirID AND OrderQnty <> 0 AND OrderQnty is not Null AND Ordered is Null";
            DbParameter[] parameters = new DbParameter[2];
            // The quoted slashes keep '/' as a literal instead of the culture's date separator.
            string dt = string.Format("{0:yyyy'/'MM'/'dd}", DateTime.Now);
            parameters[0] = database.CreateParameter("@Ordered", dt);
            parameters[1] = database.CreateParameter("@SpirID", Convert.ToInt64(SpirID));

            try {
                database.ExecuteNonQuery(database.CreateSqlCommand(cmd, parameters));
            } catch {
                MessageBox.Show("The Spir has not been updated.");
            }

            return;
        }

        /// <summary>
        /// Does the same for a single spare of a SPIR, with the same conditions and the same
        /// message-box handling of failures.
        /// </summary>
        public void OrderSpareParts(long SpirID, long SparePartID) {
            string cmd = "Update SPIRSPARE SET Ordered=@Ordered Where SpirID=@SpirID AND SparePartID = @SparePartID AND OrderQnty <> 0 AND OrderQnty is not Null AND Ordered is Null";

            DbParameter[] parameters = new DbParameter[3];
            string dt = string.Format("{0:yyyy'/'MM'/'dd}", DateTime.Now);

            parameters[0] = database.CreateParameter("@Ordered", dt);
            parameters[1] = database.CreateParameter("@SpirID", SpirID);
            parameters[2] = database.CreateParameter("@SparePartID", SparePartID);

            try {
                database.ExecuteNonQuery(database.CreateSqlCommand(cmd, parameters));
            } catch {
                MessageBox.Show("The spare part has not been updated.");
            }
        }

        /// <summary>
        /// Clears the Ordered date on every spare of the SPIR, then returns one SpareAdvice per
        /// non-null SparePartID with Ordered set to null. Returns null, after a message box, if
        /// either the update or the read fails.
        /// </summary>
        public SpareAdviceList CancelYellowSymbolsSpir(Spir SelectedSpir) {
            string cmd = "Update SPIRSPARE SET Ordered = NULL Where SpirID=@SpirID";

            DbParameter[] parameters = new DbParameter[1];

            parameters[0] = database.CreateParameter("@SpirID", SelectedSpir.SpirID);

            try {
                database.ExecuteNonQuery(database.CreateSqlCommand(cmd, parameters));
            } catch {
                MessageBox.Show("The Spir has not been updated.");
                return null;
            }


            cmd = "SELECT SPAREPARTID From SPIRSPARE Where SpirID=@SpirID";

            SpareAdvice adv;
            SpareAdviceList list = new SpareAdviceList();
            DbParameter[] parameters2 = new DbParameter[1];

            parameters2[0] = database.CreateParameter("@SpirID", SelectedSpir.SpirID);
            try {
                using (DbDataReader rd = database.ExecuteReader(database.CreateSqlCommand(cmd, parameters2))) {
                    while (rd.Read()) {
                        adv = new SpareAdvice();

                        if (!rd.IsDBNull(0)) {
                            adv.Ordered = null;
                            // GetInt32 requires the SPAREPARTID column to be read as a 32-bit
                            // integer.
                            adv.SparePartID = rd.GetInt32(0);
                            list.Add(adv);
                        }
                    }

                    database.CloseAndDispose(rd);
                }

                return list;
            } catch {
                MessageBox.Show("The Spir has not been refreshed.");
                return null;
            }
        }

        /// <summary>
        /// Finds each SPIR/spare pair linked to the equipment through SpirEquip and SpareSpirEquip
        /// and clears its Ordered date one pair at a time. The update runs while this reader is
        /// still open, and an exception for one pair is ignored so the loop continues.
        /// </summary>
        public void CancelYellowSymbolsEquipment(Equipment SelectedEquipment) {
            string cmd = "SELECT SpirSpare.SpirID, SpirSpare.SparePartID " +
            "FROM SparePart INNER JOIN (((Spir INNER JOIN SpirEquip ON Spir.SPIRID = SpirEquip.SpirId) " +
            "INNER JOIN SpirSpare ON Spir.SPIRID = SpirSpare.SpirID) INNER JOIN SpareSpirEquip ON SpirEquip.SPIREQUIPID = SpareSpirEquip.SpirEquipId) ON " +
             "(SparePart.SparePartID = SpirSpare.SparePartID) AND (SparePart.SparePartID = SpareSpirEquip.SparePartID) " +
             "WHERE SpirEquip.SPIREQUIPID = @SPIREQUIPID";
            DbParameter[] par = new DbParameter[1];
            par[0] = database.CreateParameter("@SPIREQUIPID", SelectedEquipment.SpirEquipID);


            using (DbDataReader rd = database.ExecuteReader(database.CreateSqlCommand(cmd, par))) {
                if (rd.HasRows)
                    while (rd.Read())
                        try {
                            CancelYellowSymbolsSP(Convert.ToInt64(rd[0]), Convert.ToInt64(rd[1]));
                        } catch { }

                database.CloseAndDispose(rd);
            }
        }

        /// <summary>
        /// Clears the Ordered date of one spare in one SPIR; a failure shows a message box instead
        /// of throwing.
        /// </summary>
        public void CancelYellowSymbolsSP(long SpirId, long SparepartID) {
            string cmd = "Update SPIRSPARE SET Ordered = NULL Where SpirID=@SpirID AND SparePartID = @SparePartID";

            DbParameter[] parameters = new DbParameter[2];

            parameters[0] = database.CreateParameter("@SpirID", SpirId);
            parameters[1] = database.CreateParameter("@SparePartID", SparepartID);

            try {
                database.ExecuteNonQuery(database.CreateSqlCommand(cmd, parameters));
            } catch {
                MessageBox.Show("The spare part has not been updated.");
            }
        }

        /// <summary>
        /// Header attributes come from the SPIR, project and supplier, plus the caller's values.
        /// Item rows are the spares that have a non-zero order quantity and are not yet ordered,
        /// which is the same condition OrderSpir uses, so once a SPIR has been ordered this report
        /// finds no rows for it.
        /// </summary>
        public ReportDataSet GetOrderRequisistionReport(int SpirID, string Originator, string RequisitionNo, string date, bool preview) {
            string sql;
            DbParameter parameter0;
            ReportDataSet result = new ReportDataSet();
            parameter0 = database.CreateParameter("@SPIRID", SpirID);

            // OrgCurrency is read twice under two names so that both currency fields of the report
            // get a value.
            sql = @"SELECT DISTINCT Spir.SPIRDescrip, Project.PROJECTNAME, Spir.PurchaseOrder, Company.Name, Spir.SupplRef, Spir.OrgCurrency AS Currency1, Spir.OrgCurrency AS Currency2 FROM Company INNER JOIN (Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) ON Company.COMPANYID = Spir.EquipmSuppl WHERE Spir.SPIRID=@SPIRID";



            using (DbDataReader rd = database.ExecuteReader(database.CreateSqlCommand(sql, parameter0))) {
                if (rd.HasRows) {
                    rd.Read();
                    for (int i = 0; i < rd.FieldCount; i++) {
                        string name = rd.GetName(i);
                        string val = rd.GetString(i);
                        result.attributes.Add(name, val);
                    }
                }

                database.CloseAndDispose(rd);
            }

            result.attributes.Add("RequisitionNo", RequisitionNo);
            result.attributes.Add("DateRequired", date);
            result.attributes.Add("Originator", Originator);
            string title;
            if (preview) title = "REQUISITION - DRAFT PREVIEW";
            else title = "REQUISITION";
            result.attributes.Add("Title", title);

            parameter0 = database.CreateParameter("@SPIRID", SpirID);
            sql = @"SELECT SpirSpare.SPIRItemNo, SparePart.AdvArtNo, SparePart.SAPMMArtNo, SparePart.SpareDescr, SparePart.ManufactOrderNo, SpareSuppl.SupplOrderNumb, SpirSpare.OrderQnty, SpareSuppl.SupplPrice AS SupplPriceRaw, SpareSuppl.Currency, SparePart.Measure, Currencie.exchangerate FROM SparePart INNER JOIN ((SpareSuppl INNER JOIN Currencie ON SpareSuppl.Currency = Currencie.Isocode) INNER JOIN SpirSpare ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID) ON (SparePart.SparePartID = SpirSpare.SparePartID) AND (SparePart.SparePartID = SpareSuppl.SparePartID) WHERE SpirSpare.OrderQnty Is Not Null AND SpirSpare.Ordered is Null AND SpirSpare.SpirID=@SPIRID AND SpirSpare.OrderQnty<>0 ORDER BY SpirSpare.SPIRItemNo";


            DataTable dtResult = database.ExecuteDataSet(database.CreateSqlCommand(sql, parameter0)).Tables[0];

            // Needs the header row, because without it the Currency1 key is missing and this
            // lookup throws. When the SPIR has no currency of its own, the first item's currency
            // is used.
            if (String.IsNullOrWhiteSpace(result.attributes["Currency1"]) && dtResult.Rows.Count > 0) {
                result.attributes["Currency1"] = dtResult.Rows[0]["Currency"].ToString();
                result.attributes["Currency2"] = dtResult.Rows[0]["Currency"].ToString();
            }

            double PriceMultiplier = 1.0;
            if (!String.IsNullOrWhiteSpace(result.attributes["Currency1"])) {
                // The multiplier for the report currency comes from the shared lookup; it stays
                // 1.0 when no currency is known.
                PriceMultiplier = baseTables.GetCurrency(result.attributes["Currency1"]);
            }

            dtResult.Columns.Add("operatorArtNo", typeof(string));
            // Uses the last 10 characters of SAPMMArtNo when it is set and '<advartno>' otherwise,
            // never both.
            dtResult.Columns["operatorArtNo"].Expression = "IIF(SAPMMArtNo<>'',IIF(LEN(SAPMMArtNo)>9,SUBSTRING(SAPMMArtNo,LEN(SAPMMArtNo)-9,10),SAPMMArtNo),'<'+advartno+'>')";

            dtResult.Columns.Add("SupplPrice", typeof(double));
            // The multiplier is written into the expression with InvariantCulture so the
            // expression parser sees a '.' decimal point in any culture. Example: raw 120, rate
            // 1.2 and multiplier 0.9 give 90; itemvalue with orderqnty 4 is 360.
            dtResult.Columns["SupplPrice"].Expression = "SupplPriceRaw / exchangerate * " + PriceMultiplier.ToString(CultureInfo.InvariantCulture);

            dtResult.Columns.Add("itemvalue", typeof(double));
            dtResult.Columns["itemvalue"].Expression = "SupplPrice * orderqnty";

            DataView dv = new DataView(dtResult);
            result.datatable = dv.ToTable(false, "SPIRItemNo", "operatorArtNo", "sparedescr", "manufactorderno", "supplordernumb", "orderqnty", "measure", "supplprice", "itemvalue");
            result.name = "Order_Requisition_" + result.attributes["PurchaseOrder"] + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");

            return result;
        }

        /// <summary>
        /// Loads the user roles of the current project and passes them, with the shared database
        /// and the arguments, to StockProposalReport, which builds the result.
        /// </summary>
        public ReportDataSet GetStockProposalReport(StockProposalReportArguments stockProposalReportArguments, bool previewMode) {
            var userRoles = baseTables.getUserRoles(ESPIR_Environment.ProjectCode).Tables[0];
            var stockProposalReport = new StockProposalReport(database, userRoles, stockProposalReportArguments, previewMode);

            return stockProposalReport.Generate();
        }

        /// <summary>
        /// Wraps a table already built by the caller. dtSpares must contain every column listed
        /// below, or ToTable throws.
        /// </summary>
        public ReportDataSet GetGenRequisitionReport(DataTable dtSpares, string Requisitioner, string date, bool Preview) {
            ReportDataSet result = new ReportDataSet();

            result.datatable = dtSpares;
            result.attributes.Add("Requisitioner", Requisitioner);
            result.attributes.Add("DateRequired", date);
            string title;
            if (Preview) title = "GENERIC REQUISITION - DRAFT PREVIEW";
            else title = "GENERIC REQUISITION";
            result.attributes.Add("Title", title);

            DataView dv = new DataView(dtSpares);
            result.datatable = dv.ToTable(false, "SPIRItemNo", "OperatorArtNo", "SpareDescr", "CompanyName", "ManufactOrderNo", "Measure", "SupplPrice", "OrderQnty");
            result.name = "Generic_Requisition_" + DateTime.Now.ToString("yyyyMMddHHmmss");



            return result;
        }
    }
}
