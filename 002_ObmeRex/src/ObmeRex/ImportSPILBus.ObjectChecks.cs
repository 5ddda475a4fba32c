/*
 * Validates one spreadsheet row's spare part, equipment manufacturer and equipment unit data
 * before it is imported. Mandatory values are re-checked from fields already set on the objects.
 * Optional values are read straight from the batch DataRow, and only when both the column map and
 * the table contain the column. Each finding goes through writeToLog and raises a counter in the
 * class-level generalInfoLogSummary and in the per-SPIR LogSummary passed by reference. Warnings
 * only shorten or drop a value, while errors also set the isErrorFoundSkipLoading flag.
 * HandleUnits relies on a tag register shared by the caller across equipments to detect duplicate
 * tags and resolve parent tags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Linq;
using System.Collections.Concurrent;

using Espir_Properties;
using Espir_Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;

namespace ObmeRex
{
    public partial class ImportSPILBus : BaseBus
    {
        #region Spare Part object helper methods

        /// <summary>
        /// Validates and normalises one spare part in place. Description, drawing and position
        /// numbers and the supplier part number are checked for every part. Unit of measure and the
        /// descriptive optional fields are checked only for a leading spare part. Supplier terms
        /// and advice quantities are checked when the part leads overall or within the SPIR. The
        /// error branches shown log and set isErrorFoundSkipLoading without returning, so later
        /// fields in the same row are still checked and reported.
        /// </summary>
        private void CheckSparePartObject(ref SP sparePart, ref LogSummary logSummary, DataRow batchRow, DataColumnCollection columns, int rowNumber)
        {
            // The description is checked first, and its result is passed as the object description
            // in every later message, so logs name the part by its checked text. This call itself
            // still reports under the value as it was before checking.
            sparePart.SpareParts.SpareDescr = CheckMandatoryString(sparePart.SpareParts.SpareDescr, 50, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbPartDescr"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, false, ref logSummary);
            sparePart.SpareSpirEquips.DrawNo = CheckMandatoryString(sparePart.SpareSpirEquips.DrawNo, 80, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbDrawNo"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, true, ref logSummary);
            sparePart.SpareSpirEquips.PosNo = CheckMandatoryString(sparePart.SpareSpirEquips.PosNo, 80, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbPosNo"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, true, ref logSummary);
            // Optional columns all follow this pattern. The column map must contain the key, and
            // the batch table must contain the mapped header after trimming. Otherwise the field
            // keeps whatever value the object already had. The three URL fields are capped at 255
            // characters.
            if (OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbWebPartsLists") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbWebPartsLists"].ToString().Trim()))
            {
                sparePart.SpareSpirEquips.URLTechSpec = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbWebPartsLists"]].ToString().Trim(), 255, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbWebPartsLists"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
            }
            if (OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbWebManufDraw") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbWebManufDraw"].ToString().Trim()))
            {
                sparePart.SpareSpirEquips.URLManufDraw = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbWebManufDraw"]].ToString().Trim(), 255, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbWebManufDraw"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
            }
            if (OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbWebMaintManual") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbWebMaintManual"].ToString().Trim()))
            {
                sparePart.SpareSpirEquips.URLTechManual = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbWebMaintManual"]].ToString().Trim(), 255, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbWebMaintManual"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
            }
            // The part count is parsed from the raw cell rather than from the object. Its length
            // limit is the number of digits in Int32.MaxValue, which is 10 characters for
            // 2147483647.
            sparePart.SpareSpirEquips.NoPartsEquip = CheckMandatoryNumber<Int32>(batchRow[MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbParts"]].ToString().Trim(), Int32.MaxValue.ToString().Length, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbParts"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
            // Manufacturer order number and manufacturer name are capped at 40 and 30 characters
            // respectively.
            if (OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbOrgPartNo") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbOrgPartNo"].ToString().Trim()))
            {
                sparePart.SpareParts.ManuFactOrderNo = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbOrgPartNo"]].ToString().Trim(), 40, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbOrgPartNo"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
            }
            if (OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbOrgManufName") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbOrgManufName"].ToString().Trim()))
            {
                sparePart.SpareParts.Manufact = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbOrgManufName"]].ToString().Trim(), 30, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbOrgManufName"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
            }
            // The unit of measure and the descriptive fields below belong only to the leading
            // spare part; non-leading parts skip the whole block, including the measure code
            // lookup.
            if (sparePart.isLeadingSparePart)
            {
                // Measure is limited to 3 characters and is assigned before CheckMeasureCode
                // below, so the lookup sees the processed value rather than the raw one.
                sparePart.SpareParts.Measure = CheckMandatoryString(sparePart.SpareParts.Measure, 3, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbUoM"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, true, ref logSummary);
				// Dimension, material, hazardous, shelf life and supplementary info are capped at
				// 32, 40, 40, 18 and 255 characters. Supplementary info is stored in Userdef1.
				if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbDimensions") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbDimensions"].ToString().Trim()))
                {
					sparePart.SpareParts.Dimension = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbDimensions"]].ToString().Trim(), 32, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbDimensions"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
				}
				if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbMaterial") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbMaterial"].ToString().Trim()))
                {
					sparePart.SpareParts.SparepartMaterial = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbMaterial"]].ToString().Trim(), 40, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbMaterial"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
				}
				if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbHazardous") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbHazardous"].ToString().Trim()))
                {
					sparePart.SpareParts.Hazardous = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbHazardous"]].ToString().Trim(), 40, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbHazardous"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
				}
				if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbShelfLife") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbShelfLife"].ToString().Trim()))
                {
					sparePart.SpareParts.ShelfLife = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbShelfLife"]].ToString().Trim(), 18, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbShelfLife"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
				}
				if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbSuppInfo") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSuppInfo"].ToString().Trim()))
                {
					sparePart.SpareParts.Userdef1 = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSuppInfo"]].ToString().Trim(), 255, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSuppInfo"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
				}
                // The advanced info column is read into Userdef2 only when EPC features are
                // enabled; with the feature off, such a column is ignored even if present.
                if (ESPIR_Environment.EnableEPCFeatures)
                {
    				if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbAdvInfo") && columns.Contains(OptionalHeaderNamesList[(int) KeyWords.SparePart]["cmbAdvInfo"].ToString().Trim()))
	    			{
		    			sparePart.SpareParts.Userdef2 = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbAdvInfo"]].ToString().Trim(), 255, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbAdvInfo"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
			    	}
                }
                // An unknown measure code is an error rather than a warning. It logs Error1013,
                // raises both error counters and sets isErrorFoundSkipLoading.
                if (!CheckMeasureCode(sparePart.SpareParts.Measure))
                {
                    string message = "Unit of Measure code '" + sparePart.SpareParts.Measure + "' does not exist in the database. Spare part: '" + sparePart.SpareParts.SpareDescr + "' will not be imported.";
                    writeToLog(mSParePartLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Error1013", message);
                    generalInfoLogSummary.NumberOfErrors += 1;
                    logSummary.NumberOfErrors += 1;
                    // Nothing in this file ever clears this flag, so once any check sets it, it
                    // stays set for the rest of the processing seen here.
                    isErrorFoundSkipLoading = true;
                }
            }

            // The supplier order number is mandatory for every part, leading or not, with a
            // 40-character limit.
            sparePart.SpareSupplier.SupplOrderNumb = CheckMandatoryString(sparePart.SpareSupplier.SupplOrderNumb, 40, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbEqPartNo"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, true, ref logSummary);
            // Supplier terms are checked when the part leads overall or only within its SPIR. A
            // part that leads only in its SPIR therefore still gets currency, delivery, price and
            // advice validation.
            if (sparePart.isLeadingSparePart || sparePart.isLeadingSparePartInSPIR)
            {
                sparePart.SpareSupplier.Currency = CheckMandatoryString(sparePart.SpareSupplier.Currency, 3, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbCurrency"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, true, ref logSummary);
                // Delivery time is checked as an Int32 of at most 3 characters. It is stored back
                // as the string form of the converted number, not as the raw text.
                sparePart.SpareSupplier.SupplDelivTime = CheckMandatoryNumber<Int32>(sparePart.SpareSupplier.SupplDelivTime, 3, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbDelivTime"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary).ToString();
                // The price is read straight from the batch cell. Its length limit is the length
                // of Double.MaxValue's string form under the current runtime and culture.
                sparePart.SpareSupplier.SupplPrice = CheckMandatoryNumber<Double>(batchRow[MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbPrice"]].ToString().Trim(), Double.MaxValue.ToString().Length, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbPrice"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
                sparePart.SpareSupplier.LeadTimeType = CheckMandatoryString(sparePart.SpareSupplier.LeadTimeType, 10, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbDelivType"], mSParePartLogValue, sparePart.SpareParts.SpareDescr, true, ref logSummary);
                // The lead time type is matched case-insensitively and rewritten with canonical
                // capitalisation; for example, 'WEEKS' or 'weeks' becomes 'Weeks'. Any other text,
                // such as 'Hours', logs Error1018 and blocks loading, and the value is left
                // unchanged.
                switch (sparePart.SpareSupplier.LeadTimeType.ToLower())
                {
                    case "days":
                        sparePart.SpareSupplier.LeadTimeType = "Days";
                        break;
                    case "weeks":
                        sparePart.SpareSupplier.LeadTimeType = "Weeks";
                        break;
                    case "months":
                        sparePart.SpareSupplier.LeadTimeType = "Months";
                        break;
                    default:
                        string message = "Delivery time type in column '" + MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbDelivType"] + "' must be 'Days', 'Weeks' or 'Months'. Spare part '" + sparePart.SpareParts.SpareDescr + "' will not be imported.";
                        writeToLog(mSParePartLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Error1018", message);
                        generalInfoLogSummary.NumberOfErrors += 1;
                        logSummary.NumberOfErrors += 1;
                        isErrorFoundSkipLoading = true;
                        break;
                }

                // The currency is checked after the lead time switch, so a row with both problems
                // logs Error1018 before Error1015.
                if (!CheckCurrency(sparePart.SpareSupplier.Currency))
                {
                    string message = "Currency '" + sparePart.SpareSupplier.Currency + "' does not exist in the database. Spare part '" + sparePart.SpareParts.SpareDescr + "' will not be imported.";
                    writeToLog(mSParePartLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Error1015", message);
                    generalInfoLogSummary.NumberOfErrors += 1;
                    logSummary.NumberOfErrors += 1;
					isErrorFoundSkipLoading = true;
				}

                // adviceValue is reused for each advice column. CheckOptionalNumber returns -1
                // when a cell is empty, non-numeric or too long, and that -1 is stored as an empty
                // string. A cell that literally contains -1 is therefore stored as empty as well.
                int adviceValue;
                if (ESPIR_Environment.EnableEPCFeatures)
                {
    					// The EPC article number, capped at 20 characters, is read only when EPC
    					// features are enabled.
    					if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbEPCArtNo") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCArtNo"].ToString().Trim()))
	    				{
		    				sparePart.SpareSupplier.EPCArtNo = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCArtNo"]].ToString().Trim(), 20, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCArtNo"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
			    		}
                }
				// Vendor commissioning, initial and normal advices are read whenever their columns
				// exist, each with an 8-character limit. For example, '12' is stored as "12",
				// while '123456789' parses but logs Warning1154 and becomes empty.
				if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbVendorCommAdvice") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbVendorCommAdvice"].ToString().Trim()))
				{
					adviceValue = CheckOptionalNumber<int>(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbVendorCommAdvice"]].ToString().Trim(), 8, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbVendorCommAdvice"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
					sparePart.SpareAdvices.SupplCom = adviceValue == -1 ? string.Empty : adviceValue.ToString();
				}
				if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbVendorInitAdvice") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbVendorInitAdvice"].ToString().Trim()))
				{
					adviceValue = CheckOptionalNumber<int>(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbVendorInitAdvice"]].ToString().Trim(), 8, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbVendorInitAdvice"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
					sparePart.SpareAdvices.SupplInit = adviceValue == -1 ? string.Empty : adviceValue.ToString();
				}
				if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbVendorNormAdvice") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbVendorNormAdvice"].ToString().Trim()))
				{
					adviceValue = CheckOptionalNumber<int>(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbVendorNormAdvice"]].ToString().Trim(), 8, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbVendorNormAdvice"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
					sparePart.SpareAdvices.SupplNorm = adviceValue == -1 ? string.Empty : adviceValue.ToString();
				}
                // The three EPC advices follow the same rules as the vendor advices and use the
                // same EPC flag as the article number.
                if (ESPIR_Environment.EnableEPCFeatures)
                {
					    if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbEPCCommAdvice") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCCommAdvice"].ToString().Trim()))
					    {
						    adviceValue = CheckOptionalNumber<int>(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCCommAdvice"]].ToString().Trim(), 8, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCCommAdvice"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
						    sparePart.SpareAdvices.EPCCom = adviceValue == -1 ? string.Empty : adviceValue.ToString();
					    }
					    if(OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbEPCInitAdvice") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCInitAdvice"].ToString().Trim()))
					    {
						    adviceValue = CheckOptionalNumber<int>(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCInitAdvice"]].ToString().Trim(), 8, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCInitAdvice"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
						    sparePart.SpareAdvices.EPCInit = adviceValue == -1 ? string.Empty : adviceValue.ToString();
					    }
					    if (OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbEPCNormAdvice") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCNormAdvice"].ToString().Trim()))
					    {
						    adviceValue = CheckOptionalNumber<int>(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCNormAdvice"]].ToString().Trim(), 8, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbEPCNormAdvice"].ToString(), mSParePartLogValue, sparePart.SpareParts.SpareDescr, ref logSummary);
						    sparePart.SpareAdvices.EPCNorm = adviceValue == -1 ? string.Empty : adviceValue.ToString();
					    }
                }
			}
        }

        #endregion
        #region Equipment checkers

        /// <summary>
        /// Validates the manufacturer block of one row. Mandatory fields are checked and shortened
        /// to the listed lengths. Phone, fax and email must also match a pattern over the whole
        /// value.
        /// </summary>
        private void CheckEquipmentManufacturerInformation(ref CompanyInformation equipmentManufacturerInfo, string objectType, string description, DataRow batchRow, DataColumnCollection columns, ref LogSummary logSummary, int rowNumber)
        {
            // Name, first address line and country are capped at 30, 33 and 20 characters. All
            // headers here are looked up in the spare part column map.
            equipmentManufacturerInfo.Name = CheckMandatoryString(equipmentManufacturerInfo.Name, 30, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbSPName"], objectType, description, true, ref logSummary);
            equipmentManufacturerInfo.Address1 = CheckMandatoryString(equipmentManufacturerInfo.Address1, 33, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbSPAddress"], objectType, description, true, ref logSummary);
            equipmentManufacturerInfo.Country = CheckMandatoryString(equipmentManufacturerInfo.Country, 20, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbSPCountry"], objectType, description, true, ref logSummary);
            // The phone pattern allows an optional leading group such as '(+12)' or '+12', then
            // only digits, underscores, hyphens, spaces and parentheses. So '+12 345-678' passes
            // and any letter fails, while an empty value also matches.
            equipmentManufacturerInfo.Phone = CheckMandatoryString(equipmentManufacturerInfo.Phone, 25, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbSPTelephoneNumber"], objectType, description, true, ref logSummary, new Regex(@"^(\(?\+?[0-9]*\)?)?[0-9_\- \(\)]*$"));
            equipmentManufacturerInfo.FocalPoint = CheckMandatoryString(equipmentManufacturerInfo.FocalPoint, 20, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbSPContactPerson"], mSParePartLogValue, description, true, ref logSummary);
            // Email is capped at 50 characters. It is matched against word characters, hyphens or
            // dots, then an '@', then one or more dot-terminated labels, then a final part of 2 to
            // 4 characters.
            equipmentManufacturerInfo.Email = CheckMandatoryString(equipmentManufacturerInfo.Email, 50, 0, rowNumber, MandatoryHeaderNamesList[(int)KeyWords.SparePart]["cmbSPEmail"], objectType, description, true, ref logSummary, new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{2,4}"));
            if (OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbSPAddress2") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSPAddress2"].ToString().Trim()))
            {
                equipmentManufacturerInfo.Address2 = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSPAddress2"]].ToString().Trim(), 33, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSPAddress2"].ToString(), objectType, description, ref logSummary);
            }
            if (OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbSPAddress3") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSPAddress3"].ToString().Trim()))
            {
                equipmentManufacturerInfo.Address3 = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSPAddress3"]].ToString().Trim(), 33, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSPAddress3"].ToString(), objectType, description, ref logSummary);
            }
            // Fax uses the same pattern as phone. On a mismatch, CheckOptionalString logs
            // Warning1152 and returns an empty string, so the fax is cleared while the rest of the
            // manufacturer data is kept.
            if (OptionalHeaderNamesList[(int)KeyWords.SparePart].ContainsKey("cmbSPFaxNumber") && columns.Contains(OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSPFaxNumber"].ToString().Trim()))
            {
                equipmentManufacturerInfo.Fax = CheckOptionalString(batchRow[OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSPFaxNumber"]].ToString().Trim(), 25, rowNumber, OptionalHeaderNamesList[(int)KeyWords.SparePart]["cmbSPFaxNumber"].ToString(), objectType, description, ref logSummary, new Regex(@"^(\(?\+?[0-9]*\)?)?[0-9_\- \(\)]*$"));
            }
        }

        /// <summary>
        /// Adds the equipment units to the equipment and checks them:
        ///  Size of TAG check (At least 3 characters)
        ///  Duplicate Tag check both within the equipment and across equipment in the spir
        ///  Parent tag references must resolve to a tag within the spir
        /// </summary>
        private void HandleUnits(Dictionary<string, EquipUnit> equipmentUnitRegister, int numberOfUnits, int rowNumber, ref Equipment equipment, ref LogSummary theSpirLogSummary, Dictionary<string, Equipment> tagRegister)
        {
            string message = string.Empty;
            int blankTags = 0; //we simply need a count, int will suffice.
            // Counts repeated tags inside this equipment only. The count is reported once after
            // the loop rather than per repeat.
            int withinEquipmentDuplicates = 0;
            int locationErrors = 0;

            // Empty tags and tags starting with '#bulk#' skip the tag checks, while the others are
            // length-checked and registered. The parent tag check and the Add at the bottom run
            // for every unit, whatever the earlier checks found.
            foreach (KeyValuePair<string, EquipUnit> unit in equipmentUnitRegister)
            {
                EquipUnit _equipmentUnit = unit.Value;
                if (_equipmentUnit.TAGNumber == string.Empty)
                {
                    blankTags++;
                }
                else
                { //Check if tagnumber is "BulkEquipment"
                    if (_equipmentUnit.TAGNumber.StartsWith("#bulk#"))
                    {
                        blankTags++;
                    }
                    else if (_equipmentUnit.TAGNumber.Length < 3)
                    {
                        // A tag shorter than 3 characters, such as 'P1', only produces a warning.
                        // It still continues to the register check below, so it can claim a slot
                        // or count as a duplicate.
                        message = "Found invalid tag number '" + _equipmentUnit.TAGNumber + "' for equipment unit of '" + equipment.EquipModel + " - " + equipment.EquipType + "'. Tag number must consist of at least 3 characters and be unique across all equipment units.";
                        writeToLog(mEquipmentLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Warning1105", message);
                        generalInfoLogSummary.NumberOfWarnings += 1;
                        theSpirLogSummary.NumberOfWarnings += 1;
                        locationErrors++;
                    }
                    // The Dictionary indexer throws KeyNotFoundException for a missing key, so
                    // tagRegister must already hold every non-blank tag as a key. A null value
                    // marks a tag not yet claimed, and the first equipment to meet it claims it.
                    // For example, two 'PMP-001' units in one equipment claim once and add 1 to
                    // withinEquipmentDuplicates. The same tag met later in another equipment logs
                    // Error1042.
                    if (tagRegister[_equipmentUnit.TAGNumber] == null)
                    {
                        tagRegister[_equipmentUnit.TAGNumber] = equipment;
                    }
                    else if (tagRegister[_equipmentUnit.TAGNumber] == equipment)
                    {
                        withinEquipmentDuplicates++;
                    }
                    else
                    {

                        // A tag already owned by a different equipment blocks loading. The message
                        // names the current equipment and the one registered first.
                        message = "Duplicate equipment unit tag '" + _equipmentUnit.TAGNumber + "' found across different equipment models '" + equipment.EquipModel + " - " + equipment.EquipType + "' and '" + tagRegister[_equipmentUnit.TAGNumber].EquipModel + " - " + tagRegister[_equipmentUnit.TAGNumber].EquipType + "'. All non-blank equipment unit tags shall be unique.";
                        writeToLog(mEquipmentLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Error1042", message);
                        generalInfoLogSummary.NumberOfErrors += 1;
                        theSpirLogSummary.NumberOfErrors += 1;
                        isErrorFoundSkipLoading = true;
                    }
                }
                // A parent tag resolves when it is a key in tagRegister, whether or not any
                // equipment has claimed it yet. The result therefore does not depend on the order
                // in which units are processed. Blank or whitespace parent values are not checked.
                if (!string.IsNullOrWhiteSpace(_equipmentUnit.ParentTAGNumber) && !tagRegister.ContainsKey(_equipmentUnit.ParentTAGNumber))
                {
                    message = "Parent Tag reference '" + _equipmentUnit.ParentTAGNumber + "' could not be resolved within the SPIR. Every parent tag shall refer to a valid and existing equipment unit tag.";
                    writeToLog(mEquipmentLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Error1047", message);
                    generalInfoLogSummary.NumberOfErrors += 1;
                    theSpirLogSummary.NumberOfErrors += 1;
                    isErrorFoundSkipLoading = true;
                }
                // Units are added even when their checks failed. Failures are recorded only
                // through the log, the counters and isErrorFoundSkipLoading.
                equipment.EquipmentUnits.Add(_equipmentUnit);
            }
            // All duplicates within one equipment produce a single Warning1114 carrying the total,
            // for example 'Found 2 duplicate Tag numbers', and add one warning to each counter.
            if (withinEquipmentDuplicates > 0)
            {
                message = "Found " + withinEquipmentDuplicates.ToString() + " duplicate Tag numbers for equipment '" + equipment.EquipModel + " - " + equipment.EquipType + "'. The duplication shall be resolved before exporting the SPIR";
                writeToLog(mEquipmentLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, rowNumber, "Warning1114", message);
                generalInfoLogSummary.NumberOfWarnings += 1;
                theSpirLogSummary.NumberOfWarnings += 1;
            }
        }

        /// <summary>
        /// Determines whether the next equipment differs from the current one. This is required for the spir "snapshot" in case 
        /// the current equipment has no equipment units.
        /// </summary>
        /// <param name="equipmentModel"></param>
        /// <param name="equipmentType"></param>
        /// <param name="currentEquipment"></param>
        /// <returns>
        ///   <c>true</c> if the specified equipment model and type differ from the current equipment; otherwise, <c>false</c>.
        /// </returns>
        private bool NextEquipmentIsNewEquipment(string equipmentModel, string equipmentType, string currentEquipment)
        {
            // Model and type are shortened to 40 and 72 characters by
            // BOFunctions.UniqueStringSmurfer before the comparison. currentEquipment must
            // therefore be built from values shortened the same way, or long names would never
            // compare equal.
            int maxLengthEquipmentModel = 40;
            if (equipmentModel.Length > maxLengthEquipmentModel)
            {
                equipmentModel = BOFunctions.UniqueStringSmurfer(equipmentModel, maxLengthEquipmentModel);
            }
            int maxLengthEquipmentType = 72;
            if (equipmentType.Length > maxLengthEquipmentType)
            {
                equipmentType = BOFunctions.UniqueStringSmurfer(equipmentType, maxLengthEquipmentType);
            }
            // The key is model, then ' - ', then type. For example, 'M1' and 'Pump' give 'M1 -
            // Pump', which returns false against a current 'M1 - Pump' and true against 'M1 -
            // Valve'. The string comparison is ordinal and case-sensitive.
            return !(equipmentModel + " - " + equipmentType == currentEquipment);
        }
        #endregion Equipment checkers


        /// <summary>
        /// Passes the arguments on in the order ActiveLog.LogMessage expects, with objectType after
        /// the SPIR name, and stamps each entry with the current local time.
        /// </summary>
        private void writeToLog(string objectType, string purchaseOrderNumber, string spirName, int rowNumber, string status, string message)
        {
            ActiveLog.LogMessage(DateTime.Now.ToLocalTime(), purchaseOrderNumber, spirName, objectType, rowNumber, status, message);
        }

        #region General validation support functions

        #region String checks
        /// <summary>
        /// Returns the input unchanged unless it is too long or fails the optional pattern. Length
        /// is read directly, so the input must not be null.
        /// </summary>
        private string CheckOptionalString(string stringToCheck, int pMaxLength, int pRowNumberWithError, string pColumnName, string objectType, string objectDescription, ref LogSummary pSpirLogSum, Regex regularExpression = null)
        {
            string theMessage;

            //Default return is argument passed
            string returnString = stringToCheck;

            // Invalid characters are only reported as Warning1151; this method does not remove
            // them from the returned value.
            string invalidCharacters = BOFunctions.CheckAndReportInvalidChars(stringToCheck);
            if (!invalidCharacters.Equals(string.Empty))
            {
                theMessage = "One or more invalid character(s) '" + invalidCharacters + "' found in column '" + pColumnName + "'. These will be ignored and " + objectType + " data for '" + objectDescription + "' will still be imported.";
                writeToLog(objectType, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Warning1151", theMessage);
                generalInfoLogSummary.NumberOfWarnings += 1;
                pSpirLogSum.NumberOfWarnings += 1;
            }

            // Length is measured before trimming, but the cut is applied to the trimmed text. With
            // a limit of 5, ' ABCDEFG' becomes 'ABCDE'. With a limit of 4, 'ABC  ' still logs
            // Warning1150 but returns 'ABC'.
            if (returnString.Length > pMaxLength)
            {
                returnString = returnString.Trim().Substring(0, Math.Min(returnString.Trim().Length, pMaxLength));
                theMessage = "Input value in column '" + pColumnName + "' is too long. Only the first " + pMaxLength + " characters of " + objectType + " data for '" + objectDescription + "' will be imported.";
                writeToLog(objectType, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Warning1150", theMessage);
                generalInfoLogSummary.NumberOfWarnings += 1;
                pSpirLogSum.NumberOfWarnings += 1;
            }
            // The pattern is tested against the original input rather than the shortened one. A
            // mismatch logs Warning1152 and returns an empty string, replacing any truncated value
            // from the step above.
            if (regularExpression != null && !regularExpression.IsMatch(stringToCheck))
            {
                theMessage = "Invalid format in column '" + pColumnName + "'." + objectType + " data for '" + objectDescription + "' will be imported but without this value.";
                writeToLog(mSParePartLogValue, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Warning1152", theMessage);
                generalInfoLogSummary.NumberOfWarnings += 1;
                pSpirLogSum.NumberOfWarnings += 1;
                returnString = String.Empty;
            }
            return returnString;
        }

        #endregion //String Checks


        #region Number checks
        /// <summary>
        /// Checks the type of the optional number.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="stringToCheck">String to check.</param>
        /// <param name="pMaxLength">Maximum length.</param>
        /// <param name="pRowNumberWithError">Row number with error.</param>
        /// <param name="pColumnName">Name of the column.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="objectDescription">The object description.</param>
        /// <param name="pSpirLogSum">The p spir log sum.</param>
        /// <returns></returns>
        private T CheckOptionalNumber<T>(string stringToCheck, int pMaxLength, int pRowNumberWithError, string pColumnName, string objectType, string objectDescription, ref LogSummary pSpirLogSum)
        {
            string theMessage;
            // -1 is boxed as an int, so the (T) casts of this value require T to be int; every
            // call in this file uses int.
            object defaultReturnValue = -1;
            Type theNumberType = typeof(T);

            // The second slot receives the out value of TryParse, because InvokeMember writes out
            // arguments back into this array. That is why the final result is read from index 1.
            object[] theTryParseArguments = new object[] { stringToCheck, default(T) };

            //An empty value is not imported.
            if (stringToCheck.Length == 0)
            {
                // An empty cell returns -1 without any warning, so a missing optional value is
                // silent.
                return (T)defaultReturnValue;
            }

            // Reflection calls the static TryParse(string, out T) of T, which parses with the
            // current culture and returns whether parsing succeeded.
            bool isValidInt = (bool)theNumberType.InvokeMember("TryParse",
                                BindingFlags.InvokeMethod,
                                null,
                                null,
                                theTryParseArguments);

            // Parsing is checked before length, so text that is both non-numeric and too long
            // reports only Warning1153; for example, 'abc' fails here.
            if (!isValidInt)
            {
                theMessage = "Value in column '" + pColumnName + "' does not match the expected value type '" + theNumberType.Name + "'. " + objectType + " data for '" + objectDescription + "' will be imported, but without this value.";
                writeToLog(objectType, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Warning1153", theMessage);
                generalInfoLogSummary.NumberOfWarnings += 1;
                pSpirLogSum.NumberOfWarnings += 1;
                return (T)defaultReturnValue;
            }
            // Length is checked on the raw text after a successful parse. With a limit of 8,
            // '00000012' returns 12, while '000000012' logs Warning1154 and returns -1 even though
            // it parses.
            if (stringToCheck.Length > pMaxLength)
            {
                theMessage = "Input value in column '" + pColumnName + "' exceeds the maximum length of " + pMaxLength + " characters. " + objectType + " data for '" + objectDescription + "' will be loaded but without this value.";
                writeToLog(objectType, SpilSpir.PurchaseOrder, SpilSpir.SpirDescrip, pRowNumberWithError, "Warning1154", theMessage);
                generalInfoLogSummary.NumberOfWarnings += 1;
                pSpirLogSum.NumberOfWarnings += 1;
                return (T)defaultReturnValue;
            }
            return (T)theTryParseArguments[1];
        }

        #endregion //Number Checks
        #endregion //General Validation Support Functions
    }
}
