// Stand-in for DevExpress.XtraEditors.Repository.TrackBarRange: the (Minimum, Maximum) value of a RangeTrackBarControl.
namespace DevExpress.XtraEditors.Repository
{
    public struct TrackBarRange
    {
        public TrackBarRange(int minimum, int maximum) { Minimum = minimum; Maximum = maximum; }
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public override string ToString() => Minimum + " - " + Maximum;
    }
}
