using System;

namespace Espir_Properties
{
    /// <summary>
    /// Master row of one spare part (table SparePart).
    /// </summary>
    [Serializable]
    public class Sparepart : GenBusProp
    {
        private int m_SparepartID;
        private string m_SpareDescr = string.Empty;
        private string m_Manufact = string.Empty;
        private string m_ManuFactOrderNo = string.Empty;
        private string m_ManufactOrderNoClean = string.Empty;
        private string m_ManufactClean = string.Empty;
        private int? m_MinimalStock;
        private int m_ActualStock;
        private int? m_EmergencyStock;
        private string m_AdvArtNo = string.Empty;
        private string m_Dimension = string.Empty;
        private string m_Hazardous = string.Empty;
        private string m_ShelfLife = string.Empty;
        private string m_Userdef1 = string.Empty;
        private string m_Userdef2 = string.Empty;
        private string m_Measure = string.Empty;
        private string m_TypeIndicator = string.Empty;
        private string m_SpareSource = string.Empty;
        private string m_Material = string.Empty;
        private string m_SparepartMaterial = string.Empty;
        private string m_SAPLocationID = string.Empty;
        private string m_SAPMMArtNo = string.Empty;
        private bool m_Merged;

        /// <summary>
        /// The identifier of the spare part.
        /// </summary>
        public int SparepartID
        {
            get { return m_SparepartID; }
            set
            {
                m_SparepartID = value;
                NotifyChanged("SparepartID");
            }
        }

        /// <summary>
        /// Description of the spare part.
        /// </summary>
        public string SpareDescr
        {
            get { return m_SpareDescr; }
            set
            {
                m_SpareDescr = value;
                NotifyChanged("SpareDescr");
            }
        }

        /// <summary>
        /// Name of the original manufacturer.
        /// </summary>
        public string Manufact
        {
            get { return m_Manufact; }
            set
            {
                m_Manufact = value;
                NotifyChanged("Manufact");
            }
        }

        /// <summary>
        /// Part number of the original manufacturer.
        /// </summary>
        public string ManuFactOrderNo
        {
            get { return m_ManuFactOrderNo; }
            set
            {
                m_ManuFactOrderNo = value;
                NotifyChanged("ManuFactOrderNo");
            }
        }

        /// <summary>
        /// The original manufacturer's part number without masking characters.
        /// </summary>
        public string ManufactOrderNoClean
        {
            get { return m_ManufactOrderNoClean; }
            set
            {
                m_ManufactOrderNoClean = value;
                NotifyChanged("ManufactOrderNoClean");
            }
        }

        /// <summary>
        /// The original manufacturer's name without masking characters.
        /// </summary>
        public string ManufactClean
        {
            get { return m_ManufactClean; }
            set
            {
                m_ManufactClean = value;
                NotifyChanged("ManufactClean");
            }
        }

        /// <summary>
        /// Minimal stock; null when none is given.
        /// </summary>
        public int? MinimalStock
        {
            get { return m_MinimalStock; }
            set
            {
                m_MinimalStock = value;
                NotifyChanged("MinimalStock");
            }
        }

        /// <summary>
        /// Actual stock.
        /// </summary>
        public int ActualStock
        {
            get { return m_ActualStock; }
            set
            {
                m_ActualStock = value;
                NotifyChanged("ActualStock");
            }
        }

        /// <summary>
        /// Emergency stock; null when none is given.
        /// </summary>
        public int? EmergencyStock
        {
            get { return m_EmergencyStock; }
            set
            {
                m_EmergencyStock = value;
                NotifyChanged("EmergencyStock");
            }
        }

        /// <summary>
        /// The ESPIR (advisor) article number.
        /// </summary>
        public string AdvArtNo
        {
            get { return m_AdvArtNo; }
            set
            {
                m_AdvArtNo = value;
                NotifyChanged("AdvArtNo");
            }
        }

        /// <summary>
        /// Dimensions of the part.
        /// </summary>
        public string Dimension
        {
            get { return m_Dimension; }
            set
            {
                m_Dimension = value;
                NotifyChanged("Dimension");
            }
        }

        /// <summary>
        /// Hazardous material information.
        /// </summary>
        public string Hazardous
        {
            get { return m_Hazardous; }
            set
            {
                m_Hazardous = value;
                NotifyChanged("Hazardous");
            }
        }

        /// <summary>
        /// Shelf life.
        /// </summary>
        public string ShelfLife
        {
            get { return m_ShelfLife; }
            set
            {
                m_ShelfLife = value;
                NotifyChanged("ShelfLife");
            }
        }

        /// <summary>
        /// First user-defined field.
        /// </summary>
        public string Userdef1
        {
            get { return m_Userdef1; }
            set
            {
                m_Userdef1 = value;
                NotifyChanged("Userdef1");
            }
        }

        /// <summary>
        /// Second user-defined field.
        /// </summary>
        public string Userdef2
        {
            get { return m_Userdef2; }
            set
            {
                m_Userdef2 = value;
                NotifyChanged("Userdef2");
            }
        }

        /// <summary>
        /// Unit of measure code.
        /// </summary>
        public string Measure
        {
            get { return m_Measure; }
            set
            {
                m_Measure = value;
                NotifyChanged("Measure");
            }
        }

        /// <summary>
        /// Index of the spare part's type indicator.
        /// </summary>
        public string TypeIndicator
        {
            get { return m_TypeIndicator; }
            set
            {
                m_TypeIndicator = value;
                NotifyChanged("TypeIndicator");
            }
        }

        /// <summary>
        /// Source of the spare part.
        /// </summary>
        public string SpareSource
        {
            get { return m_SpareSource; }
            set
            {
                m_SpareSource = value;
                NotifyChanged("SpareSource");
            }
        }

        /// <summary>
        /// Material group code.
        /// </summary>
        public string Material
        {
            get { return m_Material; }
            set
            {
                m_Material = value;
                NotifyChanged("Material");
            }
        }

        /// <summary>
        /// Material the part is made of.
        /// </summary>
        public string SparepartMaterial
        {
            get { return m_SparepartMaterial; }
            set
            {
                m_SparepartMaterial = value;
                NotifyChanged("SparepartMaterial");
            }
        }

        /// <summary>
        /// SAP location of the part.
        /// </summary>
        public string SAPLocationID
        {
            get { return m_SAPLocationID; }
            set
            {
                m_SAPLocationID = value;
                NotifyChanged("SAPLocationID");
            }
        }

        /// <summary>
        /// SAP MM article number.
        /// </summary>
        public string SAPMMArtNo
        {
            get { return m_SAPMMArtNo; }
            set
            {
                m_SAPMMArtNo = value;
                NotifyChanged("SAPMMArtNo");
            }
        }

        /// <summary>
        /// Whether the part is merged with parts of the same article number.
        /// </summary>
        public bool Merged
        {
            get { return m_Merged; }
            set
            {
                m_Merged = value;
                NotifyChanged("Merged");
            }
        }
    }
}
