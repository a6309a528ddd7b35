/*
 * Holds a settings page with two map import and export check boxes, which the layout keeps hidden,
 * plus a visible reset button and its info label. The constructor builds the controls, creates the
 * settings model and a SettingViewHelper, hooks the check box events and clears both boxes. Each
 * check box change copies both values into the model and into the static Settings, unless
 * _isLoading is set. Load, save, reset and validate go through the helper, which calls back into
 * this view to move values between UI and model. The reset button deletes the stored settings for
 * the active document and then reloads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Models;
using PelteDex.PluginSettings.Views.Base;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace PelteDex.PluginSettings.Views;

/// <summary>
/// Site Designer Settings view implementing the new settings architecture.
/// Contains Site Designer ASDs import/export settings.
/// </summary>
public partial class SiteDesignerSettingsView : UserControl, ISettingView
{
    /// <summary>
    /// Created once in the constructor from the storage service and command data.
    /// UpdateSettingsFromUI writes to it, and the reset handler reads CommandData from it.
    /// </summary>
    private readonly SiteDesignerSettings _settingsModel;
    private SettingViewHelper? _viewHelper;
    /// <summary>
    /// While true, both CheckedChanged handlers skip UpdateSettingsFromUI, so values set in code
    /// are not pushed back into the model.
    /// </summary>
    private bool _isLoading;

    private IContainer? components = null;
    private LayoutControl layoutControl;
    private CheckEdit exportMapsCheckEdit;
    private CheckEdit importMapsCheckEdit;
    private LayoutControlGroup layoutControlGroupRoot;
    private LayoutControlItem exportMapsLayoutItem;
    private LayoutControlItem importMapsLayoutItem;
    private EmptySpaceItem bottomEmptySpace;
    private SimpleButton resetButton;
    private LayoutControlItem resetButtonLayoutItem;
    private EmptySpaceItem buttonRightEmptySpace;
    private EmptySpaceItem separatorEmptySpace;
    private LabelControl resetInfoLabel;
    private LayoutControlItem resetInfoLabelLayoutItem;

    /// <summary>
    /// Initializes a new instance of the SiteDesignerSettingsView
    /// </summary>
    /// <param name="storageService">Storage service for settings persistence</param>
    /// <param name="commandData">Optional command data for external command access</param>
    public SiteDesignerSettingsView(ISettingsStorageService storageService, Autodesk.Revit.UI.ExternalCommandData? commandData = null)
    {
        // Must run first: the check boxes that InitializeControls and LoadUIToDefault touch are
        // only created here.
        InitializeComponent();

        // Initialize the settings model
        _settingsModel = new SiteDesignerSettings(storageService, commandData);

        // Initialize the view helper
        _viewHelper = new SettingViewHelper(this, _settingsModel);
        _viewHelper.SettingsChanged += OnHelperSettingsChanged;
        // Re-raises the helper's validation event from this view, keeping the helper as sender.
        _viewHelper.ValidationStateChanged += (s, e) => ValidationStateChanged?.Invoke(s, e);

        // Handlers are attached before LoadUIToDefault runs, so clearing the boxes goes through
        // the same change path as user input.
        InitializeControls();

        // Reset UI controls to their default state
        LoadUIToDefault();
    }

    /// <summary>
    /// Gets the name of this settings view for identification
    /// </summary>
    public string ViewName => "SiteDesignerSettingsView";

    /// <summary>
    /// Gets the display name of this settings view
    /// </summary>
    public string ViewDisplayName => "Site Designer";

    /// <summary>
    /// Gets the WinForms UserControl for this view
    /// </summary>
    public UserControl ViewControl => this;

    /// <summary>
    /// Gets a value indicating whether this view has unsaved changes
    /// </summary>
    public bool HasUnsavedChanges => _viewHelper?.HasUnsavedChanges ?? false;

    /// <summary>
    /// Event raised when settings have changed
    /// </summary>
    public event EventHandler? SettingsChanged;

    /// <summary>
    /// Event raised when the view's validation state changes
    /// </summary>
    public event EventHandler? ValidationStateChanged;

    /// <summary>
    /// Sets up event handlers for the UI controls
    /// </summary>
    private void InitializeControls()
    {
        // Setup event handlers for settings changes
        exportMapsCheckEdit.CheckedChanged += OnCheckedChanged;
        // Inline handler with the same _isLoading guard as OnCheckedChanged.
        importMapsCheckEdit.CheckedChanged += (s, e) =>
        {
            if (!_isLoading) UpdateSettingsFromUI();
        };
    }

    /// <summary>
    /// Loads UI controls to default state
    /// </summary>
    private void LoadUIToDefault()
    {
        exportMapsCheckEdit.Checked = false;
        importMapsCheckEdit.Checked = false;
    }

    /// <summary>
    /// Loads settings from the settings file
    /// </summary>
    public void LoadSettings()
    {
        _settingsModel.Load();
        // The model is loaded from storage first, so the helper's UI refresh callback sees the
        // stored values.
        _viewHelper?.LoadSettings(UpdateUIFromSettings);
    }

    /// <summary>
    /// Saves current settings to the settings file
    /// </summary>
    public void SaveSettings()
    {
        // The helper gets ValidateAndProcessSelection and UpdateSettingsFromUI as callbacks. The
        // model is written to storage after the helper call returns.
        _viewHelper?.SaveSettings(
            validateSettings: ValidateAndProcessSelection,
            updateSettings: UpdateSettingsFromUI
        );

        _settingsModel.Save();
    }

    /// <summary>
    /// Resets settings to their default values
    /// </summary>
    public void ResetSettings()
    {
        _viewHelper?.ResetSettings(UpdateUIFromSettings);
    }

    /// <summary>
    /// Validates current settings
    /// </summary>
    /// <returns>True if settings are valid, false otherwise</returns>
    public bool ValidateSettings()
    {
        // UpdateSettingsFromUI is handed to the helper so the current check box states reach the
        // model before it is checked.
        bool isValid = _viewHelper!.ValidateSettings(UpdateSettingsFromUI);

        return isValid;
    }

    /// <summary>
    /// Validates current settings and returns validation message if invalid
    /// </summary>
    /// <param name="validationMessage">Validation message if settings are invalid</param>
    /// <returns>True if settings are valid, false otherwise</returns>
    public bool ValidateSettings(out string? validationMessage)
    {
        return _viewHelper!.ValidateSettings(UpdateSettingsFromUI, out validationMessage);
    }

    /// <summary>
    /// Updates settings model from UI controls
    /// </summary>
    private void UpdateSettingsFromUI()
    {
        // Guard for a model that is not yet assigned.
        if (_settingsModel == null) return;

        _settingsModel.SDAsdsExportMaps = exportMapsCheckEdit.Checked;
        _settingsModel.SDAsdsImportMaps = importMapsCheckEdit.Checked;

        // The same two flags are mirrored into the static Settings, so code reading Settings sees
        // the UI state as well as the model.
        Settings.SDAsdsExportMaps = exportMapsCheckEdit.Checked;
        Settings.SDAsdsImportMaps = importMapsCheckEdit.Checked;
    }

    /// <summary>
    /// Dispose resources
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The helper is disposed before the designer components and then the base control.
            _viewHelper?.Dispose();
            components?.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Event Handlers

    private void OnResetButtonClick(object? sender, EventArgs e)
    {
        DialogResult result = XtraMessageBox.Show(ToolTipTexts.RESETFROM_BOX_TEXT, ToolTipTexts.DELETECURRENT_BOX_TITLE,
            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

        if (result == DialogResult.Yes)
        {
            try
            {
                // Without command data there is no application to take the active document from,
                // so an error box is shown instead.
                if (_settingsModel.CommandData != null)
                {
                    var doc = _settingsModel.CommandData.Application.ActiveUIDocument;
                    SettingsLoader.DeleteAllFilesInDirectory(doc);

                    XtraMessageBox.Show(ToolTipTexts.SAMRESETFROM_SUCCESS_TEXT, ToolTipTexts.SAMRESETFROM_SUCCESS_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // A non-null result from DeleteExistingSettings brings up an extra warning
                    // box. LoadSettings then reloads the page in either case.
                    if (SettingsLoader.DeleteExistingSettings(doc) != null)
                    {
                        XtraMessageBox.Show(ToolTipTexts.SAMRESETFROM_DATASUCCESS_TEXT, ToolTipTexts.SAMRESETFROM_DATASUCCESS_TEXT,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    LoadSettings();
                }
                else
                {
                    XtraMessageBox.Show(ToolTipTexts.SAMRESETFROM_DATAERR_TEXT, ToolTipTexts.SAMRESETFROM_ERROR_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the deletion or reload is caught here, and its message is
                // appended to the error text.
                XtraMessageBox.Show(ToolTipTexts.RESETFROM_SETTINGERR_TEXT + ex.Message,
                    ToolTipTexts.SAMRESETFROM_ERROR_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    // ===== EVENT HANDLERS =====

    private void OnHelperSettingsChanged(object? sender, EventArgs e)
    {
        SettingsChanged?.Invoke(sender, e);
    }

    private void OnCheckedChanged(object? sender, EventArgs e)
    {
        if (_isLoading) return;
        UpdateSettingsFromUI();
    }

    /// <summary>
    /// Validates the current settings before saving
    /// </summary>
    private bool ValidateAndProcessSelection()
    {
        // Used as the validateSettings callback in SaveSettings. It goes through the public
        // ValidateSettings, which pushes UI values into the model again.
        return ValidateSettings();
    }
    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Builds the layout: the root group stacks items vertically at y 0, 24, 48, 66, 96 and 122.
    /// The two check box items and the separator are set to LayoutVisibility.Never, so only the
    /// info label, the reset button with its right filler, and the bottom filler show.
    /// </summary>
    private void InitializeComponent()
    {
        SuperToolTip resetButtonSuperTip = new SuperToolTip();
        SuperToolTip exportMapsSuperTip;
        SuperToolTip importMapsSuperTip;
        ToolTipTitleItem resetButtonTipTitle = new ToolTipTitleItem();
        ToolTipItem resetButtonTipItem = new ToolTipItem();
        exportMapsSuperTip = new SuperToolTip();
        ToolTipTitleItem exportMapsTipTitle = new ToolTipTitleItem();
        ToolTipItem exportMapsTipItem = new ToolTipItem();
        importMapsSuperTip = new SuperToolTip();
        ToolTipTitleItem importMapsTipTitle = new ToolTipTitleItem();
        ToolTipItem importMapsTipItem = new ToolTipItem();
        layoutControl = new LayoutControl();
        resetButton = new SimpleButton();
        exportMapsCheckEdit = new CheckEdit();
        importMapsCheckEdit = new CheckEdit();
        layoutControlGroupRoot = new LayoutControlGroup();
        exportMapsLayoutItem = new LayoutControlItem();
        importMapsLayoutItem = new LayoutControlItem();
        bottomEmptySpace = new EmptySpaceItem();
        resetButtonLayoutItem = new LayoutControlItem();
        buttonRightEmptySpace = new EmptySpaceItem();
        separatorEmptySpace = new EmptySpaceItem();
        resetInfoLabel = new LabelControl();
        resetInfoLabelLayoutItem = new LayoutControlItem();
        ((ISupportInitialize)layoutControl).BeginInit();
        layoutControl.SuspendLayout();
        ((ISupportInitialize)exportMapsCheckEdit.Properties).BeginInit();
        ((ISupportInitialize)importMapsCheckEdit.Properties).BeginInit();
        ((ISupportInitialize)layoutControlGroupRoot).BeginInit();
        ((ISupportInitialize)exportMapsLayoutItem).BeginInit();
        ((ISupportInitialize)importMapsLayoutItem).BeginInit();
        ((ISupportInitialize)bottomEmptySpace).BeginInit();
        ((ISupportInitialize)resetButtonLayoutItem).BeginInit();
        ((ISupportInitialize)buttonRightEmptySpace).BeginInit();
        ((ISupportInitialize)separatorEmptySpace).BeginInit();
        ((ISupportInitialize)resetInfoLabelLayoutItem).BeginInit();
        SuspendLayout();
        // 
        // layoutControl
        // 
        layoutControl.AllowCustomization = false;
        layoutControl.Controls.Add(resetInfoLabel);
        layoutControl.Controls.Add(resetButton);
        layoutControl.Controls.Add(exportMapsCheckEdit);
        layoutControl.Controls.Add(importMapsCheckEdit);
        layoutControl.Dock = DockStyle.Fill;
        layoutControl.Location = new Point(0, 0);
        layoutControl.Margin = new Padding(4, 3, 4, 3);
        layoutControl.Name = StringLookup.Get(996066348);
        layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1259, 313, 650, 400);
        layoutControl.Root = layoutControlGroupRoot;
        layoutControl.Size = new Size(467, 346);
        layoutControl.TabIndex = 0;
        layoutControl.Text = StringLookup.Get(996066348);
        // 
        // resetButton
        // 
        resetButton.Location = new Point(12, 108);
        resetButton.Name = StringLookup.Get(995939664);
        resetButton.Size = new Size(219, 22);
        resetButton.StyleController = layoutControl;
        resetButtonTipTitle.Text = StringLookup.Get(995939699);
        resetButtonTipItem.Text = StringLookup.Get(995939606);
        resetButtonSuperTip.Items.Add(resetButtonTipTitle);
        resetButtonSuperTip.Items.Add(resetButtonTipItem);
        resetButton.SuperTip = resetButtonSuperTip;
        resetButton.TabIndex = 7;
        resetButton.Text = StringLookup.Get(995939699);
        resetButton.Click += OnResetButtonClick;
        // 
        // exportMapsCheckEdit
        // 
        exportMapsCheckEdit.Location = new Point(12, 12);
        exportMapsCheckEdit.Margin = new Padding(4, 3, 4, 3);
        exportMapsCheckEdit.Name = StringLookup.Get(995939644);
        exportMapsCheckEdit.Properties.Caption = StringLookup.Get(995945180);
        exportMapsCheckEdit.Size = new Size(443, 20);
        exportMapsCheckEdit.StyleController = layoutControl;
        exportMapsTipTitle.Text = StringLookup.Get(995945100);
        exportMapsTipItem.Text = StringLookup.Get(995945143);
        exportMapsSuperTip.Items.Add(exportMapsTipTitle);
        exportMapsSuperTip.Items.Add(exportMapsTipItem);
        exportMapsCheckEdit.SuperTip = exportMapsSuperTip;
        exportMapsCheckEdit.TabIndex = 5;
        exportMapsCheckEdit.ToolTip = ToolTipTexts.SDEXPORTMAPS_TP;
        // 
        // importMapsCheckEdit
        // 
        importMapsCheckEdit.Location = new Point(12, 36);
        importMapsCheckEdit.Margin = new Padding(4, 3, 4, 3);
        importMapsCheckEdit.Name = StringLookup.Get(995945444);
        importMapsCheckEdit.Properties.Caption = StringLookup.Get(995945348);
        importMapsCheckEdit.Size = new Size(443, 20);
        importMapsCheckEdit.StyleController = layoutControl;
        importMapsTipTitle.Text = StringLookup.Get(995945399);
        importMapsTipItem.Text = StringLookup.Get(995945310);
        importMapsSuperTip.Items.Add(importMapsTipTitle);
        importMapsSuperTip.Items.Add(importMapsTipItem);
        importMapsCheckEdit.SuperTip = importMapsSuperTip;
        importMapsCheckEdit.TabIndex = 6;
        importMapsCheckEdit.ToolTip = ToolTipTexts.SDEXPORTIMPORTASDS_TP;
        // 
        // layoutControlGroupRoot
        // 
        layoutControlGroupRoot.EnableIndentsWithoutBorders = DefaultBoolean.True;
        layoutControlGroupRoot.GroupBordersVisible = false;
        layoutControlGroupRoot.Items.AddRange(new BaseLayoutItem[]
        {
            exportMapsLayoutItem, importMapsLayoutItem, bottomEmptySpace, resetButtonLayoutItem,
            buttonRightEmptySpace, separatorEmptySpace, resetInfoLabelLayoutItem
        });
        layoutControlGroupRoot.Name = StringLookup.Get(996066650);
        layoutControlGroupRoot.Size = new Size(467, 346);
        layoutControlGroupRoot.TextVisible = false;
        // 
        // exportMapsLayoutItem
        // 
        exportMapsLayoutItem.Control = exportMapsCheckEdit;
        exportMapsLayoutItem.Location = new Point(0, 0);
        exportMapsLayoutItem.Name = StringLookup.Get(995944599);
        exportMapsLayoutItem.Size = new Size(447, 24);
        exportMapsLayoutItem.TextSize = new Size(0, 0);
        exportMapsLayoutItem.TextVisible = false;
        exportMapsLayoutItem.Visibility = LayoutVisibility.Never;
        // 
        // importMapsLayoutItem
        // 
        importMapsLayoutItem.Control = importMapsCheckEdit;
        importMapsLayoutItem.Location = new Point(0, 24);
        importMapsLayoutItem.Name = StringLookup.Get(995944625);
        importMapsLayoutItem.Size = new Size(447, 24);
        importMapsLayoutItem.TextSize = new Size(0, 0);
        importMapsLayoutItem.TextVisible = false;
        importMapsLayoutItem.Visibility = LayoutVisibility.Never;
        // 
        // bottomEmptySpace
        // 
        bottomEmptySpace.AllowHotTrack = false;
        bottomEmptySpace.Location = new Point(0, 122);
        bottomEmptySpace.Name = StringLookup.Get(996066604);
        bottomEmptySpace.Size = new Size(447, 204);
        bottomEmptySpace.TextSize = new Size(0, 0);
        // 
        // resetButtonLayoutItem
        // 
        resetButtonLayoutItem.Control = resetButton;
        resetButtonLayoutItem.Location = new Point(0, 96);
        resetButtonLayoutItem.Name = StringLookup.Get(996066674);
        resetButtonLayoutItem.Size = new Size(223, 26);
        resetButtonLayoutItem.TextSize = new Size(0, 0);
        resetButtonLayoutItem.TextVisible = false;
        // 
        // buttonRightEmptySpace
        // 
        buttonRightEmptySpace.AllowHotTrack = false;
        buttonRightEmptySpace.Location = new Point(223, 96);
        buttonRightEmptySpace.Name = StringLookup.Get(996066618);
        buttonRightEmptySpace.Size = new Size(224, 26);
        buttonRightEmptySpace.TextSize = new Size(0, 0);
        // 
        // separatorEmptySpace
        // 
        separatorEmptySpace.AllowHotTrack = false;
        separatorEmptySpace.Location = new Point(0, 48);
        separatorEmptySpace.Name = StringLookup.Get(996072144);
        separatorEmptySpace.Size = new Size(447, 18);
        separatorEmptySpace.TextSize = new Size(0, 0);
        separatorEmptySpace.Visibility = LayoutVisibility.Never;
        // 
        // resetInfoLabel
        // 
        resetInfoLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
        resetInfoLabel.Location = new Point(12, 78);
        resetInfoLabel.Name = StringLookup.Get(996072289);
        resetInfoLabel.Size = new Size(443, 26);
        resetInfoLabel.StyleController = layoutControl;
        resetInfoLabel.TabIndex = 8;
        resetInfoLabel.Text = StringLookup.Get(995944531);
        // 
        // resetInfoLabelLayoutItem
        // 
        resetInfoLabelLayoutItem.Control = resetInfoLabel;
        resetInfoLabelLayoutItem.Location = new Point(0, 66);
        resetInfoLabelLayoutItem.Name = StringLookup.Get(996066581);
        resetInfoLabelLayoutItem.Size = new Size(447, 30);
        resetInfoLabelLayoutItem.TextSize = new Size(0, 0);
        resetInfoLabelLayoutItem.TextVisible = false;
        // 
        // SiteDesignerSettingsView
        // 
        AutoScaleDimensions = new SizeF(7f, 15f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(layoutControl);
        Margin = new Padding(4, 3, 4, 3);
        Name = StringLookup.Get(995944938);
        Size = new Size(467, 346);
        ((ISupportInitialize)layoutControl).EndInit();
        layoutControl.ResumeLayout(false);
        ((ISupportInitialize)exportMapsCheckEdit.Properties).EndInit();
        ((ISupportInitialize)importMapsCheckEdit.Properties).EndInit();
        ((ISupportInitialize)layoutControlGroupRoot).EndInit();
        ((ISupportInitialize)exportMapsLayoutItem).EndInit();
        ((ISupportInitialize)importMapsLayoutItem).EndInit();
        ((ISupportInitialize)bottomEmptySpace).EndInit();
        ((ISupportInitialize)resetButtonLayoutItem).EndInit();
        ((ISupportInitialize)buttonRightEmptySpace).EndInit();
        ((ISupportInitialize)separatorEmptySpace).EndInit();
        ((ISupportInitialize)resetInfoLabelLayoutItem).EndInit();
        ResumeLayout(false);
    }

    #endregion
}
