using System.Collections.Generic;
using System.Data;

namespace Espir_Properties
{
    /// <summary>
    /// The criteria of a search and its results. A criterion left empty is not searched on.
    /// </summary>
    public class Search
    {
        /// <summary>
        /// What is searched for: "SPIR", "EQUIPMENT" or "SPAREPART".
        /// </summary>
        public string Level { get; set; } = string.Empty;

        /// <summary>
        /// Set when the search could not be run.
        /// </summary>
        public string Message { get; set; } = string.Empty;

        /// <summary>
        /// The project searched in.
        /// </summary>
        public string ProjectName { get; set; } = string.Empty;

        /// <summary>
        /// The rows found.
        /// </summary>
        public DataTable FindResults { get; set; }

        /// <summary>
        /// The users whose SPIRs are searched; empty means no restriction.
        /// </summary>
        public List<long> UserCodes { get; set; } = new List<long>();

        /// <summary>
        /// Equipment supplier.
        /// </summary>
        public string Equipsuppl { get; set; } = string.Empty;

        /// <summary>
        /// Supplier reference of the SPIR.
        /// </summary>
        public string Supplref { get; set; } = string.Empty;

        /// <summary>
        /// SPIR description.
        /// </summary>
        public string Spirdescrip { get; set; } = string.Empty;

        /// <summary>
        /// Requisition number.
        /// </summary>
        public string Reqnr { get; set; } = string.Empty;

        /// <summary>
        /// Purchase order number.
        /// </summary>
        public string Ponumber { get; set; } = string.Empty;

        /// <summary>
        /// Equipment manufacturer.
        /// </summary>
        public string Equipmanuf { get; set; } = string.Empty;

        /// <summary>
        /// Equipment model/type number.
        /// </summary>
        public string Equipmodelno { get; set; } = string.Empty;

        /// <summary>
        /// Equipment number.
        /// </summary>
        public string Equipeqno { get; set; } = string.Empty;

        /// <summary>
        /// Equipment tag number.
        /// </summary>
        public string Equiptagno { get; set; } = string.Empty;

        /// <summary>
        /// Equipment object type.
        /// </summary>
        public string EquipObjectType { get; set; } = string.Empty;

        /// <summary>
        /// 0 finds any equipment, 1 only bulk items, any other value only items that are not bulk.
        /// </summary>
        public int EquipBulkItem { get; set; }

        /// <summary>
        /// Part number of the original or the equipment manufacturer.
        /// </summary>
        public string Spparteqmanufartno { get; set; } = string.Empty;

        /// <summary>
        /// Name of the original or the equipment manufacturer.
        /// </summary>
        public string Spparteqmanufname { get; set; } = string.Empty;

        /// <summary>
        /// ESPIR article number.
        /// </summary>
        public string Sppartadvartno { get; set; } = string.Empty;

        /// <summary>
        /// Spare part description.
        /// </summary>
        public string Sppartdescription { get; set; } = string.Empty;

        /// <summary>
        /// Material group.
        /// </summary>
        public string Sppartmaterialgroup { get; set; } = string.Empty;

        /// <summary>
        /// Second user-defined field.
        /// </summary>
        public string Sppartuserdefined2 { get; set; } = string.Empty;

        /// <summary>
        /// Extra manufacturer information (first user-defined field).
        /// </summary>
        public string SppartExtraMnfInfo { get; set; } = string.Empty;

        /// <summary>
        /// EPC article number.
        /// </summary>
        public string SppartEpcArtNo { get; set; } = string.Empty;

        /// <summary>
        /// SAP MM article number.
        /// </summary>
        public string SppartSAPMMArtArtNo { get; set; } = string.Empty;
    }
}
