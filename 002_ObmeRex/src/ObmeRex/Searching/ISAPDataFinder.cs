/*
 * Contract for a SAP data search; WithParameters returns the finder so calls can chain into Find,
 * and matches are read from Results.
 */
using System.Collections.Generic;
using Espir_Properties;

namespace ObmeRex.Searching
{
    public interface ISAPDataFinder
    {
        List<FoundSAPDataRecord> Results { get; }

        void SetTestDatabase(IDatabase testDatabase);
        ISAPDataFinder WithParameters(ISAPDataFinderParameters searchParameters);

        void Find();
        void ClearResults();
    }
}
