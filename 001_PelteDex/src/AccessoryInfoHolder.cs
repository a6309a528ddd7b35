/*
 * Pairs a text label with a FamilyTypeAccessoryInfo through plain get and set methods without
 * validation, so each value stays null until its setter runs.
 */
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;

internal sealed class AccessoryInfoHolder
{
    private string label;

    private FamilyTypeAccessoryInfo accessory;

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public FamilyTypeAccessoryInfo GetAccessory()
    {
        return accessory;
    }

    public void SetAccessory(FamilyTypeAccessoryInfo value)
    {
        accessory = value;
    }
}
