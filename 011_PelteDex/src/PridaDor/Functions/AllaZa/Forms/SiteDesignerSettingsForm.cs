/*
 * Shows the Site Designer settings items as rows of a grid in a ribbon form inside Revit and lets
 * the user map each item to a camera family instance, either one already in the model or a new one
 * placed from a product. Ribbon clicks and grid edits do no model work themselves: they set
 * request flags (_useEmptyMapping, _saveData, _doSiteDesignerImport) or pending fields
 * (_cameraElementToAdd, _productToAdd, _cameraItemToAdd). Application_Idling, a handler for the
 * Revit Idling event, then carries out those requests in a fixed order, inside transactions. Setup
 * rebuilds the rows from _settings, links each row to an element and refreshes the camera lookup,
 * and it runs again after every change to the stored settings. The static product and camera lists
 * are shared by every instance of the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.Functions;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid;
using log4net;
using View = Autodesk.Revit.DB.View;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        /// <summary>
        /// The constructor and UpdateDataSource always replace the UI document and its Document
        /// together, so both always refer to the same model.
        /// </summary>
        private UIDocument _uidoc;
        private Document _document;
        PropertyGridControl pGrid;
        /// <summary>
        /// Data source of the grid. UpdatePropertyDataBindings rebuilds it from _settings, and each
        /// row wraps one settings item.
        /// </summary>
        BindingList<SiteDesignerSettingsItem> _settingsItemBindings = new BindingList<SiteDesignerSettingsItem>();
        /// <summary>
        /// Feeds the view template lookup. Its first entry is null, so the user can pick no
        /// template at all.
        /// </summary>
        BindingList<ViewTemplateData> _viewTemplateBindings = new BindingList<ViewTemplateData>();
        private SiteDesignerSettings _settings = new SiteDesignerSettings();
        /// <summary>
        /// Field names of the two unbound grid columns. The unbound-data, drawing and editor code
        /// use them to decide which cells to fill and color.
        /// </summary>
        private string cameraCategoryFieldName = "CAMERA_CATEGORY";
        private string elementCategoryFieldName = "ELEMENT_CATEGORY";
        /// <summary>
        /// Application_Idling sets IdleEventRunning at the start of a pass and clears it at the
        /// end, so a second idle call that arrives during a pass does nothing.
        /// </summary>
        public bool ApplicationIdleEnabled = false;
        public bool IdleEventRunning = false;
        /// <summary>
        /// Pending requests. BrowseObject fills them, and the idle handler consumes them and resets
        /// them to null. _cameraItemToAdd is the grid row shared by both the link request and the
        /// placement request.
        /// </summary>
        private ProductNew _productToAdd = null;
        private SiteDesignerSettingsItem _cameraItemToAdd = null;
        private Element _cameraElementToAdd = null;
        /// <summary>
        /// Product lookups compare this key with the lowercased ProductSystem of each product. It
        /// becomes "product_system_metric" when the document displays metric units.
        /// </summary>
        private string _productSystemKey = "product_system";
        /// <summary>
        /// Fetched once in the constructor and passed to every SetSiteDesignerLinkedId call.
        /// </summary>
        private Schema _schema = null;
        /// <summary>
        /// Filled by Application_DocumentChanged with the ids of elements added while the placement
        /// prompt is open.
        /// </summary>
        private List<ElementId> _existingObjectIds = new List<ElementId>();
        /// <summary>
        /// Request flags. Event handlers set them, and the idle handler clears each one in a
        /// finally block after running its step, whether the step succeeds or fails.
        /// </summary>
        private bool _saveData = false;
        private bool _doSiteDesignerImport = false;
        private bool _useEmptyMapping = false;

        /// <summary>
        /// Set to true only by okButton_Click, just before the form closes.
        /// </summary>
        public bool LaunchUpdateTool { get; set; } = false;

        public ExternalCommandData commandData { get; set; }
        public ElementSet elements { get; set; }

        /// <summary>
        /// Static lists, shared across form instances. The Load handler reloads _products and
        /// _allProducts. SetupCameraRepository replaces _existingCameras with a new list, but it
        /// refills _existingCamerasAsElements in place, so the camera lookup's data source keeps
        /// pointing at the same list.
        /// </summary>
        public static BindingList<ProductNew> _products { get; set; } = new BindingList<ProductNew>();
        public static BindingList<ProductNew> _allProducts { get; set; } = new BindingList<ProductNew>();
        public static BindingList<ProductNew> _localProducts { get; set; } = new BindingList<ProductNew>();
        public static BindingList<Element> _existingCameras { get; set; } = new BindingList<Element>();
        public static BindingList<SiteDesignerElement> _existingCamerasAsElements { get; set; } = new BindingList<SiteDesignerElement>();

        public SiteDesignerSettingsForm(UIDocument uidoc, SiteDesignerSettings settings)
        {
            // The controls must exist before Setup and the handler below touch them.
            InitializeComponent();
            _document = uidoc.Document;
            _uidoc = uidoc;
            _settings = settings;

            if (_uidoc.Document.DisplayUnitSystem == DisplayUnit.METRIC)
            {
                _productSystemKey = "product_system_metric";
            }

            // Setup runs before the view template handler is attached.
            Setup();

            viewTemplateLookup.EditValueChanged += (sender, e) =>
            {
                var viewData = viewTemplateLookup.EditValue as ViewTemplateData;
                // Choosing the leading null entry stores the invalid element id's value, which the
                // Load handler reads as "no template".
                _settings.AecSettings.ViewTemplateId = viewData?.Id.GetValue() ?? ElementId.InvalidElementId.GetValue();
            };

            _schema = ExtensibleStorageExtension.GetSchema(_uidoc.Document);
        }

        #region Data Source Update

        /// <summary>
        /// Points the form at another document or another settings object. The key is reset to the
        /// non-metric value first, because a form that was showing a metric document would
        /// otherwise keep the metric key.
        /// </summary>
        public void UpdateDataSource(UIDocument uidoc, SiteDesignerSettings settings)
        {
            _document = uidoc.Document;
            _uidoc = uidoc;
            _settings = settings;

            _productSystemKey = "product_system";
            if (_uidoc.Document.DisplayUnitSystem == DisplayUnit.METRIC)
            {
                _productSystemKey = "product_system_metric";
            }

            Setup();
        }

        /// <summary>
        /// The order matters: LinkSettingsItemsToElements walks the rows that
        /// UpdatePropertyDataBindings has just rebuilt.
        /// </summary>
        private void Setup()
        {
            UpdatePropertyDataBindings();

            LinkSettingsItemsToElements();

            SetupCameraRepository();
        }

        private void UpdatePropertyDataBindings()
        {
            // Rows are cleared even when _settings is null, which leaves the grid empty.
            _settingsItemBindings.Clear();

            if (_settings != null)
            {
                foreach (var settingsItem in _settings.Settings.items.All)
                {
                    _settingsItemBindings.Add(new SiteDesignerSettingsItem(settingsItem, null));
                }
            }
        }

        /// <summary>
        /// Collects security device and electrical equipment instances that pass
        /// AxisCamera.IsZenneRia and wraps each one in a SiteDesignerElement for the "Existing
        /// Camera" lookup. RefreshData makes the grid compute its unbound cells again against the
        /// new lists.
        /// </summary>
        private void SetupCameraRepository()
        {
            var cameraCategories = new List<BuiltInCategory>() { BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment };

            _existingCameras = new BindingList<Element>(_uidoc.Document.GetElements(cameraCategories, true).Where(n => AxisCamera.IsZenneRia(n as FamilyInstance)).ToList());
            _existingCamerasAsElements.Clear();
            foreach (var cam in _existingCameras)
            {
                _existingCamerasAsElements.Add(new SiteDesignerElement(cam));
            }

            gridView1.RefreshData();
        }

        /// <summary>
        /// Sets each row's ElementId from the model. It first looks for a camera whose
        /// SiteDesignerLinkId equals the row's LinkedId. If none is found, it looks for a camera
        /// whose UniqueId, with "item_0000_" in front, equals the item's linkedId; for example,
        /// UniqueId "abc" matches linkedId "item_0000_abc". Rows that match neither way keep their
        /// current ElementId.
        /// </summary>
        private void LinkSettingsItemsToElements()
        {
            var cameraCategories = new List<BuiltInCategory>() { BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment };
            var cameraList = _uidoc.Document.GetElements(cameraCategories, true).Where(n => AxisCamera.IsZenneRia(n as FamilyInstance)).ToList();

            Dictionary<ElementId, CameraItemInfo> cameraInfo = null;
            // The camera info is read inside a transaction that is always rolled back, so any
            // change made while reading it is discarded. The finally block disposes the
            // transaction even if the read throws.
            Transaction tran = new Transaction(_uidoc.Document, "get family types");
            try
            {
                tran.Start();
                cameraInfo = _uidoc.GetCameraFamilyInstanceInfoAfterReset(cameraList.Select(n => n.Id).ToList(), tran);
                tran.RollBack();
            }
            finally
            {
                tran.Dispose();
            }

            foreach (var row in _settingsItemBindings)
            {
                Element element = null;

                var cameraInfoKey = cameraInfo.Where(n => n.Value.SiteDesignerLinkId == row.LinkedId).ToList();
                if (cameraInfoKey.Count != 0)
                {
                    var famInstId = cameraInfoKey.First().Key;
                    element = cameraList.Where(n => n.Id == famInstId).FirstOrDefault();
                }

                if (element is null)
                {
                    element = cameraList.Where(n => ("item_0000_" + n.UniqueId.ToString()) == row.SettingsItem.linkedId).FirstOrDefault();
                }

                if (element is null)
                {
                    continue;
                }

                row.SettingsItem.ElementId = element.Id.GetValue();
            }
        }

        #endregion

        #region Grid Setup

        /// <summary>
        /// Runs once, when the form loads. It binds the grid, sets up its columns and editors,
        /// fills the view template lookup, loads the products and builds the hidden property panel.
        /// The mapping buttons stay disabled until gridView1_SelectionChanged sees a selection.
        /// </summary>
        private void layoutView_Load(object sender, EventArgs e)
        {
            gridControl.DataSource = _settingsItemBindings;

            btnManualChangeMapping.Enabled = false;
            btnLaunchProductBrowser.Enabled = false;
            btnDeleteMapping.Enabled = false;

            gridView1.SelectionChanged += gridView1_SelectionChanged;
            gridView1.FocusedRowObjectChanged += gridView1_FocusedRowObjectChanged;

            // Checkbox selection is bound to the rows' "Selected" field, and that field's own
            // column is hidden.
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;

            gridControl.DataSource = _settingsItemBindings;

            // This runs before the visibility loop, so the CAMERA_CATEGORY unbound column already
            // exists and the whitelist below can show it.
            _checkUnboundColumn();
            gridView1.Columns["Selected"].Visible = false;
            gridView1.OptionsSelection.CheckBoxSelectorField = "Selected";

            // Only the listed fields stay visible. Any other column, bound or unbound, is hidden.
            foreach (GridColumn column in gridView1.Columns)
            {
                switch (column.FieldName)
                {
                    case "CAMERA_CATEGORY":
                    case "BLOCK_MODEL_NAME":
                    case "DATE_MODIFIED":
                    case "CAMERA_FAMILY_TYPE":
                    case "RANGE":
                    case "Z_RANGE":
                    case "NAME":
                    case "NUMBER":
                    case "NOTES":
                        {
                            column.Visible = true;
                            break;
                        }
                    default:
                        column.Visible = false;
                        break;
                }
            }

            gridView1.Columns[cameraCategoryFieldName].ColumnEdit = hyperLinkEdit1;
            // The clicked button's index is cast to ButtonPressed, so the order of the two buttons
            // in hyperLinkEdit1 decides which branch BrowseObject takes for the focused row.
            hyperLinkEdit1.ButtonClick += (editor, args) =>
            {
                var cam = gridView1.GetRow(gridView1.FocusedRowHandle) as SiteDesignerSettingsItem;
                BrowseObject(cam, (ButtonPressed)args.Button.Index, null);
            };

            // Only floor plan view templates are offered, sorted by name, after the leading null
            // entry.
            var allViews = new FilteredElementCollector(_uidoc.Document).OfClass(typeof(View)).Cast<View>();
            var viewTemplates = new BindingList<View>(allViews.Where(n => n.IsTemplate && n.ViewType == ViewType.FloorPlan).ToList());

            _viewTemplateBindings.Clear();
            _viewTemplateBindings.Add(null);
            foreach (var viewTemplate in viewTemplates.OrderBy(view => view.Name))
            {
                ViewTemplateData setting = new ViewTemplateData(viewTemplate);
                _viewTemplateBindings.Add(setting);
            }

            repositoryViewTemplate.DataSource = _viewTemplateBindings;
            viewTemplateLookup.EditValue = null;

            // Restores the stored template as the lookup's value. If _settings or AecSettings is
            // null, viewTemplateId is null and still differs from the invalid value, so the search
            // runs and simply finds nothing, leaving the value null.
            var viewTemplateId = _settings?.AecSettings?.ViewTemplateId;
            if (viewTemplateId != ElementId.InvalidElementId.GetValue())
            {
                viewTemplateLookup.EditValue = _viewTemplateBindings.Where(template => template != null && template.Id.GetValue() == _settings?.AecSettings?.ViewTemplateId).FirstOrDefault();
            }

            repositoryViewTemplate.DataSource = _viewTemplateBindings;

            Dictionary<string, string> errors = new Dictionary<string, string>();
            RenraBex.Settings.Load();
            // The two loads differ only in their second argument. BrowseObject searches _products
            // first and uses _allProducts as the fallback, which is the case that prompts the user
            // to load the product.
            _products = ProductDownloader.LoadProducts(RenraBex.Settings.UseRedisCache, true, ref errors, false);
            _allProducts = ProductDownloader.LoadProducts(RenraBex.Settings.UseRedisCache, false, ref errors, false);

            #region add the camera repository

            // Adds the "Existing Camera" unbound column. Its cells hold SiteDesignerElement values
            // supplied by gridView1_CustomUnboundColumnData and are edited through
            // cameraRepository. The new column is given the same visible index, 4, as the camera
            // category column.
            var revitColumn = gridView1.Columns.Where(n => n.FieldName == cameraCategoryFieldName).FirstOrDefault();
            var existingCameraColumn = new GridColumn();
            existingCameraColumn.Caption = "Existing Camera";
            existingCameraColumn.FieldName = elementCategoryFieldName;
            existingCameraColumn.UnboundDataType = typeof(SiteDesignerElement);
            existingCameraColumn.Visible = true;
            gridView1.Columns.Add(existingCameraColumn);

            revitColumn.VisibleIndex = 4;
            existingCameraColumn.VisibleIndex = revitColumn.VisibleIndex;

            existingCameraColumn.ColumnEdit = cameraRepository;
            cameraRepository.DataSource = _existingCamerasAsElements;
            cameraRepository.EditValueChanged += CameraRepository_EditValueChanged;
            // revitColumn.ColumnEdit is hyperLinkEdit1, which was assigned above.
            revitColumn.ColumnEdit.EditValueChanged += ColumnEdit_EditValueChanged;

            cameraRepository.PopupWidth = 500;
            repositoryViewTemplate.PopupWidth = 300;

            #endregion

            #region Setup Properties GUI

            // The property panel is created hidden and docked to the right. pGrid starts with
            // _settings and later shows the focused row's product properties.
            var panelControl = new PanelControl() { Parent = this, Dock = DockStyle.Right, Width = 300, Visible = false };

            pGrid = new PropertyGridControl();
            var panelGrid = new PropertyDescriptionControl();
            pGrid.Parent = panelControl;
            pGrid.Dock = DockStyle.Fill;
            pGrid.SelectedObject = _settings;

            panelGrid.Parent = panelControl;
            panelGrid.AutoHeight = true;
            panelGrid.Dock = DockStyle.Bottom;
            panelGrid.PropertyGrid = pGrid;

            #endregion

            gridView1.RowCellStyle += gridView1_RowCellStyle;
            gridView1.CustomDrawCell += gridView1_CustomDrawCell;
        }

        private void ColumnEdit_EditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Uses the camera chosen in the lookup for the focused row. Clearing the choice sets
        /// ElementId back to its default. Either way, a Combo request is queued; if the camera
        /// element is null, the idle handler's linking step does not run.
        /// </summary>
        private void CameraRepository_EditValueChanged(object sender, EventArgs e)
        {
            var selectedCameraConfiguration = gridView1.GetRow(gridView1.FocusedRowHandle) as SiteDesignerSettingsItem;
            if (selectedCameraConfiguration is null) return;

            var selectedCameraSceneData = (sender as LookUpEdit).GetSelectedDataRow() as SiteDesignerElement;
            if (selectedCameraSceneData is null)
            {
                selectedCameraConfiguration.ElementId = default;
            }
            else
            {
                selectedCameraConfiguration.ElementId = selectedCameraSceneData.AxisCamera.FamilyInstance.Id.GetValue();
            }

            BrowseObject(selectedCameraConfiguration, ButtonPressed.Combo, selectedCameraSceneData?.AxisCamera?.FamilyInstance);
        }

        /// <summary>
        /// Queues work for the idle handler. Left: find the row's product by PiaId and the product
        /// system key, first in _products, then in _allProducts after a yes/no prompt. Right: use
        /// the first element in the current Revit selection that is a known camera; otherwise ask
        /// the user to pick one. Combo: queue the given element as is. Nothing is queued if there
        /// is no row or no product or camera is found.
        /// </summary>
        void BrowseObject(SiteDesignerSettingsItem camera, ButtonPressed button, Element cameraElement)
        {
            if (camera is null) return;

            if (button == ButtonPressed.Left)
            {
                var productToAdd = _products.Where(n => n.Id == camera.PiaId && n.ProductSystem?.ToLower() == _productSystemKey).FirstOrDefault();
                if (productToAdd is null)
                {
                    var product = _allProducts.Where(n => n.Id == camera.PiaId && n.ProductSystem?.ToLower() == _productSystemKey).FirstOrDefault();
                    if (product != null)
                    {
                        if (XtraMessageBox.Show("The product is not in the environment, would you like to load it?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            productToAdd = product;
                        }
                    }
                    else
                    {
                        XtraMessageBox.Show("The product could not be found", "product not found", MessageBoxButtons.OK);
                    }
                }

                if (productToAdd != null)
                {
                    _productToAdd = productToAdd;
                    _cameraItemToAdd = camera;
                }
            }
            else if (button == ButtonPressed.Right)
            {
                //get current existing item IDs that were selected:
                var ids = _uidoc.Selection.GetElementIds();

                Element existingCam = null;

                if (ids != null)
                {
                    foreach (var id in ids)
                    {
                        var possibleCam = _existingCameras.Where(n => n.Id == id).FirstOrDefault();

                        if (possibleCam != null)
                        {
                            existingCam = possibleCam;
                            break;
                        }
                    }
                }

                if (existingCam is null)
                {
                    Reference pickedReference = null;

                    try
                    {
                        // Blocks until the user picks an element. Cancelling, or any other
                        // failure, returns without queuing anything.
                        pickedReference = _uidoc.Selection.PickObject(ObjectType.Element, string.Format("Please select an element tagged as a camera"));
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        return;
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    var pickedElement = _uidoc.Document.GetElement(pickedReference.ElementId);
                    // The picked element is accepted only if it is in _existingCameras. Any other
                    // pick only shows the message.
                    var pickedCamera = _existingCameras.Where(n => n.Id == pickedElement.Id).FirstOrDefault();
                    if (pickedCamera != null)
                    {
                        existingCam = pickedCamera;
                    }
                    else if (pickedElement != null && pickedCamera == null)
                    {
                        XtraMessageBox.Show("The camera selection made isn't already in the environment and therefore cannot be used", "product not found", MessageBoxButtons.OK);
                    }
                }

                if (existingCam != null)
                {
                    _cameraElementToAdd = existingCam;
                    _cameraItemToAdd = camera;
                }
            }
            else if (button == ButtonPressed.Combo)
            {
                _cameraElementToAdd = cameraElement;
                _cameraItemToAdd = camera;
            }
        }

        /// <summary>
        /// Any existing CAMERA_CATEGORY column is forced to the string unbound type.
        /// CreateUnboundColumn then adds a new string column only when no column has that name as
        /// both its field name and its customization caption.
        /// </summary>
        private void _checkUnboundColumn()
        {
            var hintStatusColumn = gridView1.Columns.Where(a => a.FieldName == cameraCategoryFieldName).FirstOrDefault();
            if (hintStatusColumn is not null)
            {
                if (hintStatusColumn.UnboundType != DevExpress.Data.UnboundColumnType.String)
                    hintStatusColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
            }

            CreateUnboundColumn(gridView1, cameraCategoryFieldName, true, DevExpress.Data.UnboundColumnType.String);
        }

        /// <summary>
        /// Creates the Unbound Column if it isn't already created
        /// </summary>
        public GridColumn CreateUnboundColumn(GridView grid, string fieldName, bool visibility, DevExpress.Data.UnboundColumnType type)
        {
            // A column counts as a match only when both its FieldName and its CustomizationCaption
            // equal fieldName. A column with the same field name but a different caption is not a
            // match, and a new column is added.
            var column = grid.Columns.Where(a => a.FieldName == fieldName && a.CustomizationCaption == fieldName).FirstOrDefault();

            // Create the unbound column if we did not find a column with the same name.
            if (column is null)
            {
                column = grid.Columns.AddField(fieldName);
                column.UnboundType = type;
                column.Caption = fieldName;
                column.CustomizationCaption = fieldName;
                if (type == DevExpress.Data.UnboundColumnType.Decimal)
                {
                    // Decimal columns are displayed with two decimals, for example 3.14159 as
                    // 3.14.
                    column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    column.DisplayFormat.FormatString = "N2";
                }

                column.Visible = visibility;
                if (type == DevExpress.Data.UnboundColumnType.Boolean)
                {
                    column.ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
                }

                if (type == DevExpress.Data.UnboundColumnType.String)
                {
                    column.ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                }
            }
            return column;
        }

        /// <summary>
        /// Supplies the values of both unbound columns. CAMERA_CATEGORY shows the id of the element
        /// whose UniqueId is the text after the last ':' in LinkedId; for example "x:abc" looks up
        /// "abc". ELEMENT_CATEGORY shows the SiteDesignerElement whose ElementId equals the row's
        /// ElementId. It is left empty when ElementId is unset or -1, or when no such camera is
        /// found.
        /// </summary>
        private void gridView1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            try
            {
                if (e.Row is null)
                    return;
                if (e.Row as SiteDesignerSettingsItem == null)
                    return;
            }
            catch
            {
                return;
            }

            var item = e.Row as SiteDesignerSettingsItem;

            if (e.Column.FieldName == cameraCategoryFieldName)
            {
                // Without a ':' in LinkedId, the whole string is used as the UniqueId.
                var uniqueId = item?.LinkedId?.Split(':').Last();
                if (string.IsNullOrEmpty(uniqueId))
                    return;

                var element = _document.GetElement(uniqueId);
                if (element is null)
                    return;

                e.Value = element.Id;
            }

            if (e.Column.FieldName == elementCategoryFieldName)
            {
                if (!item.ElementId.HasValue || item.ElementId == -1L)
                    return;

                e.Value = _existingCamerasAsElements.Where(n => n.ElementId == item.ElementId).FirstOrDefault();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Only sets the request flag; the idle handler clears the mappings in the document and
        /// reloads the settings.
        /// </summary>
        private void clearMappingsBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            _useEmptyMapping = true;
        }

        // Both buttons act on the one selected row, like the row's own buttons, and the work runs in
        // the idle handler.
        private void productBrowserBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            BrowseObject(gridView1.GetRow(gridView1.GetSelectedRows().FirstOrDefault()) as SiteDesignerSettingsItem, ButtonPressed.Left, null);
        }

        private void btnManualChangeMapping_ItemClick(object sender, ItemClickEventArgs e)
        {
            BrowseObject(gridView1.GetRow(gridView1.GetSelectedRows().FirstOrDefault()) as SiteDesignerSettingsItem, ButtonPressed.Right, null);
        }

        /// <summary>
        /// Writes _settings as pretty JSON to the chosen path. The file is written only if the name
        /// ends in ".site" or ".json", compared case-insensitively; the dialog's filter offers only
        /// .json.
        /// </summary>
        private void exportFamilyBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = "JSON files|*.json";
            fileDialog.Title = "Save Family Location File";
            DialogResult result = fileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                if (fileDialog.FileName.ToLower().EndsWith(".site") || fileDialog.FileName.ToLower().EndsWith(".json"))
                {
                    BindingList<ViewSheetSet> settingsItems = new BindingList<ViewSheetSet>();

                    _settings.ToJson(fileDialog.FileName, JsonFormat.Pretty);
                }
            }
        }

        /// <summary>
        /// Wired to the Import ribbon button. It only sets the flag, and the import dialog is shown
        /// from the idle handler.
        /// </summary>
        private void sdExportBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            _doSiteDesignerImport = true;
        }

        private void okButton_Click(object sender, ItemClickEventArgs e)
        {
            LaunchUpdateTool = true;
            Close();
        }

        /// <summary>
        /// Saving is deferred to the next Idling call. Unsubscribing from Idling does not end that
        /// pass, so a save requested here still runs once after the form has closed.
        /// </summary>
        private void SiteDesignerSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _saveData = true;
        }

        /// <summary>
        /// Steps run in this order within one pass: clear the mappings, save, import, link an
        /// existing camera, place a product. Each step runs only when its flag or pending field is
        /// set. Exceptions that reach the outer catch are discarded, and the finally block always
        /// releases IdleEventRunning.
        /// </summary>
        public void Application_Idling(object sender, IdlingEventArgs e)
        {
            try
            {
                // When no SiteDesignerSettingsForm is open any more, the handler detaches itself
                // from Idling but still finishes this pass.
                var openForm = ProductBrowserCommand.IsFormAlreadyOpen(typeof(SiteDesignerSettingsForm));
                var notOpen = openForm == null;
                if (notOpen)
                {
                    this._uidoc.Application.Idling -= Application_Idling;
                }

                if (IdleEventRunning) return;
                IdleEventRunning = true;

                if (_useEmptyMapping)
                {
                    try
                    {
                        // Clears the mappings in the document, then reloads the settings from the
                        // document and rebuilds the grid from them.
                        _uidoc.ClearSiteDesignerMappings();
                        _settings = _uidoc.GetSiteDesignerSettings();
                        Setup();
                    }
                    catch (Exception ex)
                    {
                        ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Error(ex.Message ?? string.Empty);
                    }
                    finally
                    {
                        _useEmptyMapping = false;
                    }
                }

                if (_saveData)
                {
                    try
                    {
                        _uidoc.SetSiteDesignerSettings(_settings);
                    }
                    catch (Exception ex)
                    {
                        ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Error(ex.Message ?? string.Empty);
                    }
                    finally
                    {
                        _saveData = false;
                    }
                }

                if (_doSiteDesignerImport)
                {
                    try
                    {
                        DoSiteDesignerImport();
                    }
                    catch (Exception ex)
                    {
                        ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Error(ex.Message ?? string.Empty);
                    }
                    finally
                    {
                        _doSiteDesignerImport = false;
                    }
                }

                // Links the queued camera element to the queued row. It writes the row's LinkedId
                // into the element's storage and commits. It then removes the row's item, plus
                // every other item whose ElementId is that element, writes the settings back and
                // reads them again. An early return when no row is queued still clears both
                // pending fields in the finally block.
                if (_cameraElementToAdd != null)
                {
                    try
                    {
                        if (_cameraItemToAdd == null) return;

                        using (var tran = new Transaction(_uidoc.Document, "Update JSON"))
                        {
                            try
                            {
                                tran.Start();

                                _uidoc.Document.SetSiteDesignerLinkedId(_schema, _cameraElementToAdd.Id, _cameraItemToAdd.LinkedId);

                                tran.Commit();

                                _settings.Settings.items.Remove(_cameraItemToAdd.SettingsItem);

                                // For example, if two items point at element 4711, both are
                                // removed, so no stale mapping of that element is left.
                                var toRemove = _settings.Settings.items.All.Where(n => n.ElementId == _cameraElementToAdd.Id.GetValue()).ToArray();
                                for (int i = 0; i < toRemove.Count(); i++)
                                {
                                    _settings.Settings.items.Remove(toRemove[i]);
                                }

                                _uidoc.SetSiteDesignerSettings(_settings);
                                _settings = _uidoc.GetSiteDesignerSettings();
                            }
                            catch (Exception)
                            {
                                // Once committed, the transaction can no longer be rolled back.
                                if (tran.GetStatus() == TransactionStatus.Started) tran.RollBack();
                            }
                        }

                        Setup();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        _cameraElementToAdd = null;
                        _cameraItemToAdd = null;
                    }
                }

                // Places a new instance of the queued product's camera family and maps it to the
                // queued row. If there is no active UI document, the pass returns and the product
                // stays queued for a later pass. In OfflineMode, nothing is created and no
                // placement is prompted.
                if (_productToAdd != null)
                {
                    var items = new List<string>();
                    if (_uidoc.Application.ActiveUIDocument is null) return;

                    Transaction placementTransaction = new Transaction(_uidoc.Document);
                    try
                    {
                        try
                        {
                            try
                            {
                                placementTransaction.Start("Create Block and Family Type");

                                var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                                log.Info("Create Block and Family Type");

                                //Don't get product versions when in OfflineMode
                                if (!RenraBex.Settings.OfflineMode)
                                {
                                    log.Info("Get Previous Versions of Families");
                                    var families = _uidoc.CreateBlockAndFamilyType(_products.ToList(), _allProducts.ToList(), _productSystemKey, _cameraItemToAdd.SettingsItem);

                                    var cameraFamily = _cameraItemToAdd.SettingsItem.GetCameraFamilySymbol(families);

                                    try
                                    {
                                        // IsElementHidden checks both the element and its category
                                        // chain in the active view. If the family is hidden there,
                                        // only the message is shown.
                                        if (IsElementHidden(cameraFamily, _uidoc.ActiveView))
                                        {
                                            XtraMessageBox.Show("Product is required", @"Placement cancelled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        else
                                        {
                                            // Added element ids are collected from DocumentChanged
                                            // while placement runs. The transaction is committed
                                            // first, so the created block and family type are kept
                                            // and the placement prompt runs with no transaction
                                            // open.
                                            _existingObjectIds.Clear();
                                            _uidoc.Application.Application.DocumentChanged += Application_DocumentChanged;

                                            if (placementTransaction.HasStarted())
                                                placementTransaction.Commit();

                                            try
                                            {
                                                _uidoc.PromptForFamilyInstancePlacement(cameraFamily);
                                            }
                                            catch (Exception)
                                            {
                                            }

                                            // The prompt has returned, whether by completion or by
                                            // an exception that was swallowed, so collecting added
                                            // ids stops here.
                                            _uidoc.Application.Application.DocumentChanged -= Application_DocumentChanged;

                                            // The same transaction object is started again to
                                            // write the mapping onto what was placed.
                                            placementTransaction.Start();

                                            // Only the first added instance of the camera family
                                            // symbol is mapped. Its linked id, notes, name and
                                            // number are written, and the loop stops there.
                                            foreach (var elementId in _existingObjectIds)
                                            {
                                                var fi = _uidoc.Document.GetElement(elementId) as FamilyInstance;
                                                if (fi is null) continue;

                                                if (fi.Symbol.Id == cameraFamily.Id)
                                                {
                                                    _uidoc.Document.SetSiteDesignerLinkedId(_schema, fi.Id, _cameraItemToAdd.LinkedId);

                                                    var notes = fi.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                                                    // Notes are written only when the mapping has
                                                    // non-empty notes that differ from the instance's
                                                    // comment.
                                                    if (notes is not null && !string.IsNullOrEmpty(_cameraItemToAdd.SettingsItem.notes))
                                                    {
                                                        var noteText = notes.AsString();
                                                        if (_cameraItemToAdd.SettingsItem.notes != noteText)
                                                            notes.Set(_cameraItemToAdd.SettingsItem.notes);
                                                    }

                                                    var cameraFI = new AxisCamera(fi);
                                                    var nameValue = cameraFI.FamilyInstance.GetNameParameter();
                                                    var numberValue = cameraFI.FamilyInstance.GetNumberParameter();
                                                    // Name and number are written only when the mapping
                                                    // has non-empty values, so empty values never
                                                    // overwrite what the instance already has.
                                                    if (nameValue is not null && !string.IsNullOrEmpty(_cameraItemToAdd.Name))
                                                        nameValue.Set(_cameraItemToAdd.Name);

                                                    if (numberValue is not null && !string.IsNullOrEmpty(_cameraItemToAdd.Number))
                                                        numberValue.Set(_cameraItemToAdd.Number);
                                                    break;
                                                }
                                            }

                                            if (placementTransaction.HasStarted())
                                                placementTransaction.Commit();

                                            _uidoc.Application.Application.DocumentClosing -= _Application_DocumentClosing;
                                        }
                                    }
                                    catch (AccessViolationException accessViolation)
                                    {
                                        log.Error(accessViolation.Message ?? string.Empty);
                                        _uidoc.Application.Application.DocumentClosing -= _Application_DocumentClosing;
                                        // Rethrown to the catch just outside, which rolls back the
                                        // transaction if it is still started.
                                        throw accessViolation;
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Error(ex.Message ?? string.Empty);
                                        _uidoc.Application.Application.DocumentClosing -= _Application_DocumentClosing;
                                        throw ex;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                if (placementTransaction.HasStarted()) placementTransaction.RollBack();
                            }
                        }
                        finally
                        {
                            // Runs whether placement succeeds or fails, so a failed placement is
                            // not retried on the next idle pass.
                            _productToAdd = null;
                            _cameraItemToAdd = null;
                        }

                        _productToAdd = null;

                        if (items.Count > 0)
                        {
                            XtraMessageBox.Show(string.Join(Environment.NewLine, items), "Log Changes to the following families");
                            items.Clear();
                        }
                    }
                    finally
                    {
                        placementTransaction.Dispose();
                    }

                    // Rebuilds the grid so the new instance and its mapping appear in it.
                    Setup();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                IdleEventRunning = false;
            }
        }

        private void Application_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            // Subscribed only while the placement prompt is open.
            _existingObjectIds.AddRange(e.GetAddedElementIds());
        }

        /// <summary>
        /// Writes the exception message to the console and to the log.
        /// </summary>
        static void UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception ex = (Exception)args.ExceptionObject;
            Console.WriteLine(@"An unhandled exception occurred. Error message: " + ex.Message);
            ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            logger.Error(ex.Message ?? string.Empty);
        }

        /// <summary>
        /// An element counts as hidden if it is hidden in the view itself, or if its category or
        /// any parent category is not visible there. For example, a visible subcategory under a
        /// hidden parent category gives true. The walk stops at the first hidden category.
        /// </summary>
        static bool IsElementHidden(Element element, View view)
        {
            bool isHidden = element.IsHidden(view);

            if (!isHidden)
            {
                Category curElemCategory = element.Category;

                while (curElemCategory != null && !isHidden)
                {
                    isHidden = !curElemCategory.get_Visible(view);
                    curElemCategory = curElemCategory.Parent;
                }
            }

            return isHidden;
        }

        /// <summary>
        /// Cancels the document close when Revit allows it, detaches the idle handler and closes
        /// the form.
        /// </summary>
        private void _Application_DocumentClosing(object sender, DocumentClosingEventArgs e)
        {
            if (e.Cancellable)
            {
                e.Cancel();
            }
            _uidoc.Application.Idling -= Application_Idling;

            Close();
        }

        /// <summary>
        /// Shows the import dialog with Revit's main window as its parent. An access code replaces
        /// _settings with settings fetched by that code. Otherwise only an existing file ending in
        /// ".site" is loaded. In both cases, the AecSettings already saved in the document are
        /// kept, the result is written and the grid is rebuilt. Failures in the access code branch
        /// propagate to the idle handler, which logs them.
        /// </summary>
        private void DoSiteDesignerImport()
        {
            var siteDesignerImport = new frmSiteDesignerImport();

            var activeProcess = Process.GetCurrentProcess();
            IntPtr hwnd = activeProcess.MainWindowHandle;
            JtWindowHandle parentWindow = new JtWindowHandle(hwnd);
            siteDesignerImport.ShowDialog(parentWindow);

            if (siteDesignerImport.DialogResult == DialogResult.OK)
            {
                if (siteDesignerImport.UseAccessCode)
                {
                    _settings = SiteDesignerSettings.ByAccessCode(siteDesignerImport.AccessCode);
                    _uidoc.ImportSiteDesignerSettings(_settings);

                    var settings = _uidoc.GetSavedSiteDesignerSettings();
                    // Keeps the saved view template choice across the import. If no saved settings
                    // exist, AecSettings becomes null.
                    _settings.AecSettings = settings?.AecSettings;

                    _uidoc.SetSiteDesignerSettings(_settings);

                    Setup();
                }
                else if (File.Exists(siteDesignerImport.FileFullName))
                {
                    if (siteDesignerImport.FileFullName.ToLower().EndsWith(".site"))
                    {
                        var previousSettings = _settings;
                        try
                        {
                            _settings = SiteDesignerSettings.Load(siteDesignerImport.FileFullName);
                            _uidoc.ImportSiteDesignerSettings(_settings);

                            var settings = _uidoc.GetSavedSiteDesignerSettings();
                            _settings.AecSettings = settings?.AecSettings;

                            _uidoc.SetSiteDesignerSettings(_settings);
                            _settings = _uidoc.GetSiteDesignerSettings();

                            Setup();
                        }
                        catch (Exception ex)
                        {
                            // A .site file that fails to load or apply does not clear the stored
                            // settings; the form keeps its settings from before the import, and
                            // the error is shown.
                            _settings = previousSettings;
                            XtraMessageBox.Show(ex.Message, "Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        #endregion

        #region Grid Functions

        /// <summary>
        /// Removes the selected rows from both the grid and _settings. The document is only updated
        /// later, by the save that runs after the form closes.
        /// </summary>
        private void btnDeleteMapping_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (gridView1.SelectedRowsCount < 1)
                return;

            // The row objects are collected before anything is removed, because removing a row
            // changes the handles of the rows after it.
            var selectedRows = gridView1.GetSelectedRows().ToList();

            List<SiteDesignerSettingsItem> items = new List<SiteDesignerSettingsItem>();
            foreach (var row in selectedRows)
            {
                items.Add(gridView1.GetRow(row) as SiteDesignerSettingsItem);
            }

            for (int i = 0; i < items.Count(); i++)
            {
                _settingsItemBindings.Remove(items[i]);
                _settings.Settings.items.Remove(items[i]?.SettingsItem);
            }
        }

        /// <summary>
        /// Shows the focused row's product properties in the hidden property grid, or nothing when
        /// no product matches.
        /// </summary>
        private void gridView1_FocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e)
        {
            var selectedCameraConfiguration = gridView1.GetFocusedRow() as SiteDesignerSettingsItem;
            if (selectedCameraConfiguration is null) return;

            var product = _allProducts.Where(n => n.Id == selectedCameraConfiguration?.PiaId && n.ProductSystem?.ToLower() == _productSystemKey).FirstOrDefault();
            pGrid.SelectedObject = product?.Properties;
        }

        /// <summary>
        /// With exactly one row selected, all three buttons are enabled. With more than one, only
        /// Delete is enabled. With none, all three are disabled.
        /// </summary>
        private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (gridView1.SelectedRowsCount == 1)
            {
                btnManualChangeMapping.Enabled = true;
                btnLaunchProductBrowser.Enabled = true;
                btnDeleteMapping.Enabled = true;
            }
            else if (gridView1.SelectedRowsCount > 1)
            {
                btnManualChangeMapping.Enabled = false;
                btnLaunchProductBrowser.Enabled = false;
                btnDeleteMapping.Enabled = true;
            }
            else
            {
                btnManualChangeMapping.Enabled = false;
                btnDeleteMapping.Enabled = false;
                btnLaunchProductBrowser.Enabled = false;
            }
        }

        /// <summary>
        /// Tints cells. Light yellow marks an empty camera cell or an unset existing camera. Light
        /// salmon marks an ElementId that is not among the existing cameras. Salmon, applied last
        /// so it wins over the other colors, marks every row whose ElementId is shared with another
        /// row. For example, two rows both set to 4711 are both salmon.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                var item = gridView1?.GetRow(e.RowHandle) as SiteDesignerSettingsItem;
                if (item == null) return;

                if (e.Column.FieldName == cameraCategoryFieldName)
                {
                    if (string.IsNullOrEmpty(e.CellValue?.ToString()))
                        e.Appearance.BackColor = System.Drawing.Color.LightYellow;
                }

                if (e.Column.FieldName == elementCategoryFieldName)
                {
                    if (e.CellValue == null)
                    {
                        e.Appearance.BackColor = System.Drawing.Color.LightYellow;
                    }
                    else
                    {
                        try
                        {
                            // An InvalidObjectException, raised when a listed element is no longer
                            // valid, is ignored, and the cell keeps its default color.
                            var element = _existingCameras.Where(n => n.Id.GetValue() == item.ElementId).FirstOrDefault();
                            if (element == null)
                                e.Appearance.BackColor = System.Drawing.Color.LightSalmon;
                        }
                        catch (Autodesk.Revit.Exceptions.InvalidObjectException)
                        {
                        }
                    }
                }

                if (item.ElementId.HasValue && _settingsItemBindings.Where(n => n?.ElementId == item.ElementId).Count() > 1)
                    e.Appearance.BackColor = System.Drawing.Color.Salmon;
            }
            catch (Exception)
            {
            }
        }

        private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
        }

        #endregion
    }
}
