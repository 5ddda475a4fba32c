/*
 * Loads a segment's original value from the stored spare-part description, selected by the
 * @SparePartID parameter that the load arguments supply.
 */
using System.Text;

namespace Espir_Properties.SAPMMDescriptions
{
    [System.Serializable]
    public class SAPMMDescriptionSegmentSparePartDescription : SAPMMDescriptionSegment
    {
        public override void LoadOriginalData(SAPMMDescriptionSegmentArguments sapmmDescriptionLoadDataArguments)
        {
            StringBuilder loQuery = new StringBuilder();
            loQuery.Append("SELECT SpareDescr FROM SparePart WHERE SparePartID = @SparePartID");

            System.Data.Common.DbCommand loCommand = sapmmDescriptionLoadDataArguments.Database.CreateSqlCommand(loQuery.ToString(), sapmmDescriptionLoadDataArguments.GetParameters());
            using (System.Data.Common.DbDataReader loReader = sapmmDescriptionLoadDataArguments.Database.ExecuteReader(loCommand))
            {
                // With no matching row the reader is closed early and OriginalValue keeps whatever
                // it held before.
                if (!loReader.HasRows)
                {
                    sapmmDescriptionLoadDataArguments.Database.CloseAndDispose(loReader);
                    return;
                }

                // Only the first row is read. A NULL description becomes empty and the text is
                // trimmed, so " Gasket " yields "Gasket". The reader is closed through the
                // database helper on both normal exits, and the using block still disposes it if
                // an exception occurs.
                loReader.Read();

                int liSpareDescrOrdinal = loReader.GetOrdinal("SpareDescr");
                OriginalValue = (loReader.IsDBNull(liSpareDescrOrdinal) ? string.Empty : loReader.GetString(liSpareDescrOrdinal)).Trim();
                sapmmDescriptionLoadDataArguments.Database.CloseAndDispose(loReader);
            }
        }

        public override SAPMMDescriptionSegmentTypes GetSegmentType()
        {
            return SAPMMDescriptionSegmentTypes.SparePartDescription;
        }
    }
}
