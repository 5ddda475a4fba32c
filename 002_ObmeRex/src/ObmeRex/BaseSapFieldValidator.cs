using System.Collections.Generic;
using System.Text;

namespace ObmeRex
{
    /// <summary>
    /// Runs the validations of each column definition over the fields of one import row. A
    /// subclass sets the column definitions.
    /// </summary>
    public abstract class BaseSapFieldValidator : ISapFieldValidator
    {
        protected BaseSapFieldValidator()
        {
            ValidationErrors = new List<SapValidationError>();
        }

        public bool AreFieldsValid
        {
            get { return ValidationErrors.Count == 0; }
        }

        public List<SapValidationError> ValidationErrors { get; private set; }

        public int NumberOfErrors
        {
            get { return ValidationErrors.Count; }
        }

        public List<ColumnDefinition> ColumnDefinitions { get; protected set; }

        /// <summary>
        /// The messages of all errors of the last Validate, one after the other.
        /// </summary>
        public string GetAllErrorMessagesAsText()
        {
            StringBuilder text = new StringBuilder();
            foreach (SapValidationError error in ValidationErrors)
            {
                text.Append(error.Message);
            }
            return text.ToString();
        }

        /// <summary>
        /// Validates the field at each column's index; a row too short for a column gives that
        /// column no value. Every failed validation adds its error.
        /// </summary>
        public void Validate(List<string> fields)
        {
            ValidationErrors = new List<SapValidationError>();
            foreach (ColumnDefinition column in ColumnDefinitions)
            {
                string field = column.ColumnIndex < fields.Count ? fields[column.ColumnIndex] : null;
                foreach (ISapFieldValidation validation in column.Validations)
                {
                    if (!validation.Validate(field, column))
                    {
                        ValidationErrors.Add(validation.Error);
                    }
                }
            }
        }
    }
}
