/*
 * Sets up the settings form's kanban tile view, camera lookup editor, grid binding, event
 * subscriptions and the floor-plan view template list, and also counts product images on disk. It
 * starts a background fetch of missing images, then marshals a grid refresh back to the UI thread.
 * Small classes below each hold one captured value (camera, element id, level, lens id set, host
 * form) and expose a predicate or action that reads it. DelegateCache keeps static delegate fields
 * that callers assign lazily from its singleton Instance, so each delegate is created once and
 * reused. Shared state lives on the owning form, including settingsItems, tileView, gridControl,
 * cancellationSource, viewTemplates and the static camera lists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PelteDex.FenbeVos.Functions.AllaZa.Classes;
using PelteDex.FenbeVos.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.FenbeVos.Functions.AllaZa.Config;
using PelteDex.FenbeVos.Functions.Utils;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.Config;
using PelteDex.PluginSettings;
using PelteDex.Utils;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using LayoutControl = DevExpress.XtraLayout.LayoutControl;
using View = Autodesk.Revit.DB.View;
using Element = Autodesk.Revit.DB.Element;
using ElementId = Autodesk.Revit.DB.ElementId;
using FamilyInstance = Autodesk.Revit.DB.FamilyInstance;
using FilteredElementCollector = Autodesk.Revit.DB.FilteredElementCollector;
using Level = Autodesk.Revit.DB.Level;
using SiteDesignerSettings = PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings;

namespace PelteDex.FenbeVos.Functions.AllaZa.Forms;

public partial class SiteDesignerSettingsForm : RibbonForm
{
  private sealed partial class LoadState
  {
    /// <summary>
    /// Every change is wrapped in BeginUpdate/EndUpdate so the view is not redrawn once per step.
    /// The finally block ensures EndUpdate runs even if a column lookup or handler attachment
    /// throws.
    /// </summary>
    internal void ConfigureKanbanView()
    {
      ((BaseView)Form.tileView).BeginUpdate();
      try
      {
        // Each call attaches another SelectionChanged handler, so this method is meant to run once
        // per form.
        Form.tileView.SelectionChanged += (Form.OnSelectionChanged);
        // The NotPlaced group is added before Placed, so it comes first in the group list.
        Form.tileView.OptionsKanban.Groups.Add(new KanbanGroup
        {
          GroupValue = PlacementStatus.NotPlaced
        });
        Form.tileView.OptionsKanban.Groups.Add(new KanbanGroup
        {
          GroupValue = PlacementStatus.Placed
        });
        // Tiles are grouped by this column's value, which is expected to hold a PlacementStatus
        // matching the two groups above.
        Form.tileView.ColumnSet.GroupColumn = ((ColumnView)Form.tileView).Columns[StringLookup.Get(996077753)];
        ((ColumnView)Form.tileView).CustomColumnDisplayText +=  (Form.FormatGroupRowText);
        ((ColumnView)Form.tileView).CustomColumnSort +=  ((object sender, CustomColumnSortEventArgs e) =>
        {
          // Ordering is left entirely to AlphanumComparatorFast.Compare for the columns whose
          // SortMode is set to Custom below.
          e.Result = AlphanumComparatorFast.Compare(e.Value1, e.Value2);
          // Handled must be true, otherwise the grid ignores e.Result and falls back to its own
          // comparison.
          e.Handled = true;
        });
        ((ColumnView)Form.tileView).ClearSorting();
        // Existing sorting is cleared first so only these two columns drive the order. Each column
        // is configured only if it exists in the view, with this one as primary key (SortIndex 0).
        if (((ColumnView)Form.tileView).Columns[StringLookup.Get(996066331)] != null)
        {
          ((ColumnView)Form.tileView).Columns[StringLookup.Get(996066331)].SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
          ((ColumnView)Form.tileView).Columns[StringLookup.Get(996066331)].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
          ((ColumnView)Form.tileView).Columns[StringLookup.Get(996066331)].SortIndex = 0;
        }
        // This is the secondary sort key (SortIndex 1), used to order tiles whose primary key
        // values compare equal.
        if (((ColumnView)Form.tileView).Columns[StringLookup.Get(996077653)] != null)
        {
          ((ColumnView)Form.tileView).Columns[StringLookup.Get(996077653)].SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
          ((ColumnView)Form.tileView).Columns[StringLookup.Get(996077653)].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
          ((ColumnView)Form.tileView).Columns[StringLookup.Get(996077653)].SortIndex = 1;
        }
      }
      finally
      {
        ((BaseView)Form.tileView).EndUpdate();
      }
    }
    /// <summary>
    /// Editing the lookup value reapplies the filter, and its button has its own handler.
    /// DisplayMember and ValueMember name the same field, so the stored value equals the shown
    /// text. NullText is shown when nothing is selected.
    /// </summary>
    internal void ConfigureLookUpEdit()
    {
      Form.cameraLookUpRepository.EditValueChanged +=(Form.ApplyLookUpFilter);
      ((RepositoryItemButtonEdit)Form.cameraLookUpRepository).ButtonClick +=(Form.OnLookUpButtonPressed);
      ((RepositoryItemLookUpEditBase)Form.cameraLookUpRepository).DisplayMember = StringLookup.Get(996066331);
      ((RepositoryItemLookUpEditBase)Form.cameraLookUpRepository).ValueMember = StringLookup.Get(996066331);
      ((RepositoryItem)Form.cameraLookUpRepository).NullText = StringLookup.Get(996077664);
    }
    internal void InvokeFormSetup()
    {
      Form.LoadDataSources();
    }
    internal void BindGridData()
    {
      // The grid is bound to the form's settingsItems list instance itself, so later changes to
      // that list are what RefreshData shows.
      Form.gridControl.DataSource = Form.settingsItems;
    }
    /// <summary>
    /// Each item lands in exactly one of four counters, so found + missing + nullImages +
    /// nullProducts equals settingsItems.Count, and both are logged. For example, 10 items with 1
    /// null product, 2 without an image name, 5 files present and 2 absent log 5, 2, 2, 1 and 10.
    /// </summary>
    internal void LogImageStatistics()
    {
      string imagesFolder = Settings.SharedImagesFolder;
      int nullProducts = 0;
      int nullImages = 0;
      int missingImages = 0;
      int foundImages = 0;
      foreach (SiteDesignerSettings.SiteDesignerSettingsItem item in Form.settingsItems)
      {
        ProductNew product = item.ProductNew;
        bool isNullProduct = product == null;
        if (isNullProduct)
        {
          nullProducts++;
        }
        else
        {
          // An explicit Image name wins. Otherwise a positive Id becomes the file name, so Id 42
          // gives "42" followed by the looked-up suffix. An Id of 0 or less yields null and counts
          // as a null image.
          string imageName = string.IsNullOrEmpty(product.Image) ? ((product.Id > 0L) ? $"{product.Id}{StringLookup.Get(996077692)}" : null) : product.Image;
          bool isNullImage = imageName == null;
          if (isNullImage)
          {
            nullImages++;
          }
          else
          {
            string imagePath = Path.Combine(imagesFolder, imageName);
            // File.Exists returns false rather than throwing for a missing or inaccessible path,
            // so such files count as missing.
            bool exists = File.Exists(imagePath);
            if (exists)
            {
              foundImages++;
            }
            else
            {
              missingImages++;
            }
          }
        }
      }
      Form.logger.Debug($"{StringLookup.Get(996077581)}{foundImages}{StringLookup.Get(996077593)}{missingImages}{StringLookup.Get(996077613)}{nullImages}{StringLookup.Get(996077628)}{nullProducts}{StringLookup.Get(996078027)}{Form.settingsItems.Count}{StringLookup.Get(996074887)}");
    }
    /// <summary>
    /// An empty Image name returns false, so only products naming a file absent from ExistingImages
    /// count as not cached. There is no fallback to an Id-based name here.
    /// </summary>
    internal bool IsImageNotCached(ProductNew product)
    {
      return !string.IsNullOrEmpty(product.Image) && !ExistingImages.Contains(product.Image);
    }
    internal void HandleProductAction(ProductNew product)
    {
      Form.AddProduct(product);
    }
    /// <summary>
    /// Runs as a continuation of an earlier task and stops if that task faulted or was canceled, or
    /// if the form's cancellation was requested.
    /// </summary>
    internal void EnsureImagesThenRefresh(Task task)
    {
      bool skip = task.IsFaulted || task.IsCanceled || Form.cancellationSource.IsCancellationRequested;
      if (skip)
      {
        return;
      }
      // The continuation is cached in TaskContinuation and runs only when the image fetch ran to
      // completion. It is scheduled on the thread pool with CancellationToken.None, so it is off
      // the UI thread, which is why RefreshOnUiThread is needed.
      Form.imageService.EnsureMissingImagesAsync(Products, null, Form.cancellationSource.Token).ContinueWith(TaskContinuation ?? ( TaskContinuation = (RefreshOnUiThread)), CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.Default);
    }
    internal void RefreshOnUiThread(Task task)
    {
      // BeginInvoke queues the refresh on the grid's UI thread without waiting; the delegate is
      // cached in RefreshAction.
      Form.gridControl.BeginInvoke(RefreshAction ?? ( RefreshAction = (RefreshGridIfAlive)));
    }
    internal void RefreshGridIfAlive()
    {
      // The form may close between queuing and running the refresh, so a disposed grid is left
      // untouched.
      bool disposed = ((System.Windows.Forms.Control)Form.gridControl).IsDisposed;
      if (disposed)
      {
        return;
      }
      Form.logger.Debug(StringLookup.Get(996078051));
      ((BaseView)Form.tileView).RefreshData();
    }
    internal void CaptureActiveDocument()
    {
      // Replaces the form's schema with one loaded from the UI document currently held by the
      // form.
      Form.schema = SettingsLoader.LoadSchema(Form.uiDocument.Document);
    }
    /// <summary>
    /// Handlers go onto static and global events, which keep the form reachable until they are
    /// removed. The cache manager is initialized only after all handlers are attached.
    /// </summary>
    internal void SubscribeToEvents()
    {
      Settings.SettingChanged += (Form.OnSettingsChanged);
      Settings.DataSourceSettingsChanged += (Form.OnCacheLoaded);
      Settings.ProjectDataSourceSettingsChanged += (Form.OnCacheRefreshed);
      Global.CurrentDocumentChanged += (Form.OnDocumentChanged);
      Global.SiteDesignerImportCompleted += (Form.OnDataRefreshRequested);
      SettingsStorage.AddProjectSettingsSavedHandler(Form.OnProjectSettingsSaved);
      Form.cacheManager.Initialize(Form.uiDocument.Application, Form.document);
    }
    internal void LoadViewTemplates()
    {
      // Collects every View element in the document, then keeps those accepted by
      // DelegateCache.Instance.IsFloorPlanTemplate.
      IEnumerable<View> enumerable = new FilteredElementCollector(Form.uiDocument.Document).OfClass(typeof(View)).Cast<View>();
      Func<View, bool> predicate = DelegateCache.ViewFilter ?? (DelegateCache.ViewFilter = DelegateCache.Instance.IsFloorPlanTemplate);
      BindingList<View> bindingList = new BindingList<View>(enumerable.Where<View>(predicate).ToList());
      Form.viewTemplates.Clear();
      // After clearing, a null entry is always placed first, ahead of the templates sorted by
      // GetViewName.
      Form.viewTemplates.Add(null);
      foreach (View item in bindingList.OrderBy<View, string>(DelegateCache.ViewSortKey ?? (DelegateCache.ViewSortKey = DelegateCache.Instance.GetViewName)))
      {
        ViewTemplateData templateData = new ViewTemplateData(item);
        Form.viewTemplates.Add(templateData);
      }
    }
  }
  private sealed class CameraState
  {
    public FenbeVo Camera;
    internal bool MatchesCameraPia(ProductNew product)
    {
      // Matches a product whose Id equals the captured camera's PIAID. Camera must be set before
      // this is called.
      return product.Id == Camera.PIAID;
    }
  }
  private sealed class ElementRecord
  {
    public ElementId TargetId;
    internal bool MatchesTarget(Element element)
    {
      return element.Id == TargetId;
    }
  }
  private sealed class ExpectedIdMatcher
  {
    public ElementId ExpectedId;
    internal bool MatchesExpected(Element element)
    {
      return element.Id == ExpectedId;
    }
  }
  private sealed class CameraInfoHolder
  {
    public CameraItemInfo CameraInfo;
    internal bool MatchesLinkId(SiteDesignerSettings.SiteDesignerSettingsItem item)
    {
      // Matches a settings item whose LinkedId equals the captured camera info's link id;
      // CameraInfo must be set first.
      return item.LinkedId == CameraInfo.SiteDesignerLinkId;
    }
  }
  private sealed class ProductPiaFilter
  {
    public SiteDesignerSettings.SiteDesignerSettingsItem Item;
    public SiteDesignerSettingsForm Host;
    internal bool MatchesItemPia(ProductNew product)
    {
      // Only the product side is lowercased, so a match needs selectedCameraName already in
      // lowercase. If ProductSystem and selectedCameraName are both null, the string comparison is
      // null == null and the product matches.
      return product.Id == Item.PiaId && product.ProductSystem?.ToLower() == Host.selectedCameraName;
    }
    internal bool MatchesItemPiaSystem(ProductNew product)
    {
      return product.Id == Item.PiaId && product.ProductSystem?.ToLower() == Host.selectedCameraName;
    }
  }
  private sealed class CaptureResult
  {
    public bool Result;
    public SiteDesignerSettingsForm Form;
    internal void CaptureResult2()
    {
      // Stores CommitSelectedItem's return value so the caller can read Result after this action
      // has run.
      Result = Form.CommitSelectedItem();
    }
  }
  private sealed class LevelViewFilter
  {
    public Level Level;
    internal bool IsOnLevel(View view)
    {
      // A view with no generating level yields a null id, which does not equal a level's id, so
      // such views are excluded.
      ElementId levelId = ((view.GenLevel != null) ? view.GenLevel.Id : null);
      return levelId == Level.Id;
    }
  }
  private sealed class LensFilterContext
  {
    public HashSet<long> PiaIdSet;
    public DataSourceBuildContext Host;
    internal bool FilterAndLogLens(SiteDesignerSettings.Lens lens)
    {
      // Returns true for lenses whose piaId is absent from PiaIdSet and logs every lens either
      // way. piaId.Value throws InvalidOperationException when piaId has no value, so only lenses
      // with a piaId may be passed.
      bool isMissing = !PiaIdSet.Contains(lens.piaId.Value);
      Host.OwnerForm.logger.Debug($"{StringLookup.Get(996081475)}{lens.piaId.Value}{StringLookup.Get(996081511)}{lens.name}{StringLookup.Get(996078476)}{(isMissing ? StringLookup.Get(996078499) : StringLookup.Get(996078493))}");
      return isMissing;
    }
  }
  [Serializable]
  private sealed partial class DelegateCache
  {
    /// <summary>
    /// Singleton whose instance methods back the static delegate fields below. Those fields start
    /// null and are filled by callers with ?? on first use, as done for ViewFilter and ViewSortKey.
    /// </summary>
    public static readonly DelegateCache Instance = new ();
    public static Action OnRefreshRequested;
    public static Func<ProductNew, bool> HasLocalFolder;
    public static Func<ProductNew, bool> IsPlaced;
    public static Action OnSettingsChanged;
    public static Func<ProductNew, long> ProductIdSelector;
    public static Func<ProductNew, long> ProductIdKeySelector;
    public static Func<ProductNew, long> ProductIdOrder;
    public static Func<SiteDesignerSettings.Lens, bool> LensHasPia;
    public static Func<SiteDesignerSettings.Lens, bool> LensIsActive;
    public static Func<SiteDesignerSettings.Lens, bool> LensIsEnabled;
    public static Func<Element, bool> ElementIsZenneRia;
    public static Func<KeyValuePair<int, long>, string> PairToText;
    public static Func<SiteDesignerSettings.Lens, bool> LensIsSelectable;
    public static Action OnDocumentChanged;
    public static Func<Element, bool> ElementIsCamera;
    public static Func<SiteDesignerSettings.SiteDesignerSettingsItem, string> ItemRecordingScenario;
    public static Func<string, bool> IsNonEmptyText;
    public static Func<string, string> NormalizeText;
    public static Func<Element, bool> ElementIsLinked;
    public static Func<Element, ElementId> ElementIdSelector;
    public static Func<Element, ElementId> ElementTypeIdSelector;
    public static Func<Element, bool> ElementIsPlaceable;
    public static Func<Element, string> ElementNameSelector;
    public static Func<SiteDesignerSettings.SiteDesignerSettingsItem, ProductNew> ItemProductSelector;
    public static Func<ProductNew, bool> ProductIsPlaced;
    public static Func<ProductNew, string> ProductNameSelector;
    public static Func<string, bool> IsKnownProductSystem;
    public static Func<ProductNew, string> ProductSystemSelector;
    public static Func<IGrouping<string, ProductNew>, ProductNew> GroupFirstProduct;
    public static Action OnImportStarted;
    public static Action OnImportFinished;
    public static Func<View, bool> ViewFilter;
    public static Func<View, string> ViewSortKey;
    public static Func<ProductNew, string> ProductKeySelector;
    public static Func<ProductNew, long> ProductIdSelectorLong;
    public static Func<IGrouping<long, ProductNew>, long> GroupIdSelector;
    public static Func<IGrouping<long, ProductNew>, ProductNew> GroupRepresentative;
    public static Func<SDImportExportLogItem, bool> LogItemIsError;
    public static Func<SDImportExportLogItem, bool> LogItemIsWarning;
    public static Func<SDImportExportLogItem, bool> LogItemIsInfo;
    public static Action OnImportReset;
    public static Func<SDImportExportLogItem, bool> LogItemIsSkipped;
    public static Func<SDImportExportLogItem, bool> LogItemIsCreated;
    public static Func<SDImportExportLogItem, bool> LogItemIsUpdated;
    public static Func<View, bool> ViewIsTemplate;
    public static Func<View, bool> ViewIsUsable;
    public static EventHandler<SDProgressEventArgs> ProgressChanged;
    /// <summary>
    /// Stamps the shared local folder base onto each product and always returns true, so as a
    /// filter it keeps every product it touches.
    /// </summary>
    internal bool ApplyLocalFolderBase(ProductNew product)
    {
      product.LocalFolderBase = Settings.CommonLocalFolderBase;
      return true;
    }
    internal long GetProductId(ProductNew product)
    {
      return product.Id;
    }
    internal long GetProductKey(ProductNew product)
    {
      return product.Id;
    }
    internal bool LensHasPiaId(SiteDesignerSettings.Lens lens)
    {
      return lens.piaId.HasValue;
    }
    internal bool IsAxisFamilyInstance(Element element)
    {
      // Elements that are not FamilyInstance reach FenbeVo.IsZenneRia as null through the as cast.
      return FenbeVo.IsZenneRia(element as FamilyInstance);
    }
    internal string FormatPair(KeyValuePair<int, long> pair)
    {
      // For example, the pair (3, 120) renders as "3", then the looked-up separator, then "120".
      return $"{pair.Key}{StringLookup.Get(996079973)}{pair.Value}";
    }
    internal bool IsPiaLinked(SiteDesignerSettings.Lens lens)
    {
      return lens.piaId.HasValue;
    }
    /// <summary>
    /// Clears the static wrapper list and rebuilds it from _existingCameras, so afterwards both
    /// lists have the same count and order.
    /// </summary>
    internal void RebuildExistingCameraElements()
    {
      SiteDesignerSettingsForm._existingCamerasAsElements.Clear();
      foreach (Element item in SiteDesignerSettingsForm._existingCameras)
      {
        SiteDesignerSettingsForm._existingCamerasAsElements.Add(new SiteDesignerSettings.SiteDesignerElement(item));
      }
    }
    internal string GetRecordingScenario(SiteDesignerSettings.SiteDesignerSettingsItem item)
    {
      return item.RecordingScenario;
    }
    internal bool IsNotDefaultText(string text)
    {
      // True for any non-empty text that differs from the looked-up placeholder string.
      return !string.IsNullOrEmpty(text) && text != StringLookup.Get(996073742);
    }
  }
}
