using System.Collections.Generic;

namespace ObmeRex.Searching
{
    /// <summary>
    /// Puts the results of one or two finders in one list, the first list's records first,
    /// without joining records of the same material.
    /// </summary>
    public class SAPDataResultBasicMergeMerger : ISAPDataResultMerger
    {
        private readonly List<FoundSAPDataRecord> first;
        private readonly List<FoundSAPDataRecord> second;

        public SAPDataResultBasicMergeMerger(List<FoundSAPDataRecord> first)
            : this(first, new List<FoundSAPDataRecord>())
        {
        }

        public SAPDataResultBasicMergeMerger(List<FoundSAPDataRecord> first, List<FoundSAPDataRecord> second)
        {
            this.first = first;
            this.second = second;
        }

        public List<FoundSAPDataRecord> Merge()
        {
            List<FoundSAPDataRecord> mergedResult = new List<FoundSAPDataRecord>(first);
            mergedResult.AddRange(second);
            return mergedResult;
        }
    }
}
