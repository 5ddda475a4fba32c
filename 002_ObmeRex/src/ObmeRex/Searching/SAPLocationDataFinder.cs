/*
 * Queries the SAPLocations table and fills Results with one FoundSAPDataRecord per returned row. A
 * caller can optionally call SetTestDatabase and WithParameters, which returns the same finder for
 * chaining, and then calls Find. The parameters object supplies both the WHERE clause text and its
 * DbParameters, so those two must match each other. Each Find clears the previous results first.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

using Espir_Data;
using Espir_Properties;

namespace ObmeRex.Searching
{
    public class SAPLocationDataFinder : ISAPDataFinder
    {
        IDatabase database;
        ISAPDataFinderParameters parameters;

        public SAPLocationDataFinder()
        {
            this.Results = new List<FoundSAPDataRecord>();
            // The database comes from Espir_Data.Database.GetInstance() by default, and
            // SetTestDatabase replaces it.
            this.database = Espir_Data.Database.GetInstance();
        }

        public List<FoundSAPDataRecord> Results { get; private set; }

        public void SetTestDatabase(IDatabase testDatabase)
        {
            this.database = testDatabase;
        }

        public ISAPDataFinder WithParameters(ISAPDataFinderParameters searchParameters)
        {
            // check: cannot be null!
            if (searchParameters == null)
                throw new ArgumentNullException("searchParameters");

            // check: must be of the correct type
            SAPLocationDataFinderParameters parameters = searchParameters as SAPLocationDataFinderParameters;
            // The as-cast gives null for any other parameter type, so this check rejects a wrong
            // type with ArgumentException.
            if (!(parameters is SAPLocationDataFinderParameters))
                throw new ArgumentException("The search parameters are not provided or are of the wrong type.", "searchParameters");
            
            this.parameters = parameters;

            return this;
        }

        public void Find()
        {
            // Clearing first means that calling Find again replaces the results instead of adding
            // to them.
            ClearResults();

            IDatabase dbase = this.database;
            // If the database field has been set to null, for example through
            // SetTestDatabase(null), the database from DatabaseBus is used instead.
            if (dbase == null)
                dbase = DatabaseBus.GetDatabase();

            string sqlQuery = BuildQuery();

            DbCommand sqlCommand;
            if (this.parameters != null)
            {
                List<DbParameter> dbParameters = this.parameters.GetDbParameters(dbase);
                sqlCommand = dbase.CreateSqlCommand(sqlQuery, dbParameters);
            }
            else
            {
                sqlCommand = dbase.CreateSqlCommand(sqlQuery);
            }

            using (DbDataReader results = dbase.ExecuteReader(sqlCommand))
            {
                // A closed or empty reader leaves Results empty and returns early.
                if (results.IsClosed || !results.HasRows)
                {
                    dbase.CloseAndDispose(results);
                    return;
                }
                
                while (results.Read())
                {
                    FoundSAPDataRecord foundValues = new FoundSAPDataRecord();

                    // Each Process call reads one column of the current row into the record, so
                    // they must run before Read moves to the next row.
                    foundValues.ProcessMaterialNumber(results);
                    foundValues.ProcessPlantCode(results);
                    foundValues.ProcessCurrency(results);
                    foundValues.ProcessMovingAveragePrice(results);
                    foundValues.ProcessPriceUnit(results);
                    foundValues.ProcessPlannedDeliveryTime(results);
                    foundValues.ProcessReorderPoint(results);
                    this.Results.Add(foundValues);
                }

                dbase.CloseAndDispose(results);
            }
        }

        public void ClearResults()
        {
            this.Results.Clear();
        }

        private string BuildQuery()
        {
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append(@"SELECT id_saplocations, MATNR, WERKS, WAERS, VERPR, PEINH, PLIFZ, MINBE, RegionCode");
            // The trailing space lets the WHERE clause be appended directly. Without parameters
            // there is no WHERE clause, and every row in SAPLocations is returned.
            sqlQuery.Append(@" FROM SAPLocations ");

            if (this.parameters != null)
            {
                string whereClause = this.parameters.BuildWhereClause();
                sqlQuery.Append(whereClause);
            }

            return sqlQuery.ToString();
        }
    }
}
