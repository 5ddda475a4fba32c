/*
 * Business layer for SPIRs that mostly forwards to SpirData and to the equipment, unit, spare part
 * and base table bus objects, and adds its own rules on top. SaveSpir decides between insert,
 * overwrite and refusal during imports and updates row counters and ActiveLog, which it inherits
 * from BaseBus. DeleteSpir removes equipment before the SPIR itself, FillCompleteSpir loads the
 * whole SPIR, equipment and spare part tree, and CopySpir asks the user for a new description,
 * order and supplier ref through decision events before saving a copy and its equipment. sortSpirs
 * orders lists differently per build, and GetAllEquipments flattens equipment and nested
 * sub-equipment into one list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Espir_Data;
using Espir_Properties;

namespace ObmeRex
{
    public class SpirBus : BaseBus
    {
        #region Private Attributes

        /// <summary>
        /// Collaborators are static, so every SpirBus instance and every recursive call below
        /// shares the same data and bus objects.
        /// </summary>
        private static SpirData spirData;
        private static EquipmentBus equipmentBus;
        private static EquipUnitBus equipmentUnitBus;
        private static BaseTablesBus baseTablesBus;
        private static SPBus spBus;

        #endregion Private Attributes

        #region Constructor

        /// <summary>
        /// Runs once, before the class is first used; if any of these constructors throws, the type
        /// cannot be used for the rest of the process and every later access raises
        /// TypeInitializationException.
        /// </summary>
        static SpirBus()
        {
            spirData = new SpirData();
            equipmentBus = new EquipmentBus();
            equipmentUnitBus = new EquipUnitBus();
            baseTablesBus = new BaseTablesBus();
            spBus = new SPBus();
        }

        #endregion Constructor

        #region Public Methods

        #region Spir

		/// <summary>
		/// Haalt de volledige SPIR op
		/// </summary>
		/// <param name="spirID"></param>
		/// <returns></returns>
		public virtual Spir getFullSpir(int spirID)
		{
			return spirData.getFullSpir(spirID);
		}

		public Spir getSpirIcon(int spirId)
		{
			return spirData.getSpirIcon(spirId);
		}

		/// <summary>
		/// Geeft alle SPIRs op met deze projectcode
		/// </summary>
		/// <param name="projectCode"></param>
		/// <returns></returns>
		public SpirList getTreeviewSpirs(String projectCode)
		{
			return spirData.getTreeviewSpirs(projectCode);
		}

        public SpirList getTreeviewSpirs(string projectCode, bool includeArchiveSPIRs)
        {
            return spirData.getTreeviewSpirs(projectCode, includeArchiveSPIRs);
        }

        /// <summary>
		/// Geeft alle SPIRs terug waarbij de gebruiker eigenaar is of laat redigeren
		/// </summary>
		/// <param name="projectCode">Project code</param>
		/// <param name="userCode">Gebruikerscode</param>
		/// <returns>Lijst met SPIRs</returns>
		public SpirList getTreeviewSpirs(string projectCode, long userCode)
        {
            return spirData.getTreeviewSpirs(projectCode, userCode);
        }

        /// <summary>
        /// Controleert of purchaseorder uniek is binnen project
        /// </summary>
        /// <param name="spir"></param>
        /// <returns></returns>
        public bool PurchaseOrderUnique(Spir spir)
        {
            return spirData.PurchaseOrderUnique(spir.PurchaseOrder, spir.ProjectCode, spir.SpirID, spir.IsNew);
        }

        public bool PoNumberIsUnique(string purchaseOrder, string projectCode, int SpirID=-1)
        {
            // A negative SpirID, including the default -1, is passed as a new SPIR; e.g.
            // PoNumberIsUnique("PO12345", "P1") checks with id -1 and new = true, while SpirID 42
            // gives new = false.
            return spirData.PurchaseOrderUnique(purchaseOrder, projectCode, SpirID, SpirID < 0);
        }
        
        public int GetSPirWithPurchaseOrderUnique(Spir spir)
        {
            return spirData.getSpirIdByPurchaseOrder(spir.PurchaseOrder, spir.ProjectCode, spir.SpirID);
        }

        public int GetSpirIdByPurchaseOrderNumber(string purchaseOrderNumber, string projectCode)
        {
            return spirData.GetSpirIdByPurchaseOrderNumber(purchaseOrderNumber, projectCode);
        }

        /// <summary>
        ///  Controleert of SPIR nieuw is toegevoegd tijdens een import of wijzigingen als er equipment
        ///  met de SPIR is gekoppeld, zo ja dan worden alle data weggeschreven anders niet
        /// </summary>
        /// <param name="spir"></param>
        /// <returns></returns> 
        public Spir SaveSpir(Spir spir)
        {
            // Both facts are taken before branching: uniqueness of the order within the project,
            // and how much equipment already exists for that order and project code (keyed by
            // order, not by SpirID).
            bool bPOUnique = this.PurchaseOrderUnique(spir);
            int iNumberSparesPerSpir = equipmentBus.EquipmentCount(spir.PurchaseOrder, spir.ProjectCode);
            // New SPIR in the advisor build: a unique order is inserted; a duplicate order with no
            // equipment overwrites the existing SPIR; a duplicate order with equipment is not
            // saved. Other builds insert new SPIRs without these checks, and existing SPIRs are
            // saved and counted as not inserted.
            if (spir.IsNew)
            {
                if (CurrentBuild.IsAdvisorBuild)
                {
                    if (bPOUnique)
                    {
                        spir = spirData.Save(spir);
                        nRowsInserted = nRowsInserted + 1;
                    }
                    else if (!bPOUnique && iNumberSparesPerSpir == 0)
                    {
                        if (ActiveLog != null)
                        {
                            ActiveLog.LogMessage("Purchase order without equipment found, overwriting SPIR");
                        }
                        // The SPIR is turned into an existing one carrying the id found for its
                        // order number, so the following Save works on that SPIR rather than
                        // adding a second one with the same order.
                        spir.IsNew = false;
                        spir.SpirID = this.GetSpirIdByPurchaseOrderNumber(spir.PurchaseOrder, spir.ProjectCode);
                        spir = spirData.Save(spir);
                        nRowsUpdated = nRowsUpdated + 1;
                    }
                    else if (!bPOUnique && iNumberSparesPerSpir != 0)
                    {
                        if (ActiveLog != null)
                        {
                            ActiveLog.LogMessage("Purchase order with equipment found (" +
                                spir.PurchaseOrder + "), cannot overwrite SPIR");
                        }
                        // Nothing is written; the returned object keeps its values and is flagged
                        // dirty.
                        nRowsNotInserted = nRowsNotInserted + 1;
                        spir.IsDirty = true;
                    }
                }
                else
                {
                    spir = spirData.Save(spir);
                    nRowsInserted = nRowsInserted + 1;
                }
            }
            else
            {
                spir = spirData.Save(spir);
                nRowsNotInserted = nRowsNotInserted + 1;
            }
            return spir;
        }

        public int GetRoleCode(int spirId)
        {
            return spirData.GetRoleCode(spirId);
        }

        public long GetUserCode(int spirId)
        {
            return spirData.GetUserCode(spirId);
        }

        public void MoveAllUnasignedSpirsInProjectToArchive(string projectCode)
        {
        }

        public void UpdateCompanyID(int newCompanyId, int oldCompanyId)
        {
            spirData.UpdateCompanyID(newCompanyId, oldCompanyId);
        }

        public void UpdateFocalPointSuppl(int EquipmentSuppl, string FocalpointSuppl)
        {
            spirData.UpdateFocalPointSuppl(EquipmentSuppl, FocalpointSuppl);
        }
        /// <summary>
        /// Increment the number of spare items in a SPIR.
        /// </summary>
        /// <param name="spirID">Spir ID</param>
        /// <returns>Number of spare items</returns>
        public int IncrementSpareItems(int spirID)
        {
            return spirData.IncrementSpareItems(spirID);
        }

        /// <summary>
        /// Deletes an SPIR, including all the children/lower levels (eq., units, spares ...)
        /// </summary>
        /// <param name="spir"></param>
        public void DeleteSpir(Spir spir, bool removeCompletely)
        {
            // first delete all the children/lower levels
            spir.Equipments = equipmentBus.getTreeviewEquipments(spir.SpirID, String.Empty);
            // Equipment is deleted first, each with the SPIR id and the removeCompletely flag
            // passed through, and the SPIR row only after all of it.
            if (spir.Equipments != null)
            {
                foreach (Equipment equipment in spir.Equipments)
                {
                    equipmentBus.DeleteEquipment(spir.SpirID, equipment, removeCompletely);
                }
            }

            // then delete the spir
            spirData.DeleteSpir(spir);
        }

        /// <summary>
        /// Vult een SPIR verder. Hij vult alle onderliggende SPs enzo
        /// </summary>
        /// <param name="spir"></param>
        /// <returns></returns>
        public Spir FillCompleteSpir(Spir spir)
        {
            // A reload replaces the passed object, so anything attached to it only in memory is
            // not carried over to the result.
            if (!spir.IsFull)
            {
                spir = getFullSpir(spir.SpirID);
            }
            if (spir.Equipments == null)
            {
                spir.Equipments = equipmentBus.getTreeviewEquipments(spir.SpirID, String.Empty);
            }
            if (spir != null && spir.Equipments != null)
            {
                // Each entry is replaced in place by its filled copy, so the list keeps its order
                // and count.
                for (int i = 0; i < spir.Equipments.Count; i++)
                {
                    Equipment equip = spir.Equipments[i] as Equipment;
                    spir.Equipments[i] = FillCompleteEquipment(equip);
                }
            }
            return spir;
        }

        /// <summary>
        /// Vult eau compleet equipment verder op met de onderliggende SPs
        /// </summary>
        /// <param name="equipment"></param>
        /// <returns></returns>
        public Equipment FillCompleteEquipment(Equipment equipment)
        {
            // Only the header and units are reloaded when not full; spare parts and sub-equipment
            // below are always fetched again, replacing what the object carried.
            if (!equipment.IsFull)
            {
                equipment = equipmentBus.getFullEquipment(equipment.SpirEquipID);
                equipment.EquipmentUnits = equipmentUnitBus.GetFullEquipUnit(equipment.SpirEquipID, true);
            }

            equipment.Spareparts = spBus.GetTreeviewSP(equipment.SpirID, equipment.SpirEquipID, String.Empty);
            if (equipment.Spareparts != null)
            {
                for (int i = 0; i < equipment.Spareparts.Count; i++)
                {
                    SP spPart = equipment.Spareparts[i] as SP;
                    // Each spare part is swapped for the full object built by FillCompleteSP.
                    equipment.Spareparts[i] = FillCompleteSP(spPart);
                }
            }

            equipment.SubEquipment = equipmentBus.GetSubEquipment(equipment.SpirEquipID);
            if (equipment.SubEquipment != null)
            {
                for (int i = 0; i < equipment.SubEquipment.Count; i++)
                {
                    Equipment subEq = equipment.SubEquipment[i] as Equipment;
                    // Recursion goes to any depth and ends at equipment whose sub-equipment list
                    // is null or empty.
                    equipment.SubEquipment[i] = FillCompleteEquipment(subEq);
                }
            }
            return equipment;
        }

        /// <summary>
        /// Vult incomplete SP ding verder aan
        /// </summary>
        /// <param name="sp"></param>
        /// <returns></returns>
        public SP FillCompleteSP(SP sp)
        {
            // A fresh SP is loaded by the three ids of the passed one; the passed object is not
            // changed and is dropped by the caller.
            SP FullSP = spBus.GetFullSP(sp.SpareAdvices.SpirID, sp.SpareSpirEquips.SpirEquipID, sp.SpareParts.SparepartID);
            FullSP.SpareSpirEquips.DrawNoLong = FullSP.SpareSpirEquips.DrawNo;
            FullSP.SpareSpirEquips.PosNoLong = FullSP.SpareSpirEquips.PosNo;
            // The full values are kept in the Long fields before trimming; e.g. a 35-character
            // drawing number keeps all 35 in DrawNoLong and its first 30 in DrawNo, and position
            // "ABCDEFGHIJ" becomes "ABCDEFG".
            if (FullSP.SpareSpirEquips.DrawNo.Length > 30) FullSP.SpareSpirEquips.DrawNo = FullSP.SpareSpirEquips.DrawNo.Substring(0, 30);
            if (FullSP.SpareSpirEquips.PosNo.Length > 7) FullSP.SpareSpirEquips.PosNo = FullSP.SpareSpirEquips.PosNo.Substring(0, 7);
            return FullSP;
        }

		/// <summary>
		/// Geeft datatable terug met alle SPIRs
		/// </summary>
		/// <param name="ProjectCode"></param>
		/// <returns></returns>
		public DataTable getdtSpir(string ProjectCode)
		{
			return spirData.getdtSpir(ProjectCode);
		}

        /// <summary>
        /// Returns the new SpirID, or -1 when the user confirms an abort at any of the three
        /// prompts. Answers are read from args right after RaiseDecisionEvent, so handlers must
        /// fill Answer and TextBoxText before they return.
        /// </summary>
        public int CopySpir(String spirDescription, int spirID, String projectName, string companyName)
        {
            Spir mySpir = new Spir();
            String newSpirDescr = "";
            DecisionEventArgs args;
            EquipmentList listEquipment = new EquipmentList();

            // open dialog met nieuwe descriptie
            bool asked = false;
            // Ok with blank or whitespace text shows a message and asks again; Cancel asks to
            // confirm, where Yes returns -1 and No asks again; any other answer also repeats the
            // prompt.
            while (!asked)
            {
                args = new DecisionEventArgs("Copy SPIR", "Please enter a SPIR description.",true, mySpir.SpirDescrip);
                RaiseDecisionEvent(args);
                switch ((string)args.Answer)
                {
                    case "Ok":
                        if (String.IsNullOrEmpty(args.TextBoxText.Trim()))
                        {
                            args = new DecisionEventArgs(Application.ProductName, "Description cannot be empty.", DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(args);
                        }
                        else
                        {
                            newSpirDescr = args.TextBoxText;
                            asked = true;
                        }
                        break;
                    case "Cancel":
                        args = new DecisionEventArgs("Copy SPIR", "Do you want to abort the copy?", DecisionEventArgs.CYButtons.YesNo);
                        RaiseDecisionEvent(args);
                        switch ((string)args.Answer)
                        {
                            case "Yes":
                                return -1;
                            case "No":
                                break;
                        }
                        break;
                }
            }
            Application.UseWaitCursor = true;
            var progressArgs = new ProgressEventArgs("", "Initializing SPIR copy...", "", 0, 0,0,0,false);
            RaiseProgressEvent(progressArgs);
            // eerst laden info header spir
            mySpir = getFullSpir(spirID);
            mySpir.SpirDescrip = newSpirDescr;
            mySpir.SupplRef = "";
            mySpir.PurchaseOrder = "";
            // eerst al het equipment uit db halen
            // eerst alle equipment gegevens ophalen in listEquipment
            listEquipment = equipmentBus.getTreeviewEquipments(spirID, String.Empty);
            progressArgs.Statusmax1 = listEquipment.Count;
            mySpir.IsNew = true;
            // set isnew op header spir true
            progressArgs.Descrip1 = "Creating new SPIR entry...";
            RaiseProgressEvent(progressArgs);
            // Repeats until the order is unique in the project and has at least 5 characters. The
            // cleared order has length 0, so the loop is entered. E.g. "PO12" (4 characters) shows
            // the length message; "" or an order already used shows the other message.
            while (!PurchaseOrderUnique(mySpir) || mySpir.PurchaseOrder.Length <= 4)
            {
                Application.UseWaitCursor = false;
                if (mySpir.PurchaseOrder.Length > 0 && mySpir.PurchaseOrder.Length <= 4)
                {
                    args = new DecisionEventArgs("Copy SPIR", "Purchase Order must consist of at least 5 characters." + Environment.NewLine + "Please fill in another purchase order number", true, mySpir.PurchaseOrder);
                }
                else
                {
                    args = new DecisionEventArgs("Copy SPIR", "Purchase Order number is empty or already exists." + Environment.NewLine + "Please fill in another purchase order number", true, mySpir.PurchaseOrder);
                }
                RaiseDecisionEvent(args);
                switch ((string)args.Answer)
                {
                    case "Ok":
                        // Text over 30 characters after trimming is refused and the previous value
                        // kept; otherwise it is stored as typed and the loop condition checks it
                        // again.
                        if (args.TextBoxText.Trim().Length > 30)
                        {
                            args = new DecisionEventArgs(Application.ProductName, "Purchase order cannot be longer than 30 characters.", DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(args);
                        }
                        else
                        {
                            mySpir.PurchaseOrder = args.TextBoxText;
                        }
                        break;
                    case "Cancel":
                        args = new DecisionEventArgs("Copy SPIR", "Do you want to abort the copy?", DecisionEventArgs.CYButtons.YesNo);
                        RaiseDecisionEvent(args);
                        switch ((string)args.Answer)
                        {
                            case "Yes":
                                return -1;
                            case "No":
                                break;
                        }
                        break;
                }
            }
            // Same pattern for the supplier ref, with a 10-character limit; the loop ends once any
            // non-empty text is accepted.
            while (mySpir.SupplRef.Length == 0)
            {
                Application.UseWaitCursor = false;
                args = new DecisionEventArgs("Copy SPIR", "Supplier SPIR ref empty." + Environment.NewLine + "Please fill in a SPIR ref.", true, mySpir.SupplRef);
                RaiseDecisionEvent(args);
                switch ((string)args.Answer)
                {
                    case "Ok":
                        if (args.TextBoxText.Trim().Length > 10)
                        {
                            args = new DecisionEventArgs(Application.ProductName, "Supplier SPIR ref cannot be longer than 10 characters.", DecisionEventArgs.CYButtons.OK);
                            RaiseDecisionEvent(args);
                        }
                        else
                        {
                            mySpir.SupplRef = args.TextBoxText;
                        }
                        break;
                    case "Cancel":
                        args = new DecisionEventArgs("Copy SPIR", "Do you want to abort the copy?", DecisionEventArgs.CYButtons.YesNo);
                        RaiseDecisionEvent(args);
                        switch ((string)args.Answer)
                        {
                            case "Yes":
                                return -1;
                            case "No":
                                break;
                        }
                        break;
                }
            }
            Application.UseWaitCursor = true;
            // dan SPIR opslaan
            mySpir = SaveSpir(mySpir);
            // dan ook het equipment kopieren
            for (int i = 0; i < listEquipment.Count; i++)
            {
                progressArgs.Descrip1 = "Getting equipment data...";
                RaiseProgressEvent(progressArgs);
                // Each equipment is reloaded in full by its SpirEquipID before it is copied under
                // the new SPIR; Status1 runs from 1 to the equipment count.
                Equipment eqq = equipmentBus.getFullEquipment(((Equipment)listEquipment[i]).SpirEquipID);
                progressArgs.Descrip1 = "Copying equipment: " + eqq.EquipModel + " - " + eqq.EquipType +
                            " (" + i + " / " + listEquipment.Count.ToString() + ")";
                progressArgs.Status1 = i + 1;
                RaiseProgressEvent(progressArgs);
                equipmentBus.CopyEquipment(eqq, mySpir);
            }
            progressArgs.Descrip1 = "Creating SPIR history data...";
            RaiseProgressEvent(progressArgs);
            // One history row is written for the new SPIR, stamped with the current time.
            baseTablesBus.InsertHistSpir(DateTime.Now, string.Empty, string.Empty, string.Empty, 0, projectName, companyName, string.Empty, .0, mySpir.SpirID, string.Empty);
            return mySpir.SpirID;
        }

        /// <summary>
        /// controleert of Spir eventueel al eens eerder voorkomt (gebruiker kan daar uit kiezen)
        /// </summary>
        /// <param name="purchaseOrder"></param>
        /// <returns></returns>
        internal int getSpirID(string purchaseOrder)
        {
            return spirData.getSpirID(purchaseOrder);
        }

        /// <summary>
        /// zoekt aantal SPIRs in project
        /// </summary>
        /// <param name="spirid"></param>
        /// <param name="projectcode"></param>
        /// <returns></returns>
        public bool SPIRCount(int spirid, String projectcode)
        {
            return spirData.SPIRCount(spirid, projectcode);
        }

        /// <summary>
        /// Zoek de SPIR ID van gevraagde SPIR
        /// </summary>
        /// <param name="PurchaseOrder"></param>
        /// <param name="SpirDescription"></param>
        /// <param name="ProjectCode"></param>
        /// <returns></returns>
        public int FindSPIRID(String PurchaseOrder, String SpirDescription, string ProjectCode)
        {
            return spirData.FindSPIRID(PurchaseOrder, SpirDescription, ProjectCode);
        }

        /// <summary>
        /// Sorteert de spirlist
        /// </summary>
        /// <param name="spirList">list met spirs</param>
        /// <param name="sortMode">sortMode</param>
        /// <returns>SortedList</returns>
        public SpirList sortSpirs(SpirList spirList, int sortMode)
        {
            // Null input gives null; an empty list gives an empty list.
            if (spirList == null)
                return null;
            SpirList sortedSpirs = new SpirList();
            // SortMode is written to each Spir before Sort(), so it is set on the same objects the
            // sorted list compares.
            if (CurrentBuild.IsSupplierBuild)
            {
                for (int i = 0; i < spirList.Count; i++)
                {
                    sortedSpirs.Add((Spir)spirList[i]);
                    // set sortModus
                    ((Spir)spirList[i]).SortMode = sortMode;
                }
                sortedSpirs.Sort();
            }
            // Keys are built per mode; e.g. mode 2 with order "PO100" and description "Pump" gives
            // "PO100 - Pump". The keys must be distinct, since Dictionary.Add throws on a repeated
            // key.
            if (CurrentBuild.IsAdvisorBuild)
            {
                // omdat advisorversie afwijkend sorteert (mbv legacy functie BOFunctions.Sort) eerst opgehaalde lijst anders sorteren
                System.Collections.Generic.Dictionary<string, Spir> dictSortMethod = new System.Collections.Generic.Dictionary<string, Spir>();
                string[] arrStrSortSPIRS;
                int iNumberOfSPIRs = spirList.Count;
                if (iNumberOfSPIRs != 0)
                {
                    dictSortMethod.Clear();
                    arrStrSortSPIRS = new string[iNumberOfSPIRs];
                    switch (sortMode)
                    {
                        case 0: // rol + purchase order
                            for (int sRow = 0; sRow < iNumberOfSPIRs; sRow++)
                            {
                                arrStrSortSPIRS[sRow] = ((Spir)spirList[sRow]).RoleDescr + ((Spir)spirList[sRow]).PurchaseOrder + " - " + ((Spir)spirList[sRow]).SpirDescrip;
                                dictSortMethod.Add(arrStrSortSPIRS[sRow], (Spir)spirList[sRow]);
                            }
                            break;
                        case 1: // omschrijving + purchase order
                            for (int sRow = 0; sRow < iNumberOfSPIRs; sRow++)
                            {
                                arrStrSortSPIRS[sRow] = ((Spir)spirList[sRow]).SpirDescrip + " - " + ((Spir)spirList[sRow]).PurchaseOrder;
                                dictSortMethod.Add(arrStrSortSPIRS[sRow], (Spir)spirList[sRow]);
                            }
                            break;
                        case 2: // purchase order + omschrijving
                            for (int sRow = 0; sRow < iNumberOfSPIRs; sRow++)
                            {
                                arrStrSortSPIRS[sRow] = ((Spir)spirList[sRow]).PurchaseOrder + " - " + ((Spir)spirList[sRow]).SpirDescrip;
                                dictSortMethod.Add(arrStrSortSPIRS[sRow], (Spir)spirList[sRow]);
                            }
                            break;
                    }
                    // The sorted key array is mapped back to Spir objects through the dictionary,
                    // giving the list in key order.
                    BOFunctions.Sort(arrStrSortSPIRS);
                    Spir spirEntry;
                    foreach (string strSPIR in arrStrSortSPIRS)
                    {
                        dictSortMethod.TryGetValue(strSPIR, out spirEntry);
                        sortedSpirs.Add(spirEntry);
                    }
                }
            }
            return sortedSpirs;
        }

        /// <summary>
        /// Get all the equipments in a SPIR including subequipments
        /// </summary>
        /// <param name="Spir">spir object</param>
        /// <param name="includeSubEquipments">give back all subequipments too (one way)</param>
        /// <returns></returns>
        public List<Equipment> GetAllEquipments(Spir spir, bool includeSubEquipments)
        {
            // Top-level equipment is loaded only when the SPIR has none attached yet, and stays
            // attached afterwards.
            if (spir.Equipments == null)
            {
                spir.Equipments = equipmentBus.getTreeviewEquipments(spir.SpirID, String.Empty);
            }
            List<Equipment> result = new List<Equipment>();
            foreach (Equipment equipment in spir.Equipments)
            {
                result.Add(equipment);

                // The sub-equipment query runs for every equipment, even when includeSubEquipments
                // is false.
                var hasSubEquipment =
                    equipmentBus.GetSubEquipmentList(equipment.SpirEquipID).Count > 0;

                if (includeSubEquipments && hasSubEquipment)
                {
                    List<Equipment> subEquipmentList = new List<Equipment>();
                    GetSubEquipments(equipment, subEquipmentList);
                    // E.g. A has children B and C, and B has child D: the collected order D, B, C
                    // becomes C, B, D, so parents precede children while siblings appear in
                    // reverse.
                    subEquipmentList.Reverse();
                    foreach (Equipment equip in subEquipmentList)
                    {
                        equip.IsSubEquipment = true;
                        result.Add(equip);
                    }
                }
            }
            return result;
        }

        private void GetSubEquipments(Equipment equipment, 
            List<Equipment> subEquipmentList)
        {
            // Recurses depth-first and appends nested items before their parent; the caller
            // reverses the whole list once, so that each parent comes before its nested items.
            equipment.SubEquipment = equipmentBus.GetSubEquipment(equipment.SpirEquipID);
            // The fetched sub-equipment is stored on the parent, so the loaded tree stays attached
            // to the objects.
            foreach (Equipment subEq in equipment.SubEquipment)
            {
                bool subEquipmentHasSubEquipment
                    = equipmentBus.GetSubEquipmentList(subEq.SpirEquipID).Count > 0;
                // Recursion is skipped for items without sub-equipment of their own.
                if (subEquipmentHasSubEquipment)
                {
                    GetSubEquipments(subEq, subEquipmentList);
                }
                subEq.IsSubEquipment = true;
                subEquipmentList.Add(subEq);
            }
        }

        #endregion Spir

        #endregion Public Methods
    }
}
