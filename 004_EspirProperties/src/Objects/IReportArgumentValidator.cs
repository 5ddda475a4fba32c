namespace Espir_Properties.Objects
{
    /// <summary>
    /// Validates the arguments of a <see cref="IReport"/> object.
    /// </summary>
    public interface IReportArgumentValidator
    {
        /// <summary>
        /// Gets the error text.
        /// </summary>
        /// <value>The error text.</value>
        string ErrorText { get; }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        bool Validate();
    }
}
