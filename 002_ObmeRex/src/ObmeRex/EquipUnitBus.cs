using System;
using System.Collections;
using System.Collections.Generic;
using Espir_Data;
using Espir_Properties;

namespace ObmeRex
{
    /// <summary>
    /// Business Logic layer for EquipUnit (= "Equipment Unit") class.
    /// </summary>
    public class EquipUnitBus
    {
        private static EquipUnitData equipUnitData;
        private static EquipmentBus equipmentBus;

        /// <summary>
        /// static constructor
        /// </summary>
        static EquipUnitBus()
        {
            // Runs once per AppDomain. Like the other business classes, the data and equipment
            // objects are shared statically.
            equipUnitData = new EquipUnitData();
            equipmentBus = new EquipmentBus();
        }

        #region Methods

        /// <summary>
        /// EquipUnit array: tijdelijke functie voor Step 2 --> li naar treeview
        /// vult unitlist met unit voor level 
        /// </summary>
        /// <param name="SpirEquipID">SpirEquipId voor unit</param>
        /// <returns>EquipmentUnitsList</returns>
        public EquipmentUnitsList GetFullEquipUnit(Double SpirEquipID, bool blnAsc)
        {
            return equipUnitData.GetFullEquipUnit(SpirEquipID, blnAsc);
        } // GetFullEquipUnit(...)

        /// <summary>
        /// haalt aantal van gevraagde equipmentunits op
        /// </summary>
        /// <param name="SpirEquipID"></param>
        /// <returns></returns>
        public int GetFullEquipUnitCount(Double SpirEquipID)
        {
            return equipUnitData.GetFullEquipUnitCount(SpirEquipID);
        }

        /// <summary>
        /// Opslaan van gegevens tabel Equipment Unit
        /// </summary>
        /// <param name="equipmentUnitsList"></param>
        /// <returns></returns>
        public EquipmentUnitsList SaveEquipmentUnits(EquipmentUnitsList equipmentUnitsList)
        {
            return equipUnitData.SaveEquipmentUnits(equipmentUnitsList);
        } // SaveEquipmentUnits(...)


        /// <summary>
        /// een bepaalde Unit verwijderen uit een EquipUnit
        /// </summary>
        /// <param name="SerialID">Serialid van de unit</param>
        /// <param name="SpirEquipID">SpirEquipId1 van de unit</param>
        public void RemoveUnit(long SerialID, double SpirEquipID)
        {
            equipUnitData.RemoveUnit(SerialID, SpirEquipID);
        }

        /// <summary>
        /// Voegt een nieuwe serial toe
        /// </summary>
        /// 
        /// <returns>Nieuwe serial</returns>
        public long GetNewSerialID()
        {
            return equipUnitData.GetNewSerialID();
        }

