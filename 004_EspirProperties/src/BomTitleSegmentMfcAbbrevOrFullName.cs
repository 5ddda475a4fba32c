using System;

namespace Espir_Properties
{
    [Serializable]
    public class BomTitleSegmentMfcAbbrevOrFullName : BomTitleSegment
    {
        /// <summary>
        /// Loads the abbreviated name of the equipment manufacturer, or its full name when it has
        /// no abbreviated name.
        /// </summary>
        public override void LoadOriginalData(IDatabase database, double equipmentId)
        {
            BomTitleSegment name = new BomTitleSegmentAbbreviatedName();
            name.LoadOriginalData(database, equipmentId);
            if (string.IsNullOrEmpty(name.OriginalValue))
            {
                name = new BomTitleSegmentMfcFullName();
                name.LoadOriginalData(database, equipmentId);
            }
            OriginalValue = name.OriginalValue;
        }
    }
}
