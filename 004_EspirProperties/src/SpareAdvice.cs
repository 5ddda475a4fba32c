using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Espir_Properties.SAPMMDescriptions;

namespace Espir_Properties
{
    /// <summary>
    /// Spare part advice for one spare part within one SPIR. Supplier, advisor and EPC quantities
    /// are kept as strings so the validation rules can catch non-numeric input and clear it, rather
    /// than failing at assignment.
    /// </summary>
    [Serializable]
    public class SpareAdvice : GenBusProp
    {
        #region Fields

        private string m_SupplCom = string.Empty;
        private string m_SupplInit = string.Empty;
        private string m_SupplNorm = string.Empty;
        private string m_AdvCom = string.Empty;
        private string m_AdvInit = string.Empty;
        private string m_AdvNorm = string.Empty;
        /// <summary>
        /// Null means no order quantity has been entered yet, which is kept distinct from an order
        /// of zero.
        /// </summary>
        private int? m_OrderQnty;
        private bool m_Status;
        private int m_SparePartID;
        private int m_SpirID;
        private double m_SupplierID;
        private int m_TotalUnits;
        private bool m_CheckField;
        /// <summary>
        /// Item number starts as "000" until a real SPIR item number is assigned.
        /// </summary>
        private string m_SPIRItemNo = "000";
        private DateTime? m_Ordered;
        private bool m_Dubbele;
        private string m_sparepartdescr = string.Empty;
        private bool m_IsSAPChecked;
        private int m_SAPItems;
        private string m_EPCCom = string.Empty;
        private string m_EPCInit = string.Empty;
        private string m_EPCNorm = string.Empty;
        private string m_SpirSpareReviewComments = string.Empty;
        private SAPMMDescription sapMMDescription;

        #endregion

        #region Properties

        ///<summary>
        /// The amount of the Supplier Commission.
        /// </summary>
        public string SupplCom
        {
            get { return m_SupplCom; }
            set
            {
                m_SupplCom = value;
                NotifyChanged("SupplCom");
            }
        }

        ///<summary>
        /// The amount of the Supplier Initial advice
        /// this will be the amount of spare parts of this type
        /// that will be required throughout its first year of use.
        /// </summary>
        public string SupplInit
        {
            get { return m_SupplInit; }
            set
            {
                m_SupplInit = value;
                NotifyChanged("SupplInit");
            }
        }

        ///<summary>
        /// The amount of the Supplier Normal operation advice;
        /// this will be the amount of spare parts of this type
        /// that will be required annually in normal circumstances.
        /// </summary>
        public string SupplNorm
        {
            get { return m_SupplNorm; }
            set
            {
                m_SupplNorm = value;
                NotifyChanged("SupplNorm");
            }
        }
        ///<summary>
        /// The amount of the Advisor Commission.
        /// </summary>
        public string AdvCom
        {
            get { return m_AdvCom; }
            set
            {
                m_AdvCom = value;
                NotifyChanged("AdvCom");
            }
        }

        ///<summary>
        /// The amount of the Advisor Initial advice
        /// this will be the amount of spare parts of this type
        /// that will be required throughout its first year of use.
        /// </summary>
        public string AdvInit
        {
            get { return m_AdvInit; }
            set
            {
                m_AdvInit = value;
                NotifyChanged("AdvInit");
            }
        }

        ///<summary>
        /// The amount of the Advisor Normal operation advice;
        /// this will be the amount of spare parts of this type
        /// that will be required annually in normal circumstances.
        /// </summary>
        public string AdvNorm
        {
            get { return m_AdvNorm; }
            set
            {
                m_AdvNorm = value;
                NotifyChanged("AdvNorm");
            }
        }

        /// <summary>
        /// The actual amount of spare parts ordered.
        /// </summary>
        public int? OrderQnty
        {
            get { return m_OrderQnty; }
            set
            {
                m_OrderQnty = value;
                NotifyChanged("OrderQnty");
            }
        }

        public bool Status
        {
            get { return m_Status; }
            set
            {
                m_Status = value;
                NotifyChanged("Status");
            }
        }

        /// <summary>
        /// The identifier of the spare part of the SpareAdvice.
        /// </summary>
        [XmlIgnore()]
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
        /// The identifier of the SPIR-array to which this SpareAdvice-instance belongs.
        /// </summary>
        [XmlIgnore()]
        public int SpirID
        {
            get { return m_SpirID; }
            set
            {
                m_SpirID = value;
                NotifyChanged("SpirID");
            }
        }

        /// <summary>
        /// The Id of the supplier, actually an 'ERNum'
        /// </summary>
        public double SupplierID
        {
            get { return m_SupplierID; }
            set
            {
                m_SupplierID = value;
                NotifyChanged("SupplierID");
            }
        }

        /// <summary>
        /// The total amount of units for a spare part.
        /// </summary>
        public int TotalUnits
        {
            get { return m_TotalUnits; }
            set
            {
                m_TotalUnits = value;
                NotifyChanged("TotalUnits");
            }
        }

        /// <summary>
        /// Is this check box checked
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

        public string SPIRItemNo
        {
            get { return m_SPIRItemNo; }
            set
            {
                m_SPIRItemNo = value;
                NotifyChanged("SPIRItemNo");
            }
        }

