/*
 * Bundles a SpirList, a set of lookup DataTables, an advisor flag, remarks and a file version into
 * the root object of an XML export. XMLFunctions writes this object to a file and reads it back
 * with XmlSerializer, registering Spir, Equipment, SP and EquipUnit as extra known types. The
 * version is stored in the XML through StrVersion because EspirVersion itself is excluded with
 * XmlIgnore. The NonSerialized attributes affect only runtime binary serialization. XmlSerializer
 * works from the public read/write properties instead.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Espir_Properties
{
    [Serializable()]
    [XmlInclude(typeof(Spir))]
    [XmlRoot(ElementName = "ExportSpir", IsNullable = false)]
    public class ExportSpir
    {
        [NonSerialized()]
        private bool boolAdvisor;
        [NonSerialized()]
        private SpirList spirlist = new SpirList();
        /// <summary>
        /// Unlike the other tables this one has no NonSerialized attribute, so it takes part in
        /// binary serialization too.
        /// </summary>
        private DataTable expCompany = new DataTable("Company");
        [NonSerialized()]
        private DataTable expClassif = new DataTable("Classif");
        [NonSerialized()]
        private DataTable expMeasure = new DataTable("Measure");
        [NonSerialized()]
        private DataTable expAbbrevSuppl = new DataTable("AbbrevSuppl");
        [NonSerialized()]
        private DataTable expObjectType = new DataTable("ObjectType");
        [NonSerialized()]
        private DataTable expTypeIndic = new DataTable("TypeIndicator");
        [NonSerialized()]
        private DataTable expMaterial = new DataTable("Material");
        [NonSerialized()]
        private DataTable expOrigSpareManuf = new DataTable("OrigSpareManuf");
        [NonSerialized()]
        string strremarks = string.Empty;

        [XmlIgnore()]
        public ESPIRVersion EspirVersion = ESPIR_Environment.CurrentFileVersion;

        public ExportSpir()
        {
            // XmlSerializer builds instances through this constructor before setting properties,
            // so a file with no StrVersion element keeps the current file version.
            EspirVersion = ESPIR_Environment.CurrentFileVersion;
            // RemotingFormat only changes how the DataTable is written by binary serialization,
            // choosing XML over the binary format.
            this.expCompany.RemotingFormat = System.Data.SerializationFormat.Xml;
        }

        [XmlIgnore()]
        public bool HasNoVersionSet
        {
            get
            {
                // True when the version's string form is null or empty.
                return this.StrVersion == null || string.IsNullOrEmpty(this.StrVersion.ToString());
            }
        }

        public string StrVersion
        {
            get { return EspirVersion.ToString(); }
            // This setter is how a version read from XML replaces the default: a new ESPIRVersion
            // is built from the stored string.
            set { EspirVersion = new ESPIRVersion(value); }
        }

        public bool BoolAdvisor
        {
            get
            {
                return boolAdvisor;
            }
            set
            {
                boolAdvisor = value;
            }
        }

        public SpirList SpirList
        {
            get { return spirlist; }
            set { spirlist = value; }
        }

        public DataTable ExpCompany
        {
            get { return expCompany; }
            set { expCompany = value; }
        }

        public DataTable ExpClassif
        {
            get { return expClassif; }
            set { expClassif = value; }
        }

        public DataTable ExpMeasure
        {
            get { return expMeasure; }
            set { expMeasure = value; }
        }

        public DataTable ExpAbbrevSuppl
        {
            get { return expAbbrevSuppl; }
            set { expAbbrevSuppl = value; }
        }

        public DataTable ExpObjectType
        {
            get { return expObjectType; }
            set { expObjectType = value; }
        }

        public DataTable ExpTypeIndic
        {
            get { return expTypeIndic; }
            set { expTypeIndic = value; }
        }

        public DataTable ExpMaterial
        {
            get { return expMaterial; }
            set { expMaterial = value; }
        }

        public DataTable ExpOrigSpareManuf
        {
            get { return expOrigSpareManuf; }
            set { expOrigSpareManuf = value; }
        }

        public string StrRemarks
        {
            get
            {
                return strremarks;
            }
            set
            {
                strremarks = value;
            }
        }
    }

    public class XMLFunctions
    {
        public static void SerializeObject(object pObject, string path)
        {
            try
            {
                // XmlSerializer needs these extra types when instances of them appear where a less
                // specific type is declared.
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ExportSpir), new Type[] { typeof(Spir), typeof(Equipment), typeof(SP), typeof(EquipUnit) });
                // StreamWriter creates the file or overwrites an existing one at that path.
                TextWriter TW = new StreamWriter(path);
                xmlSerializer.Serialize(TW, pObject);
                TW.Close();
            }
            catch
            {
                // Failures from creating the file or serializing reach the caller with their
                // original stack trace.
                throw;
            }
        }

        public static ExportSpir DeserializeObject(string path)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ExportSpir), new Type[] { typeof(Spir), typeof(Equipment), typeof(SP), typeof(EquipUnit) });

            // FileMode.Open requires the file to exist, otherwise opening throws.
            FileStream FS = new FileStream(path, FileMode.Open);
            // The document's root element must match ExportSpir for the cast to succeed.
            ExportSpir result = (ExportSpir)xmlSerializer.Deserialize(FS);
            FS.Close();

            return result;
        }
    }
}
