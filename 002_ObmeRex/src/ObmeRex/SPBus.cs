/*
 * Acts as the business layer for spare parts. Many public methods just forward to static
 * data-access objects. The others build display tables, total quantities and icon colours, and run
 * the interactive change of a part's article number. That change runs from CheckSparePartAdvArtNo
 * through ProcessMergedSparePart, ProcessMergedPartsInOtherProjectsOrUsers and
 * ProcessArticleNumber, whose Message helpers raise decision events and branch on the Answer
 * string a handler sets before RaiseDecisionEvent returns. Merges and unmerges go through
 * SparePartBus, and every path returns the article number the caller should keep. The
 * collaborators are static and shared by all instances, and one instance flag keeps the
 * duplicate-number warning from repeating.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;

using Espir_Properties;
using Espir_Data;

namespace ObmeRex
{
  /// <summary>
  /// RaiseDecisionEvent and RaiseProgressEvent are not declared here, so they come from BaseBus;
  /// every user dialog in this class is one of those events, and the code reads the handler's
  /// Answer immediately after raising, so handlers must answer synchronously.
  /// </summary>
  public class SPBus : BaseBus
  {
    #region Fields

        /// <summary>
        /// Every collaborator is a static field, so all SPBus instances share one set of data and
        /// bus objects, and a swap through ReplaceWithMock or SetDatabaseForTesting is seen by
        /// every instance at once.
        /// </summary>
        private static SPData spData = new SPData();
        private static SparePartData sparePartData = new SparePartData();
        private static SpareSupplierData spareSupplierData = new SpareSupplierData();
        private static SpareSpirEquipData spareSpirEquipData = new SpareSpirEquipData();
        private static EquipmentData equipmentData = new EquipmentData();
        private static SpareAdviceData spareAdviceData = new SpareAdviceData();
        private static SparePartBus sparepart_bus = new SparePartBus();
        private static SpirBus Spir_Bus = new SpirBus();
        private static BaseTablesBus BaseTable_Bus = new BaseTablesBus();
        /// <summary>
        /// A second SPBus kept statically; GetIconColor calls GetFullSP and GetMatchSpares2 through
        /// it instead of through this. Because it reads the same static data objects, the results
        /// match calling them on the current instance.
        /// </summary>
        private static SPBus SP_Bus = new SPBus();

        /// <summary>
        /// Set to true the first time the duplicate-article-number warning is raised by
        /// CheckSparePartAdvArtNo, GetAllMergedSpareParts or GetAllMergedSparePartsForUndoSapMatch;
        /// nothing in this class clears it, so each instance raises that warning at most once
        /// unless a caller resets the public field.
        /// </summary>
        public bool IsDuplicateArtNoMessageAlreadyShowed;

        /// <summary>
        /// Swaps the shared static collaborators for the given objects, choosing the target field
        /// by each object's runtime type name; the object must derive from the field's type or the
        /// cast throws. Names not listed are ignored, and equipmentData, spareSpirEquipData and
        /// SP_Bus cannot be replaced this way.
        /// </summary>
        public void ReplaceWithMock(List<object> mockObjects)
        {
            foreach (object data in mockObjects)
            {
                // Matching uses GetType().Name, the exact simple class name without namespace, so
                // a replacement whose class is named differently is silently skipped.
                switch (data.GetType().Name)
                {
                    case "SparePartBusProxy": sparepart_bus = (SparePartBus)data; break;
                    case "SparePartDataProxy": sparePartData = (SparePartData)data; break;
                    case "SpareAdviceDataProxy": spareAdviceData = (SpareAdviceData)data; break;
                    case "SpirBusProxy": Spir_Bus = (SpirBus)data; break;
                    case "BaseTablesBusProxy": BaseTable_Bus = (BaseTablesBus)data; break;
                    case "SPDataProxy": spData = (SPData)data; break;
                    case "SpareSupplierDataProxy": spareSupplierData = (SpareSupplierData)data; break;
                }
            }
        }

        /// <summary>
        /// Only spData receives the given database; the other static data objects keep whatever
        /// database they already use.
        /// </summary>
        public void SetDatabaseForTesting(Espir_Properties.IDatabase database)
        {
            spData.SetDatabaseForTesting(database);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The read methods from here to GetFullSpList add no logic and return whatever spData
        /// returns.
        /// </summary>
        public DataTable GetUniqueSparesPartIdsInSpir(Int32 spirId)
        {
            return spData.GetUniqueSparesPartIdsInSpir(spirId);
        }

        public SPList GetTreeviewSP(Int32 SpirID, double SpirEquipID, string sortMode)
        {
            return spData.GetTreeviewSP(SpirID, SpirEquipID, sortMode);
        }
        public SPList GetSpirSP(Int32 SpirID)
        {
            return spData.GetSpirSP(SpirID);
        }
        public SP GetFullSP(int SpirID, double SpirEquipID, int SparePartID)
        {
            return spData.GetFullSP(SpirID, SpirEquipID, SparePartID);
        }

        public List<SP> GetFullSpList(string advisorArticleNumber)
        {
            return spData.GetFullSpList(advisorArticleNumber);
        }

        public List<SP> GetFullSpList(Int32 spirId)
        {
            return spData.GetFullSpList(spirId);
        }

        /// <summary>
        /// Saves the part without any article-number check and returns the very instance it was
        /// given, so CheckSparePartAdvArtNo can read SparepartID off the returned object after
        /// saving a new part.
        /// </summary>
        public Sparepart SaveSparePart(Sparepart mySparepart)
        {
            sparePartData.SaveSparePart(mySparepart);
            return mySparepart;
        }

        /// <summary>
        /// Resolves the article number first, because CheckSparePartAdvArtNo may ask the user,
        /// merge, unmerge, or fall back to strOldArticleNo; only the number it returns is stored on
        /// the part before saving.
        /// </summary>
        public Sparepart SaveSparePart(Sparepart mySparepart, string strOldArticleNo, string projectcode, double SPIREquipID)
        {
            mySparepart.AdvArtNo = CheckSparePartAdvArtNo(mySparepart, mySparepart.SparepartID, mySparepart.AdvArtNo, strOldArticleNo, projectcode, SPIREquipID);
            // The SAPMMArtNo and SAPLocationID values are reloaded by ID from the data layer, so
            // values on the incoming object are replaced by the stored ones before the save.
            mySparepart.SAPMMArtNo = sparePartData.getSAPMMArtNo(mySparepart.SparepartID);
            mySparepart.SAPLocationID = sparePartData.getSAPLocationID(mySparepart.SparepartID);

            // A nonzero ID means the row already exists, so IsNew is cleared to make the data
            // layer treat the save as an update; an ID of 0 leaves IsNew as the caller set it.
            if (mySparepart.SparepartID != 0)
            {
                mySparepart.IsNew = false;
            }

            sparePartData.SaveSparePart(mySparepart);

            return mySparepart;
        }

        public void SaveSpareSpirEquip(SpareSpirEquip mySpareSpirEquip)
        {
            spareSpirEquipData.SaveSpareSpirEquip(mySpareSpirEquip);
        }

        public SpareSupplier SaveSpareSupplier(SpareSupplier mySpareSupplier, bool IsForAllSparePartIDs)
        {
            return spareSupplierData.SaveSpareSupplier(mySpareSupplier, IsForAllSparePartIDs);
        }

        public SpareAdvice SaveSpareAdvice(SpareAdvice mySpareAdvice)
        {
            return spareAdviceData.SaveSpareAdvice(mySpareAdvice);
        }

        /// <summary>
        /// Hands all three records to spData in a single call; IsSpareSupplierForAllSparePartIDs is
        /// passed through unchanged, as in SaveSpareSupplier.
        /// </summary>
        public void SaveSP(SpareSupplier mySpareSupplier, SpareSpirEquip mySpareSpirEquip, SpareAdvice mySpareAdvice,
            bool IsSpareSupplierForAllSparePartIDs)
        {
            spData.SaveSP(mySpareSupplier, mySpareSpirEquip, mySpareAdvice, IsSpareSupplierForAllSparePartIDs);
        }

        /// <summary>
        /// Combines the parts found through the old and the new merge lookups into one table. All
        /// rows of the old table are kept, even repeats within it. A row from the new table is
        /// added only when its SPIR, equipment and part key was not seen yet. The returned table is
        /// the old-lookup table itself, with the new rows appended.
        /// </summary>
        public virtual DataTable GetAdviceInformationScopeSpecific(int sparepartId, string advisorArticleNo, MergedSharingScope sharingScope, string projectCode, long regionCode)
        {
            Dictionary<string, string> uniqueSpecK = new Dictionary<string, string>();

            DataTable mergedPartsSpecScopeOld = spData.GetAdviceInformationOldMergedPartsScopeSpecific(sparepartId, sharingScope, projectCode, regionCode);
            DataTable mergedPartsSpecScopeNew = spData.GetAdviceInformationNewMergedPartsScopeSpecific(advisorArticleNo, sharingScope, projectCode, regionCode);

            string specK;
            foreach (DataRow oldMergedPart in mergedPartsSpecScopeOld.Rows)
            {
                // The key joins the three values with no separator, for example SpirID 12,
                // SPIREQUIPID 3 and SparePartID 45 give "12345".
                specK = string.Format("{0}{1}{2}", oldMergedPart["SpirID"], oldMergedPart["SPIREQUIPID"], oldMergedPart["SparePartID"]);
                if (!uniqueSpecK.ContainsKey(specK))
                {
                    uniqueSpecK.Add(specK, specK);
                }
            }

            foreach (DataRow newMergedPart in mergedPartsSpecScopeNew.Rows)
            {
                specK = string.Format("{0}{1}{2}", newMergedPart["SpirID"], newMergedPart["SPIREQUIPID"], newMergedPart["SparePartID"]);
                if (!uniqueSpecK.ContainsKey(specK))
                {
                    // ImportRow copies the row, with its values and state, into the old table;
                    // this works because both tables hold the same column names.
                    mergedPartsSpecScopeOld.ImportRow(newMergedPart);
                    uniqueSpecK.Add(specK, specK);
                }
            }

            return mergedPartsSpecScopeOld;
        }


        /// <summary>
        /// A result with one row holds only the part itself, so two or more rows are needed before
        /// the part counts as merged.
        /// </summary>
        private bool IsSparePartAlreadyMerged(DataTable dtMergedParts)
        {
            if (dtMergedParts.Rows.Count > 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Any row at all means some part already carries the new article number.
        /// </summary>
        private bool IsNewAdvArtNoAlreadyUsed(DataTable dtCheckArticleNumb)
        {
            if (dtCheckArticleNumb.Rows.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sorts the merged rows into three kinds. Rows on the equipment being edited are skipped.
        /// Rows where a supplier record of this part points at the row's SPIR and the row is this
        /// part are listed as linked. All other rows are listed as merged parts. With no merged
        /// rows left it returns "Edit", after an OK notice if links exist; otherwise it returns the
        /// handler's answer to an Edit/Unmerge/Cancel prompt.
        /// </summary>
        private string MessageEditOrUnmerge(DataTable dtMergedParts, Int32 sparepartid, double SPIREquipID)
        {
            string strMessage = string.Empty;
            string strLinkedParts = string.Empty;
            bool blnSamePart = false;

            SpareSupplierList spareSupplierList = new SpareSupplierList();

            // Supplier records of the part being edited; their SupplSPIRID values decide which
            // merged rows count as linked. When the part has no supplier records, the inner loop
            // never runs and every merged row ends up in the merged list.
            spareSupplierList = spareSupplierData.GetFullSpareSuppl(sparepartid);

            foreach (DataRow drMergedParts in dtMergedParts.Rows)
            {
                foreach (SpareSupplier spareSuppl in spareSupplierList)
                {
                    // The equipment test comes first, so a row on the edited equipment is skipped
                    // whichever supplier record is being looked at.
                    if (Convert.ToDouble(drMergedParts["SPIREQUIPID"]) == SPIREquipID)
                    {
                        blnSamePart = true;
                    }
                    else if (spareSuppl.SupplSPIRID == Convert.ToDouble(drMergedParts["SpirID"]) && Convert.ToInt32(drMergedParts["SparePartID"]) == sparepartid)
                    {
                        blnSamePart = true;
                        if (strLinkedParts == string.Empty)
                        {
                            strLinkedParts = "The spare part is linked to the following equipments:" + Environment.NewLine;
                        }
                        strLinkedParts += "Project: " + drMergedParts["PROJECTNAME"].ToString() + " -  SPIR: " + drMergedParts["PurchaseOrder"].ToString() + " -  (Sub-)Equipment: " + drMergedParts["EquipModel"].ToString() + "/" + drMergedParts["EquipType"].ToString() + " -  Spare Part: " + sparepart_bus.GetFullSparepart(Convert.ToInt32(drMergedParts["SparePartID"])).SpareDescr + Environment.NewLine;
                    }
                }

                // The flag covers one merged row only, so it is cleared before the next row is
                // examined.
                if (blnSamePart)
                {
                    blnSamePart = false;
                    continue;
                }

                strMessage += "Project: " + drMergedParts["PROJECTNAME"].ToString() + " -  SPIR: " + drMergedParts["PurchaseOrder"].ToString() + " -  (Sub-)Equipment: " + drMergedParts["EquipModel"].ToString() + "/" + drMergedParts["EquipType"].ToString() + " -  Spare Part: " + sparepart_bus.GetFullSparepart(Convert.ToInt32(drMergedParts["SparePartID"])).SpareDescr + Environment.NewLine;
            }

            // An empty merged list means only the part itself or its linked copies share the
            // number, so the change can be applied to the whole group without asking which way to
            // go.
            if (strMessage == string.Empty)
            {
                if (strLinkedParts != string.Empty)
                {
                    strLinkedParts = strLinkedParts + Environment.NewLine + "Please note that the article number of all linked spare parts will also be changed.";
                    DecisionEventArgs args = new DecisionEventArgs("Article Number Verification", strLinkedParts, DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(args);
                }
                return "Edit";
            }

            string strLine = strMessage;
            strMessage = "The spare part is already merged with the following parts in the database:" + Environment.NewLine + strLine;

            if (strLinkedParts != string.Empty)
            {
                strMessage += Environment.NewLine + strLinkedParts + Environment.NewLine + "Please note that linked spare parts cannot be unmerged.";
            }

            strMessage += Environment.NewLine + "Should the article number of all merged parts be changed, or only the article number of the selected spare part?" + Environment.NewLine + "Please note that changing only the article number of the selected part will unmerge the part ";
            if (strLinkedParts != string.Empty)
            {
                strMessage += "and the linked items ";
            }
            strMessage += "from the collection.";

            // The three-button prompt lets the user choose to edit the whole group, unmerge only
            // this part, or cancel.
            DecisionEventArgs yesNoCancelArgs = new DecisionEventArgs("Article Number Verification", strMessage, DecisionEventArgs.CYButtons.EditUnMergeCancel);

            RaiseDecisionEvent(yesNoCancelArgs);
            // The answer is whatever string the handler stored; ProcessMergedSparePart checks for
            // "Edit" and "Unmerge", and any other value, null included, leads to keeping the old
            // number.
            return (string)yesNoCancelArgs.Answer;
        }

        /// <summary>
        /// Asks whether the part should join parts that already carry NewArtNo. Both lookups use
        /// database-wide scope with an empty project code and region 0. Merging is refused when a
        /// SPIR already holding the new number also holds a different part under OldArtNo. Then
        /// only an OK notice is raised; otherwise a Yes/No prompt. The answer is returned, and
        /// ProcessArticleNumber acts only on "Yes".
        /// </summary>
        private string MessageShouldPartsBeMerged(string NewArtNo, string OldArtNo, bool blnUnmerge, Int32 sparepartid)
        {
            bool blnPartNotMergedMessage = false;

            DataTable dtMergedParts = spData.GetAdviceInformationNewMergedPartsScopeSpecific(NewArtNo, MergedSharingScope.Database, string.Empty, 0);
            DataTable dtMergedOldParts = spData.GetAdviceInformationNewMergedPartsScopeSpecific(OldArtNo, MergedSharingScope.Database, string.Empty, 0);

            string strMessage = "The chosen article number '" + NewArtNo + "' already exists in the database, for the following spare parts:" + Environment.NewLine;

            // When no merged parts use the new number, its owners are looked up among parts in
            // inventory instead, excluding the part being edited, and only their descriptions are
            // listed.
            if (dtMergedParts.Rows.Count == 0)
            {
                //If this is the case we only have to check for parts in stock
                DataTable dtPartsInInventory = spData.GetAdviceInformation_NewMergedPartsInInventory(NewArtNo, sparepartid);
                foreach (DataRow drMergedParts in dtPartsInInventory.Rows)
                {
                    strMessage += drMergedParts["SpareDescr"].ToString() + Environment.NewLine;
                }
            }

            foreach (DataRow drMergedParts in dtMergedParts.Rows)
            {
                strMessage += "Project: " + drMergedParts["PROJECTNAME"].ToString() + " -  SPIR: " + drMergedParts["PurchaseOrder"].ToString() + " -  (Sub-)Equipment: " + drMergedParts["EquipModel"].ToString() + "/" + drMergedParts["EquipType"].ToString() + " -  Spare Part: " + sparepart_bus.GetFullSparepart(Convert.ToInt32(drMergedParts["SparePartID"])).SpareDescr + Environment.NewLine;

                // Example: a row for SPIR 7 and part 100 under the new number, plus a row for SPIR
                // 7 and part 200 under the old number, matches the filter, because merging would
                // leave two different parts with one article number in SPIR 7.
                if (dtMergedOldParts.Select("SpirID = " + drMergedParts["SpirID"] + " AND SparePartID <> " + drMergedParts["SparePartID"]).Length != 0)
                {
                    blnPartNotMergedMessage = true;
                }
            }

            if (blnPartNotMergedMessage)
            {
                strMessage += Environment.NewLine + "Since the new article number is already used in these SPIRs, this collection cannot be merged.";
            }
            else
            {
                strMessage += Environment.NewLine + "Should the spare part be merged with this collection?";
            }

            // The note about reverting is added only when not unmerging, because there the Yes/No
            // answer alone decides whether the old number stays.
            if (!blnUnmerge)
            {
                if (blnPartNotMergedMessage)
                {
                    strMessage += Environment.NewLine + "Please note that the article number will be set back to its original value.";
                }
                else
                {
                    strMessage += Environment.NewLine + "Please note that selecting 'No' will set the article number back to its original value.";
                }
            }

            // When merging is impossible only OK is offered, and since "OK" is not "Yes", the
            // caller treats it as a refusal.
            if (blnPartNotMergedMessage)
            {
                DecisionEventArgs okArgs = new DecisionEventArgs("Article Number Verification", strMessage, DecisionEventArgs.CYButtons.OK);

                RaiseDecisionEvent(okArgs);
                return (string)okArgs.Answer;
            }
            else
            {
                DecisionEventArgs yesArgs = new DecisionEventArgs("Article Number Verification", strMessage, DecisionEventArgs.CYButtons.YesNo);

                RaiseDecisionEvent(yesArgs);
                return (string)yesArgs.Answer;
            }
        }

        /// <summary>
        /// Offers to unmerge under an automatically generated number instead of the requested one,
        /// which is already taken. It returns "No" without any dialog when not unmerging;
        /// ProcessArticleNumber only calls it on the unmerge path.
        /// </summary>
        private string MessageAutoGeneratedArtNoUnmerge(bool blnUnmerge, string NewArtNo)
        {
            if (!blnUnmerge)
            {
                return "No";
            }

            string strMessage = "Since the chosen article number '" + NewArtNo + "' already exists in the database, the spare part cannot be unmerged using this number." + Environment.NewLine + "Should the part be unmerged with an auto-generated article number?" + Environment.NewLine + "Please note that selecting 'No' will set the article number back to its original value.";

            DecisionEventArgs yesArgs = new DecisionEventArgs("Article Number Verification", strMessage, DecisionEventArgs.CYButtons.YesNo);

            RaiseDecisionEvent(yesArgs);
            return (string)yesArgs.Answer;
        }

        /// <summary>
        /// Builds one message listing merged parts in other projects and parts in SPIRs whose owner
        /// role may not change them. It then raises a Yes/No prompt when a partial unmerge is
        /// allowed, or an OK notice when it is not. The caller treats "OK" and "No" alike and keeps
        /// the old number.
        /// </summary>
        private string MessagePartlyUnmerge(DataTable dtPartsOtherUsers, DataTable dtPartsOtherProject, bool CanBePartlyUnmerged)
        {
            string strMessage = string.Empty;
            if (dtPartsOtherProject.Rows.Count > 0)
            {
                //Show a message which parts are merged in the other projects
                strMessage = "The spare part is already merged with the following parts in other projects:" + Environment.NewLine;
                foreach (DataRow drMergedParts in dtPartsOtherProject.Rows)
                {
                    strMessage += "Project: " + drMergedParts["PROJECTNAME"].ToString() + " -  SPIR: " + drMergedParts["PurchaseOrder"].ToString() + " -  (Sub-)Equipment: " + drMergedParts["EquipModel"].ToString() + "/" + drMergedParts["EquipType"].ToString() + " -  Spare Part: " + sparepart_bus.GetFullSparepart(Convert.ToInt32(drMergedParts["SparePartID"])).SpareDescr + Environment.NewLine;
                }
                strMessage += Environment.NewLine;
            }

            if (dtPartsOtherUsers.Rows.Count > 0)
            {
                //Show a message which parts are merged by users that are not allowed to change them
                strMessage += "The spare part is already merged with the following parts that are not owned by an EPC Contractor, Standardiser, or Review Specialist:" + Environment.NewLine;
                foreach (DataRow drMergedParts in dtPartsOtherUsers.Rows)
                {
                    strMessage += "Project: " + drMergedParts["PROJECTNAME"].ToString() + " -  SPIR: " + drMergedParts["PurchaseOrder"].ToString() + " -  (Sub-)Equipment: " + drMergedParts["EquipModel"].ToString() + "/" + drMergedParts["EquipType"].ToString() + " -  Spare Part: " + sparepart_bus.GetFullSparepart(Convert.ToInt32(drMergedParts["SparePartID"])).SpareDescr + Environment.NewLine;
                }
                strMessage += "Please move the SPIR to a Standardiser to be able to change the article number." + Environment.NewLine;
            }

            // The caller passes false here when one of the blocked rows is the edited part itself,
            // because that part cannot then be split off from its group.
            if (CanBePartlyUnmerged)
            {
                strMessage = strMessage + Environment.NewLine + "Should the article number still be changed, and consequently unmerge the selected part from the parts in the collection above?" + Environment.NewLine + "Please note that selecting 'No' will set the article number back to its original value.";

                DecisionEventArgs yesArgs = new DecisionEventArgs("Article Number Verification", strMessage, DecisionEventArgs.CYButtons.YesNo);

                RaiseDecisionEvent(yesArgs);
                return (string)yesArgs.Answer;
            }
            else
            {
                strMessage = strMessage + Environment.NewLine + "The Article number will be set back to his original value.";

                DecisionEventArgs okArgs = new DecisionEventArgs("Article Number Verification", strMessage, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(okArgs);
                return (string)okArgs.Answer;
            }
        }

        /// <summary>
        /// Runs after the user chose Edit on a merged part. Each merged row is classed by its SPIR:
        /// in another project, in this project but owned by a role other than E, S or R, or
        /// editable. The spare part IDs of blocked rows are collected. The editable rows whose IDs
        /// are not blocked form dtEditMergedGroup, which ProcessArticleNumber then either merges
        /// under the new number or unmerges, depending on the user's answer.
        /// </summary>
        private string ProcessMergedPartsInOtherProjectsOrUsers(DataTable dtMergedParts, DataTable dtCheckArticleNumb, string NewAdvArtNo, string OldAdvArtNo, string projectcode, Int32 sparepartid)
        {
            Spir SPIR;

            DataTable dtMergedPartsOtherUsers = new DataTable();
            DataTable dtMergedPartsOtherProject = new DataTable();
            DataTable dtEditMergedGroup = new DataTable();
            ArrayList dtSameSpir = new ArrayList();

            Dictionary<Int32, Int32> dicSparePartID = new Dictionary<int, int>();
            dtMergedPartsOtherProject = dtMergedParts.Clone();
            dtMergedPartsOtherUsers = dtMergedParts.Clone();
            dtEditMergedGroup = dtMergedParts.Clone();

            bool blnCanBePartlyUnmerged = true;
            bool blnSpirPartHasSameSpare = true;

            int IntegerSparePartID;
            // Each row costs two lookups, getFullSpir and getUserDescr, and RoleDescr is
            // overwritten on the loaded SPIR object before it is tested.
            foreach (DataRow drMergedParts in dtMergedParts.Rows)
            {
                SPIR = null;
                SPIR = Spir_Bus.getFullSpir(Convert.ToInt32(drMergedParts["SpirID"]));
                SPIR.RoleDescr = BaseTable_Bus.getUserDescr(SPIR.ProjectCode, SPIR.UserCode, SPIR.SpirID, false);

                // The role test reads the third character of RoleDescr, index 2; the empty check
                // comes first, so Substring is only reached for a non-empty description.
                if (SPIR.ProjectCode != projectcode)
                {
                    //Show a message which parts are merged in the other projects
                    blnCanBePartlyUnmerged = false;
                    dtMergedPartsOtherProject.ImportRow(drMergedParts);

                    IntegerSparePartID = Convert.ToInt32(drMergedParts["SparePartID"]);
                    if (!dicSparePartID.ContainsKey(IntegerSparePartID))
                    {
                        dicSparePartID.Add(IntegerSparePartID, IntegerSparePartID);
                    }

                    if (IntegerSparePartID == sparepartid)
                    {
                        blnSpirPartHasSameSpare = false;
                    }

                }
                else if (SPIR.RoleDescr == string.Empty || !(SPIR.RoleDescr.Substring(2, 1) == "E" || SPIR.RoleDescr.Substring(2, 1) == "S" || SPIR.RoleDescr.Substring(2, 1) == "R"))
                {
                    //Show a message which parts are merged by users that are not allowed to change them
                    blnCanBePartlyUnmerged = false;
                    dtMergedPartsOtherUsers.ImportRow(drMergedParts);

                    IntegerSparePartID = Convert.ToInt32(drMergedParts["SparePartID"]);
                    if (!dicSparePartID.ContainsKey(IntegerSparePartID))
                    {
                        dicSparePartID.Add(IntegerSparePartID, IntegerSparePartID);
                    }

                    if (IntegerSparePartID == sparepartid)
                    {
                        blnSpirPartHasSameSpare = false;
                    }
                }
                else
                {
                    // The row is kept but not yet added to the edit group, because a later row may
                    // block the same SparePartID; the filtering below waits until every row has
                    // been seen.
                    dtSameSpir.Add(drMergedParts);
                }
            }
            // Example: editable rows for parts 5 and 6, with part 6 also present in another
            // project, leave only part 5 in dtEditMergedGroup.
            for (int i = 0; i < dtSameSpir.Count; i++)
            {
                DataRow row = (DataRow)dtSameSpir[i];

                if (dicSparePartID.ContainsKey(Convert.ToInt32(row["SparePartID"])) == false)
                {
                    dtEditMergedGroup.ImportRow(row);
                }
            }

            // With nothing blocked, the edit group goes in as the last argument, which
            // ProcessArticleNumber merges under the new number when that number is still unused
            // and the group has more than one row.
            if (blnCanBePartlyUnmerged)
            {
                return ProcessArticleNumber(dtCheckArticleNumb, false, NewAdvArtNo, projectcode, sparepartid, OldAdvArtNo, null, dtEditMergedGroup);
            }
            else
            {
                string PartlyUnmerge = MessagePartlyUnmerge(dtMergedPartsOtherUsers, dtMergedPartsOtherProject, blnSpirPartHasSameSpare);
                if (PartlyUnmerge == "OK" || PartlyUnmerge == "No")
                {
                    return OldAdvArtNo;
                }
                else //PartlyUnmerge = Yes
                {
                    // After Yes, the same group is passed as the partly-unmerge table instead, so
                    // each of its parts is unmerged onto the new number one by one.
                    return ProcessArticleNumber(dtCheckArticleNumb, true, NewAdvArtNo, projectcode, sparepartid, OldAdvArtNo, dtEditMergedGroup, null);
                }
            }
        }

        /// <summary>
        /// Handles a number change on a part that is already merged. Each row for the part itself
        /// must sit in a SPIR of the current project whose owner role is E, S or R; the first row
        /// that fails raises an OK notice and the old number is returned. After that the user
        /// chooses Edit, Unmerge or anything else, which leads to the group path, a plain unmerge,
        /// or the old number.
        /// </summary>
        private string ProcessMergedSparePart(DataTable dtMergedParts, DataTable dtCheckArticleNumb, string NewArtNo, string oldAdvArtNo, string projectcode, int sparepartid, double SPIREquipID)
        {
            // The filter takes only rows of this very part, one per SPIR and equipment combination
            // it appears in; rows of the other merged parts are checked later by
            // ProcessMergedPartsInOtherProjectsOrUsers.
            DataRow[] MyRow = dtMergedParts.Select("SparePartID = " + sparepartid);
            int RowCount = MyRow.Length;
            Spir SPIR;
            string strNoEditMessage = string.Empty;

            for (int i = 0; i < RowCount; i++)
            {
                SPIR = null;
                SPIR = Spir_Bus.getFullSpir(Convert.ToInt32(MyRow[i]["SpirID"]));
                SPIR.RoleDescr = BaseTable_Bus.getUserDescr(SPIR.ProjectCode, SPIR.UserCode, SPIR.SpirID, false);

                if (projectcode != SPIR.ProjectCode)
                {
                    strNoEditMessage += "The article number is used in SPIR " + SPIR.PurchaseOrder + " - " + SPIR.SpirDescrip + ", which is not in the current project." + Environment.NewLine + "The Article number will be set back to his original value.";

                    DecisionEventArgs noArgs = new DecisionEventArgs("Article Number Verification", strNoEditMessage, DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(noArgs);
                    return oldAdvArtNo;
                }
                else if (SPIR.RoleDescr == string.Empty || !(SPIR.RoleDescr.Substring(2, 1) == "E" || SPIR.RoleDescr.Substring(2, 1) == "S" || SPIR.RoleDescr.Substring(2, 1) == "R"))
                {
                    strNoEditMessage += "The article number is used in SPIR " + SPIR.PurchaseOrder + " - " + SPIR.SpirDescrip + ", which is not owned by an EPC Contractor, Standardiser, or Review Specialist." + Environment.NewLine + "Please move the SPIR to a Standardiser to be able to change the article number." + Environment.NewLine + "The Article number will be set back to his original value.";

                    DecisionEventArgs noArgs = new DecisionEventArgs("Article Number Verification", strNoEditMessage, DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(noArgs);
                    return oldAdvArtNo;
                }
            }

            // At this point every SPIR holding the part is editable, so the user is asked how the
            // change should spread.
            string EditOrUnmerge = MessageEditOrUnmerge(dtMergedParts, sparepartid, SPIREquipID);
            if (EditOrUnmerge == "Edit")
            {
                return ProcessMergedPartsInOtherProjectsOrUsers(dtMergedParts, dtCheckArticleNumb, NewArtNo, oldAdvArtNo, projectcode, sparepartid);
            }
            // Unmerge passes no tables, so ProcessArticleNumber unmerges only this single part.
            if (EditOrUnmerge == "Unmerge")
            {
                return ProcessArticleNumber(dtCheckArticleNumb, true, NewArtNo, projectcode, sparepartid, oldAdvArtNo, null, null);
            }
            // Cancel, or any answer other than Edit and Unmerge, keeps the old number.
            return oldAdvArtNo;
        }

        /// <summary>
        /// Public Yes-or-No style question with an OK/Cancel prompt. It returns true only when the
        /// handler answers exactly "Ok"; "Cancel", null and any other string give false.
        /// </summary>
        public bool ContinueMergingQuestion(string strMessage)
        {
            DecisionEventArgs yesNoArgs = new DecisionEventArgs("E-SPIR Merge", strMessage, DecisionEventArgs.CYButtons.OKCancel);

            RaiseDecisionEvent(yesNoArgs);

            switch ((string)yesNoArgs.Answer)
            {
                case "Ok": return true;
                case "Cancel": return false;
            }
            return false;
        }

        /// <summary>
        /// Applies an article-number change and returns the number to keep. blnUnmerge chooses
        /// between unmerging and merging. dtPartlyUnmerge lists parts to unmerge in place of
        /// SparepartID, and dtEditMergedGroup lists a group to merge when the new number is unused.
        /// Every SparePartBus result follows one rule: empty means silent success, text beginning
        /// "Warning:" is shown but accepted, and other text is shown and, where checked, returns
        /// oldAdvArtNo.
        /// </summary>
        private string ProcessArticleNumber(DataTable dtCheckArticleNumb, bool blnUnmerge, string newAdvArtNo, string projectcode, int SparepartID, string oldAdvArtNo, DataTable dtPartlyUnmerge, DataTable dtEditMergedGroup)
        {
            // The branch depends on whether any part already carries the new number, since that
            // decides between joining an existing group and simply taking a free number.
            if (IsNewAdvArtNoAlreadyUsed(dtCheckArticleNumb))
            {
                //Check if the article number should be used as a merged part 
                if (MessageShouldPartsBeMerged(newAdvArtNo, oldAdvArtNo, blnUnmerge, SparepartID) == "Yes")
                {
                    // Unmerging onto a number that is already in use: the parts first leave their
                    // old group under the new number and are then merged with the parts that
                    // already carry it.
                    if (blnUnmerge)
                    {
                        // In the partial case each listed part is unmerged separately; their
                        // results are shown but never stop the loop or bring back the old number.
                        if (dtPartlyUnmerge != null)
                        {
                            foreach (DataRow drPartlyUnmerge in dtPartlyUnmerge.Rows)
                            {
                                string UnmergeResult = sparepart_bus.UnmergeSP_BUS(Convert.ToInt32(drPartlyUnmerge["SparePartID"]), newAdvArtNo, false, projectcode, oldAdvArtNo);
                                if (UnmergeResult != string.Empty)
                                {
                                    //Show unmerge results in a messagebox
                                    DecisionEventArgs args = new DecisionEventArgs("E-SPIR Unmerge", UnmergeResult, DecisionEventArgs.CYButtons.OK);
                                    RaiseDecisionEvent(args);
                                }
                            }
                        }
                        else
                        {
                            //Unmerge the Article number from this spare part
                            string UnmergeResult = sparepart_bus.UnmergeSP_BUS(SparepartID, newAdvArtNo, false, projectcode, oldAdvArtNo);
                            if (UnmergeResult != string.Empty)
                            {
                                //Show unmerge results in a messagebox
                                DecisionEventArgs args = new DecisionEventArgs("E-SPIR Unmerge", UnmergeResult, DecisionEventArgs.CYButtons.OK);
                                RaiseDecisionEvent(args);
                            }
                        }
                        //Merge all the "same" article numbers of this project 
                        string MergeResult = sparepart_bus.MergePerSparePartIDonArticleNumber(newAdvArtNo, projectcode, true, false, this);
                        // The merge regroups by the new article number across the project, so it
                        // runs even when only one part was unmerged, because other parts already
                        // carry that number.
                        if (MergeResult != string.Empty)
                        {
                            //Show merge results in a messagebox
                            DecisionEventArgs args = new DecisionEventArgs("E-SPIR Merge", MergeResult, DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(args);
                            // A result that does not begin with "Warning:" is treated as a
                            // failure, and the old number is returned even though the unmerges
                            // above have already been made.
                            if (MergeResult.Substring(0, 8) != "Warning:")
                            {
                                return oldAdvArtNo;
                            }
                        }
                        return newAdvArtNo;
                    }
                    else //Merge parts
                    {
                        // Not unmerging means the part's whole old group joins the parts carrying
                        // the new number, so both numbers are passed.
                        string MergeResult = sparepart_bus.MergePerSparePartID(newAdvArtNo, oldAdvArtNo, projectcode, true, false, this);
                        if (MergeResult != string.Empty)
                        {
                            //Show merge results in a messagebox
                            DecisionEventArgs args = new DecisionEventArgs("E-SPIR Merge", MergeResult, DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(args);

                            if (MergeResult.Substring(0, 8) != "Warning:")
                            {
                                return oldAdvArtNo;
                            }
                        }
                        return newAdvArtNo;
                    }
                }
                //The part should not be merged with this artikel numb
                else
                {
                    // The user declined the merge. When merging it simply returns the old number,
                    // but when unmerging it offers a freshly generated number in place of the
                    // taken one.
                    if (blnUnmerge)
                    {
                        if (MessageAutoGeneratedArtNoUnmerge(blnUnmerge, newAdvArtNo) == "Yes")
                        {
                            string autoCodedArtNo;
                            // The new number is requested from SparePartBus for this project only
                            // after the user agreed, so declining consumes no number.
                            autoCodedArtNo = sparepart_bus.GetNewAutoCodedArticleNumber(projectcode);
                            //From all spare parts with the same OldAdvArtNo unmerge all parts from the OldAdvANoGroup
                            //OR unmerge parts from array of PartlyUnmerge
                            if (dtPartlyUnmerge != null)
                            {
                                foreach (DataRow drPartlyUnmerge in dtPartlyUnmerge.Rows)
                                {
                                    string UnmergeResult = sparepart_bus.UnmergeSP_BUS(Convert.ToInt32(drPartlyUnmerge["SparePartID"]), autoCodedArtNo, false, projectcode, oldAdvArtNo);
                                    if (UnmergeResult != string.Empty)
                                    {
                                        //Show unmerge results in a messagebox
                                        DecisionEventArgs args = new DecisionEventArgs("E-SPIR Unmerge", UnmergeResult, DecisionEventArgs.CYButtons.OK);
                                        RaiseDecisionEvent(args);
                                    }
                                }
                                // A lone unmerged part needs no merge afterwards, so parts are
                                // grouped again under the generated number only when more than one
                                // was unmerged.
                                if (dtPartlyUnmerge.Rows.Count > 1)
                                {
                                    //Merge all the "same" article numbers of this project 
                                    string MergeResult = sparepart_bus.MergePerSparePartIDonArticleNumber(autoCodedArtNo, projectcode, true, false, this);
                                    if (MergeResult != string.Empty)
                                    {
                                        //Show merge results in a messagebox
                                        DecisionEventArgs args = new DecisionEventArgs("E-SPIR Merge", MergeResult, DecisionEventArgs.CYButtons.OK);
                                        RaiseDecisionEvent(args);
                                        if (MergeResult.Substring(0, 8) != "Warning:")
                                        {
                                            return oldAdvArtNo;
                                        }
                                    }
                                }


                            }
                            else
                            {
                                // Unlike the partial loop, a failed single unmerge here returns
                                // the old number; a "Warning:" result falls through and the
                                // generated number is kept.
                                string UnmergeResult = sparepart_bus.UnmergeSP_BUS(SparepartID, autoCodedArtNo, false, projectcode, oldAdvArtNo);
                                if (UnmergeResult != string.Empty)
                                {
                                    //Show unmerge results in a messagebox
                                    DecisionEventArgs args = new DecisionEventArgs("E-SPIR Unmerge", UnmergeResult, DecisionEventArgs.CYButtons.OK);
                                    RaiseDecisionEvent(args);

                                    if (UnmergeResult.Substring(0, 8) != "Warning:")
                                    {
                                        return oldAdvArtNo;
                                    }
                                }
                            }
                            // The generated number is returned even when the partial unmerges
                            // above reported problems, as long as the regroup did not fail.
                            return autoCodedArtNo;
                        }
                        else
                        {
                            return oldAdvArtNo;
                        }
                    }
                    else
                    {
                        return oldAdvArtNo;
                    }
                }
            }
            //There is no other article number which is used
            else
            {
                // The new number is free, so unmerging simply moves the parts onto it, with no
                // question to the user.
                if (blnUnmerge)
                {
                    if (dtPartlyUnmerge != null)
                    {
                        foreach (DataRow drPartlyUnmerge in dtPartlyUnmerge.Rows)
                        {
                            string UnmergeResult = sparepart_bus.UnmergeSP_BUS(Convert.ToInt32(drPartlyUnmerge["SparePartID"]), newAdvArtNo, false, projectcode, oldAdvArtNo);
                            if (UnmergeResult != string.Empty)
                            {
                                //Show unmerge results in a messagebox
                                DecisionEventArgs args = new DecisionEventArgs("E-SPIR Unmerge", UnmergeResult, DecisionEventArgs.CYButtons.OK);
                                RaiseDecisionEvent(args);
                            }
                        }
                        // With one part there is nothing to merge with, so the regroup under the
                        // new number runs only for two or more partly unmerged parts.
                        if (dtPartlyUnmerge.Rows.Count > 1)
                        {
                            //Merge all the "same" article numbers of this project 
                            string MergeResult = sparepart_bus.MergePerSparePartIDonArticleNumber(newAdvArtNo, projectcode, true, false, this);
                            if (MergeResult != string.Empty)
                            {
                                //Show merge results in a messagebox
                                DecisionEventArgs args = new DecisionEventArgs("E-SPIR Merge", MergeResult, DecisionEventArgs.CYButtons.OK);
                                RaiseDecisionEvent(args);
                                if (MergeResult.Substring(0, 8) != "Warning:")
                                {
                                    return oldAdvArtNo;
                                }
                            }
                        }
                    }
                    else
                    {
                        //Unmerge the Article number from this spare part
                        string UnmergeResult = sparepart_bus.UnmergeSP_BUS(SparepartID, newAdvArtNo, false, projectcode, oldAdvArtNo);
                        if (UnmergeResult != string.Empty)
                        {
                            //Show unmerge results in a messagebox
                            DecisionEventArgs args = new DecisionEventArgs("E-SPIR Unmerge", UnmergeResult, DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(args);

                            if (UnmergeResult.Substring(0, 8) != "Warning:")
                            {
                                return oldAdvArtNo;
                            }
                        }
                    }


                    // The new number is kept unless the single-part unmerge or the regroup
                    // returned a non-warning result.
                    return newAdvArtNo;
                }
                else
                {
                    // A free number with an edit group of two or more rows renames the whole group
                    // by merging it onto the new number; the fourth argument is false here, where
                    // the other merge calls pass true.
                    if (dtEditMergedGroup != null && dtEditMergedGroup.Rows.Count > 1)
                    {
                        string MergeResult = sparepart_bus.MergePerSparePartID(newAdvArtNo, oldAdvArtNo, projectcode, false, false, this);
                        if (MergeResult != string.Empty)
                        {
                            //Show merge results in a messagebox
                            DecisionEventArgs args = new DecisionEventArgs("E-SPIR Merge", MergeResult, DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(args);
                            if (MergeResult.Substring(0, 8) != "Warning:")
                            {
                                return oldAdvArtNo;
                            }
                        }
                    }
                }
            }

            // Reached when a free number is set on an unmerged part, or on a group of fewer than
            // two rows; the number is taken as it is.
            return newAdvArtNo;
        }

        /// <summary>
        /// Checks a requested article number and returns the one to store. An unchanged number
        /// returns at once. An empty number, or any unmerged duplicates in the project, brings back
        /// the old one after an OK notice. A new part with ID 0 is saved first so that it has an ID
        /// for the merge lookups. Merged parts then go through ProcessMergedSparePart and the rest
        /// through ProcessArticleNumber.
        /// </summary>
        public string CheckSparePartAdvArtNo(Sparepart mysparepart, Int32 SparepartID, string newAdvArtNo, string oldAdvArtNo, string projectcode, double SPIREquipID)
        {
            if (newAdvArtNo == oldAdvArtNo)
            {
                // Nothing changed, return original article number
                return oldAdvArtNo;
            }

            if (newAdvArtNo == string.Empty)
            {
                string strMessage = "An empty article number is not allowed in E-SPIR." + Environment.NewLine + "Please note that the previous value will be set back.";

                DecisionEventArgs okArgs = new DecisionEventArgs("Article Number Verification", strMessage, DecisionEventArgs.CYButtons.OK);
                RaiseDecisionEvent(okArgs);
                return oldAdvArtNo;
            }

            // Any unmerged duplicate in the project blocks every change, not only changes
            // involving this number; the notice is raised once per instance, but the old number is
            // returned on every call.
            if (sparepart_bus.GetDuplicateAdvArtNoList_Full(projectcode).Count != 0)
            {
                if (!IsDuplicateArtNoMessageAlreadyShowed)
                {
                    string strMessage = "Duplicate article numbers that are not merged are found in the database!" + Environment.NewLine + "Please go to the advice screen to change or merge these article numbers.";
                    DecisionEventArgs yesNoArgs = new DecisionEventArgs("Article Number Verification", strMessage, DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(yesNoArgs);
                    IsDuplicateArtNoMessageAlreadyShowed = true;
                }
                return oldAdvArtNo;
            }

            // The updated SparepartID exists only in this local copy; the caller's own variable
            // keeps the value it passed in.
            if (SparepartID == 0)
            {
                SparepartID = SaveSparePart(mysparepart).SparepartID;
            }


            // Merged rows are found through the old number at database-wide scope, so parts in
            // other projects are included, and ProcessMergedSparePart then rejects those.
            DataTable dtMergedParts = GetAdviceInformationScopeSpecific(SparepartID, oldAdvArtNo, MergedSharingScope.Database, string.Empty, 0);
            DataTable dtCheckArticleNumb = CheckArticleNumb(newAdvArtNo);

            // Two or more rows under the old number mean the part shares it with other parts, so
            // the merged-group checks must run before the number can change.
            if (IsSparePartAlreadyMerged(dtMergedParts))
            {
                return ProcessMergedSparePart(dtMergedParts, dtCheckArticleNumb, newAdvArtNo, oldAdvArtNo, projectcode,
                    SparepartID, SPIREquipID);
            }

            // An unmerged part never unmerges, so blnUnmerge is false and both tables are null.
            return ProcessArticleNumber(dtCheckArticleNumb, false, newAdvArtNo, projectcode, SparepartID, oldAdvArtNo,
                null, null);
        }

        /// <summary>
        /// Passes back a collection of spare parts that share the same advisor articlenumber
        /// (passed by 'AdvArtNo')
        /// </summary>
        public SparePartList GetAllMergedSpareParts(string AdvArtNo, string projectcode)
        {
            // Returns null in three cases: unmerged duplicates exist in the project, any SPIR
            // holding a part with this number has an owner role other than E, S or R, or every
            // part was dropped. A part with an advice in a SPIR of another project is reported and
            // left out, while the remaining parts are returned.
            if (sparepart_bus.GetDuplicateAdvArtNoList_Full(projectcode).Count != 0)
            {
                //If a parts exists with the same article number (but different descriptions)
                //Don't allow to change the match state
                if (!IsDuplicateArtNoMessageAlreadyShowed)
                {
                    string strMessage = "Duplicate article numbers that are not merged are found in the database!" + Environment.NewLine + "Please go to the advice screen to change or merge these article numbers.";
                    DecisionEventArgs yesNoArgs = new DecisionEventArgs("Article Number Verification", strMessage, DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(yesNoArgs);
                    IsDuplicateArtNoMessageAlreadyShowed = true;
                }

                return null;
            }

            // Each part carrying the number has its advice list loaded, and every advice that has
            // a SPIR costs two more lookups for the SPIR and its owner role.
            SparePartList allSparesPartsWithSameAdvArtNo = sparePartData.GetAllSparePartsWithThisArtNo(AdvArtNo);

            SparePartList spareParts = new SparePartList();

            Spir SPIR;
            bool SpirNotInCurrProject = false;

            SpareAdviceList SpirAdviceList;

            foreach (Sparepart singleSparePart in allSparesPartsWithSameAdvArtNo)
            {
                SpirAdviceList = spareAdviceData.GetFullSpareAdviceList(singleSparePart.SparepartID);
                foreach (SpareAdvice spareAdvice in SpirAdviceList)
                {
                    // A SpirID of 0 means the advice is not tied to any SPIR, so it is not
                    // checked.
                    if (spareAdvice.SpirID != 0)
                    {
                        SPIR = null;
                        SPIR = Spir_Bus.getFullSpir(spareAdvice.SpirID);
                        SPIR.RoleDescr = BaseTable_Bus.getUserDescr(SPIR.ProjectCode, SPIR.UserCode, SPIR.SpirID, false);

                        if (projectcode != SPIR.ProjectCode)
                        {
                            SpirNotInCurrProject = true;
                        }

                        // One SPIR with an owner role other than E, S or R ends the whole call
                        // with null, not just the current part, because the matched group would
                        // otherwise change only in part.
                        if (SPIR.RoleDescr == string.Empty || !(SPIR.RoleDescr.Substring(2, 1) == "E" || SPIR.RoleDescr.Substring(2, 1) == "S" || SPIR.RoleDescr.Substring(2, 1) == "R"))
                        {
                            string strMessageNoAccess = "The selected part is merged with a part in SPIR '" + SPIR.PurchaseOrder + " - " + SPIR.SpirDescrip + "', which is not owned by an EPC Contractor, Standardiser or Review Specialist." + Environment.NewLine + "Please move the SPIR to a Standardiser to be able to change the SAP MM Article Number.";

                            DecisionEventArgs messageArgs = new DecisionEventArgs("Match SAP MM Article Number", strMessageNoAccess, DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(messageArgs);
                            return null;
                        }
                    }
                }

                // The flag is set by any advice of this part that lies outside the project; every
                // SPIR of the part is listed in the message, including the ones inside the
                // project.
                if (SpirNotInCurrProject)
                {
                    string strMessage = "The sparepart '" + singleSparePart.SpareDescr + "' in the following SPIR(s) could not be changed, since one or more SPIRs are located in other projects:" + Environment.NewLine;

                    foreach (SpareAdvice spareAdvice in SpirAdviceList)
                    {
                        if (spareAdvice.SpirID != 0)
                        {
                            SPIR = null;
                            SPIR = Spir_Bus.getFullSpir(spareAdvice.SpirID);

                            strMessage += "SPIR: " + SPIR.PurchaseOrder + " - " + SPIR.SpirDescrip + Environment.NewLine;
                        }
                    }
                    DecisionEventArgs messageArgs = new DecisionEventArgs("Match SAP MM Article Number", strMessage, DecisionEventArgs.CYButtons.OK);

                    RaiseDecisionEvent(messageArgs);
                    // The flag is declared outside the loop, so it is cleared here; otherwise
                    // every later part would be skipped as well.
                    SpirNotInCurrProject = false;
                }
                else
                {
                    spareParts.Add(singleSparePart);
                }
            }

            // An empty result is turned into null, so callers tell "nothing to change" from
            // "refused" only by the notices that were raised.
            if (spareParts.Count == 0)
            {
                return null;
            }

            return spareParts;
        }

        /// <summary>
        /// Passes back a collection of spare parts, whose status needs to be changed (north/south).
        /// the affected spare parts do not contain spareparts that are in the same spirs as the considered spare part
        /// </summary>
        public SparePartList GetAllMergedSparePartsForUndoSapMatch(string AdvArtNo, string projectcode)
        {
            // Same filtering as GetAllMergedSpareParts, except that owner roles are not checked,
            // so only parts with advices in other projects are left out, and the notice has a
            // different title.
            if (sparepart_bus.GetDuplicateAdvArtNoList_Full(projectcode).Count != 0)
            {
                //If a parts exists with the same article number (but different descriptions)
                //Don't allow to change the match state
                if (!IsDuplicateArtNoMessageAlreadyShowed)
                {
                    string strMessage = "Duplicate article numbers that are not merged are found in the database!" + Environment.NewLine + "Please go to the advice screen to change or merge these article numbers.";
                    DecisionEventArgs yesNoArgs = new DecisionEventArgs("Article Number Verification", strMessage, DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(yesNoArgs);
                    IsDuplicateArtNoMessageAlreadyShowed = true;
                }

                return null;
            }

            SparePartList allSparePartsWithSameAdvArtNo = sparePartData.GetAllSparePartsWithThisArtNo(AdvArtNo);

            SparePartList spareParts = new SparePartList();

            Spir SPIR;
            bool SpirNotInCurrProject = false;

            SpareAdviceList SpirAdviceList;
            foreach (Sparepart singleSparePart in allSparePartsWithSameAdvArtNo)
            {
                SpirAdviceList = spareAdviceData.GetFullSpareAdviceList(singleSparePart.SparepartID);
                foreach (SpareAdvice spareAdvice in SpirAdviceList)
                {
                    if (spareAdvice.SpirID != 0)
                    {
                        SPIR = null;
                        SPIR = Spir_Bus.getFullSpir(spareAdvice.SpirID);

                        // Only the project code decides here; getUserDescr is never called, so
                        // RoleDescr is not loaded on these SPIRs.
                        if (projectcode != SPIR.ProjectCode)
                        {
                            SpirNotInCurrProject = true;
                        }
                    }
                }

                if (SpirNotInCurrProject)
                {
                    string strMessage = "The status of sparepart '" + singleSparePart.SpareDescr + "' in the following SPIR(s) could not be changed, since one or more SPIRs are located in other projects:" + Environment.NewLine;

                    foreach (SpareAdvice spareAdvice in SpirAdviceList)
                    {
                        if (spareAdvice.SpirID != 0)
                        {
                            SPIR = null;
                            SPIR = Spir_Bus.getFullSpir(spareAdvice.SpirID);

                            strMessage += "SPIR: " + SPIR.PurchaseOrder + " - " + SPIR.SpirDescrip + Environment.NewLine;
                        }
                    }

                    DecisionEventArgs messageArgs = new DecisionEventArgs("No Match SAP MM Article Number", strMessage, DecisionEventArgs.CYButtons.OK);
                    RaiseDecisionEvent(messageArgs);
                    SpirNotInCurrProject = false;
                }
                else
                {
                    spareParts.Add(singleSparePart);
                }
            }

            if (spareParts.Count == 0)
            {
                return null;
            }

            return spareParts;
        }

        /// <summary>
        /// Gets the advice information of a particular sparepart (sparepart ID)
        /// within a particular SPIR
        /// </summary>
        public DataTable GetAdviceInformationPerSpir(int SparepartID, string AdvArtNo, Int32 SpirId)
        {
            // Returns the table from GetAdviceInformationSupplier for this part and SPIR as it is;
            // the key loop below leaves its rows untouched.
            DataTable dtMergedParts = new DataTable();

            Dictionary<string, string> uniqueK = new Dictionary<string, string>();
            string K = string.Empty;

            //Search for articles that are merged with this part, based on the old system (with hidden ArticleNumbers)
            dtMergedParts = spData.GetAdviceInformationSupplier(SparepartID, SpirId);

            foreach (DataRow drMerged in dtMergedParts.Rows)
            {
                K = drMerged["SpirID"] + drMerged["SPIREQUIPID"].ToString() + drMerged["SparePartID"];
                if (!uniqueK.ContainsKey(K))
                {
                    uniqueK.Add(K, K);
                }
            }

            return dtMergedParts;
        }

        /// <summary>
        /// Gets all adviceInformation available for
        /// a sparepart identified by a particular
        /// sparepart ID and article number
        /// </summary>
        public DataTable GetAdviceInformation2(int SparepartID, string AdvArtNo)
        {
            // Combines the rows of the old and the new merge lookups across all scopes, in the
            // same way as GetAdviceInformationScopeSpecific. Old rows are all kept, and a new row
            // is appended only when its SPIR, equipment and part key is new.
            // GetTotalSparePartsInDatabase sums over this result.
            DataTable dtMergedParts = new DataTable();
            DataTable dtMergedPartsNew = new DataTable();
            Dictionary<string, string> uniqueK = new Dictionary<string, string>();
            string K = string.Empty;

            //Search for articles that are merged with this part, based on the old system (with hidden ArticleNumbers)
            dtMergedParts = spData.GetAdviceInformation_OldMergedParts2(SparepartID);
            //Search for articles that are merged with this part, based on the new system (with unique ArticleNumbers)
            dtMergedPartsNew = spData.GetAdviceInformation_NewMergedParts2(AdvArtNo);


            foreach (DataRow drMerged in dtMergedParts.Rows)
            {
                K = drMerged["SpirID"] + drMerged["SPIREQUIPID"].ToString() + drMerged["SparePartID"];
                if (!uniqueK.ContainsKey(K))
                {
                    uniqueK.Add(K, K);
                }
            }
            //add the new list to the old list
            foreach (DataRow drMerged in dtMergedPartsNew.Rows)
            {
                // The key concatenates SpirID, SPIREQUIPID and SparePartID with no separator, the
                // same format as in GetAdviceInformationScopeSpecific.
                K = drMerged["SpirID"] + drMerged["SPIREQUIPID"].ToString() + drMerged["SparePartID"];
                if (!uniqueK.ContainsKey(K))
                {
                    dtMergedParts.ImportRow(drMerged);
                    uniqueK.Add(K, K);
                }
            }

            return dtMergedParts;
        }



        /// <summary>
        /// Gets the number of spareparts that are matched with the passed along SparePart object
        /// </summary>
        public int GetMatchSpares2(SP sparePart)
        {
            // Returns one plus the number of other parts matched with this one. The query must
            // contain a row of this part whose SupplSpirID is 0, so when it is missing the part's
            // supplier record is copied with SupplSPIRID 0 and saved as new, and the query runs
            // again until that row appears. Calling this method can therefore write to the
            // database.
            DataTable dt4MergedAdvice = new DataTable();
            dt4MergedAdvice = spData.GetMatchedSparePartsScopeSpecific(sparePart);
            bool blnOmitOrder = true;
            int i = 0;

            // Only the first pass saves the copied supplier record; later passes only query again,
            // and the counter stops the loop after 1,000,000,000 passes.
            while (dt4MergedAdvice.Select("SupplSpirID = " + 0 + " AND SparePartID = " + sparePart.SpareParts.SparepartID).Length == 0)
            {
                // The record is reloaded from the database by its SpareSupplID, so fields edited
                // on sparePart but not yet saved do not go into the copy.
                if (blnOmitOrder)
                {
                    SpareSupplier spareSuppl;
                    //make new sparesupplierorder(Tijdelijk)
                    spareSuppl = sparePart.SpareSupplier;
                    spareSuppl = spareSupplierData.getFullSpareSuppl(spareSuppl.SpareSupplID);
                    spareSuppl.SupplSPIRID = 0;
                    spareSuppl.IsNew = blnOmitOrder;
                    spareSupplierData.SaveSpareSupplier(spareSuppl, false);
                }
                dt4MergedAdvice = spData.GetMatchedSparePartsScopeSpecific(sparePart);
                blnOmitOrder = false;
                i = i + 1;
                if (i == 1000000000) break;
            }

            int MatchNum = 1;
            // Counts rows with SupplSpirID 0 that belong to other parts; for example three such
            // rows give 1 + 3 = 4. GetIconColor reads any result above 1 as matched.
            DataRow[] drMergedParts = dt4MergedAdvice.Select("SupplSpirID = " + 0 + " AND SparePartID <> " + sparePart.SpareParts.SparepartID);
            DataRow dr;
            for (int j = 0; j < drMergedParts.Length; j++)
            {
                dr = drMergedParts[j];
                MatchNum += 1;
            }
            return MatchNum;
        }

        /// <summary>
        /// Gets all spareparts that are matched with the passed along SparePart object
        /// </summary>
        public DataTable GetMatchSpares(SP sparePart, long? regionCode)
        {
            // Builds the display table of parts matched with this one. It makes sure this part has
            // a row with SupplSpirID 0, the same way GetMatchSpares2 does, and copies every such
            // row. It then gathers EPCArtNo values from matching EPC numbers and from parts
            // sharing the article number, adds project, purchase order, quantity, SPIR and date
            // columns from GetSpirSpareInfo, and masks values from other regions with "**".
            DataTable dt4MergedAdvice = new DataTable();
            dt4MergedAdvice = spData.GetMatchedSparePartsScopeSpecific(sparePart);
            DataTable dt4NewMergedAdvice = new DataTable();
            dt4NewMergedAdvice = dt4MergedAdvice.Clone();
            bool blnOmitOrder = true;

            bool blnDifferentRegion = false;
            bool blnCommentExists = false;
            int i = 0;
            // Same query-and-save loop as in GetMatchSpares2, so this method can write a supplier
            // record too.
            while (dt4MergedAdvice.Select("SupplSpirID = " + 0 + " AND SparePartID = " + sparePart.SpareParts.SparepartID).Length == 0)
            {
                if (blnOmitOrder)
                {
                    SpareSupplier spareSuppl;
                    //make new sparesupplierorder(Tijdelijk)
                    spareSuppl = sparePart.SpareSupplier;
                    spareSuppl = spareSupplierData.getFullSpareSuppl(spareSuppl.SpareSupplID);
                    spareSuppl.SupplSPIRID = 0;
                    spareSuppl.IsNew = blnOmitOrder;
                    spareSupplierData.SaveSpareSupplier(spareSuppl, false);
                }
                dt4MergedAdvice = spData.GetMatchedSparePartsScopeSpecific(sparePart);
                blnOmitOrder = false;
                i = i + 1;
                if (i == 1000000000) break;
            }
            //add the backup parts(wich does no masch in current version of spirl)
            foreach (DataRow dr in dt4MergedAdvice.Select("SupplSpirID = " + 0))
            {
                // Only rows with SupplSpirID 0 are copied, so the result holds at most one row per
                // supplier record of that kind; rows tied to a SPIR stay out.
                dt4NewMergedAdvice.ImportRow(dr);
            }

            DataRow[] drs;
            DataTable dtr;
            DataRow drtr;
            //Deal with the EPCArtNos
            if (sparePart.SpareSupplier.EPCArtNo != string.Empty)
            {
                // Single quotes are doubled so the EPC number is a valid string literal inside the
                // Select filter expression.
                foreach (DataRow dr in dt4MergedAdvice.Select("EPCArtNo = '" + sparePart.SpareSupplier.EPCArtNo.ToString().Replace("'", "''") + "'"))
                {
                    //find back in dt4NewMergedAdvice
                    drs = dt4NewMergedAdvice.Select("SparePartID =" + dr["SparePartID"] + " AND SupplSpirID =" + 0);
                    // Exactly one target row is updated in place; otherwise the part's full record
                    // is loaded and added as a new row, but only when it gets a new EPC number, so
                    // a record already holding this number is not added.
                    if (drs.Length == 1)
                    {
                        foreach (DataRow drn in drs)
                        {
                            Console.WriteLine("1 : " + drn["SupplSpirID"]);
                            if (string.IsNullOrEmpty(drn["EPCArtNo"].ToString()))
                            {
                                drn["EPCArtNo"] = dr["EPCArtNo"].ToString();
                            }
                            else
                            {
                                // Numbers are joined with " ; "; for example "A1 ; B2" plus "C3"
                                // becomes "A1 ; B2 ; C3", while adding "B2" again changes nothing,
                                // because each piece is trimmed before comparing.
                                if (!isEPCArtNOAlreadyInStringArray(dr, drn["EPCArtNo"].ToString().Split(';')))
                                {
                                    drn["EPCArtNo"] = drn["EPCArtNo"].ToString() + " ; " + dr["EPCArtNo"].ToString();
                                }
                            }
                        }

                    }
                    else
                    {
                        // The cast (int) needs SparePartID to be stored as Int32 in the row, or it
                        // throws.
                        dtr = spData.GetFullInfo((int)dr["SparePartID"]);
                        if (dtr.Rows.Count == 1)
                        {
                            drtr = dtr.Rows[0];
                            Console.WriteLine("2 : " + drtr["SupplSpirID"]);
                            if (string.IsNullOrEmpty(drtr["EPCArtNo"].ToString()))
                            {
                                drtr["EPCArtNo"] = dr["EPCArtNo"].ToString();
                                dt4NewMergedAdvice.ImportRow(drtr);
                            }
                            else
                            {
                                if (!isEPCArtNOAlreadyInStringArray(dr, drtr["EPCArtNo"].ToString().Split(';')))
                                {
                                    drtr["EPCArtNo"] = drtr["EPCArtNo"].ToString() + " ; " + dr["EPCArtNo"].ToString();
                                    dt4NewMergedAdvice.ImportRow(drtr);
                                }
                            }
                        }
                    }
                }
            }

            // Every part sharing this article number whose EPCArtNo is not empty adds that number
            // to each result row with the same ADVArtNo, using the same join-and-skip rule.
            DataTable withSameAdvArtNo = spData.getAllSparePartsWithSameArticleNumber(sparePart);
            foreach (DataRow drSap in withSameAdvArtNo.Rows)
            {
                DataRow[] drsAdvArtNo;
                if (!string.IsNullOrEmpty(drSap["EPCArtNo"].ToString()))
                {
                    drsAdvArtNo = dt4NewMergedAdvice.Select("ADVArtNo = '" + sparePart.SpareParts.AdvArtNo.ToString().Replace("'", "''") + "'");
                    foreach (DataRow drAdvArtNo in drsAdvArtNo)
                    {
                        if (string.IsNullOrEmpty(drAdvArtNo["EPCArtNo"].ToString()))
                        {
                            drAdvArtNo["EPCArtNo"] = drSap["EPCArtNo"].ToString();
                        }
                        else
                        {
                            if (!isEPCArtNOAlreadyInStringArray(drSap, drAdvArtNo["EPCArtNo"].ToString().Split(';')))
                            {
                                drAdvArtNo["EPCArtNo"] = drAdvArtNo["EPCArtNo"].ToString() + " ; " + drSap["EPCArtNo"].ToString();
                            }
                        }
                    }

                }
            }

            // The display columns are added after all rows are copied, so they start empty and are
            // filled in the loop below.
            dt4NewMergedAdvice.Columns.Add("Projectname");
            dt4NewMergedAdvice.Columns.Add("PurchaseOrder");
            dt4NewMergedAdvice.Columns.Add("OrderQnty");
            dt4NewMergedAdvice.Columns.Add("SpirID");
            dt4NewMergedAdvice.Columns.Add("SubmitDateSuppl", typeof(DateTime));

            // MinimalStock is renamed and a string column of the same name is added, so the loop
            // can store "**" where the original column may not hold text; the renamed column is
            // removed at the end.
            dt4NewMergedAdvice.Columns["MinimalStock"].ColumnName = "tempMinimalStock";
            dt4NewMergedAdvice.Columns.Add("MinimalStock");
            dt4NewMergedAdvice.Columns["MinimalStock"].DataType = Type.GetType("System.String");

            DataTable dtSpirSpareInfo = new DataTable();
            for (int j = 0; j < dt4NewMergedAdvice.Rows.Count; j++)
            {
                blnDifferentRegion = false;
                blnCommentExists = false;

                dtSpirSpareInfo = null;
                // GetSpirSpareInfo returns one row per SPIR entry of the part; their values are
                // joined into the comma-separated display strings below.
                dtSpirSpareInfo = spData.GetSpirSpareInfo(Convert.ToInt64(dt4NewMergedAdvice.Rows[j]["SparePartID"]));

                if (dtSpirSpareInfo.Rows.Count != 0)
                {
                    string PARTSPROJECTNAME = string.Empty;
                    string PARTSPURCHASEORDER = string.Empty;
                    string PARTSORDERQNTY = string.Empty;
                    // The submit date starts at the current time and keeps the earliest date
                    // found, so a part without dates shows the current time.
                    DateTime PARTSSUBMITDATESUPPL = DateTime.Now;

                    foreach (DataRow drSpirSpare in dtSpirSpareInfo.Rows)
                    {
                        PARTSPROJECTNAME = PARTSPROJECTNAME + drSpirSpare["Projectname"].ToString() + ", ";
                        PARTSPURCHASEORDER = PARTSPURCHASEORDER + drSpirSpare["PurchaseOrder"].ToString() + ", ";
                        try
                        {
                            // A null regionCode makes the lifted comparison true, so every SPIR
                            // counts as another region. A conversion error, such as a DBNull
                            // region, is swallowed and keeps the previous SPIR's flag.
                            if (Convert.ToInt32(drSpirSpare["RegionCode"]) != regionCode)
                            {
                                blnDifferentRegion = true;
                                blnCommentExists = true;
                            }
                            else
                            {
                                blnDifferentRegion = false;
                            }
                        }
                        catch { }
                        // Order quantities from other regions are replaced by "**" and an empty
                        // quantity gives an empty slot, so positions in the list stay aligned with
                        // the project and purchase-order lists.
                        if (blnDifferentRegion)
                        {
                            PARTSORDERQNTY += "**, ";
                        }
                        else
                        {
                            if (drSpirSpare["OrderQnty"].ToString() != string.Empty)
                            {
                                PARTSORDERQNTY = PARTSORDERQNTY + drSpirSpare["OrderQnty"].ToString() + ", ";
                            }
                            else
                            {
                                PARTSORDERQNTY += ", ";
                            }
                        }
                        if (drSpirSpare["SubmitDateSuppl"].ToString() != string.Empty && PARTSSUBMITDATESUPPL > Convert.ToDateTime(drSpirSpare["SubmitDateSuppl"]))
                        {
                            PARTSSUBMITDATESUPPL = Convert.ToDateTime(drSpirSpare["SubmitDateSuppl"]);
                        }
                    }
                    // Each piece ends with ", ", so the last two characters are cut off; for
                    // example "P1, P2, " becomes "P1, P2".
                    if (PARTSPROJECTNAME.Length > 1)
                    {
                        dt4NewMergedAdvice.Rows[j]["Projectname"] = PARTSPROJECTNAME.Substring(0, PARTSPROJECTNAME.Length - 2);
                    }
                    else
                    {
                        dt4NewMergedAdvice.Rows[j]["Projectname"] = string.Empty;
                    }
                    if (PARTSPURCHASEORDER.Length > 1)
                    {
                        dt4NewMergedAdvice.Rows[j]["PurchaseOrder"] = PARTSPURCHASEORDER.Substring(0, PARTSPURCHASEORDER.Length - 2);
                    }
                    else
                    {
                        dt4NewMergedAdvice.Rows[j]["PurchaseOrder"] = string.Empty;
                    }
                    if (PARTSORDERQNTY.Length > 1)
                    {
                        dt4NewMergedAdvice.Rows[j]["OrderQnty"] = PARTSORDERQNTY.Substring(0, PARTSORDERQNTY.Length - 2);
                    }
                    else
                    {
                        dt4NewMergedAdvice.Rows[j]["OrderQnty"] = string.Empty;
                    }
                    // Only the first SPIR of the part is stored in SpirID, even when several are
                    // listed.
                    dt4NewMergedAdvice.Rows[j]["SpirID"] = Convert.ToInt64(dtSpirSpareInfo.Rows[0]["SpirID"]);
                    dt4NewMergedAdvice.Rows[j]["SubmitDateSuppl"] = PARTSSUBMITDATESUPPL;
                }
                else
                {
                    dt4NewMergedAdvice.Rows[j]["Projectname"] = string.Empty;
                    dt4NewMergedAdvice.Rows[j]["PurchaseOrder"] = string.Empty;
                    dt4NewMergedAdvice.Rows[j]["OrderQnty"] = string.Empty;
                    dt4NewMergedAdvice.Rows[j]["SpirID"] = 0;
                    dt4NewMergedAdvice.Rows[j]["SubmitDateSuppl"] = DateTime.Now;
                }

                // blnCommentExists stays true once any SPIR of the row is in another region, so a
                // single foreign SPIR masks the whole minimal-stock value.
                if (blnCommentExists)
                {
                    dt4NewMergedAdvice.Rows[j]["MinimalStock"] = "**";
                }
                else
                {
                    dt4NewMergedAdvice.Rows[j]["MinimalStock"] = dt4NewMergedAdvice.Rows[j]["tempMinimalStock"].ToString();
                }
            }
            dt4NewMergedAdvice.Columns.Remove("tempMinimalStock");

            return dt4NewMergedAdvice;
        }

        /// <summary>
        /// Compares the row's EPCArtNo with each piece after trimming both sides, so "A1 " matches
        /// " A1"; the comparison is ordinal and case-sensitive.
        /// </summary>
        private bool isEPCArtNOAlreadyInStringArray(DataRow row4, string[] stringArray)
        {
            foreach (string test in stringArray)
            {
                if (test.Trim().Equals(row4["EPCArtNo"].ToString().Trim()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets all spareparts that have duplicate article numbers
        /// </summary>
        public DataTable GetDoubleArtNos(long? RegionCode, string projectCode)
        {
            // The first progress event has no maximum yet; both loops below later report Status1
            // against Statusmax1.
            ProgressEventArgs progressArgs = new ProgressEventArgs(string.Empty, "Collecting duplicate Article Numbers", string.Empty, 0, 0, 0, 0, false);

            RaiseProgressEvent(progressArgs);


            SparePartList spareParts = new SparePartList();

            DataTable dt4DoubleArtNos = new DataTable();
            bool blnFirstCall = false;
            bool blnDifferentRegion = false;

            // This list comes from sparePartData directly, while the guards in the other methods
            // query it through sparepart_bus.
            spareParts = sparePartData.GetDuplicateAdvArtNoList_Full(projectCode);

            DataRow drAdvArtNo;
            DataTable dtAdvArtNo = new DataTable();

            Dictionary<string, string> dicMergedParts = new Dictionary<string, string>();
            Dictionary<string, string> dicMergedParts2 = new Dictionary<string, string>();

            int currentStep = 0;
            foreach (Sparepart sparepart in spareParts)
            {
                dtAdvArtNo = spData.GetFullInfo(sparepart.SparepartID);
                if (dtAdvArtNo.Rows.Count != 0)
                {
                    // only first row is relevant since all spare parts with the same article number are identical
                    drAdvArtNo = dtAdvArtNo.Rows[0];
                    // The result table takes its schema from the first non-empty GetFullInfo
                    // result; when no part returns rows it stays a table without columns, and the
                    // column edits below run on that.
                    if (blnFirstCall == false)
                    {
                        blnFirstCall = true;
                        dt4DoubleArtNos = dtAdvArtNo.Clone();
                    }
                    // A merged number is shown once: only its first part adds a row, and every
                    // part is recorded with its number so the second pass can gather the SPIRs of
                    // the whole group.
                    if (drAdvArtNo["Merged"].ToString().ToLower() == "true")
                    {
                        if (!dicMergedParts.ContainsValue(drAdvArtNo["AdvArtNo"].ToString()))
                        {
                            dt4DoubleArtNos.ImportRow(drAdvArtNo);
                        }
                        dicMergedParts.Add(drAdvArtNo["SparePartID"].ToString(), drAdvArtNo["AdvArtNo"].ToString());
                    }
                    else
                    {
                        dt4DoubleArtNos.ImportRow(drAdvArtNo);
                    }
                }
                currentStep++;
                progressArgs.Marque = false;
                progressArgs.Status1 = currentStep;
                // The first pass reports against a maximum of twice the part count; the second
                // pass recomputes the maximum as parts plus rows. For example, 10 parts and 6 rows
                // finish at step 16 of 16.
                progressArgs.Statusmax1 = spareParts.Count * 2;

                RaiseProgressEvent(progressArgs);
            }

            dt4DoubleArtNos.Columns.Add("Projectname");
            dt4DoubleArtNos.Columns.Add("PurchaseOrder");
            dt4DoubleArtNos.Columns.Add("OrderQnty");
            dt4DoubleArtNos.Columns.Add("SpirID");
            dt4DoubleArtNos.Columns.Add("SubmitDateSuppl", typeof(DateTime));
            dt4DoubleArtNos.Columns.Add("Count");
            dt4DoubleArtNos.Columns.Add("Warning");
            dt4DoubleArtNos.Columns.Add("Editable");

            if (!dt4DoubleArtNos.Columns.Contains("MinimalStock"))
            {
                dt4DoubleArtNos.Columns.Add("MinimalStock");
            }
            // MinimalStock is added first when the schema lacks it, so the rename to
            // tempMinimalStock and the string copy below always have a column to work on.
            dt4DoubleArtNos.Columns["MinimalStock"].ColumnName = "tempMinimalStock";
            dt4DoubleArtNos.Columns.Add("MinimalStock");
            dt4DoubleArtNos.Columns["MinimalStock"].DataType = Type.GetType("System.String");
            DataTable dtSpirSpareInfo = new DataTable();
            for (int i = 0; i < dt4DoubleArtNos.Rows.Count; i++)
            {
                blnDifferentRegion = false;

                dtSpirSpareInfo = spData.GetSpirSpareInfo(Convert.ToInt64(dt4DoubleArtNos.Rows[i]["SparePartID"]));
                // Rows start editable; a merged number, or any SPIR in another project, turns this
                // off later.
                dt4DoubleArtNos.Rows[i]["Editable"] = "true";

                // For a merged number the SPIR entries of the other parts in its group are added,
                // so the row's lists and Count cover the whole group.
                if (dt4DoubleArtNos.Rows[i]["Merged"].ToString().ToLower() == "true")
                {
                    dt4DoubleArtNos.Rows[i]["Editable"] = "false";

                    if (dicMergedParts.ContainsValue(dt4DoubleArtNos.Rows[i]["AdvArtNo"].ToString()))
                    {
                        foreach (KeyValuePair<string, string> item in dicMergedParts)
                        {
                            if (item.Value == dt4DoubleArtNos.Rows[i]["AdvArtNo"].ToString() && item.Key != dt4DoubleArtNos.Rows[i]["SparePartID"].ToString())
                            {
                                foreach (DataRow drSpirSpareInfo in spData.GetSpirSpareInfo(Convert.ToInt64(item.Key)).Rows)
                                {
                                    dtSpirSpareInfo.ImportRow(drSpirSpareInfo);
                                }
                            }
                        }
                    }
                }

                // Count is the number of SPIR entries gathered for the row, including those pulled
                // in from merged parts.
                dt4DoubleArtNos.Rows[i]["Count"] = dtSpirSpareInfo.Rows.Count.ToString();
                if (dtSpirSpareInfo.Rows.Count != 0)
                {
                    string PARTSADVARTNO = string.Empty;
                    string PARTSPROJECTNAME = string.Empty;
                    string PARTSPURCHASEORDER = string.Empty;
                    string PARTSORDERQNTY = string.Empty;
                    string PARTSMINIMALSTOCK = string.Empty;
                    DateTime PARTSSUBMITDATESUPPL = DateTime.Now;

                    foreach (DataRow drSpirSpare in dtSpirSpareInfo.Rows)
                    {
                        // The key joins the article number with the SPIR ID; meeting the same pair
                        // twice, even across different rows, marks the row with "Warning", which
                        // signals one number used twice within a SPIR.
                        PARTSADVARTNO = dt4DoubleArtNos.Rows[i]["AdvArtNo"].ToString() + drSpirSpare["SpirID"].ToString();
                        if (dicMergedParts2.ContainsKey(PARTSADVARTNO))
                        {
                            dt4DoubleArtNos.Rows[i]["Warning"] = "Warning";
                        }
                        else
                        {
                            dicMergedParts2.Add(PARTSADVARTNO, PARTSADVARTNO);
                        }

                        PARTSPROJECTNAME = PARTSPROJECTNAME + drSpirSpare["Projectname"].ToString() + ", ";
                        PARTSPURCHASEORDER = PARTSPURCHASEORDER + drSpirSpare["PurchaseOrder"].ToString() + ", ";

                        // One SPIR outside the given project makes the whole row read-only.
                        if (drSpirSpare["ProjectCode"].ToString() != projectCode)
                        {
                            dt4DoubleArtNos.Rows[i]["Editable"] = "false";
                        }

                        try
                        {
                            // blnDifferentRegion is reset for each row, but within a row a failed
                            // conversion keeps the previous SPIR's result, and a null RegionCode
                            // counts every SPIR as another region.
                            if (Convert.ToInt32(drSpirSpare["RegionCode"]) != RegionCode)
                            {
                                blnDifferentRegion = true;
                            }
                            else
                            {
                                blnDifferentRegion = false;
                            }
                        }
                        catch { }
                        // Quantity and minimal stock get "**" for other regions; for this region
                        // the row's own tempMinimalStock is repeated once for each SPIR entry.
                        if (blnDifferentRegion)
                        {
                            PARTSORDERQNTY += "**, ";
                            PARTSMINIMALSTOCK += "**, ";
                        }
                        else
                        {
                            if (drSpirSpare["OrderQnty"].ToString() != string.Empty)
                            {
                                PARTSORDERQNTY = PARTSORDERQNTY + drSpirSpare["OrderQnty"].ToString() + ", ";
                            }
                            else
                            {
                                PARTSORDERQNTY += ", ";
                            }
                            if (dt4DoubleArtNos.Rows[i]["tempMinimalStock"].ToString().Trim() != string.Empty)
                            {
                                PARTSMINIMALSTOCK = PARTSMINIMALSTOCK + dt4DoubleArtNos.Rows[i]["tempMinimalStock"].ToString() + ", ";
                            }
                            else
                            {
                                PARTSMINIMALSTOCK += ", ";
                            }
                        }
                        if (drSpirSpare["SubmitDateSuppl"].ToString() != string.Empty && PARTSSUBMITDATESUPPL > Convert.ToDateTime(drSpirSpare["SubmitDateSuppl"]))
                        {
                            PARTSSUBMITDATESUPPL = Convert.ToDateTime(drSpirSpare["SubmitDateSuppl"]);
                        }
                    }
                    if (PARTSPROJECTNAME.Length > 1)
                    {
                        dt4DoubleArtNos.Rows[i]["Projectname"] = PARTSPROJECTNAME.Substring(0, PARTSPROJECTNAME.Length - 2);
                    }
                    else
                    {
                        dt4DoubleArtNos.Rows[i]["Projectname"] = string.Empty;
                    }
                    if (PARTSPURCHASEORDER.Length > 1)
                    {
                        dt4DoubleArtNos.Rows[i]["PurchaseOrder"] = PARTSPURCHASEORDER.Substring(0, PARTSPURCHASEORDER.Length - 2);
                    }
                    else
                    {
                        dt4DoubleArtNos.Rows[i]["PurchaseOrder"] = string.Empty;
                    }
                    if (PARTSORDERQNTY.Length > 1)
                    {
                        dt4DoubleArtNos.Rows[i]["OrderQnty"] = PARTSORDERQNTY.Substring(0, PARTSORDERQNTY.Length - 2);
                    }
                    else
                    {
                        dt4DoubleArtNos.Rows[i]["OrderQnty"] = string.Empty;
                    }
                    if (PARTSMINIMALSTOCK.Length > 1)
                    {
                        dt4DoubleArtNos.Rows[i]["MinimalStock"] = PARTSMINIMALSTOCK;
                    }
                    else
                    {
                        dt4DoubleArtNos.Rows[i]["MinimalStock"] = string.Empty;
                    }
                    dt4DoubleArtNos.Rows[i]["SpirID"] = Convert.ToInt64(dtSpirSpareInfo.Rows[0]["SpirID"]);
                    dt4DoubleArtNos.Rows[i]["SubmitDateSuppl"] = PARTSSUBMITDATESUPPL;
                }
                else
                {
                    dt4DoubleArtNos.Rows[i]["Projectname"] = string.Empty;
                    dt4DoubleArtNos.Rows[i]["PurchaseOrder"] = string.Empty;
                    dt4DoubleArtNos.Rows[i]["OrderQnty"] = string.Empty;
                    dt4DoubleArtNos.Rows[i]["MinimalStock"] = string.Empty;
                    dt4DoubleArtNos.Rows[i]["SpirID"] = 0;
                    dt4DoubleArtNos.Rows[i]["SubmitDateSuppl"] = DateTime.Now;
                }
                currentStep++;
                progressArgs.Marque = false;
                progressArgs.Status1 = currentStep;
                // The maximum is recomputed on every step from the fixed part count plus the
                // number of rows in the result.
                progressArgs.Statusmax1 = spareParts.Count + dt4DoubleArtNos.Rows.Count;

                RaiseProgressEvent(progressArgs);
            }

            dt4DoubleArtNos.Columns.Remove("tempMinimalStock");

            return dt4DoubleArtNos;
        }

        /// <summary>
        /// Gets the total number of spareparts in an equipment
        /// </summary>
        public long GetTotalSpareParts(Int64 NumberOfSpares, double EquipID)
        {
            //find the start of the tree
            DataTable dt4ParentID = spData.GetParentID(EquipID);
            // The equipment chain is walked upward: each level multiplies the count by its
            // NumberUnits until a row is its own parent, and that root's units are applied too.
            // For example, 2 spares on equipment with 3 units, under a root with 4 units, gives 2
            // × 3 × 4 = 24. A missing first lookup returns 0.
            if (dt4ParentID == null || dt4ParentID.Rows.Count == 0)
            {
                return 0;
            }
            // A row whose ParentEquip equals its own SPIREQUIPID is the top of the tree, which
            // ends the walk.
            while (Convert.ToDouble(dt4ParentID.Rows[0]["ParentEquip"]) !=
                    Convert.ToDouble(dt4ParentID.Rows[0]["SPIREQUIPID"]))
            {
                NumberOfSpares = NumberOfSpares * Convert.ToInt64(dt4ParentID.Rows[0]["NumberUnits"]);
                dt4ParentID = spData.GetParentID(Convert.ToDouble(dt4ParentID.Rows[0]["ParentEquip"]));
            }
            NumberOfSpares = NumberOfSpares * Convert.ToInt64(dt4ParentID.Rows[0]["NumberUnits"]);
            return NumberOfSpares;
        }

        /// <summary>
        /// Gets the total number of spareparts in a spir
        /// </summary>
        public long GetTotalSparePartsInSpir(int SpirID, int SparePartID)
        {
            // Each spare-SPIR-equipment row adds its NoPartsEquip multiplied through that
            // equipment's parent chain, so the same part on two equipment items is counted on
            // both.
            DataTable dt4SpareSpirEquip = spareSpirEquipData.GetSpareSpirEquipList(SpirID, SparePartID);

            long TotalCount = 0;
            foreach (DataRow drSpareSpirEquip in dt4SpareSpirEquip.Rows)
            {
                TotalCount = TotalCount + GetTotalSpareParts(Convert.ToInt64(drSpareSpirEquip["NoPartsEquip"]), Convert.ToDouble(drSpareSpirEquip["SpirEquipId"]));
            }
            return TotalCount;
        }

        /// <summary>
        /// Gets the total number of spareparts in the database
        /// </summary>
        public long GetTotalSparePartsInDatabase(int SparepartID, string AdvArtNo)
        {
            // Sums the multiplied quantities over every row returned by GetAdviceInformation2; any
            // exception during lookup or conversion makes the method return 1 instead of a partial
            // total.
            try
            {

                long TotalCount = 0;
                DataTable dt4SpareSpirEquip = new DataTable();
                dt4SpareSpirEquip = GetAdviceInformation2(SparepartID, AdvArtNo);
                for (int i = 0; i < dt4SpareSpirEquip.Rows.Count; i++)
                {
                    TotalCount = TotalCount + GetTotalSpareParts(Convert.ToInt64(dt4SpareSpirEquip.Rows[i]["NoPartsEquip"]), Convert.ToDouble(dt4SpareSpirEquip.Rows[i]["SPIREQUIPID"]));
                }
                return TotalCount;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// These calls, and the delete methods below, forward to spData and return its result
        /// without further logic.
        /// </summary>
        public bool sparepartHasOtherSpirOrEquipmentCombinations(int sparepartID, int spirID, double equipmentID, bool ignoreDuplicateEquipmentInSpir)
        {
            return spData.sparepartHasOtherSpirOrEquipmentCombinations(sparepartID, spirID, equipmentID, ignoreDuplicateEquipmentInSpir);
        }
        public ArrayList SpirListOfSparePartThatHasOtherSpirCombinations(int sparepartID, int spirID, double equipmentID)
        {
            return spData.SpirListOfSparePartThatHasOtherSpirCombinations(sparepartID, spirID, equipmentID);
        }

        public bool DeleteSparepart(SP sparepart, Int32 spirID, double equipmentID, bool removeCompletely)
        {

            return spData.DeleteSparepart(sparepart, spirID, equipmentID, removeCompletely);
        }

        public bool DeleteSparepart(Int32 sparepartID, Int32 spareSupplierID)
        {
            return spData.DeleteSparepart(sparepartID, spareSupplierID);
        }

        public DataTable GetPartsRequisition(string projectcode)
        {
            return spData.GetPartsRequisition(projectcode);
        }

        /// <summary>
        /// Colours that GetIconColor returns for a part's check icon; CheckBlackGrayColourSparePart
        /// treats Black as needing attention.
        /// </summary>
        public enum SparePartCheckStatusColor
        {
            Gray, Black
        }

        /// <summary>
        /// Loads the full part when needed, using the first equipment that holds the part in this
        /// SPIR, and returns Black when none exists. An unmerged part matched with others is Black.
        /// Otherwise the icon is Gray when the part is checked, already has a SAPMMArtNo, or
        /// GetSAPItem returns 0, and Black in every other case.
        /// </summary>
        public SparePartCheckStatusColor GetIconColor(SP sparePart, int spirID, int sparePartID, bool sparePartIsMerged)
        {
            if (sparePart == null || !sparePart.IsFull)
            {
                EquipmentList equipmentList = equipmentData.GetAdviceTreeviewEquipments(sparePartID, spirID);

                if (equipmentList.Count == 0)
                {
                    return SparePartCheckStatusColor.Black;
                }

                // Only the first equipment in the list is used to load the part, which is enough
                // for the checks below.
                sparePart = SP_Bus.GetFullSP(spirID, ((Equipment)equipmentList[0]).SpirEquipID, sparePartID);
            }

            // Counting matches through GetMatchSpares2 can save a supplier record, so this check
            // writes to the database for unmerged parts.
            if (!sparePartIsMerged)
            {
                int mergeNumber = SP_Bus.GetMatchSpares2(sparePart);

                if (mergeNumber > 1)
                {
                    return SparePartCheckStatusColor.Black;
                }
            }

            // The checked flag and a filled SAPMMArtNo are tested first, so GetSAPItem runs only
            // for parts that have neither.
            if (sparePart.SpareAdvices.IsSAPChecked || sparePart.SpareParts.SAPMMArtNo != string.Empty)
            {
                return SparePartCheckStatusColor.Gray;
            }
            else if (BaseTable_Bus.GetSAPItem(sparePart) == 0)
            {
                return SparePartCheckStatusColor.Gray;
            }
            else
            {
                return SparePartCheckStatusColor.Black;
            }
        }

        public bool CheckBlackGrayColourSparePart(SP spare, int SpirID, int sparepartid, bool PartIsMerged)
        {
            // The supplier build returns false before any lookup, so GetIconColor and its possible
            // database write never run there.
            if (CurrentBuild.IsSupplierBuild)
            {
                return false;
            }

            if (GetIconColor(spare, SpirID, sparepartid, PartIsMerged) != SparePartCheckStatusColor.Black)
            {
                return false;
            }
            return true;
        }

        public DataTable SparePartSupplierCheck(string SupplOrderNumbClean, int CompanyID, int SpirID, int SpirItemNo)
        {
            return spData.SparePartSupplierCheck(SupplOrderNumbClean, CompanyID, SpirID, SpirItemNo);
        }

        /// <summary>
        /// Only the cleaned supplier order number, the article number and the company ID of the
        /// given SP are passed on.
        /// </summary>
        public DataTable SparePartNoCombiCheck(SP mySP)
        {
            return spData.SparePartNoCombiCheck(mySP.SpareSupplier.SupplOrderNumbClean, mySP.SpareParts.AdvArtNo, mySP.SpareSupplier.CompanyID);
        }

        public DataTable CheckDuplicateSparePartsImport(SP importedSP)
        {
            return sparePartData.CheckDuplicateSparePartsImportScopeSpecific(importedSP);
        }

        public DataTable CheckSupplOrderNumb(SP mySP)
        {
            return spData.CheckSupplOrderNumb(mySP.SpareSupplier.SupplOrderNumbClean);
        }

        /// <summary>
        /// Both overloads check the same article-number lookup; this one reads AdvArtNo from the
        /// SP's spare part.
        /// </summary>
        public DataTable CheckArticleNumb(SP mySP)
        {
            return spData.CheckArticleNumb(mySP.SpareParts.AdvArtNo);
        }

        public DataTable CheckArticleNumb(string AdvArtNo)
        {
            return spData.CheckArticleNumb(AdvArtNo);
        }

        /// <summary>
        /// Static, so it can be called without an instance; it forwards the list to the static
        /// method on SPData.
        /// </summary>
        public static void EnrichSPListWithMergedStatus(List<Espir_Properties.SP> list)
        {
            SPData.EnrichSPListWithMergedStatus(list);
        }

        #endregion
    }
}
