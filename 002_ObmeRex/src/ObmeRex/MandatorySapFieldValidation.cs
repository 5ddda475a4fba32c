/*
 * Checks that a mandatory SAP field has a value. Null or empty text fails, and any other string,
 * including whitespace, passes.
 */
using System;
using Espir_Properties;

namespace ObmeRex
{
    public class MandatorySapFieldValidation : ISapFieldValidation
    {
        public SapValidationError Error { get; private set; }

        public bool Validate(string field, ColumnDefinition columnDefinition)
        {
            if (columnDefinition == null)
            {
                throw new ArgumentNullException("columnDefinition");
            }

            if (!string.IsNullOrEmpty(field))
            {
                return true;
            }

            // Error is set only on failure and is not reset by a later pass, so it holds the most
            // recent failure. The message ends with a newline.
            Error = new SapValidationError
            {
                Field = field,
                FieldName = columnDefinition.ColumnName, 
                Message = string.Format("The column '{0}' is mandatory, but has no value.{1}", 
                                        columnDefinition.ColumnName,
                                        Environment.NewLine)
            };

            return false;
        }
    }
}
