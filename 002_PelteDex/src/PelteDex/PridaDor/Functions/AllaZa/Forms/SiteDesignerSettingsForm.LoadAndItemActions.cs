namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.RenraBex.Core.Common;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraSplashScreen;
using WaitForm = DevExpress.XtraSplashScreen.SplashScreenManager;

public partial class SiteDesignerSettingsForm : RibbonForm
{
	/// <summary>
	/// Refreshes the filtering dropdown's item based on the settings table's contents.
	/// </summary>
	void PopulateScenarioLookup()
	{
		// Read the current filter value before the data source is replaced, so it can be restored
		// if the scenario still exists afterwards.
		var selectedValue = _scenarioEditItem.EditValue as string; // Stores the original EditValue.
		var df =
			settingsItems // The original settings table which is a BindingList<SiteDesignerSettingsItem>
			.Select(SiteDesignerSettingsItem => SiteDesignerSettingsItem.RecordingScenario) // Iterate over all items and return RecordingScenario's value
			.Where(z => // Iterate over results and if the given entry's value is not null or the empty string and is not the default "All Scenarios" entry, return its value
			!string.IsNullOrEmpty(z) &&
			z != StringTable.bwk(-1962647648));

		var distinctList = df.Distinct().OrderBy(z => z); // Only process distinct entries and sort them alphabetically.

		var dlist = new BindingList<ScenarioData>(); // dlist is used as the lookupEdit's datasource.

		foreach (var s in distinctList) // Iterate over the results and add them to dlist.
		{
			dlist.Add(new(s));
		}

		_scenarioLookUp.DataSource = dlist; // Assign the list as data source.
		// the display condition is: If the item was selected, set it again.
		// else if it has value of empty, set filter to empty.
		bool containsVal = !string.IsNullOrEmpty(selectedValue) && distinctList.Contains(selectedValue); // Check the filtered value, whether its not empty and contains in it.

		if(containsVal) // If the filter dropdown contains the previously selected value,
		{
			_scenarioEditItem.EditValue = selectedValue; // Set the edit value of the filter dropdown to it.
		}
		else // Else, set the edit value to null, and the Kanban filter to empty
		{
			_scenarioEditItem.EditValue = null;
			// Clearing only the dropdown would leave the tile view filtered; the filter string has
			// to be cleared as well.
			tileView.ActiveFilterString = string.Empty;
		}
	}

	private void AppendKanbanGroupCount(object sender, CustomColumnDisplayTextEventArgs e)
	{
		if(e.IsForGroupRow)
		{
			var group = tileView.GetKanbanGroupByValue(e.Value);
			// Count is the number of tiles inside this Kanban group; the singular or plural suffix
			// is picked when the count is exactly 1.
			int count = tileView.GetChildRowCount(group);
			string suffix = count == 1 ? StringTable.bwk(-1962658144) : StringTable.bwk(-1962648791);
			e.DisplayText = e.DisplayText + StringTable.bwk(-1962658116) + count.ToString() + suffix;
		}
	}

