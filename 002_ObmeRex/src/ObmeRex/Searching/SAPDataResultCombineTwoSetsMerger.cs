/*
 * Combines two lists of SAP records by MaterialNumber. Every record of the first list is kept in
 * its original order, and when the second list has a record with an equal MaterialNumber,
 * MergeWith is called on the first-list record with that match. Afterwards, the second-list
 * records whose HasBeenMerged is false are appended. The result holds the same record objects as
 * the inputs, not copies.
 */
using System;
using System.Collections.Generic;
using ObmeRex;

namespace ObmeRex.Searching
{
    public class SAPDataResultCombineTwoSetsMerger : ISAPDataResultMerger
    {
        private readonly List<FoundSAPDataRecord> first;
        private readonly List<FoundSAPDataRecord> second;
        
        public SAPDataResultCombineTwoSetsMerger(List<FoundSAPDataRecord> first, List<FoundSAPDataRecord> second)
        {
            if (first == null)
            {
                throw new ArgumentNullException("first");
            }
            if (second == null)
            {
                throw new ArgumentNullException("second");
            }

            this.first = first;
            this.second = second;
        }

        public List<FoundSAPDataRecord> Merge()
        {
            List<FoundSAPDataRecord> mergedResult = new List<FoundSAPDataRecord>();
            foreach (FoundSAPDataRecord firstRecord in first)
            {
                // Only the first match in the second list is used, and one second-list record may
                // be matched by several first-list records.
                FoundSAPDataRecord matchingRecordFromSecondList = GetMatchingRecordFromSecondList(firstRecord);
                if (matchingRecordFromSecondList != null)
                {
                    firstRecord.MergeWith(matchingRecordFromSecondList);
                }
                // A first-list record is added whether or not a match was found.
                mergedResult.Add(firstRecord);
            }

            foreach (FoundSAPDataRecord secondRecord in second)
            {
                if (secondRecord.HasBeenMerged == false)
                {
                    mergedResult.Add(secondRecord);
                }
            }

            return mergedResult;
        }

        private FoundSAPDataRecord GetMatchingRecordFromSecondList(FoundSAPDataRecord resultOfFirst)
        {
            foreach (FoundSAPDataRecord resultOfSecond in second)
            {
                if (resultOfFirst.MaterialNumber.Equals(resultOfSecond.MaterialNumber))
                {
                    return resultOfSecond;
                }
            }
            // With no match, the first-list record is added unchanged.
            return null;
        }
    }
}
