using DevExpress.Data.Helpers;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class CounterState
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long lastValue;

    /// <summary>
    /// Hidden from the debugger's variable views (DebuggerBrowsableState.Never), so inspect the
    /// counter through GetLastValue and GetValueMap instead.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<int, long> valueMap = new Dictionary<int, long>();

    public long GetLastValue() {
        return this.lastValue;
    }

    public void SetLastValue(long value) {
        this.lastValue = value;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so callers' edits change this state directly.
    /// </summary>
    public Dictionary<int, long> GetValueMap() {
        return this.valueMap;
    }

    /// <summary>
    /// Replaces the map by reference without a null check; a null here makes later GetValueMap
    /// callers receive null.
    /// </summary>
    public void SetValueMap(Dictionary<int, long> value) {
        this.valueMap = value;
    }
}
