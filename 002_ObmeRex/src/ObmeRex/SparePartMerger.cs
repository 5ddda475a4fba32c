/*
 * Decides, for imported spare parts, which advisor article numbers are merged with other parts
 * sharing the number and which are recoded, then carries both out through SparePartBus.
 * AutoMergeSpareParts picks a strategy by scope, and the strategy fills the merge list, the recode
 * list or both. The Database, InputFile, Project and Region strategies call MergeSpareParts.
 * InputFile, Project, Region and None then call RecodeImportedSpareParts when
 * RecodeUnmergedDuplicates is set. Numbers duplicated within a single SPIR are fetched once,
 * removed from merging and added to recoding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Espir_Properties;

namespace ObmeRex
{
    public class SparePartMerger
    {
        /// <summary>
        /// Created in the constructor; every database read and write in this class goes through it.
        /// </summary>
        private readonly SparePartBus sparePartBus;

        private readonly ImportAdvisorAutoMergeScope autoMergeScope;

        /// <summary>
        /// Both initial lists are replaced by the constructor arguments, which may be null;
        /// AutoMergeSpareParts checks the article number list before any work.
        /// </summary>
        private List<Sparepart> importedSpareParts = new List<Sparepart>();
        private List<string> importedSparePartsAdvisorArticleNumbers = new List<string>();

        /// <summary>
        /// The merge and recode lists start empty and are either replaced wholesale by bus results
        /// or appended to, which is why later code checks them for null.
        /// </summary>
        private List<string> advisorArticleNumbersToMerge;
        private List<string> advisorArticleNumbersToRecode;
        /// <summary>
        /// Null until DuplicateAdvArtNosWithinSingleSpir is first read; after that it is cached for
        /// the life of this instance.
        /// </summary>
        private List<string> duplicateAdvisorArticleNumbersWithinSingleSpir;

        public SparePartMerger(List<string> importedSparePartsAdvisorArticleNumbers, List<Sparepart> importedSpareParts, ImportAdvisorAutoMergeScope autoMergeScope, int regionCode, string projectCode, bool recodeUnmergedDuplicates)
        {
            ImportedSparePartsAdvisorArticleNumbers = importedSparePartsAdvisorArticleNumbers;
            ImportedSpareParts = importedSpareParts;
            this.autoMergeScope = autoMergeScope;
            RegionCode = regionCode;
            ProjectCode = projectCode;
            RecodeUnmergedDuplicates = recodeUnmergedDuplicates;
            sparePartBus = new SparePartBus();
            advisorArticleNumbersToMerge = new List<string>();
            advisorArticleNumbersToRecode = new List<string>();
        }

        public List<Sparepart> ImportedSpareParts
        {
            get { return importedSpareParts; }
            set { importedSpareParts = value; }
        }

        public List<string> ImportedSparePartsAdvisorArticleNumbers
        {
            get { return importedSparePartsAdvisorArticleNumbers; }
            set { importedSparePartsAdvisorArticleNumbers = value; }
        }

        public string ProjectCode { get; set; }

        public bool RecodeUnmergedDuplicates { get; set; }

        public int RegionCode { get; set; }

        private List<string> DuplicateAdvArtNosWithinSingleSpir
        {
            get
            {
                if (duplicateAdvisorArticleNumbersWithinSingleSpir != null)
                {
                    return duplicateAdvisorArticleNumbersWithinSingleSpir;
                }

                // The bus is asked once per instance; later reads reuse the stored list, so they
                // do not see database changes made after the first read, including those made by
                // this run's merges.
                return duplicateAdvisorArticleNumbersWithinSingleSpir = sparePartBus.GetDuplicateAdvArtNosWithinSingleSpir();
            }
        }

        public void AutoMergeSpareParts()
        {
            // With no imported numbers nothing happens at all, even for the Database scope, which
            // never uses them.
            if (ImportedSparePartsAdvisorArticleNumbers == null || ImportedSparePartsAdvisorArticleNumbers.Count <= 0)
            {
                return;
            }

            // A scope value not listed here falls through without any merging or recoding.
            switch (autoMergeScope)
            {
                case ImportAdvisorAutoMergeScope.None:
                    AutoMergeNone();
                    break;

                case ImportAdvisorAutoMergeScope.InputFile:
                    AutoMergeInputFile();
                    break;

                case ImportAdvisorAutoMergeScope.Project:
                    AutoMergeProject();
                    break;

                case ImportAdvisorAutoMergeScope.Region:
                    AutoMergeRegion();
                    break;

                case ImportAdvisorAutoMergeScope.Database:
                    AutoMergeDatabase();
                    break;
            }
        }

        public List<string> GetArticleNumbersOfAutoMergedSpareParts()
        {
            return advisorArticleNumbersToMerge;
        }

        /// <summary>
        /// Groups parts by AdvArtNo, keeping first-seen order within each list. For example, parts
        /// A(x), B(x), C(y), A(x) give x→[A,B] and y→[C].
        /// </summary>
        private static Dictionary<string, List<Sparepart>> GetSparePartsByAdvArtNo(IEnumerable<Sparepart> spareParts)
        {
            var sparePartsByAdvArtNo = new Dictionary<string, List<Sparepart>>();

            foreach (Sparepart sparePart in spareParts)
            {
                List<Sparepart> spareList;
                if (!sparePartsByAdvArtNo.TryGetValue(sparePart.AdvArtNo, out spareList))
                {
                    sparePartsByAdvArtNo.Add(
                        sparePart.AdvArtNo, new List<Sparepart>() { sparePart });
                }
                else
                {
                    // Contains uses the equality of Sparepart, so a part listed twice is kept only
                    // once.
                    if (!spareList.Contains(sparePart))
                    {
                        spareList.Add(sparePart);
                    }
                }
            }

            return sparePartsByAdvArtNo;
        }

        private void AutoMergeDatabase()
        {
            // The merge list becomes every duplicate number the bus reports, whatever was
            // imported; this scope has no recode step.
            advisorArticleNumbersToMerge = sparePartBus.GetDuplicateAdvArtNos();

            MergeSpareParts();
        }

        private void AutoMergeInputFile()
        {
            // The ids of the imported parts are passed to both bus calls below.
            List<int> spareIdsSkippedBySave = ImportedSpareParts.ConvertAll((sp) => sp.SparepartID);

            advisorArticleNumbersToRecode =
                sparePartBus.GetExistingAdvArtNos(ImportedSparePartsAdvisorArticleNumbers, spareIdsSkippedBySave);

            // The recode result from the call above is passed in here, so the merge list is
            // computed with the recode list already known.
            advisorArticleNumbersToMerge =
                sparePartBus.GetDuplicateAdvArtNos(spareIdsSkippedBySave, advisorArticleNumbersToRecode);

            // The decision was made to automatically merge in all cases, 
            // even if the duplicate is found between numbers in the *existing* database.
            // 
            // If the duplicate case found in SAP, then merge the duplicates here 
            MergeSpareParts();

            // Only recode if it is not part of a SPIR and if configuration 'Recode unmerged Duplicates' is enabled.
            if (RecodeUnmergedDuplicates)
            {
                RecodeImportedSpareParts();
            }
        }

        private void AutoMergeNone()
        {
            // Nothing is merged in this scope. Recoding happens only when enabled, and
            // RecodeImportedSpareParts then always takes the plain recode branch, because the
            // scope is None.
            if (RecodeUnmergedDuplicates)
            {
                advisorArticleNumbersToRecode = sparePartBus.GetDuplicateAdvArtNos(ImportedSparePartsAdvisorArticleNumbers);
                RecodeImportedSpareParts();
            }
        }

        private void AutoMergeProject()
        {
            // A null or empty project code throws before any bus call.
            if (string.IsNullOrEmpty(ProjectCode))
            {
                throw new ArgumentOutOfRangeException("ProjectCode", "ProjectCode cannot be 0.");
            }

            // Each imported number maps to the project codes it occurs in; the overload taking
            // strings decides merge versus recode.
            Dictionary<string, List<string>> projectCodesOfAdvArtNos =
                sparePartBus.GetProjectCodesOfAdvArtNos(ImportedSparePartsAdvisorArticleNumbers);

            CheckAdvArtNosToMergeOrRecode(projectCodesOfAdvArtNos, ProjectCode);

            MergeSpareParts();

            // Only recode if it is not part of a SPIR and if configuration 'Recode unmerged Duplicates' is enabled.
            if (RecodeUnmergedDuplicates)
            {
                RecodeImportedSpareParts();
            }
        }

        private void AutoMergeRegion()
        {
            // A region code of zero throws before any bus call.
            if (RegionCode == 0)
            {
                throw new ArgumentOutOfRangeException("RegionCode", "RegionCode cannot be 0.");
            }

            Dictionary<string, List<int?>> regionCodesOfAdvArtNos =
                sparePartBus.GetRegionCodesOfAdvArtNos(ImportedSparePartsAdvisorArticleNumbers);

            CheckAdvArtNosToMergeOrRecode(regionCodesOfAdvArtNos, RegionCode);

            // The decision was made to automatically merge regardless of the region of the found duplicates, because the spare part description must be the same. Merge her if the duplicate case found in SAP. 
            MergeSpareParts();

            if (RecodeUnmergedDuplicates)
            {
                RecodeImportedSpareParts();
            }
        }

        /// <summary>
        /// A number with more than one region entry is merged if every entry equals regionCode, and
        /// recoded otherwise; numbers with zero or one entry go to neither list. For example, with
        /// regionCode 5, {A:[5,5], B:[5,7], C:[5]} merges A, recodes B and leaves C alone.
        /// </summary>
        private void CheckAdvArtNosToMergeOrRecode(Dictionary<string, List<int?>> regionCodesOfAdvArtNos, int regionCode)
        {
            foreach (var row in regionCodesOfAdvArtNos)
            {
                bool canMerge = (row.Value.Count > 1);

                if(canMerge)
                {
                    foreach (int? regionCodeOfAdvArtNo in row.Value)
                    {
                        // A null region entry never equals regionCode here, so it sends the number
                        // to recoding.
                        if (regionCodeOfAdvArtNo != regionCode)
                        {
                            if (advisorArticleNumbersToRecode == null)
                            {
                                advisorArticleNumbersToRecode = new List<string>();
                            }

                            advisorArticleNumbersToRecode.Add(row.Key);
                            canMerge = false;
                            break;
                        }
                    }

                    if (canMerge)
                    {
                        if (advisorArticleNumbersToMerge == null)
                        {
                            advisorArticleNumbersToMerge = new List<string>();
                        }

                        advisorArticleNumbersToMerge.Add(row.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as the region overload, but for project codes; string comparison is ordinal
        /// and case-sensitive, so "P1" and "p1" count as different and the number is recoded.
        /// </summary>
        private void CheckAdvArtNosToMergeOrRecode(Dictionary<string, List<string>> projectCodesOfAdvArtNos, string projectCode)
        {
            foreach (KeyValuePair<string, List<string>> row in projectCodesOfAdvArtNos)
            {
                bool canMerge = (row.Value.Count > 1);

                if (canMerge)
                {
                    foreach (var projectCodeOfAdvArtNo in row.Value)
                    {
                        if (projectCodeOfAdvArtNo != projectCode)
                        {
                            if (advisorArticleNumbersToRecode == null)
                            {
                                advisorArticleNumbersToRecode = new List<string>();
                            }

                            advisorArticleNumbersToRecode.Add(row.Key);
                            canMerge = false;
                            break;
                        }
                    }

                    if (canMerge)
                    {
                        if (advisorArticleNumbersToMerge == null)
                        {
                            advisorArticleNumbersToMerge = new List<string>();
                        }

                        advisorArticleNumbersToMerge.Add(row.Key);
                    }
                }
            }
        }

        private bool IsDuplicateInSingleSpir(string articleNumber)
        {
            return DuplicateAdvArtNosWithinSingleSpir.Contains(articleNumber);
        }

        /// <summary>
        /// Does nothing for a null or empty merge list. Otherwise it first removes, in place, every
        /// number duplicated within a single SPIR, so GetArticleNumbersOfAutoMergedSpareParts stops
        /// reporting them too. It then merges the rest in a single bus call.
        /// </summary>
        private void MergeSpareParts()
        {
            if (advisorArticleNumbersToMerge == null || advisorArticleNumbersToMerge.Count <= 0)
            {
                return;
            }

            // Duplicate in a single SPIR will not be merged, only recoded:
            advisorArticleNumbersToMerge.RemoveAll(DuplicateAdvArtNosWithinSingleSpir.Contains);

            sparePartBus.MergeSparePartsWithAdvArtNo(advisorArticleNumbersToMerge);
        }

        private void RecodeArticleNumbers(List<Sparepart> spareParts)
        {
            sparePartBus.RecodeArticleNumbers(spareParts, ProjectCode);
        }

        /// <summary>
        /// When the original number is not a within-SPIR duplicate, all the given parts get one
        /// shared new number, which is then merged straight away; otherwise the parts go to the
        /// plain per-project recode.
        /// </summary>
        private void RecodeDuplicateSpareParts(List<Sparepart> spareParts, string originalAdvArtNo)
        {
            if (!IsDuplicateInSingleSpir(originalAdvArtNo))
            {
                string advArtNoToMerge = RecodeToSameNewArticleNumber(spareParts);

                // Adding the new number here is what makes it show up in
                // GetArticleNumbersOfAutoMergedSpareParts.
                advisorArticleNumbersToMerge.Add(advArtNoToMerge);
                sparePartBus.MergeSparePartsWithAdvArtNo(advArtNoToMerge);
            }
            else
            {
                RecodeArticleNumbers(spareParts);
            }
        }

        /// <summary>
        /// Only imported parts are touched: numbers in the recode list that no imported part
        /// carries are skipped.
        /// </summary>
        private void RecodeImportedSpareParts()
        {
            if (advisorArticleNumbersToRecode == null)
            {
                advisorArticleNumbersToRecode = new List<string>();
            }

            // The within-SPIR duplicates are appended even if already present; repeats are
            // harmless, because the list is only checked with Contains.
            advisorArticleNumbersToRecode.AddRange(DuplicateAdvArtNosWithinSingleSpir);

            if (advisorArticleNumbersToRecode.Count == 0)
            {
                return;
            }

            Dictionary<string, List<Sparepart>> sparePartsByAdvArtNo = GetSparePartsByAdvArtNo(ImportedSpareParts);

            if (sparePartsByAdvArtNo == null || sparePartsByAdvArtNo.Count == 0)
            {
                return;
            }

            foreach (var sparepartAdvArtNo in sparePartsByAdvArtNo)
            {
                if (!advisorArticleNumbersToRecode.Contains(sparepartAdvArtNo.Key))
                {
                    continue;
                }

                if (sparepartAdvArtNo.Value == null)
                {
                    continue;
                }

                // Under scope None, or when a single imported part carries the number, the parts
                // are recoded plainly. Several imported parts sharing a number under a merge scope
                // go to RecodeDuplicateSpareParts. For example, two Region-scope parts with "X"
                // get one new shared number, unless "X" repeats within a single SPIR.
                if (autoMergeScope == ImportAdvisorAutoMergeScope.None || sparepartAdvArtNo.Value.Count == 1)
                {
                    RecodeArticleNumbers(sparepartAdvArtNo.Value);
                }
                else
                {
                    RecodeDuplicateSpareParts(sparepartAdvArtNo.Value, sparepartAdvArtNo.Key);
                }
            }
        }

        private string RecodeToSameNewArticleNumber(List<Sparepart> spareParts)
        {
            return sparePartBus.RecodeToSameNewArticleNumber(spareParts, ProjectCode);
        }
    }
}
