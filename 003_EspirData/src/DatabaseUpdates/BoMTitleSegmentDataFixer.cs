using System;
using System.Data;
using System.Data.Common;
using Espir_Properties;

namespace Espir_Data.DatabaseUpdates
{
    public class BoMTitleSegmentDataFixer : IDataFixer
    {
        public void ApplyFixTo(IDatabase database)
        {
            // Databases without the segments table have nothing to clean, so the step exits
            // quietly.
            if (!database.TableExists("EquipmentBoMTitleSegments"))
                return;
            //This fix lists out all the EquipmentBoMTitleSegmentIds that are NOT in use in SpirEquip,
            //then deletes them.
            var fixSql = new System.Text.StringBuilder();
            fixSql.Append("DELETE FROM [EquipmentBoMTitleSegments]");
            // Each subquery filters out NULLs because NOT IN against a list containing NULL
            // matches no rows, which would make the delete remove nothing.
            fixSql.Append(" WHERE EquipmentBoMTitleSegmentId NOT IN (SELECT Segment1Id FROM SpirEquip WHERE Segment1Id IS NOT NULL)");
            fixSql.Append(" AND EquipmentBoMTitleSegmentId NOT IN (SELECT Segment2Id FROM SpirEquip WHERE Segment2Id IS NOT NULL)");
            fixSql.Append(" AND EquipmentBoMTitleSegmentId NOT IN (SELECT Segment3Id FROM SpirEquip WHERE Segment3Id IS NOT NULL)");
            fixSql.Append(" AND EquipmentBoMTitleSegmentId NOT IN (SELECT Segment4Id FROM SpirEquip WHERE Segment4Id IS NOT NULL)");


            DbCommand fixCommand = database.CreateSqlCommand(fixSql.ToString());

            database.ExecuteNonQuery(fixCommand);
        }

        /// <summary>
        /// Since this only deletes the garabage above, we need to ensure some data is there to delete.
        /// If there is data in the defaults table, assume that this update works.
        /// </summary>
        public bool FixHasNotBeenApplied(IDatabase database)
        {
            // This checks Defaults_dbVersion rather than the segments table, so the step reports
            // pending whenever that table has any row, even after orphans are gone.
            DbCommand command = database.CreateSqlCommand("SELECT COUNT(*) FROM Defaults_dbVersion");
            DataSet ds = database.ExecuteDataSet(command);
            if(ds.Tables.Count == 0)
            {
                return false;
            }

            return ds.Tables[0].Rows.Count > 0 && Convert.ToInt32(ds.Tables[0].Rows[0][0]) > 0;
        }
    }
}