        public DateTime? Ordered
        {
            get { return m_Ordered;}
            set
            {
                m_Ordered = value;
                NotifyChanged("Ordered");
            }
        }

        public bool Dubbele
        {
            get { return m_Dubbele; }
            set
            {
                m_Dubbele = value;
                NotifyChanged("Dubbele");
            }
        }

        /// <summary>
        /// The description lives in SAPMMDescription.EditedDescription. Reading it creates that
        /// description object on first access. The setter trims the value, so a null value throws
        /// when Trim is called.
        /// </summary>
        public string sparepartdescr
        {
            get { return SAPMMDescription.EditedDescription; }
            set
            {
                SAPMMDescription.EditedDescription = value.Trim();
                NotifyChanged("sparepartdescr");
            }
        }

        public bool IsSAPChecked
        {
            get { return m_IsSAPChecked; }
            set
            {
                m_IsSAPChecked = value;
                NotifyChanged("IsSAPChecked");
            }
        }

        public int SAPItems
        {
            get { return m_SAPItems; }
            set 
            {
                m_SAPItems = value;
                NotifyChanged("SAPItems");
            }
        }

        /// <summary>
        /// The amount of the EPC Commission.
        /// </summary>
        public string EPCCom
        {
            get { return m_EPCCom; }
            set
            {
                m_EPCCom = value;
                NotifyChanged("EPCCom");
            }
        }

        /// <summary>
        /// The amount of the EPC Initial advice
        /// this will be the amount of spare parts of this type
        /// that will be required throughout its first year of use.
        /// </summary>
        public string EPCInit
        {
            get { return m_EPCInit; }
            set
            {
                m_EPCInit = value;
                NotifyChanged("EPCInit");
            }
        }

        /// <summary>
        /// The amount of the EPC Normal operation advice;
        /// this will be the amount of spare parts of this type
        /// that will be required annually in normal circumstances.
        /// </summary>
        public string EPCNorm
        {
            get { return m_EPCNorm; }
            set
            {
                m_EPCNorm = value;
                NotifyChanged("EPCNorm");
            }
        }

        /// <summary>
        /// The review comments.
        /// </summary>
        public string SpirSpareReviewComments
        {
            get { return m_SpirSpareReviewComments; }
            set
            {
                m_SpirSpareReviewComments = value;
                NotifyChanged("SpirSpareReviewComments");
            }
        }

        public SAPMMDescription SAPMMDescription
        {
            // Created lazily from SpirID and SparePartID as they stand at first access. Set both
            // IDs before anything reads this property or sparepartdescr, because later ID changes
            // do not reach an existing description. The configuration is the shared instance from
            // GetInstance.
            get { return sapMMDescription ?? (sapMMDescription = new SAPMMDescription(SpirID, SparePartID) { Configuration = SAPMMDescriptionConfiguration.GetInstance() }); }
            set
            {
                // Assigning the same instance again returns early, so no change notification is
                // raised.
                if (ReferenceEquals(sapMMDescription, value))
                {
                    return;
                }
                sapMMDescription = value;
                NotifyChanged("SAPMMDescription");
            }
        }
        #endregion
        #region Additional Validation rules

        /// <summary>
        /// The advice fields use ^\d*$, so an empty entry passes. Signs, decimal points and spaces
        /// fail, and the correction delegate then clears the field to empty. For example, "12"
        /// passes and "1.5" is cleared.
        /// </summary>
        protected override List<Rule> CreateRules()
        {
            var rules = base.CreateRules();

            rules.Add(new RegexRule("SupplCom", "The Supplier Commission can only contain numbers.", @"^\d*$",
                      delegate { SupplCom = string.Empty; }));
            rules.Add(new RegexRule("SupplInit", "The Supplier Initial can only contain numbers.", @"^\d*$",
                      delegate { SupplInit = string.Empty; }));
            rules.Add(new RegexRule("SupplNorm", "The Supplier Normal Operation can only contain numbers.", @"^\d*$",
                      delegate { SupplNorm = string.Empty; }));
            rules.Add(new RegexRule("AdvCom", "The Advisor Commission can only contain numbers.", @"^\d*$",
                      delegate { AdvCom = string.Empty; }));
            rules.Add(new RegexRule("AdvInit", "The Advisor Initial can only contain numbers.", @"^\d*$",
                      delegate { AdvInit = string.Empty; }));
            rules.Add(new RegexRule("AdvNorm", "The Advisor Normal can only contain numbers.", @"^\d*$",
                      delegate { AdvNorm = string.Empty; }));
            rules.Add(new RegexRule("EPCCom", "The EPC Commission advice can only contain numbers.", @"^\d*$",
                      delegate { EPCCom = string.Empty; }));
            rules.Add(new RegexRule("EPCInit", "The EPC Initial advice can only contain numbers.", @"^\d*$",
                      delegate { EPCInit = string.Empty; }));
            rules.Add(new RegexRule("EPCNorm", "The EPC Normal advice can only contain numbers.", @"^\d*$",
                      delegate { EPCNorm = string.Empty; }));
            // Unlike the advice fields, this rule needs at least one digit. Its correction resets
            // the value to 0.
            rules.Add(new RegexRule("TotalUnits", "The Total Units can only contain numbers.", @"^\d+$", delegate { TotalUnits = 0; }));

            return rules;
        }

        #endregion

    }
}
