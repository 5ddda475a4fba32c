/*
 * Defines the seven-column layout that the SAP field validator base class uses to check location
 * rows; it is built once in the constructor. Only the first two string columns carry the length
 * and mandatory validations. The two double columns take the decimal separator given to the
 * constructor.
 */
using System.Collections.Generic;

namespace ObmeRex
{
    public sealed class LocationSapFieldValidator : BaseSapFieldValidator
    {
        /// <summary>
        /// NumberDecimalSeparator must be assigned before the column definitions are built, because
        /// they read it; the other order would hand them null.
        /// </summary>
        public LocationSapFieldValidator(string numberDecimalSeparator)
        {
            NumberDecimalSeparator = numberDecimalSeparator;
            ColumnDefinitions = GetLocationColumnDefinitions();
        }

        public string NumberDecimalSeparator { get; private set; }

        private List<ColumnDefinition> GetLocationColumnDefinitions()
        {
            // A single list instance is shared by both validated columns.
            var defaultValidations =
                new List<ISapFieldValidation>() { new LengthSapFieldValidation(), new MandatorySapFieldValidation() };

            return new List<ColumnDefinition>()
                       {
                           new ColumnDefinition(0, typeof (string), "MATNR", 18, defaultValidations),
                           new ColumnDefinition(1, typeof (string), "WERKS", 4, defaultValidations),
                           new ColumnDefinition(2, typeof (string), "WAERS", 5),
                           new ColumnDefinition(3, typeof (double), 2, NumberDecimalSeparator, "VERPR"),
                           new ColumnDefinition(4, typeof (int), "PEINH"),
                           new ColumnDefinition(5, typeof (int), "PLIFZ"),
                           new ColumnDefinition(6, typeof (double), 3, NumberDecimalSeparator, "MINBE"),
                       };
        }
    }
}
