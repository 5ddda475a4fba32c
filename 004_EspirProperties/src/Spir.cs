/*
 * Holds one SPIR as a serializable business object with XML root "Spir": header data, its
 * equipment and spare-part lists, session data and progress figures. Most header properties call
 * NotifyChanged on set, while the counters, exchange-rate and plant strings are plain stored
 * values. CreateRules adds non-blank and minimum-length checks with fallback texts to the base
 * rules. CompareTo orders SPIRs by concatenated text keys; the build type chooses the key set, and
 * in advisor builds SortMode picks the key order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

namespace Espir_Properties
{
    [Serializable]
    [XmlRoot("Spir", IsNullable = false)]
    public class Spir : GenBusProp, IComparable
    {
        #region fields
        /// <summary>
        /// NonSerialized keeps the id out of binary serialization and the XmlIgnore on SpirID keeps
        /// it out of XML, so a deserialized SPIR has id 0.
        /// </summary>
        [NonSerialized()]
        private int m_SpirID;
        private string m_FocalPointSuppl = string.Empty;
        private int m_EquipmSuppl;
        private string m_SupplRef = string.Empty;
        private string m_SpirDescrip = string.Empty;
        private string m_Remarks = string.Empty;
        private string m_SparePartAdvisor = string.Empty;
        private DateTime? m_SubmitDateSuppl;
        private int m_SpirIDSuppl;
        private string m_AdvSpirNo = string.Empty;
        /// <summary>
        /// A new SPIR starts at revision text "0.00".
        /// </summary>
        private string m_LastRevision = "0.00";
        private string m_ProjectCode = string.Empty;
        private string m_PurchaseOrder = string.Empty;
        private int m_SpareItems;
        private string m_OrgCurrency = string.Empty;
        /// <summary>
        /// Defaults to 1 in a new instance. Being NonSerialized and XmlIgnore, it comes back as 0
        /// after binary deserialization, which runs no field initializers, and as 1 after XML
        /// deserialization, which does.
        /// </summary>
        [NonSerialized()]
        private long m_UserCode = 1;
        /// <summary>
        /// Unlike the child lists of Equipment, these lists start null and stay null until
        /// assigned.
        /// </summary>
        private EquipmentList m_equipments;
        private SPList m_spareparts;
        private double dblexchangerate;
        private string strisocode = string.Empty;
        private string strprojectname = string.Empty;
        private string stroperating = string.Empty;
        private string strplant = string.Empty;
        private string strplantnumber = string.Empty;
        private string m_RoleDescr = string.Empty;
        private string m_SPIRReviewComments = string.Empty;
        private bool m_ExportProgressControl;
        private int m_lngTeller;
        private int m_lngOrdered;
        private int m_lngOrderQty;
        private int m_lngReady;
        private int m_EquipCount;
        /// <summary>
        /// -1 matches no case in CompareTo, so in an advisor build SortMode must be set to 0, 1 or
        /// 2 before SPIRs are sorted.
        /// </summary>
        private int m_SortMode = -1;
        #endregion

        #region Properties

        /// <summary>
        /// SPIR identifier
        /// </summary>
        [XmlIgnore()]
        public int SpirID
        {
            get { return m_SpirID; }
            set { m_SpirID = value; }
        }
        /// <summary>
        /// Supplier identifier 
        /// </summary>
        public int EquipmSuppl
        {
            get { return m_EquipmSuppl; }
            set
            {
                m_EquipmSuppl = value;
                NotifyChanged("EquipmSuppl");
            }
        }
        /// <summary>
        /// Supplier
        /// </summary>
        public string FocalPointSuppl
        {
            get { return m_FocalPointSuppl; }
            set
            {
                m_FocalPointSuppl = value;
                NotifyChanged("FocalPointSuppl");
            }
        }

        /// <summary>
        /// SPIR number
        /// </summary>
        public string SupplRef
        {
            get { return m_SupplRef; }
            set
            {
                m_SupplRef = value;
                NotifyChanged("SupplRef");
            }
        }

        /// <summary>
        /// Description of the SPIR
        /// </summary>
        public string SpirDescrip
        {
            get { return m_SpirDescrip; }
            set
            {
                m_SpirDescrip = value;
                NotifyChanged("SpirDescrip");
            }
        }

        /// <summary>
        /// Comments like the commercial conditions
        /// </summary>
        public string Remarks
        {
            get { return m_Remarks; }
            set
            {
                m_Remarks = value;
                NotifyChanged("Remarks");
            }
        }

        /// <summary>
        /// Free text to store the advisor reference number
        /// </summary>
        public string SparePartAdvisor
        {
            get { return m_SparePartAdvisor; }
            set
            {
                m_SparePartAdvisor = value;
                NotifyChanged("SparePartAdvisor");
            }
        }

        /// <summary>
        /// Date its last submitted
        /// </summary>
        public DateTime? SubmitDateSuppl
        {
            get { return m_SubmitDateSuppl; }
            set
            {
                m_SubmitDateSuppl = value;
                NotifyChanged("SubmitDateSuppl");
            }
        }

        /// <summary>
        /// id
        /// </summary>
        public int SpirIDSuppl
        {
            get { return m_SpirIDSuppl; }
            set
            {
                m_SpirIDSuppl = value;
                NotifyChanged("SpirIDSuppl");
            }
        }
        /// <summary>
        /// Setting the sort mode raises no change notification and is included in XML.
        /// </summary>
        public int SortMode
        {
            get { return m_SortMode; }
            set { m_SortMode = value; }
        }
        /// <summary>
        /// Advisor SPIR reference number
        /// </summary>
        public string AdvSpirNo
        {
            get { return m_AdvSpirNo; }
            set
            {
                m_AdvSpirNo = value;
                NotifyChanged("AdvSpirNo");
            }
        }
        /// <summary>
        /// (Actually a moneydata item) Stores the latest revsion of the item 
        /// </summary>
        public string LastRevision
        {
            get { return m_LastRevision; }
            set
            {
                m_LastRevision = value;
                NotifyChanged("LastRevision");
            }
        }

        public string ProjectCode
        {
            get { return m_ProjectCode; }
            set
            {
                m_ProjectCode = value;
                NotifyChanged("ProjectCode");
            }
        }

        public string PurchaseOrder
        {
            get { return m_PurchaseOrder; }
            set
            {
                m_PurchaseOrder = value;
                NotifyChanged("PurchaseOrder");
            }
        }
        /// <summary>
        /// The amount of spare parts for this SPIR
        /// </summary>
        public int SpareItems
        {
            get { return m_SpareItems; }
            set
            {
                m_SpareItems = value;
                NotifyChanged("SpareItems");
            }
        }

        public string OrgCurrency
        {
            get { return m_OrgCurrency; }
            set
            {
                m_OrgCurrency = value;
                NotifyChanged("OrgCurrency");
            }
        }
        /// <summary>
        /// Whether all of the items in the SPIR's spare part list have been 'reviewed'
        /// </summary>
        public bool ExportProgressControl
        {
            get { return m_ExportProgressControl; }
            set
            {
                m_ExportProgressControl = value;
                NotifyChanged("ExportProgressControl");
            }
        }

        #region session information

        /// <summary>
        /// The identifier of the user that work with this SPIR.
        /// This field is added for the phase out program for Moneydata. 
        /// </summary>
        [XmlIgnore()]
        public long UserCode
        {
            get { return m_UserCode; }
            set
            {
                m_UserCode = value;
                NotifyChanged("UserCode");
            }
        }

        [XmlIgnore()]
        public string RoleDescr
        {
            get { return m_RoleDescr; }
            set
            {
                m_RoleDescr = value;
                NotifyChanged("RoleDescr");
            }
        }

        #endregion
        /// <summary>
        /// list of equipment(can be subequipment)
        /// </summary>
        public EquipmentList Equipments
        {
            // Whole equipment list, which can include sub-equipment; the setter stores the list as
            // given and calls no notification.
            get { return m_equipments; }
            set { m_equipments = value; }
        }

        public SPList SpareParts
        {
            get { return m_spareparts; }
            set { m_spareparts = value; }
        }

        /// <summary>
        /// The progress counters and EquipCount are kept out of XML and set without change
        /// notification.
        /// </summary>
        [XmlIgnore()]
        public int LngTeller
        {
            get { return m_lngTeller; }
            set { m_lngTeller = value; }
        }

        [XmlIgnore()]
        public int LngOrdered
        {
            get { return m_lngOrdered; }
            set { m_lngOrdered = value; }
        }

        [XmlIgnore()]
        public int LngOrderQty
        {
            get { return m_lngOrderQty; }
            set { m_lngOrderQty = value; }
        }

        [XmlIgnore()]
        public int LngReady
        {
            get { return m_lngReady; }
            set { m_lngReady = value; }
        }


        [XmlIgnore()]
        public int EquipCount
        {
            get { return m_EquipCount; }
            set { m_EquipCount = value; }
        }

        /// <summary>
        /// The SPIR review comments.
        /// </summary>
        public string SPIRReviewComments
        {
            get { return m_SPIRReviewComments; }
            set
            {
                m_SPIRReviewComments = value;
                NotifyChanged("SPIRReviewComments");
            }
        }

        /// <summary>
        /// This property and the Str* properties below store values without NotifyChanged and,
        /// lacking XmlIgnore, take part in XML serialization.
        /// </summary>
        public double DblExchangerate
        {
            get { return dblexchangerate; }
            set { dblexchangerate = value; }
        }

        public string StrIsocode
        {
            get { return strisocode; }
            set { strisocode = value; }
        }
        public string StrProjectname
        {
            get { return strprojectname; }
            set { strprojectname = value; }
        }
        public string StrOperating
        {
            get { return stroperating; }
            set { stroperating = value; }
        }
        public string StrPlant
        {
            get { return strplant; }
            set { strplant = value; }
        }
        public string StrPlantnumber
        {
            get { return strplantnumber; }
            set { strplantnumber = value; }
        }

        /// <summary>
        /// Auto-properties for progress and user-role tables, set without change notification.
        /// </summary>
        public DataTable SpirProgress
        {
            get;
            set;
        }
        public DataTable SpirUserRole
        {
            get;
            set;
        }

        #endregion
        #region Additional Validation rules

        protected override List<Rule> CreateRules()
        {
            List<Rule> rules = base.CreateRules();
            // Trims before testing, so a whitespace-only description fails; the fallback text
            // passes.
            rules.Add(new SimpleRule("SpirDescrip", "Description cannot be blank.",
                                     delegate { return SpirDescrip.Trim().Length != 0; },
                                     delegate { SpirDescrip = "Please supply a valid description"; }));
            // Counts raw length without trimming: "1234" fails and "12345678a" passes, but five
            // spaces also pass. The fallback "New Purchase Order" is long enough to pass.
            rules.Add(new SimpleRule("PurchaseOrder",
                                     "Purchase Order cannot be blank and must consist of at least 5 characters.\nIf several SPIRs have the same purchase order no. then the no. should read e.g.:\n12345678a, 12345678b, 12345678c etc. ",
                                     delegate { return PurchaseOrder.Length >= 5; },
                                     delegate { PurchaseOrder = "New Purchase Order"; }));
            // Like the description rule, this trims first, so whitespace-only supplier references
            // fail.
            rules.Add(new SimpleRule("SupplRef", "Supplier reference cannot be blank.",
                                     delegate { return SupplRef.Trim().Length != 0; },
                                     delegate { SupplRef = "Please supply a valid supplier reference"; }));
            // Commercial conditions are held in Remarks and get the same trimmed non-blank check.
            rules.Add(new SimpleRule("Remarks", "Commercial conditions cannot be blank.",
                                     delegate { return Remarks.Trim().Length != 0; },
                                     delegate { Remarks = "Please supply valid commercial conditions."; }));
            return rules;
        }

        #endregion

        /// <summary>
        /// Returns a negative, zero or positive string comparison of keys built from both SPIRs. A
        /// null or non-Spir argument fails the type test and throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Spir)
            {
                Spir target = obj as Spir;
                // Only this instance's m_SortMode is consulted; the target's own SortMode plays no
                // part.
                if (CurrentBuild.IsAdvisorBuild)
                {
                    switch (m_SortMode)
                    {
                        case 0:
                            // The fields are concatenated rather than compared one by one.
                            // RoleDescr "A" with PO "B1" and RoleDescr "AB" with PO "1" both yield
                            // "AB1 - ", so the description decides.
                            return (RoleDescr + PurchaseOrder + " - " + SpirDescrip).CompareTo(target.RoleDescr + target.PurchaseOrder + " - " + target.SpirDescrip);
                        case 1:
                            // Description first: "Pump - 99999" sorts before "Valve - 11111"
                            // whatever the order numbers are.
                            return (SpirDescrip + " - " + PurchaseOrder).CompareTo(target.SpirDescrip + " - " + target.PurchaseOrder);
                        case 2:
                            // Purchase order first, so SPIRs with the same order number group
                            // together and are then ordered by description.
                            return (PurchaseOrder + " - " + SpirDescrip).CompareTo(target.PurchaseOrder + " - " + target.SpirDescrip);
                    }
                }
                else
                {
                    // Non-advisor builds ignore SortMode and order by supplier reference, then
                    // description.
                    return (SupplRef + " - " + SpirDescrip).CompareTo(target.SupplRef + " - " + target.SpirDescrip);
                }
            }
            // Reached for null or non-Spir arguments. In advisor builds it is also reached when
            // SortMode is not 0, 1 or 2, including the default -1.
            throw new ArgumentException("Object is not a SPir");

        }
    }
}
