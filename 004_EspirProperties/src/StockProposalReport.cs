/*
 * Builds the stock proposal report for one SPIR. It selects the spare parts with a non-zero order
 * quantity that are not yet ordered, collects header attributes from the SPIR, project and company
 * plus the caller's arguments and user details, and returns both in a ReportDataSet. Generate
 * fixes the order of steps: row data must be loaded before the attributes, because the currency
 * fallback reads the first row, and the attributes must exist before the rows are priced and the
 * name is built. Prices are converted into the report currency through exchange-rate expression
 * columns on the DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using Espir_Properties;
using Espir_Properties.Objects;

namespace Espir_Properties
{
    public class StockProposalReport : IReport
    {
        private readonly IDatabase database;
        private readonly StockProposalReportArguments stockProposalReportArguments;
        private readonly DataTable userRoleInformation;
        private readonly ReportDataSet report;
        private readonly int spirId;
        private readonly bool previewModus;
        private DataTable stockProposalReportData;

        /// <summary>
        /// All three inputs are required, and the SPIR id is copied from the arguments once and
        /// used by every query.
        /// </summary>
        public StockProposalReport(IDatabase database, DataTable userRoleInformation,
            StockProposalReportArguments stockProposalReportArguments, bool previewModus)
        {
            if (database == null)
                throw new ArgumentNullException("database");
            if (stockProposalReportArguments == null)
                throw new ArgumentNullException("stockProposalReportArguments");
            if (userRoleInformation == null)
                throw new ArgumentNullException("userRoleInformation");

            report = new ReportDataSet();
            stockProposalReportData = new DataTable();
            this.database = database;
            this.userRoleInformation = userRoleInformation;
            this.stockProposalReportArguments = stockProposalReportArguments;
            this.spirId = stockProposalReportArguments.SpirId;
            this.previewModus = previewModus;
        }

        /// <summary>
        /// Lists the report columns in output order. SetReportData projects the loaded table onto
        /// exactly these names, so each one must match, without regard to case, a column from the
        /// query or one added later.
        /// </summary>
        private static List<string> ColumnNames
        {
            get
            {
                return new List<string>(new[]
                    {
                        "SPIRItemNo", "SAPMMArtNo", "EPCArtNo", "advartno", "sparedescr",
                        "manufactorderno", "supplordernumb", "measure", "consumption",
                        "minimalstock", "typeindicator", "description", "suppldelivtime",
                        "orderqnty", "supplprice", "itemvalue"
                    });
            }
        }

        /// <summary>
        /// The report name combines the PurchaseOrder attribute with the local time formatted as
        /// yyyyMMddHHmmss.
        /// </summary>
        public ReportDataSet Generate()
        {
            GetReportData();
            SetReportAttributes();
            SetReportData();
            report.name = GenerateReportName();

            return report;
        }

        private string GenerateReportName()
        {
            return string.Format("Stock_Proposal_{0}_{1}", report.attributes["PurchaseOrder"],
                DateTime.Now.ToString("yyyyMMddHHmmss"));
        }

        /// <summary>
        /// Fills stockProposalReportData, which later steps add columns to and read from.
        /// </summary>
        private void GetReportData()
        {
            var selectCommandText = new StringBuilder();
            selectCommandText.Append(
                "SELECT SpirSpare.SPIRItemNo, SparePart.SAPMMArtNo,SpareSuppl.EPCArtNo, SparePart.AdvArtNo, SparePart.SpareDescr, SpareSuppl.SupplOrderNumb, ");
            selectCommandText.Append(
                "SparePart.ManufactOrderNo, SparePart.Measure, SparePart.MinimalStock, TypeIndicator.[Index] as TypeIndicator, SpareSuppl.SupplDelivTime, ");
            selectCommandText.Append(
                "SpirSpare.OrderQnty, SpareSuppl.SupplPrice AS SupplPriceRaw, SpareSuppl.Currency, Currencie.ExchangeRate, TypeIndicator.Description ");
            selectCommandText.Append(
                "FROM TypeIndicator INNER JOIN (SparePart INNER JOIN ((SpareSuppl INNER JOIN Currencie ON SpareSuppl.Currency = Currencie.IsoCode) INNER JOIN SpirSpare ON SpareSuppl.SpareSupplID = SpirSpare.SupplierID) ");
            selectCommandText.Append(
                "ON (SparePart.SparePartID = SpirSpare.SparePartID) AND (SparePart.SparePartID = SpareSuppl.SparePartID)) ON TypeIndicator.TypeIndicatorID = SparePart.TypeIndicatorID ");
            // Only SPIR lines whose order quantity is set and non-zero, and whose Ordered value is
            // null, are listed, sorted by SPIR item number.
            selectCommandText.Append(
                "WHERE SpirSpare.OrderQnty Is Not Null AND SpirSpare.Ordered is Null AND SpirSpare.SpirID=@SPIRID AND SpirSpare.OrderQnty<>0 ORDER BY SpirSpare.SPIRItemNo");

            DbParameter spirIdParameter = database.CreateParameter("@SPIRID", spirId);

            DataSet dataSet =
                database.ExecuteDataSet(database.CreateSqlCommand(selectCommandText.ToString(), spirIdParameter));

            // A null result or one without tables stops the report with InvalidDataException; an
            // empty table is accepted.
            if (dataSet == null || dataSet.Tables.Count == 0)
            {
                throw new InvalidDataException("No valid dataset was returned when retrieving data for the stock proposal report.");
            }

            stockProposalReportData = dataSet.Tables[0];
        }

        private void AddAdditionalColumnsToReport(double spirExchangeRate)
        {
            stockProposalReportData.Columns.Add("SupplPrice", typeof (Double));
            // The supplier price is divided by its own currency's rate and multiplied by the
            // report currency's rate. The rate is written with the invariant culture so the
            // expression uses a decimal point. For example, a price of 100 at rate 2, with a
            // report rate of 1.5, gives 75.
            stockProposalReportData.Columns["SupplPrice"].Expression = "SupplPriceRaw / ExchangeRate * " +
                                                                       spirExchangeRate.ToString(CultureInfo.InvariantCulture);

            stockProposalReportData.Columns.Add("itemvalue", typeof (Double));
            // Item value is the converted price times the order quantity, so 75 with a quantity of
            // 4 gives 300. Consumption is a plain text column that is filled per row.
            stockProposalReportData.Columns["itemvalue"].Expression = "SupplPrice * orderqnty";
            stockProposalReportData.Columns.Add("Consumption", typeof (String));
        }


        private void SetReportData()
        {
            // Requires the Currency1 attribute, so SetReportAttributes must have run first.
            double currencyExchangeRate = GetCurrencyExchangeRate(report.attributes["Currency1"]);

            AddAdditionalColumnsToReport(currencyExchangeRate);

            foreach (DataRow dr in stockProposalReportData.Rows)
            {
                // Every row shows the same line of dots under Consumption.
                dr["Consumption"] = ".........";

                // Remove leading zeros from SAPMMArtNo
                dr["SAPMMArtNo"] = dr["SAPMMArtNo"].ToString().TrimStart(new[] {'0'});
            }

            // ToTable with false keeps every row, including identical ones, and keeps only the
            // listed columns in that order. This drops helper columns such as SupplPriceRaw,
            // ExchangeRate and Currency.
            DataView dataView = new DataView(stockProposalReportData);
            report.datatable = dataView.ToTable(false, ColumnNames.ToArray());
        }

        private double GetCurrencyExchangeRate(string isocode)
        {
            // With no currency code the rate is 1.0, so each price is only divided by its own
            // currency's rate.
            if (string.IsNullOrWhiteSpace(isocode))
            {
                return 1.0;
            }

            string selectCommandText = "SELECT exchangerate FROM Currencie WHERE isocode = @IsoCode";
            DbParameter isoCodeParameter = database.CreateParameter("@IsoCode", isocode);
            return Convert.ToDouble(database.ExecuteScalar(database.CreateSqlCommand(selectCommandText, isoCodeParameter)));
        }

        private void SetReportAttributes()
        {
            var attributesForStockProposalReport = new Dictionary<string, string>();

            StringBuilder selectCommandText = new StringBuilder();

            // Currency1 and Currency2 hold the same SPIR currency under two keys.
            selectCommandText.Append(
                "SELECT DISTINCT Spir.SPIRDescrip, Project.PROJECTNAME, Spir.PurchaseOrder, Company.Name, Spir.SupplRef, ");
            selectCommandText.Append("Spir.OrgCurrency AS Currency1, Spir.OrgCurrency AS Currency2, Project.PROJECTCODE ");
            selectCommandText.Append("FROM Company ");
            selectCommandText.Append(
                "INNER JOIN (Project INNER JOIN Spir ON Project.PROJECTCODE = Spir.ProjectCode) ON Company.COMPANYID = Spir.EquipmSuppl ");
            selectCommandText.Append("WHERE Spir.SPIRID=@SPIRID");

            var spirIdParameter = database.CreateParameter("@SPIRID", spirId);

            var reader = database.ExecuteReader(
                database.CreateSqlCommand(selectCommandText.ToString(), spirIdParameter));

            try
            {
                if (reader.HasRows)
                {
                    // Each column name becomes a dictionary key through Add, which throws on a
                    // repeated key, so the query must return at most one row.
                    while (reader.Read())
                    {
                        // The last column, PROJECTCODE, is skipped and never becomes an attribute.
                        // A NULL value becomes an empty string.
                        for (int i = 0; i < reader.FieldCount - 1; i++)
                        {
                            attributesForStockProposalReport.Add(reader.GetName(i), reader.IsDBNull(i) ? string.Empty : reader.GetString(i));
                        }
                    }
                }

                // The reader is closed through the database after reading and disposed again in
                // the finally block, so it is released even when reading throws.
                database.CloseAndDispose(reader);
            }
            finally
            {
                if (reader != null)
                    ((IDisposable) reader).Dispose();
            }

            AddAttributesToReport(attributesForStockProposalReport);
        }

        /// <summary>
        /// Adds the caller's fields and the user details to the attributes read from the database.
        /// The Currency1 fallback and the title are added last, and then the whole dictionary
        /// replaces the report's attributes.
        /// </summary>
        private void AddAttributesToReport(Dictionary<string, string> attributesForStockProposalReport)
        {
            attributesForStockProposalReport.Add("RequisitionNo", stockProposalReportArguments.RequisitionNo);
            attributesForStockProposalReport.Add("DateRequired", stockProposalReportArguments.Date);
            // The Originator and Standardizer values carry fixed leading spaces as part of the
            // stored text.
            attributesForStockProposalReport.Add("Originator",
                string.Format("             {0}", stockProposalReportArguments.Originator));
            attributesForStockProposalReport.Add("Approved", stockProposalReportArguments.Approved);
            attributesForStockProposalReport.Add("Buyer", stockProposalReportArguments.Buyer);
            attributesForStockProposalReport.Add("Standardizer",
                string.Format("          {0}", stockProposalReportArguments.Standardizer));
            attributesForStockProposalReport.Add("Reason", stockProposalReportArguments.Reason);
            attributesForStockProposalReport.Add("StoreNo", stockProposalReportArguments.StoreNo);

            AddOriginatorDataToAttributes(stockProposalReportArguments.Originator, attributesForStockProposalReport);
            AddApprovedDataToAttributes(stockProposalReportArguments.Approved, attributesForStockProposalReport);
            AddBuyerDataToAttributes(stockProposalReportArguments.Buyer, attributesForStockProposalReport);
            AddStandardizerDataToAttributes(stockProposalReportArguments.Standardizer, attributesForStockProposalReport);
            AddCurrencyDataToAttributes(attributesForStockProposalReport);
            AddTitleDataToAttributes(attributesForStockProposalReport);

            report.attributes = attributesForStockProposalReport;
        }

        private void AddTitleDataToAttributes(Dictionary<string, string> attributesForStockProposalReport)
        {
            // Preview mode marks the title as a draft preview.
            string title = previewModus ? "STOCK PROPOSAL - DRAFT PREVIEW" : "STOCK PROPOSAL";

            attributesForStockProposalReport.Add("Title", title);
        }

        private void AddCurrencyDataToAttributes(Dictionary<string, string> attributesForStockProposalReport)
        {
            // When the SPIR has no currency of its own, the currency of the first listed part is
            // used for both currency attributes, and SetReportData then uses it for its rate. With
            // no rows both attributes stay blank and the rate is 1.0.
            if (string.IsNullOrWhiteSpace(attributesForStockProposalReport["Currency1"]) &&
                stockProposalReportData.Rows.Count > 0)
            {
                attributesForStockProposalReport["Currency1"] = stockProposalReportData.Rows[0]["Currency"].ToString();
                attributesForStockProposalReport["Currency2"] = stockProposalReportData.Rows[0]["Currency"].ToString();
            }
        }

        private void AddStandardizerDataToAttributes(string standardizer,
            Dictionary<string, string> attributesForStockProposalReport)
        {
            if (!string.IsNullOrEmpty(standardizer))
            {
                // Single quotes are doubled so the name forms a valid DataTable filter literal: a
                // name A'B becomes UserName = 'A''B'. The named user must have a row in
                // userRoleInformation, because dataRow[0] is read without checking the result
                // length.
                string applyFilter = string.Format("UserName = '{0}'", standardizer.Replace("'", "''"));
                var dataRow = userRoleInformation.Select(applyFilter);

                attributesForStockProposalReport.Add("StaRefInd", "          " + dataRow[0]["UserEmail"]);
                attributesForStockProposalReport.Add("StaTel", "          " + dataRow[0]["TelephoneNumber"]);
            }
            else
            {
                attributesForStockProposalReport.Add("StaRefInd", string.Empty);
                attributesForStockProposalReport.Add("StaTel", string.Empty);
            }
        }

        private void AddBuyerDataToAttributes(string buyer, Dictionary<string, string> attributesForStockProposalReport)
        {
            if (!string.IsNullOrEmpty(buyer))
            {
                // Same lookup as for the standardizer, but the values are stored without leading
                // spaces.
                string applyFilter = string.Format("UserName = '{0}'", buyer.Replace("'", "''"));
                var dataRow = userRoleInformation.Select(applyFilter);
                attributesForStockProposalReport.Add("BuyRefInd", dataRow[0]["UserEmail"].ToString());
                attributesForStockProposalReport.Add("BuyTel", dataRow[0]["TelephoneNumber"].ToString());
            }
            else
            {
                attributesForStockProposalReport.Add("BuyRefInd", string.Empty);
                attributesForStockProposalReport.Add("BuyTel", string.Empty);
            }
        }

        private void AddApprovedDataToAttributes(string approved,
            Dictionary<string, string> attributesForStockProposalReport)
        {
            if (!string.IsNullOrEmpty(approved))
            {
                string applyFilter = string.Format("UserName = '{0}'", approved.Replace("'", "''"));
                var dataRow = userRoleInformation.Select(applyFilter);
                attributesForStockProposalReport.Add("AppRefInd", dataRow[0]["UserEmail"].ToString());
                attributesForStockProposalReport.Add("AppTel", dataRow[0]["TelephoneNumber"].ToString());
            }
            else
            {
                attributesForStockProposalReport.Add("AppRefInd", string.Empty);
                attributesForStockProposalReport.Add("AppTel", string.Empty);
            }
        }

        private void AddOriginatorDataToAttributes(string originator,
            Dictionary<string, string> attributesForStockProposalReport)
        {
            // Without an originator the labels are still written with no value, unlike the other
            // users, whose attributes become empty strings.
            if (!string.IsNullOrEmpty(originator))
            {
                string applyFilter = string.Format("UserName = '{0}'", originator.Replace("'", "''"));
                var dataRow = userRoleInformation.Select(applyFilter);
                attributesForStockProposalReport.Add("OrgRefInd",
                    "Ref. ind.:          " + dataRow[0]["UserEmail"]);
                attributesForStockProposalReport.Add("OrgTel", " Tel:                 " + dataRow[0]["TelephoneNumber"]);
            }
            else
            {
                attributesForStockProposalReport.Add("OrgRefInd", "Ref. ind.:");
                attributesForStockProposalReport.Add("OrgTel", " Tel:");
            }
        }
    }
}
