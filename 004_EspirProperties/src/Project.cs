using System;

namespace Espir_Properties
{
    /// <summary>
    /// One row of the Project table.
    /// </summary>
    [Serializable]
    public class Project : GenBusProp
    {
        private string m_ProjectCode = string.Empty;
        private string m_ProjectName = string.Empty;
        private string m_Operating = string.Empty;
        private string m_Plant = string.Empty;
        private string m_PlantNo = string.Empty;
        private string m_PasswordProj = string.Empty;
        private double m_budget;
        private DateTime m_LastOpened;
        private string m_Logo = string.Empty;
        private bool m_Abbrevname;
        private bool m_Ucasedescr;
        private bool m_Preview;
        private int m_Abbheight;
        private int m_Objheight;
        private int? m_RegionCode;
        private string m_RangeCounter = string.Empty;
        private string m_SRange = string.Empty;
        private string m_ERange = string.Empty;
        private MergedSharingScope m_MergeScope = MergedSharingScope.Region;
        private SpirList m_Spirs = new SpirList();

        /// <summary>
        /// The project code; codes starting with "###" are supplier projects.
        /// </summary>
        public string ProjectCode
        {
            get { return m_ProjectCode; }
            set
            {
                m_ProjectCode = value;
                NotifyChanged("ProjectCode");
            }
        }

        /// <summary>
        /// Name of the project.
        /// </summary>
        public string ProjectName
        {
            get { return m_ProjectName; }
            set
            {
                m_ProjectName = value;
                NotifyChanged("ProjectName");
            }
        }

        /// <summary>
        /// The operating company.
        /// </summary>
        public string Operating
        {
            get { return m_Operating; }
            set
            {
                m_Operating = value;
                NotifyChanged("Operating");
            }
        }

        /// <summary>
        /// The plant.
        /// </summary>
        public string Plant
        {
            get { return m_Plant; }
            set
            {
                m_Plant = value;
                NotifyChanged("Plant");
            }
        }

        /// <summary>
        /// The plant number.
        /// </summary>
        public string PlantNo
        {
            get { return m_PlantNo; }
            set
            {
                m_PlantNo = value;
                NotifyChanged("PlantNo");
            }
        }

        /// <summary>
        /// The project password.
        /// </summary>
        public string PasswordProj
        {
            get { return m_PasswordProj; }
            set
            {
                m_PasswordProj = value;
                NotifyChanged("PasswordProj");
            }
        }

        /// <summary>
        /// The project budget.
        /// </summary>
        public double budget
        {
            get { return m_budget; }
            set
            {
                m_budget = value;
                NotifyChanged("budget");
            }
        }

        /// <summary>
        /// When the project was last opened.
        /// </summary>
        public DateTime LastOpened
        {
            get { return m_LastOpened; }
            set
            {
                m_LastOpened = value;
                NotifyChanged("LastOpened");
            }
        }

        /// <summary>
        /// File type of the company logo.
        /// </summary>
        public string Logo
        {
            get { return m_Logo; }
            set
            {
                m_Logo = value;
                NotifyChanged("Logo");
            }
        }

        /// <summary>
        /// Whether abbreviated names are used.
        /// </summary>
        public bool Abbrevname
        {
            get { return m_Abbrevname; }
            set
            {
                m_Abbrevname = value;
                NotifyChanged("Abbrevname");
            }
        }

        /// <summary>
        /// Whether descriptions are in upper case.
        /// </summary>
        public bool Ucasedescr
        {
            get { return m_Ucasedescr; }
            set
            {
                m_Ucasedescr = value;
                NotifyChanged("Ucasedescr");
            }
        }

        /// <summary>
        /// Whether reports are previewed.
        /// </summary>
        public bool Preview
        {
            get { return m_Preview; }
            set
            {
                m_Preview = value;
                NotifyChanged("Preview");
            }
        }

        /// <summary>
        /// Height of the abbreviated name column.
        /// </summary>
        public int Abbheight
        {
            get { return m_Abbheight; }
            set
            {
                m_Abbheight = value;
                NotifyChanged("Abbheight");
            }
        }

        /// <summary>
        /// Height of the object type column.
        /// </summary>
        public int Objheight
        {
            get { return m_Objheight; }
            set
            {
                m_Objheight = value;
                NotifyChanged("Objheight");
            }
        }

        /// <summary>
        /// The region the project belongs to.
        /// </summary>
        public int? RegionCode
        {
            get { return m_RegionCode; }
            set
            {
                m_RegionCode = value;
                NotifyChanged("RegionCode");
            }
        }

        /// <summary>
        /// The last article number handed out from the project's range.
        /// </summary>
        public string RangeCounter
        {
            get { return m_RangeCounter; }
            set
            {
                m_RangeCounter = value;
                NotifyChanged("RangeCounter");
            }
        }

        /// <summary>
        /// Start of the project's article number range.
        /// </summary>
        public string SRange
        {
            get { return m_SRange; }
            set
            {
                m_SRange = value;
                NotifyChanged("SRange");
            }
        }

        /// <summary>
        /// End of the project's article number range.
        /// </summary>
        public string ERange
        {
            get { return m_ERange; }
            set
            {
                m_ERange = value;
                NotifyChanged("ERange");
            }
        }

        /// <summary>
        /// How widely merged spare parts are shared; Region unless set.
        /// </summary>
        public MergedSharingScope MergeScope
        {
            get { return m_MergeScope; }
            set
            {
                m_MergeScope = value;
                NotifyChanged("MergeScope");
            }
        }

        /// <summary>
        /// The SPIRs of the project.
        /// </summary>
        public SpirList Spirs
        {
            get { return m_Spirs; }
            set { m_Spirs = value; }
        }
    }
}
