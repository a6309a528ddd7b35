/*
 * Groups a family type's name with five accessory records, one for each slot: frames, power
 * supplies, pole mounts, drums and side windows. Each slot holds a FamilyTypeAccessoryInfo
 * reference, and its getter returns that same object, so edits made through a returned record also
 * change this type.
 */
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;

sealed class FamilyTypeInfo
{
    private string name;
    /// <summary>
    /// The name and every slot are null until set, so callers reading a slot must allow for null.
    /// Setters store the reference as given, so one record can sit in several slots or types at
    /// once.
    /// </summary>
    private FamilyTypeAccessoryInfo id3DFileFrames;
    private FamilyTypeAccessoryInfo id3DFileSupplies;
    private FamilyTypeAccessoryInfo id3DFileMounts;
    private FamilyTypeAccessoryInfo id3DFileDrums;
    private FamilyTypeAccessoryInfo id3DFileWindows;

    public string GetName() => name;

    public void SetName(string value)
    {
        name = value;
    }

    // Frames

    public FamilyTypeAccessoryInfo GetId3DFileFrames() => id3DFileFrames;

    public void SetId3DFileFrames(FamilyTypeAccessoryInfo value)
    {
        id3DFileFrames = value;
    }

    // Power Supplies

    public FamilyTypeAccessoryInfo GetId3DFileSupplies() => id3DFileSupplies;

    public void SetId3DFileSupplies(FamilyTypeAccessoryInfo value)
    {
        id3DFileSupplies = value;
    }

    // Pole Mounts

    public FamilyTypeAccessoryInfo GetId3DFileMounts() => id3DFileMounts;

    public void SetId3DFileMounts(FamilyTypeAccessoryInfo value)
    {
        id3DFileMounts = value;
    }

    // Drums

    public FamilyTypeAccessoryInfo GetId3DFileDrums() => id3DFileDrums;

    public void SetId3DFileDrums(FamilyTypeAccessoryInfo value)
    {
        id3DFileDrums = value;
    }

    // Side Windows

    public FamilyTypeAccessoryInfo GetId3DFileWindows() => id3DFileWindows;

    public void SetId3DFileWindows(FamilyTypeAccessoryInfo value)
    {
        id3DFileWindows = value;
    }
}
