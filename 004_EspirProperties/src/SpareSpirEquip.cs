/*
 * Links a spare part to an equipment item and holds the details of that link: the quantity used in
 * the equipment, drawing and position numbers, consumption rate, a check flag and three document
 * links. Every setter except SpareSpirEquipID raises NotifyChanged with the property name on each
 * assignment, even when the value is unchanged. SpareSpirEquipID is also left out of XML.
 * CreateRules adds three validation rules to the base set, each with a fix action that puts a
 * valid value in place.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Espir_Properties
{
    /// <summary>
    /// This class keeps track of spare parts
    /// </summary>
    [Serializable]
    public class SpareSpirEquip : GenBusProp
    {
        #region Fields

        /// <summary>
        /// Starts at 0, which fails the NoPartsEquip rule until a count is set.
        /// </summary>
        private int m_NoPartsEquip;
        private string m_PartIndic;
        /// <summary>
        /// Drawing and position numbers start empty, so a new link fails the two blank checks until
        /// they are filled in or fixed to "-".
        /// </summary>
        private string m_DrawNo = String.Empty;
        private string m_PosNo = String.Empty;
        /// <summary>
        /// Defaults to "-"; no rule here checks this field.
        /// </summary>
        private string m_ConsumsRate = "-";
        /// <summary>
        /// A double, matching the double equipment ids used for SpirEquip rows.
        /// </summary>
        private double m_SpirEquipID;
        private int m_SparePartID;
        private int m_SpareSpirEquipID;
        private bool m_CheckField;
        private string m_URLTechSpec = String.Empty;
        private string m_URLManufDraw = String.Empty;
        private string m_URLTechManual = String.Empty;
        private string m_DrawNoLong = string.Empty;
        private string m_PosNoLong = string.Empty;



        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets NoPartsEquip
        /// </summary>
        public int NoPartsEquip
        {
            get { return m_NoPartsEquip; }
            set
            {
                m_NoPartsEquip = value;
                NotifyChanged("NoPartsEquip");
            }
        }

        /// <summary>
        /// Gets or sets PartIndic
        /// </summary>
        public string PartIndic
        {
            get { return m_PartIndic; }
            set
            {
                m_PartIndic = value;
                NotifyChanged("PartIndic");
            }
        }

        /// <summary>
        /// Gets or sets DrawNo
        /// </summary>
        public string DrawNo
        {
            get { return m_DrawNo; }
            set
            {
                m_DrawNo = value;
                NotifyChanged("DrawNo");
            }
        }

        /// <summary>
        /// Gets or sets PosNo
        /// </summary>
        public string PosNo
        {
            get { return m_PosNo; }
            set
            {
                m_PosNo = value;
                NotifyChanged("PosNo");
            }
        }

        /// <summary>
        /// Gets or sets ConsumsRate
        /// </summary>
        public string ConsumsRate
        {
            get { return m_ConsumsRate; }
            set
            {
                m_ConsumsRate = value;
                NotifyChanged("ConsumsRate");
            }
        }

        /// <summary>
        /// Gets or sets SpirEquipID
        /// </summary>
        public double SpirEquipID
        {
            get { return m_SpirEquipID; }
            set
            {
                m_SpirEquipID = value;
                NotifyChanged("SpirEquipID");
            }
        }

        /// <summary>
        /// Gets or sets SparePartID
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
        /// Gets or sets SpareSpirEquipID
        /// </summary>
        [XmlIgnore]
        public int SpareSpirEquipID
        {
            get { return m_SpareSpirEquipID; }
            // Has no NotifyChanged call, so setting the id raises no change notification.
            set { m_SpareSpirEquipID = value; }
        }

        /// <summary>
        /// Gets or sets CheckField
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
        /// Gets or sets URLTechSpec
        /// </summary>
        public string URLTechSpec
        {
            get { return m_URLTechSpec; }
            set
            {
                m_URLTechSpec = value;
                NotifyChanged("URLTechSpec");
            }
        }

        /// <summary>
        /// Gets or sets URLManufDraw
        /// </summary>
        public string URLManufDraw
        {
            get { return m_URLManufDraw; }
            set
            {
                m_URLManufDraw = value;
                NotifyChanged("URLManufDraw");
            }
        }

        /// <summary>
        /// Gets or sets URLTechManual
        /// </summary>
        public string URLTechManual
        {
            get { return m_URLTechManual; }
            set
            {
                m_URLTechManual = value;
                NotifyChanged("URLTechManual");
            }
        }

        /// <summary>
        /// The long forms notify like the other setters; no rule checks them.
        /// </summary>
        public string DrawNoLong
        {
            get { return m_DrawNoLong; }
            set
            {
                m_DrawNoLong = value;
                NotifyChanged("DrawNoLong");
            }
        }

        public string PosNoLong
        {
            get { return m_PosNoLong; }
            set
            {
                m_PosNoLong = value;
                NotifyChanged("PosNoLong");
            }
        }



        #endregion
        #region Methods

        /// <summary>
        /// Create a list with validation rules
        /// </summary>
        /// <returns>List with validation rules</returns>
        protected override List<Rule> CreateRules()
        {
            // Starts from the base class rules, so those keep applying alongside the three added
            // here.
            List<Rule> retval = base.CreateRules();
            // The pattern accepts whole numbers from 1 up; the fix action resets the count to 1.
            retval.Add(new RegexRule("NoPartsEquip", "The number of parts can only contain positive numbers.", @"^[1-9][0-9]*$",
                delegate
                {
                    // Against the pattern, "0" and "012" fail and "12" passes; the fix goes
                    // through the setter and so raises NotifyChanged.
                    NoPartsEquip = 1;
                }
                ));

            retval.Add(new SimpleRule("DrawNo", "Drawing number cannot be blank.",
                delegate
                {
                    // Only an empty string counts as blank; a value made of spaces passes this
                    // check.
                    return (DrawNo.Length != 0);
                },
                 delegate
                 {
                     // The fix puts in a dash, which is non-empty and so satisfies the check.
                     DrawNo = "-";
                 }
                ));

            retval.Add(new SimpleRule("PosNo", "Position number cannot be blank.",
               delegate
               {
                   return (PosNo.Length != 0);
               },
                delegate
                {
                    // Same fix as DrawNo: a dash makes the position number non-empty.
                    PosNo = "-";
                }
               ));

            return retval;
        }
        #endregion
    }
}
