// Stand-in for DevExpress.Data.Mask.NumericMaskManager: names the numeric mask kind in MaskSettings (formatting is done by the editors).
namespace DevExpress.Data.Mask
{
    public class NumericMaskManager
    {
        /// <summary>What the value becomes when the text is deleted (MaskSettings option "ValueAfterDelete").</summary>
        public enum ValueAfterDelete { ZeroThenNull, Null, Zero }
    }
}
