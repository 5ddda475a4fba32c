/*
 * Turns optional SAP search fields into a SQL WHERE clause and a matching list of DbParameters.
 * CreateFilledParameterList records which columns hold a value, always starting with RegionCode.
 * BuildWhereClause and GetDbParameters both read that list, so each @name in the clause has a
 * parameter with the same name. The region code is compared by equality, and every other filled
 * field is combined with LIKE and AND inside one parenthesised group. The list is built only on
 * the first call, so changes to the properties after that are not picked up.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using ObmeRex;
using ObmeRex.Searching;
using Espir_Properties;

namespace ObmeRex.Searching
{
    public class AllSAPDataFinderParameters : ISAPDataFinderParameters
    {
        /// <summary>
        /// Each column name also serves as its parameter name once prefixed with @.
        /// </summary>
        private const string MaterialNumberColumnName = "MATNR";
        private const string BaseUnitOfMeasureColumnName = "MEINS";
        private const string MaterialDescriptionColumnName = "MAKTX";
        private const string ManufacturerPartNumberColumnName = "MFRPN";
        private const string ManufacturerNumberColumnName = "MFRNR";
        private const string ManufacturerFullNameColumnName = "FullName";
        private const string ManufacturerAbbreviatedNameColumnName = "AbbrevSupplName";
        private const string MaterialGroupColumnName = "MATKL";
        private const string MaterialTypeColumnName = "MTART";
        private const string PlantCodeColumnName = "WERKS";
        private const string RegionCodeColumnName = "RegionCode";

        private List<string> filledParameterList;

        public string MaterialNumber { get; set; }
        public string BaseUnitOfMeasure { get; set; }
        public string MaterialDescription { get; set; }
        public string ManufacturerPartNumber { get; set; }
        public string ManufacturerNumber { get; set; }
        public string MaterialGroup { get; set; }
        public string MaterialType { get; set; }
        public string PlantCode { get; set; }
        public string ManufacturerFullName { get; set; }
        public string ManufacturerAbbreviatedName { get; set; }

        /// <summary>
        /// Read from ESPIR_Environment on every access and cannot be set through this object.
        /// </summary>
        public int RegionCode
        {
            get
            {
                return ESPIR_Environment.RegionCode;
            }
        }

        public string BuildWhereClause()
        {
            if (filledParameterList == null || filledParameterList.Count == 0)
            {
                CreateFilledParameterList();
            }

            if (filledParameterList.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder whereClause = new StringBuilder("WHERE");       
            // Produces e.g. "WHERE RegionCode = @RegionCode".
            whereClause.AppendFormat(" {0} = @{0}", RegionCodeColumnName);
            // When only the region code is present, no AND group is added.
            if (filledParameterList.Count == 1)
            {
                return whereClause.ToString();
            }

            whereClause.Append(" AND (");
            foreach (string filledParameter in filledParameterList)
            {
                // RegionCode was already written with equality above.
                if(filledParameter.Equals(RegionCodeColumnName))
                {
                   continue;
                }

                string columnName = filledParameter;
                // The material number column is written as MainBulk.MATNR, while its parameter
                // name stays @MATNR.
                if(columnName.Equals(MaterialNumberColumnName))
                {
                    columnName = string.Format("MainBulk.{0}", columnName);
                }
                
                // Every term ends with " AND", and the trailing one is cut off below.
                whereClause.AppendFormat(" {0} {1} @{2} AND", columnName, "LIKE", filledParameter);
            }

            // Drops the last four characters, " AND". E.g. with MATNR and WERKS filled, "... AND (
            // MainBulk.MATNR LIKE @MATNR AND WERKS LIKE @WERKS AND" becomes "... @WERKS", and the
            // closing parenthesis is then appended.
            int lengthAfterRemovingAnds = whereClause.ToString().Length - 4;
            string whereClauseWithoutAnds = whereClause.ToString().Substring(0, lengthAfterRemovingAnds);

            return whereClauseWithoutAnds + ")";
        }

        /// <summary>
        /// Throws on a null database. Otherwise it returns the region code parameter first, then
        /// one parameter for each filled field, named as in BuildWhereClause.
        /// </summary>
        public List<DbParameter> GetDbParameters(IDatabase database)
        {
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            if (filledParameterList == null || filledParameterList.Count == 0)
            {
                CreateFilledParameterList();
            }

            var dbParameterList = new List<DbParameter>()
                                      {
                                          database.CreateParameter(MapColumnNameToParameterName(RegionCodeColumnName), RegionCode)
                                      };

            if (filledParameterList.Contains(MaterialNumberColumnName))
            {
                // A leading % lets the material number match any value that ends with the entered
                // text, e.g. "123" becomes "%123". Like every other text value, it is then passed
                // through FixWildCardForDbmsType.
                string parameterValue = AllowAllValuesEndingWith(MaterialNumber);
                parameterValue = database.FixWildCardForDbmsType(parameterValue);
                dbParameterList.Add(database.CreateParameter(MapColumnNameToParameterName(MaterialNumberColumnName),
                                                             parameterValue));
            }

            if (filledParameterList.Contains(PlantCodeColumnName))
            {
                dbParameterList.Add(database.CreateParameter(MapColumnNameToParameterName(PlantCodeColumnName),
                                                             database.FixWildCardForDbmsType(PlantCode)));
            }

            if (filledParameterList.Contains(BaseUnitOfMeasureColumnName))
            {
                dbParameterList.Add(database.CreateParameter(
                    MapColumnNameToParameterName(BaseUnitOfMeasureColumnName),
                    database.FixWildCardForDbmsType(BaseUnitOfMeasure)));
            }

            if (filledParameterList.Contains(MaterialDescriptionColumnName))
            {
                dbParameterList.Add(database.CreateParameter(
                    MapColumnNameToParameterName(MaterialDescriptionColumnName),
                    database.FixWildCardForDbmsType(MaterialDescription)));
            }

            if (filledParameterList.Contains(ManufacturerPartNumberColumnName))
            {
                dbParameterList.Add(database.CreateParameter(
                    MapColumnNameToParameterName(ManufacturerPartNumberColumnName),
                    database.FixWildCardForDbmsType(ManufacturerPartNumber)));
            }
            
            if (filledParameterList.Contains(ManufacturerNumberColumnName))
            {
                dbParameterList.Add(database.CreateParameter(
                    MapColumnNameToParameterName(ManufacturerNumberColumnName),
                    database.FixWildCardForDbmsType(ManufacturerNumber)));
            }

            if (filledParameterList.Contains(MaterialGroupColumnName))
            {
                dbParameterList.Add(database.CreateParameter(
                    MapColumnNameToParameterName(MaterialGroupColumnName),
                    database.FixWildCardForDbmsType(MaterialGroup)));
            }

            if (filledParameterList.Contains(MaterialTypeColumnName))
            {
                dbParameterList.Add(database.CreateParameter(
                    MapColumnNameToParameterName(MaterialTypeColumnName),
                    database.FixWildCardForDbmsType(MaterialType)));
            }
            
            if (filledParameterList.Contains(ManufacturerFullNameColumnName))
            {
                dbParameterList.Add(database.CreateParameter(
                    MapColumnNameToParameterName(ManufacturerFullNameColumnName),
                    database.FixWildCardForDbmsType(ManufacturerFullName)));
            }

            if (filledParameterList.Contains(ManufacturerAbbreviatedNameColumnName))
            {
                dbParameterList.Add(database.CreateParameter(
                    MapColumnNameToParameterName(ManufacturerAbbreviatedNameColumnName),
                    database.FixWildCardForDbmsType(ManufacturerAbbreviatedName)));
            }

            return dbParameterList;
        }

        /// <summary>
        /// Prefixes % unless the value already starts with one, so "%12" is left as is. It is only
        /// called for a non-empty value.
        /// </summary>
        private string AllowAllValuesEndingWith(string parameterValue)
        {
            if (parameterValue.StartsWith("%") == false)
            {
                parameterValue = string.Format("%{0}", parameterValue);
            }

            return parameterValue;
        }

        /// <summary>
        /// Adds the column name of each property that is neither null nor empty. The order of the
        /// additions sets the order of the terms in the clause.
        /// </summary>
        private void CreateFilledParameterList()
        {
            filledParameterList = new List<string>() { RegionCodeColumnName };
            if (string.IsNullOrEmpty(MaterialNumber) == false)
            {
                filledParameterList.Add(MaterialNumberColumnName);
            }
            if (string.IsNullOrEmpty(PlantCode) == false)
            {
                filledParameterList.Add(PlantCodeColumnName);
            }

            if (string.IsNullOrEmpty(BaseUnitOfMeasure) == false)
            {
                filledParameterList.Add(BaseUnitOfMeasureColumnName);
            }

            if (string.IsNullOrEmpty(MaterialDescription) == false)
            {
                filledParameterList.Add(MaterialDescriptionColumnName);
            }

            if (string.IsNullOrEmpty(ManufacturerPartNumber) == false)
            {
                filledParameterList.Add(ManufacturerPartNumberColumnName);
            }

            if (string.IsNullOrEmpty(ManufacturerNumber) == false)
            {
                filledParameterList.Add(ManufacturerNumberColumnName);
            }

            if (string.IsNullOrEmpty(MaterialGroup) == false)
            {
                filledParameterList.Add(MaterialGroupColumnName);
            }

            if (string.IsNullOrEmpty(MaterialType) == false)
            {
                filledParameterList.Add(MaterialTypeColumnName);
            }

            if (string.IsNullOrEmpty(ManufacturerFullName) == false)
            {
                filledParameterList.Add(ManufacturerFullNameColumnName);
            }

            if (string.IsNullOrEmpty(ManufacturerAbbreviatedName) == false)
            {
                filledParameterList.Add(ManufacturerAbbreviatedNameColumnName);
            }
        }

        private string MapColumnNameToParameterName(string columnName)
        {
            return string.Format("@{0}", columnName);
        }
    }
}
