/*
 * Search parameters that supply a where clause plus matching DbParameter objects for a given
 * IDatabase.
 */
using System.Collections.Generic;
using System.Data.Common;
using Espir_Properties;

namespace ObmeRex.Searching
{
    public interface ISAPDataFinderParameters
    {
        string BuildWhereClause();
        List<DbParameter> GetDbParameters(IDatabase database);
    }
}
