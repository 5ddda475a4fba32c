/*
 * Segment type None: its original value is always the empty string, and loading it needs no
 * database lookup.
 */
namespace Espir_Properties.SAPMMDescriptions
{
    [System.Serializable]
    public class SAPMMDescriptionSegmentNone : SAPMMDescriptionSegment
    {
        public override void LoadOriginalData(SAPMMDescriptionSegmentArguments sapmmDescriptionLoadDataArguments)
        {
            OriginalValue = string.Empty;
        }

        public override SAPMMDescriptionSegmentTypes GetSegmentType()
        {
            return SAPMMDescriptionSegmentTypes.None;
        }
    }
}
