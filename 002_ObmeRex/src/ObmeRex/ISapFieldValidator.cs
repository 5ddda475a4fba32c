/*
 * Contract for validating a list of field strings, exposing the collected errors, their count, a
 * validity flag and all messages as text.
 */
using System.Collections.Generic;

namespace ObmeRex
{
    public interface ISapFieldValidator
    {
        bool AreFieldsValid { get; }

        List<SapValidationError> ValidationErrors { get; }

        int NumberOfErrors { get; }

        List<ColumnDefinition> ColumnDefinitions { get; }

        string GetAllErrorMessagesAsText();

        void Validate(List<string> fields);
    }
}
