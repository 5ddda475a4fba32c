/*
 * Holds the optional search values for the MainBulk finder and turns the filled ones into a where
 * clause and matching named parameters. BuildWhereClause and GetDbParameters both work from one
 * cached list of column names, built from the properties that are not null or empty. Each such
 * column C appears as "C LIKE @C" in the clause and as a parameter named "@C". Only the material
 * number gets a leading wildcard; the other values go through FixWildCardForDbmsType as given.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using Espir_Properties;

namespace ObmeRex.Searching
{
    public class SAPMainBulkDataFinderParameters : ISAPDataFinderParameters
    {
        /// <summary>
        /// Column names in MainBulk or the joined supplier table; each also becomes a parameter
        /// name once an '@' prefix is added.
        /// </summary>
        private const string MaterialNumberColumnName = "MATNR";
        private const string BaseUnitOfMeasureColumnName = "MEINS";
        private const string MaterialDescriptionColumnName = "MAKTX";
        private const string ManufacturerPartNumberColumnName = "MFRPN";
        private const string ManufacturerNumberColumnName = "MFRNR";
        private const string MaterialGroupColumnName = "MATKL";
        private const string MaterialTypeColumnName = "MTART";
        private const string ManufacturerFullNameColumnName = "FullName";
        private const string ManufacturerAbbreviatedNameColumnName = "AbbrevSupplName";

        /// <summary>
        /// Built on first use and reused once it holds at least one column, so properties changed
        /// after that do not change the clause or the parameters. An empty list is rebuilt on every
        /// call.
        /// </summary>
        private List<string> filledParameterList;

        public string MaterialNumber { get; set; }

        public string BaseUnitOfMeasure { get; set; }

        public string MaterialDescription { get; set; }

        public string ManufacturerPartNumber { get; set; }

        public string ManufacturerNumber { get; set; }

        public string MaterialGroup { get; set; }

        public string MaterialType { get; set; }

        public string ManufacturerFullName { get; set; }

        public string ManufacturerAbbreviatedName { get; set; }

        public string BuildWhereClause()
        {
            if (filledParameterList == null || filledParameterList.Count == 0)
            {
                CreateFilledParameterList();
            }

            // No filled property means no where clause, so the finder returns all rows.
            if (filledParameterList.Count == 0)
            {
                return string.Empty;
            }

            // Each filled column adds " C LIKE @C AND", and the last " AND" is cut off. With MATNR
            // and MEINS filled, the result is "WHERE MATNR LIKE @MATNR AND MEINS LIKE @MEINS".
            StringBuilder sb = new StringBuilder("WHERE");
            foreach (string parameter in filledParameterList)
            {
                sb.AppendFormat(" {0} LIKE @{0} AND", parameter);
            }
            int lengthOfStringToRemove = sb.ToString().Length - " AND".Length;
            return sb.ToString().Substring(0, lengthOfStringToRemove);
        }

        /// <summary>
        /// Throws on a null database, which is needed both to create the parameters and to adapt
        /// wildcards for its DBMS.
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

            List<DbParameter> parameters = new List<DbParameter>();
            // Adds one parameter per filled property, following the same column order as the list.
            if (this.filledParameterList.Contains(MaterialNumberColumnName))
            {
                string parameterValue = MaterialNumber;
                // Example: "1234" becomes "%1234", so LIKE matches any material number ending in
                // 1234; "%12" is left as it is.
                parameterValue = AllowAllValuesEndingWith(parameterValue);
                parameterValue = database.FixWildCardForDbmsType(parameterValue);
                parameters.Add(database.CreateParameter(MapColumnNameToParameterName(MaterialNumberColumnName), parameterValue));
            }

            if (this.filledParameterList.Contains(BaseUnitOfMeasureColumnName))
            {
                // The other values get no wildcard added here; only FixWildCardForDbmsType is
                // applied.
                parameters.Add(database.CreateParameter(MapColumnNameToParameterName(BaseUnitOfMeasureColumnName), database.FixWildCardForDbmsType(BaseUnitOfMeasure)));
            }

            if (this.filledParameterList.Contains(MaterialDescriptionColumnName))
            {
                parameters.Add(database.CreateParameter(MapColumnNameToParameterName(MaterialDescriptionColumnName), database.FixWildCardForDbmsType(MaterialDescription)));
            }

            if (filledParameterList.Contains(ManufacturerPartNumberColumnName))
            {
                parameters.Add(database.CreateParameter(MapColumnNameToParameterName(ManufacturerPartNumberColumnName), database.FixWildCardForDbmsType(ManufacturerPartNumber)));
            }

            if (filledParameterList.Contains(ManufacturerNumberColumnName))
            {
                parameters.Add(database.CreateParameter(MapColumnNameToParameterName(ManufacturerNumberColumnName), database.FixWildCardForDbmsType(ManufacturerNumber)));
            }

            if (filledParameterList.Contains(MaterialGroupColumnName))
            {
                parameters.Add(database.CreateParameter(MapColumnNameToParameterName(MaterialGroupColumnName), database.FixWildCardForDbmsType(MaterialGroup)));
            }

            if (filledParameterList.Contains(MaterialTypeColumnName))
            {
                parameters.Add(database.CreateParameter(MapColumnNameToParameterName(MaterialTypeColumnName), database.FixWildCardForDbmsType(MaterialType)));
            }

            if (this.filledParameterList.Contains(ManufacturerFullNameColumnName))
            {
                parameters.Add(database.CreateParameter(MapColumnNameToParameterName(ManufacturerFullNameColumnName), database.FixWildCardForDbmsType(ManufacturerFullName)));
            }

            if (this.filledParameterList.Contains(ManufacturerAbbreviatedNameColumnName))
            {
                parameters.Add(database.CreateParameter(MapColumnNameToParameterName(ManufacturerAbbreviatedNameColumnName), database.FixWildCardForDbmsType(ManufacturerAbbreviatedName)));
            }

            return parameters;
        }

        /// <summary>
        /// Adds columns in a fixed order, which sets the order of conditions in the where clause.
        /// </summary>
        private void CreateFilledParameterList()
        {
            filledParameterList = new List<string>();

            // Null and empty are treated alike: an empty string adds no filter.
            if (!string.IsNullOrEmpty(MaterialNumber))
            {
                filledParameterList.Add(MaterialNumberColumnName);
            }

            if (!string.IsNullOrEmpty(BaseUnitOfMeasure))
            {
                filledParameterList.Add(BaseUnitOfMeasureColumnName);
            }

            if (!string.IsNullOrEmpty(MaterialDescription))
            {
                filledParameterList.Add(MaterialDescriptionColumnName);
            }

            if (!string.IsNullOrEmpty(ManufacturerPartNumber))
            {
                filledParameterList.Add(ManufacturerPartNumberColumnName);
            }

            if (!string.IsNullOrEmpty(ManufacturerNumber))
            {
                filledParameterList.Add(ManufacturerNumberColumnName);
            }

            if (!string.IsNullOrEmpty(MaterialGroup))
            {
                filledParameterList.Add(MaterialGroupColumnName);
            }

            if (!string.IsNullOrEmpty(MaterialType))
            {
                filledParameterList.Add(MaterialTypeColumnName);
            }

            if (!string.IsNullOrEmpty(ManufacturerFullName))
            {
                filledParameterList.Add(ManufacturerFullNameColumnName);
            }

            if (!string.IsNullOrEmpty(ManufacturerAbbreviatedName))
            {
                filledParameterList.Add(ManufacturerAbbreviatedNameColumnName);
            }
        }

        /// <summary>
        /// Only reached with a filled value, since the material number column is listed only when
        /// it is not null or empty.
        /// </summary>
        private string AllowAllValuesEndingWith(string parameterValue)
        {
            if (!parameterValue.StartsWith("%"))
            {
                return "%" + parameterValue;
            }
            return parameterValue;
        }

        /// <summary>
        /// Must match the '@{0}' form used in BuildWhereClause, or the named parameters would not
        /// bind to the clause.
        /// </summary>
        private string MapColumnNameToParameterName(string columnName)
        {
            return string.Format("@{0}", columnName);
        }
    }
}
