/*
 * Lets the user refresh the family-type metadata on every listed blob from the matching local
 * files. The handler confirms the file count, then works through each container in turn. For each
 * blob with a local copy and a readable family file, it pushes one metadata pair and counts the
 * successes. The grid is refreshed on exit whatever the outcome.
 */
using CalviRix.Class;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;

using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit;

using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.Win32;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;


namespace CalviRix.Forms
{
   public partial class frmAzureContent : RibbonForm
   {
      private sealed class ColumnHolder
      {
         /// <summary>
         /// Set once by the constructor and never reassigned here.
         /// </summary>
         public GridColumn Column;

         public ColumnHolder(GridColumn column)
         {
            Column = column;
         }
      }

      internal async void btnDownalAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         try
         {
            var processedCount = 0;

            var azureContainers = GetItemCollections(true);
            // The count taken from this sequence includes files with an empty blob name, so the
            // confirmation can show more files than the loop below visits.
            var allFiles = azureContainers.SelectMany(a => a.Files);

            var fileCount = allFiles.Count();
            var validateMessage = $"{StringTable.Get(-1962493873)}{fileCount}{StringTable.Get(-1962651270)}";

            // With no containers, the user is not prompted and nothing is uploaded, but the result
            // box still reports zero and the content is refreshed.
            if (azureContainers.Count > 0)
            {
               if (XtraMessageBox.Show(validateMessage, Text, MessageBoxButtons.OKCancel) != DialogResult.OK)
               {
                  // Returning here still runs the finally block, so cancelling also refreshes the
                  // content.
                  return;
               }


               foreach (var azureItemCollection in azureContainers)
               {
                  var containerFiles = azureItemCollection.Files.Where(a => string.IsNullOrEmpty(a.BlobName) == false).ToList();

                  // Each container gets its own subfolder under the configured local content
                  // folder.
                  var directory = new DirectoryInfo(Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureContentFolder, azureItemCollection.Container));
                  directory.Create();

                  var currentIndex = 0;
                  var totalIndex = containerFiles.Count;

                  if (directory.Exists)
                  {
                     foreach (var azureItem in containerFiles)
                     {
                        // The index advances before the skip checks, so skipped items still count
                        // toward the position shown in the status text, for example "3" of "10".
                        currentIndex++;

                        if (string.IsNullOrEmpty(azureItem.BlobName))
                        {
                           azureItem.BlobName = azureItem.LocalFile.Name;

                        }

                        statusItem.Caption = $"{currentIndex}{StringTable.Get(-1962642564)}{totalIndex}{StringTable.Get(-1962664904)}{azureItem.BlobName}";


                        // Items without an existing local file are skipped silently and do not
                        // change the processed count.
                        if (azureItem.LocalFile == null || !azureItem.LocalFile.Exists)
                        {
                           continue;
                        }



                        var installerFile = GetLocalFamilyFile(azureItem, azureItemCollection);

                        if (installerFile != null && installerFile.Exists)
                        {
                           var versionInfo = Class.FamilyTypesFile.Read(installerFile);

                           // The names read from the family file are stored on the item before its
                           // FamilyTypes value is sent as metadata.
                           azureItem.FamilyTypeNames = versionInfo.FamilyTypeNames;
                           var pairs = new Dictionary<string, string>();
                           pairs.Add(StringTable.Get(-1962493949), azureItem.FamilyTypes);
                           // Only a true result counts as processed; a false result moves on to
                           // the next item without stopping the run.
                           if (await HelperFunctions.UpdateMetadataAsync(azureItemCollection.Container , azureItem.BlobName, pairs))
                              processedCount++;

                           // Pumps the message loop so the status caption repaints between items.
                           // It runs only after an update, failed or not, so skipped items do not
                           // trigger a repaint.
                           Application.DoEvents();
                        }
                     }
                  }

               }
            }

            // The total counts only items whose metadata update succeeded, not every file listed
            // in the confirmation.
            XtraMessageBox.Show($"{StringTable.Get(-1962493713)}{processedCount}{StringTable.Get(-1962493710)}");
         }
         catch (Exception ex)
         {
            // Any exception ends the whole run, so later containers are not processed.
            XtraMessageBox.Show(ex.Message);
         }
         finally
         {
            RefreshContent(false);
         }

      }
   }
}
