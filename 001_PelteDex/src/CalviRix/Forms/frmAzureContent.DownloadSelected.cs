/*
 * Asks the user to confirm the selected files, then updates blob metadata for each selected file
 * in each selected group. It creates a local folder per container, skips files whose local copy is
 * missing, and reads family type names from a resolved local file. It sends a "revisions" metadata
 * entry for each blob and counts the updates the service reports as successful. The status bar
 * shows progress, and a final message box reports the total.
 */
using PelteDex.PluginSettings;
using CalviRix.Class;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraGrid.Columns;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private async void Action_DL()
        {
            int completedCount = 0;

            try
            {
                List<LanvaBexItemCollection> collections = GetSelectedGroups(true);

                // Despite its name, this counts the selected files across all groups; it is used
                // only in the confirmation text.
                int      containerIndex = collections.SelectMany(x => x.Files).Count(x => x.Selected);
                // With no groups the prompt is skipped, both loops do nothing, and the final
                // message reports 0 items.
                if (collections.Count > 0)
                {
                    switch (XtraMessageBox.Show($@"You selected {containerIndex} file(s) to download.{Environment.NewLine}" +
                                                $@"Are you sure you want to download all?", string.Empty, MessageBoxButtons.OKCancel))
                    {
                        case DialogResult.OK:
                            break;

                        default:
                            // Cancelling returns early, but the finally block still calls
                            // ProcessControl(false).
                            return;
                    }
                }

                foreach (LanvaBexItemCollection currentCollection in collections)
                {
                    //create new directory
                    var fileItems = currentCollection.Files.Where(x => x.Selected).ToList();

                    // The folder is the local content root plus the container name; Create leaves
                    // an existing folder in place.
                    var directory = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, currentCollection.Container));
                    directory.Create();
                    int fileIndex = 0;

                    if (directory.Exists)
                    {
                        foreach (LanvaBexFileItem currentFile in fileItems)
                        {
                            // The index advances before the skip checks, so skipped files still
                            // count toward the "of N" progress.
                            fileIndex++;
                            if (string.IsNullOrEmpty(currentFile.BlobName))
                                currentFile.BlobName = currentFile.LocalFile.Name;

                            statusItem.Caption = $"DL {fileIndex} of {fileItems.Count} {currentFile.BlobName}";

                            if (currentFile.LocalFile == null || !currentFile.LocalFile.Exists)
                                continue;

                            var currentLocalFile        = this.RetrieveTargetSplitDirectory(currentFile, currentCollection);

                            if (currentLocalFile != null && currentLocalFile.Exists)
                            {
                                FamilyTypesFile familyTypesFile  = FamilyTypesFile.Read(currentLocalFile);
                                currentFile.FamilyTypeNames      = familyTypesFile.FamilyTypeNames;

                                Dictionary<string,string> metadata = new Dictionary<string, string>();
                                metadata.Add("revisions", currentFile.FamilyTypes);

                                // Only a true result counts as processed; false is neither counted
                                // nor reported separately.
                                var updated = await AzureBlobRestAPI.HelperFunctions.UpdateMetadataAsync(currentCollection.Container, currentFile.BlobName, metadata);

                                //update listing
                                if (updated)
                                    completedCount++;
                                // Pumps the message queue so the status caption repaints between
                                // awaited updates.
                                Application.DoEvents();
                            }
                        }
                    }
                }

                XtraMessageBox.Show($@"{completedCount} item(s) were processed successfully... ");

                collections = null;
            }
            catch (Exception exception) 
            { XtraMessageBox.Show(exception.Message); }
            finally            
            { ProcessControl(false); }
        }

        /// <summary>
        /// Holds one GridColumn reference behind a sealed class.
        /// </summary>
        private sealed class GridColumnHolder
        {
            public GridColumn Column;

            public GridColumnHolder(GridColumn column)
            {
                Column = column;
            }
        }
    }
}
