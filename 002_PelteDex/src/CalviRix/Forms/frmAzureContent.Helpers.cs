using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraGrid.Views.Grid;
using TelnoBex.PIAAPI.Classes.DataSource;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CalviRix.Forms
{
    // Members called from the form's other partial files.
    public partial class frmAzureContent
    {
        /// <summary>The blob of the family-type lists container holding the exported catalogue cards.</summary>
        private const string BlobsModel = "ExportAddinData.json";

        /// <summary>The selection tests the upload ("checked") and download ("marked") actions filter with; both read the row's Selected box.</summary>
        private sealed class CachedSelectors
        {
            public static readonly CachedSelectors Instance = new CachedSelectors();
            public readonly Func<LanvaBexFileItem, bool> IsFileItemChecked = f => f.Selected;
            public readonly Func<LanvaBexFileItem, bool> IsFileItemMarked = f => f.Selected;
            public readonly Func<LanvaBexInstallerItem, bool> IsInstallerItemMarked = i => i.Selected;
        }

        /// <summary>Moves a finished download from its temp path to its target path.</summary>
        private sealed class FileCopyCompletionHandler
        {
            public string sourcePath;
            public string targetPath;

            public void OnCopyCompleted(object sender, AsyncCompletedEventArgs e)
            {
                if (e.Error != null || e.Cancelled || !File.Exists(sourcePath)) return;
                File.Copy(sourcePath, targetPath, true);
                File.Delete(sourcePath);
            }
        }

        private static async Task<List<ItemCompact>> GetFileListAsync(string container, string blobName)
        {
            FileInfo target = new FileInfo(Path.Combine(Path.GetTempPath(), container, blobName));
            await HelperFunctions.DownloadBlobAsync(container, blobName, target, null);
            return ItemCompact.ItemsFromJson(File.ReadAllText(target.FullName));
        }

        private static string BuildItemDetails(LanvaBexFileItem item) =>
            string.Join(Environment.NewLine, item.Metadata.Select(m => $"{m.Key}: {m.Value}")) + Environment.NewLine;

        private static string BuildColumnDetails(LanvaBexFileItem item, string fieldName) =>
            fieldName == null ? string.Empty : $"{Environment.NewLine}{fieldName}: {item.GetType().GetProperty(fieldName)?.GetValue(item)}";

        private void gridViewInstaller_RowStyle(object sender, RowStyleEventArgs e)
        {
            LanvaBexInstallerItem installer = filesGridView.GetRow(e.RowHandle) as LanvaBexInstallerItem;
            if (installer == null) return;
            ApplyFileStatusColor(e, installer);
        }
    }
}
