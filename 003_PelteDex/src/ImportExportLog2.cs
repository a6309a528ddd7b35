/*
 * Holds two strings and a list of log items behind get/set method pairs, with the fields hidden
 * from the debugger. GetEntries returns the stored list itself, so changes made by a caller affect
 * this object, and SetEntries replaces the reference as given, including null.
 */
using System.Collections.Generic;
using System.Diagnostics;
using PelteDex.PridaDor.Functions.AllaZa.Classes;

internal sealed class ImportExportLog2
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _ManagerURL;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _lightDataFolder;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<SDImportExportLogItem> _Items = new List<SDImportExportLogItem>();

    public string GetFirstText()
    {
        return _ManagerURL;
    }

    public void SetFirstText(string URL)
    {
        _ManagerURL = URL;
    }

    public string GetSecondText()
    {
        return _lightDataFolder;
    }

    public void SetSecondText(string lightDataFolder)
    {
        _lightDataFolder = lightDataFolder;
    }

    public List<SDImportExportLogItem> GetEntries()
    {
        return _Items;
    }

    public void SetEntries(List<SDImportExportLogItem> Items)
    {
        _Items = Items;
    }
}
