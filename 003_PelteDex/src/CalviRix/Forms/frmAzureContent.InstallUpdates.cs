/*
 * Pushes family-type metadata to Azure blobs for the files selected in the Azure content view.
 * Each selected file that has a local copy has its family types file read, and its FamilyTypes
 * value is written to the matching blob's metadata. Successful updates are counted and reported,
 * and the view is refreshed whether the run succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PelteDex;
using CalviRix.Class;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;


namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private async void butInstall_ItemClick(object sender, ItemClickEventArgs e)
		{
			int updatedCount = 0;
			try
			{
				List<LanvaBexItemCollection> list = this.GetSelectedAzureContainerItems(true);
				// Counts selected files across every container, not containers, so the prompt
				// shows the number of blobs to be touched.
				int count = list.SelectMany((LanvaBexItemCollection a) => from f in a.Files
				where f.Selected
				select f).Count<LanvaBexFileItem>();
				// With an empty selection no prompt appears; the loop does nothing and "0 item(s)
				// updated." is reported.
				if (list.Count > 0 && XtraMessageBox.Show($"Are you sure you want to check for updates and install {count} item(s)?", "Confirm", MessageBoxButtons.OKCancel) != DialogResult.OK)
				{
					return;
				}
				foreach (LanvaBexItemCollection current in list)
				{
					List<LanvaBexFileItem> list2 = current.Files.Where<LanvaBexFileItem>((LanvaBexFileItem a) => a.Selected).ToList<LanvaBexFileItem>();
					DirectoryInfo directoryInfo = new DirectoryInfo(Path.Combine(PluginSettings.Settings.LocalAzureContentFolder, current.Container));
					directoryInfo.Create();
					int fileIndex = 0;
					if (directoryInfo.Exists)
					{
						using (List<LanvaBexFileItem>.Enumerator enumerator2 = list2.GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								LanvaBexFileItem current2 = enumerator2.Current;
								fileIndex++;
								if (string.IsNullOrEmpty(current2.BlobName))
								{
									current2.BlobName = current2.LocalFile.Name;
								}
								statusItem.Caption = $"{fileIndex} of {list2.Count}: {current2.BlobName}";
								if (current2.LocalFile != null && current2.LocalFile.Exists)
								{
									FileInfo fileInfo = this.GetFileInfoFromItem(current2, current);
									if (fileInfo != null && fileInfo.Exists)
									{
										FamilyTypesFile familyTypesFile = FamilyTypesFile.Read(fileInfo);
										current2.FamilyTypeNames = familyTypesFile.FamilyTypeNames;
										Dictionary<string, string> dictionary = new Dictionary<string, string>
										{
											{
												"FamilyTypes",
												current2.FamilyTypes
											}
										};
										// A false result leaves the item out of updatedCount
										// without stopping the rest.
										if (!(await HelperFunctions.UpdateMetadataAsync(current.Container, current2.BlobName, dictionary)))
										{
											continue;
										}
										updatedCount++;
										// Pumps pending messages so the status caption repaints
										// between awaited uploads.
										Application.DoEvents();
									}
								}
							}
						}
					}
				}
				XtraMessageBox.Show($"{updatedCount} item(s) updated.");
			}
			catch (Exception ex)
			{
				// An exception ends the whole run, so the updated-count message is not shown.
				XtraMessageBox.Show(ex.Message);
			}
			finally
			{
				// Runs on success, cancel and error alike, reloading the view with the updated
				// metadata.
				this.RefreshAzureContent(false);
			}
		}
	}
}
