/*
 * Caches one Revit family: its id and name, a list of per-type records, its Revit FamilySymbol
 * objects, and a list of side-window accessory records. Each field sits behind a get/set pair that
 * stores or returns the reference itself, so a caller editing a returned list edits the cached
 * one.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;

[Serializable]
sealed class FamilyInfo
{
    private long familyId;
    private string familyName;
    /// <summary>
    /// All three lists stay null until their setters run, because nothing here creates them.
    /// </summary>
    private List<FamilyTypeInfo> familyTypes;
    private List<FamilySymbol> familySymbols;
    private List<FamilyTypeAccessoryInfo> sideWindows;

    // Family
    public long GetFamilyId() => familyId;

    public void SetFamilyId(long value)
    {
        familyId = value;
    }

    public string GetFamilyName() => familyName;

    public void SetFamilyName(string value)
    {
        familyName = value;
    }

    public List<FamilyTypeInfo> GetFamilyTypes() => familyTypes;

    public void SetFamilyTypes(List<FamilyTypeInfo> value)
    {
        familyTypes = value;
    }

    // Revit
    public List<FamilySymbol> GetFamilySymbols() => familySymbols;

    public void SetFamilySymbols(List<FamilySymbol> value)
    {
        familySymbols = value;
    }

    // Side windows
    public List<FamilyTypeAccessoryInfo> GetSideWindows() => sideWindows;

    public void SetSideWindows(List<FamilyTypeAccessoryInfo> value)
    {
        sideWindows = value;
    }
}