	private void OnFormLoad(object sender, EventArgs e)
	{
		// Both flags are set before any progress is reported, so closing the wait or splash form
		// does not bring this form to the front in the middle of loading.
		WaitForm.ActivateParentOnWaitFormClosing = false;
		WaitForm.ActivateParentOnSplashFormClosing = false;

		var perfTracker = new PerformanceTracker(StringTable.bwk(-1962658171));

		WaitForm.Default?.SendCommand(
		SiteDesignerWaitForm.WaitFormCommand.SetProgressText,
		StringTable.bwk(-1962657954));

		WaitForm.Default?.SendCommand(
		SiteDesignerWaitForm.WaitFormCommand.SetProgress,
		15);

		LoadProductCaches(perfTracker);

		_imageService = ImageServiceFactory.Create(typeof(SiteDesignerSettingsForm));

		WaitForm.Default?.SendCommand(
		SiteDesignerWaitForm.WaitFormCommand.SetProgressText,
		StringTable.bwk(-1962657987));

		WaitForm.Default?.SendCommand(
		SiteDesignerWaitForm.WaitFormCommand.SetProgress,
		20);


		perfTracker.Measure(StringTable.bwk(-1962658018), () =>
		{
			uiDocument = PelteDex.PridaDor.Functions.SiteDesigner.GetActiveUIDocument();
		});

		perfTracker.Measure(StringTable.bwk(-1962657806), () =>
		{
			if(uiDocument != null)
			{
				document = uiDocument.Document;
			}
		});

		perfTracker.Measure(StringTable.bwk(-1962657831), () =>
		{
			// The settings list is created fresh and shared with the repository, so both work on
			// the same BindingList instance.
			settingsItems = [];
			SiteDesignerSettingsItemDataRepository.Instance().DataSource = settingsItems;
		});


		WaitForm.Default?.SendCommand(
		SiteDesignerWaitForm.WaitFormCommand.SetProgressText,
		StringTable.bwk(-1962657861));

		WaitForm.Default?.SendCommand(
		SiteDesignerWaitForm.WaitFormCommand.SetProgress,
		30);

		perfTracker.Measure(StringTable.bwk(-1962657891), () =>
		{
			DeviceItemDataRepository.Instance().Initialise();
			EntryDeviceItemDataRepository.Instance().Initialise();
		});

		WaitForm.Default?.SendCommand(
		SiteDesignerWaitForm.WaitFormCommand.SetProgressText,
		StringTable.bwk(-1962659767));

		WaitForm.Default?.SendCommand(
		SiteDesignerWaitForm.WaitFormCommand.SetProgress,
		50);


		// A new source is created for each load; its token is the only way to stop the image fetch
		// started below.
		cancellationSource = new();

		// The set is built from settingsItems, which was just reset to an empty list, so at this
		// point it holds no devices unless something filled the list in between.
		var cameras = new HashSet<ProductNew>(
			settingsItems
			.Select(x => x.Device)
			.Where(d => d is not null && d.NoImage == false)!
		);

		// Deduplicate thumbnail lookups by input text & casing quirks.
		var existing = new HashSet<string>(
			cameras
			.Select(d => d.ThumbnailLocalFullPath)
			.Where(p => File.Exists(p)),
			StringComparer.OrdinalIgnoreCase);

		var unique = _allProducts!
			.Where(d => d.NoImage == false)
			.GroupBy(d => d.ThumbnailLocalFullPath, StringComparer.OrdinalIgnoreCase)
			.Select(g => g.First())
			.ToList();

		// Library products whose thumbnail is not yet on disk are handed to the image service.
		var missing = unique
			.Where(d => !existing.Contains(d.ThumbnailLocalFullPath) && !File.Exists(d.ThumbnailLocalFullPath))
			.ToList();

		_imageService.EnsureMissingImagesAsync(missing, null, cancellationSource.Token, (product) =>
		{
		})
		.ContinueWith(_ =>
		{
			// The continuation runs on a thread-pool thread, so the repaint is marshalled back to
			// the UI thread. It runs only when the image task ran to completion; a cancelled or
			// faulted fetch leaves the form unrepainted.
			BeginInvoke(() =>
			{
				Invalidate(true);
			});
		}, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.Default);

		perfTracker.Measure(StringTable.bwk(-1962659823), () =>
		{
			bandedGridView1.AddStretchColumn();
		});

		perfTracker.Measure(StringTable.bwk(-1962659676), () =>
		{
			PopulateScenarioLookup(); // populate filter values
		});

		WaitForm.Default?.SendCommand(
		SiteDesignerWaitForm.WaitFormCommand.SetProgressText,
		StringTable.bwk(-1962659710));

		WaitForm.Default?.SendCommand(
		SiteDesignerWaitForm.WaitFormCommand.SetProgress,
		90);

		perfTracker.LogSummary();

		perfTracker?.LogSummary();
	}

	private void CompareColumnValues(object sender, CustomColumnSortEventArgs e)
	{
		// Alphanumeric ordering, so for example "Cam 2" sorts before "Cam 10"; Handled stops the
		// grid from applying its own sort.
		e.Result = AlphanumComparatorFast.Compare(e.Value1, e.Value2);
		e.Handled = true;
	}

	private void ApplyScenarioFilter(object sender, EventArgs e)
	{
		// Only a LookUpEdit carries the scenario value; any other sender leaves the filter as it
		// is.
		if(sender is not LookUpEdit) return;
		var selectedValue = (sender as LookUpEdit).EditValue as string;

		if(string.IsNullOrEmpty(selectedValue))
		{
			tileView.ActiveFilterString = string.Empty; // set filter string to empty
		}
		else
		{
			var iz = StringTable.bwk(-1962659511) + selectedValue + StringTable.bwk(-1962648497); // only search in recording scenario
			tileView.ActiveFilterString = iz; // set filter
		}
	}

