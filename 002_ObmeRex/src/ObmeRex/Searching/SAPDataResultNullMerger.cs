using System.Collections.Generic;

namespace ObmeRex.Searching
{
    /// <summary>
    /// Merger that merges nothing; its result is always empty.
    /// </summary>
    public class SAPDataResultNullMerger : ISAPDataResultMerger
    {
        public List<FoundSAPDataRecord> Merge()
        {
            return new List<FoundSAPDataRecord>();
        }
    }
}
