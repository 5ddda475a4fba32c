/*
 * Provides the business rules for spare parts. Most methods pass straight through to one static
 * SparePartData instance. The real logic sits in three areas: merging parts that share an advisor
 * article number, including ownership and cross-project checks and the choice of which SAPMMArtNo
 * and location survive; assigning article numbers from a project's code range by retrying until
 * the project's range counter update succeeds; and copying a spare part into another SPIR.
 * Outcomes come back as message strings, or are raised through RaiseDecisionEvent, whose Answer is
 * read back for OK/Cancel questions. Every collaborator is a static field shared by all instances,
 * including a static SparePartBus through which several internal calls are routed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Espir_Data;
using Espir_Properties;

namespace ObmeRex
{
    /// <summary>
    /// The BUS Layer for SPAREPARTS
    /// </summary>
    public class SparePartBus : BaseBus
    {
        /// <summary>
        /// Holds the arguments of the most recent auto-coding or code-range notice. It is
        /// overwritten before each RaiseDecisionEvent call and is never read back in this class.
        /// </summary>
        DecisionEventArgs Decision;
        /// <summary>
        /// Shared data-layer object used by nearly every method here. Because it is static, all
        /// SparePartBus instances share it.
        /// </summary>
        static Espir_Data.SparePartData sparePartData = new Espir_Data.SparePartData();
        private static SpareAdviceData spareAdviceData = new SpareAdviceData();
        private static ProjectData projectData = new ProjectData();
        private static BaseTablesBus baseTablesBus = new BaseTablesBus();
        /// <summary>
        /// Shared instance of this same class. GetDuplicateAdvArtNoList_Full, GetSparePartList,
        /// CheckArticlenumberUniqueness and SaveArticleNoAndUpdateMaxArticleNo are called through
        /// it rather than through this. Because GetDuplicateAdvArtNoList_Full is virtual, an
        /// override on a derived instance is bypassed for those calls.
        /// </summary>
        private static SparePartBus sparePartBus = new SparePartBus();
        private static Espir_Data.BaseTables baseTables = new Espir_Data.BaseTables();
        /// <summary>
        /// Used to load a full Spir for each advice, so that project code and owner can be checked
        /// during merge and unmerge.
        /// </summary>
        private static SpirBus Spir_Bus = new SpirBus();
        private static SpareSupplierBus SpareSupplier_Bus = new SpareSupplierBus();
        private static SpareAdviceBus SpareAdvice_Bus = new SpareAdviceBus();
        private static ProjectBus projectBus = new ProjectBus();

        #region Public functions
        /// <summary>
        /// This method uses the SQL-statement from the DATA-layer to retrieve all spareparts that match the search criteria
        /// </summary>
        /// <param name="SearchCriteria">a dictionary (in <see cref="SearchCriteria"/>-format), containing the column name mapped to a value that has to be matched on to the specified column</param>
        /// <param name="filterType">an integer which is converted to a <see cref="FilterType"/> that residedes in <see cref="Espir_Properties.GUIConstants"/></param>
        /// <returns></returns>
        public DataTable FindSpareParts(Dictionary<string, string> SearchCriteria, int filterType)
        {
            // filterType is handed to the data layer unchanged; this layer does no conversion or
            // validation.
            return sparePartData.FindSpareParts(SearchCriteria, filterType);
        }

        /// <summary>
        /// This method uses the SQL-statement from the DATA-layer to retrieve one sparepart's data
        /// </summary>
        /// <param name="sparePartID"></param>
        /// <returns>a complete <see cref="Sparepart"/>-object</returns>
        public Sparepart GetFullSparepart(int sparePartID)
        {
            return sparePartData.GetFullSparePart(sparePartID);
        }

        /// <summary>
        /// This method uses the DATA layer to retrieve all spareparts given a SPIR equipment tagnumber.
        /// </summary>
        /// <param name="SpirID"></param>
        /// <returns></returns>
        public SparePartList GetSparePartList(int SpirID, string AdvArtNo)
        {
            return sparePartData.GetSparePartList(SpirID, AdvArtNo);
        }

        /// <summary>
        /// This method uses the DATA layer to retrieve all spareparts given an advisor article number.
        /// </summary>
        /// <param name="AdvArtNo"></param>
        /// <returns></returns>
        public SparePartList GetSparePartList(string AdvArtNo)
        {
            return sparePartData.GetSparePartList(AdvArtNo);
        }

        /// <summary>
        /// This method uses the DATA layer to retrieve all spareparts given a SPIR equipment tagnumber.
        /// </summary>
        /// <param name="spirID"></param>
        /// <returns></returns>
        public SparePartList GetSparePartList(int spirID)
        {
            return sparePartData.GetSparePartList(spirID);
        }

        /// <summary>
        /// Merges all spare parts with articlenumber strLeadingArtNo if the original article number strOldArtNo exists 
        /// </summary>
        /// <param name="strLeadingArtNo">The (new) article number with which old articlenumber need to be copied.</param>
        /// <param name="strOldArtNo">The (old) article number that need to be merged.</param>
        /// <returns>Returns True if merge succeeds or False when something went wrong.</returns>
        public bool MergeSpareParts(string strLeadingArtNo, string strOldArtNo, string projectcode)
        {
            // Passes true for both the duplicate check and isCalledFromSparePartBus. Any
            // continue-question is therefore asked by this instance, and the null SPBus argument
            // is never used.
            string strMessage = MergePerSparePartID(strLeadingArtNo, strOldArtNo, projectcode, true, true, null);

            //Merge succeeded
            if (strMessage == string.Empty) return true;

            // Any non-empty result is shown to the user with an OK button, including warnings and
            // the "Merging operation cancelled." text.
            DecisionEventArgs cyevent = new DecisionEventArgs("E-SPIR Merge", strMessage, DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(cyevent);
            // Text that starts with "Warning:" still counts as success. Every other non-empty
            // text, such as a cancellation or an ownership failure, returns false.
            if (strMessage.Substring(0, 8) == "Warning:") return true;
            return false;
        }

        public bool SaveArticleNoAndUpdateMaxArticleNo(long newArticleNumber, string projectCode, string addition, int SparepartID, long oldRangeCounter)
        {
            // The auto-coding loop treats false as "not finished". It then re-reads the project
            // counter and tries again, passing the counter value it read as oldRangeCounter.
            return sparePartData.SaveArticleNoAndUpdateMaxArticleNo(newArticleNumber, projectCode, addition, SparepartID, oldRangeCounter);
        }

        /// <summary>
        /// Merging spareparts which have lost their connection because of a lost adv art numbers or things like that.
        /// </summary>
        /// <param name="strArtNo">The adv art number witch is connected to the different SP's spareparts.</param>
        /// <returns>True if merged, false if not. Only returns true if all spareparts have been merged</returns>
        public bool MergeDuplicateAdvArtNo(string strArtNo, string projectcode, bool ShouldCheckOnDuplicateArticleNoNotMerged)
        {
            // Passing no old article number skips the old-group phase of MergePerSparePartID. Only
            // the parts that already carry strArtNo are re-merged onto one shared SAPMMArtNo and
            // location.
            string strMessage = MergePerSparePartIDonArticleNumber(strArtNo, projectcode, ShouldCheckOnDuplicateArticleNoNotMerged, true, null);

            //Merge succeeded
            if (strMessage == string.Empty) return true;

            DecisionEventArgs cyevent = new DecisionEventArgs("E-SPIR Merge", strMessage, DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(cyevent);
            if (strMessage.Substring(0, 8) == "Warning:") return true;
            return false;
        }

        /// <summary>
        /// Blocks on the raised event until a handler sets Answer. Only the exact string "Ok"
        /// continues. "Cancel", any other text and an unset (null) answer all return false.
        /// </summary>
        public bool ContinueMergingQuestion(string strMessage)
        {
            DecisionEventArgs cyevent = new DecisionEventArgs("E-SPIR Merge", strMessage, DecisionEventArgs.CYButtons.OKCancel);
            RaiseDecisionEvent(cyevent);

            switch ((string)cyevent.Answer)
            {
                case "Ok":
                    return true;
                case "Cancel":
                    return false;
                default: return false;
            }
        }



        /// <summary>
        /// This method uses the DATA layer to retrieve all spareparts given either 
        /// </summary>
        /// <param name="strArtNo">The adv art number witch is connected to the different SP's spareparts.</param>
        /// <returns></returns>
        public SparePartList GetAllSparePartsWithThisArtNo(string strArtNo)
        {
            return sparePartData.GetAllSparePartsWithThisArtNo(strArtNo);
        }

        /// <summary>
        /// This method changes all the sparepart advice data into the bigest spare part data
        /// </summary>
        /// <param name="strArtNo"></param>
        /// <param name="projectcode"></param>
        /// <returns></returns>
        public string MergePerSparePartIDonArticleNumber(string strArtNo, string projectcode, bool ShouldCheckOnDuplicateArticleNoNotMerged, bool IsCalledFromSparePartBus, SPBus spbus)
        {
            // An empty oldArticleNo makes MergePerSparePartID skip the old-group phase entirely.
            return MergePerSparePartID(strArtNo, string.Empty, projectcode, ShouldCheckOnDuplicateArticleNoNotMerged, IsCalledFromSparePartBus, spbus);
        }

        /// <summary>
        /// Works in phases: an optional check for other unmerged duplicates; collection of the old
        /// group; a scan of the leading group that fills mergingStatus; choice of the surviving
        /// SAPMMArtNo and location; and only then the writes. Every early return happens before any
        /// MergeDuplicateAdvArtNo call, so a refused merge saves nothing. The result is empty on
        /// success, a "Warning:"-prefixed text, "Merging operation cancelled.", or an error text.
        /// When isCalledFromSparePartBus is false, sparepartBus must be non-null if the
        /// continue-question can be reached.
        /// </summary>
        public string MergePerSparePartID(string leadingArticleNo, string oldArticleNo, string projectCode, bool shouldCheckOnDuplicateArticleNoNotMerged, bool isCalledFromSparePartBus, SPBus sparepartBus)
        {
            string strMessage = string.Empty;
            // Candidate SAPMMArtNo and location taken from the old group. blnNotOwnedEPCNo becomes
            // true once that candidate came from a part for which GetSAPMMArticleNoFromMainBulk
            // returned nonzero, and it locks the candidate from then on.
            string strEPCSAPMMArtNo = string.Empty;
            string strEPCLocationId = string.Empty;
            bool blnNotOwnedEPCNo = false;
            // IDs of old-group parts that passed every check. They are re-pointed to the leading
            // number only after all checks are done.
            ArrayList arrListSparaPartsToMergeAfterwards = new ArrayList();
            // Candidate SAPMMArtNo and location taken from the leading group, filled by the same
            // first-bulk-wins rule as the old-group candidate.
            string strLeadingSAPMMArtNo = string.Empty;
            string strLeadingLocationId = string.Empty;
            bool blnLeadingEPCNo = false;
            SparePartList arSparePart;

            #region check on existing duplicate advice art nos not merged
            //If Lost the connection to advisor art numbers before. Merge this article as well.
            if (shouldCheckOnDuplicateArticleNoNotMerged)
            {
                // Goes through the static instance. The first listed part whose AdvArtNo is
                // neither of the two numbers in this merge aborts with a message. For example,
                // merging old "300" into leading "100" with "200" listed aborts, while "100" or
                // "300" in the list are tolerated.
                SparePartList arList = sparePartBus.GetDuplicateAdvArtNoList_Full(projectCode);
                if (arList.Count != 0)  //Check wether there are nonconnected must connected spareparts. 
                {
                    //Check for every sparepart in the list wether it has illegal articlenumbers (unnmerged duplicate articlenumbers).
                    foreach (Sparepart splist in arList)
                    {
                        if (splist.AdvArtNo != leadingArticleNo && splist.AdvArtNo != oldArticleNo)
                        {
                            strMessage = "Duplicate article numbers that are not merged are found in the database!"
                                + Environment.NewLine + "Please go to the advice screen to change or merge these article numbers.";

                            return strMessage;
                        }
                    }
                }
            }
            #endregion

            // Values of the first leading-group part whose SPIR owner fails the role check. Once
            // blnStrNotOwnedSparePartSAPMMOrderNumberIsSet is true, this part's SAPMMArtNo
            // overrides every other candidate. notOwnedMessage gathers the warnings for the later
            // question.
            string strNotOwnedSparePartSAPMMArtNo = string.Empty;
            string strNotOwnedSparePartLocationID = string.Empty;
            bool strNotOwnedSparePartSAPMMArtNoIsFromBulkList = false;
            bool blnStrNotOwnedSparePartSAPMMOrderNumberIsSet = false;  //The strNotOwnedSparepartSAPMMArtNo is not the initial value.
            string notOwnedMessage = string.Empty;
            Spir notOwnedSpir = null;
            #region check merge to spare from old articlenumber and copy all sap data to leading articlenumber
            // The old-group phase only runs for an explicit merge (MergeSpareParts). The
            // article-number-only path passes string.Empty.
            if (oldArticleNo != string.Empty)
            {
                //Current spare part which will be replaced by the most reliable information according to ownership of 3 3 3 3.
                arSparePart = sparePartData.GetAllSparePartsWithThisArtNo(oldArticleNo);

                //Check for there are spare parts present.
                if (!ListHasRecords(arSparePart))
                {
                    // No part carries the old number, so nothing can be merged and nothing has
                    // been written.
                    strMessage = string.Format("In the database there is no sparepart with Advisor Article number '{0}'.", oldArticleNo);
                    return strMessage;
                }

                //Firt SparePart is oldArticleNo
                Sparepart oldLeadingArticleNoPart = arSparePart[0] as Sparepart;

                // The first part in the old group supplies the description used in the
                // cross-project message below.
                blnNotOwnedEPCNo = false;
                // Candidate rule, traced: part A has an empty value and no bulk hit, so A sets ""
                // and the slot stays open. Part B has "555" and no bulk hit, so B sets "555"
                // because the candidate was still empty. Part C has "777" with a bulk hit, so C
                // sets "777" and locks the candidate. Later parts cannot change it.
                foreach (Sparepart oldsp in arSparePart)    //old spareparts which will be merged into leading sparepart
                {
                    //Save 3xNOT OWNED values
                    if (!blnNotOwnedEPCNo && baseTablesBus.GetSAPMMArticleNoFromMainBulk(oldsp.SAPMMArtNo) != 0)
                    {
                        strEPCSAPMMArtNo = oldsp.SAPMMArtNo;
                        strEPCLocationId = oldsp.SAPLocationID;
                        blnNotOwnedEPCNo = true;
                    }
                    else if (strEPCSAPMMArtNo == string.Empty)
                    {
                        //not owned SAP reference can still be copied
                        strEPCSAPMMArtNo = oldsp.SAPMMArtNo;
                        strEPCLocationId = oldsp.SAPLocationID;
                    }

                    // Advices with SpirID 0 are skipped, so an old part with no SPIR-linked advice
                    // passes straight to the merge list.
                    SpareAdviceList oldAdvices = spareAdviceData.GetFullSpareAdviceList(oldsp.SparepartID);
                    foreach (SpareAdvice oldAdvice in oldAdvices)
                    {
                        if (oldAdvice.SpirID != 0)
                        {
                            notOwnedSpir = Spir_Bus.getFullSpir(oldAdvice.SpirID);

                            // An old part linked to a SPIR of another project blocks the whole
                            // merge. The message explains this using the first leading part, its
                            // first advice's SPIR and both project names.
                            if (projectCode != notOwnedSpir.ProjectCode)
                            {
                                SparePartList spareParts = GetSparepartFromAdvisorArticleNumber(leadingArticleNo);
                                // The leading number must exist before the message can be built.
                                // Otherwise a plain "not found" text is returned instead.
                                if (!ListHasRecords(spareParts))
                                {
                                    strMessage = string.Format("In the database there is no sparepart with Advisor Article number '{0}'.", leadingArticleNo);
                                    return strMessage;
                                }

                                Sparepart leadingSpare = GetFirstSparePartInList(spareParts);
                                string leadingSpareDescription = leadingSpare.SpareDescr;

                                SpareAdviceList leadingAdvices = SpareAdvice_Bus.GetFullSpareAdviceList(leadingSpare.SparepartID);
                                // The project name comes from the first advice of the first
                                // leading part. A leading part without advices gives this shorter
                                // message.
                                if (!ListHasRecords(leadingAdvices))
                                {
                                    strMessage = string.Format("The project of sparepart '{0}' cannot be found.", leadingSpareDescription);
                                    return strMessage;
                                }

                                SpareAdvice leadingAdvice = GetFirstAdviceInList(leadingAdvices);

                                int leadingSpirId = leadingAdvice.SpirID;
                                Spir leadingSpir = Spir_Bus.getFullSpir(leadingSpirId);

                                string leadingSparePartProject = projectBus.GetProjectNameOfSpir(leadingSpir);
                                string notOwnedSpareProject = projectBus.GetProjectNameOfSpir(notOwnedSpir);

                                StringBuilder messageBuilder = new StringBuilder();
                                // oldLeadingArticleNoPart is the first part with the old number.
                                // oldsp is the part that lives in the other project.
                                messageBuilder.Append(string.Format("Cannot merge spare '{0}' with spare '{1}' in project '{2}' ", oldLeadingArticleNoPart.SpareDescr, leadingSpareDescription, leadingSparePartProject));
                                messageBuilder.Append(string.Format("because spare '{0}' has already been merged with spare '{1}' in project '{2}'. ", oldLeadingArticleNoPart.SpareDescr, oldsp.SpareDescr, notOwnedSpareProject));
                                messageBuilder.AppendLine("You can only merge a spare across projects once, while all merged duplicates of your spare still reside within your project.");
                                messageBuilder.Append(string.Format("You may achieve your current merging objective by first unmerging spare '{0}' from spare '{1}' ", oldLeadingArticleNoPart.SpareDescr, oldsp.SpareDescr));
                                messageBuilder.AppendLine(string.Format("or alternatively logon to project '{0}' and try to merge spare '{1}' with spare '{2}' from that project.", leadingSparePartProject, leadingSpareDescription, oldLeadingArticleNoPart.SpareDescr));

                                strMessage = messageBuilder.ToString();

                                return strMessage;
                            }

                            // In the old group the ownership check is a hard stop. An empty role
                            // description, or one whose third character is not E, S or R, cancels
                            // the merge. In the leading group the same test only adds a warning.
                            notOwnedSpir.RoleDescr = baseTablesBus.getUserDescr(notOwnedSpir.ProjectCode, notOwnedSpir.UserCode, notOwnedSpir.SpirID, false);

                            if (notOwnedSpir.RoleDescr == string.Empty ||
                                !(notOwnedSpir.RoleDescr.Substring(2, 1) == "E") && !(notOwnedSpir.RoleDescr.Substring(2, 1) == "S") && !(notOwnedSpir.RoleDescr.Substring(2, 1) == "R"))
                            {
                                strMessage = "The spare part '" + oldsp.SpareDescr + "' in SPIR '" + notOwnedSpir.PurchaseOrder + " - " + notOwnedSpir.SpirDescrip + "', "
                                    + Environment.NewLine + "is not owned by an EPC Contractor, Standardiser, or Review Specialist, consequently the merging operation is cancelled.";
                                return strMessage;
                            }
                        }
                    }
                    //merge with parts in same project

                    arrListSparaPartsToMergeAfterwards.Add(oldsp.SparepartID);
                }
            }
            #endregion

            //Check all new spareparts to merge for SAPnumbers and spares ownerships.
            //In case of missing sap numbers they're taken from original spare parts.
            SparePartList sparepartsToMergeInto = sparePartData.GetAllSparePartsWithThisArtNo(leadingArticleNo);

            // Per leading-group part: true means it receives the leading number plus the chosen
            // SAPMMArtNo and location; false means it receives the number through the two-argument
            // overload. Each key is added at most once.
            Dictionary<int, bool> mergingStatus = new Dictionary<int, bool>();

            foreach (Sparepart spareToMergeInto in sparepartsToMergeInto)
            {
                SpareAdviceList spareAdvicesToMergeInto = spareAdviceData.GetFullSpareAdviceList(spareToMergeInto.SparepartID);

                // A leading part with no advices at all counts as mergeable, and it competes for
                // the leading candidate by the same first-bulk-wins rule.
                if (spareAdvicesToMergeInto.Count == 0)
                {
                    //Save 3xNOT OWNED values
                    if (!blnLeadingEPCNo && baseTablesBus.GetSAPMMArticleNoFromMainBulk(spareToMergeInto.SAPMMArtNo) != 0)
                    {
                        strLeadingSAPMMArtNo = spareToMergeInto.SAPMMArtNo;
                        strLeadingLocationId = spareToMergeInto.SAPLocationID;
                        blnLeadingEPCNo = true;
                    }
                    else if (strLeadingSAPMMArtNo == string.Empty)
                    {
                        //not owned SAP reference can still be copied
                        strLeadingSAPMMArtNo = spareToMergeInto.SAPMMArtNo;
                        strLeadingLocationId = spareToMergeInto.SAPLocationID;
                    }
                    if (!mergingStatus.ContainsKey(spareToMergeInto.SparepartID))
                    {
                      mergingStatus.Add(spareToMergeInto.SparepartID, true); //sparepart can be merged;
                    }
                }

                #region gif multy sp in different projects error
                // Only SPIR-linked advices (SpirID not 0) take part in the project and ownership
                // checks.
                foreach (SpareAdvice adviceToMergeInto in spareAdvicesToMergeInto)
                {
                    if (adviceToMergeInto.SpirID != 0)
                    {
                        notOwnedSpir = Spir_Bus.getFullSpir(adviceToMergeInto.SpirID);

                        // The outcome depends on advice order. If a part's first linked advice is
                        // in another project, the part is marked false and stays false. If a
                        // same-project advice came first (marked true) and a cross-project one
                        // follows, the whole merge is refused.
                        if (projectCode != notOwnedSpir.ProjectCode)
                        {
                            if (mergingStatus.ContainsKey(spareToMergeInto.SparepartID))
                            {
                                if (!mergingStatus[spareToMergeInto.SparepartID])
                                {
                                    continue;
                                }
                                else
                                {
                                  // strMessage is still empty on this path, so the returned text
                                  // is just this explanation.
                                  strMessage += "The spare part '" + spareToMergeInto.SpareDescr + "' in SPIR '" + notOwnedSpir.PurchaseOrder + " - " + notOwnedSpir.SpirDescrip + "',"
                                  + Environment.NewLine + "is linked to a SPIR in the current project as well as another project."
                                  + Environment.NewLine + "Consequently the SAP MM Article Number of the part cannot be changed and the merging operation has to be cancelled.";
                                  
                                  return strMessage;
                                }
                            }                 
                            else
                            {
                                // The part will be re-numbered without receiving the chosen
                                // SAPMMArtNo. Its later advices are still scanned.
                                mergingStatus.Add(spareToMergeInto.SparepartID, false);//sparepart can not be merged
                            }
                        }
                        else
                        {
                            #region One project

                            //Save 3xNOT OWNED values
                            if (!blnLeadingEPCNo && baseTablesBus.GetSAPMMArticleNoFromMainBulk(spareToMergeInto.SAPMMArtNo) != 0)
                            {
                                strLeadingSAPMMArtNo = spareToMergeInto.SAPMMArtNo;
                                strLeadingLocationId = spareToMergeInto.SAPLocationID;
                                blnLeadingEPCNo = true;
                            }
                            else if (strLeadingSAPMMArtNo == string.Empty)
                            {
                                //not owned SAP reference can still be copied
                                strLeadingSAPMMArtNo = spareToMergeInto.SAPMMArtNo;
                                strLeadingLocationId = spareToMergeInto.SAPLocationID;
                            }

                            notOwnedSpir.RoleDescr = baseTablesBus.getUserDescr(notOwnedSpir.ProjectCode, notOwnedSpir.UserCode, notOwnedSpir.SpirID, false);

                            // A non-owned leading part does not stop the merge. It adds a warning
                            // and records its SAPMMArtNo, which will later override the other
                            // candidates.
                            if (notOwnedSpir.RoleDescr == string.Empty ||
                                !(notOwnedSpir.RoleDescr.Substring(2, 1) == "E") && !(notOwnedSpir.RoleDescr.Substring(2, 1) == "S") && !(notOwnedSpir.RoleDescr.Substring(2, 1) == "R"))
                            {
                                // The "Warning:" prefix is written once. Each further warning is
                                // separated by a newline.
                                if (notOwnedMessage == string.Empty)
                                {
                                    //This will overwrite the primary warning if something is wrong, or add the extra warning afterwards.
                                    notOwnedMessage = "Warning:" + Environment.NewLine;
                                }
                                else
                                {
                                    notOwnedMessage += Environment.NewLine;
                                }

                                notOwnedMessage += "The spare part '" + spareToMergeInto.SpareDescr + "' in SPIR '" + notOwnedSpir.PurchaseOrder + " - " + notOwnedSpir.SpirDescrip + "',"
                                    + "with SAP MM nr '" + spareToMergeInto.SAPMMArtNo + "'" + Environment.NewLine + "is not owned by an EPC Contractor, Standardiser, or Review Specialist.";

                                //Set and check for used notOwned SAPNumber
                                if (!blnStrNotOwnedSparePartSAPMMOrderNumberIsSet)
                                {
                                    //Save first values
                                    strNotOwnedSparePartSAPMMArtNo = spareToMergeInto.SAPMMArtNo;
                                    strNotOwnedSparePartLocationID = spareToMergeInto.SAPLocationID;
                                    // Records whether the non-owned value itself gets a nonzero
                                    // bulk lookup. This becomes blnLeadingEPCNo if the override
                                    // applies.
                                    strNotOwnedSparePartSAPMMArtNoIsFromBulkList = (baseTablesBus.GetSAPMMArticleNoFromMainBulk(spareToMergeInto.SAPMMArtNo) != 0);
                                    blnStrNotOwnedSparePartSAPMMOrderNumberIsSet = true;
                                }
                                else if (strNotOwnedSparePartSAPMMArtNo != spareToMergeInto.SAPMMArtNo)
                                {
                                    //Check for saptnumber
                                    notOwnedMessage += Environment.NewLine + "The spare parts that are not owned by an EPC Contractor, Standardiser, or Review Specialist do have dissimilar SAP MM Article Numbers, consequently the merging operation is cancelled."
                                        + Environment.NewLine + Environment.NewLine + strMessage;
                                    return notOwnedMessage;
                                }
                            }

                            // Keeps an earlier false mark for this part. Only parts not yet seen
                            // are recorded as mergeable.
                            if (!mergingStatus.ContainsKey(spareToMergeInto.SparepartID))
                            {
                                mergingStatus.Add(spareToMergeInto.SparepartID, true);//sparepart can be merged;
                            }
                           
                        }
                        #endregion
                    }
                }
                #endregion
            }



            #region Save SAP Number of notowned spareparts and overwrite all other serieous values

            // Not Owned is set then spareparts must be merged together 
            // And all other old values needs to be copied into the rest of the spareparts
            if (blnStrNotOwnedSparePartSAPMMOrderNumberIsSet)
            {
                //Assign message if value changed to old value.
                if ((!strNotOwnedSparePartSAPMMArtNoIsFromBulkList && (blnLeadingEPCNo || blnNotOwnedEPCNo)) || (strNotOwnedSparePartSAPMMArtNo == string.Empty && (strLeadingSAPMMArtNo != string.Empty || strEPCSAPMMArtNo != string.Empty)))
                {
                    // The question lists the non-owned value and whichever leading and old
                    // candidates would be overwritten.
                    strMessage += notOwnedMessage
                        + Environment.NewLine + Environment.NewLine + "The current merge will copy the SAP MM Article Number ("
                        + strNotOwnedSparePartSAPMMArtNo + ")"
                        + " of this part, to all other parts in the merged group" + Environment.NewLine + "thereby overwriting SAP Number";
                    if (strLeadingSAPMMArtNo != string.Empty)
                    {
                        strMessage += " '" + strLeadingSAPMMArtNo + "'";
                    }
                    if (strEPCSAPMMArtNo != string.Empty)
                    {
                        strMessage += " '" + strEPCSAPMMArtNo + "'";
                    }

                    strMessage += Environment.NewLine + "To prevent this, cancel the merging operation and route the spare part back to the Standardiser."
                        + Environment.NewLine
                        + "Should the merging operation be continued?";

                    // Routes the question to this instance or to the SPBus supplied by the caller.
                    // Either way, a refusal returns before any data is written.
                    if (isCalledFromSparePartBus)
                    {
                        if (!ContinueMergingQuestion(strMessage))
                        {
                            string cancelMessage = "Merging operation cancelled.";
                            return cancelMessage;
                        }
                    }
                    else
                    {
                        if (!sparepartBus.ContinueMergingQuestion(strMessage))
                        {
                            string cancelMessage = "Merging operation cancelled.";
                            return cancelMessage;
                        }
                    }

                    // After a confirmed question the message is cleared, so a successful merge
                    // returns empty. notOwnedMessage only ever reaches the user through this
                    // question.
                    strMessage = string.Empty;
                }
                // The non-owned part's values replace the leading candidate unconditionally,
                // whether or not the question was needed.
                strLeadingSAPMMArtNo = strNotOwnedSparePartSAPMMArtNo;
                strLeadingLocationId = strNotOwnedSparePartLocationID;
                blnLeadingEPCNo = strNotOwnedSparePartSAPMMArtNoIsFromBulkList;
            }

                //Overwrite Nonset SapMMNumber with NotSet SapMMNumber (when there is only one)
            else if ((!blnLeadingEPCNo && blnNotOwnedEPCNo) || (strLeadingSAPMMArtNo == string.Empty && strEPCSAPMMArtNo != string.Empty))
            {
                strLeadingSAPMMArtNo = strEPCSAPMMArtNo;
                strLeadingLocationId = strEPCLocationId;
                blnLeadingEPCNo = blnNotOwnedEPCNo;
            }

            #endregion



            #region Update Article numbers

            // The write phase starts here. Old-group parts get the leading article number and the
            // chosen SAPMMArtNo and location.
            for (int i = 0; i < arrListSparaPartsToMergeAfterwards.Count; i++)
            {
                int sparepartidtomerge = Convert.ToInt32(arrListSparaPartsToMergeAfterwards[i]);
                sparePartData.MergeDuplicateAdvArtNo(leadingArticleNo, sparepartidtomerge, strLeadingSAPMMArtNo, strLeadingLocationId);
            }

            // Leading-group parts are written according to their mergingStatus flag.
            // mergingStatus[pair.Key] equals pair.Value.
            foreach (KeyValuePair<int, bool> pair in mergingStatus)
            {
                if (mergingStatus[pair.Key])
                {
                    sparePartData.MergeDuplicateAdvArtNo(leadingArticleNo, pair.Key, strLeadingSAPMMArtNo, strLeadingLocationId);
                }
                else
                {
                    //clear sp sap info for unmerged sparepart
                    sparePartData.MergeDuplicateAdvArtNo(leadingArticleNo, pair.Key);
                }
            }

            #endregion

            // Empty unless a path above filled strMessage without returning. In practice that
            // means success.
            return strMessage;

        }

        /// <summary>
        /// Callers check ListHasRecords first, so index 0 exists when this is reached.
        /// </summary>
        private Sparepart GetFirstSparePartInList(SparePartList spareparts)
        {
            return spareparts[0] as Sparepart;
        }

        /// <summary>
        /// Treats a null list and an empty list alike, so callers need a single test.
        /// </summary>
        private bool ListHasRecords<T>(GenBusListProp<T> list)
        {
            if (list == null || list.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the same query as GetAllSparePartsWithThisArtNo. It is used to fetch the leading
        /// group for the cross-project message.
        /// </summary>
        private SparePartList GetSparepartFromAdvisorArticleNumber(string advisorArticleNumber)
        {
            return sparePartData.GetAllSparePartsWithThisArtNo(advisorArticleNumber);
        }

        /// <summary>
        /// Only the first advice is used. Callers check ListHasRecords beforehand.
        /// </summary>
        private SpareAdvice GetFirstAdviceInList(SpareAdviceList advices)
        {
            return advices[0] as SpareAdvice;
        }

        /// <summary>
        /// This line returns the SparepartID and the duplicate advart no of these spareparts.
        /// </summary>
        /// <returns>a two column list of all spareparts with duplicat advisor article numbers.</returns>
        public virtual SparePartList GetDuplicateAdvArtNoList_Full()
        {
            // Forwards null as the project code. The project-code overload below forwards its
            // argument instead.
            return sparePartData.GetDuplicateAdvArtNoList_Full(null);
        }

        /// <summary>
        /// This line returns the SparepartID and the duplicate advart no of these spareparts.
        /// </summary>
        /// <param name="projectCode">projectcode for search</param>
        /// <returns>a two column list of all spareparts with duplicat advisor article numbers.</returns>
        public virtual SparePartList GetDuplicateAdvArtNoList_Full(string projectCode)
        {
            return sparePartData.GetDuplicateAdvArtNoList_Full(projectCode);
        }

        /// <summary>
        /// This method retrieves a SparepartList from de database and enters articlenumbers for all spareparts with empty articlenumbers
        /// </summary>
        /// <param name="spirId">SpirId the Spareparts belong to</param>
        /// <param name="projectCode">the spirs projectCode</param>
        public void AutoCodeEmptyArticleNumbers(int spirId, string projectCode)
        {
            // An empty code is rejected with the same exception as null, before any data is read.
            if (string.IsNullOrEmpty(projectCode))
                throw new ArgumentNullException("projectCode");

            // Loads the SPIR's parts through the static instance, then hands them to the list
            // overload, which does the numbering.
            SparePartList sparePartList = sparePartBus.GetSparePartList(spirId);
            AutoCodeEmptyArticleNumbers(sparePartList, projectCode);
        }

        /// <summary>
        /// This method cicks through the list and enters an articlenumber for all spareparts with empty articlenumbers
        /// </summary>
        /// <param name="sparePartList">The list to be checked for empty articlenumbers</param>
        /// <param name="projectCode">the belonging projectCode</param>
        public void AutoCodeEmptyArticleNumbers(SparePartList sparePartList, string projectCode)
        {
            if (string.IsNullOrEmpty(projectCode))
                throw new ArgumentNullException("projectCode");

            // An empty or null list returns quietly: no project read and no notice.
            if (sparePartList == null || sparePartList.Count == 0)
                return;

            //Get Coderange
            DataTable dtProject = baseTablesBus.GetProject(projectCode);

            //check Coderange
            long minArticleNumber;
            long maxArticleNumber;
            int messageCode = 0; //no messages
            // DBNull.ToString() yields "", so a database null in Srange or Erange is caught here.
            // Convert.ToInt64 is then never called on it. A missing bound gives the range 1 to
            // 999999999 and a -1 notice after numbering.
            if (dtProject.Rows[0]["Srange"] == null ||
                dtProject.Rows[0]["Srange"].ToString().Trim() == string.Empty ||
                dtProject.Rows[0]["Erange"] == null ||
                dtProject.Rows[0]["Erange"].ToString().Trim() == string.Empty)
            {
                // no code range set
                messageCode = -1;
                minArticleNumber = 1;
                maxArticleNumber = 999999999;
            }
            else
            {
                minArticleNumber = Convert.ToInt64(dtProject.Rows[0]["Srange"]);
                maxArticleNumber = Convert.ToInt64(dtProject.Rows[0]["Erange"]);
            }

            // The project's Addition text is appended to the numeric counter when checking
            // uniqueness and saving, for example 1042 plus "X" gives "1042X".
            string addition = dtProject.Rows[0]["Addition"].ToString();

            // messageCode is shared by reference across all parts. A -2 set by any part replaces
            // an earlier -1, so at most one notice is raised.
            foreach (Sparepart sparepart in sparePartList)
            {
                AutoCodeEmptyArticleNumber(sparepart, projectCode, minArticleNumber, maxArticleNumber, addition, ref messageCode);
            }

            // The notice is raised once after all parts are numbered, not once per part.
            if (messageCode == -1)
            {
                //Code range is not filled
                Decision = new DecisionEventArgs(Application.ProductName, "Project code range specification is incomplete. E-Spir article numbers will start from 1.\nPlease contact your project administrator to adjust the code range.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
            }
            else if (messageCode == -2)
            {
                //Out of range
                Decision = new DecisionEventArgs(Application.ProductName, "Article numbers have been granted outside the code range for the project.\nContact your project administrator to adjust the code range.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
            }
        }

        /// <summary>
        /// Gives one part a number only if its AdvArtNo is empty. Parts that already have a number
        /// return an empty string. The returned text is the bare counter without Addition, e.g.
        /// "1042" even though "1042X" was checked and saved.
        /// </summary>
        private string AutoCodeEmptyArticleNumber(Sparepart sparepart, string projectCode, long minArticleNumber,
            long maxArticleNumber, string addition, ref int messageCode)
        {
            if (sparepart == null)
                return string.Empty;

            string newArticleNumber = string.Empty;
            bool rangeExceeded = false;
            // loop while article number status is not finished
            bool insertArticleFinished = false;

            // Each pass re-reads the project counter, picks the next free number and calls
            // SaveArticleNoAndUpdateMaxArticleNo with the counter value it read. A false result
            // loops and starts over from the freshly read counter.
            while (!insertArticleFinished)
            {
                // only when article number is empty
                if (string.IsNullOrEmpty(sparepart.AdvArtNo))
                {
                    // retrieve new suggested article number
                    DataTable dtOtherProject = baseTablesBus.GetProject(projectCode);
                    // The counter is re-read on every pass, so a concurrent save by another user
                    // moves the start point.
                    long newRangeCounter, rangeCounter = Convert.ToInt64(dtOtherProject.Rows[0]["rangeCounter"]);
                    newRangeCounter = rangeCounter + 1;
                    // Example with min 1000, max 1999 and counter 1999: the candidate 2000 is out
                    // of range and restarts at 1000. rangeExceeded stops a second restart, so a
                    // retry that again reads 1999 keeps 2000 and sets messageCode to -2.
                    if (!rangeExceeded && (newRangeCounter < minArticleNumber || newRangeCounter > maxArticleNumber))
                    {
                        // code range has been exceeded, restart from the beginning
                        newRangeCounter = minArticleNumber;

                        // The restart happens at most once per call. Skipping taken numbers
                        // afterwards can still pass the maximum, which is then reported as -2.
                        rangeExceeded = true;
                    }

                    // check for taken article number
                    while (!sparePartBus.CheckArticlenumberUniqueness(newRangeCounter.ToString() + addition))
                    {
                        // was not new, try again with next higher number
                        newRangeCounter++;
                    }

                    // check on range restriction bypassing
                    if (newRangeCounter > maxArticleNumber)
                    {
                        // Out of range
                        messageCode = -2;
                    }


                    // update spare part article number and projects range counter
                    insertArticleFinished = sparePartBus.SaveArticleNoAndUpdateMaxArticleNo(newRangeCounter, projectCode, addition, sparepart.SparepartID, rangeCounter);



                    // return the new suggested article number 
                    newArticleNumber = newRangeCounter.ToString();
                }
                else
                {
                    // already had an article number
                    insertArticleFinished = true;
                }
            }
            // Empty when the part already had an article number.
            return newArticleNumber;

        }

        /// <summary>
        /// This method enters an articlenumber for a sparepart with empty articlenumbers
        /// </summary>
        /// <param name="sparePart">The sparepart to be entered an articlenumber</param>
        /// <param name="projectCode">the belonging projectCode</param>
        /// <returns>Returns an empty string on error.</returns>
        public string AutoCodeEmptyArticleNumber(Sparepart sparePart, string projectCode)
        {
            // The single-part variant of the list method: same range reading, same DBNull handling
            // and same notices, but for one part.
            if (string.IsNullOrEmpty(projectCode))
                throw new ArgumentNullException("projectCode");

            if (sparePart == null)
                return string.Empty;

            //Get Coderange
            DataTable dtProject = baseTablesBus.GetProject(projectCode);

            //check Coderange
            long minArticleNumber;
            long maxArticleNumber;
            int messageCode = 0; //no messages
            if (dtProject.Rows[0]["Srange"] == null ||
                dtProject.Rows[0]["Srange"].ToString().Trim() == string.Empty ||
                dtProject.Rows[0]["Erange"] == null ||
                dtProject.Rows[0]["Erange"].ToString().Trim() == string.Empty)
            {
                // no code range set
                messageCode = -1;
                minArticleNumber = 1;
                maxArticleNumber = 999999999;
            }
            else
            {
                minArticleNumber = Convert.ToInt64(dtProject.Rows[0]["Srange"]);
                maxArticleNumber = Convert.ToInt64(dtProject.Rows[0]["Erange"]);
            }

            string addition = dtProject.Rows[0]["Addition"].ToString();

            // Any -1 or -2 notice from the helper is raised after the number is assigned.
            string newArticleNumber = AutoCodeEmptyArticleNumber(sparePart, projectCode, minArticleNumber, maxArticleNumber, addition, ref messageCode);

            if (messageCode == -1)
            {
                //Code range is not filled
                Decision = new DecisionEventArgs(Application.ProductName, "Project code range specification is incomplete. E-Spir article numbers will start from 1.\nPlease contact your project administrator to adjust the code range.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
            }
            else if (messageCode == -2)
            {
                //Out of range
                Decision = new DecisionEventArgs(Application.ProductName, "Article numbers have been granted outside the code range for the project.\nContact your project administrator to adjust the code range.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
            }

            // Bare counter without the Addition suffix, or empty if the part already had a number.
            return newArticleNumber;
        }

        /// <summary>
        /// Adds new article numbers to spareparts and updates all spareparts with given article numbers including merged spareparts
        /// </summary>
        public void RecodeArticleNumbers(List<Sparepart> spareParts, string projectCode)
        {
            // Blanks every given part's AdvArtNo in memory only. The list overload then assigns
            // each part its own new number.
            if (string.IsNullOrEmpty(projectCode))
                throw new ArgumentNullException("projectCode");

            if (spareParts == null || spareParts.Count == 0)
                return;

            //Give all parts a new article number
            spareParts.ForEach(delegate(Sparepart sp)
            {
                sp.AdvArtNo = string.Empty;
            });

            // Wraps the same Sparepart objects in a SparePartList, because the auto-coding
            // overload takes that type.
            SparePartList sPList = new SparePartList();
            sPList.AddRange(spareParts.ToArray());
            AutoCodeEmptyArticleNumbers(sPList, projectCode);
        }

        /// <summary>
        /// Changes all given spareparts to one new article number and updates all merged spare parts
        /// </summary>
        public string RecodeToSameNewArticleNumber(List<Sparepart> spareParts, string projectCode)
        {
            if (string.IsNullOrEmpty(projectCode))
                throw new ArgumentNullException("projectCode");

            if (spareParts == null || spareParts.Count == 0)
                return string.Empty;

            // Only the first part is auto-coded, which also saves its number and advances the
            // project counter. Every part, the first included, is then saved with that same
            // returned value through SaveAdvArtNo.
            Sparepart sp = spareParts[0];
            sp.AdvArtNo = string.Empty;
            string newArticleNumber = AutoCodeEmptyArticleNumber(sp, projectCode);

            foreach (Sparepart sparepart in spareParts)
            {
                // The stored value is the bare counter returned by the private overload, without
                // the Addition suffix.
                sparePartData.SaveAdvArtNo(newArticleNumber, sparepart.SparepartID);
            }

            return newArticleNumber;
        }

        /// <summary>
        /// Saves the advisor article number for the sparepart, also updates all merged parts
        /// </summary>
        /// <param name="AdvArtNo">Advisor article number</param>
        /// <param name="SparepartID">Sparepart ID</param>
        public void SaveAdvArtNo(string AdvArtNo, int SparepartID)
        {
            if (CurrentBuild.IsSupplierBuild) return; //should never occur

            // The merged set is read first, while the part still carries its current article
            // number. The part and each merged partner are then saved with the new one.
            SparePartList mergedSpareParts = sparePartData.GetAllMergedSpareParts(SparepartID);
            sparePartData.SaveAdvArtNo(AdvArtNo, SparepartID);

            // Each part found as merged receives the same number, so the group stays together.
            foreach (Sparepart sotheyDontGetLost in mergedSpareParts)
            {
                sparePartData.SaveAdvArtNo(AdvArtNo, sotheyDontGetLost.SparepartID);
            }
        }

        public SparePartList GetAllMergedSpareParts(string AdvArtNo)
        {
            return sparePartData.GetAllMergedSpareParts(AdvArtNo);
        }

        public Dictionary<string, List<int?>> GetRegionCodesOfAdvArtNos(List<string> advArtNoList)
        {
            return sparePartData.GetRegionCodesOfAdvArtNos(advArtNoList);
        }

        public Dictionary<string, List<string>> GetProjectCodesOfAdvArtNos(List<string> advArtNoList)
        {
            return sparePartData.GetProjectCodesOfAdvArtNos(advArtNoList);
        }

        public List<string> GetDuplicateAdvArtNos(List<string> advArtNosToCheck)
        {
            return sparePartData.GetDuplicateAdvArtNos(advArtNosToCheck);
        }

        public List<string> GetDuplicateAdvArtNos()
        {
            return sparePartData.GetDuplicateAdvArtNos();
        }

        public List<string> GetDuplicateAdvArtNosWithinSingleSpir()
        {
            return sparePartData.GetDuplicateAdvArtNosWithinSingleSpir();
        }

        public List<string> GetDuplicateAdvArtNos(List<int> sparePartIdsToCheck, List<string> advArtNosToExclude)
        {
            return sparePartData.GetDuplicateAdvArtNos(sparePartIdsToCheck, advArtNosToExclude);
        }

        public List<string> GetExistingAdvArtNos(List<string> advArtNosToCheck, List<int> sparePartIdsToExclude)
        {
            return sparePartData.GetExistingAdvArtNos(advArtNosToCheck, sparePartIdsToExclude);
        }

        public SparePartList GetAllMergedSpareParts(int SparePartID)
        {
            return sparePartData.GetAllMergedSpareParts(SparePartID);
        }

        public bool CheckManufacturerOrderNumberUniqueness(string ManufacturerOrderNumber, string Manufacturer, int CompanyID, string advartno, int RegionCode)
        {
            return sparePartData.CheckManufacturerOrderNumberUniqueness(ManufacturerOrderNumber, Manufacturer, CompanyID, advartno, RegionCode);
        }

        /// <summary>
        /// Blank manufacturer and blank order number together count as unique without a database
        /// query. Only advisor builds pass advartno and mergedOnly; other builds pass an empty
        /// string and false.
        /// </summary>
        public bool CheckManufacturerOrderNumberUniqueness(
            string ManufacturerOrderNumber, string Manufacturer,
            int CompanyID,
            int SparePartID,
            string advartno, bool mergedOnly,
            int spirid, long usercode, int RegionCode)
        {
            if (Manufacturer.Trim() == string.Empty && ManufacturerOrderNumber.Trim() == string.Empty)
            {
                return true;
            }

            if (CurrentBuild.IsAdvisorBuild)
            {
                return sparePartData.CheckManufacturerOrderNumberUniqueness(ManufacturerOrderNumber, Manufacturer, CompanyID,
                   SparePartID, advartno, mergedOnly,
                   spirid, usercode, RegionCode);
            }
            else
            {
                return sparePartData.CheckManufacturerOrderNumberUniqueness(ManufacturerOrderNumber, Manufacturer, CompanyID,
                   SparePartID,
                   string.Empty, false,
                   spirid, usercode, RegionCode);
            }
        }

        public Dictionary<string, string> GetArtNumbers()
        {
            return sparePartData.GetArtNumbers();
        }

        /// <summary>
        /// Same reporting pattern as MergeSpareParts: empty means success, a "Warning:" prefix
        /// still counts as success, and any other text returns false after being shown.
        /// </summary>
        public bool UnmergeSP_GUI(int sparepartid, string advartno, bool blnUnmerge, string projectcode, string oldArtNo)
        {
            string strMessage = UnmergeSP_BUS(sparepartid, advartno, blnUnmerge, projectcode, oldArtNo);

            //True if Unmerge succeeded
            if (strMessage == string.Empty) return true;


            DecisionEventArgs cyevent = new DecisionEventArgs("E-SPIR Unmerge", strMessage, DecisionEventArgs.CYButtons.OK);
            RaiseDecisionEvent(cyevent);
            if (strMessage.Substring(0, 8) == "Warning:") return true;
            return false;

        }

        /// <summary>
        /// Checks for unmerged duplicates, then checks that every SPIR-linked advice of the part is
        /// in projectcode and passes the role check, then calls UnmergeSP. The SAPMMArtNo and
        /// reference handed to UnmergeSP are still empty strings at that point.
        /// </summary>
        public string UnmergeSP_BUS(int sparepartid, string advartno, bool blnUnmerge, string projectcode, string OldArtNo)
        {
            //to be filled in the database
            string strSAPMMArtNo = string.Empty;
            string strReference = string.Empty;
            string strMessage = string.Empty;


            #region check on existing duplicate advice art nos not merged
            ////If Lost the connection to advisor art numbers before. Merge this article as well.
            SparePartList arList = sparePartBus.GetDuplicateAdvArtNoList_Full(projectcode);
            // Stricter than the merge check: any listed duplicate whose AdvArtNo differs from
            // advartno blocks the unmerge.
            if (arList.Count != 0)	//Check wether there are nonconnected must connected spareparts. 
            {
                //Check for every sparepart in the list wether it has illegal articlenumbers (unnmerged duplicate articlenumbers).
                foreach (Sparepart splist in arList)
                {
                    if (splist.AdvArtNo != advartno)
                    {
                        strMessage = "Duplicate article numbers that are not merged are found in the database!"
                            + Environment.NewLine + "Please go to the advice screen to change or merge these article numbers.";

                        return strMessage;
                    }
                }
            }
            #endregion

            #region check current spare not owned
            Spir sirSpir = null;

            SpareAdviceList spareAdvicesToUnMerge = spareAdviceData.GetFullSpareAdviceList(sparepartid);

            // Loaded only to supply the description used in the refusal messages.
            Sparepart sparepartToUnMerge = sparePartData.GetFullSparePart(sparepartid);

            foreach (SpareAdvice adviceToUnMerge in spareAdvicesToUnMerge)
            {
                if (adviceToUnMerge.SpirID != 0)
                {
                    sirSpir = null;
                    sirSpir = Spir_Bus.getFullSpir(adviceToUnMerge.SpirID);

                    // A single advice in another project cancels the unmerge before anything is
                    // written.
                    if (projectcode != sirSpir.ProjectCode)
                    {
                        strMessage = "The spare part '" + sparepartToUnMerge.SpareDescr + "' in SPIR '" + sirSpir.PurchaseOrder + " - " + sirSpir.SpirDescrip + "'," 
                            + Environment.NewLine + "is not in the current project, consequently the unmerging operation is cancelled.";
                        return strMessage;
                    }

                    sirSpir.RoleDescr = baseTablesBus.getUserDescr(sirSpir.ProjectCode, sirSpir.UserCode, sirSpir.SpirID, false);

                    // Same role rule as merging: an empty description, or a third character other
                    // than E, S or R, cancels.
                    if (sirSpir.RoleDescr == string.Empty ||
                        !(sirSpir.RoleDescr.Substring(2, 1) == "E") && !(sirSpir.RoleDescr.Substring(2, 1) == "S") && !(sirSpir.RoleDescr.Substring(2, 1) == "R"))
                    {
                        strMessage = "The spare part '" + sparepartToUnMerge.SpareDescr + "' in SPIR '" + sirSpir.PurchaseOrder + " - " + sirSpir.SpirDescrip + "'," 
                          + Environment.NewLine + "is not owned by an EPC Contractor, Standardiser, or Review Specialist,  consequently the unmerging operation is cancelled.";
                        return strMessage;
                    }
                }
            }
            #endregion

            sparePartData.UnmergeSP(sparepartid, advartno, blnUnmerge, strSAPMMArtNo, strReference);

            return string.Empty;
        }

        /// <summary>
        /// Clears the stored part data only for parts with this number whose SPIR-linked advices
        /// are all in projectcode and all pass the role check. Parts without linked advices get no
        /// entry, so they are not cleared. Each refusal adds a line to a "Warning:"-prefixed
        /// message.
        /// </summary>
        private string ClearSparePartSAPInfo(string OldArtNo, string projectcode)
        {
            Spir sirSpir = null;
            string strMessage = string.Empty;

            SparePartList parts = sparePartData.GetAllSparePartsWithThisArtNo(OldArtNo);

            Dictionary<int, bool> mergingStatus = new Dictionary<int, bool>();

            foreach (Sparepart sparepartToMergeInto in parts)
            {
                SpareAdviceList advicesToMergeInto = spareAdviceData.GetFullSpareAdviceList(sparepartToMergeInto.SparepartID);

                foreach (SpareAdvice adviceToMergeInto in advicesToMergeInto)
                {
                    if (adviceToMergeInto.SpirID != 0)
                    {
                        sirSpir = null;
                        sirSpir = Spir_Bus.getFullSpir(adviceToMergeInto.SpirID);

                        if (projectcode != sirSpir.ProjectCode)
                        {
                            if (mergingStatus.ContainsKey(sparepartToMergeInto.SparepartID))
                            {
                                // Remove followed by Add overwrites the flag with false, whatever
                                // it held before.
                                mergingStatus.Remove(sparepartToMergeInto.SparepartID);
                                mergingStatus.Add(sparepartToMergeInto.SparepartID, false);
                            }
                            else
                            {
                                mergingStatus.Add(sparepartToMergeInto.SparepartID, false);
                            }

                            if (strMessage == string.Empty)
                            {
                                strMessage += "Warning:" + Environment.NewLine;
                            }

                            strMessage += "The spare part '" + sparepartToMergeInto.SpareDescr + "' in SPIR '" + sirSpir.PurchaseOrder + " - " + sirSpir.SpirDescrip + "',"
                                + Environment.NewLine + "is not in the current project, consequently the SAP MM Article Number of the part cannot be changed.";
                        }
                        else
                        {
                            sirSpir.RoleDescr = baseTablesBus.getUserDescr(sirSpir.ProjectCode, sirSpir.UserCode, sirSpir.SpirID, false);

                            if (sirSpir.RoleDescr == string.Empty ||
                                !(sirSpir.RoleDescr.Substring(2, 1) == "E") && !(sirSpir.RoleDescr.Substring(2, 1) == "S") && !(sirSpir.RoleDescr.Substring(2, 1) == "R"))
                            {

                                if (mergingStatus.ContainsKey(sparepartToMergeInto.SparepartID))
                                {
                                    mergingStatus.Remove(sparepartToMergeInto.SparepartID);
                                    mergingStatus.Add(sparepartToMergeInto.SparepartID, false);
                                }
                                else
                                {
                                    mergingStatus.Add(sparepartToMergeInto.SparepartID, false);
                                }

                                if (strMessage == string.Empty)
                                {
                                    strMessage += "Warning:" + Environment.NewLine;
                                }

                                strMessage += "The spare part '" + sparepartToMergeInto.SpareDescr + "' in SPIR '" + sirSpir.PurchaseOrder + " - " + sirSpir.SpirDescrip + "',"
                                    + Environment.NewLine + "is not owned by an EPC Contractor, Standardiser, or Review Specialist, consequently the SAP MM Article Number of the part cannot be changed.";
                            }
                            else if (!mergingStatus.ContainsKey(sparepartToMergeInto.SparepartID))
                            {
                                mergingStatus.Add(sparepartToMergeInto.SparepartID, true);
                            }
                        }
                    }
                }
            }



            // Only parts flagged true are cleared. mergingStatus[pair.Key] equals pair.Value.
            foreach (KeyValuePair<int, bool> pair in mergingStatus)
            {
                if (mergingStatus[pair.Key])
                {
                    sparePartData.ClearSparePartSAPInfo(pair.Key);
                }
            }

            return strMessage;
        }

        public DataSet GetFullSparePartTable()
        {
            return sparePartData.GetFullSparePartTable();
        }

        public void SaveFullSparePartTable(DataSet ds)
        {
            // Only the changed rows are sent, as a copy from GetChanges. ds itself is not accepted
            // here, so it still reports its pending changes afterwards.
            if (ds.HasChanges())
            {
                sparePartData.SaveFullSparePartTable(ds.GetChanges());
            }
        }

        public DataTable GetSparePartArticleNumbers()
        {
            return sparePartData.GetSparePartArticleNumbers();
        }

        public bool sparecount()
        {
            return sparePartData.sparecount();
        }

        /// <summary>
        /// method to check articlenumber uniqueness
        /// </summary>
        /// <param name="articleNumber">The articlenumber to be checked agains the database</param>
        /// <returns>bool indicating wether the articlenumber was unique or not</returns>
        public bool CheckArticlenumberUniqueness(string articleNumber)
        {
            return sparePartData.CheckArticlenumberUniqueness(articleNumber);
        }

        /// <summary>
        /// Returns newly generated article number from update project data, but no updates sparepart record
        /// </summary>
        /// <param name="projectCode"></param>
        /// <returns></returns>
        public string GetNewAutoCodedArticleNumber(string projectCode)
        {
            // Reserves the next free number by moving the project's range counter, without
            // touching any spare part. The result is the counter text plus Addition, or empty
            // after a notice when Srange is blank or the range is used up.
            DataTable dtOtherProject = baseTablesBus.GetProject(projectCode);
            bool blnAssigned = false;


            if (dtOtherProject.Rows[0]["Srange"] == null || dtOtherProject.Rows[0]["Srange"].ToString().Trim() == string.Empty)
            {
                Decision = new DecisionEventArgs(Application.ProductName, "Please enter a code range.\nThe article number is not altered.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                return string.Empty;
            }

            string addition = dtOtherProject.Rows[0]["Addition"].ToString();
            // Only Srange is checked for blank above. Erange is converted directly.
            long intEnd = Convert.ToInt64(dtOtherProject.Rows[0]["Erange"]);
            long intRangeCounter = Convert.ToInt64(dtOtherProject.Rows[0]["rangeCounter"]);
            long intOutputNumber = intRangeCounter;

            // Each round re-reads the counter and skips taken numbers up to intEnd. It then asks
            // UpdateRangeCounter to move the counter from the value it read; false means the
            // counter moved meanwhile, so the round repeats. Example: counter 1041, "1042X" taken,
            // "1043X" free, so the counter is moved from 1041 to 1043.
            while (!blnAssigned)
            {
                dtOtherProject = baseTablesBus.GetProject(projectCode);
                intRangeCounter = Convert.ToInt64(dtOtherProject.Rows[0]["rangeCounter"]);
                intOutputNumber = intRangeCounter + 1;

                // The scan stops once it passes intEnd. The test below then catches the number
                // just past the end.
                while (!sparePartBus.CheckArticlenumberUniqueness(intOutputNumber.ToString() + addition) && intOutputNumber <= intEnd)
                {
                    intOutputNumber = intOutputNumber + 1;
                }

                if (intOutputNumber > intEnd)
                {
                    Decision = new DecisionEventArgs(Application.ProductName, "Article number outside entered code range. Please adjust code range.\nThe article number is not altered.", DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(Decision);
                    blnAssigned = true;
                    return string.Empty;
                }

                blnAssigned = projectData.UpdateRangeCounter(intOutputNumber.ToString(), projectCode, intRangeCounter.ToString());
            }

            // Unlike AutoCodeEmptyArticleNumber, the result here includes the Addition suffix.
            return intOutputNumber.ToString() + addition;
        }



        /// <summary>
        /// Returns ArrayList of newly generated article numbers from update project data, but no updates sparepart record
        /// </summary>
        /// <param name="NumberOfNewArticleNumers"></param>
        /// <param name="projectCode"></param>
        /// <returns></returns>
        public ArrayList GetNewAutoCodedArticleNumberList(long NumberOfNewArticleNumers, string projectCode)
        {
            // Reserves NumberOfNewArticleNumers numbers one at a time, each with its own counter
            // update. If the range runs out midway, the numbers reserved so far are returned after
            // a notice.
            DataTable dtOtherProject = baseTablesBus.GetProject(projectCode);
            ArrayList returnarray = new ArrayList();
            bool blnAssigned = false;

            if (dtOtherProject.Rows[0]["Srange"] == null || dtOtherProject.Rows[0]["Srange"].ToString().Trim() == string.Empty)
            {
                Decision = new DecisionEventArgs(Application.ProductName, "Please enter a code range.\nSome automatic coded spare parts are not altered.", DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(Decision);
                return returnarray;
            }

            string addition = dtOtherProject.Rows[0]["Addition"].ToString();
            long intEnd = Convert.ToInt64(dtOtherProject.Rows[0]["Erange"]);
            long intRangeCounter = Convert.ToInt64(dtOtherProject.Rows[0]["rangeCounter"]);
            long intOutputNumber = intRangeCounter;

            // Zero or a negative count yields an empty list, though a blank Srange still raises
            // its notice first.
            for (int i = 0; i < NumberOfNewArticleNumers; i++)
            {
                blnAssigned = false;

                while (!blnAssigned)
                {
                    dtOtherProject = baseTablesBus.GetProject(projectCode);
                    intRangeCounter = Convert.ToInt64(dtOtherProject.Rows[0]["rangeCounter"]);
                    intOutputNumber = intRangeCounter + 1;

                    while (!sparePartBus.CheckArticlenumberUniqueness(intOutputNumber.ToString() + addition) && intOutputNumber <= intEnd)
                    {
                        intOutputNumber = intOutputNumber + 1;
                    }

                    if (intOutputNumber > intEnd)
                    {
                        Decision = new DecisionEventArgs(Application.ProductName, "Article number outside entered code range. Please adjust code range.\nSome automatic coded spare parts are not altered.", DecisionEventArgs.CYButtons.OK);
                        RaiseDecisionEvent(Decision);
                        blnAssigned = true;
                        return returnarray;
                    }

                    blnAssigned = projectData.UpdateRangeCounter(intOutputNumber.ToString(), projectCode, intRangeCounter.ToString());
                }

                // Each entry is the counter text plus Addition.
                returnarray.Add(intOutputNumber.ToString() + addition);
            }

            return returnarray;
        }

        /// <summary>
        /// dtDelete is only used as a row-count trigger. The parts to report are read with the
        /// supplied select command, and each row is written to the log.
        /// </summary>
        public void LogBrokenSparePartSAPReferences(DbCommand select, DataTable dtDelete)
        {
            if (dtDelete.Rows.Count > 0)
            {
                DataSet dsTempSparePart = new DataSet();
                // Clone copies only the schema, so the fill starts from an empty table shaped like
                // the spare part table.
                dsTempSparePart.Tables.Add(sparePartData.GetFullSparePartDataTable(0).Clone());
                // The table name must match the name passed to FillDataSet below, or the rows land
                // elsewhere.
                dsTempSparePart.Tables[0].TableName = "SparePartTable";
                baseTables.FillDataSet(select, dsTempSparePart, "SparePartTable");

                foreach (DataRow dr in dsTempSparePart.Tables["SparePartTable"].Rows)
                {
                    ActiveLog.LogMessage("\nThe SAP MM Article Number " + dr["SAPMMArtNo"].ToString() + " has been removed. " +
                        "\nConsequently spare part " + dr["SpareDescr"].ToString() + " " +
                        "\nwith Original Manufacturer Part Number " + dr["ManufactOrderNo"].ToString() + " " +
                        "\nis no longer matched with the location SAP MM reference data. ");
                }
            }
        }

        public string GetDataTableCommaString(DataTable dt, string colName, bool withQuotes, int index)
        {
            return GetDataTableCommaString(dt, new string[] { colName }, withQuotes, index);
        }

        /// <summary>
        /// Builds a comma-separated list from each row by concatenating the named columns,
        /// trimming, dropping the first startIndex characters, and optionally wrapping the value in
        /// single quotes. For example, "000123" with startIndex 3 and quotes gives "'123'".
        /// </summary>
        public string GetDataTableCommaString(DataTable dt, string[] colName, bool withQuotes, int startIndex)
        {
            string temp = "";
            string returnString = "";
            StringBuilder sTemp = new StringBuilder();
            StringBuilder stringFinalString = new StringBuilder();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sTemp = new StringBuilder();
                for (int j = 0; j < colName.Length; j++)
                {
                    sTemp.Append(dt.Rows[i][colName[j]]);
                }
                // A row whose combined value trims to empty is skipped by the Contains test below,
                // since returnString is still empty during the loop.
                temp = sTemp.ToString().Trim();

                if (returnString.Contains(temp) == false)
                {
                    if (withQuotes)
                    {
                        // A value exactly startIndex long becomes empty, giving "''," with quotes
                        // or a bare "," without. A shorter value is kept whole.
                        if (temp.Length >= startIndex)
                        {
                            stringFinalString.Append("'" + temp.Substring(startIndex) + "',");
                        }
                        else
                        {
                            stringFinalString.Append("'" + temp + "',");
                        }
                    }
                    else
                    {
                        if (temp.Length >= startIndex)
                        {
                            stringFinalString.Append(temp.Substring(startIndex) + ",");
                        }
                        else
                        {
                            stringFinalString.Append(temp + ",");
                        }
                    }
                }
            }

            returnString = stringFinalString.ToString();
            // TrimEnd removes every trailing comma, so empty entries at the end disappear along
            // with the final separator.
            returnString = returnString.TrimEnd(new char[] { ',' });

            return returnString;
        }

        public string RemoveLeadingZerosFromString(string from)
        {
            return ESPIR_Utility.TrimLeadingZerosFromSAPMMArticleNumber(from);
        }

        public string AddZerosToSAPMMArtNo(string SAPMMArtNo)
        {
            string newSAPMMArtNo = SAPMMArtNo;

            newSAPMMArtNo = RemoveLeadingZerosFromString(newSAPMMArtNo);

            // A value that is empty after trimming returns empty rather than a string of zeros.
            if (string.IsNullOrEmpty(newSAPMMArtNo))
            {
                return string.Empty;
            }

            // Pads to the trimmed length plus 8, capped at 18. For example, a trimmed "123" has
            // length 3, so it is padded to 11 as "00000000123"; a 12-digit value is padded to 18.
            int max = (newSAPMMArtNo.Length + 8) > 18 ? 18 : (newSAPMMArtNo.Length + 8);
            newSAPMMArtNo = newSAPMMArtNo.PadLeft(max, '0');

            return newSAPMMArtNo;
        }

        public bool sparecount(int sparepartid, double spirequipid)
        {
            return sparePartData.sparecount(sparepartid, spirequipid);
        }

        public int sparecount(int spirid, double spirequipid, int Companyid, string SupplOrderNumb, string Manufact, string ManufactOrderNo)
        {
            return sparePartData.sparecount(spirid, spirequipid, Companyid, SupplOrderNumb, Manufact, ManufactOrderNo);
        }

        public void UpdateSAPMMMergedPartsInProject(int sparepartid, string AdvArtNo, string SAPMMArtNO, string SpirProjectcode)
        {
            sparePartData.UpdateSAPMMMergedPartsInProject(sparepartid, AdvArtNo, SAPMMArtNO, SpirProjectcode);
        }

        public ArrayList FindSAPMMInDatabase(int sparepartid, string AdvArtNo, string SAPMMArtNO, string SpirProjectcode)
        {
            return sparePartData.FindSAPMMInDatabase(sparepartid, AdvArtNo, SAPMMArtNO, SpirProjectcode);
        }

        public int GetSparePartID(int Spirid, string AdvArtNo)
        {
            return sparePartData.GetSparePartID(Spirid, AdvArtNo);
        }

        public void determineSPIcon(TreeNode SNode, SP spObject)
        {
            // Only nodes whose Tag type is named "SP" get an icon; others are left unchanged.
            if (SNode.Tag.GetType().Name != "SP")
            {
                return;
            }
            //Determine icon
            if (CurrentBuild.IsAdvisorBuild)
            {
                //just advised
                if (spObject.SpareAdvices.AdvCom.Length == 0 ||
                    spObject.SpareAdvices.AdvInit.Length == 0 ||
                    spObject.SpareAdvices.AdvNorm.Length == 0)
                {
                    SNode.ImageKey = "SPAREPART_RECEIVED";
                    SNode.SelectedImageKey = "SPAREPART_RECEIVED";
                }
                //no order quantity entered yet
                else if (spObject.SpareAdvices.OrderQnty.ToString().Length == 0 || !spObject.SpareAdvices.OrderQnty.HasValue)
                {
                    SNode.ImageKey = "SPAREPART_ADVICE";
                    SNode.SelectedImageKey = "SPAREPART_ADVICE";
                }
                //supplier has entered quantity but requesitiondate is missing
                else if ((spObject.SpareAdvices.Ordered.ToString().Length == 0 || !spObject.SpareAdvices.Ordered.HasValue) &&
                    spObject.SpareAdvices.OrderQnty.GetValueOrDefault() != 0)
                {
                    SNode.ImageKey = "SPAREPART_ORDER_QUANTITY";
                    SNode.SelectedImageKey = "SPAREPART_ORDER_QUANTITY";
                }
                //Requestiondate
                else
                {
                    SNode.ImageKey = "SPAREPART_REQUISITION";
                    SNode.SelectedImageKey = "SPAREPART_REQUISITION";
                }
            }
            else
            {
                //just advised
                if (((SP)SNode.Tag).SpareAdvices.SupplCom.Length == 0 ||
                    ((SP)SNode.Tag).SpareAdvices.SupplInit.Length == 0 ||
                    ((SP)SNode.Tag).SpareAdvices.SupplNorm.Length == 0)
                {
                    SNode.ImageKey = "SPAREPART_RECEIVED";
                    SNode.SelectedImageKey = "SPAREPART_RECEIVED";
                }
                else
                {
                    SNode.ImageKey = "SPAREPART_ADVICE";
                    SNode.SelectedImageKey = "SPAREPART_ADVICE";
                }
            }
            // Appends "_DUPLICATE" to whichever key was chosen, e.g. "SPAREPART_ADVICE_DUPLICATE".
            // The tree's image list needs each combined key.
            if (spObject.SpareAdvices.Dubbele)
            {
                SNode.ImageKey += "_DUPLICATE";
                SNode.SelectedImageKey += "_DUPLICATE";
            }
        }

        public void MergeSparePartsWithAdvArtNo(List<string> advArtNosToMerge)
        {
            sparePartData.MergeSparePartsWithAdvArtNo(advArtNosToMerge);
        }
        public void MergeSparePartsWithAdvArtNo(string advArtNoToMerge)
        {
            sparePartData.MergeSparePartsWithAdvArtNo(advArtNoToMerge);
        }
        #endregion
        #region Splitter copy new spare

        /// <summary>
        /// Order matters here. The part is copied first so its new ID exists; the supplier is saved
        /// next so its SpareSupplID can be put on the advice; the first advice is copied last with
        /// a fresh item number.
        /// </summary>
        public int CopySparePart(int newSpirID, int oldSparePartID)
        {
            int newSparepartID = CopyOldSparepart(oldSparePartID);

            SpareSupplier newSpareSupplier = new SpareSupplier();
            // The newly constructed object is replaced at once by the old part's supplier record
            // for SPIR 0.
            newSpareSupplier = SpareSupplier_Bus.GetFullSpareSuppl(oldSparePartID, 0);
            //Save new
            newSpareSupplier.IsNew = true;
            // The first save links the copied supplier to the target SPIR and the new part.
            newSpareSupplier.SupplSPIRID = Convert.ToDouble(newSpirID);
            newSpareSupplier.SparePartID = newSparepartID;
            SpareSupplier_Bus.SaveSpareSupplier(newSpareSupplier, false);
            //Save supplier
            newSpareSupplier.SupplSPIRID = 0;
            // The same object is saved again with SupplSPIRID 0. Whether that adds a row or
            // updates the first one is decided by SaveSpareSupplier and the object's IsNew state
            // after the first save.
            SpareSupplier_Bus.SaveSpareSupplier(newSpareSupplier, false);



            SpareAdvice newOwnSpareAdvice = new SpareAdvice();
            SpareAdviceList oldAdviceList = new SpareAdviceList();
            oldAdviceList = SpareAdvice_Bus.GetFullSpareAdviceList(oldSparePartID);
            // Only the old part's first advice is copied, so the old part needs at least one
            // advice.
            newOwnSpareAdvice = (SpareAdvice)oldAdviceList[0];
            //Save new
            newOwnSpareAdvice.IsNew = true;
            newOwnSpareAdvice.SpirID = newSpirID;
            newOwnSpareAdvice.SparePartID = newSparepartID;
            // Takes the next item number of the target SPIR from IncrementSpareItems.
            newOwnSpareAdvice.SPIRItemNo = Spir_Bus.IncrementSpareItems(newSpirID).ToString();
            // Advisor and EPC comments, initials and norms are cleared and the order quantity is
            // nulled. The copied part's supplier fields are kept, so in an advisor build
            // determineSPIcon shows it as RECEIVED.
            newOwnSpareAdvice.AdvCom = string.Empty;
            newOwnSpareAdvice.AdvInit = string.Empty;
            newOwnSpareAdvice.AdvNorm = string.Empty;
            newOwnSpareAdvice.EPCCom = string.Empty;
            newOwnSpareAdvice.EPCInit = string.Empty;
            newOwnSpareAdvice.EPCNorm = string.Empty;
            newOwnSpareAdvice.OrderQnty = null;
            // Uses the SpareSupplID held by the supplier object after its saves.
            newOwnSpareAdvice.SupplierID = newSpareSupplier.SpareSupplID;
            SpareAdvice_Bus.SaveSpareAdvice(newOwnSpareAdvice);

            return newSparepartID;

        }

        /// <summary>
        /// Loads the old part, marks it new and saves it under a new ID. Both the old and the new
        /// ID are then passed to the two-argument MergeDuplicateAdvArtNo with the same AdvArtNo.
        /// </summary>
        public int CopyOldSparepart(int oldSparepartId)
        {
            int newSparepartID;
            // The constructed object is replaced immediately by the loaded copy of the old part.
            Sparepart newSparepart = new Sparepart();
            newSparepart = sparePartData.GetFullSparePart(oldSparepartId);
            newSparepart.IsNew = true;
            newSparepartID = sparePartData.SaveSparePart(newSparepart);
            sparePartData.MergeDuplicateAdvArtNo(newSparepart.AdvArtNo, oldSparepartId);
            sparePartData.MergeDuplicateAdvArtNo(newSparepart.AdvArtNo, newSparepartID);

            return newSparepartID;
        }
        #endregion
    }
}
