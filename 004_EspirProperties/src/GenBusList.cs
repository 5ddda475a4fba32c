using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Espir_Properties
{
    [Serializable]
    public class ProjectList : GenBusListProp
    {
    }

    [Serializable]
    public class SpirList : GenBusListProp
    {
    }

    [Serializable]
    public class EquipmentList : GenBusListProp
    {
    }

    [Serializable]
    public class SpareSupplierList : GenBusListProp
    {
    }

    [Serializable]
    public class SpareAdviceList : GenBusListProp
    {
    }

    [Serializable]
    public class EquipmentUnitsList : GenBusListProp
    {
    }

    [Serializable]
    public class SPList : GenBusListProp
    {
    }

    [Serializable]
    public class SparePartList : GenBusListProp
    {
    }

    [Serializable]
    public class SpareSpirEquipList : GenBusListProp
    {

    }

    /// <summary>
    /// Base for the typed lists above; it holds untyped objects, so callers must cast the items
    /// they read.
    /// </summary>
    [Serializable]
    public abstract class GenBusListProp : List<object>
    {
        #region Members

        /// <summary>
        /// The dirty and full flags are kept in memory only and are not written to XML.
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

        /// <summary>
        /// IsFull is only stored here; the code shown never sets or reads it.
        /// </summary>
        [XmlIgnore]
        public bool IsFull
        {
            get { return m_isFull; }
            set { m_isFull = value; }
        }

        #endregion
    }
}
