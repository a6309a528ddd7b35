/*
 * Shows a read-only "About" page for the settings window: a bold version label, a read-only
 * rich-text box filled from ABOUT.rtf next to the assembly, and a print button. The constructor
 * builds the DevExpress layout first and then fills it through InitializeView. The ISettingView
 * members do nothing, because nothing on this page can be edited. ResetSettings only refreshes
 * what is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Autodesk.Revit.UI;

using PelteDex.PluginSettings.Core.Services;
using PelteDex.PluginSettings.Views.Base;

namespace PelteDex.PluginSettings.Views
{
    /// <summary>
    /// 제품 정보 - DevExpress 버전
    /// </summary>
    public class AboutSettingsView : UserControl, ISettingView
    {
        private readonly ExternalCommandData _commandData;

        private IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupRoot;
        private DevExpress.XtraEditors.LabelControl versionLabelControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemVersion;
        private DevExpress.XtraRichEdit.RichEditControl txtRichEditValue;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRichEdit;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPrint;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;

        public AboutSettingsView(ISettingsStorageService storageService, ExternalCommandData commandData)
        {
            // InitializeComponent must run first, since InitializeView writes to
            // versionLabelControl and txtRichEditValue, which are null until then.
            InitializeComponent();
            _commandData = commandData; // 저장
            InitializeView();
        }

        // UI 정보 초기화
        private void InitializeView()
        {
            // Both helpers catch most of their own errors, so this catch mainly covers the
            // capability and view assignments in SetupRichEditSettings that sit outside its try
            // block.
            try
            {
                SetupProductInfo();     //제품 정보 설정
                SetupRichEditSettings(); //RTF
            }
            catch (Exception)
            {
                versionLabelControl.Text = "정보를 불러오는 중 오류가 발생했습니다.";
                txtRichEditValue.Text = "설정을 초기화하는 중 오류가 발생했습니다.";
            }
        }

        /// <summary>
        /// 제품 정보 설정
        /// </summary>
        private void SetupProductInfo()
        {
            try
            {
                //외부 어셈블리/dll 파일 버전을 가져온다.
                var addInVersion = Assembly.GetExecutingAssembly().GetName().Version;
                var normalizedVersion = UpdateChecker.NormalizeVersion(addInVersion);

                // A product code found by FindInstalledProductCode wins; only when it returns null
                // is the normalized assembly version shown.
                string version = UpdateChecker.FindInstalledProductCode() ?? normalizedVersion.ToString();

                // The second line prints addInVersion, the raw assembly version, not the
                // normalized one used above.
                versionLabelControl.Text = $"PelteDex Version: {version}\nRevit Version: {addInVersion}";
            }
            catch (Exception)
            {
                versionLabelControl.Text = "정보를 불러오는 중 오류가 발생했습니다.";
            }
        }

        /// <summary>
        /// RichEditControl 설정
        /// </summary>
        private void SetupRichEditSettings()
        {
            // DevExpress RichEdit 설정
            txtRichEditValue.Options.DocumentCapabilities.CharacterFormatting = DevExpress.XtraRichEdit.DocumentCapability.Enabled;
            // InitializeComponent set these four capabilities to Disabled; they are switched on
            // before LoadDocument so the RTF's formatting, sections and tables are kept.
            txtRichEditValue.Options.DocumentCapabilities.ParagraphFormatting = DevExpress.XtraRichEdit.DocumentCapability.Enabled;
            txtRichEditValue.Options.DocumentCapabilities.Sections = DevExpress.XtraRichEdit.DocumentCapability.Enabled;
            txtRichEditValue.Options.DocumentCapabilities.Tables = DevExpress.XtraRichEdit.DocumentCapability.Enabled;

            // RTF 파일 경로
            try
            {
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The directory name normally lacks a trailing separator, so one is added:
                // "X:\dir" becomes "X:\dir\ABOUT.rtf".
                if (!path.EndsWith("\\")) path += "\\";
                string rtfFileName = path + "ABOUT.rtf";
                var rtfFileInfo = new FileInfo(rtfFileName);

                // A missing file shows a message in the editor instead of throwing.
                if (rtfFileInfo.Exists)
                {
                    txtRichEditValue.LoadDocument(rtfFileInfo.FullName);
                    // Convert older files to the Word 2013 format document on load
                    txtRichEditValue.Document.CompatibilitySettings.CompatibilityMode = DevExpress.XtraRichEdit.API.Native.CompatibilityMode.Word2013;
                }
                else
                {
                    txtRichEditValue.Text = "정보를 불러오는 중 오류가 발생했습니다 (ABOUT.rtf 파일을 확인하세요).";
                }
            }
            catch (Exception)
            {
                txtRichEditValue.Text = "정보를 불러오는 중 오류가 발생했습니다.";
            }

            // View 설정
            txtRichEditValue.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.PrintLayout;
            // The editor was created in Simple view; after the switch to PrintLayout the rulers
            // are hidden so only the page shows.
            txtRichEditValue.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            txtRichEditValue.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            // Keeps the document's own colors instead of recoloring them to the active skin.
            txtRichEditValue.ActiveView.AdjustColorsToSkins = false;

            // Print 버튼 활성화 재설정
            btnPrint.Enabled = txtRichEditValue.IsPrintingAvailable;
        }

        /// <summary>
        /// 문서 인쇄
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // The button was enabled from this same flag during setup, but the flag is read
                // again here at click time.
                if (txtRichEditValue.IsPrintingAvailable)
                {
                    txtRichEditValue.ShowPrintDialog();
                }
                else
                {
                    MessageBox.Show(this, "인쇄 기능을 사용할 수 없습니다.", "인쇄", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "인쇄 중 오류가 발생했습니다: " + ex.Message, "오류", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region ISettingView 구현

        public string ViewName => "About";
        public string ViewDisplayName => "정보";
        public UserControl ViewControl => this;

        /// <summary>
        /// Neither event is raised anywhere in this class.
        /// </summary>
        public event EventHandler SettingsChanged;
        public event EventHandler ValidationStateChanged;

        /// <summary>
        /// This view never reports unsaved changes, so SaveSettings has nothing to do.
        /// </summary>
        public bool HasUnsavedChanges => false; // 변경사항 ⇒ 읽기 전용이므로

        public void LoadSettings()
        {
            // AboutSettingsView는 읽기 전용이므로 아무것도 하지 않음
        }

        public void SaveSettings()
        {
            // AboutSettingsView는 저장할 설정이 없음
        }

        /// <summary>
        /// Reruns InitializeView, which re-reads the version and reloads ABOUT.rtf.
        /// </summary>
        public void ResetSettings()
        {
            // AboutSettingsView는 리셋할 설정이 없음
            InitializeView(); // UI 정보만 새로고침
        }

        public bool ValidateSettings()
        {
            // 언제나 유효함
            return true;
        }

        /// <summary>
        /// There are no inputs to check, so the result is always true with an empty message.
        /// </summary>
        public bool ValidateSettings(out string validationMessage)
        {
            validationMessage = string.Empty;
            return true;
        }

        #endregion

        #region 구성 요소

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // InitializeComponent never assigns components, so it stays null and the
                // null-conditional call skips it.
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Items are stacked top to bottom: version label at y 0–88, rich edit at 88–552, and the
        /// print button at 552 with empty space to its right. BeginInit/SuspendLayout and
        /// EndInit/ResumeLayout bracket the setup so layout runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            btnPrint = new DevExpress.XtraEditors.SimpleButton();
            txtRichEditValue = new DevExpress.XtraRichEdit.RichEditControl();
            versionLabelControl = new DevExpress.XtraEditors.LabelControl();
            layoutControlGroupRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutItemVersion = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemRichEdit = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemPrint = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            ((ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((ISupportInitialize)layoutControlGroupRoot).BeginInit();
            ((ISupportInitialize)layoutItemVersion).BeginInit();
            ((ISupportInitialize)layoutItemRichEdit).BeginInit();
            ((ISupportInitialize)layoutItemPrint).BeginInit();
            ((ISupportInitialize)emptySpaceItem).BeginInit();
            SuspendLayout();

            // layoutControl
            layoutControl.Controls.Add(btnPrint);
            layoutControl.Controls.Add(txtRichEditValue);
            layoutControl.Controls.Add(versionLabelControl);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new Point(0, 0);
            layoutControl.Margin = new Padding(4);
            layoutControl.Name = nameof(layoutControl);
            layoutControl.Root = layoutControlGroupRoot;
            layoutControl.Size = new Size(800, 600);
            layoutControl.TabIndex = 0;
            layoutControl.Text = nameof(layoutControl);

            // btnPrint
            btnPrint.Location = new Point(12, 564);
            btnPrint.Margin = new Padding(4);
            btnPrint.Name = nameof(btnPrint);
            btnPrint.Size = new Size(154, 24);
            btnPrint.StyleController = layoutControl;
            btnPrint.TabIndex = 6;
            btnPrint.Text = "인쇄";
            btnPrint.Click += btnPrint_Click;

            // txtRichEditValue
            txtRichEditValue.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            txtRichEditValue.Location = new Point(12, 100);
            txtRichEditValue.Margin = new Padding(4);
            txtRichEditValue.Name = nameof(txtRichEditValue);
            txtRichEditValue.Options.DocumentCapabilities.CharacterFormatting = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            txtRichEditValue.Options.DocumentCapabilities.ParagraphFormatting = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            txtRichEditValue.Options.DocumentCapabilities.Sections = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            txtRichEditValue.Options.DocumentCapabilities.Tables = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
            txtRichEditValue.ReadOnly = true;
            txtRichEditValue.Size = new Size(776, 460);
            txtRichEditValue.TabIndex = 5;

            // versionLabelControl
            versionLabelControl.Appearance.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            versionLabelControl.Appearance.Options.UseFont = true;
            versionLabelControl.Location = new Point(12, 12);
            versionLabelControl.Margin = new Padding(4);
            versionLabelControl.Name = nameof(versionLabelControl);
            versionLabelControl.Size = new Size(776, 84);
            versionLabelControl.StyleController = layoutControl;
            versionLabelControl.TabIndex = 4;
            versionLabelControl.Text = "Version";

            // layoutControlGroupRoot
            layoutControlGroupRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroupRoot.GroupBordersVisible = false;
            layoutControlGroupRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutItemVersion, layoutItemRichEdit, layoutItemPrint, emptySpaceItem });
            layoutControlGroupRoot.Name = nameof(layoutControlGroupRoot);
            layoutControlGroupRoot.Size = new Size(800, 600);
            layoutControlGroupRoot.TextVisible = false;

            // layoutItemVersion
            layoutItemVersion.Control = versionLabelControl;
            layoutItemVersion.Location = new Point(0, 0);
            layoutItemVersion.Name = nameof(layoutItemVersion);
            layoutItemVersion.Size = new Size(780, 88);
            layoutItemVersion.TextSize = new Size(0, 0);
            layoutItemVersion.TextVisible = false;

            // layoutItemRichEdit
            layoutItemRichEdit.Control = txtRichEditValue;
            layoutItemRichEdit.Location = new Point(0, 88);
            layoutItemRichEdit.Name = nameof(layoutItemRichEdit);
            layoutItemRichEdit.Size = new Size(780, 464);
            layoutItemRichEdit.TextSize = new Size(0, 0);
            layoutItemRichEdit.TextVisible = false;

            // layoutItemPrint
            layoutItemPrint.Control = btnPrint;
            layoutItemPrint.Location = new Point(0, 552);
            layoutItemPrint.Name = nameof(layoutItemPrint);
            layoutItemPrint.Size = new Size(158, 28);
            layoutItemPrint.TextSize = new Size(0, 0);
            layoutItemPrint.TextVisible = false;

            // emptySpaceItem
            emptySpaceItem.AllowHotTrack = false;
            emptySpaceItem.Location = new Point(158, 552);
            emptySpaceItem.Name = nameof(emptySpaceItem);
            emptySpaceItem.Size = new Size(622, 28);
            emptySpaceItem.TextSize = new Size(0, 0);

            // AboutSettingsView
            AutoScaleDimensions = new SizeF(8f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl);
            Margin = new Padding(4);
            Name = nameof(AboutSettingsView);
            Size = new Size(800, 600);
            ((ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((ISupportInitialize)layoutControlGroupRoot).EndInit();
            ((ISupportInitialize)layoutItemVersion).EndInit();
            ((ISupportInitialize)layoutItemRichEdit).EndInit();
            ((ISupportInitialize)layoutItemPrint).EndInit();
            ((ISupportInitialize)emptySpaceItem).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
