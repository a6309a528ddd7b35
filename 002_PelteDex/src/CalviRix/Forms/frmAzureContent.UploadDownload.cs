using PelteDex;
using CalviRix.Class;
using AzureBlobRestAPI;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace CalviRix.Forms;

public partial class frmAzureContent : RibbonForm
{
	private void UploadItems(object sender, ItemClickEventArgs e)
	{
		try
		{
			// Unix seconds at click time become the default version stamp; the upload dialog may
			// replace it before any file reads it back.
			long timestamp = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();
			frmAzureUpload uploadForm = new frmAzureUpload(false);
			uploadForm.AxisVersion = timestamp.ToString();
			int uploaded = 0;
			List<LanvaBexItemCollection> collections = GetItemCollections(true);
			if (collections.Count > 0)
			{
				uploadForm.VersionMessage = true;
				if (uploadForm.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				foreach (LanvaBexItemCollection collection in collections)
				{
					List<LanvaBexFileItem> files = collection.Files.Where(CachedSelectors.Instance.IsFileItemChecked).ToList();
					DirectoryInfo contentFolder = new DirectoryInfo(Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureContentFolder, collection.Container));
					contentFolder.Create();
					int index = 0;
					// Create does not throw when the folder already exists; the check skips the
					// collection when the folder still cannot be seen afterwards.
					if (!contentFolder.Exists)
					{
						continue;
					}
					foreach (LanvaBexFileItem file in files)
					{
						index++;
						((LanvaBexItemBase)file).AxisVersion = uploadForm.AxisVersion;
						((LanvaBexItemBase)file).VersionComment = uploadForm.VersionComment;
						// BlobName is filled from the local file name before the existence check,
						// so this runs while LocalFile is still unchecked.
						if (string.IsNullOrEmpty(((LanvaBexItemBase)file).BlobName))
						{
							((LanvaBexItemBase)file).BlobName = ((LanvaBexItemBase)file).LocalFile?.Name;
						}
						// The count shown is per collection, so the index restarts at 1 for each
						// container.
						statusItem.Caption = $"{index}/{files.Count} - {((LanvaBexItemBase)file).BlobName}";
						if (((LanvaBexItemBase)file).LocalFile == null || !((LanvaBexItemBase)file).LocalFile.Exists)
						{
							continue;
						}
						// A matching type catalogue, when one exists, supplies the family type
						// names sent with the file.
						FileInfo targetTypeFile = GetLocalFamilyFile(file, collection);
						if (targetTypeFile != null && targetTypeFile.Exists)
						{
							FamilyTypesFile familyTypesFile = FamilyTypesFile.Read(targetTypeFile);
							file.FamilyTypeNames = familyTypesFile.FamilyTypeNames;
							// With "use file version" checked, the stamp kept in the type
							// catalogue wins over the dialog's stamp, so the catalogue is left as
							// it is.
							if (useFileVersion.Checked && familyTypesFile.HasVersion)
							{
								((LanvaBexItemBase)file).AxisVersion = familyTypesFile.Version;
							}
							else if (((LanvaBexItemBase)file).LocalFile.Extension.Contains("rftyp") && familyTypesFile.HasVersion && familyTypesFile.Version != ((LanvaBexItemBase)file).AxisVersion && familyTypesFile.UpdateVersion(((LanvaBexItemBase)file).AxisVersion))
							{
								file.TypeFileVersion = familyTypesFile.Version;
								familyTypesFile.Save();
							}
						}
						HelperFunctions.UploadBlob(collection.Container, ((LanvaBexItemBase)file).BlobName, ((LanvaBexItemBase)file).LocalFile, ((LanvaBexItemBase)file).Metadata, ((LanvaBexItemBase)file).Blob);
						uploaded++;
						// DoEvents lets the status caption repaint between blocking uploads; it
						// also lets other ribbon clicks run mid-loop.
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			else if (tabControl.SelectedTabPage.Text == "Images")
			{
				if (uploadForm.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				List<LanvaBexImageItem> images = imageItems.Where(image => ((LanvaBexItemBase)image).Selected).ToList();
				DirectoryInfo imagesFolder = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureImagesFolder);
				imagesFolder.Create();
				int index = 0;
				if (imagesFolder.Exists)
				{
					foreach (LanvaBexImageItem image in images)
					{
						index++;
						((LanvaBexItemBase)image).AxisVersion = uploadForm.AxisVersion;
						((LanvaBexItemBase)image).VersionComment = uploadForm.VersionComment;
						if (string.IsNullOrEmpty(((LanvaBexItemBase)image).BlobName))
						{
							((LanvaBexItemBase)image).BlobName = ((LanvaBexItemBase)image).LocalFile?.Name;
						}
						// The total here is every image item, not only the selected ones, so the
						// count can end below its total.
						statusItem.Caption = $"{index}/{imageItems.Count} - {((LanvaBexItemBase)image).BlobName}";
						if (((LanvaBexItemBase)image).LocalFile == null || !((LanvaBexItemBase)image).LocalFile.Exists)
						{
							continue;
						}
						HelperFunctions.UploadBlob(imageContainer, ((LanvaBexItemBase)image).BlobName, ((LanvaBexItemBase)image).LocalFile, ((LanvaBexItemBase)image).Metadata, ((LanvaBexItemBase)image).Blob);
						uploaded++;
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			else if (tabControl.SelectedTabPage.Text == "Installers")
			{
				List<LanvaBexInstallerItem> installers = installerItems.Where(installer => ((LanvaBexItemBase)installer).Selected).ToList();
				DirectoryInfo installsFolder = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder);
				installsFolder.Create();
				int index = 0;
				if (installsFolder.Exists)
				{
					foreach (LanvaBexInstallerItem installer in installers)
					{
						index++;
						if (string.IsNullOrEmpty(((LanvaBexItemBase)installer).BlobName))
						{
							((LanvaBexItemBase)installer).BlobName = ((LanvaBexItemBase)installer).LocalFile?.Name;
						}
						// As with images, the total counts every installer item rather than the
						// selected ones.
						statusItem.Caption = $"{index}/{installerItems.Count} - {((LanvaBexItemBase)installer).BlobName}";
						if (((LanvaBexItemBase)installer).LocalFile == null || !((LanvaBexItemBase)installer).LocalFile.Exists)
						{
							continue;
						}
						HelperFunctions.UploadBlob(installerContainer, ((LanvaBexItemBase)installer).BlobName, ((LanvaBexItemBase)installer).LocalFile, ((LanvaBexItemBase)installer).Metadata, ((LanvaBexItemBase)installer).Blob);
						uploaded++;
						System.Windows.Forms.Application.DoEvents();
					}
				}
				// This summary appears only on the Installers tab; the other branches report
				// progress through the status caption alone.
				XtraMessageBox.Show($"Refreshed {uploaded} files");
			}
		}
		catch (Exception ex)
		{
			XtraMessageBox.Show(ex.Message);
		}
		finally
		{
			RefreshContent(false);
		}
	}

	/// <summary>
	/// Downloads each marked item of the selected collections, or of the active Images or
	/// Installers tab, into its local folder and stores the returned metadata on the item.
	/// </summary>
	private void DownloadItems(object sender, ItemClickEventArgs e)
	{
		try
		{
			List<LanvaBexItemCollection> collections = GetItemCollections(true);
			if (collections.Count > 0)
			{
				foreach (LanvaBexItemCollection collection in collections)
				{
					// Downloads take "marked" files, while uploads take "checked" ones, so the two
					// actions can act on different sets.
					List<LanvaBexFileItem> files = collection.Files.Where(CachedSelectors.Instance.IsFileItemMarked).ToList();
					DirectoryInfo contentFolder = new DirectoryInfo(Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureContentFolder, collection.Container));
					contentFolder.Create();
					int index = 0;
					if (!contentFolder.Exists)
					{
						continue;
					}
					foreach (LanvaBexFileItem file in files)
					{
						index++;
						statusItem.Caption = $"{index}/{files.Count} - {((LanvaBexItemBase)file).BlobName}";
						// An item with no blob name has no remote copy to fetch and is skipped,
						// though it still counts in the progress index.
						if (string.IsNullOrEmpty(((LanvaBexItemBase)file).BlobName))
						{
							continue;
						}
						bool downloaded = false;
						((LanvaBexItemBase)file).Metadata = HelperFunctions.DownloadBlob(collection.Container, (LanvaBexItemBase)file, out downloaded, null);
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			else if (tabControl.SelectedTabPage.Text == "Images")
			{
				List<LanvaBexImageItem> images = imageItems.Where(image => ((LanvaBexItemBase)image).Selected).ToList();
				DirectoryInfo imagesFolder = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureImagesFolder);
				imagesFolder.Create();
				if (imagesFolder.Exists)
				{
					int index = 0;
					foreach (LanvaBexImageItem image in images)
					{
						index++;
						statusItem.Caption = $"{index}/{images.Count} - {((LanvaBexItemBase)image).BlobName}";
						if (string.IsNullOrEmpty(((LanvaBexItemBase)image).BlobName))
						{
							continue;
						}
						bool downloaded = false;
						((LanvaBexItemBase)image).Metadata = HelperFunctions.DownloadBlob(imageContainer, (LanvaBexItemBase)image, out downloaded, null);
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			else if (tabControl.SelectedTabPage.Text == "Installers")
			{
				List<LanvaBexInstallerItem> installers = installerItems.Where(CachedSelectors.Instance.IsInstallerItemMarked).ToList();
				DirectoryInfo installsFolder = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder);
				installsFolder.Create();
				if (installsFolder.Exists)
				{
					int index = 0;
					foreach (LanvaBexInstallerItem installer in installers)
					{
						index++;
						statusItem.Caption = $"{index}/{installers.Count} - {((LanvaBexItemBase)installer).BlobName}";
						if (string.IsNullOrEmpty(((LanvaBexItemBase)installer).BlobName))
						{
							continue;
						}
						bool downloaded = false;
						((LanvaBexItemBase)installer).Metadata = HelperFunctions.DownloadBlob(installerContainer, (LanvaBexItemBase)installer, out downloaded, null);
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			// The appended "!" marks the last caption as finished; it is skipped when an exception
			// is thrown.
			statusItem.Caption += "!";
		}
		catch (Exception ex)
		{
			XtraMessageBox.Show(ex.Message);
		}
		finally
		{
			RefreshContent(false);
		}
	}
}
