/*
 * Checks one field value against its column's maximum length. On failure it records a
 * SapValidationError holding the value, the column name and a message.
 */
using System;

namespace ObmeRex
{
    public class LengthSapFieldValidation : ISapFieldValidation
    {
        public SapValidationError Error { get; private set; }

        public bool Validate(string field, ColumnDefinition columnDefinition)
        {
            if (columnDefinition == null)
            {
                throw new ArgumentNullException("columnDefinition");
            }

            // Null or empty values always pass, whatever the limit.
            if (string.IsNullOrEmpty(field))
            {
                return true;
            }

            // A value exactly at the limit passes. With ColumnMaxLength 10, a 10-character value
            // returns true and an 11-character value fails.
            if (field.Length <= columnDefinition.ColumnMaxLength)
            {
                return true;
            }

            Error = new SapValidationError
                {
                    Field = field,
                    FieldName = columnDefinition.ColumnName,
                    Message = string.Format("The value '{0}' in the column '{1}' could not be imported, because it is longer then {2} characters.{3}",
                                field, columnDefinition.ColumnName, columnDefinition.ColumnMaxLength, Environment.NewLine)
                };

            return false;
        }
    }
}
