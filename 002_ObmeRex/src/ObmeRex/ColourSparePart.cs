/*
 * Recomputes the Dubbele value on the spare advice of each SP in a supplied list, and saves each
 * advice back through its own SPBus. There are two passes. The post-merge pass first enriches the
 * list with merged status and then handles only merged parts that have an advice. The plain pass
 * handles every SP that has an advice. The FileLogger passed in becomes the logger behind
 * AppendToLog, and the two private helpers write a duplicate row or a spare part as a block of
 * lines framed by dashes.
 */
using System.Collections.Generic;
using System.Data;
using Rentetix;
using Rentetix.Loggers;
using Espir_Properties;

namespace ObmeRex
{
    public class ColourSparePart
    {
        private readonly SPBus spBus;
        private ILogger logger;

        /// <summary>
        /// The initializer is overwritten by the constructor argument, so the field can still end
        /// up null; both update methods return early on null or empty.
        /// </summary>
        private readonly List<SP> spObjectsToUpdateColour = new List<Espir_Properties.SP>();
        
        /// <summary>
        /// activeLog may be null; AppendToLog then writes nothing, because LoggerIsActive is false.
        /// </summary>
        public ColourSparePart(List<SP> spObjectsToUpdateColour, FileLogger activeLog)
        {
            this.spObjectsToUpdateColour = spObjectsToUpdateColour;
            logger = activeLog;
            spBus = new SPBus();
        }

        public ILogger ActiveLog
        {
            get { return logger; }
        }

        private bool LoggerIsActive
        {
            get { return logger != null; }
        }

        public void UpdateColourSparePartsAfterAutoMerge()
        {
            if (spObjectsToUpdateColour == null || spObjectsToUpdateColour.Count == 0)
            {
                return;
            }
            //Voeg eerst de merged status aan de SP-object(en) toe
            SPBus.EnrichSPListWithMergedStatus(spObjectsToUpdateColour);

            // spObjectsToUpdateColour is volledig opgevuld met alles wat in deze SPIR geimporteerd wordt.
            foreach (SP sp in spObjectsToUpdateColour)
            {
                //Kijk of het sparepart merged is, als dat zo is kijk naar eventuele dubbele spareparts binnen
                //deze SPIR.  
                if(sp.SpareParts.Merged && sp.SpareAdvices != null)
                {
                    // The result of the check replaces Dubbele before the advice is saved, and the
                    // merged flag set by the enrichment step is passed in as well.
                    sp.SpareAdvices.Dubbele = spBus.CheckBlackGrayColourSparePart(sp, sp.SpareAdvices.SpirID, sp.SpareAdvices.SparePartID, sp.SpareParts.Merged);
                    spBus.SaveSpareAdvice(sp.SpareAdvices);
                }
            }
        }

        public void UpdateColourSpareParts()
        {
            if (spObjectsToUpdateColour == null || spObjectsToUpdateColour.Count == 0)
            {
                return;
            }

            foreach (SP sp in spObjectsToUpdateColour)
            {
                if (sp.SpareAdvices != null)
                {
                    // There is no enrichment step here, so Merged is whatever value the caller's
                    // SP objects already hold.
                    sp.SpareAdvices.Dubbele = spBus.CheckBlackGrayColourSparePart(sp, sp.SpareAdvices.SpirID, sp.SpareAdvices.SparePartID, sp.SpareParts.Merged);
                    spBus.SaveSpareAdvice(sp.SpareAdvices);
                }
            }
        }

        public void AppendToLog(string message, params object[] args)
        {
            if (LoggerIsActive)
            {
                // The message is formatted first and then passed as the single argument to a "{0}"
                // template, so braces inside the formatted text are not parsed a second time by
                // FileLogger; literal braces in message itself must still be doubled.
                ActiveLog.LogMessage("{0}", string.Format(message, args));
            }
        }

        private void LogDuplicates(DataTable duplicates)
        {
            if (duplicates == null || duplicates.Rows.Count == 0)
            {
                return;
            }

            // Only the last row of the table is written out, even when several duplicate rows are
            // passed.
            DataRow duplicateRow = duplicates.Rows[duplicates.Rows.Count - 1];

            AppendToLog("---------------------------------------------------------------------------------------------");
            AppendToLog("ATTENTION: Possible duplicate item imported. ");
            AppendToLog("SparePart Description: {0}", duplicateRow["SpareDescr"]);
            AppendToLog("Advisor Article Number: {0}", duplicateRow["AdvArtNo"]);
            AppendToLog("Manufacturer: {0}", duplicateRow["Manufact"]);
            AppendToLog("Manufacturer Order Number: {0}", duplicateRow["ManufactOrderNo"]);
            AppendToLog("Supplier Order Number: {0}", duplicateRow["SupplOrderNumb"]);
            AppendToLog("Company Name: {0}", duplicateRow["Name"]);
            AppendToLog("Minimal Stock: {0}", duplicateRow["MinimalStock"]);
            AppendToLog("---------------------------------------------------------------------------------------------");
        }

        /// <summary>
        /// ManuFactOrderNo is written under the label "Part Number".
        /// </summary>
        private void LogPossibleDuplicateSapItem(Sparepart sparepart)
        {
            if (sparepart == null)
            {
                return;
            }

            AppendToLog("---------------------------------------------------------------------------------------------");
            AppendToLog("ATTENTION: Possible duplicate SAP item found. ");
            AppendToLog("SparePart Description: {0}", sparepart.SpareDescr);
            AppendToLog("Advisor Article Number: {0}", sparepart.AdvArtNo);
            AppendToLog("Part Number: {0}", sparepart.ManuFactOrderNo);
            AppendToLog("---------------------------------------------------------------------------------------------");
        }
    }
}
