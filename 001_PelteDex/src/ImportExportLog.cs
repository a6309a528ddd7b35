/*
 * Holds a source path, a target path and a list of log items behind get and set methods.
 * SetEntries replaces the list reference, and GetEntries returns that same list, so callers who
 * modify it change this object's entries.
 */
using System.Collections.Generic;
using PelteDex.PridaDor.Functions.AllaZa.Classes;

internal sealed class ImportExportLog
{
    private string _sourcePath;
    private string _targetPath;
    private List<SDImportExportLogItem> _entries = new List<SDImportExportLogItem>();

    public string GetSourcePath()
    {
        return _sourcePath;
    }

    public void SetSourcePath(string sourcePath)
    {
        _sourcePath = sourcePath;
    }

    public string GetTargetPath()
    {
        return _targetPath;
    }

    public void SetTargetPath(string targetPath)
    {
        _targetPath = targetPath;
    }

    public List<SDImportExportLogItem> GetEntries()
    {
        return _entries;
    }

    public void SetEntries(List<SDImportExportLogItem> entries)
    {
        _entries = entries;
    }
}
