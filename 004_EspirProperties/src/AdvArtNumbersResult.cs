using System.Collections.Generic;

namespace Espir_Properties
{
    /// <summary>
    /// Result of a renumber or copy run: the article numbers found, those to process (each with
    /// its new number as Value) and the non-numeric ones that were skipped.
    /// </summary>
    public class AdvArtNumbersResult
    {
        /// <summary>
        /// Creates an empty result, for subclasses that copy another result.
        /// </summary>
        public AdvArtNumbersResult()
        {
        }

        /// <summary>
        /// Creates a result with empty lists for the given arguments.
        /// </summary>
        public AdvArtNumbersResult(AdvArtNumbersArgs advArtNumbersArgs)
        {
            AdvArtNumbersArgs = advArtNumbersArgs;
            AdvArtNosInDB = new List<KeyValuePair<string, long>>();
            AdvArtNosToProcess = new List<KeyValuePair<string, long>>();
            NonNumericAdvArtNosInDB = new List<string>();
        }

        /// <summary>
        /// The arguments of the run.
        /// </summary>
        public AdvArtNumbersArgs AdvArtNumbersArgs { get; set; }

        /// <summary>
        /// The numeric article numbers found in the database, with their numeric value.
        /// </summary>
        public List<KeyValuePair<string, long>> AdvArtNosInDB { get; set; }

        /// <summary>
        /// The article numbers to process, each with its new number as Value.
        /// </summary>
        public List<KeyValuePair<string, long>> AdvArtNosToProcess { get; set; }

        /// <summary>
        /// The article numbers that are not numeric and are skipped.
        /// </summary>
        public List<string> NonNumericAdvArtNosInDB { get; set; }

        /// <summary>
        /// Whether the user cancelled the run.
        /// </summary>
        public bool Cancelled { get; set; }

        /// <summary>
        /// The lowest article number found in the source range.
        /// </summary>
        public long FirstAdvArtNumberFoundInSource { get; set; }

        /// <summary>
        /// The highest article number found in the source range.
        /// </summary>
        public long LastAdvArtNumberFoundInSource { get; set; }
    }
}
