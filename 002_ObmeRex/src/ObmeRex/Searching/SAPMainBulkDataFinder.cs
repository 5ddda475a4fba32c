/*
 * Searches the MainBulk table, joined with supplier names, and turns each row into a
 * FoundSAPDataRecord in Results. A caller sets optional filters through WithParameters and then
 * calls Find. The where clause and its matching DbParameters both come from the same parameters
 * object. Each Find clears Results first, so Results holds only the latest search.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using Espir_Data;
using Espir_Properties;

namespace ObmeRex.Searching
{
    public class SAPMainBulkDataFinder : ISAPDataFinder
    {
        private IDatabase database;
        private ISAPDataFinderParameters parameters;

        public SAPMainBulkDataFinder()
        {
            Results = new List<FoundSAPDataRecord>();
            // Uses the shared database instance by default; SetTestDatabase swaps it.
            this.database = Espir_Data.Database.GetInstance();
        }

        public List<FoundSAPDataRecord> Results { get; private set; }

        public void SetTestDatabase(IDatabase testDatabase)
        {
            this.database = testDatabase;
        }

        /// <summary>
        /// Accepts only SAPMainBulkDataFinderParameters and returns the same finder, so calls can
        /// chain as WithParameters(p).Find().
        /// </summary>
        public ISAPDataFinder WithParameters(ISAPDataFinderParameters searchParameters)
        {
            if (searchParameters == null)
            {
                throw new ArgumentNullException("searchParameters");
            }

            if (!(searchParameters is SAPMainBulkDataFinderParameters))
            {
                throw new ArgumentException("The search parameters are not provided or are of the wrong type.", "searchParameters");
            }

            this.parameters = searchParameters;
            return this;
        }

        public void Find()
        {
            ClearResults();

            // Falls back to DatabaseBus.GetDatabase when no database is set.
            IDatabase searchDatabase = database ?? DatabaseBus.GetDatabase();

            string query = BuildQuery();
            DbCommand prCommand;
            // Without parameters, the query has no where clause and returns every MainBulk row.
            if (parameters != null)
            {
                List<DbParameter> dbParameters = parameters.GetDbParameters(searchDatabase);
                prCommand = searchDatabase.CreateSqlCommand(query, dbParameters);
            }
            else
            {
                prCommand = searchDatabase.CreateSqlCommand(query);
            }

            using (DbDataReader dbDataReader = searchDatabase.ExecuteReader(prCommand))
            {
                // A closed or empty reader leaves Results empty.
                if (dbDataReader.IsClosed || !dbDataReader.HasRows)
                {
                    database.CloseAndDispose(dbDataReader);
                    return;
                }
               
                while (dbDataReader.Read())
                {
                    FoundSAPDataRecord prRecord = new FoundSAPDataRecord();

                    // Each Process call copies its own column from the current row into the
                    // record.
                    prRecord.ProcessMaterialNumber(dbDataReader);
                    prRecord.ProcessBaseUnitOfMeasure(dbDataReader);
                    prRecord.ProcessMaterialDescription(dbDataReader);
                    prRecord.ProcessManufacturerPartNumber(dbDataReader);
                    prRecord.ProcessManufacturerNumber(dbDataReader);
                    prRecord.ProcessManufacturerName(dbDataReader);
                    prRecord.ProcessManufacturerAbbreviatedName(dbDataReader);
                    prRecord.ProcessMaterialGroup(dbDataReader);
                    prRecord.ProcessMaterialType(dbDataReader);
                    Results.Add(prRecord);
                }
                database.CloseAndDispose(dbDataReader);
            }
        }

        /// <summary>
        /// Clears the existing list in place, so Results stays the same list across searches.
        /// </summary>
        public void ClearResults()
        {
            Results.Clear();
        }

        private string BuildQuery()
        {
            StringBuilder query = new StringBuilder();
            // The left join keeps materials with no matching supplier; AbbrevSupplName and
            // FullName are then NULL. The trailing space lets the where clause follow directly.
            query.Append(
                "SELECT MATNR, MEINS, MAKTX, MFRPN, MFRNR, MATKL, MTART, AbbrevSupplName, FullName" 
  					+ " FROM MainBulk "
  					+ " LEFT JOIN Abbrevsuppl ON Abbrevsuppl.SupplCode = MainBulk.MFRNR ");
            if (parameters != null)
            {
                string parametersClause = parameters.BuildWhereClause();
                query.Append(parametersClause);
            }
            return query.ToString();
        }
    }
}
