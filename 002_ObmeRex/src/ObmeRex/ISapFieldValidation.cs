/*
 * Contract for checking one field against a ColumnDefinition, exposing the resulting
 * SapValidationError.
 */
namespace ObmeRex
{
    public interface ISapFieldValidation
    {
        SapValidationError Error { get; }

        bool Validate(string field, ColumnDefinition columnDefinition);
    }
}
