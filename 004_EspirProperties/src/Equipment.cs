/*
 * Holds one piece of SPIR equipment as a serializable business object; most property setters store
 * the value and then call NotifyChanged with the property name. The equipment carries its own
 * sub-equipment, spare-part and unit lists. The BoM title text is not kept in a field of its own:
 * EquipBom reads and writes it through an EquipmentBoMTitle that BoMTitle builds and caches on
 * first access. CreateRules extends the base rule list with field checks, each paired with a
 * fallback value. Identifiers and controller handles are marked XmlIgnore, so they drop out of XML
 * serialization and come back at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Espir_Properties
{
    [Serializable]
    public class Equipment : GenBusProp
    {

        #region Fields

        /// <summary>
        /// The equipment id is passed to EquipmentBoMTitle when the title is first built, so it
        /// must be set before BoMTitle or EquipBom is first read.
        /// </summary>
        private double m_SpirEquipID;
        private int m_SpirID;
        private string m_EquipmentNo = string.Empty;
        private string m_EquipOrderRef = string.Empty;
        private string m_NumberUnits = string.Empty;
        private string m_EquipType = string.Empty;
        private string m_EquipModel = string.Empty;
        private string m_UnitNo = string.Empty;
        /// <summary>
        /// Starts at "0", which already satisfies the digits-only PenaltyCost rule.
        /// </summary>
        private string m_PenaltyCost = "0";
        private string m_PathToDoc = string.Empty;
        /// <summary>
        /// Starts null, unlike most string fields here, which start empty; m_ObjectType below does
        /// the same.
        /// </summary>
        private string m_ClassifCode;
        private string m_TagNumber = string.Empty;
        private int m_EquipManuf;
        private double m_ParentEquip;
        private bool m_CheckField;
        private bool m_BulkIndicator;
        /// <summary>
        /// The child lists start empty, so a new equipment can be filled without null checks; their
        /// setters accept any value, including null.
        /// </summary>
        private SPList m_Sparepart = new SPList();
        private EquipmentList m_SubEquipment = new EquipmentList();
        private EquipmentUnitsList m_EquipmentUnits = new EquipmentUnitsList();
        private string m_ObjectType;
        private string m_ObjectTypeAndText = string.Empty;
        /// <summary>
        /// Cached title object; it stays null until BoMTitle is first read or assigned.
        /// </summary>
        private EquipmentBoMTitle equipmentBoMTitle;
        private string m_EquipBom = string.Empty;
        /// <summary>
        /// Controller handles, typed as object and kept out of XML.
        /// </summary>
        private object m_SubEquipHolderId;
        private object m_SpareHolderId;
        private bool m_IsSubEquipment;
        private string m_EqReviewComments = string.Empty;
        /// <summary>
        /// Decides which EquipmentBoMTitle constructor BoMTitle uses, and on its own makes
        /// HasBoMTitle true when positive.
        /// </summary>
        private int m_Segment1ID;
        private bool isSubSubEquipment = false;

        #endregion
        #region Constructor

        public Equipment()
        {
        }

        public Equipment(IDatabase database)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// The identifier of this equipment instance.
        /// </summary>
        [XmlIgnore()]
        public double SpirEquipID
        {
            get { return m_SpirEquipID; }
            set { m_SpirEquipID = value; }
        }

        /// <summary>
        /// The identifier of the Equipment object.
        /// </summary>
        public string EquipmentNo
        {
            get { return m_EquipmentNo; }
            set
            {
                m_EquipmentNo = value;
                NotifyChanged("EquipmentNo");
            }
        }

        /// <summary>
        /// Get/set all respective units of this piece of equipment.
        /// </summary>
        public EquipmentUnitsList EquipmentUnits
        {
            get { return m_EquipmentUnits; }
            set { m_EquipmentUnits = value; }
        }

        /// <summary>
        /// The suppliers reference for an order.
        /// </summary>
        public string EquipOrderRef
        {
            get { return m_EquipOrderRef; }
            set
            {
                m_EquipOrderRef = value;
                NotifyChanged("EquipOrderRef");
            }
        }

        /// <summary>
        /// The number of units.
        /// </summary>
        public string NumberUnits
        {
            get { return m_NumberUnits; }
            set
            {
                m_NumberUnits = value;
                NotifyChanged("NumberUnits");
            }
        }

        /// <summary>
        /// The equipments type, comes from the equipcomm-tane field.
        /// </summary>
        public string EquipType
        {
            get { return m_EquipType; }
            set
            {
                m_EquipType = value;
                NotifyChanged("EquipType");
            }
        }

        /// <summary>
        /// The equipments diescription, comes from equipcomm-descr
        /// </summary>
        public string EquipModel
        {
            get { return m_EquipModel; }
            set
            {
                m_EquipModel = value;
                NotifyChanged("EquipModel");
            }
        }

        /// <summary>
        /// Unit number.
        /// </summary>
        public string UnitNo
        {
            get { return m_UnitNo; }
            set
            {
                m_UnitNo = value;
                NotifyChanged("UnitNo");
            }
        }

        /// <summary>
        /// Penalty cost per day, varchar 2000. 
        /// </summary>
        public string PenaltyCost
        {
            get { return m_PenaltyCost; }
            set
            {
                m_PenaltyCost = value;
                NotifyChanged("PenaltyCost");
            }
        }

        /// <summary>
        /// Path to an additional document with
        /// additional details that cannot be entered on our tool.
        /// </summary>
        public string PathToDoc
        {
            get { return m_PathToDoc; }
            set
            {
                m_PathToDoc = value;
                NotifyChanged("PathToDoc");
            }
        }

        /// <summary>
        /// The identifier of the SPIR to which this equipment instance belongs.
        /// </summary>
        [XmlIgnore()]
        public int SpirID
        {
            get { return m_SpirID; }
            set { m_SpirID = value; }
        }

        /// <summary>
        /// The classification code of this equipment.
        /// </summary>
        public string ClassifCode
        {
            get { return m_ClassifCode; }
            set
            {
                m_ClassifCode = value;
                NotifyChanged("ClassifCode");
            }
        }

        /// <summary>
        /// TAG - number of this equipment.
        /// </summary>
        public string TagNumber
        {
            get { return m_TagNumber; }
            set
            {
                m_TagNumber = value;
                NotifyChanged("TagNumber");
            }
        }

        /// <summary>
        /// The Id of the manufacturer, actually an 'ERNum'
        /// </summary>
        public int EquipManuf
        {
            get { return m_EquipManuf; }
            set
            {
                m_EquipManuf = value;
                NotifyChanged("EquipManuf");
            }
        }

        ///<summary>
        /// Possible subequipment. An empty Double equipment-id means this
        /// equipment isn't a subequipment of some other equipment
        /// whose identity can be found in ParentEquip
        /// </summary>
        public double ParentEquip
        {
            get { return m_ParentEquip; }
            set
            {
                m_ParentEquip = value;
                NotifyChanged("ParentEquip");
            }
        }

        /// <summary>
        /// Whether this checkbox is checked.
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

        /// <summary>
        /// If not checked, an item by item description
        /// should be provided. Otherwise the pirces
        /// provided from and to SAP should be considered
        /// as 'bulk pricing'.
        /// </summary>
        public bool BulkIndicator
        {
            get { return m_BulkIndicator; }
            set
            {
                m_BulkIndicator = value;
                NotifyChanged("BulkIndicator");
            }
        }

        /// <summary>
        /// Has no storage of its own: reading returns the title's TruncatedTitle and writing sets
        /// its EditedTitle, both through BoMTitle. Any access therefore builds and caches a title
        /// if none exists yet.
        /// </summary>
        public string EquipBom
        {
            get
            {
                var bomTitle = this.BoMTitle;
                return bomTitle.TruncatedTitle;
            }
            set
            {
                var bomTitle = this.BoMTitle;
                bomTitle.EditedTitle = value;
                NotifyChanged("EquipBom");
            }
        }

		[XmlIgnore()]
		public int Segment1ID { get => m_Segment1ID; set => m_Segment1ID = value; }

		/// <summary>
		/// Tests without building a title. After any read of BoMTitle or EquipBom it becomes true,
		/// because that read caches a title object.
		/// </summary>
		[XmlIgnore()]
		public bool HasBoMTitle => equipmentBoMTitle != null || m_Segment1ID > 0;

        public EquipmentBoMTitle BoMTitle
        {
            get 
            {
                // The cached title is returned as is, so changing Segment1ID or SpirEquipID after
                // the first read does not rebuild it.
                if (equipmentBoMTitle != null)
                {
                    return equipmentBoMTitle;
                }
                // A positive Segment1ID selects the constructor that also receives
                // ESPIR_Environment.Database and the configuration. Zero or negative values build
                // the title from SpirEquipID alone and then attach the configuration.
                if (m_Segment1ID > 0)
                {
                    this.equipmentBoMTitle = new EquipmentBoMTitle(ESPIR_Environment.Database, BoMTitleConfiguration.GetInstance(), this.SpirEquipID);
                }
                else
                {
                    this.equipmentBoMTitle = new EquipmentBoMTitle(this.SpirEquipID) { Configuration = BoMTitleConfiguration.GetInstance() };
                }
                return this.equipmentBoMTitle;
            }
            // Assigning null clears the cache, so the next read rebuilds the title from the
            // current Segment1ID and SpirEquipID.
            set { equipmentBoMTitle = value; 
                NotifyChanged("EquipmentBoMTitle"); }
        }

        /// <summary>
        /// The equipment review comments.
        /// </summary>
        public string EqReviewComments
        {
            get { return m_EqReviewComments; }
            set
            {
                m_EqReviewComments = value;
                NotifyChanged("EqReviewComments");
            }
        }

        public string ObjectType
        {
            get { return m_ObjectType; }
            set
            {
                m_ObjectType = value;
                NotifyChanged("ObjectType");
            }
        }

        public string ObjectTypeAndText
        {
            get { return m_ObjectTypeAndText; }
            set
            {
                m_ObjectTypeAndText = value;
                NotifyChanged("ObjectTypeAndText");
            }
        }

        public EquipmentList SubEquipment
        {
            get { return this.m_SubEquipment; }
            set { this.m_SubEquipment = value; }
        }
        
        public SPList Spareparts
        {
            get { return this.m_Sparepart; }
            set { this.m_Sparepart = value; }
        }
        
        /// <summary>
        /// Handle to the Sub Equipment controller.
        /// </summary>
        [XmlIgnore()]
        public object SubEquipHolderId
        {
            get { return this.m_SubEquipHolderId; }
            set { this.m_SubEquipHolderId = value; }
        }
        /// <summary>
        /// Handle to the Spare Part controller.
        /// </summary>
        [XmlIgnore()]
        public object SpareHolderId
        {
            get { return this.m_SpareHolderId; }
            set { this.m_SpareHolderId = value; }
        }

        /// <summary>
        /// Kept out of XML, unlike IsSubSubEquipment below, so this flag is false after an XML
        /// round trip.
        /// </summary>
        [XmlIgnore()]
        public bool IsSubEquipment
        {
            get { return this.m_IsSubEquipment; }
            set { this.m_IsSubEquipment = value; }
        }

        public bool IsSubSubEquipment
        {
            get { return this.isSubSubEquipment; }
            set { this.isSubSubEquipment = value; }
        }
        #endregion

        #region Additional Validation rules

        /// <summary>
        /// Each added rule names a property, a message, a check and a delegate that writes a
        /// fallback value; every fallback here passes its own check.
        /// </summary>
        protected override List<Rule> CreateRules()
        {
            List<Rule> rules = base.CreateRules();
            // Accepts a non-negative number with at most two decimal places, with whitespace
            // allowed around it. " 12 " and "3.75" match, while "1.234", "-2" and "" do not. The
            // fallback is "1".
            rules.Add(new RegexRule("NumberUnits", "The number of units can only contain positive numbers.", @"^\s*\d+(\.\d{1,2})?\s*$",
                                    delegate { NumberUnits = "1"; }));
            // The check trims first, so whitespace-only text fails here. The description rule
            // below tests Length only, so "  " passes there.
            rules.Add(new SimpleRule("EquipType", "Manuf. model/type number cannot be blank.",
                                     delegate { return EquipType.Trim() != string.Empty; },
                                     delegate { EquipType = "Please supply a valid Manuf. model/type number."; }));
            rules.Add(new SimpleRule("EquipModel", "Description cannot be blank.",
                                     delegate { return EquipModel.Length != 0; },
                                     delegate { EquipModel = "Please supply a valid description"; }));
            // ^\d*$ also accepts the empty string; "12.5" and "-1" fail, and the fallback is "0".
            rules.Add(new RegexRule("PenaltyCost", "The penalty cost/day can only contain numbers.", @"^\d*$",
                                    delegate { PenaltyCost = "0"; }));
            return rules;
        }

        #endregion
    }
}
