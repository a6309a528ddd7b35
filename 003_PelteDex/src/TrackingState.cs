/*
 * Holds a running total and a per-key count map as plain get/set state.
 */
using System.Collections.Generic;

internal sealed class TrackingState
{
    private long _total;
    private Dictionary<int, long> _counts = new Dictionary<int, long>();

    public TrackingState()
    {
    }

    public long GetTotal()
    {
        return _total;
    }

    public void SetTotal(long value)
    {
        _total = value;
    }

    /// <summary>
    /// Returns the live dictionary, so callers' edits change this state directly.
    /// </summary>
    public Dictionary<int, long> GetCounts()
    {
        return _counts;
    }

    public void SetCounts(Dictionary<int, long> value)
    {
        _counts = value;
    }
}
