/*
 * Changes empty-string ObjectType values in SpirEquip to NULL, and reports the fix as pending
 * while any row still holds ''. After ApplyFixTo runs, the count drops to zero.
 */
using System;
using System.Data;
using System.Data.Common;
using Espir_Properties;

namespace Espir_Data.DatabaseUpdates
{
    public class ObjectTypeEmptyStateDataFixer : IDataFixer
    {
        public void ApplyFixTo(IDatabase database)
        {
            DbCommand fixCommand = database.CreateSqlCommand("UPDATE SpirEquip SET ObjectType = NULL WHERE ObjectType = ''");
            database.ExecuteNonQuery(fixCommand);
        }

        public bool FixHasNotBeenApplied(IDatabase database)
        {
            DbCommand command = database.CreateSqlCommand("SELECT COUNT(*) FROM SpirEquip WHERE ObjectType = ''");
            DataSet ds = database.ExecuteDataSet(command);
            // With no result table there is nothing to count, so the fix is treated as applied.
            if(ds.Tables.Count == 0)
            {
                return false;
            }

            // Reads the single COUNT(*) cell: a count of 3 gives true, and 0 gives false.
            return ds.Tables[0].Rows.Count > 0 && Convert.ToInt32(ds.Tables[0].Rows[0][0]) > 0;
        }
    }
}