	// Adds product either from existing library or from Revit selection
	void HandleItemAction(SiteDesignerSettingsItem item, ItemAction action)
	{
		logger.Info($"{StringTable.bwk(-1962659545)}{action}");
		if(item == null)
		{
			logger.Error(StringTable.bwk(-1962659571));
			return;
		}

		logger.Debug($"{StringTable.bwk(-1962659389)}{item.Name}{StringTable.bwk(-1962659412)}{item.PiaId}{StringTable.bwk(-1962659405)}{_logName}");
		// Nothing is assigned while the Revit UI document is missing or no longer valid.
		if(uiDocument is not { IsValidObject: true }) return;

		if(action == ItemAction.Add) // it's the "add camera" button
		{
			// setting the selectable product here to what's given.
			var productToSelect = _products
				.Where(p => p.Id == item.PiaId) // try to locate product from previous set based on ID
				.FirstOrDefault();

			if(productToSelect == null) // if the product isn't in the current datalist (when re-adding an existing product)
			{
				logger.Debug($"{StringTable.bwk(-1962659451)}{item.PiaId}{StringTable.bwk(-1962659434)}"); // log it

				var fallbackSearch = _allProducts // search from the entire camera library
					.Where(p => p.Id == item.PiaId) // find the camera
					.FirstOrDefault();

				if(fallbackSearch != null)
				{
					logger.Warning($"{StringTable.bwk(-1962659451)}{fallbackSearch.Name}{StringTable.bwk(-1962659244)}{fallbackSearch.Id}{StringTable.bwk(-1962659289)}"); // log it

					// ask from the user if we can use that one instead
					bool addCameraAnyway = XtraMessageBox.Show(StringTable.bwk(-1962659301), StringTable.bwk(-1962659174), MessageBoxButtons.YesNo) == DialogResult.Yes;

					if(addCameraAnyway)
					{
						productToSelect = fallbackSearch;
						logger.Info(StringTable.bwk(-1962658976) + fallbackSearch.Name);
					}
					else
					{
						logger.Info(StringTable.bwk(-1962658983));
					}
				}
				else
				{
					XtraMessageBox.Show(StringTable.bwk(-1962659012), StringTable.bwk(-1962658840), MessageBoxButtons.OK);
				}
			}

			// Both fields are set together, or neither, so the row is never paired with an
			// unresolved product.
			if(productToSelect != null)
			{
				_pendingProduct = productToSelect; // allows cam to be added to library
				_selectedItem = item; // adds scenario along with the correctly resolved product
			}
		}
		else if(action == ItemAction.Select)
		{
			logger.Info(StringTable.bwk(-1962658820) + item.Name + StringTable.bwk(-1962658852));

			// The window state is saved before anything changes, so every exit path can restore
			// it.
			var wwState = WindowState;
			bool didAdjustWindow = false;

			try
			{
				// checking all selected elements (multiple selection available)
				var allSelected = uiDocument.Selection.GetElementIds();
				Element? matchedCam = null;
				if(allSelected != null)
				{
					// With several elements selected, the first one that matches an existing
					// camera is used and the others are ignored.
					foreach(var elementId in allSelected)
					{
						// finding the first existing camera with the same element id
						var matching = _existingCameras!
							.Where(x =>
							x.Id == elementId)
							.FirstOrDefault();

						if(matching != null)
						{
							matchedCam = matching;
							break;
						}
					}
				}

				if(matchedCam != null)
				{
					var dynamicName = matchedCam.Name;
					try
					{
						// The instance comments, when present, are shown instead of the element
						// name to help the user recognise the camera.
						var factoryParam = matchedCam.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
						if(factoryParam != null && !string.IsNullOrEmpty(factoryParam.AsString()))
						{
							dynamicName = factoryParam.AsString();
						}
					}
					catch { } // Fallback safely if parameter is missing or forbidden
	
					var userO = XtraMessageBox.Show(
						$"{StringTable.bwk(-1962658941)}{dynamicName}{StringTable.bwk(-1962656649)}{matchedCam.Id.GetValue()}{StringTable.bwk(-1962656703)}",
						StringTable.bwk(-1962656705),
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Question);

					if(userO == DialogResult.Cancel)
					{
						// Cancel leaves the form and the Revit selection as they are, without
						// picking.
						return; // keep selection and do not close
					}
					else if(userO == DialogResult.No)
					{
						matchedCam = null; // clean this selection out, proceed to prompt
					}
				}

				if(matchedCam == null)
				{
					Element? cam3d = null;

					// The form is minimised only if it isn't already, and only then is the restore
					// flag set; this way restoring never un-minimises a window the user had
					// minimised.
					if(WindowState != FormWindowState.Minimized)
					{
						_savedWindowState = wwState; // Store initial state.
						WindowState = FormWindowState.Minimized;
						didAdjustWindow = true;
						_windowStateChanged = true;
					}

					Reference? reference = null;
					try
					{
						// PickObject blocks until the user clicks an element in the model or
						// presses Esc; Esc raises OperationCanceledException.
						reference = uiDocument.Selection.PickObject(
						ObjectType.Element,
						string.Format(StringTable.bwk(-1962656761)));
					}
					catch(Autodesk.Revit.Exceptions.OperationCanceledException)
					{
						if(didAdjustWindow)
						{
							WindowState = _savedWindowState; // Restore initial
							_windowStateChanged = false;
						}
						return;
					}
					catch(Exception)
					{
						if(didAdjustWindow)
						{
							WindowState = _savedWindowState; // Restore initial
							_windowStateChanged = false;
						}
						return;
					}
					cam3d = uiDocument.Document.GetElement(reference.ElementId);

					var camInExistingCameras = _existingCameras!
						.Where(x =>
						x.Id == cam3d.Id)
						.FirstOrDefault();


					if(camInExistingCameras != null)
					{
						matchedCam = camInExistingCameras;
					}
					else if(cam3d != null && camInExistingCameras == null)
					{
						XtraMessageBox.Show(StringTable.bwk(-1962656540), StringTable.bwk(-1962656554), MessageBoxButtons.OK);
						if(didAdjustWindow)
						{
							WindowState = _savedWindowState; // Restore initial
							_windowStateChanged = false;
						}
						return;
					}
				}
				if(matchedCam != null)
				{
					// The window stays minimised on success; _windowStateChanged is left true so
					// the state can be restored later.
					_selectedElement = matchedCam;
					_selectedItem = item;
				}
				else
				{
					if(didAdjustWindow)
					{
						WindowState = _savedWindowState; // Restore initial
						_windowStateChanged = false;
					}
				}
			}
			catch(Exception) // ERROR inside try block...
			{
				// Any Revit or UI failure still puts the window back, so the form is not left
				// minimised.
				if(didAdjustWindow)
				{
					WindowState = _savedWindowState; // Restore initial
					_windowStateChanged = false;
				}
			}
		}
	}

