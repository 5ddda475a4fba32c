namespace Espir_Properties
{
    /// <summary>
    /// Result of copying the ESPIR article numbers into the SAP MM or EPC number of the spare parts.
    /// </summary>
    public class CopyAdvArtNumbersResult : AdvArtNumbersResult
    {
        /// <summary>
        /// Creates a result with empty lists for the given arguments.
        /// </summary>
        public CopyAdvArtNumbersResult(AdvArtNumbersArgs advArtNumbersArgs)
            : base(advArtNumbersArgs)
        {
        }

        /// <summary>
        /// How many spare parts had a number in the target field that the copy replaced.
        /// </summary>
        public int ReplacedArtNumbers { get; set; }
    }
}
