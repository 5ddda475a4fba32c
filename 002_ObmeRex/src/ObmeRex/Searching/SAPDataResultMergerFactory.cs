/*
 * Picks a merger for the results of one or more finders, based on the requested type.
 */
using System;

namespace ObmeRex.Searching
{
    public static class SAPDataResultMergerFactory
    {
        public enum SAPDataResultMergerTypes
        {
            None,
            BasicMerge,
            CombineTwoSets,
            DropEmpty
        }

        public static ISAPDataResultMerger Create(SAPDataResultMergerTypes type, params ISAPDataFinder[] finders)
        {
            // None is checked first, so it needs no finders at all.
            if (type == SAPDataResultMergerTypes.None)
            {
                return new SAPDataResultNullMerger();
            }

            // An empty array or a null first finder is rejected with ArgumentNullException.
            if (finders.Length < 1 || finders[0] == null)
            {
                throw new ArgumentNullException("finders");
            }

            // With a single finder, the requested type is ignored and a basic merge over that
            // finder's results is returned.
            if (finders.Length< 2)
            {
                return new SAPDataResultBasicMergeMerger(finders[0].Results);
            }

            // Only the first two finders' Results are used, and any further finders are ignored.
            // An unrecognised type falls back to the null merger.
            switch (type)
            {
                case SAPDataResultMergerTypes.BasicMerge:
                    return new SAPDataResultBasicMergeMerger(finders[0].Results, finders[1].Results);
                case SAPDataResultMergerTypes.CombineTwoSets:
                    return new SAPDataResultCombineTwoSetsMerger(finders[0].Results, finders[1].Results);
                case SAPDataResultMergerTypes.DropEmpty:
                    return new SAPDataResultDropEmptyMerger(finders[0].Results, finders[1].Results);
                default:
                    return new SAPDataResultNullMerger();
            }
        }
    }
}