	#region Event handlers
	/// <summary>
	/// Event handler for the add element of a product tile.
	/// Refuses when offline, otherwise processes the tile row for adding.
	/// </summary>
	public void OnAdd(object sender, TileViewHtmlElementMouseEventArgs e)
	{
		if(!document.IsValidObject) return;

		// Adding needs the online catalogue. Explicit offline mode is checked first, and the
		// message names which of the two conditions blocked the action.
		if(PelteDex.PluginSettings.Settings.OfflineMode || !API.IsInternetConnected())
		{
			string m = PelteDex.PluginSettings.Settings.OfflineMode ? StringTable.bwk(-1962656619) : StringTable.bwk(-1962656584);
			logger.Info($"{StringTable.bwk(-1962656426)}{PelteDex.PluginSettings.Settings.OfflineMode}");
			XtraMessageBox.Show(StringTable.bwk(-1962656271) + m + StringTable.bwk(-1962656335), StringTable.bwk(-1962656144), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}

		ProcessTileRow(e, ItemAction.Add);
	}

	/// <summary>
	/// Event handler for the select element of a product tile.
	/// Processes the tile row for selection from the Revit model.
	/// </summary>
	public void OnSelect(object sender, TileViewHtmlElementMouseEventArgs e)
	{
		if(!document.IsValidObject) return;

		ProcessTileRow(e, ItemAction.Select);
	}
	#endregion
}
