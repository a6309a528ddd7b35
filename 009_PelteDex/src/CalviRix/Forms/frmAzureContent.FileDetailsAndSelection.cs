/*
 * Fills in missing details for the local items shown on the form's tabs, and handles the ribbon
 * buttons that select, deselect or delete those items. UpdateFileDetails fetches a token, a config
 * and a product list from the API. For each visited item on the Files tab, it takes a numeric Id
 * from the local file, matches that Id against the products and against ets to fill the image and
 * names, and falls back to GetImageMatch for images. The select and delete handlers branch on the
 * text of eug's selected page and act on etp, etq or etr in turn, then refresh that tab's grid.
 */
using PelteDex;
using TelnoBex;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using API = TelnoBex.API;
using PelteDex.Properties;
using PelteDex.RenraBex;
using AzureBlobRestAPI;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using PelteDex.RFA.Classes;

namespace CalviRix.Forms
{

	public partial class frmAzureContent : RibbonForm
	{
		/// <summary>
		/// The four markers are searched for in the local file name by UpdateFileDetails; the two
		/// suffixes are appended to FamilyName to build FamilyFileName.
		/// </summary>
		private const string FamilyFileMarker = "FAMILY_FILE_MARKER";
		private const string FamilyFileSuffix = "FAMILY_FILE_SUFFIX";
		private const string SecondaryFileMarker = "SECONDARY_FILE_MARKER";
		private const string SecondaryFileSuffix = "SECONDARY_FILE_SUFFIX";

