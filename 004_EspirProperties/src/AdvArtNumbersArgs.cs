namespace Espir_Properties
{
    /// <summary>
    /// Parameters of a renumber or copy run over the numeric ESPIR article numbers in a source range.
    /// </summary>
    public class AdvArtNumbersArgs
    {
        /// <summary>
        /// Creates the arguments of a run over the source range.
        /// </summary>
        public AdvArtNumbersArgs(bool alignNumbers, long startSourceRange, long endSourceRange, long startTargetRange)
        {
            AlignNumbers = alignNumbers;
            StartSourceRange = startSourceRange;
            EndSourceRange = endSourceRange;
            StartTargetRange = startTargetRange;
        }

        /// <summary>
        /// Whether article numbers that do not occur in the source range are re-aligned too.
        /// </summary>
        public bool AlignNumbers { get; private set; }

        /// <summary>
        /// First article number of the source range.
        /// </summary>
        public long StartSourceRange { get; private set; }

        /// <summary>
        /// Last article number of the source range.
        /// </summary>
        public long EndSourceRange { get; private set; }

        /// <summary>
        /// First article number of the target range.
        /// </summary>
        public long StartTargetRange { get; private set; }

        /// <summary>
        /// When set, the numbers are only counted and nothing is changed.
        /// </summary>
        public bool TestOnly { get; set; }

        /// <summary>
        /// The field a copy run writes the article numbers into.
        /// </summary>
        public CopyToFields CopyToField { get; set; }

        /// <summary>
        /// The name of CopyToField as the user sees it.
        /// </summary>
        public string CopyToFieldDisplayName
        {
            get { return CopyToField == CopyToFields.SAPMMNr ? "SAP MM" : "EPC"; }
        }
    }
}
