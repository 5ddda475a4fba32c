/*
 * Checks imported SPIL spare-part rows before loading: it flags rows to drop and writes errors and
 * warnings to the spare-part log. Two in-file passes work on sorted copies of the import table.
 * The first sorts by original manufacturer, manufacturer part number and supplier name, and writes
 * the dropSparePart column. The second sorts by supplier part number, passes over rows the first
 * pass set to true, and can mark more. Other members compare a row with the loaded table of
 * existing supplier parts, keep supplier parts and manufacturer parts paired through
 * mSparePartOrgMfcRegister across calls, compare attribute columns between two rows, and set the
 * view's sort order. Every logged problem raises generalInfoLogSummary and a per-order LogSummary,
 * which is either passed in or looked up in mSPIRLogEntrys.
 */
using System;
using System.Collections.Generic;
using Espir_Data;
using Espir_Properties;
using System.Windows.Forms;
using System.Data;

namespace ObmeRex
{
    public partial class ImportSPILBus : BaseBus
    {
        /**
         * Finds duplicate combinations of Original Manufacturer name + Original Manufacturer's Part Number within the same spil file
         * If a duplicate is found, the user is informed and the decision is made
         * that the first occurring record remains and the subsequent entries with associated different spare supplier details are dropped
         */
        private DataTable CheckDuplicateoriginalManufInfoAcrossSPILFile(DataTable impxls)
        {
            // tempTable first points at the caller's table, so setting DefaultView.Sort below also
            // changes the caller's view. ToTable then builds a new sorted table, and only that
            // copy gets the dropSparePart values and is returned.
            DataTable tempTable = impxls;
            // The check needs supplier name and number as mandatory mappings, manufacturer name
            // and number as optional mappings, and the purchase order mapping. If any one is
            // missing, null is returned and no row is checked.
            if (!MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart].ContainsKey("cmbSPName")
                || !MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart].ContainsKey("cmbEqPartNo"))
            {
                return null;
            }
            if (!OptionalHeaderNamesList[(int)SPILOptions.spilSparePart].ContainsKey("cmbOrgPartNo")
                || !OptionalHeaderNamesList[(int)SPILOptions.spilSparePart].ContainsKey("cmbOrgManufName"))
            {
                return null;
            }
            if (!MandatoryHeaderNamesList[(int)SPILOptions.spilData].ContainsKey("cmbPurchOrder"))
            {
                return null;
            }

            // Sorting by manufacturer name, then manufacturer part number, then supplier name puts
            // all rows of one manufacturer pair together, grouped by supplier inside the pair. The
            // loop therefore only compares each row with the baseline built from the rows before
            // it.
            String orderByClause = OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgManufName"] + ", "
                                    + OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgPartNo"] + ", "
                                    + MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"].ToString();

            tempTable.DefaultView.Sort = orderByClause;
            tempTable = tempTable.DefaultView.ToTable("impxls"); // sorted table

            // leadingRowIndex is raised at the end of every pass, so inside the loop it is always
            // rowIndex - 1, the row just before the current one.
            int leadingRowIndex = 0;

