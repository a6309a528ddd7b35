/*
 * Two ribbon handlers move items between local folders and Azure blob containers, uploading
 * checked items or downloading marked ones. Each first asks GetItemCollections(true) for
 * collections; if any come back it works on their files, otherwise it falls back to whichever tab,
 * Images or Installers, is selected. Uploads go through HelperFunctions.UploadBlob, and downloads
 * replace each item's Metadata with what HelperFunctions.DownloadBlob returns. Both show progress
 * in statusItem, call DoEvents between items, show any exception in a message box and always end
 * with RefreshContent(false).
 */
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
			// The version is seeded with Unix seconds, so a time 100 s after the epoch gives
			// "100". Items receive the dialog's AxisVersion as read after it closes, not this
			// local value.
			long timestamp = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();
			frmAzureUpload uploadForm = new frmAzureUpload(false);
			uploadForm.AxisVersion = timestamp.ToString();
			int uploaded = 0;
			List<LanvaBexItemCollection> collections = GetItemCollections(true);
			if (collections.Count > 0)
			{
				uploadForm.VersionMessage = true;
				// Cancelling returns before any item is touched, but the finally block still
				// refreshes the content.
				if (uploadForm.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				foreach (LanvaBexItemCollection collection in collections)
				{
					// Only files that pass IsFileItemChecked are uploaded.
					List<LanvaBexFileItem> files = collection.Files.Where(CachedSelectors.Instance.IsFileItemChecked).ToList();
					DirectoryInfo contentFolder = new DirectoryInfo(Path.Combine(PelteDex.PluginSettings.Settings.LocalAzureContentFolder, collection.Container));
					contentFolder.Create();
					int index = 0;
					// A collection whose local folder does not exist after Create is skipped as a
					// whole.
					if (!contentFolder.Exists)
					{
						continue;
					}
					foreach (LanvaBexFileItem file in files)
					{
						// The index also counts skipped files, so the caption shows each file's
						// position in the list.
						index++;
						file.AxisVersion = uploadForm.AxisVersion;
						file.VersionComment = uploadForm.VersionComment;
						// An empty blob name falls back to the local file name, and stays null
						// when there is no local file.
						if (string.IsNullOrEmpty(file.BlobName))
						{
							file.BlobName = file.LocalFile?.Name;
						}
						statusItem.Caption = $"{index}/{files.Count} - {file.BlobName}";
						// A missing local file has already been given the version and comment, but
						// it is neither uploaded nor counted.
						if (file.LocalFile == null || !file.LocalFile.Exists)
						{
							continue;
						}
						// When a family type file exists, its type names are copied onto the item.
						// With useFileVersion checked and a version in that file, the file's
						// version replaces the dialog version.
						FileInfo targetTypeFile = GetLocalFamilyFile(file, collection);
						if (targetTypeFile != null && targetTypeFile.Exists)
						{
							FamilyTypesFile familyTypesFile = FamilyTypesFile.Read(targetTypeFile);
							file.FamilyTypeNames = familyTypesFile.FamilyTypeNames;
							if (useFileVersion.Checked && familyTypesFile.HasVersion)
							{
								file.AxisVersion = familyTypesFile.Version;
							}
							else if (file.LocalFile.Extension.Contains("rftyp") && familyTypesFile.HasVersion && familyTypesFile.Version != file.AxisVersion && familyTypesFile.UpdateVersion(file.AxisVersion))
							{
								// Otherwise, for an rftyp file whose stored version differs, the
								// file is rewritten to the dialog version. It is saved and
								// recorded only when UpdateVersion returns true.
								file.TypeFileVersion = familyTypesFile.Version;
								familyTypesFile.Save();
							}
						}
						HelperFunctions.UploadBlob(collection.Container, file.BlobName, file.LocalFile, file.Metadata, file.Blob);
						uploaded++;
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			else if (tabControl.SelectedTabPage.Text == "Images")
			{
				// Unlike the collection path, this dialog has no owner and VersionMessage is not
				// set.
				if (uploadForm.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				List<LanvaBexImageItem> images = imageItems.Where(image => image.Selected).ToList();
				DirectoryInfo imagesFolder = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureImagesFolder);
				imagesFolder.Create();
				int index = 0;
				if (imagesFolder.Exists)
				{
					foreach (LanvaBexImageItem image in images)
					{
						index++;
						image.AxisVersion = uploadForm.AxisVersion;
						image.VersionComment = uploadForm.VersionComment;
						if (string.IsNullOrEmpty(image.BlobName))
						{
							image.BlobName = image.LocalFile?.Name;
						}
						// The total shown is the count of all image items, not only the selected
						// ones.
						statusItem.Caption = $"{index}/{imageItems.Count} - {image.BlobName}";
						if (image.LocalFile == null || !image.LocalFile.Exists)
						{
							continue;
						}
						HelperFunctions.UploadBlob(imageContainer, image.BlobName, image.LocalFile, image.Metadata, image.Blob);
						uploaded++;
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			else if (tabControl.SelectedTabPage.Text == "Installers")
			{
				// Installers get no dialog and no version or comment; they are uploaded as they
				// are.
				List<LanvaBexInstallerItem> installers = installerItems.Where(installer => installer.Selected).ToList();
				DirectoryInfo installsFolder = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder);
				installsFolder.Create();
				int index = 0;
				if (installsFolder.Exists)
				{
					foreach (LanvaBexInstallerItem installer in installers)
					{
						index++;
						if (string.IsNullOrEmpty(installer.BlobName))
						{
							installer.BlobName = installer.LocalFile?.Name;
						}
						statusItem.Caption = $"{index}/{installerItems.Count} - {installer.BlobName}";
						if (installer.LocalFile == null || !installer.LocalFile.Exists)
						{
							continue;
						}
						HelperFunctions.UploadBlob(installerContainer, installer.BlobName, installer.LocalFile, installer.Metadata, installer.Blob);
						uploaded++;
						System.Windows.Forms.Application.DoEvents();
					}
				}
				// Only this path reports the count, which covers only files actually sent.
				XtraMessageBox.Show($"Refreshed {uploaded} files");
			}
		}
		catch (Exception ex)
		{
			// An exception stops the remaining items, and blobs uploaded before it stay uploaded.
			XtraMessageBox.Show(ex.Message);
		}
		finally
		{
			RefreshContent(false);
		}
	}

	private void DownloadItems(object sender, ItemClickEventArgs e)
	{
		try
		{
			List<LanvaBexItemCollection> collections = GetItemCollections(true);
			if (collections.Count > 0)
			{
				foreach (LanvaBexItemCollection collection in collections)
				{
					// Downloads use IsFileItemMarked, not the checked filter used for uploads.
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
						// The caption is updated before the name check, so items without a blob
						// name still appear in progress.
						statusItem.Caption = $"{index}/{files.Count} - {file.BlobName}";
						if (string.IsNullOrEmpty(file.BlobName))
						{
							continue;
						}
						bool downloaded = false;
						// The item's Metadata is replaced by the value DownloadBlob returns.
						file.Metadata = HelperFunctions.DownloadBlob(collection.Container, file, out downloaded, null);
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			else if (tabControl.SelectedTabPage.Text == "Images")
			{
				List<LanvaBexImageItem> images = imageItems.Where(image => image.Selected).ToList();
				DirectoryInfo imagesFolder = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureImagesFolder);
				imagesFolder.Create();
				if (imagesFolder.Exists)
				{
					int index = 0;
					foreach (LanvaBexImageItem image in images)
					{
						index++;
						statusItem.Caption = $"{index}/{images.Count} - {image.BlobName}";
						if (string.IsNullOrEmpty(image.BlobName))
						{
							continue;
						}
						bool downloaded = false;
						image.Metadata = HelperFunctions.DownloadBlob(imageContainer, image, out downloaded, null);
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			else if (tabControl.SelectedTabPage.Text == "Installers")
			{
				// Installers are filtered by IsInstallerItemMarked, while images use their
				// Selected flag.
				List<LanvaBexInstallerItem> installers = installerItems.Where(CachedSelectors.Instance.IsInstallerItemMarked).ToList();
				DirectoryInfo installsFolder = new DirectoryInfo(PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder);
				installsFolder.Create();
				if (installsFolder.Exists)
				{
					int index = 0;
					foreach (LanvaBexInstallerItem installer in installers)
					{
						index++;
						statusItem.Caption = $"{index}/{installers.Count} - {installer.BlobName}";
						if (string.IsNullOrEmpty(installer.BlobName))
						{
							continue;
						}
						bool downloaded = false;
						installer.Metadata = HelperFunctions.DownloadBlob(installerContainer, installer, out downloaded, null);
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			// The trailing "!" marks a finished run and is not added when an exception occurs.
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
