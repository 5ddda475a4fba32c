using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using Espir_Properties;

namespace ObmeRex.Searching
{
    /// <summary>
    /// Filters of the SAPLocations query: the region of the environment always, first, then the
    /// material number and plant code when filled, as LIKE conditions, joined with AND.
    /// </summary>
    public class SAPLocationDataFinderParameters : ISAPDataFinderParameters
    {
        public string MaterialNumber { get; set; }

        public string PlantCode { get; set; }

        public string BuildWhereClause()
        {
            List<string> conditions = new List<string> { "RegionCode = @RegionCode" };
            if (!string.IsNullOrEmpty(MaterialNumber))
            {
                conditions.Add("MATNR LIKE @MATNR");
            }
            if (!string.IsNullOrEmpty(PlantCode))
            {
                conditions.Add("WERKS LIKE @WERKS");
            }
            return "WHERE " + string.Join(" AND ", conditions);
        }

        /// <summary>
        /// One parameter per condition of BuildWhereClause, in the same order. The material number
        /// matches any number ending with it, as in the MainBulk search.
        /// </summary>
        public List<DbParameter> GetDbParameters(IDatabase database)
        {
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            List<DbParameter> parameters = new List<DbParameter> { database.CreateParameter("@RegionCode", ESPIR_Environment.RegionCode) };
            if (!string.IsNullOrEmpty(MaterialNumber))
            {
                string materialNumber = MaterialNumber.StartsWith("%") ? MaterialNumber : "%" + MaterialNumber;
                parameters.Add(database.CreateParameter("@MATNR", database.FixWildCardForDbmsType(materialNumber)));
            }
            if (!string.IsNullOrEmpty(PlantCode))
            {
                parameters.Add(database.CreateParameter("@WERKS", database.FixWildCardForDbmsType(PlantCode)));
            }
            return parameters;
        }
    }
}
