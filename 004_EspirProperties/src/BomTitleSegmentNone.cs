using System;

namespace Espir_Properties
{
    [Serializable]
    public class BomTitleSegmentNone : BomTitleSegment
    {
        /// <summary>
        /// A segment of this type adds no text, so its original value is always empty.
        /// </summary>
        public override void LoadOriginalData(IDatabase database, double equipmentId)
        {
            OriginalValue = string.Empty;
        }
    }
}
