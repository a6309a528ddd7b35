/*
 * Holds three unrelated helpers: a string-keyed store of file metadata, a collector of timestamped
 * log entries with an import status, and a tree-list operation that sets the check state of nodes.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using System;
using System.Collections.Generic;

internal sealed class FileRegistry
{
    private Dictionary<string, FileMetadata> files = new Dictionary<string, FileMetadata>();

    public FileRegistry()
    {
    }

    public Dictionary<string, FileMetadata> Files
    {
        get { return this.files; }
        // The setter swaps in a whole new dictionary, and a null value is stored as given.
        set { this.files = value; }
    }
}

internal sealed class ImportExportLogger
{
    public ImportStatus Status;

    public List<SDImportExportLogItem> LogItems = new List<SDImportExportLogItem>();

    public ImportExportLogger()
    {
    }

    public void AddLogItem(SDImportExportLogItemType logType, string message, long objectId)
    {
        SDImportExportLogItem item = new SDImportExportLogItem();

        item.itemType = logType;
        item.message = message;
        // Uses local time, not UTC.
        item.timeStamp = DateTime.Now;
        item.ObjectId = objectId;

        this.LogItems.Add(item);
    }
}

internal sealed class SetCheckedOperation : TreeListOperation
{
    private readonly bool isChecked;

    public SetCheckedOperation(bool isChecked)
    {
        this.isChecked = isChecked;
    }

    public override void Execute(TreeListNode node)
    {
        // Hidden nodes keep their current check state, so only visible nodes change.
        if (node.Visible)
            node.Checked = this.isChecked;
    }
}
