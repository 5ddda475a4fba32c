using System.Collections.Generic;

namespace ObmeRex.Searching
{
    /// <summary>
    /// Joins two result lists on material number, as SAPDataResultCombineTwoSetsMerger does, and
    /// drops the records that found no record of the same material in the other list.
    /// </summary>
    public class SAPDataResultDropEmptyMerger : ISAPDataResultMerger
    {
        private readonly SAPDataResultCombineTwoSetsMerger combiner;

        public SAPDataResultDropEmptyMerger(List<FoundSAPDataRecord> first, List<FoundSAPDataRecord> second)
        {
            combiner = new SAPDataResultCombineTwoSetsMerger(first, second);
        }

        public List<FoundSAPDataRecord> Merge()
        {
            return combiner.Merge().FindAll(record => record.HasBeenMerged);
        }
    }
}
