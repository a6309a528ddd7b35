using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;

/// <summary>
///     Holds a description together with the accessory information of a family type.
/// </summary>
internal sealed class FamilyAccessoryState
{
    /// <summary>
    /// Starts as null until SetDescription is called; GetDescription returns it unchanged, with no
    /// default text.
    /// </summary>
    private string description;

    private FamilyTypeAccessoryInfo accessoryInfo;

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public FamilyTypeAccessoryInfo GetAccessoryInfo()
    {
        return accessoryInfo;
    }

    /// <summary>
    /// Stores the given reference as is, so later changes to that object show through this state.
    /// </summary>
    public void SetAccessoryInfo(FamilyTypeAccessoryInfo value)
    {
        accessoryInfo = value;
    }
}
