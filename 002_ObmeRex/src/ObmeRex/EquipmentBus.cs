/*
 * Business layer for equipment in a SPIR: most methods forward to an EquipmentData instance, and
 * the real logic lives in model/type uniqueness checks, a recursive copy and a recursive delete. A
 * copy runs CopyEquipment, then Copy, which clones the equipment, picks a model name that does not
 * clash, builds its units and saves it. Copy then calls CopyEquipmentSpares to link spares and
 * create advice and supplier records, and recurses into each sub-equipment. One sparesMap
 * dictionary is passed down the whole copy recursion. Several methods lazily load SubEquipment or
 * Spareparts onto the Equipment objects passed in, so callers' objects are changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Espir_Data;
using Espir_Properties;
using System.Windows.Forms;

namespace ObmeRex
{
    public class EquipmentBus : BaseBus
    {
        /// <summary>
        /// Collaborators are static, so every EquipmentBus instance shares the same data and bus
        /// objects.
        /// </summary>
        private static EquipmentData equipmentData = new EquipmentData();
        private static SpareSupplierBus spareSupplierBus = new SpareSupplierBus();
        private static SpirBus spirBus = new SpirBus();
        private static EquipUnitBus equipUnitBus = new EquipUnitBus();
        private static SpareSpirEquipBus spareSpirEquipBus = new SpareSpirEquipBus();
        private static SpareAdviceBus spareAdviceBus = new SpareAdviceBus();
        /// <summary>
        /// A static instance of this same class; Copy saves new equipment through it.
        /// </summary>
        private static EquipmentBus equipmentBus = new EquipmentBus();
        private static SPBus spBus = new SPBus();
        private static SparePartData sparePartData = new SparePartData();
        private static SparePartBus sparePartBus = new SparePartBus();
        /// <summary>
        /// Static, and calls EquipmentData's static method rather than the equipmentData instance.
        /// </summary>
        public static List<Equipment> GetAllEquipmentsInSpir(int spirId)
        {
            return EquipmentData.GetAllEquipmentsInSpir(spirId);
        }
        //get a fully populated equipment object of a particular spir
        public Equipment getFullEquipment(double SpirEquipID)
        {
            return equipmentData.GetFullEquipment(SpirEquipID);
        }
        public EquipmentList getTreeviewEquipments(int SpirID, string sortMode)
        {
            return equipmentData.GetTreeviewEquipments(SpirID, sortMode);
        }
        public EquipmentList GetSubEquipment(double SpirEquipID)
        {
            return equipmentData.GetSubEquipment(SpirEquipID);
        }
        public EquipmentList GetSubEquipmentList(double SpirEquipID)
        {
            return equipmentData.GetSubEquipmentList(SpirEquipID);
        }
        /// <summary>
        /// Returns all serial numbers belonging to the Equipment(s) represented by the input SpirEquipID ad the subEquipments belonging to it/them.
        /// </summary>
        /// <param name="SpirEquipID">An equipment ID as specified in database.</param>
        /// <returns>All serial numbers belonging to the Equipment(s) represented by the input SpirEquipID ad the subEquipments belonging to it/them.</returns>
        public DataTable GetEquipmentSerialnumbers(double SpirEquipID)
        {
            return equipmentData.GetEquipmentSerialnumbers(SpirEquipID);
        }
        /// <summary>
        /// Returns all serial numbers(all Application) belonging to the Equipment(s).
        /// </summary>
        /// <returns>all serial numbers(all Application) belonging to the Equipment(s).</returns>
        public DataTable GetAllEquipmentSerialnumbers()
        {
            return equipmentData.GetAllEquipmentSerialnumbers();
        }
        public EquipmentList GetAllEquipments(int SpirID)
        {
            return equipmentData.GetAllEquipments(SpirID);
        }
        public DataTable GetEquipmentSerial(int SerialID)
        {
            return equipmentData.GetEquipmentSerial(SerialID);
        }
        public bool UpdateEquipmentSerial(int SerialID, string SupplierSerNo, string TagNr, string FuncLoc)
        {
            return equipmentData.UpdateEquipmentSerial(SerialID, SupplierSerNo, TagNr, FuncLoc);
        }
        public int EquipmentCount(string PurchaseOrder, string ProjectCode)
        {
            return equipmentData.EquipmentCount(PurchaseOrder, ProjectCode);
        }
        /// <summary>
        /// Computes the total unit count by walking the parent chain in memory and multiplying
        /// NumberUnits at each level. For example, 3 units under a parent of 2 units that is a root
        /// gives 3 × 2 = 6. Returns 0 when the id is not in the parent table.
        /// </summary>
        public long GetTotalNumberOfUnitsObsolete(double EquipID)
        {
            DataTable ParentIDList = equipmentData.GetParentID();
            // The id is matched as a quoted value in a DataTable.Select filter expression.
            DataRow[] EquipDR = ParentIDList.Select("SPIREQUIPID = '" + EquipID + "'");
            long Count = 1;
            if (EquipDR.Length > 0)
            {
                // A root equipment is recognised by ParentEquip being equal to its own
                // SPIREQUIPID, which is how Copy stores top-level equipment. The loop stops there
                // and the root's units are multiplied in after the loop.
                while (Convert.ToDouble(EquipDR[0]["ParentEquip"]) != Convert.ToDouble(EquipDR[0]["SPIREQUIPID"]))
                {
                    Count = Count * Convert.ToInt64(EquipDR[0]["NumberUnits"]);
                    EquipDR = ParentIDList.Select("SPIREQUIPID = '" + Convert.ToDouble(EquipDR[0]["ParentEquip"]) + "'");
                }
                Count = Count * Convert.ToInt64(EquipDR[0]["NumberUnits"]);

                return Count;
            }
            return 0;
        }
        public long GetTotalNumberOfUnits(int SpirID, double EquipID)
        {
            return equipmentData.GetTotalNumberOfUnits(SpirID, EquipID);
        }
        //save method for the equipment object
        public Equipment SaveEquipment(Equipment myEquipment, bool saveEquipmentUnits = true)
        {
            return equipmentData.SaveEquipment(myEquipment, saveEquipmentUnits);
        }
        public Equipment SaveEquipmentOnly(Equipment myEquipment)
        {
            return equipmentData.SaveEquipment(myEquipment, false);
        }
        public EquipmentList GetAdviceTreeviewEquipments(int SparePartID, int SpirID)
        {
            return equipmentData.GetAdviceTreeviewEquipments(SparePartID, SpirID);
        }
        // create a new unique id for a Equip object
        public double GetUniqueEquipmentID()
        {
            return equipmentData.GetUniqueEquipmentID();
        }
        /// <summary>
        /// Only the list entries are trimmed and lowercased, so TagNumber must already be trimmed
        /// and lowercase to match. Returns false on the first clash.
        /// </summary>
        public bool CheckTagNumberUniqueness(EquipmentUnitsList UnitList, string TagNumber)
        {
            foreach (EquipUnit TempUnit in UnitList)
            {
                if (TempUnit.TAGNumber.Trim().ToLower() == TagNumber) return false;
            }
            return true;
        }
        /// <summary>
        /// Compares every pair of units, case-insensitively and ignoring surrounding spaces.
        /// Returns the first duplicate tag found, trimmed but in its original case, or an empty
        /// string when all tags differ.
        /// </summary>
        public string CheckTagNumberUniqueness(EquipmentUnitsList UnitList)
        {
            for (int i = 0; i < UnitList.Count; i++)
            {
                for (int j = i + 1; j < UnitList.Count; j++)
                {
                    if (UnitList[j].TAGNumber.Trim().ToLower() == UnitList[i].TAGNumber.Trim().ToLower())
                        return (UnitList[j].TAGNumber.Trim());
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A null list counts as unique. Only the listed items are checked, not their
        /// sub-equipment, and both type and model must match case-insensitively for a clash.
        /// </summary>
        public static bool CheckEquipmentModelTypeUniqueness(EquipmentList equipmentList, string EquipmentModel, string EquipmentType)
        {
            if (equipmentList == null) return true;
            foreach (Equipment equipment in equipmentList)
            {
                if (equipment.EquipType.ToLower() == EquipmentType.ToLower() && equipment.EquipModel.ToLower() == EquipmentModel.ToLower()) return false;
            }
            return true;
        }
        /// <summary>
        /// Depth-first search for targetEquip. An item matches by reference or by equal positive
        /// SpirEquipID. On success, ancestorEquipL receives the target's match first, then each
        /// parent as the recursion unwinds, ending with the root. Returns false if the target is
        /// not found.
        /// </summary>
        private bool BuildEquipmentAncestorList(EquipmentList rootEquipL, Equipment targetEquip, ref EquipmentList ancestorEquipL)
        {
            if (rootEquipL == null) return false;

            foreach (Equipment equipment in rootEquipL)
            {
                // Ids of 0 or below are not used for matching, so unsaved equipment is matched
                // only by reference.
                if (equipment == targetEquip || (equipment.SpirEquipID > 0 && equipment.SpirEquipID == targetEquip.SpirEquipID))
                {
                    ancestorEquipL.Add(equipment);
                    return true;
                }
            }
            foreach (Equipment equipment in rootEquipL)
            {
                if (equipment.SpirEquipID > 0)
                {
                    // Children are fetched from the database only when none are loaded, so unsaved
                    // in-memory children are kept. The loaded list stays on the tree.
                    if (equipment.SubEquipment == null || equipment.SubEquipment.Count == 0)
                    {
                        equipment.SubEquipment = GetSubEquipment(equipment.SpirEquipID);
                    }
                }
                if (BuildEquipmentAncestorList(equipment.SubEquipment, targetEquip, ref ancestorEquipL))
                {
                    ancestorEquipL.Add(equipment);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks a candidate model/type against parentEquip, every ancestor above it (ancestorL
        /// includes parentEquip itself) and parentEquip's direct children. With no parent, only the
        /// top-level list is checked.
        /// </summary>
        public bool CheckEquipmentModelTypeUniqueness(EquipmentList mainEquipL, Equipment parentEquip, string EquipmentModel, string EquipmentType)
        {
            if (parentEquip == null) return CheckEquipmentModelTypeUniqueness(mainEquipL, EquipmentModel, EquipmentType);
            EquipmentList ancestorL = new EquipmentList();
            BuildEquipmentAncestorList(mainEquipL, parentEquip, ref ancestorL);
            if (parentEquip.SpirEquipID > 0)
            {
                if (parentEquip.SubEquipment == null || parentEquip.SubEquipment.Count == 0)
                {
                    parentEquip.SubEquipment = GetSubEquipment(parentEquip.SpirEquipID);
                }
            }
            return CheckEquipmentModelTypeUniqueness(ancestorL, EquipmentModel, EquipmentType) && CheckEquipmentModelTypeUniqueness(parentEquip.SubEquipment, EquipmentModel, EquipmentType);
        }

        /// <summary>
        /// Copies SourceEquipment under TargetEquipment. Returns the new SpirEquipID, or a negative
        /// status. Within the same SPIR, it returns -1 when the source has the same model and type
        /// as the target (compared case-sensitively), or when it clashes with the target's main
        /// equipments. Across SPIRs neither check is made.
        /// </summary>
        public double CopyEquipment(Equipment SourceEquipment, Equipment TargetEquipment, Spir TargetSpir, string NumberOfUnits)
        {
            EquipmentList targetAncestorEquipmentList;
            if (SourceEquipment.SpirID == TargetSpir.SpirID)
            {
                if (SourceEquipment.EquipModel.Equals(TargetEquipment.EquipModel) && SourceEquipment.EquipType.Equals(TargetEquipment.EquipType)) return -1;
                targetAncestorEquipmentList = FindMainEquipments(TargetEquipment);
                if (!CheckEquipmentModelTypeUniqueness(targetAncestorEquipmentList, SourceEquipment.EquipModel, SourceEquipment.EquipType)) return -1;
            }        
            Dictionary<int, int> sparesMap = new Dictionary<int, int>();  // working hypothesis: if old spare appears again in the same SPIR (under another tree root - or equipment name), it is a substitute for an missing spare with the same Supplier and manufacturer and order number.

            // A null ancestor list makes Copy look up the target's main equipments itself.
            return Copy(SourceEquipment, TargetEquipment, null, TargetSpir, NumberOfUnits, sparesMap);
        }

        private EquipmentList FindMainEquipments(Equipment equipment)
        {
            return equipmentData.FindMainEquipments(equipment);    
        }

        public EquipmentList FindIdenticalEquipments(Equipment equipment)
        {
            return equipmentData.FindIdenticalEquipments(equipment);
        }

        /// <summary>
        /// Copies SourceEquipment as a new top-level equipment of TargetSpir, keeping the source's
        /// own NumberUnits.
        /// </summary>
        public double CopyEquipment(Equipment SourceEquipment, Spir TargetSpir)
        {
            Dictionary<int, int> sparesMap = new Dictionary<int, int>();  // working hypothesis: if old spare appears again in the same SPIR (under another tree root - or equipment name), it is a substitute for an missing spare with the same Supplier and manufacturer and order number.
            return Copy(SourceEquipment, null, null, TargetSpir, SourceEquipment.NumberUnits, sparesMap);
        }

        /// <summary>
        /// Recursive worker for both CopyEquipment overloads. It returns the new SpirEquipID, or
        /// the first negative status from spare copying in this equipment or any descendant.
        /// </summary>
        private double Copy(Equipment SourceEquipment, Equipment TargetEquipment, EquipmentList TargetAncestorEquipmentList, Spir TargetSpir, string NumberOfUnits, Dictionary<int, int> sparesMap)
        {
            double newId;
            Equipment NewEquipment = new Equipment(DatabaseBus.GetDatabase());

            // Only the outermost call looks up the ancestors; recursive calls pass the shared list
            // down.
            if (TargetEquipment != null && TargetAncestorEquipmentList == null) TargetAncestorEquipmentList = FindMainEquipments(TargetEquipment);

            if (TargetEquipment != null)
            {
                // The target is added to the ancestor list for the time of this call and removed
                // just before the final return. Nested copies therefore check against the whole
                // path from the root.
                TargetAncestorEquipmentList.Add(TargetEquipment);
                // The target's children are reloaded from the database, replacing any in-memory
                // list, so the uniqueness check below sees saved siblings.
                TargetEquipment.SubEquipment = GetSubEquipment(TargetEquipment.SpirEquipID);
                if (TargetEquipment.SubEquipment == null) TargetEquipment.SubEquipment = new EquipmentList();
            }
            else
            {
                TargetAncestorEquipmentList = new EquipmentList();
            }

            // The clone keeps the source's data, and the identity, SPIR, comment and tag fields
            // are then reset for the copy.
            NewEquipment = (Equipment)BOFunctions.Clone(SourceEquipment);
            NewEquipment.BoMTitle = null;
            newId = GetUniqueEquipmentID();

            NewEquipment.IsNew = true;
            NewEquipment.SpirEquipID = newId;
            NewEquipment.SpirID = TargetSpir.SpirID;
            NewEquipment.EqReviewComments = string.Empty;
            NewEquipment.TagNumber = string.Empty;
            string equipModel = SourceEquipment.EquipModel;
            string newModel = equipModel;
            bool isUnique;
            // Tries the source model first. A clash hits continue, which runs the loop's increment
            // and asks IncreaseRevisionSuffix for the next candidate. break skips the increment,
            // so newModel holds the unique name when the loop ends.
            for (isUnique = false; !isUnique; newModel = BOFunctions.IncreaseRevisionSuffix(newModel, 40))
            {
                if (TargetEquipment == null)
                {
                    // A top-level copy is checked only against the target SPIR's top-level
                    // equipment list.
                    if (!CheckEquipmentModelTypeUniqueness(TargetSpir.Equipments, newModel, NewEquipment.EquipType)) continue;
                    isUnique = true;
                    break;
                }
                
                if (!CheckEquipmentModelTypeUniqueness(TargetAncestorEquipmentList, newModel, NewEquipment.EquipType)) continue;
                if (!CheckEquipmentModelTypeUniqueness(TargetEquipment.SubEquipment, newModel, NewEquipment.EquipType)) continue;
                isUnique = true;
                break;
            }
            NewEquipment.EquipModel = newModel;
            // Builds other than the advisor build clear these fields on the copy.
            if (!CurrentBuild.IsAdvisorBuild)
            {
                NewEquipment.EquipmentNo = string.Empty;
                NewEquipment.UnitNo = string.Empty;
                NewEquipment.PenaltyCost = string.Empty;
                NewEquipment.ClassifCode = null;
            }

            if (TargetEquipment == null)
            {
                // A top-level equipment is its own parent. Adding it to TargetSpir.Equipments lets
                // later uniqueness checks see it.
                NewEquipment.ParentEquip = newId;
                if (TargetSpir.Equipments == null) TargetSpir.Equipments = new EquipmentList();
                TargetSpir.Equipments.Add(NewEquipment);
            }
            else
            {
                NewEquipment.ParentEquip = TargetEquipment.SpirEquipID;
                TargetEquipment.SubEquipment.Add(NewEquipment);
            }
            NewEquipment.NumberUnits = NumberOfUnits;
            EquipmentUnitsList newEquipUnitL = new EquipmentUnitsList();
            // Top-level copies get one unit per source unit, keeping serial numbers and with no
            // parent unit. Nested copies get NumberOfUnits units for each unit of the target, each
            // with ParentID set to that unit's SerialID. For example, a target with 2 units and
            // NumberOfUnits "3" gives 6 units, 3 under each. NumberOfUnits must parse as an
            // integer.
            if (TargetEquipment == null)
            {
                EquipmentUnitsList sourceEquipUnitL = equipUnitBus.GetFullEquipUnit(SourceEquipment.SpirEquipID, true);
                foreach (EquipUnit sourceEquipUnit in sourceEquipUnitL)
                {
                    EquipUnit newEquipUnit = new EquipUnit();
                    newEquipUnit.SpirEquipID = newId;
                    newEquipUnit.SerialNumber = sourceEquipUnit.SerialNumber;
                    newEquipUnit.ParentID = null;
                    newEquipUnit.IsNew = true;
                    newEquipUnitL.Add(newEquipUnit);
                }
            }
            else
            {
                EquipmentUnitsList targetEquipUnitL = equipUnitBus.GetFullEquipUnit(TargetEquipment.SpirEquipID, true);
                foreach (EquipUnit targetEquipUnit in targetEquipUnitL)
                {
                    for (int i = 0; i < Convert.ToInt32(NumberOfUnits); i++)
                    {
                        EquipUnit newEquipUnit = new EquipUnit();
                        newEquipUnit.SpirEquipID = newId;
                        newEquipUnit.ParentID = targetEquipUnit.SerialID;
                        newEquipUnit.IsNew = true;
                        newEquipUnitL.Add(newEquipUnit);
                    }
                }
            }
            NewEquipment.EquipmentUnits = newEquipUnitL;
            // The equipment is saved before spares and children are copied, so those records can
            // refer to newId.
            equipmentBus.SaveEquipment(NewEquipment, true);
            var spareCopyStat = CopyEquipmentSpares(SourceEquipment, NewEquipment, sparesMap);
            if (spareCopyStat < 0) return spareCopyStat;
            // Source children are reloaded and each is fetched in full, then copied under
            // NewEquipment with its own NumberUnits.
            SourceEquipment.SubEquipment = GetSubEquipment(SourceEquipment.SpirEquipID);
            if (SourceEquipment.SubEquipment != null)
            {
                foreach (Equipment sourceSubEquipment in SourceEquipment.SubEquipment)
                {
                    Equipment fullsourceSubEquipment = getFullEquipment(sourceSubEquipment.SpirEquipID);
                    double stat = Copy(fullsourceSubEquipment, NewEquipment, TargetAncestorEquipmentList, TargetSpir, fullsourceSubEquipment.NumberUnits, sparesMap);
                    if (stat < 0)
                        return stat;
                }
            }

            if (TargetEquipment != null) TargetAncestorEquipmentList.Remove(TargetEquipment);
            return NewEquipment.SpirEquipID;
        }

        /// <summary>
        /// Links each spare of SourceEquipment to TargetEquipment, and creates advice and supplier
        /// records in the target SPIR when they are missing there. Returns the number of source
        /// spares, 0 when none can be loaded, -4 when a spare has no advice in the source SPIR, and
        /// -5 when no full supplier record is found.
        /// </summary>
        public int CopyEquipmentSpares(Equipment SourceEquipment, Equipment TargetEquipment, Dictionary<int, int> sparesMap = null)
        {
            if (SourceEquipment.Spareparts == null || SourceEquipment.Spareparts.Count == 0)
            {
                SourceEquipment.Spareparts = spBus.GetTreeviewSP(SourceEquipment.SpirID, SourceEquipment.SpirEquipID, "spiritemnumber");
            }
            if (SourceEquipment.Spareparts == null) return 0;
            // Target spare ids already linked to this equipment, so that the same target spare is
            // not reused twice here.
            var copiedOld = new List<int>();
            foreach (SP spare in SourceEquipment.Spareparts)
            {
                var sparepartId = spare.SpareParts.SparepartID;
                // Spare remapping happens only in the advisor build when copying across SPIRs.
                // Otherwise the source SparePartID is linked unchanged.
                if (CurrentBuild.IsAdvisorBuild && SourceEquipment.SpirID != TargetEquipment.SpirID)
                {
                    // A spare already mapped earlier in this copy run is reused, unless this
                    // equipment has already been given that target spare.
                    if (sparesMap != null && sparesMap.ContainsKey(spare.SpareParts.SparepartID) &&
                        !copiedOld.Contains(sparesMap[spare.SpareParts.SparepartID]))
                    {
                        sparepartId = sparesMap[spare.SpareParts.SparepartID];
                    }
                    else
                    {  // new spare is made for successive spares if apllicable
                        // Looks in the target SPIR for an existing spare with the same supplier
                        // company, supplier order number, manufacturer and manufacturer order
                        // number. If none is found, or it is already used here, the old spare is
                        // copied. The result is recorded in sparesMap for later equipments in the
                        // same run.
                        sparepartId =
                        spareSupplierBus.GetSpareSupplierSparePartID(TargetEquipment.SpirID, spare.SpareSupplier.CompanyID,
                                                                     spare.SpareSupplier.SupplOrderNumb, spare.SpareParts.Manufact,
                                                                     spare.SpareParts.ManuFactOrderNo, 0);
                        if (sparepartId <= 0 || copiedOld.Contains(sparepartId))
                        {
                            sparepartId = sparePartBus.CopyOldSparepart(spare.SpareParts.SparepartID);
                        }
                        if (sparesMap != null)
                        {
                            sparesMap[spare.SpareParts.SparepartID] = sparepartId;
                        }
                    }
                    copiedOld.Add(sparepartId);
                }
                // The link record of the source equipment and spare is read, then repointed to the
                // target equipment and target spare id and saved as new.
                var SpSpirEquip = spareSpirEquipBus.GetFullSpareSpirEquip(Convert.ToInt32(SourceEquipment.SpirEquipID), spare.SpareParts.SparepartID);
                SpSpirEquip.SparePartID = sparepartId;
                SpSpirEquip.IsNew = true;
                SpSpirEquip.SpirEquipID = TargetEquipment.SpirEquipID;
                // Supplier builds clear the part indicator and consumption rate on copied links.
                if (CurrentBuild.IsSupplierBuild)
                {
                    SpSpirEquip.PartIndic = string.Empty;
                    SpSpirEquip.ConsumsRate = string.Empty;
                }
                spareSpirEquipBus.SaveSpareSpirEquip(SpSpirEquip);

                // Advice is created only when the target SPIR has none for the target spare. It is
                // a copy of the source advice, with a new supplier record and the next spare item
                // number of the target SPIR.
                SpareAdvice spareadv = spareAdviceBus.GetFullSpareAdvice(sparepartId, TargetEquipment.SpirID);
                if (spareadv == null)
                {
                    spareadv = spareAdviceBus.GetFullSpareAdvice(spare.SpareParts.SparepartID, SourceEquipment.SpirID);
                    if (spareadv == null) return -4; 
                    // The spare's own supplier record is tried first, and the advice's SupplierID
                    // is used as a fallback.
                    var spareSuppl = spareSupplierBus.GetFullSpareSuppl(spare.SpareParts.SparepartID, 0);
                    if (!spareSuppl.IsFull)
                    {
                        spareSuppl = spareSupplierBus.GetFullSpareSuppl(spareadv.SupplierID);
                        if (!spareSuppl.IsFull) return -5;
                    }
                    var newSupplierID = spareSupplierBus.GetUniqueSupplierID(spareSuppl);
                    spareSuppl.IsNew = true;
                    spareSuppl.SupplSPIRID = Convert.ToDouble(TargetEquipment.SpirID);
                    spareSuppl.SpareSupplID = newSupplierID;
                    spareSuppl.SparePartID = sparepartId;

                    spareadv.IsNew = true;
                    spareadv.SpirID = TargetEquipment.SpirID;
                    spareadv.SparePartID = sparepartId;
                    spareadv.SPIRItemNo = spirBus.IncrementSpareItems(TargetEquipment.SpirID).ToString();
                    if (!CurrentBuild.IsAdvisorBuild)
                    {
                        spareadv.AdvCom = string.Empty;
                        spareadv.AdvInit = string.Empty;
                        spareadv.AdvNorm = string.Empty;
                    }
                    // The supplier is saved before the advice so that the advice's SupplierID
                    // refers to the saved supplier record.
                    spareSupplierBus.SaveSpareSupplier(spareSuppl, false);
                    spareadv.SupplierID = spareSuppl.SpareSupplID;
                    spareAdviceBus.SaveSpareAdvice(spareadv);
                }
            }
            return SourceEquipment.Spareparts.Count;
        }

        /// <summary>
        /// Deletes depth-first. Spares and children are reloaded from the database, each spare link
        /// is deleted with removeCompletely passed through, children are deleted recursively, and
        /// the equipment itself is deleted last, after everything below it.
        /// </summary>
        public void DeleteEquipment(int spirID, Equipment equipment, bool removeCompletely)
        {
            equipment.Spareparts = spBus.GetTreeviewSP(spirID, equipment.SpirEquipID, string.Empty);
            equipment.SubEquipment = equipmentData.GetSubEquipment(equipment.SpirEquipID);
            if (equipment.Spareparts != null)
            {
                foreach (SP spare in equipment.Spareparts)
                {
                    spBus.DeleteSparepart(spare, spirID, equipment.SpirEquipID, removeCompletely);
                }
            }
            if (equipment.SubEquipment != null)
            {
                foreach (Equipment EquipChild in equipment.SubEquipment)
                {
                    DeleteEquipment(spirID, EquipChild, removeCompletely);
                }
            }
            equipmentData.DeleteEquipment(equipment);
        }

        public bool CheckEquipmentName(Equipment MyEquipment)
        {
            return equipmentData.CheckEquipmentName(MyEquipment.EquipModel, MyEquipment.EquipType, MyEquipment.SpirID, MyEquipment.SpirEquipID);
        }

        public double GetEquipmentID(string model, string type, string parentID)
        {
            return equipmentData.GetEquipmentID(model, type, parentID);
        }

        public void UpdateCompanyID(int NewCompanyID, int OldCompanyID)
        {
            equipmentData.UpdateCompanyID(NewCompanyID, OldCompanyID);
        }

        public bool GetBulkIndicator(Equipment equipment)
        {
            return equipmentData.GetBulkIndicator(equipment.SpirEquipID);
        }

        public bool EquipCount(int Spirid, double spirequipid)
        {
            return equipmentData.EquipCount(Spirid, spirequipid);
        }

        public double FindEquipID(int Spirid, string EquipModel, string EquipType)
        {
            return equipmentData.FindEquipID(Spirid, EquipModel, EquipType);
        }
    }
}