            // The baseline starts from row 0, so the table must hold at least one row, and the
            // loop starts at row 1. These variables hold the supplier name, supplier number and
            // manufacturer pair that the next row is compared against.
            String sparePartName = tempTable.Rows[leadingRowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"]].ToString().Trim();
            String sparePartNumber = tempTable.Rows[leadingRowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"]].ToString().Trim();

            String orgManufName = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgManufName"]].ToString().Trim();
            String orgPartNo = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgPartNo"]].ToString().Trim();

            String nextOrgManufName = String.Empty;
            String nextOrgManufPartNo = String.Empty;

            String nextSparePartName = String.Empty;
            String nextSparePartNumber = String.Empty;
            // Row 0 is never dropped by this pass, since it is the first row of its group in
            // sorted order. The table must already have a dropSparePart column for this write.
            tempTable.Rows[0]["dropSparePart"] = false;

            for (int rowIndex = 1; rowIndex < tempTable.Rows.Count; rowIndex++)
            {
                // Values are trimmed and compared with String.Equals, which is ordinal and
                // case-sensitive, so 'abc' and 'ABC' count as different values.
                nextOrgManufPartNo = tempTable.Rows[rowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgPartNo"]].ToString().Trim();
                nextOrgManufName = tempTable.Rows[rowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgManufName"]].ToString().Trim();

                // A row with a blank manufacturer name or blank manufacturer number is not checked
                // and is always kept; it only moves the baseline on.
                if (!nextOrgManufPartNo.Equals(String.Empty) && !nextOrgManufName.Equals(String.Empty))
                {
                    // Only the manufacturer pair is compared here; the supplier name and number
                    // below decide whether a repeat is harmless or a conflict. Example in sorted
                    // order: (M, 1, S, A) is the baseline. (M, 1, S, A) is kept as the same
                    // supplier part. (M, 1, S, B) is dropped with Error1021. (M, 1, T, C) is kept
                    // and becomes the new baseline because the supplier name changed.
                    if (orgManufName.Equals(nextOrgManufName) && orgPartNo.Equals(nextOrgManufPartNo))
                    {
                        // Combination of Original Manufacturer + Original Manufacturer Number appears more than once in the table
                        // Next step is to determine if that equates to multiple Supplier Parts' information

                        nextSparePartName = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"]].ToString().Trim();
                        nextSparePartNumber = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"]].ToString().Trim();

                        if (sparePartName.Equals(nextSparePartName))
                        {
                            // Same Supplier - Same Organisation - Same Original Manufacturer
                            // There is an association match, but there might be multiple original manufacturer parts matching the supplier and equipement spare part number

                            if (sparePartNumber.Equals(nextSparePartNumber))
                            {
                                // Same Supplier - Same Organisation - Same Original Manufacturer
                                // Same Supplier Spare Part Reference
                                // Ther is nothing wrong and this association has been captured in the previouss row(s)

                                tempTable.Rows[rowIndex]["dropSparePart"] = false;

                                // The supplier baseline moves to this row, while the manufacturer
                                // pair is taken from the row just before it.
                                sparePartName = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"]].ToString().Trim();
                                sparePartNumber = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"]].ToString().Trim();
                                orgManufName = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgManufName"]].ToString().Trim();
                                orgPartNo = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgPartNo"]].ToString().Trim();
                            }
                            else
                            {
                                // ERROR if the two spare parts are equal and only differ in their supplier part number
                                // The case of the two spare parts being exact duplicates (sup name + sup part number) has been handled in the previous preparation step of this SPIL
                                // Original Manufacturer Part Number can be both the same or different

                                tempTable.Rows[rowIndex]["dropSparePart"] = true;

                                // The baseline is not moved in this branch. Every later row of the
                                // group is still compared with the supplier part kept before it,
                                // and each further differing number is dropped and logged in turn.
                                int rowNumber;
                                // cmbPartDescr and cmbSpirDescr are read without a ContainsKey
                                // check, so those mappings and the ExcelRowNumber column must be
                                // present whenever a conflict is found.
                                string spareDescription = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbPartDescr"]].ToString().Trim();
                                String msg = "The combination Original Manufacturer - part number '" + orgManufName + " - " + orgPartNo
                                            + "' occurs at least twice in the SPIL, associated with different Supplier part numbers '" + sparePartNumber + "' and '" + nextSparePartNumber
                                            + "'. Spare part with description '" + spareDescription + "' will be dropped.";

                                String spirOrder = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilData]["cmbPurchOrder"]].ToString().Trim();
                                String spirDescr = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilData]["cmbSpirDescr"]].ToString().Trim();

                                // If ExcelRowNumber does not parse, TryParse sets rowNumber to 0
                                // and the log entry carries row 0.
                                Int32.TryParse(tempTable.Rows[rowIndex]["ExcelRowNumber"].ToString(), out rowNumber);
                                writeToLog(mSParePartLogValue, spirOrder, spirDescr, rowNumber, "Error1021", msg);

                                // The per-order summary is read, raised and stored back, which
                                // keeps the count in the dictionary even if LogSummary is a value
                                // type. A purchase order with no entry raises an error
                                // DecisionEvent with an OK button instead, and the error is then
                                // counted only in the general summary.
                                if (mSPIRLogEntrys.ContainsKey(spirOrder))
                                {
                                    LogSummary logSummary = mSPIRLogEntrys[spirOrder];
                                    logSummary.NumberOfErrors++;
                                    mSPIRLogEntrys[spirOrder] = logSummary;
                                }
                                else
                                {
                                    DecisionEventArgs er = new DecisionEventArgs("SPIL import", "Unexpected error occurred - unkown key" + Environment.NewLine + "Please reload the SPIL", DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Error);
                                    RaiseDecisionEvent(er);
                                }

                                generalInfoLogSummary.NumberOfErrors++;
                            }
                        }
                        else
                        {   // Same Supplier - Same Organisation - Same Original Manufacturer
                            // But Different Supplier Spare Part 

                            sparePartName = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"]].ToString().Trim();
                            // A different supplier for the same manufacturer pair is allowed. This
                            // row becomes the baseline, so later rows of the same supplier are
                            // checked against it.
                            sparePartNumber = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"]].ToString().Trim();
                            orgManufName = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgManufName"]].ToString().Trim();
                            orgPartNo = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgPartNo"]].ToString().Trim();

                            tempTable.Rows[rowIndex]["dropSparePart"] = false;
                        }
                    }
                    else
                    {
                        // Combination of Organisation - Original Manufacturer - Original Manufacturer Number occurs only once

                        sparePartName = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"]].ToString().Trim();
                        // A new manufacturer pair starts here, so every baseline value, the pair
                        // included, comes from this row.
                        sparePartNumber = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"]].ToString().Trim();
                        orgManufName = tempTable.Rows[rowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgManufName"]].ToString().Trim();
                        orgPartNo = tempTable.Rows[rowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgPartNo"]].ToString().Trim();

                        tempTable.Rows[rowIndex]["dropSparePart"] = false;
                    }
                }
                else
                {
                    // No original manufacturer part number info provided

                    sparePartName = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"]].ToString().Trim();
                    // The supplier baseline moves to this row, but the manufacturer pair baseline
                    // is taken from the previous row, not from this blank one.
                    sparePartNumber = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"]].ToString().Trim();
                    orgManufName = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgManufName"]].ToString().Trim();
                    orgPartNo = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgPartNo"]].ToString().Trim();

                    tempTable.Rows[rowIndex]["dropSparePart"] = false;
                }

                leadingRowIndex++;
            }

            // Every row of the returned copy has dropSparePart set to true or false by this pass.
            return tempTable;
        }

        /// <summary>
        /// Finds cases where one supplier part number stands for different original manufacturer
        /// parts within the file. Rows already flagged by the previous check are passed over. A row
        /// is dropped when it shares a supplier part number with its neighbour but differs in
        /// supplier name, manufacturer name or manufacturer part number. Of the rows that share a
        /// number, the first one in the sorted order that the previous check kept is kept. Returns
        /// null when a required column mapping is absent.
        /// </summary>
        private DataTable CheckDuplicatePartNumbersAcrossSPILFile(DataTable impxls)
        {
            // As in the manufacturer check, the caller's DefaultView sort is changed, and only the
            // returned sorted copy carries this pass's marks. ToTable copies the dropSparePart
            // column, so marks from the first pass carry over.
            DataTable tempTable = impxls;
            if (!MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart].ContainsKey("cmbSPName")
                || !MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart].ContainsKey("cmbEqPartNo"))
            {
                return null;
            }
            if (!OptionalHeaderNamesList[(int)SPILOptions.spilSparePart].ContainsKey("cmbOrgPartNo")
                || !OptionalHeaderNamesList[(int)SPILOptions.spilSparePart].ContainsKey("cmbOrgManufName"))
            {
                return null;
            }
            if (!MandatoryHeaderNamesList[(int)SPILOptions.spilData].ContainsKey("cmbPurchOrder"))
            {
                return null;
            }

