/*
 * Handles deleting settings tiles, loading product images, closing the form, and keeping the
 * camera list in step with the Revit document during idle time. Deletion has two steps: OnDelete
 * only asks for confirmation and records the item in itemToDelete, and DeleteItem removes it from
 * the bound list, the settings, the two camera caches and the document. _existingCameras and
 * _existingCamerasAsElements are parallel caches, and every removal path updates both.
 * Application_Idling runs a fixed chain of refresh steps, SyncCameras among them, and detaches
 * itself from Idling once IsFormAlreadyOpen returns null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Tile;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
	public partial class SiteDesignerSettingsForm : RibbonForm
	{
		public void OnDelete(object sender, TileViewHtmlElementMouseEventArgs e)
		{
			// Rows that are not a SiteDesignerSettingsItem are ignored.
			SiteDesignerSettingsItem item = e.Row as SiteDesignerSettingsItem;
			if (item == null)
			{
				return;
			}
			string text = item.Name ?? StringLookup.cob(996049302);
			long? elementId = item.ElementId;
			bool flag;
			// An item counts as linked only when ElementId has a value other than -1: null gives
			// false, -1 gives false, 42 gives true.
			if (elementId.HasValue)
			{
				elementId = item.ElementId;
				long num = -1L;
				flag = elementId.GetValueOrDefault() != num;
			}
			else
			{
				flag = false;
			}
			// The confirmation text uses one of two endings, depending on whether a document
			// element will also be deleted.
			string text2 = (flag ? (StringLookup.cob(996049318) + text + StringLookup.cob(996049270)) : (StringLookup.cob(996049318) + text + StringLookup.cob(996049335)));
			DialogResult result = XtraMessageBox.Show(text2, StringLookup.cob(996050658), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
				// Nothing is deleted here; a Yes answer only stores the item in itemToDelete.
				itemToDelete = item;
			}
		}

		private void DeleteItem(SiteDesignerSettingsItem itemToRemove)
		{
			// The context object carries the item (fje) and its ElementId (fjd) so that its
			// predicates fjf and fjg can match cached cameras.
			ItemDeleteContext deleteContext = new ItemDeleteContext();
			deleteContext.fje = itemToRemove;
			if (deleteContext.fje == null)
			{
				return;
			}
			PerformanceTracker tracker = new PerformanceTracker(StringLookup.cob(996050681));
			// The before-state id and the snapshot are handed to LogAfterOperation once the
			// deletion finishes.
			int beforeState = SDStateTracker.LogBeforeOperation(StringLookup.cob(996050593), settings, settingsItems, _existingCameras, _existingCamerasAsElements, deleteContext.fje);
			SDStateTracker.SDState previousState = SDStateTracker.CaptureState(settings, settingsItems, _existingCameras, _existingCamerasAsElements);
			bool flag;
			if (deleteContext.fje.ElementId.HasValue)
			{
				long? elementId = deleteContext.fje.ElementId;
				long num = -1L;
				flag = elementId.GetValueOrDefault() != num;
			}
			else
			{
				flag = false;
			}
			bool hasElement = flag;
			// fjd stays null for unlinked items, so the camera-cache cleanup below runs only when
			// hasElement is true.
			deleteContext.fjd = (hasElement ? new ElementId(deleteContext.fje.ElementId.Value) : null);
			try
			{
				tileView.BeginUpdate();
				// Notifications are turned off while the item is removed, and ResetBindings later
				// sends one full refresh; the finally turns them back on even if Remove throws.
				settingsItems.RaiseListChangedEvents = false;
				try
				{
					settingsItems.Remove(deleteContext.fje);
					settings.Settings.items.Remove(deleteContext.fje.SettingsItem);
				}
				finally
				{
					settingsItems.RaiseListChangedEvents = true;
				}
				if (deleteContext.fjd != null)
				{
					Element camera = _existingCameras.FirstOrDefault(deleteContext.fjf);
					if (camera != null)
					{
						_existingCameras.Remove(camera);
					}
					SiteDesignerElement cameraElement = _existingCamerasAsElements.FirstOrDefault(deleteContext.fjg);
					if (cameraElement != null)
					{
						_existingCamerasAsElements.Remove(cameraElement);
					}
				}
				if (hasElement)
				{
					// GetElement can return null when the element is already gone from the
					// document, and then no transaction is opened.
					Element element = document.GetElement(deleteContext.fjd);
					if (element != null)
					{
						using Transaction transaction = new Transaction(document, StringLookup.cob(996050617));
						try
						{
							transaction.Start();
							document.Delete(deleteContext.fjd);
							transaction.Commit();
						}
						catch (Exception ex)
						{
							// On failure the transaction is rolled back and a warning is shown,
							// but the item has already been removed from the list, the settings
							// and the caches.
							transaction.RollBack();
							XtraMessageBox.Show(StringLookup.cob(996050522) + ex.Message + StringLookup.cob(996050446), StringLookup.cob(996050880), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
				SettingsLoader.bja(uiDocument, settings);
				try
				{
					settingsItems.ResetBindings();
					// EndUpdate must balance the BeginUpdate above; if ResetBindings throws, it is
					// tried once more in the catch.
					tileView.EndUpdate();
				}
				catch (Exception ex2)
				{
					logger.Warning(StringLookup.cob(996050911) + ex2.Message);
					try
					{
						tileView.EndUpdate();
					}
					catch
					{
					}
				}
				SDStateTracker.LogAfterOperation(beforeState, StringLookup.cob(996050593), settings, settingsItems, _existingCameras, _existingCamerasAsElements, previousState, null);
			}
			catch (Exception ex3)
			{
				// This handler restores list notifications and the view update so the grid does
				// not stay frozen after an error.
				logger.Error(StringLookup.cob(996050820) + ex3.Message, ex3);
				try
				{
					settingsItems.RaiseListChangedEvents = true;
					tileView.EndUpdate();
				}
				catch
				{
				}
				XtraMessageBox.Show(StringLookup.cob(996050842) + ex3.Message, StringLookup.cob(996050875), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// The summary is logged whether or not an exception occurred.
			tracker.LogSummary();
		}

		private void HandleItemClick(TileViewHtmlElementMouseEventArgs e, ItemEventContext context)
		{
			SiteDesignerSettingsItem item = e.Row as SiteDesignerSettingsItem;
			if (item == null)
			{
				return;
			}
			// Any row click on a real settings item is passed straight to ApplySettingAction with
			// the caller's context.
			ApplySettingAction(item, context);
		}

		private void AddProduct(ProductNew Product)
		{
			ProductLoadContext productContext = new ProductLoadContext();
			productContext.fjs = this;
			productContext.fju = Product?.Name ?? StringLookup.cob(996050772);
			string imageName = Product?.Image ?? StringLookup.cob(996050787);
			long productId = Product?.Id ?? 0L;
			logger.Debug(StringLookup.cob(996050806) + productContext.fju + StringLookup.cob(996050747) + imageName + StringLookup.cob(996050122) + productId);
			string productImage = Product?.Image;
			if (string.IsNullOrEmpty(productImage))
			{
				// With no Image, a positive Id gives a file name made of the Id plus a lookup
				// suffix: Id 17 gives "17" followed by that suffix, and Id 0 or a null Product
				// gives null.
				productContext.fjq = ((Product?.Id > 0L) ? (Product.Id + StringLookup.cob(996077692)) : null);
			}
			else
			{
				productContext.fjq = Product.Image;
			}
			if (productContext.fjq == null)
			{
				logger.Debug(StringLookup.cob(996050137) + productContext.fju + StringLookup.cob(996074209));
				// Products with no image name and no positive Id stop here without touching the
				// grid.
				return;
			}
			string imagePath = Path.Combine(PelteDex.PluginSettings.Settings.SharedImagesFolder, productContext.fjq);
			logger.Debug(StringLookup.cob(996049988) + imagePath + StringLookup.cob(996050018) + File.Exists(imagePath));
			productContext.fjt = null;
			if (File.Exists(imagePath))
			{
				try
				{
					// The file is read fully into memory before decoding, so the file handle is
					// not held by the Image.
					byte[] fileBytes = File.ReadAllBytes(imagePath);
					using MemoryStream stream = new MemoryStream(fileBytes);
					productContext.fjt = Image.FromStream(stream);
				}
				catch (Exception ex)
				{
					// A read or decode failure is only logged, and fjt stays null.
					logger.Debug(StringLookup.cob(996050045) + productContext.fju + StringLookup.cob(996049963) + ex.Message);
				}
			}
			else
			{
				logger.Debug(StringLookup.cob(996049981) + productContext.fju + StringLookup.cob(996049963) + imagePath);
			}
			productContext.fjr = 0;
			// fjr is reset before the fjv predicate runs over the items; the UI work in fjw is
			// queued only when at least one item matches.
			bool flag = settingsItems.Any(productContext.fjv);
			if (!flag)
			{
				logger.Debug(StringLookup.cob(996050326) + productContext.fjq + StringLookup.cob(996074209));
			}
			else
			{
				// BeginInvoke queues fjw on the grid's UI thread and returns without waiting.
				gridControl.BeginInvoke(new Action(productContext.fjw));
			}
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// Background work is cancelled before the form marks itself as closing.
			cancellationSource?.Cancel();
			isClosing = true;
			if (WindowState == FormWindowState.Minimized)
			{
				// A minimized form is restored to its previous state, or to Normal when that state
				// was also Minimized.
				WindowState = ((previousWindowState != FormWindowState.Minimized) ? previousWindowState : FormWindowState.Normal);
			}
			isCacheResetPending = true;
			// Detaching every subscription stops global events from calling into a closed form;
			// Idling is detached by Application_Idling itself.
			Global.CurrentDocumentChanged -= OnDocumentChanged;
			Global.SiteDesignerImportCompleted -= OnDataRefreshRequested;
			PelteDex.PluginSettings.Settings.SettingChanged -= OnSettingsChanged;
			PelteDex.PluginSettings.Settings.DataSourceSettingsChanged -= OnCacheLoaded;
			PelteDex.PluginSettings.Settings.ProjectDataSourceSettingsChanged -= OnCacheRefreshed;
			SettingsStorage.RemoveProjectSettingsSavedHandler(OnProjectSettingsSaved);
		}

		public void Application_Idling(object sender, IdlingEventArgs e)
		{
			try
			{
				SiteDesignerSettingsForm openForm = PelteDex.RenraBex.Functions.ProductBrowserCommand.IsFormAlreadyOpen(typeof(SiteDesignerSettingsForm)) as SiteDesignerSettingsForm;
				// IdleEventRunning blocks re-entry, and an invalid document skips the whole pass.
				bool skip = IdleEventRunning || !document.IsValidObject;
				if (skip)
				{
					return;
				}
				// The flag is cleared in the finally, so one failing step does not block later
				// idle passes.
				IdleEventRunning = true;
				RestoreWindowState();
				ResetCache();
				SyncCameras();
				ReloadProducts();
				LoadSettings();
				ProcessDocumentChange();
				SaveSettings();
				RunPendingRefresh();
				fbr();
				fbs();
				fce();
				// While a form of this type is still open, the handler stays attached for later
				// passes.
				if (openForm != null)
				{
					return;
				}
				if (isClosing)
				{
					logger.Warning(StringLookup.cob(996050213));
					// When closing, settings are saved a second time before the handler detaches.
					SaveSettings();
				}
				logger.Info(StringLookup.cob(996055680));
				uiDocument.Application.Idling -= Application_Idling;
			}
			catch (Exception ex)
			{
				logger.Error(StringLookup.cob(996055738) + ex.Message, ex);
			}
			finally
			{
				IdleEventRunning = false;
			}
		}

		private void RestoreWindowState()
		{
			if (pendingRefresh)
			{
				// pendingRefresh is used once: the saved window state is applied and the flag is
				// cleared.
				pendingRefresh = false;
				WindowState = previousWindowState;
			}
		}

		private void PruneInvalidCameras()
		{
			List<Element> list = new List<Element>();
			foreach (Element existingCamera in _existingCameras)
			{
				try
				{
					// Reading Id throws for an element that is no longer valid, which marks it for
					// removal.
					_ = existingCamera.Id;
				}
				catch
				{
					list.Add(existingCamera);
				}
			}
			// Removal is done after the scan because the list cannot change while it is being
			// enumerated.
			foreach (Element item in list)
			{
				_existingCameras.Remove(item);
			}
			if (list.Count <= 0)
			{
				return;
			}
			// The wrapper list is rebuilt only when something was pruned; cameras whose wrapper
			// constructor throws are left out.
			_existingCamerasAsElements.Clear();
			foreach (Element existingCamera2 in _existingCameras)
			{
				try
				{
					_existingCamerasAsElements.Add(new SiteDesignerElement(existingCamera2));
				}
				catch
				{
				}
			}
		}

		private void SyncCameras()
		{
			// Nothing is synced unless cacheManager.dbx() returns true.
			if (!cacheManager.dbx())
			{
				return;
			}
			PruneInvalidCameras();
			(IReadOnlyList<ElementId> addedIds, IReadOnlyList<ElementId> deletedIds, IReadOnlyList<ElementId> modifiedIds) tuple = cacheManager.dbw();
			// One index list is shared by all three steps and finally passed to RefreshRows.
			List<int> list = new List<int>();
			RemoveItemsForElements(tuple.deletedIds, list);
			AddCamerasForElements(tuple.addedIds, list);
			RefreshCameraItems(tuple.modifiedIds, list);
			RefreshRows(list);
		}

		private void RemoveItemsForElements(IReadOnlyList<ElementId> deletedElementIds, List<int> indicesToRemove)
		{
			foreach (ElementId deletedElementId in deletedElementIds)
			{
				ElementLookupContext lookupContext = new ElementLookupContext();
				lookupContext.fio = deletedElementId;
				SettingsFilterContext filterContext = new SettingsFilterContext();
				Element camera = _existingCameras.FirstOrDefault(lookupContext.fip);
				if (camera != null)
				{
					_existingCameras.Remove(camera);
					SiteDesignerElement cameraElement = _existingCamerasAsElements.FirstOrDefault(lookupContext.fiq);
					if (cameraElement != null)
					{
						_existingCamerasAsElements.Remove(cameraElement);
					}
					logger.Debug(StringLookup.cob(996055654) + ElementIdExtension.GetValue(lookupContext.fio) + StringLookup.cob(996055572));
				}
				filterContext.fij = ElementIdExtension.GetValue(lookupContext.fio);
				// ToList takes a snapshot, because the loop below may remove items from
				// settingsItems.
				List<SiteDesignerSettingsItem> list = settingsItems.Where(filterContext.fik).ToList();
				foreach (SiteDesignerSettingsItem item in list)
				{
					// Items whose linkedId starts with the lookup prefix are removed completely;
					// all others stay but lose their ElementId, and their row index is recorded
					// for refresh.
					if (item.SettingsItem.linkedId?.StartsWith(StringLookup.cob(996073559)) ?? false)
					{
						settings.Settings.items.Remove(item.SettingsItem);
						settingsItems.Remove(item);
						logger.Debug(StringLookup.cob(996055590) + item.Name + StringLookup.cob(996056039) + filterContext.fij + StringLookup.cob(996055940));
					}
					else
					{
						item.SettingsItem.ElementId = null;
						int num = settingsItems.IndexOf(item);
						if (num >= 0)
						{
							indicesToRemove.Add(num);
						}
						logger.Debug(StringLookup.cob(996055957) + item.Name + StringLookup.cob(996056039) + filterContext.fij + StringLookup.cob(996055886));
					}
				}
			}
		}

		private void AddCamerasForElements(IReadOnlyList<ElementId> addedElementIds, List<int> indicesToRemove)
		{
			foreach (ElementId addedElementId in addedElementIds)
			{
				ElementAddContext addContext = new ElementAddContext();
				addContext.TargetId = addedElementId;
				// Ids already present in the camera cache are skipped, so an id reported twice is
				// added only once.
				if (_existingCameras.Any(addContext.Matches))
				{
					continue;
				}
				Element element = document.GetElement(addContext.TargetId);
				// Elements that are missing, or that fail AxisCamera.IsZenneRia, are skipped; a
				// non-FamilyInstance reaches that check as null.
				if (element == null || !AxisCamera.IsZenneRia(element as FamilyInstance))
				{
					continue;
				}
				_existingCameras.Add(element);
				_existingCamerasAsElements.Add(new SiteDesignerElement(element));
				logger.Debug(StringLookup.cob(996055904) + ElementIdExtension.GetValue(addContext.TargetId) + StringLookup.cob(996055828));
				// An existing settings item is reused when TryLoadCameraItem succeeds; otherwise
				// AddCameraItem creates one.
				bool loaded = TryLoadCameraItem(addContext.TargetId, indicesToRemove);
				if (!loaded)
				{
					AddCameraItem(addContext.TargetId, indicesToRemove);
				}
			}
		}
	}
}