		private void UpdateFileDetails() {
			try {
				string text = string.Empty;
				string text2 = string.Empty;
				bool flag = false;
				bool flag2 = false;
				new Dictionary<string, string>();
				Dictionary<string, string> auth = new Dictionary<string, string>();
				Dictionary<string, string> authparms = new Dictionary<string, string>();
				// Either registry value may be null, so each is turned into a string or null
				// before use: the password goes to GetConfig and the email goes to GetProducts.
				object value = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "tokenemail");
				object value2 = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "tokenpassword");
				Token token = API.GetToken(string.Empty, string.Empty, Settings.Default.apiTokenURL);
				Token token2 = token;
				string apiConfigURL = Global.apiConfigURL;
				bool flag3 = false;
				string url = "https://content-service.example/";
				string obj;
				if (value2 == null)
				{
					obj = null;
				}
				else
				{
					obj = value2.ToString();
				}
				// GetConfig must come first because GetProducts takes the config it returns.
				Config config = API.GetConfig(token2, ref text2, apiConfigURL, flag3, url, ref auth, obj);
				Token token3 = token;
				Config config2 = config;
				string apiProductsURL = Global.apiProductsURL;
				bool flag4 = false;
				string url2 = "https://content-service.example/";
				string obj2;
				if (value == null)
				{
					obj2 = null;
				}
				else
				{
					obj2 = value.ToString();
				}
				// If any API call throws, the catch below shows the message and the grids are
				// still refreshed, but no item is changed.
				List<ProductNew> list = API.GetProducts(token3, ref text, config2, apiProductsURL, flag4, url2, ref authparms, ref flag, ref flag2, obj2);
				if (eug.SelectedTabPage.Text == "Files")
				{
					IEnumerator<LanvaBexFileItem> enumerator = etp.GetEnumerator();
					// When at least one item is selected, only the selected items are visited;
					// when none is selected, every item is visited.
					bool flag5 = (from a in etp
								where a.Selected
								select a).Count() > 0;
					
					try
					{
						while (enumerator.MoveNext())
						{
							LanvaBexFileItem current = enumerator.Current;
							if (!flag5 || current.Selected)
							{
								// A selected item always has its Id recomputed. An unselected item
								// gets an Id only when it has none. The Image and Version steps
								// below run for every visited item either way.
								if (current.Selected || string.IsNullOrEmpty(current.Id))
								{
									long num = exe(current.LocalFile);
									current.Id = num.ToString();
									
									// The Id is compared as a string, so if exe returns 1234, only
									// products whose RevitFamilyNumber is "1234" match.
									List<ProductNew> list2 = (from z in list where z.RevitFamilyNumber == num.ToString() select z).ToList();
									// Every match must have Files, because Files.Filename is read
									// from the chosen product below.
									if (list2 != null && list2.Count > 0 && list2.All((ProductNew a) => a.Files != null) && current?.LocalFile?.Name != null)
									{
										ProductNew productNew = null;

										// For an Id-style name, any match with the same number is
										// taken. For a zip, only the match whose Filename equals
										// the local name exactly is taken. If neither applies,
										// productNew stays null and nothing is copied.
										if (current.LocalFile.Name.ToLower().Contains(Symbol.Id))
										{
											productNew = list2.Where(x => x.RevitFamilyNumber.Equals(current.Id.ToString())).FirstOrDefault();
										}
										else if (current.LocalFile.Name.ToLower().Contains(Symbol.Zip))
										{
											productNew = list2.Where(x => x.Files.Filename.Equals(current.LocalFile.Name)).FirstOrDefault();
										}

										if (productNew != null)
										{
											current.Image = productNew.Image;
											current.FamilyName = productNew.Files.Filename;
										}
									}

									// ets is the second source and is applied only if FamilyName
									// is still empty after the product step.
									ItemCompact itemCompact = (from j in ets
										where j.revit_family_number == num.ToString()
										select j).FirstOrDefault();

									if (itemCompact != null && string.IsNullOrEmpty(current.FamilyName) && itemCompact.name != null)
									{
										// Spaces become underscores, so "Door Single" gives
										// "Door_Single". If the helper yields an empty name, the
										// raw name is used instead.
										current.FamilyName = TelnoBex.PIAAPI.Renverel.revit._filename(itemCompact.Category, itemCompact.name);
										current.FamilyName = current.FamilyName.Replace(' ', '_');
										if (string.IsNullOrEmpty(current.FamilyName))
										{
											current.FamilyName = itemCompact.name.Replace(' ', '_');
										}

										string localName = current.LocalFile?.Name?.ToLower();
										// The family marker is tested first, so a name containing
										// both markers gets FamilyFileSuffix. A name containing
										// neither leaves FamilyFileName unchanged.
										if (localName?.Contains(FamilyFileMarker) == true || localName?.Contains(FamilyFileSuffix) == true)
										{
											current.FamilyFileName = current.FamilyName + FamilyFileSuffix;
										}
										else if (localName?.Contains(SecondaryFileMarker) == true || localName?.Contains(SecondaryFileSuffix) == true)
										{
											current.FamilyFileName = current.FamilyName + SecondaryFileSuffix;
										}
									}
								}
								if (string.IsNullOrEmpty(current.Image))
								{
									// GetImageMatch returns an empty string when nothing matches,
									// so the image is tried again on the next update.
									current.Image = GetImageMatch(current);
								}
								if (string.IsNullOrEmpty(current.Version))
								{
									// etv is also the first argument to DeleteBlob for Files-tab
									// items.
									current.Version = etv;
								}
							}
						}
					}
					finally
					{
						// The enumerator is disposed by hand, which is what a foreach loop would
						// do.
						if (enumerator != null)
						{
							enumerator.Dispose();
						}
					}
				}
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(ex.Message);
			}
			// The refresh runs after an exception too, so items changed before the failure are
			// shown.
			euj.RefreshDataSource();
			eup.RefreshDataSource();
		}

		private void btnUpdateDetails_ItemClick(object a, ItemClickEventArgs b)
		{
			UpdateFileDetails();
		}

		/// <summary>
		/// Maps the first run of digits in each image's local file name to that image's blob name;
		/// for example, "chair_1234_v2.png" gives key "1234". The first image with a given number
		/// wins, and images with no digits are skipped. The file's Id is computed only when it is
		/// null, not when it is empty. The method returns an empty string if the file already has
		/// an image, has no Id, or has no image with that number.
		/// </summary>
		public string GetImageMatch(LanvaBexFileItem file)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			foreach (LanvaBexImageItem current in etq)
			{
				Match match = Regex.Match(current?.LocalFile?.Name ?? string.Empty, "\\d+");
				if (match.Success && !dictionary.ContainsKey(match.Value))
				{
					dictionary.Add(match.Value, current.BlobName);
				}
			}
			if (file.Id == null)
			{
				long num = exe(file.LocalFile);
				file.Id = num.ToString();
			}
			if (!string.IsNullOrEmpty(file.Image) || string.IsNullOrEmpty(file.Id))
			{
				return string.Empty;
			}
			string value = string.Empty;
			if (!dictionary.TryGetValue(file.Id, out value))
			{
				return string.Empty;
			}
			return value;
		}

		/// <summary>
		/// Only the Files tab enables evc and evd. A page whose text matches none of the three
		/// names leaves their state and the grids as they were.
		/// </summary>
		private void tabControl_SelectedPageChanged(object a, EventArgs b)
		{
			if (eug.SelectedTabPage.Text == "Files")
			{
				evc.Enabled = true;
				evd.Enabled = true;
				euk.RefreshData();
				return;
			}
			if (eug.SelectedTabPage.Text == "Images")
			{
				evc.Enabled = false;
				evd.Enabled = false;
				euq.RefreshData();
				return;
			}
			if (eug.SelectedTabPage.Text == "Installer")
			{
				evc.Enabled = false;
				evd.Enabled = false;
				evw.RefreshData();
			}
		}

		private void fileWatcher_Error(object a, ErrorEventArgs b)
		{
		}

		private void fileWatcher_Renamed(object a, RenamedEventArgs b)
		{
		}

		private void fileWatcher_Changed(object a, FileSystemEventArgs b)
		{
		}

		private void fileWatcher_Created(object a, FileSystemEventArgs b)
		{
		}

		private void fileWatcher_Deleted(object a, FileSystemEventArgs b)
		{
		}

		private void imageWatcher_Error(object a, ErrorEventArgs b)
		{
		}

		private void imageWatcher_Renamed(object a, RenamedEventArgs b)
		{
		}

		private void imageWatcher_Changed(object a, FileSystemEventArgs b)
		{
		}

		private void imageWatcher_Deleted(object a, FileSystemEventArgs b)
		{
		}

		private void control_Changed(object a, EventArgs b)
		{
		}

		private void btnDelete_ItemClick(object a, ItemClickEventArgs b)
		{
			// num counts deletions for the progress caption. The total shown is the whole list,
			// not only the selected items, so the caption can read "3 of 10 [name]" when only
			// three items are selected.
			int num = default;
			if (eug.SelectedTabPage.Text == "Files")
			{
				try
				{
					// The selected items are copied to a list before any blob is deleted.
					List<LanvaBexFileItem> obj = (from e in etp
						where e.Selected
						select e).ToList();
					foreach (LanvaBexFileItem item in obj)
					{
						num++;
						euy.Caption = $"{num} of {etp.Count} [{item.BlobName}]";
						HelperFunctions.DeleteBlob(etv, item.BlobName);
						// DoEvents lets the caption repaint between deletions. An exception stops
						// the remaining deletions for that tab, and the ones already done stay
						// done.
						System.Windows.Forms.Application.DoEvents();
					}
				}
				catch (Exception ex)
				{
					XtraMessageBox.Show(ex.Message);
				}
			}
			else if (eug.SelectedTabPage.Text == "Images")
			{
				try
				{
					List<LanvaBexImageItem> list = (from e in etq
						where e.Selected
						select e).ToList();
					foreach (LanvaBexImageItem item2 in list)
					{
						num++;
						euy.Caption = $"{num} of {etq.Count} [{item2.BlobName}]";
						// Image blobs are deleted through etw, and installer blobs through etx.
						HelperFunctions.DeleteBlob(etw, item2.BlobName);
						System.Windows.Forms.Application.DoEvents();
					}
				}
				catch (Exception ex2)
				{
					XtraMessageBox.Show(ex2.Message);
				}
			}
			else if (eug.SelectedTabPage.Text == "Installer")
			{
				try
				{
					List<LanvaBexInstallerItem> list2 = (from e in etr
						where e.Selected
						select e).ToList();
					foreach (LanvaBexInstallerItem item3 in list2)
					{
						num++;
						euy.Caption = $"{num} of {etr.Count} [{item3.BlobName}]";
						HelperFunctions.DeleteBlob(etx, item3.BlobName);
						System.Windows.Forms.Application.DoEvents();
					}
				}
				catch (Exception ex3)
				{
					XtraMessageBox.Show(ex3.Message);
				}
			}
			// This runs after every branch, even when nothing was deleted or a deletion failed.
			ews(false);
			euy.Caption += "  Done...";
		}

		/// <summary>
		/// Selects every item on the current tab. The Installer branch refreshes evv.
		/// </summary>
		private void btnSelectAll_ItemClick(object a, ItemClickEventArgs b)
		{
			if (eug.SelectedTabPage.Text == "Files")
			{
				foreach (LanvaBexFileItem item in etp)
				{
					item.Selected = true;
				}
				euj.RefreshDataSource();
			}
			else if (eug.SelectedTabPage.Text == "Images")
			{
				foreach (LanvaBexImageItem item2 in etq)
				{
					item2.Selected = true;
				}
				eup.RefreshDataSource();
			}
			else if (eug.SelectedTabPage.Text == "Installer")
			{
				foreach (LanvaBexInstallerItem item3 in etr)
				{
					item3.Selected = true;
				}
				evv.RefreshDataSource();
			}
		}

		/// <summary>
		/// Clears the selection on the current tab, mirroring the select-all handler.
		/// </summary>
		private void btnSelectNone_ItemClick(object a, ItemClickEventArgs b)
		{
			if (eug.SelectedTabPage.Text == "Files")
			{
				foreach (LanvaBexFileItem item in etp)
				{
					item.Selected = false;
				}
				euj.RefreshDataSource();
			}
			else if (eug.SelectedTabPage.Text == "Images")
			{
				foreach (LanvaBexImageItem item2 in etq)
				{
					item2.Selected = false;
				}
				eup.RefreshDataSource();
			}
			else if (eug.SelectedTabPage.Text == "Installer")
			{
				foreach (LanvaBexInstallerItem item3 in etr)
				{
					item3.Selected = false;
				}
				evv.RefreshDataSource();
			}
		}

		/// <summary>
		/// Replaces the current selection: items whose Blob has an empty name are selected and all
		/// other items are deselected.
		/// </summary>
		private void btnSelectNotUploaded_ItemClick(object a, ItemClickEventArgs b)
		{
			if (eug.SelectedTabPage.Text == "Files")
			{
				foreach (LanvaBexFileItem item in etp)
				{
					if (string.IsNullOrEmpty(item.Blob.Name))
					{
						item.Selected = true;
					}
					else
					{
						item.Selected = false;
					}
				}
				euj.RefreshDataSource();
			}
			else if (eug.SelectedTabPage.Text == "Images")
			{
				foreach (LanvaBexImageItem item2 in etq)
				{
					if (string.IsNullOrEmpty(item2.Blob.Name))
					{
						item2.Selected = true;
					}
					else
					{
						item2.Selected = false;
					}
				}
				eup.RefreshDataSource();
			}
			else if (eug.SelectedTabPage.Text == "Installer")
			{
				foreach (LanvaBexInstallerItem item3 in etr)
				{
					if (string.IsNullOrEmpty(item3.Blob.Name))
					{
						item3.Selected = true;
					}
					else
					{
						item3.Selected = false;
					}
				}
				evv.RefreshDataSource();
			}
		}
	}
}
