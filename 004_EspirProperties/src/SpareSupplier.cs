using System;

namespace Espir_Properties
{
    /// <summary>
    /// The offer of one supplier for one spare part (table SpareSuppl).
    /// </summary>
    [Serializable]
    public class SpareSupplier : GenBusProp
    {
        private double m_SpareSupplID;
        private int m_SparePartID;
        private double m_SupplSPIRID;
        private int m_CompanyID;
        private double m_SupplPrice;
        private string m_Currency = string.Empty;
        private string m_SupplOrderNumb = string.Empty;
        private string m_SupplOrderNumbClean = string.Empty;
        private string m_SupplSpareID = string.Empty;
        private string m_SupplDelivTime = string.Empty;
        private int m_LeadTime;
        private string m_LeadTimeType = string.Empty;
        private DateTime? m_SupplDate;
        private string m_EPCArtNo = string.Empty;
        private bool m_CheckField;

        /// <summary>
        /// The identifier of the supplier offer.
        /// </summary>
        public double SpareSupplID
        {
            get { return m_SpareSupplID; }
            set
            {
                m_SpareSupplID = value;
                NotifyChanged("SpareSupplID");
            }
        }

        /// <summary>
        /// The spare part offered.
        /// </summary>
        public int SparePartID
        {
            get { return m_SparePartID; }
            set
            {
                m_SparePartID = value;
                NotifyChanged("SparePartID");
            }
        }

        /// <summary>
        /// The SPIR the offer belongs to; 0 when it is not bound to a SPIR.
        /// </summary>
        public double SupplSPIRID
        {
            get { return m_SupplSPIRID; }
            set
            {
                m_SupplSPIRID = value;
                NotifyChanged("SupplSPIRID");
            }
        }

        /// <summary>
        /// The supplying company.
        /// </summary>
        public int CompanyID
        {
            get { return m_CompanyID; }
            set
            {
                m_CompanyID = value;
                NotifyChanged("CompanyID");
            }
        }

        /// <summary>
        /// Unit price.
        /// </summary>
        public double SupplPrice
        {
            get { return m_SupplPrice; }
            set
            {
                m_SupplPrice = value;
                NotifyChanged("SupplPrice");
            }
        }

        /// <summary>
        /// Currency of the price.
        /// </summary>
        public string Currency
        {
            get { return m_Currency; }
            set
            {
                m_Currency = value;
                NotifyChanged("Currency");
            }
        }

        /// <summary>
        /// The equipment manufacturer's part number.
        /// </summary>
        public string SupplOrderNumb
        {
            get { return m_SupplOrderNumb; }
            set
            {
                m_SupplOrderNumb = value;
                NotifyChanged("SupplOrderNumb");
            }
        }

        /// <summary>
        /// The equipment manufacturer's part number without masking characters.
        /// </summary>
        public string SupplOrderNumbClean
        {
            get { return m_SupplOrderNumbClean; }
            set
            {
                m_SupplOrderNumbClean = value;
                NotifyChanged("SupplOrderNumbClean");
            }
        }

        /// <summary>
        /// The supplier's own spare part id.
        /// </summary>
        public string SupplSpareID
        {
            get { return m_SupplSpareID; }
            set
            {
                m_SupplSpareID = value;
                NotifyChanged("SupplSpareID");
            }
        }

        /// <summary>
        /// Delivery time as text.
        /// </summary>
        public string SupplDelivTime
        {
            get { return m_SupplDelivTime; }
            set
            {
                m_SupplDelivTime = value;
                NotifyChanged("SupplDelivTime");
            }
        }

        /// <summary>
        /// Lead time.
        /// </summary>
        public int LeadTime
        {
            get { return m_LeadTime; }
            set
            {
                m_LeadTime = value;
                NotifyChanged("LeadTime");
            }
        }

        /// <summary>
        /// Unit of the lead time.
        /// </summary>
        public string LeadTimeType
        {
            get { return m_LeadTimeType; }
            set
            {
                m_LeadTimeType = value;
                NotifyChanged("LeadTimeType");
            }
        }

        /// <summary>
        /// Date of the last price update; null when unknown.
        /// </summary>
        public DateTime? SupplDate
        {
            get { return m_SupplDate; }
            set
            {
                m_SupplDate = value;
                NotifyChanged("SupplDate");
            }
        }

        /// <summary>
        /// EPC article number.
        /// </summary>
        public string EPCArtNo
        {
            get { return m_EPCArtNo; }
            set
            {
                m_EPCArtNo = value;
                NotifyChanged("EPCArtNo");
            }
        }

        /// <summary>
        /// Whether the offer has been checked.
        /// </summary>
        public bool CheckField
        {
            get { return m_CheckField; }
            set
            {
                m_CheckField = value;
                NotifyChanged("CheckField");
            }
        }
    }
}
