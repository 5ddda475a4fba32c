/*
 * A plain data holder for one material record's text fields; SAPMMDescriptionSynchronizer reads
 * MaterialDescription from it. All properties start null.
 */
using System;

namespace Espir_Properties.Objects
{
    public class MainBulk
    {
        public String MaterialNo { get; set; }
        public String BaseUnitOfMeasure { get; set; }
        public String MaterialDescription { get; set; }
        public String ManufacturerPartNo { get; set; }
        public String ManufacturerNo { get; set; }
        public String MaterialGroup { get; set; }
        public String MaterialType { get; set; }
        public String CleanManufacturerPartNo { get; set; }
    }
}
