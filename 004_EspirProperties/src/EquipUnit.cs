/*
 * Holds one equipment unit's identifying numbers and parent link as a serializable business object
 * built on GenBusProp. Every property setter except SpirEquipID stores the value and then calls
 * the inherited NotifyChanged with the property's name. No setter compares against the old value,
 * so assigning the same value still reports a change.
 */
using System;

namespace Espir_Properties
{
    [Serializable]
    public class EquipUnit : GenBusProp
    {
        /// <summary>
        /// String fields start as empty strings, so a fresh unit returns empty text rather than
        /// null until a setter assigns null.
        /// </summary>
        private string m_SerialNumber = string.Empty;
        private string m_TAGNumber = string.Empty;
        private string m_OperatorEquipNumber = string.Empty;
        private string m_ParentTAGNumber = string.Empty;
        private int m_SerialID;
        private double m_SpirEquipID;
        private int? m_ParentID;

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set
            {
                m_SerialNumber = value;
                NotifyChanged("SerialNumber");
            }
        }

        public string TAGNumber
        {
            get { return m_TAGNumber; }
            set
            {
                m_TAGNumber = value;
                NotifyChanged("TAGNumber");
            }
        }

        public string OperatorEquipNumber
        {
            get { return m_OperatorEquipNumber; }
            set
            {
                m_OperatorEquipNumber = value;
                NotifyChanged("OperatorEquipNumber");
            }
        }

        public string ParentTAGNumber
        {
            get { return m_ParentTAGNumber; }
            set
            {
                m_ParentTAGNumber = value;
                NotifyChanged("ParentTAGNumber");
            }
        }


        public int SerialID
        {
            get { return m_SerialID; }
            set 
            { 
                m_SerialID = value;
                NotifyChanged("SerialID");
            }
        }


        public double SpirEquipID
        {
            get { return m_SpirEquipID; }
            // Unlike the other setters this one calls no NotifyChanged, so changes here are not
            // reported through GenBusProp.
            set { m_SpirEquipID = value; }
        }

        public int? ParentID
        {
            get { return m_ParentID; }
            set 
            { 
                m_ParentID = value;
                NotifyChanged("ParentID");
            }
        }
    }

}
