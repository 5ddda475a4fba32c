/*
 * Holds a serializable spare part record built on GenBusProp, with child objects for equipment
 * links, part data, advice and supplier, plus a manufacturer name and two leading flags. The
 * constructor creates an empty instance of each child and an empty EquipmentList, so those
 * properties start non-null, while the manufacturer name starts null. Every property is a plain
 * getter and setter with no checks, so assigning null replaces a child outright.
 */
using System;

namespace Espir_Properties
{
    [Serializable]
    public class SP : GenBusProp
    {
        private SpareSpirEquip m_SpareSpirEquips = null;
        private Sparepart m_SpareParts = null;
        private SpareAdvice m_SpareAdvices = null;
        private SpareSupplier m_SpareSupplier = null;

        private string m_sparePartManufName = null;

        private EquipmentList m_equipments = null;

        private bool m_isLeadingSparePart;
        private bool m_isLeadingSparePartInSPIR;

        public SP() :
            base()
        {
            m_SpareSpirEquips = new SpareSpirEquip();
            m_SpareParts = new Sparepart();
            m_SpareAdvices = new SpareAdvice();
            m_SpareSupplier = new SpareSupplier();
            m_equipments = new EquipmentList();
        }

        public SpareSpirEquip SpareSpirEquips
        {
            get { return m_SpareSpirEquips; }
            set { m_SpareSpirEquips = value; }
        }

        public Sparepart SpareParts
        {
            get { return m_SpareParts; }
            set { m_SpareParts = value; }
        }

        public SpareAdvice SpareAdvices
        {
            get { return m_SpareAdvices; }
            set { m_SpareAdvices = value; }
        }

        public SpareSupplier SpareSupplier
        {
            get { return m_SpareSupplier; }
            set { m_SpareSupplier = value; }
        }


        public bool isLeadingSparePart
        {
            get { return m_isLeadingSparePart; }
            set { m_isLeadingSparePart = value; }
        }

        public string sparePartManufName
        {
            get { return m_sparePartManufName; }
            set { m_sparePartManufName = value; }
        }

        public bool isLeadingSparePartInSPIR
        {
            get { return m_isLeadingSparePartInSPIR; }
            set { m_isLeadingSparePartInSPIR = value; }
        }

        /// <summary>
        /// XmlIgnore keeps the equipment list out of XML serialization. After XML deserialization
        /// it is therefore the empty list the constructor created.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public EquipmentList Equipments
        {
            get { return m_equipments; }
            set { m_equipments = value; }
        }

    }
}
