using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Views.Base;

namespace PelteDex.PluginSettings.Views
{
    /// <summary>
    /// The 3D view page of the settings form (written from its caller PluginSettingsForm; no copy
    /// was in the repo): whether the cameras' fields of view are cut in 3D views, the setting
    /// PelteDex.RenraBex.Settings.CutFOVin3dView that the field-of-view drawing reads (the older
    /// xtraFormSettings edited the same value).
    /// </summary>
    public class ThreeDViewSettingsView : UserControl, ISettingView
    {
        private readonly ISettingsStorageService _storageService;
        private readonly ExternalCommandData _commandData;
        private bool _savedValue;
        private bool _loading;

        private LabelControl lblTitle;
        private CheckEdit chkCutFovIn3dView;

        public ThreeDViewSettingsView(ISettingsStorageService storageService, ExternalCommandData commandData = null)
        {
            _storageService = storageService;
            _commandData = commandData;
            InitializeComponent();
            chkCutFovIn3dView.CheckedChanged += OnCutFovCheckedChanged;
            LoadSettings();
        }

        public event EventHandler SettingsChanged;

        public event EventHandler ValidationStateChanged;

        public string ViewName => "ThreeDViewSettings";

        public string ViewDisplayName => "3D View";

        public UserControl ViewControl => this;

        public bool HasUnsavedChanges => chkCutFovIn3dView.Checked != _savedValue;

        public void LoadSettings()
        {
            _loading = true;
            try
            {
                PelteDex.RenraBex.Settings.Load();
                _savedValue = PelteDex.RenraBex.Settings.CutFOVin3dView;
                chkCutFovIn3dView.Checked = _savedValue;
            }
            finally
            {
                _loading = false;
            }
        }

        public void SaveSettings()
        {
            PelteDex.RenraBex.Settings.CutFOVin3dView = chkCutFovIn3dView.Checked;
            PelteDex.RenraBex.Settings.Save();
            _savedValue = chkCutFovIn3dView.Checked;
        }

        /// <summary>
        /// Unticks the box; nothing is stored until SaveSettings.
        /// </summary>
        public void ResetSettings()
        {
            chkCutFovIn3dView.Checked = false;
        }

        public bool ValidateSettings()
        {
            return ValidateSettings(out _);
        }

        /// <summary>
        /// A yes/no setting is always valid.
        /// </summary>
        public bool ValidateSettings(out string validationMessage)
        {
            validationMessage = string.Empty;
            return true;
        }

        private void OnCutFovCheckedChanged(object sender, EventArgs e)
        {
            if (!_loading)
                SettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new LabelControl();
            this.chkCutFovIn3dView = new CheckEdit();
            this.SuspendLayout();
            // lblTitle
            this.lblTitle.Location = new System.Drawing.Point(16, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "3D View";
            // chkCutFovIn3dView
            this.chkCutFovIn3dView.Location = new System.Drawing.Point(16, 48);
            this.chkCutFovIn3dView.Name = "chkCutFovIn3dView";
            this.chkCutFovIn3dView.Properties.Caption = "Cut the fields of view in 3D views";
            this.chkCutFovIn3dView.Size = new System.Drawing.Size(400, 20);
            // ThreeDViewSettingsView
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.chkCutFovIn3dView);
            this.Name = "ThreeDViewSettingsView";
            this.Size = new System.Drawing.Size(775, 632);
            this.ResumeLayout(false);
        }
    }
}
