/*
 * Typed list classes for business objects, each a named List of one element type, sharing a base
 * that adds IsDirty and IsFull flags. The flags are plain stored values. Nothing in these classes
 * sets them when items are added or removed, so callers keep them up to date. Both flags are left
 * out of XML serialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Espir_Properties
{
    [Serializable]
    public class ProjectList : GenBusListProp<Project>
    {
    }

    [Serializable]
    public class SpirList : GenBusListProp<Spir>
    {
    }

    [Serializable]
    public class EquipmentList : GenBusListProp<Equipment>
    {
    }

    [Serializable]
    public class SpareSupplierList : GenBusListProp<SpareSupplier>
    {
    }

    [Serializable]
    public class SpareAdviceList : GenBusListProp<SpareAdvice>
    {
    }

    [Serializable]
    public class EquipmentUnitsList : GenBusListProp<EquipUnit>
    {
    }

    [Serializable]
    public class SPList : GenBusListProp<SP>
    {
    }

    [Serializable]
    public class SparePartList : GenBusListProp<Sparepart>
    {
    }

    [Serializable]
    public class SpareSpirEquipList : GenBusListProp<SpareSpirEquip>
    {

    }

    /// <summary>
    /// Base for the typed lists above.
    /// </summary>
    [Serializable]
    public abstract class GenBusListProp<T> : List<T>
    {
        #region Members

        /// <summary>
        /// Both start false and change only through their setters.
        /// </summary>
        private bool m_isDirty;
        private bool m_isFull;

        #endregion
        #region Properties

        /// <summary>
        /// Gets and sets IsDirty
        /// </summary>
        [XmlIgnore]
        public bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        [XmlIgnore]
        public bool IsFull
        {
            get { return m_isFull; }
            set { m_isFull = value; }
        }

        #endregion
    }
}
