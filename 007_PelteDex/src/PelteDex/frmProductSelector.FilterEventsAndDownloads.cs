/*
 * Keeps the product selector's grid filters and product lists in step with the form's controls and
 * the active Revit document. Most check box, combo box and spin editor events just call DoFilter.
 * A few handlers set column FilterInfo directly: the Name column gets a Like criterion built from
 * the selected Series value, and the DisplayUnits column gets one built from the chosen unit,
 * where "Millimeters" is resolved through the active document's display unit system.
 * ListBackgroundTask merges grouped products into the grid's BindingList on the UI thread.
 * UpdateAllLocalProducts downloads each product behind a wait form, refreshes localProducts from
 * Products and then saves the product and config JSON files.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Data;
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Settings = PelteDex.RenraBex.Settings;

namespace PelteDex;

public partial class frmProductSelector : RibbonForm
{
	private void chkName_Click(object sender, EventArgs e)
	{
		// The column lookup gives null when the view has no Name column, and then nothing changes.
		if (((ColumnView)winExplorerView1).Columns[ColumnName.Name] != null)
		{
			// Checked clears the Name filter with an empty ColumnFilterInfo. Unchecked applies the
			// same series criterion that cbxFileTypes_EditValueChanging builds.
			if (chkName.Checked)
			{
				((ColumnView)winExplorerView1).Columns[ColumnName.Name].FilterInfo = new ColumnFilterInfo();
			}
			else
			{
				// A null or non-Series EditValue becomes null through the cast and clears the
				// filter. For example, a series value "XYZ" yields the criterion "[Name]  Like
				// '%[XYZ]%'".
				Series series = ((BaseEdit)cbxFileTypes).EditValue as Series;
				((ColumnView)winExplorerView1).Columns[ColumnName.Name].FilterMode = ColumnFilterMode.DisplayText;
				((ColumnView)winExplorerView1).Columns[ColumnName.Name].FilterInfo = (series == null || string.IsNullOrEmpty(series.value) || series.value == "Any") ? new ColumnFilterInfo() : new ColumnFilterInfo("[Name]  Like '%[" + series.value + "]%'");
			}
		}
	}

	private void chkFileType_Click(object sender, EventArgs e)
	{
		DoFilter();
	}

	/// <summary>
	/// The layout item and the spin editor follow the check box, so the height value can be edited
	/// only while the height filter is on. DoFilter then re-applies the filters.
	/// </summary>
	private void chkHeight_CheckedChanged(object sender, EventArgs e)
	{
		((BaseLayoutItem)layoutControlItemHeight).Enabled = chkHeight.Checked;
		((Control)spinEditHeight).Enabled = chkHeight.Checked;
		DoFilter();
	}

	private void chkWidth_CheckedChanged(object sender, EventArgs e)
	{
		((BaseLayoutItem)layoutControlItemWidth).Enabled = chkWidth.Checked;
		((Control)spinEditWidth).Enabled = chkWidth.Checked;
		DoFilter();
	}

	private void frmProductSelector_Shown(object sender, EventArgs e)
	{
		DoFilter();
	}

	private void winExplorerView1_EndGrouping(object sender, EventArgs e)
	{
		DoFilter();
	}

	private void winExplorerView1_EndFiltering(object sender, EventArgs e)
	{
		// This runs after each filtering pass, so the FileType column's criterion (Version not
		// equal to zero) is set again, or cleared, to match the check box.
		if (chkFileType.Checked)
		{
			((ColumnView)winExplorerView1).Columns[ColumnName.FileType].FilterMode = ColumnFilterMode.DisplayText;
			((ColumnView)winExplorerView1).Columns[ColumnName.FileType].FilterInfo = new ColumnFilterInfo("[Version]  <> <double>'0'");
		}
		else
		{
			((ColumnView)winExplorerView1).Columns[ColumnName.FileType].FilterInfo = new ColumnFilterInfo();
		}
	}

	private void winExplorerView1_StartFiltering(object sender, EventArgs e)
	{
		DoFilter();
	}

	private void cbxDisplayUnit_CheckedChanged(object sender, EventArgs e)
	{
		DoFilter();
	}

	private void cbxUnits_EditValueChanged(object sender, EventArgs e)
	{
		DoFilter();
	}

	private void cbxFileTypes_EditValueChanged(object sender, EventArgs e)
	{
		DoFilter();
	}

	private void spinEditWidth_EditValueChanged(object sender, EventArgs e)
	{
		DoFilter();
	}

	private void cbxFileTypes_EditValueChanging(object sender, EventArgs e)
	{
		// While the value is changing, EditValue still holds the old value, so the new one is read
		// from ChangingEventArgs.NewValue. Other event args fall back to the current EditValue.
		Series value = (e is ChangingEventArgs changing ? changing.NewValue : ((BaseEdit)cbxFileTypes).EditValue) as Series;
		// A missing or empty value, or "Any", removes the name restriction.
		if (value == null || string.IsNullOrEmpty(value.value) || value.value == "Any")
		{
			((ColumnView)winExplorerView1).Columns[ColumnName.Name].FilterInfo = new ColumnFilterInfo();
		}
		else
		{
			((ColumnView)winExplorerView1).Columns[ColumnName.Name].FilterMode = ColumnFilterMode.DisplayText;
			((ColumnView)winExplorerView1).Columns[ColumnName.Name].FilterInfo = new ColumnFilterInfo("[Name]  Like '%[" + value.value + "]%'");
		}
	}

	private void cbxFileTypes_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
	{
		SetCustomDisplayValues(e);
		// This copies the text that SetCustomDisplayValues produced into the DisplayName of the
		// "Millimeters" entry in cbxDisplayUnit's data source, so both lists show "Inch" or
		// "Millimeters" alike. It returns early when there is no command data or the value is not
		// "Millimeters".
		if (CommandData == null || e.Value == null || ((object)e.Value).ToString() != "Millimeters")
		{
			return;
		}
		BindingList<DisplayUnits> obj = ((RepositoryItemLookUpEditBase)cbxDisplayUnit.Properties).DataSource as BindingList<DisplayUnits>;
		DisplayUnits displayUnits = obj.Where((DisplayUnits p) => p.Value == "Millimeters").FirstOrDefault();
		if (displayUnits != null)
		{
			displayUnits.DisplayName = e.DisplayText;
		}
	}

	private void cbxDisplayUnit_EditValueChanging(object sender, EventArgs e)
	{
		// Same NewValue pattern as the file type handler.
		string text = (e is ChangingEventArgs changing ? changing.NewValue : ((BaseEdit)cbxDisplayUnit).EditValue) as string;
		string text3 = string.Empty;
		// "Millimeters" is resolved through the active document's DisplayUnitSystem to "Imperial"
		// or "Metric". Any other value is used as given.
		if (text == "Millimeters")
		{
			Document document = CommandData.Application.ActiveUIDocument?.Document;
			if (document == null)
			{
				// Without an open document the handler returns and leaves the DisplayUnits filter
				// unchanged.
				return;
			}
			switch (document.DisplayUnitSystem)
			{
			case DisplayUnit.IMPERIAL:
				text3 = "Imperial";
				break;
			case DisplayUnit.METRIC:
				text3 = "Metric";
				break;
			}
		}
		else
		{
			text3 = text;
		}
		if (((ColumnView)winExplorerView1).Columns[ColumnName.DisplayUnits] != null)
		{
			// Both branches build the same Like criterion on DisplayUnits. Any value other than
			// "Imperial" or "Metric", null included, clears the filter.
			if (text != null && !string.IsNullOrEmpty(text3) && text3 == "Imperial")
			{
				((ColumnView)winExplorerView1).Columns[ColumnName.DisplayUnits].FilterMode = ColumnFilterMode.DisplayText;
				((ColumnView)winExplorerView1).Columns[ColumnName.DisplayUnits].FilterInfo = new ColumnFilterInfo("[DisplayUnits] Like '%[" + text3 + "]%'");
			}
			else if (text != null && !string.IsNullOrEmpty(text3) && text3 == "Metric")
			{
				((ColumnView)winExplorerView1).Columns[ColumnName.DisplayUnits].FilterMode = ColumnFilterMode.DisplayText;
				((ColumnView)winExplorerView1).Columns[ColumnName.DisplayUnits].FilterInfo = new ColumnFilterInfo("[DisplayUnits] Like '%[" + text3 + "]%'");
			}
			else
			{
				((ColumnView)winExplorerView1).Columns[ColumnName.DisplayUnits].FilterInfo = new ColumnFilterInfo();
			}
		}
	}

	private void spinEditHeight_KeyUp(object sender, EventArgs e)
	{
		DoFilter();
	}

	private void spinEditHeight_Leave(object sender, EventArgs e)
	{
		DoFilter();
	}

	/// <summary>
	/// For each group, a thread-pool task checks whether any group member shares a File with the
	/// grid's current BindingList. If one does, an update is posted to the grid's UI thread:
	/// matching items whose Version lies outside YearFrom..YearTo are removed, then group members
	/// not yet present by File and YearFrom are added.
	/// </summary>
	private static void ListBackgroundTask(IEnumerable<IGrouping<string, ProductNew>> productsGroup, WinExplorerView view)
	{
		try
		{
			if (((BaseView)view).GridControl.DataSource is BindingList<ProductNew> source)
			{
				using (IEnumerator<IGrouping<string, ProductNew>> enumerator = productsGroup.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						IGrouping<string, ProductNew> group = enumerator.Current;
						// Stops processing once the view no longer has a grid control.
						if (((BaseView)view).GridControl == null)
						{
							break;
						}
						Task<bool> task = Task.Run(delegate
						{
							Thread.Yield();
							return group.Any((ProductNew p) => source.Any((ProductNew p1) => p1.File == p.File)) ? true : false;
						});
						// Reading Result blocks until the check finishes, so groups are handled
						// one after another.
						bool result = task.Result;
						if (task.IsCompleted && result)
						{
							semaphore10MB.WaitAsync();
							try
							{
								try
								{
									if (((BaseView)view).GridControl != null)
									{
										((Control)((BaseView)view).GridControl).BeginInvoke((Action)delegate
										{
											IEnumerable<ProductNew> enumerable = from p in source
												where @group.Any((ProductNew p1) => p1.File == p.File)
												select p;
											// Suspending list change events avoids a grid refresh
											// for each remove and add. ResetBindings then issues a
											// single refresh.
											source.RaiseListChangedEvents = false;
											// The lazy query is materialised before removals
											// start, because removing from source while the query
											// enumerates it would break the enumeration.
											IEnumerable<ProductNew> enumerable2 = enumerable.ToList();
											foreach (ProductNew item in enumerable2)
											{
												// Example: with YearFrom 2020 and YearTo 2023, an
												// item with Version 2022 is kept and one with
												// Version 2024 is removed.
												if ((decimal)item.YearFrom <= item.Version && (decimal)item.YearTo >= item.Version)
												{
													continue;
												}
												source.Remove(item);
											}
											IEnumerator<ProductNew> enumerator3 = group.GetEnumerator();
											try
											{
												while (enumerator3.MoveNext())
												{
													ProductNew p5 = enumerator3.Current;
													// File plus YearFrom is the duplicate key, so a
													// second item with the same file and start year is
													// not added.
													if (!source.Any((ProductNew p) => p.File == p5.File && p.YearFrom == p5.YearFrom))
													{
														source.Add(p5);
													}
												}
											}
											finally
											{
												((IDisposable)enumerator3)?.Dispose();
											}
											source.RaiseListChangedEvents = true;
											source.ResetBindings();
										});
									}
								}
								catch (Exception)
								{
								}
							}
							finally
							{
								// Releases the semaphore in the finally block whether or not
								// posting the update succeeded.
								semaphore10MB.Release();
							}
						}
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Cancels the closing when Revit allows it, unhooks Application_Idling so it stops running for
	/// this form, and then closes the form.
	/// </summary>
	private void DocumentClosing(object i, DocumentClosingEventArgs a)
	{
		if (((RevitAPIEventArgs)a).Cancellable)
		{
			((RevitAPIPreEventArgs)a).Cancel();
		}
		CommandData.Application.Idling -= new EventHandler<IdlingEventArgs>(Application_Idling);
		Close();
	}

	private void SetCustomDisplayValues(CustomDisplayTextEventArgs e)
	{
		try
		{
			// Only a "Millimeters" value is relabelled: "Inch" for imperial documents and
			// "Millimeters" for metric ones. Any exception leaves the default display text.
			if (CommandData == null || e.Value == null || ((object)e.Value).ToString() != "Millimeters")
			{
				return;
			}
			Document document = CommandData.Application.ActiveUIDocument?.Document;
			if (document != null)
			{
				switch (document.DisplayUnitSystem)
				{
				case DisplayUnit.IMPERIAL:
					e.DisplayText = "Inch";
					break;
				case DisplayUnit.METRIC:
					e.DisplayText = "Millimeters";
					break;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	private void RibbonForm1_CustomDrawItem(WinExplorerViewCustomDrawItemEventArgs e)
	{
		// The default item is drawn first. Items with an update get the info icon drawn over their
		// image, and items whose State is false get a LightCoral background with image, check box
		// and text redrawn on top.
		e.Draw();
		ProductNew product = ((BaseView)winExplorerView1).GetRow(e.RowHandle) as ProductNew;
		if (product == null)
		{
			return;
		}
		if (product.UpdateAvailable)
		{
			Image info_16x = global::PelteDex.Properties.Resources.info_16x16;
			e.DrawItemImage();
			e.DrawItemCheckBox();
			e.DrawItemText();
			// The icon sits at the bottom-left of the image bounds. For example, bounds with
			// Bottom 100 and a 16-pixel icon put it at y = 84.
			System.Drawing.Rectangle imageBounds = e.ImageBounds;
			((CustomDrawEventArgs)e).Cache.DrawImage(info_16x, new System.Drawing.Point(imageBounds.Left, imageBounds.Bottom - info_16x.Height));
		}
		if (!product.State)
		{
			((CustomDrawEventArgs)e).Cache.FillRectangle((Brush)Brushes.LightCoral, ((CustomDrawEventArgs)e).Bounds);
			e.DrawItemImage();
			e.DrawItemCheckBox();
			e.DrawItemText();
		}
		e.AppearanceText.Font = new Font("Verdana", e.AppearanceText.Font.Size, e.AppearanceText.Font.Style);
	}

	/// <summary>
	/// Disables the settings, edit, load and unload buttons.
	/// </summary>
	private void NoDbFiles()
	{
		((BarItem)barButtonSettings).Enabled = false;
		((BarItem)barButtonEdit).Enabled = false;
		((BarItem)barButtonLoad).Enabled = false;
		((BarItem)barButtonUnload).Enabled = false;
	}

	/// <summary>
	/// Flags every product whose File matches PreselectedProduct. Flags already set are never
	/// cleared here.
	/// </summary>
	private void RePreSelect(BindingList<ProductNew> allProducts)
	{
		if (PreselectedProduct == null)
		{
			return;
		}
		foreach (ProductNew item in allProducts.Where((ProductNew p) => p.File == PreselectedProduct.File).ToList())
		{
			item.IsPreSelected = true;
		}
	}

	/// <summary>
	/// Downloads a product's JSON file and its "_Large" variant into
	/// LocalFolder\Files\&lt;ProductSystem&gt;\.
	/// </summary>
	private static void DownloadProduct(ProductNew download, WinExplorerView view, string settingsLocalFolder, ref List<string> errors)
	{
		try
		{
			// Appending the backslash makes the concatenation work. For example, "C:\Data" becomes
			// "C:\Data\Files\<ProductSystem>\<Filename>.json".
			if (!settingsLocalFolder.EndsWith("\\"))
			{
				settingsLocalFolder += "\\";
			}
			WebClient webClient = new WebClient();
			try
			{
				webClient.Proxy = null;
				webClient.Headers.Add("Cache-Control", "no-cache");
				webClient.Headers.Add("User-Agent", ".NET Framework Example Client");
				string text = download.Config.Urls.File + download.Files.File;
				string largeFile = download.Config.Urls.File + download.Files.File;
				// The large file's URL replaces ".json" with "_Large.json" wherever it occurs in
				// the URL.
				largeFile = largeFile.Replace(".json", "_Large.json");
				string largeResult = settingsLocalFolder + $"Files\\{download.ProductSystem}\\" + download.Files.Filename + "_Large.json";
				string result = settingsLocalFolder + $"Files\\{download.ProductSystem}\\" + download.Files.Filename + ".json";
				_ = download.Files.Version;
				// The local record is matched by File and FileType.
				ProductNew productNew = localProducts.Where((ProductNew p) => p.File == download.File && p.FileType == download.FileType).FirstOrDefault();
				if (!Directory.Exists(Path.GetDirectoryName(result)))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(result));
				}
				bool flag = false;
				FileInfo fileInfo = new FileInfo(result);
				// A zero-length local file counts as missing and forces a download.
				if (fileInfo.Exists && fileInfo.Length == 0L)
				{
					flag = true;
				}
				// Downloads when there is no local record, the remote product is newer, the file
				// is absent or the file is empty.
				if ((productNew == null || (productNew != null && download.IsNewerThan(productNew)) || !File.Exists(result)) || flag)
				{
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					try
					{
						// A failure is logged and added to errors together with its URL. The large
						// file is still attempted afterwards.
						webClient.DownloadFile(text, result);
					}
					catch (Exception ex)
					{
						((ILog)LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType)).Error((object)(ex.Message ?? ""));
						errors.Add(ex.Message + ": " + text);
					}
					stopwatch.Stop();
					if (!Directory.Exists(Path.GetDirectoryName(largeResult)))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(largeResult));
					}
					Stopwatch stopwatch2 = new Stopwatch();
					stopwatch2.Start();
					try
					{
						// The large file is skipped while IsFileLocked reports that it is locked.
						if (!IsFileLocked(new FileInfo(largeResult)))
						{
							webClient.DownloadFile(largeFile, largeResult);
						}
					}
					catch (Exception ex2)
					{
						((ILog)LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType)).Error((object)(ex2.Message ?? ""));
						errors.Add(ex2.Message + ": " + largeFile);
					}
					stopwatch2.Stop();
					return;
				}
			}
			finally
			{
				((IDisposable)webClient)?.Dispose();
			}
		}
		catch
		{
			throw;
		}
	}

	private void UpdateAllLocalProducts(string confilctBehavior, BindingList<ProductNew> allProducts, ref List<string> errors)
	{
		frmSplashScreen1.ShowWaitForm();
		// locker is shared with the wait form. Its IsCanceled flag is checked after each product
		// and reset once the loop ends.
		frmSplashScreen1.SendCommand(WaitForm1.WaitFormCommand.SendObject, locker);
		frmSplashScreen1.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, allProducts.Count);
		int num = 0;
		frmSplashScreen1.SendCommand(WaitForm1.WaitFormCommand.SetProgress, num);
		frmSplashScreen1.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{num} / {allProducts.Count}");
		foreach (ProductNew customProduct in allProducts)
		{
			frmSplashScreen1.SendCommand(WaitForm1.WaitFormCommand.SetProgress, num);
			frmSplashScreen1.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, $"Downloading: {customProduct.Name}");
			frmSplashScreen1.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{num} / {allProducts.Count}");
			try
			{
				// Settings.UseClassicApi selects the WebClient path or DownloadHelper.
				if (Settings.UseClassicApi)
				{
					DownloadProduct(customProduct, winExplorerView1, Settings.LocalFolder, ref errors);
				}
				else
				{
					DownloadHelper.DownloadJsons(customProduct);
				}
				// Products are matched by File and FileType. The old local entry is removed only
				// when an online entry exists, and it is replaced by a clone of that entry with
				// Selected set to false.
				ProductNew productNew = ((IEnumerable<ProductNew>)Products).Where((ProductNew p) => p.File == customProduct.File && p.FileType == customProduct.FileType).FirstOrDefault();
				ProductNew productNew2 = ((IEnumerable<ProductNew>)localProducts).Where((ProductNew p) => p.File == customProduct.File && p.FileType == customProduct.FileType).FirstOrDefault();
				if (productNew2 != null && productNew != null)
				{
					localProducts.Remove(productNew2);
				}
				if (productNew != null)
				{
					// UpdateAvailable is cleared on the online entry before cloning.
					productNew.UpdateAvailable = false;
					ProductNew productNew3 = productNew.Clone();
					productNew3.Selected = false;
					localProducts.Add(productNew3);
				}
			}
			catch (Exception ex)
			{
				((ILog)LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType)).Error((object)(ex.Message ?? ""));
				// The error is shown over the open WaitForm, marshalled with BeginInvoke when
				// called off its thread. Cancelling then ends the loop after this product.
				WaitForm1 waitForm = System.Windows.Forms.Application.OpenForms.OfType<WaitForm1>().Where((WaitForm1 frm) => frm != null).FirstOrDefault();
				if (((Control)waitForm).InvokeRequired)
				{
					((Control)waitForm).BeginInvoke((Action)delegate
					{
						XtraMessageBox.Show((IWin32Window)waitForm, ex.Message);
					});
				}
				else
				{
					XtraMessageBox.Show((IWin32Window)waitForm, ex.Message);
				}
				locker.IsCanceled = true;
			}
			// The progress text reads, for example, "3 / 10" after the third of ten products.
			num++;
			frmSplashScreen1.SendCommand(WaitForm1.WaitFormCommand.SetProgress, num);
			frmSplashScreen1.SendCommand(WaitForm1.WaitFormCommand.SetDisplayText, $"Downloading: {customProduct.Name}");
			frmSplashScreen1.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, $"{num} / {allProducts.Count}");
			if (((ILocked)locker).IsCanceled)
			{
				break;
			}
		}
		// The files are saved even when the loop was cancelled.
		API.SaveJson(localProducts, Settings.LocalFolder + "\\" + Properties.Settings.Default.ProductsFile);
		API.SaveJson(Products, Settings.LocalFolder + "\\" + Properties.Settings.Default.ProductsOnlineFile);
		API.SaveConfigJson(OnlineConfig, Settings.LocalFolder + "\\" + Properties.Settings.Default.ConfigFile);
		frmSplashScreen1.CloseWaitForm();
		locker.IsCanceled = false;
	}

	/// <summary>
	/// Returns true only when an existing local image differs from the online Base64 string and has
	/// been overwritten. A missing local file is written and gives false. An empty online string
	/// falls back to VerifyImageUpdate.
	/// </summary>
	private static bool CheckThumbnailUpdate(string productImage, Uri newFile, string oldFilename, string newThumbnailName)
	{
		if (string.IsNullOrEmpty(productImage))
		{
			return false;
		}
		string imageBase64String = API.GetImageBase64String(productImage);
		if (!string.IsNullOrEmpty(imageBase64String))
		{
			string text = string.Empty;
			if (!File.Exists(oldFilename) && !string.IsNullOrEmpty(imageBase64String))
			{
				Write(oldFilename, imageBase64String);
			}
			else if (!File.Exists(oldFilename) && string.IsNullOrEmpty(imageBase64String))
			{
				((ILog)LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType)).Info((object)("Image does not exist or error no online image: " + productImage));
			}
			else if (File.Exists(oldFilename))
			{
				// The local bytes are converted to Base64 so they can be compared with the online
				// string.
				byte[] inArray = File.ReadAllBytes(oldFilename);
				text = Convert.ToBase64String(inArray, 0, inArray.Length);
				if (imageBase64String != text && !string.IsNullOrEmpty(imageBase64String))
				{
					Write(oldFilename, imageBase64String);
					return true;
				}
			}
			return false;
		}
		return VerifyImageUpdate(newFile, oldFilename, newThumbnailName);
	}

	/// <summary>
	/// Starts an asynchronous download of newFile into newFilename. It returns false only if
	/// starting the download throws, so true does not mean the file has arrived.
	/// </summary>
	private static bool VerifyImageUpdate(Uri newFile, string oldFile, string newFilename)
	{
		WebClient webClient = new WebClient();
		try
		{
			try
			{
				webClient.DownloadFileAsync(newFile, newFilename);
			}
			catch
			{
				return false;
			}
			return true;
		}
		finally
		{
			((IDisposable)webClient).Dispose();
		}
	}
}
