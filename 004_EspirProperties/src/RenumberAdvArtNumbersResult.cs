/*
 * Extends AdvArtNumbersResult with a list of article numbers that were skipped, which every
 * instance starts with empty. One constructor passes the arguments to the base class. The other
 * builds from an existing result by copying its four data properties.
 */
using System;
using System.Collections.Generic;

namespace Espir_Properties
{
    public class RenumberAdvArtNumbersResult : AdvArtNumbersResult
    {
        public List<long> SkippedAdvArtNumbers 
        { 
            get; 
            set; 
        }

        public RenumberAdvArtNumbersResult(AdvArtNumbersArgs advArtNumbersArgs)
            : base(advArtNumbersArgs)
        {
            this.SkippedAdvArtNumbers = new List<long>();
        }

        public RenumberAdvArtNumbersResult(AdvArtNumbersResult baseAdvArtNumbersResult)
        {
            // A null source throws before anything is copied.
            if (baseAdvArtNumbersResult == null)
            {
                throw new ArgumentNullException("baseAdvArtNumbersResult", "baseAdvArtNumbersResult cannot be null.");
            }


            this.AdvArtNosInDB = baseAdvArtNumbersResult.AdvArtNosInDB;
            this.AdvArtNosToProcess = baseAdvArtNumbersResult.AdvArtNosToProcess;
            this.NonNumericAdvArtNosInDB = baseAdvArtNumbersResult.NonNumericAdvArtNosInDB;
            this.AdvArtNumbersArgs = baseAdvArtNumbersResult.AdvArtNumbersArgs;

            // Cancelled is reset to false whatever the source result held, and the skipped list
            // starts empty rather than being taken from the source.
            this.Cancelled = false;
            this.SkippedAdvArtNumbers = new List<long>();
        }
    }
}
