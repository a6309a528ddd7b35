/*
 * Hosts the plugin's settings dialog. It has an accordion navigation list on the left and a
 * content panel on the right, and a view manager swaps setting views into that panel. The
 * constructor registers the views, builds navigation groups from them, loads every view and then
 * shows the general view. Clicking a navigation item or closing with OK validates and saves
 * pending edits. The Project group is shown only while a document is active. The Developer group
 * follows a session flag, which a typed key sequence can set. Subscriptions to two static events
 * are held until the dialog actually closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using PelteDex.PluginSettings.Core.Managers;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Views;
using PelteDex.PluginSettings.Views.Base;
using DevExpress.Utils;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System.Linq;
using PelteDex.Properties;

namespace PelteDex.PluginSettings
{
    /// <summary>
    /// Dialog form that owns the view manager and the storage service shared by every registered
    /// view, and keeps navigation selection in step with the view being shown.
    /// </summary>
    public class PluginSettingsForm : XtraForm
    {
       /// <summary>
       /// One storage instance is passed to every view, so all views read and write through the
       /// same backing store.
       /// </summary>
       private readonly ISettingsStorageService storageService;
        /// <summary>
        /// Created over pnlContent, so ShowView places each view inside that panel.
        /// </summary>
        private readonly IViewManager viewManager;
        /// <summary>
        /// Revit command context passed to each view and used to test whether a document is active.
        /// </summary>
        private readonly ExternalCommandData _commandData;
        private AccordionControl accNavigation;
        private AccordionControlElement accordionGroupGeneral;
        private AccordionControlElement accordionItemGeneralSettings;
        private AccordionControlElement accordionItemOther;
        private PanelControl pnlContent;
        private LayoutControl layoutControl;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private LayoutControlGroup layoutRoot;
        private LayoutControlItem layoutItemContent;
        private LayoutControlItem layoutItemNavigation;
        private EmptySpaceItem emptySpaceBottom;
        private LayoutControlItem layoutItemOK;
        private LayoutControlItem layoutItemCancel;
        private EmptySpaceItem emptySpaceButtons;
        private EmptySpaceItem emptySpaceBeforeOK;
        /// <summary>
        /// Collects one character per key press for the developer-group check in
        /// PluginSettingsForm_KeyDown. It is never cleared, so a match can span any earlier keys.
        /// </summary>
        private string _konamiBuffer = string.Empty;
        private IContainer components = null;

        public PluginSettingsForm(ExternalCommandData commandData)
        {
            // Controls must exist before handlers are wired and before pnlContent is handed to the
            // view manager.
            InitializeComponent();
            _commandData = commandData;
            // The designer already attached these handlers, and InitializeEventHandlers removes
            // one copy and adds one back, so each handler stays attached exactly once.
            InitializeEventHandlers();

            // Initialize services and managers
            storageService = new RegistrySettingsStorageService();
            viewManager = new PanelViewManager(pnlContent);

            // These are static events, so they keep this form reachable until OnFormClosing
            // detaches them after a close that is not cancelled.
            Settings.SettingChanged += Settings_SettingChanged;
            DocumentContextService.DocumentChanged += DocumentContextService_DocumentChanged;

            // Views must be registered before InitializeNavigation enumerates AllViews. Loading
            // must finish before SelectInitialView shows one of them.
            InitializeViews();
            InitializeNavigation();
            viewManager.LoadAllViews();
            SelectInitialView();

        }

        /// <summary>
        /// Searches only the top-level elements, so it returns the Developer group rather than the
        /// item built for the DeveloperSettings view. That item has the same "elem" name but sits
        /// one level down.
        /// </summary>
        private AccordionControlElement GetDeveloperSettingsElement()
        {
            // Returns null before InitializeNavigation has added the groups.
            return accNavigation.Elements.FirstOrDefault(e => e.Name == "elemDeveloperSettings");
        }

        /// <summary>Returns only the Project Settings accordion element, or null if not currently present.</summary>
        private AccordionControlElement GetProjectSettingsElement()
        {
            // Like the developer lookup, this reads only top-level elements, so the nested
            // ProjectSettings item with the same name is never returned.
            return accNavigation.Elements.FirstOrDefault(e => e.Name == "elemProjectSettings");
        }


        /// <summary>
        /// Initialize and register all setting views with the view manager
        /// </summary>
        private void InitializeViews()
        {
            // A failure here shows a message and leaves out any views after the failing one, but
            // construction continues with whatever was registered.
            try
            {
                // Create and register all views
                var generalSettingsView = new GeneralSettingsView(storageService, _commandData);

                viewManager.RegisterView(generalSettingsView);

                // Create and register all views
                var collisionCategoriesSetting = new CollisionCategoriesSettingsView(storageService, _commandData);
                viewManager.RegisterView(collisionCategoriesSetting);

                // Create and register all views
                var viewsSettingsView = new ThreeDViewSettingsView(storageService, _commandData);
                viewManager.RegisterView(viewsSettingsView);

                // Create and register all views
                var aboutSettingsView = new AboutSettingsView(storageService, _commandData);
                viewManager.RegisterView(aboutSettingsView);

                // Create and register all views
                var projectSettingsView = new ProjectSettingsView(storageService, _commandData);
                viewManager.RegisterView(projectSettingsView);

                // Create and register developer settings view (visibility controlled by Konami code / user domain)
                var developerSettingsView = new DeveloperSettingsView(storageService, _commandData);
                viewManager.RegisterView(developerSettingsView);

                // Subscribe to view manager events
                viewManager.ViewChanged += ViewManager_ViewChanged;
                viewManager.SettingsChanged += ViewManager_SettingsChanged;
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(this, $@"Failed to initialize views: {ex.Message}", @"Initialization Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebuilds the accordion from the registered views. Each item's Tag holds the view name,
        /// and the click and selection code uses that Tag to call ShowView.
        /// </summary>
        private void InitializeNavigation()
        {

            try
            {
                // Removes the designer-created General group and its items, so only the groups
                // built below remain.
                accNavigation.Elements.Clear();

                var generalGroup = new AccordionControlElement
                {
                    Name = "elemGeneralSettings",
                    Text = "General",
                    Style = ElementStyle.Group,
                    Expanded = true
                };

                //Project
                var projectGroup = new AccordionControlElement
                {
                    Name = "elemProjectSettings",
                    Text = "Project",
                    Style = ElementStyle.Group,
                    Expanded = true,
                    Visible = DocumentContextService.HasActiveDocument(_commandData)
                };

                //Developer
                var developerGroup = new AccordionControlElement
                {
                    Name = "elemDeveloperSettings",
                    Text = "Developer",
                    Style = ElementStyle.Group,
                    Expanded = true,
                    Visible = false
                };

 
                // Add views to appropriate groups based on a view naming convention or properties
                foreach (var view in viewManager.AllViews)
                {
                    // Each element is named "elem" plus the view name, and its Tag carries the
                    // bare view name that ShowView expects.
                    var navElement = new AccordionControlElement
                    {
                        Name = $"elem{view.ViewName}",
                        Text = view.ViewDisplayName,
                        Style = ElementStyle.Item,
                        Tag = view.ViewName // Link to the view
                    };

                    // Determine which group this view belongs to
                    bool isDeveloperView = view.ViewName == "DeveloperSettings";
                    // DeveloperSettings goes to the hidden Developer group and ProjectSettings to
                    // the Project group. Every other view name falls into General.
                    if (isDeveloperView)
                    {
                        developerGroup.Elements.Add(navElement);
                        continue;
                    }

                    bool isProjectView = view.ViewName == "ProjectSettings";

                    if (isProjectView)
                    {
                        projectGroup.Elements.Add(navElement);
                    }
                    else
                    {

                        generalGroup.Elements.Add(navElement);
                    }
                }

                // Sort elements of the general group by their navigation order
                var sorted = generalGroup.Elements.Cast<AccordionControlElement>()
                                        .OrderBy(e => GetNavigationOrder(e))
                                        .ToList();

                // Clear existing elements
                generalGroup.Elements.Clear();

                // Add back in sorted order
                foreach (var element in sorted)
                {
                    generalGroup.Elements.Add(element);
                }


                // Add groups to navigation
                accNavigation.Elements.Add(generalGroup);
                // Groups are appended in this order, so the navigation always reads General,
                // Project, Developer from top to bottom.
                accNavigation.Elements.Add(projectGroup);
                accNavigation.Elements.Add(developerGroup);

                // This must run after the groups are added, because GetDeveloperSettingsElement
                // looks them up in accNavigation.Elements.
                SetDeveloperGroupVisibility();

            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Maps a navigation element's Tag (its view name) to a sort rank. A null Tag or an unknown
        /// name gets 99, which sorts last.
        /// </summary>
        private static int GetNavigationOrder(AccordionControlElement element)
        {
            switch (element.Tag?.ToString())
            {
                case "GeneralSettings":
                    return 0;
                case "CollisionCategoriesSettings":
                    return 1;
                case "ThreeDViewSettings":
                    return 2;
                case "MiscellaneousSetting":
                    return 3;
                case "AboutSettings":
                    return 4;
                default:
                    return 99;
            }
        }

        // SetDeveloperGroupVisibility: show the Developer Settings group only when enabled for this session
        private void SetDeveloperGroupVisibility()
        {
            // Visibility comes only from the session flag. If anything throws, the Developer group
            // is hidden as a fallback.
            try
            {
                var user = System.Environment.UserDomainName;
                user.ToLower();
                // The flag is read from the static Global type, so a value set in one dialog
                // instance carries over to the next one opened.
                var showDeveloperGroup = Global.DeveloperSettingsVisibleThisRevitSession;
                var devElement = GetDeveloperSettingsElement();
                if (devElement != null)
                    devElement.Visible = showDeveloperGroup;
            }
            catch (Exception)
            {
                var devElement = GetDeveloperSettingsElement();
                if (devElement != null)
                    devElement.Visible = false;
            }

        }



        /// <summary>
        /// Select the initial view
        /// </summary>
        private void SelectInitialView()
        {
            // Try to show the first general setting view

            var firstView = viewManager.AllViews.FirstOrDefault(v => $"{v.ViewName}" == "GeneralSettings");

            // Prefers GeneralSettings. Otherwise it falls back to the first registered view, and
            // does nothing if no view is registered.
            if (firstView != null)
            {
                viewManager.ShowView(firstView.ViewName);
                // Navigation items are nested one level under their groups, so the search flattens
                // groups to their child elements. Interpolating the Tag turns a null Tag into an
                // empty string instead of throwing.
                var element = accNavigation.Elements.SelectMany(e => e.Elements).FirstOrDefault(e => $"{e.Tag}" == firstView.ViewName);

                if (element != null)
                    accNavigation.SelectedElement = element;
            }
            else
            {
                // Fallback to first available view
                var fallbackView = viewManager.AllViews.FirstOrDefault();

                if (fallbackView != null)
                {
                    viewManager.ShowView(fallbackView.ViewName);
                    var element = accNavigation.Elements.SelectMany(e => e.Elements)
                                                         .FirstOrDefault(e => e.Tag?.ToString() == fallbackView.ViewName);

                    if (element != null)
                        accNavigation.SelectedElement = element;
                }
            }
        }


        /// <summary>
        /// Wire up event handlers for navigation and form events
        /// </summary>
        private void InitializeEventHandlers()
        {
            // Navigation events
            accNavigation.ElementClick -= OnNavigationElementClick;
            accNavigation.ElementClick += OnNavigationElementClick;

            // Form events
            FormClosing -= OnFormClosing;
            FormClosing += OnFormClosing;

            this.KeyDown -= PluginSettingsForm_KeyDown;
            this.KeyDown += PluginSettingsForm_KeyDown;

            // Button events
            btnOK.Click -= BtnOK_Click;
            btnOK.Click += BtnOK_Click;

            btnCancel.Click -= BtnCancel_Click;
            btnCancel.Click += BtnCancel_Click;



        }


        /// <summary>
        /// Handle navigation element clicks
        /// </summary>
        private void OnNavigationElementClick(object sender, ElementClickEventArgs e)
        {
            // Tag may be null for navigation groups or other non-view elements.
            // Guard against null to avoid ArgumentException from ShowView.

            var element = e.Element;
            // Group headers have no Tag, so viewName is null and the click is ignored.
            var viewName = element.Tag as string;

            if (!string.IsNullOrEmpty(viewName))
            {
                try
                {


                    //deal with case of open expanded,
                    //dude is in an editing mode (prompt to save)
                    //and then decides to change the extpanded path, without saving
                    //so need to check if current view has unsaved changes and prompt user
                    bool hasUnsavedChanges = viewManager.CurrentView != null && viewManager.CurrentView.HasUnsavedChanges;

                    // Unsaved edits are committed before switching views. If validation fails, the
                    // method returns early, so the current view and highlight stay where they
                    // were.
                    if (hasUnsavedChanges)
                    {
                        //validate BEFORE shutting the panel, if it fails let the user know they need their input
                        if (!viewManager.CurrentView.ValidateSettings())
                        {
                            XtraMessageBox.Show(this, $"The {viewManager.CurrentView.ViewDisplayName} settings are invalid. Please correct the errors before leaving this view.", "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            return;
                        }

                        viewManager.CurrentView.SaveSettings();

                    }

                    // The highlight is moved only after ShowView succeeds. If ShowView throws, the
                    // previous item stays selected.
                    viewManager.ShowView(viewName);
                    //navigation highlight ONLY for the clicked element
                    accNavigation.SelectedElement = element;

                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(this, $@"Failed to show view '{viewName}': {ex.Message}", @"Navigation Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Handle view changes
        /// </summary>
        private void ViewManager_ViewChanged(object sender, ViewChangedEventArgs e)
        {
            // Update form title or other UI elements if needed
            if (e.CurrentView != null)
            {
                // Replaces the whole title with the view's display name, which drops any unsaved
                // marker until UpdateFormTitle runs again.
                Text = $@"{e.CurrentView.ViewDisplayName}";
            }
        }

        /// <summary>
        /// Handle settings changes to update form state
        /// </summary>
        private void ViewManager_SettingsChanged(object sender, EventArgs e)
        {
            UpdateFormTitle();
        }

        /// <summary>
        /// Update form title to reflect unsaved changes
        /// </summary>
        private void UpdateFormTitle()
        {
            // The manager-wide flag is used, so the marker shows if any view has unsaved edits,
            // not only the current one.
            var hasUnsavedChanges = viewManager.HasUnsavedChanges;
            var baseTitle = Text;

            // Remove existing asterisk if present
            if (baseTitle.EndsWith(@" *"))
            {
                // Stripping the marker first keeps it from stacking. For example, "General *"
                // becomes "General" and then "General *" again if edits remain.
                baseTitle = baseTitle.Substring(0, baseTitle.Length - 2);
            }

            // Add asterisk if there are unsaved changes
            Text = hasUnsavedChanges ? $"{baseTitle} *" : baseTitle;
        }

        /// <summary>
        /// Handle form closing with validation
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Only validate if user is not cancelling
            if (DialogResult != DialogResult.Cancel)
            {
                // Cancel skips all validation and saving. OK and other close paths validate every
                // view here.
                try
                {
                    // Validate all views before closing
                    var isValid = viewManager.ValidateAllViews(out var invalidViews);
                    // Every changed view is saved when all are valid; otherwise only the valid changed views are saved.
                    if (isValid)
                    {
                        // Auto-save valid changes
                        viewManager.SaveAllViews();
                    }
                    else
                    {
                        // Each view is checked again individually, so a changed view that passes
                        // validation is saved even when another view fails.
                        foreach (var view in viewManager.AllViews.Where(v => v.HasUnsavedChanges && v.ValidateSettings()).ToList())
                            view.SaveSettings();

                        var result = XtraMessageBox.Show(this, $"The following settings are invalid: {invalidViews}\n\nValid settings have been saved.\n\nSwitch to invalid view?", @"Validation Error", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        // Answering Yes keeps the dialog open on the first invalid view. Answering
                        // No lets the close proceed.
                        if (result == DialogResult.Yes)
                        {
                            // Cancelling the close keeps the form and its event subscriptions
                            // alive, because the cleanup below is guarded by e.Cancel.
                            e.Cancel = true;
                            // Picks the first view in registration order that fails validation,
                            // whether or not it has unsaved changes.
                            var firstInvalid = viewManager.AllViews.FirstOrDefault(v => !v.ValidateSettings());
                            if (firstInvalid != null)
                                SelectView(firstInvalid.ViewName);
                            return;
                        }
                    }

                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(this, $@"Failed to close settings: {ex.Message}", @"Close Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Cleanup runs only when the close will really happen. A close that was cancelled
            // leaves the views and subscriptions in place for further editing.
            if (!e.Cancel)
            {
                // Unsubscribe from the global Settings event to prevent handlers leaking after dialog closes
                Settings.SettingChanged -= Settings_SettingChanged;
                DocumentContextService.DocumentChanged -= DocumentContextService_DocumentChanged;
                viewManager?.DisposeAllViews();
            }
        }

        /// <summary>
        /// Handle OK button click
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            // btnOK also has DialogResult.OK set in the designer. Setting it here makes the Cancel
            // check in OnFormClosing see OK either way.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Handle Cancel button click
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Setting Cancel makes OnFormClosing skip validation and saving, so unsaved edits are
            // discarded.
            DialogResult = DialogResult.Cancel;
            Close();
        }




        #region Public Methods

        /// <summary>
        /// Programmatically select a view by name
        /// </summary>
        public void SelectView(string viewName)
        {
            // Errors from ShowView, such as an unknown view name, are caught here, so a bad name
            // leaves the dialog unchanged.
            try
            {
                viewManager.ShowView(viewName);

                // Highlight the corresponding navigation element
                var navElement = accNavigation.Elements
                    .SelectMany(e => e.Elements)
                    .FirstOrDefault(e => e.Tag?.ToString() == viewName);

                if (navElement != null)
                {
                    accNavigation.SelectedElement = navElement;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Get the view manager instance
        /// </summary>
        public IViewManager ViewManager => viewManager;

        /// <summary>
        /// Refresh the developer group visibility (e.g. after Konami code or UserDomainName check).
        /// </summary>
        public void RefreshDeveloperGroupVisibility()
        {
            SetDeveloperGroupVisibility();
        }

        /// <summary>
        /// Writes the session flag first, then applies it to the Developer group through
        /// SetDeveloperGroupVisibility.
        /// </summary>
        public void SetDeveloperGroupVisible(bool visible)
        {
            Global.DeveloperSettingsVisibleThisRevitSession = visible;
            SetDeveloperGroupVisibility();
        }

        public bool IsDeveloperGroupVisible()
        {
            return Global.DeveloperSettingsVisibleThisRevitSession;
        }






        /// <summary>
        /// Refresh project group visibility (e.g. when active document changes).
        /// </summary>
        public void RefreshProjectGroupVisibility()
        {
            // Does nothing before navigation is built, because the group lookup then returns null.
            var group = GetProjectSettingsElement();
            if (group != null)
            {
                var hasDoc = DocumentContextService.HasActiveDocument(_commandData);
                group.Visible = hasDoc;
            }
        }

        /// <summary>
        /// Called on each document change. It shows or hides the Project group and reloads
        /// ProjectSettings only while it is the displayed view, so its content matches the new
        /// document.
        /// </summary>
        private void DocumentContextService_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            try
            {
                // Always update project group visibility
                RefreshProjectGroupVisibility();

                // If project view is currently loaded, reload it to reflect new document
                var currentViewName = viewManager?.CurrentView?.ViewName;
                var isCurrentView = currentViewName == "ProjectSettings";

                if (isCurrentView)
                {
                    // A hidden ProjectSettings view is not reloaded here, so it keeps its earlier
                    // data until it is shown again.
                    viewManager.ReloadView("ProjectSettings");
                }

               
            }
            catch (Exception)
            {

            }
        }




        /// <summary>
        /// Receives keys before the focused control because KeyPreview is enabled in
        /// InitializeComponent. The check runs only when the user domain name matches a fixed
        /// value.
        /// </summary>
        private void PluginSettingsForm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                var isUserDomain = Environment.UserDomainName.ToLower() == "exampledomain";
                if (isUserDomain)
                {
                    // Casting KeyData gives the key code, which is uppercase for letter keys, so
                    // the buffer is lower-cased before the fixed substring is searched.
                    _konamiBuffer += (char)e.KeyData;

                    if (_konamiBuffer.ToLower().Contains("xgvevmm"))
                    {
                        var devElement = GetDeveloperSettingsElement();
                        if (devElement != null)
                        {
                            // Sets the session flag as well as showing the group, so later dialog
                            // instances in the same session also show it.
                            Global.DeveloperSettingsVisibleThisRevitSession = true;
                            devElement.Visible = true;
                            Refresh();
                        }
                    }
                }

            }
            catch (Exception)
            {

            }

        }
        #endregion

        private void Settings_SettingChanged(object sender, SettingsChangedEventArgs e)
        {
            try
            {
                // Individual views now handle their own changes via direct listeners
                var propertyName = e.PropertyName;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The base call disposes the form's child controls, including the layout control and the
        /// panel that hosts the views.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The bottom row is 27 pixels high at y 636, and its widths add up as 844 empty, 10 gap,
        /// 70 OK, 10 gap and 70 Cancel, for 1004. Adding the root group's 10-pixel padding on each
        /// side gives the 1024 client width.
        /// </summary>
        private void InitializeComponent()
        {
            accNavigation = new AccordionControl();
            accordionGroupGeneral = new AccordionControlElement();
            accordionItemGeneralSettings = new AccordionControlElement();
            accordionItemOther = new AccordionControlElement();
            layoutControl = new LayoutControl();
            pnlContent = new PanelControl();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            layoutRoot = new LayoutControlGroup();
            layoutItemContent = new LayoutControlItem();
            layoutItemNavigation = new LayoutControlItem();
            emptySpaceBottom = new EmptySpaceItem();
            layoutItemOK = new LayoutControlItem();
            layoutItemCancel = new LayoutControlItem();
            emptySpaceButtons = new EmptySpaceItem();
            emptySpaceBeforeOK = new EmptySpaceItem();
            ((ISupportInitialize)accNavigation).BeginInit();
            ((ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((ISupportInitialize)pnlContent).BeginInit();
            ((ISupportInitialize)layoutRoot).BeginInit();
            ((ISupportInitialize)layoutItemContent).BeginInit();
            ((ISupportInitialize)layoutItemNavigation).BeginInit();
            ((ISupportInitialize)emptySpaceBottom).BeginInit();
            ((ISupportInitialize)layoutItemOK).BeginInit();
            ((ISupportInitialize)layoutItemCancel).BeginInit();
            ((ISupportInitialize)emptySpaceButtons).BeginInit();
            ((ISupportInitialize)emptySpaceBeforeOK).BeginInit();
            SuspendLayout();
            // 
            // accNavigation
            // 
            accNavigation.AllowItemSelection = true;
            accNavigation.Elements.AddRange(new AccordionControlElement[] { accordionGroupGeneral });
            accNavigation.ExpandGroupOnHeaderClick = false;
            accNavigation.ExpandItemOnHeaderClick = false;
            accNavigation.Location = new System.Drawing.Point(12, 12);
            accNavigation.Name = "accNavigation";
            accNavigation.OptionsMinimizing.AllowMinimizeMode = DefaultBoolean.False;
            accNavigation.ScrollBarMode = ScrollBarMode.Fluent;
            accNavigation.ShowGroupExpandButtons = false;
            accNavigation.ShowItemExpandButtons = false;
            accNavigation.Size = new System.Drawing.Size(221, 632);
            accNavigation.StyleController = layoutControl;
            accNavigation.TabIndex = 0;
            accNavigation.ElementClick += OnNavigationElementClick;
            // 
            // accordionGroupGeneral
            // 
            accordionGroupGeneral.Elements.AddRange(new AccordionControlElement[] { accordionItemGeneralSettings, accordionItemOther });
            accordionGroupGeneral.Expanded = true;
            accordionGroupGeneral.Name = "accordionGroupGeneral";
            accordionGroupGeneral.Text = "General";
            // 
            // accordionItemGeneralSettings
            // 
            accordionItemGeneralSettings.Name = "accordionItemGeneralSettings";
            accordionItemGeneralSettings.Style = ElementStyle.Item;
            accordionItemGeneralSettings.Text = "GeneralSettings";
            // 
            // accordionItemOther
            // 
            accordionItemOther.Name = "accordionItemOther";
            accordionItemOther.Style = ElementStyle.Item;
            accordionItemOther.Text = "Other";
            // 
            // layoutControl
            // 
            layoutControl.Controls.Add(pnlContent);
            layoutControl.Controls.Add(accNavigation);
            layoutControl.Controls.Add(btnOK);
            layoutControl.Controls.Add(btnCancel);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(3955, 455, 650, 400);
            layoutControl.Root = layoutRoot;
            layoutControl.Size = new System.Drawing.Size(1024, 683);
            layoutControl.TabIndex = 2;
            // 
            // pnlContent
            // 
            pnlContent.Location = new System.Drawing.Point(237, 12);
            pnlContent.Name = "pnlContent";
            pnlContent.Size = new System.Drawing.Size(775, 632);
            pnlContent.TabIndex = 1;
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(866, 648);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(66, 23);
            btnOK.StyleController = layoutControl;
            btnOK.TabIndex = 5;
            btnOK.Text = "OK";
            btnOK.Click += BtnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(946, 648);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(66, 23);
            btnCancel.StyleController = layoutControl;
            btnCancel.TabIndex = 6;
            btnCancel.Text = "Cancel";
            btnCancel.Click += BtnCancel_Click;
            // 
            // layoutRoot
            // 
            layoutRoot.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutRoot.GroupBordersVisible = false;
            layoutRoot.Items.AddRange(new BaseLayoutItem[] { layoutItemContent, layoutItemNavigation, emptySpaceBottom, layoutItemOK, layoutItemCancel, emptySpaceButtons, emptySpaceBeforeOK });
            layoutRoot.Name = "Root";
            layoutRoot.Size = new System.Drawing.Size(1024, 683);
            layoutRoot.TextVisible = false;
            // 
            // layoutItemContent
            // 
            layoutItemContent.Control = pnlContent;
            layoutItemContent.Location = new System.Drawing.Point(225, 0);
            layoutItemContent.Name = "layoutItemContent";
            layoutItemContent.Size = new System.Drawing.Size(779, 636);
            layoutItemContent.TextVisible = false;
            // 
            // layoutItemNavigation
            // 
            layoutItemNavigation.Control = accNavigation;
            layoutItemNavigation.Location = new System.Drawing.Point(0, 0);
            layoutItemNavigation.Name = "layoutItemNavigation";
            layoutItemNavigation.Size = new System.Drawing.Size(225, 636);
            layoutItemNavigation.TextVisible = false;
            // 
            // emptySpaceBottom
            // 
            emptySpaceBottom.Location = new System.Drawing.Point(0, 636);
            emptySpaceBottom.Name = "emptySpaceBottom";
            emptySpaceBottom.Size = new System.Drawing.Size(844, 27);
            // 
            // layoutItemOK
            // 
            layoutItemOK.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25f);
            layoutItemOK.AppearanceItemCaption.Options.UseFont = true;
            layoutItemOK.Control = btnOK;
            layoutItemOK.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutItemOK.CustomizationFormText = "layoutItemOK";
            layoutItemOK.Location = new System.Drawing.Point(854, 636);
            layoutItemOK.MaxSize = new System.Drawing.Size(70, 27);
            layoutItemOK.MinSize = new System.Drawing.Size(70, 27);
            layoutItemOK.Name = "layoutItemOK";
            layoutItemOK.Size = new System.Drawing.Size(70, 27);
            layoutItemOK.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutItemOK.TextLocation = Locations.Left;
            layoutItemOK.TextVisible = false;
            // 
            // layoutItemCancel
            // 
            layoutItemCancel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25f);
            layoutItemCancel.AppearanceItemCaption.Options.UseFont = true;
            layoutItemCancel.Control = btnCancel;
            layoutItemCancel.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutItemCancel.CustomizationFormText = "layoutItemCancel";
            layoutItemCancel.Location = new System.Drawing.Point(934, 636);
            layoutItemCancel.MaxSize = new System.Drawing.Size(70, 27);
            layoutItemCancel.MinSize = new System.Drawing.Size(70, 27);
            layoutItemCancel.Name = "layoutItemCancel";
            layoutItemCancel.Size = new System.Drawing.Size(70, 27);
            layoutItemCancel.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutItemCancel.TextLocation = Locations.Left;
            layoutItemCancel.TextVisible = false;
            // 
            // emptySpaceButtons
            // 
            emptySpaceButtons.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25f);
            emptySpaceButtons.AppearanceItemCaption.Options.UseFont = true;
            emptySpaceButtons.CustomizationFormText = "emptySpaceBottom";
            emptySpaceButtons.Location = new System.Drawing.Point(924, 636);
            emptySpaceButtons.MaxSize = new System.Drawing.Size(10, 27);
            emptySpaceButtons.MinSize = new System.Drawing.Size(10, 27);
            emptySpaceButtons.Name = "emptySpaceButtons";
            emptySpaceButtons.Size = new System.Drawing.Size(10, 27);
            emptySpaceButtons.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceButtons.Text = "emptySpaceBottom";
            // 
            // emptySpaceBeforeOK
            // 
            emptySpaceBeforeOK.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25f);
            emptySpaceBeforeOK.AppearanceItemCaption.Options.UseFont = true;
            emptySpaceBeforeOK.CustomizationFormText = "emptySpaceButtons";
            emptySpaceBeforeOK.Location = new System.Drawing.Point(844, 636);
            emptySpaceBeforeOK.Name = "emptySpaceBeforeOK";
            emptySpaceBeforeOK.Size = new System.Drawing.Size(10, 27);
            emptySpaceBeforeOK.Text = "emptySpaceButtons";
            // 
            // PluginSettingsForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1024, 683);
            Controls.Add(layoutControl);
            IconOptions.Image = Resources.General_Settings_32x32_yellow;
            KeyPreview = true;
            Name = "PluginSettingsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Plugin Settings";
            FormClosing += OnFormClosing;
            KeyDown += PluginSettingsForm_KeyDown;
            ((ISupportInitialize)accNavigation).EndInit();
            ((ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((ISupportInitialize)pnlContent).EndInit();
            ((ISupportInitialize)layoutRoot).EndInit();
            ((ISupportInitialize)layoutItemContent).EndInit();
            ((ISupportInitialize)layoutItemNavigation).EndInit();
            ((ISupportInitialize)emptySpaceBottom).EndInit();
            ((ISupportInitialize)layoutItemOK).EndInit();
            ((ISupportInitialize)layoutItemCancel).EndInit();
            ((ISupportInitialize)emptySpaceButtons).EndInit();
            ((ISupportInitialize)emptySpaceBeforeOK).EndInit();
            ResumeLayout(false);
        }
    }
}
