/*
 * Holds the state of an import/export log: a log path, an export folder and a list of log items,
 * which starts empty. Each value has a get/set method pair, and SetItems stores the given list
 * itself rather than a copy.
 */
using Autodesk.Revit.UI;

using System.Collections.Generic;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal sealed class ImportExportLog
{
    private string _logPath;
    private string _exportFolder;
    private List<PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItem> _items = [];

    public string GetLogPath() => _logPath;

    public void SetLogPath(string value) => _logPath = value;

    public string GetExportFolder() => _exportFolder;

    public void SetExportFolder(string value) => _exportFolder = value;

    public List<PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItem> GetItems() => _items;

    public void SetItems(List<PelteDex.PridaDor.Functions.AllaZa.Classes.SDImportExportLogItem> value) => _items = value;
}