            // Sorting on the supplier part number alone puts all rows that share a number next to
            // each other, so each checked row is compared only with the baseline of its run.
            tempTable.DefaultView.Sort = MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"];
            tempTable = tempTable.DefaultView.ToTable("impxls"); // sorted table

            int leadingRowIndex = 0;

            // Row 0 is read before the loop, so the table must hold at least one row.
            String sparePartName = tempTable.Rows[leadingRowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"]].ToString().Trim();
            String sparePartNumber = tempTable.Rows[leadingRowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"]].ToString().Trim();

            String orgManufName = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgManufName"]].ToString().Trim();
            String orgPartNo = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgPartNo"]].ToString().Trim();

            String nextSparePartNumber = String.Empty;
            String nextSparePartName = String.Empty;

            String nextOrgManufName = String.Empty;
            String nextOrgManufPartNo = String.Empty;
            // A first row dropped by the previous check stays dropped; a blank baseline number
            // matches no row, so the next row starts the comparison.
            if (Equals(tempTable.Rows[0]["dropSparePart"], true))
                sparePartNumber = String.Empty;
            else
                tempTable.Rows[0]["dropSparePart"] = false;

            for (int rowIndex = 1; rowIndex < tempTable.Rows.Count; rowIndex++)
            {
                // A dropSparePart cell that holds DBNull has type code DBNull, not Boolean, so a
                // row with no mark is checked like a kept one. Only a stored true skips the row.
                TypeCode dropTypeCode = Type.GetTypeCode(tempTable.Rows[rowIndex]["dropSparePart"].GetType());
                if (tempTable.Rows[rowIndex]["dropSparePart"] != null && dropTypeCode == TypeCode.Boolean && Convert.ToBoolean(tempTable.Rows[rowIndex]["dropSparePart"]) == true)
                {
                    // A row dropped earlier is not checked again, and the baseline stays on the
                    // last row that is kept.
                }
                else
                {
                    nextSparePartNumber = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"]].ToString().Trim();

                    if (!nextSparePartNumber.Equals(String.Empty))
                    {
                        // Example, with values listed as (supplier name, supplier number,
                        // manufacturer name, manufacturer number) and baseline (S, P, M, 1): (S,
                        // P, M, 1) is kept. (S, P, M, 2) is dropped with Error1022. (T, P, M, 1)
                        // is also dropped, because the supplier name differs. (S, Q, M, 1) starts
                        // a new run and becomes the baseline.
                        if (sparePartNumber.Equals(nextSparePartNumber))
                        {
                            nextSparePartName = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"]].ToString().Trim();
                            nextOrgManufPartNo = tempTable.Rows[rowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgPartNo"]].ToString().Trim();
                            nextOrgManufName = tempTable.Rows[rowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgManufName"]].ToString().Trim();

                            if (sparePartName.Equals(nextSparePartName) && orgPartNo.Equals(nextOrgManufPartNo) && orgManufName.Equals(nextOrgManufName))
                            {
                                // Same Supplier Name -  Same Part Number - Same Org Manuf Name - Same Org Manuf Part number
                                // Means it is an exact duplicate and this has previously been detected in a preparation step

                                tempTable.Rows[rowIndex]["dropSparePart"] = false;

                            }
                            else
                            {
                                // Same Supplier Part Number was used to reference different original manufacturer spare parts
                                tempTable.Rows[rowIndex]["dropSparePart"] = true;

                                // The baseline is not moved when a row is dropped, so every later
                                // row with the same number is still compared with the row kept
                                // first.
                                int rowNumber;
                                // cmbPartDescr, cmbSpirDescr and the ExcelRowNumber column are
                                // read without checks, so they must be present whenever a conflict
                                // is found.
                                string spareDescription = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbPartDescr"]].ToString().Trim();
                                String msg = "Supplier's part number '" + nextSparePartName + " - " + nextSparePartNumber
                                            + "' is associated with two different original manufacturer part numbers '" + orgManufName + " - " + orgPartNo
                                            + "' and '" + nextOrgManufName + " - " + nextOrgManufPartNo + "'. Spare part with description '" + spareDescription + "' will be dropped.";

                                String spirOrder = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilData]["cmbPurchOrder"]].ToString().Trim();
                                String spirDescr = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilData]["cmbSpirDescr"]].ToString().Trim();

                                Int32.TryParse(tempTable.Rows[rowIndex]["ExcelRowNumber"].ToString(), out rowNumber);
                                writeToLog(mSParePartLogValue, spirOrder, spirDescr, rowNumber, "Error1022", msg);

                                // The general counter is raised before the per-order lookup, so it
                                // counts the error even when the order is unknown and the
                                // DecisionEvent is raised.
                                generalInfoLogSummary.NumberOfErrors++;

                                if (mSPIRLogEntrys.ContainsKey(spirOrder))
                                {
                                    LogSummary logSummary = mSPIRLogEntrys[spirOrder];
                                    logSummary.NumberOfErrors++;
                                    mSPIRLogEntrys[spirOrder] = logSummary;
                                }
                                else
                                {
                                    DecisionEventArgs er = new DecisionEventArgs("SPIL import", "Unexpected error occurred - unkown key" + Environment.NewLine + "Please reload the SPIL", DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Error);
                                    RaiseDecisionEvent(er);
                                }
                            }
                        }
                        else
                        {
                            // Different spare part case

                            sparePartName = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"]].ToString().Trim();
                            // A new supplier part number starts a run, so all baseline values come
                            // from this row.
                            sparePartNumber = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"]].ToString().Trim();
                            orgManufName = tempTable.Rows[rowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgManufName"]].ToString().Trim();
                            orgPartNo = tempTable.Rows[rowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgPartNo"]].ToString().Trim();

                            tempTable.Rows[rowIndex]["dropSparePart"] = false;
                        }
                    }
                    else
                    {
                        // A blank number becomes the baseline number. No row that reaches the
                        // comparison has a blank number, so the next checked row always starts a
                        // new run, and the manufacturer pair read here from the previous row is
                        // never compared.
                        sparePartName = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"]].ToString().Trim();
                        sparePartNumber = tempTable.Rows[rowIndex][MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"]].ToString().Trim();
                        orgManufName = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgManufName"]].ToString().Trim();
                        orgPartNo = tempTable.Rows[leadingRowIndex][OptionalHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbOrgPartNo"]].ToString().Trim();

                        tempTable.Rows[rowIndex]["dropSparePart"] = false;
                    }
                }

                leadingRowIndex++;
            }

            // Rows that the first pass set to true keep that value, since this pass never writes
            // to a skipped row.
            return tempTable;
        }

        /// <summary>
        /// Looks up an existing spare part by the supplier's order number and company ID in
        /// mExistingSpareSupplPartTable. It returns the SparePartID of the first matching row, or
        /// -1 when nothing matches or the table is null.
        /// </summary>
        private int CheckIfSparePartAlreadyExistInDatabase(SP pSP)
        {
            if (mExistingSpareSupplPartTable == null)
            {
                return -1;
            }

            // The imported order number goes through BOFunctions.Clean with 40 before it is
            // matched against the SupplOrderNumbClean column. When several rows match, the first
            // one Select returns is used.
            DataRow[] rows = mExistingSpareSupplPartTable.Select(
                                        "SupplOrderNumbClean = '" + BOFunctions.Clean(pSP.SpareSupplier.SupplOrderNumb, 40) + "'"
                                + " AND CompanyID = " + pSP.SpareSupplier.CompanyID.ToString());

            if (rows != null && rows.Length > 0)
            {
                return System.Convert.ToInt32(rows[0]["SparePartID"]);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Checks one imported row against existing supplier parts of the same company, using the
        /// cleaned manufacturer name, manufacturer number and supplier number. It returns -3 after
        /// logging Error1023, -2 after logging Warning1142, and -1 when nothing conflicts or the
        /// check cannot be made. The error test runs first, so a row that would match both cases
        /// yields -3 and logs only the error.
        /// </summary>
        private int CheckAgainst_OM_OMPN_EM_EMPN_CombinationsInTheDatabase(
                                String pOrgManufName, String pOrgManufactOrderNo, String pCompanyName, String pPartNummer,
                                String focalPoint, LogSummary logSummary, int rowNumber, String purchaseOrder, String spirDescription)
        {
            if (mExistingSpareSupplPartTable == null)
            {
                return -1;
            }

            String cleanOrgPartNumber = BOFunctions.Clean(pOrgManufactOrderNo, 40); // THIS IS IMPORTANT TO CLEAN
            String cleanOrgManufName = BOFunctions.Clean(pOrgManufName, 20);

            // The check is skipped only when both manufacturer values are empty after cleaning.
            // When just one is empty, it takes part in the filters as an empty string.
            if (cleanOrgManufName.Equals(String.Empty) && cleanOrgPartNumber.Equals(String.Empty))
            {
                return -1;
            }

            // A company ID below 1 is taken as no usable company, and the row is not checked.
            int cleanDbCompanyId = GetCompanyID(pCompanyName, focalPoint);

            if (cleanDbCompanyId < 1)
            {
                return -1;
            }

            String cleanImportedPartNumber = BOFunctions.Clean(pPartNummer, 40);

            /* A first possible match is: => A Related Original Manufacturer spare part has been re-referenced by the same or a different supplier 
               * where different is tested by CompanyId + SupplierOrderNumbClean differences.
               *  - SupplOrderNumbClean  DIFFERS - 
               */
            DataRow[] rows = mExistingSpareSupplPartTable.Select("ManufactClean = '" + cleanOrgManufName
                                                                + "' AND ManufactOrderNoClean = '" + cleanOrgPartNumber + "'"
                                                                + " AND CompanyID = '" + cleanDbCompanyId + "'"
                                                                + " AND SupplOrderNumbClean <> '" + cleanImportedPartNumber + "'");
            // Error case example: the table holds company 5 with manufacturer pair (M, 1) under
            // supplier number A. An import of (M, 1) for company 5 under number B matches this
            // filter and returns -3.
            if (rows != null && rows.Length > 0)
            {
                String otherSupplierPartNumber = rows[0]["SupplOrderNumb"].ToString();
                String err = "Original Manufacturer's part number '" + pOrgManufName + " - " + pOrgManufactOrderNo
                           + "' already exist in the database associated with another supplier's part number '" + pCompanyName + " - " + otherSupplierPartNumber
                           + "'. The current supplier's spare part '" + pCompanyName + " - " + pPartNummer
                           + "' cannot be associated with the same original manufacturer spare part. "
                           + "Please verify correctness of the current supplier and original manufacturer part numbers.";

                writeToLog(mSParePartLogValue, purchaseOrder, spirDescription, rowNumber, "Error1023", err);
                generalInfoLogSummary.NumberOfErrors++;
                logSummary.NumberOfErrors++;
                return -3;
            }

            /*A second possible match is a match based on CompanyID + Supplier's Order Numb
             * but the Org Manufact Name, Order Number or both have changed!
             *  
             *  - Org ManufClean DIFFERS    || 
             *  - Org ManufOrderNoClean DIFFERS - 
             */
            rows = mExistingSpareSupplPartTable.Select("CompanyID = '" + cleanDbCompanyId + "'"
                                                     + " AND SupplOrderNumbClean = '" + cleanImportedPartNumber + "'"
                                                     + " AND (ManufactClean <> '" + cleanOrgManufName + "'"
                                                         + " OR ManufactOrderNoClean <> '" + cleanOrgPartNumber + "')");

            // Warning case example: the table holds company 5, supplier number A, with pair (M,
            // 1). An import of number A with pair (M, 2) matches because the manufacturer number
            // differs, and returns -2. The message shows the stored raw Manufact and
            // ManufactOrderNo values rather than the cleaned ones.
            if (rows != null && rows.Length > 0)
            {
                String existingOrgManufName = rows[0]["Manufact"].ToString();
                String existingOrgManufOrderNo = rows[0]["ManufactOrderNo"].ToString();

                String msg = "Supplier's part number '" + pCompanyName + " - " + pPartNummer
                           + "' already exist in the database and has been associated with original manufacturer's part number '" + existingOrgManufName + " - " + existingOrgManufOrderNo
                           + "'. This could be intentional if the current original manufacturer's spare part '" + pOrgManufName + " - " + pOrgManufactOrderNo + "' represents a different revision, packaging or otherwise purposely revised association. "
                           + "Please verify correctness of the current supplier and original manufacturer part numbers.";
                writeToLog(mSParePartLogValue, purchaseOrder, spirDescription, rowNumber, "Warning1142", msg);

                generalInfoLogSummary.NumberOfWarnings++;
                logSummary.NumberOfWarnings++;
                return -2;
            }

            // -1 also covers an exact match of company, supplier number and manufacturer pair,
            // which neither filter selects.
            return -1;
        }

        /// <summary>
        /// Resolves a company name and focal point to an ID through baseTables and remembers only
        /// the most recent lookup. The key joins the cleaned name and the focal point with '||'.
        /// Example: calls for (A, F1), (A, F1), (B, F1) make two queries, the second call being
        /// served from the cache. Alternating between two companies queries on every call. Any
        /// result is cached, including one below 1.
        /// </summary>
        private int GetCompanyID(String name, String focalPoint)
        {
            string nomaslookup = BOFunctions.Clean(name, 30);
            
            // Cache hit attempt:
            String cacheLookupKey = nomaslookup + "||" + focalPoint;

            if (!cacheLookupKey.Equals(m_cachedCompanyKey))
            {
                /* Did not hit cache so perform actual query */
                m_cachedCompanyId = baseTables.GetCompanyID(nomaslookup, focalPoint);
                m_cachedCompanyKey = cacheLookupKey;
            }

            return m_cachedCompanyId;
        }

        /// <summary>
        /// Collects each distinct non-empty equipment tag of the batch as a key with a null
        /// Equipment value. It returns an empty register when no cmbTag column is mapped or the
        /// mapped column is absent. Rows[0] is read to reach the columns, so the batch must hold at
        /// least one row whenever a tag column is mapped.
        /// </summary>
        private Dictionary<String, Equipment> InitialiseEquipmentTagRegister(DataTable spilBatch)
        {
            Dictionary<String, Equipment> equipmentTagRegister = new Dictionary<string, Equipment>();
            String equipTag = null;

            if (OptionalHeaderNamesList[(int)SPILOptions.spilEquipment].ContainsKey("cmbTag"))
            {
                equipTag = OptionalHeaderNamesList[(int)SPILOptions.spilEquipment]["cmbTag"];
            }

            if (equipTag != null && spilBatch.Rows[0].Table.Columns.Contains(equipTag))
            {
                for (int rowIndex = 0; rowIndex < spilBatch.Rows.Count; rowIndex++)
                {
                    // Tags are trimmed and passed through BOFunctions.Truncate with 30 before the
                    // duplicate test, so two tags that give the same result share one entry. The
                    // first one is kept and repeats are ignored. Tags differing only in letter
                    // case are separate keys, since the dictionary uses the default string
                    // comparer.
                    String equipmentTag = BOFunctions.Truncate(spilBatch.Rows[rowIndex][equipTag].ToString().Trim(), 30);
                    if (!equipmentTag.Equals(String.Empty) && !equipmentTagRegister.ContainsKey(equipmentTag))
                    {
                        equipmentTagRegister.Add(equipmentTag, null);
                    }
                }
            }
            return equipmentTagRegister;
        }

        /// <summary>
        /// Compares the listed header fields between a leading row and a later row and logs one
        /// Warning1101 for each field whose trimmed text differs; the rows are not changed.
        /// pAcrossSpilCheck only chooses whether the message refers to the SPIL file or the SPIR.
        /// Example: with three fields listed and two of them differing, two warnings are logged and
        /// both counters rise by two.
        /// </summary>
        private void checkDataRowValues(DataRow pLeadingRow, DataRow pCurrentRow, String[] pValueToCheck, bool pAcrossSpilCheck)
        {
            foreach (String headerFieldName in pValueToCheck)
            {
                String columnName = null;

                // The field is looked up table by table, with the mandatory mapping checked before
                // the optional one. The first hit wins and ends the search.
                for (int tableIndex = 0; tableIndex < (int)SPILOptions.NumberOfSPILOptions; tableIndex++)
                {
                    if (MandatoryHeaderNamesList[tableIndex].ContainsKey(headerFieldName))
                    {
                        columnName = MandatoryHeaderNamesList[tableIndex][headerFieldName];
                        break;
                    }
                    if (OptionalHeaderNamesList[tableIndex].ContainsKey(headerFieldName))
                    {
                        columnName = OptionalHeaderNamesList[tableIndex][headerFieldName];
                        break;
                    }
                }



                // A field with no mapping, or whose column is missing from either row's table, is
                // skipped without a log entry.
                if (columnName != null && pLeadingRow.Table.Columns.Contains(columnName) && pCurrentRow.Table.Columns.Contains(columnName))
                {
                    if (!pLeadingRow[columnName].ToString().Trim().Equals(pCurrentRow[columnName].ToString().Trim()))
                    {
                        int rowNumber;
                        Int32.TryParse(pCurrentRow["ExcelRowNumber"].ToString(), out rowNumber);

                        String msg;

                        if (pAcrossSpilCheck)
                        {
                            msg = "has a different attribute value in column '" + columnName + "' compared to the first occurrence in the SPIL file. "
                                + "Leading spare part has value '" + pLeadingRow[columnName].ToString().Trim() + "', subsequent spare part has value: '"
                                + pCurrentRow[columnName].ToString().Trim() + "'. Leading spare part value will be stored in the database.";
                        }
                        else
                        {
                            msg = "has a different attribute value in column '" + columnName + "' compared to the first occurrence in the SPIR. "
                                + "Leading spare part has value '" + pLeadingRow[columnName].ToString().Trim() + "', subsequent spare part has value '"
                                + pCurrentRow[columnName].ToString().Trim() + "'. Leading spare part value will be stored in the database.";
                        }

                        // cmbPurchOrder, cmbSpirDescr, cmbEqPartNo and cmbSPName must be mapped
                        // here, since they are read without a ContainsKey check.
                        String spirOrder = pCurrentRow[MandatoryHeaderNamesList[(int)SPILOptions.spilData]["cmbPurchOrder"]].ToString().Trim();
                        String spirDescr = pCurrentRow[MandatoryHeaderNamesList[(int)SPILOptions.spilData]["cmbSpirDescr"]].ToString().Trim();

                        String equipPartNumber = pCurrentRow[MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"]].ToString().Trim();
                        String spName = pCurrentRow[MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"]].ToString().Trim();
                        writeToLog(mSParePartLogValue, spirOrder, spirDescr, rowNumber, "Warning1101", "Spare part '" + equipPartNumber + " - " + spName + "' " + msg);

                        // As in the duplicate checks, an unknown purchase order raises the error
                        // DecisionEvent, and the warning is then counted only in the general
                        // summary.
                        if (mSPIRLogEntrys.ContainsKey(spirOrder))
                        {
                            LogSummary logSummary = mSPIRLogEntrys[spirOrder];
                            logSummary.NumberOfWarnings++;
                            mSPIRLogEntrys[spirOrder] = logSummary;
                        }
                        else
                        {
                            DecisionEventArgs er = new DecisionEventArgs("SPIL import", "Unexpected error occurred - unkown key" + Environment.NewLine + "Please reload the SPIL", DecisionEventArgs.CYButtons.OK, DecisionEventArgs.CYIcons.Error);
                            RaiseDecisionEvent(er);
                        }

                        generalInfoLogSummary.NumberOfWarnings++;
                    }
                }
            }
        }

        /// <summary>
        /// For each supplier name, a supplier part number must map to one manufacturer pair, and a
        /// manufacturer pair must map to one supplier part number, across every row passed in.
        /// mSparePartOrgMfcRegister keeps its entries between calls. The first pairing registered
        /// for a key stays; later rows are compared with it and never replace it. A conflict logs
        /// Error1025 or Error1026 and sets isErrorFoundSkipLoading, but the row is not marked for
        /// dropping.
        /// </summary>
        private void CheckSparePartOrgMfcMatch(DataRow pCurrentRow, String spSupplName, String spSupplPartNumber, String spOrgMfcName, String spOrgMfcPartNumber)
        {
            /* case OM and/or OMPN not provided */
            if (String.IsNullOrWhiteSpace(spOrgMfcName) && String.IsNullOrWhiteSpace(spOrgMfcPartNumber))
            {
                // Only rows with both manufacturer values blank or whitespace are skipped. A row
                // with just one of them still takes part, with the blank value inside its keys.
                return; // perform independent test in write data table
            }

            /* Potential inconsistencies detected */
            String forwardKey = BOFunctions.Clean(spSupplName, 30).ToUpper() + "||"
                              + BOFunctions.Clean(spSupplPartNumber, 40);
            // The manufacturer name goes through CleanMask while the supplier name goes through
            // Clean. Both names are upper-cased here; the part numbers are not upper-cased in this
            // method.
            String forwardValue = BOFunctions.CleanMask(spOrgMfcName, 20).ToUpper() + "||"
                                + BOFunctions.Clean(spOrgMfcPartNumber, 40);

            // The backward key carries the supplier name, so the same manufacturer pair may belong
            // to different suppliers without conflict. Forward keys have two '||'-separated parts
            // and backward keys three, and both kinds are stored in the one register.
            String backwardKey = forwardValue + "||"
                               + BOFunctions.Clean(spSupplName, 30).ToUpper();

            // Example with values that cleaning leaves unchanged: row 1 (S, P1, M, 1) registers
            // S||P1 to M||1 and M||1||S to S||P1. Row 2 (S, P2, M, 1) passes the forward test, but
            // M||1||S already holds S||P1, so Error1026 is logged. Row 3 (S, P1, M, 2) fails the
            // forward test against M||1 and logs Error1025.
            if (!mSparePartOrgMfcRegister.ContainsKey(forwardKey))
            {
                mSparePartOrgMfcRegister.Add(forwardKey, forwardValue);
            }
            else if (!forwardValue.Equals(mSparePartOrgMfcRegister[forwardKey]))
            {
                // TryParse overwrites the -1 start value, setting 0 when ExcelRowNumber does not
                // parse.
                int rowNumber = -1;
                Int32.TryParse(pCurrentRow["ExcelRowNumber"].ToString(), out rowNumber);
                String spirOrder = pCurrentRow[MandatoryHeaderNamesList[(int)SPILOptions.spilData]["cmbPurchOrder"]].ToString().Trim();
                String spirDescr = pCurrentRow[MandatoryHeaderNamesList[(int)SPILOptions.spilData]["cmbSpirDescr"]].ToString().Trim();

                String msg = String.Format("Supplier spare part '{0} - {1}' has been associated with multiple similar original manufacturer spare parts matching '{2}' and '{3}'. "
                                            + "These original manufacturer references shall be reconciled before loading.",
                                            spSupplName, spSupplPartNumber, forwardValue, mSparePartOrgMfcRegister[forwardKey]);

                writeToLog(mSParePartLogValue, spirOrder, spirDescr, rowNumber, "Error1025", msg);

                // Unlike the other checks, an unknown purchase order raises no DecisionEvent here,
                // and the error is then counted only in the general summary.
                if (mSPIRLogEntrys.ContainsKey(spirOrder))
                {
                    LogSummary logSummary = mSPIRLogEntrys[spirOrder];
                    logSummary.NumberOfErrors++;
                    mSPIRLogEntrys[spirOrder] = logSummary;
                }

                // This method only sets the flag to true; it never clears it.
                isErrorFoundSkipLoading = true;
                generalInfoLogSummary.NumberOfErrors++;
            }

            // The backward test runs even when the forward test has just logged an error, so one
            // row can log both Error1025 and Error1026.
            if (!mSparePartOrgMfcRegister.ContainsKey(backwardKey))
            {
                mSparePartOrgMfcRegister.Add(backwardKey, forwardKey);
            }
            else if (!forwardKey.Equals(mSparePartOrgMfcRegister[backwardKey]))
            {
                int rowNumber = -1;
                Int32.TryParse(pCurrentRow["ExcelRowNumber"].ToString(), out rowNumber);
                String spirOrder = pCurrentRow[MandatoryHeaderNamesList[(int)SPILOptions.spilData]["cmbPurchOrder"]].ToString().Trim();
                String spirDescr = pCurrentRow[MandatoryHeaderNamesList[(int)SPILOptions.spilData]["cmbSpirDescr"]].ToString().Trim();

                String msg = String.Format("Original Manufacturer spare part '{0} - {1}' has been associated with multiple different equipment spare parts matching '{2}' and '{3}'. "
                                            + "These equipment references shall be reconciled before loading.",
                                             spOrgMfcName, spOrgMfcPartNumber, forwardKey, mSparePartOrgMfcRegister[backwardKey]);

                writeToLog(mSParePartLogValue, spirOrder, spirDescr, rowNumber, "Error1026", msg);

                if (mSPIRLogEntrys.ContainsKey(spirOrder))
                {
                    LogSummary logSummary = mSPIRLogEntrys[spirOrder];
                    logSummary.NumberOfErrors++;
                    mSPIRLogEntrys[spirOrder] = logSummary;
                }

                isErrorFoundSkipLoading = true;
                generalInfoLogSummary.NumberOfErrors++;
            }
        }

        /* Detecting errors in the spare part setup is quite heavy due to the combination of equipment, spare part and equipment-associated
         * combinations of the header attribute values. To make detection of errors easier a sorting mechanism is preferred
         * The order of iterations is important, this is why the fields that define the spil batch itself are also considered
         */
        private void SortImportedSpilData(DataTable importedSPILData)
        {
            // Only the DefaultView sort order is set; the table's rows are not moved, so callers
            // see the order only through DefaultView or a table built from it. All five header
            // mappings are read without ContainsKey, so each of them must be present.
            String equipTagHeader = MandatoryHeaderNamesList[(int)SPILOptions.spilEquipment]["cmbEquipDescr"];
            String equipManufModHeader = MandatoryHeaderNamesList[(int)SPILOptions.spilEquipment]["cmbManufModelType"];
            String unitHeader = MandatoryHeaderNamesList[(int)SPILOptions.spilEquipment]["cmbUnits"];
            String spHeader = MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbSPName"];
            String spPartNoHeader = MandatoryHeaderNamesList[(int)SPILOptions.spilSparePart]["cmbEqPartNo"];
            // ExcelRowNumber is the last sort key, so rows equal on all five header values are
            // ordered by it.
            importedSPILData.DefaultView.Sort = String.Format("{0}, {1}, {2}, {3}, {4}, {5}", equipTagHeader, equipManufModHeader, unitHeader, spHeader, spPartNoHeader, "ExcelRowNumber");
        }
    }
}
