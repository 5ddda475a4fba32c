using System;
using System.Globalization;

namespace ObmeRex
{
    /// <summary>
    /// Fails a value that is not a number written with the column's decimal separator, or that
    /// has more decimals than the column allows.
    /// </summary>
    public class DoubleSapFieldValidation : ISapFieldValidation
    {
        public SapValidationError Error { get; private set; }

        public bool Validate(string field, ColumnDefinition columnDefinition)
        {
            if (columnDefinition == null)
            {
                throw new ArgumentNullException("columnDefinition");
            }

            // Empty values pass; required-value checks are not done here.
            if (string.IsNullOrEmpty(field))
            {
                return true;
            }

            // The group separator is the opposite of the decimal one, as in the conversion of
            // the fields.
            NumberFormatInfo numberFormat = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            numberFormat.NumberDecimalSeparator = columnDefinition.NumberDecimalSeparator;
            numberFormat.NumberGroupSeparator = columnDefinition.NumberDecimalSeparator == "," ? "." : ",";

            double number;
            int separator = field.LastIndexOf(columnDefinition.NumberDecimalSeparator, StringComparison.Ordinal);
            int decimals = separator < 0 ? 0 : field.Length - separator - columnDefinition.NumberDecimalSeparator.Length;
            if (double.TryParse(field, NumberStyles.Number, numberFormat, out number) && decimals <= columnDefinition.ColumnMaxDecimalPlaces)
            {
                return true;
            }

            Error = new SapValidationError
                {
                    Field = field,
                    FieldName = columnDefinition.ColumnName,
                    Message = string.Format("The value '{0}' in the column '{1}' could not be imported, because it is not a number with at most {2} decimals.{3}",
                                field, columnDefinition.ColumnName, columnDefinition.ColumnMaxDecimalPlaces, Environment.NewLine)
                };

            return false;
        }
    }
}
