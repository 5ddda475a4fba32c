/*
 * Defines the seven MainBulk columns by index, type, name and maximum length. The base class then
 * runs their validations on the fields of each row.
 */
using System.Collections.Generic;

namespace ObmeRex
{
    /// <summary>
    /// Validator for the SAP MainBulk (material master) fields, in the column order and lengths
    /// of the MainBulk table.
    /// </summary>
    public sealed class MainbulkSapFieldValidator : BaseSapFieldValidator
    {
        public MainbulkSapFieldValidator()
        {
            // Only MATNR gets its own validation list here, length and mandatory. The other
            // columns are built without a list.
            ColumnDefinitions = new List<ColumnDefinition>()
                       {
                           new ColumnDefinition(0, typeof (string), "MATNR", 18,
                               new List<ISapFieldValidation>() { new LengthSapFieldValidation(), new MandatorySapFieldValidation() }),
                           new ColumnDefinition(1, typeof (string), "MEINS", 3),
                           new ColumnDefinition(2, typeof (string), "MAKTX", 40),
                           new ColumnDefinition(3, typeof (string), "MFRPN", 40),
                           new ColumnDefinition(4, typeof (string), "MFRNR", 10),
                           new ColumnDefinition(5, typeof (string), "MATKL", 9),
                           new ColumnDefinition(6, typeof (string), "MTART", 4),
                       };
        }
    }
}