        /// <summary>
        /// Controleert of aantal toegevoegde units en aantal te voegen units kloppen
        /// aan de hand van EQ.NumberUnits en EquipmentUnits
        /// </summary>
        /// <param name="EQ">Equipment waarvoor check uitgevoerd moet worden</param>
        /// <returns>Er worden indien nodig eigenschappen toegevoegd TagNumber, Description en LastChangeDate</returns>
        public EquipmentUnitsList ChecknrEquipmentUnits(Equipment EQ)
        {
            ArrayList ListEquipmentParentID = new ArrayList();
            ArrayList ListParentSerialID = new ArrayList();

            bool toDeleteOrAdd = false;

            // Expected unit count for this equipment, taken from the database. A count in
            // EQ.EquipmentUnits that differs from it means units must be added or removed.
            long loNumberUnitsCount = equipmentBus.GetTotalNumberOfUnits(EQ.SpirID, EQ.SpirEquipID);

            //Aantal instanties onder dit equipment check.
            //Als aantal wijkt af van aantal equipment units dan gaat er iets niet goed.
            if (EQ.EquipmentUnits.Count != loNumberUnitsCount)
            {
                //Actie deleteOrAdd moet uitgevoerd worden.
                toDeleteOrAdd = true;
            }

            // hier toegevoegd: Controleren of parentid's wel goed zijn 
            // hiermee dus dubbele waardes wegwerken
            // necessary part 1 : The id of the parent of the current equipment unit
            EquipmentUnitsList parent = GetFullEquipUnit(EQ.ParentEquip, true);
            // The parent check runs only when the counts agree and the equipment has a parent
            // other than itself.
            if (!toDeleteOrAdd && EQ.ParentEquip != EQ.SpirEquipID)
            {
                try
                {
                    foreach (EquipUnit parentEquipUnit in parent)
                    {
                        // Each parent unit should appear NumberUnits times as a ParentID among the
                        // child units. For example, 2 parent units with NumberUnits 3 give 6
                        // expected ids.
                        for (int i = 0; i < Convert.ToInt32(EQ.NumberUnits); i++)
                            ListEquipmentParentID.Add(parentEquipUnit.SerialID.ToString());
                    }
                    // necessary par 2 : The parentid stored in the current equipment unit
                    foreach (EquipUnit myEquipUnit in EQ.EquipmentUnits)
                    {
                        ListParentSerialID.Add(myEquipUnit.ParentID.ToString());
                    }
                    // necessary part 3: Compare the two lists
                    if (ListParentSerialID.Count != ListEquipmentParentID.Count)
                    {
                        toDeleteOrAdd = true;
                    }
                    else
                    {
                        // Both lists are compared after sorting, so the order of units does not
                        // matter. The ids are compared as strings.
                        ListEquipmentParentID.Sort();
                        ListParentSerialID.Sort();

                        for (int i = 0; i < ListEquipmentParentID.Count; i++)
                        {
                            if (!object.Equals(ListEquipmentParentID[i], ListParentSerialID[i]))
                            {
                                toDeleteOrAdd = true;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    toDeleteOrAdd = true;
                }
            }

            // mocht er iets uit de pas lopen dan controleren etc.
            if (toDeleteOrAdd)
            {
                // Only on a mismatch does the data layer rebuild the list. Otherwise the units
                // come back unchanged.
                return equipUnitData.ChecknrEquipmentUnits(EQ, parent, loNumberUnitsCount);
            }
            else
            {
                return EQ.EquipmentUnits;
            }
        }

        public int CheckEquipmentTags(Equipment MyEquipment)
        {
            // The equipment is reloaded with its units and sub-equipment from the database, so
            // changes the caller has not saved are not checked.
            MyEquipment = equipmentBus.getFullEquipment(MyEquipment.SpirEquipID);
            MyEquipment.EquipmentUnits = GetFullEquipUnit(MyEquipment.SpirEquipID, true);
            MyEquipment.SubEquipment = equipmentBus.GetSubEquipment(MyEquipment.SpirEquipID);

            // Bulk equipment is never checked and always counts as ok.
            if (MyEquipment.BulkIndicator)
            {
                return 0;
            }

            // Return code: 0=ok, 1=eq error, 2=subeq error
            if (!CheckSerialenTagTable(MyEquipment))
            {
                return 1;
            }
            else if (MyEquipment.SubEquipment != null)
            {
                foreach (Equipment CheckThis in MyEquipment.SubEquipment)
                {
                    // A sub-equipment with its own error returns 2. A result of 2 from a deeper
                    // level is passed up as 2 as well.
                    if (CheckEquipmentTags(CheckThis) != 0)
                    {
                        return 2;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Controleert de EquipmentUnits voor specifiek equipment op lege velden
        /// 
        /// </summary>
        /// <param name="MyEquipment"></param>
        /// <returns>bool true = ok; false = fout</returns>
        public bool CheckSerialenTagTable(Equipment MyEquipment)
        {
            // The dictionary is used as a set of tags already seen within this one equipment. The
            // comparison is case-sensitive.
            Dictionary<string, string> tagDictionary = new Dictionary<string, string>();
            foreach (EquipUnit MyEquipUnit in MyEquipment.EquipmentUnits)
            {
                // Only the advisor build requires a serial number.
                if (CurrentBuild.IsAdvisorBuild)
                {
                    if (MyEquipUnit.SerialNumber == String.Empty)
                    {
                        return false;
                    }
                }
                // Tags shorter than 3 characters are rejected. A null TAGNumber would throw here.
                if (MyEquipUnit.TAGNumber.Length < 3)
                {
                    return false;
                }
                if (tagDictionary.ContainsKey(MyEquipUnit.TAGNumber))
                {
                    // dubbele keys niet opslaan voor deze equipment
                    return false;
                }
                else
                {
                    tagDictionary.Add(MyEquipUnit.TAGNumber, MyEquipUnit.TAGNumber);
                }
            }
            return true;
        }

        /// <summary>
        /// Geeft het aantal toegekende units voor gevraagd userCode terug bij SerialID
        /// </summary>
        /// <param name="serialid">gekozen serialid</param>
        /// <param name="usercode">usercode</param>
        /// <returns>iNumberUnits</returns>
        public int GetUnitCountForUserCode(long serialid, long usercode)
        {
            // The data call takes the arguments in the other order: user code first, then serial
            // id.
            return equipUnitData.GetUnitCountForUserCode(usercode, serialid);
        }

        #endregion Methods
    }
}
