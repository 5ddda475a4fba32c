/*
 * Checks one import field as a whole number in the invariant culture. An empty or null value
 * passes, and a failure stores its error for the validator to collect.
 */
using System;
using System.Globalization;

namespace ObmeRex
{
    /// <summary>
    /// Fails a value that is not a whole number.
    /// </summary>
    public class IntegerSapFieldValidation : ISapFieldValidation
    {
        public SapValidationError Error { get; private set; }

        public bool Validate(string field, ColumnDefinition columnDefinition)
        {
            if (columnDefinition == null)
            {
                throw new ArgumentNullException("columnDefinition");
            }

            // Empty values pass; required-value checks are not done here.
            int number;
            // NumberStyles.Integer allows white space around the value and a leading sign, so "
            // -12 " passes. "1.5", "1,000" and values beyond the Int32 range fail.
            if (string.IsNullOrEmpty(field) || int.TryParse(field, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return true;
            }

            // Only the latest failure is kept, so it must be read right after Validate returns
            // false.
            Error = new SapValidationError
                {
                    Field = field,
                    FieldName = columnDefinition.ColumnName,
                    Message = string.Format("The value '{0}' in the column '{1}' could not be imported, because it is not a whole number.{2}",
                                field, columnDefinition.ColumnName, Environment.NewLine)
                };

            return false;
        }
    }
}
