/*
 * Contract for combining search results into one list of FoundSAPDataRecord.
 */
using System.Collections.Generic;

namespace ObmeRex.Searching
{
    public interface ISAPDataResultMerger
    {
        List<FoundSAPDataRecord> Merge();
    }
}
