/*
 * A DevExpress dialog that shows and edits the folder path of a cleanup action. The constructor
 * builds the controls, applies optional SVG icons, then copies the action's path into the editor.
 * The editor's button opens a folder browser. OK and Cancel set the form's DialogResult, and Path
 * is public so its text can be read after the dialog closes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using PelteDex.CommonFunctions;

namespace PelteDex.CalviRix.Forms.FamilyManager.Class
{
    /// <summary>
    ///  Configuration window for cleanup action
    /// </summary>
    public class ConfigureCleanupActionForm : XtraForm
    {
        private LayoutControl layoutControl;
        private LayoutControlGroup layoutRoot;
        public ButtonEdit Path;
        private SimpleButton buttonOk;
        private SimpleButton buttonCancel;
        private LayoutControlItem layoutItemPath;
        private EmptySpaceItem emptySpaceBottom;
        private EmptySpaceItem emptySpaceMiddle;
        private LayoutControlItem layoutItemOk;
        private LayoutControlItem layoutItemCancel;
        private XtraFolderBrowserDialog folderBrowserDialog;
        private IContainer components = null;

        /// <summary>
        ///  Constructor
        /// </summary>
        public ConfigureCleanupActionForm(global::CalviRix.Forms.CleanupFilesAction action)
        {
            InitializeComponent();
            // Must follow InitializeComponent, since the buttons are null until it creates them.
            InitIcons();
            // The action is dereferenced here, so a null action throws.
            Path.Text = action.Path;
        }
        private void InitIcons()
        {
            var svgSearch = SvgImageHelper.LoadSvgFromFile("FamilyManager\\Icons\\search28x28.svg");
            // If loading returns null, the button simply keeps no SVG image.
            if (svgSearch != null) buttonOk.ImageOptions.SvgImage = svgSearch;

            var svgBack = SvgImageHelper.LoadSvgFromFile("FamilyManager\\Icons\\arrowLeft28x28.svg");
            if (svgBack != null) buttonCancel.ImageOptions.SvgImage = svgBack;

            var svgForm = SvgImageHelper.LoadSvgFromFile("FamilyManager\\Icons\\info28x28.svg");
            if (svgForm != null) this.IconOptions.SvgImage = svgForm;
        }


        private void PathButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Cancelling the browser leaves the current text unchanged.
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK) ((Control)Path).Text = folderBrowserDialog.SelectedPath;
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns the folder dialog, so disposing it also frees the dialog.
            if (disposing && components != null)components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            layoutControl = new LayoutControl();
            layoutRoot = new LayoutControlGroup();
            Path = new ButtonEdit();
            layoutItemPath = new LayoutControlItem();
            emptySpaceBottom = new EmptySpaceItem();
            emptySpaceMiddle = new EmptySpaceItem();
            buttonOk = new SimpleButton();
            layoutItemOk = new LayoutControlItem();
            buttonCancel = new SimpleButton();
            layoutItemCancel = new LayoutControlItem();
            folderBrowserDialog = new XtraFolderBrowserDialog(components);
            ((ISupportInitialize)layoutControl).BeginInit();
            ((Control)layoutControl).SuspendLayout();
            ((ISupportInitialize)layoutRoot).BeginInit();
            ((ISupportInitialize)Path.Properties).BeginInit();
            ((ISupportInitialize)layoutItemPath).BeginInit();
            ((ISupportInitialize)emptySpaceBottom).BeginInit();
            ((ISupportInitialize)emptySpaceMiddle).BeginInit();
            ((ISupportInitialize)layoutItemOk).BeginInit();
            ((ISupportInitialize)layoutItemCancel).BeginInit();
            SuspendLayout();
            ((Control)layoutControl).Controls.Add(Path);
            ((Control)layoutControl).Controls.Add(buttonOk);
            ((Control)layoutControl).Controls.Add(buttonCancel);
            ((Control)layoutControl).Dock = DockStyle.Fill;
            ((Control)layoutControl).Location = new Point(0, 0);
            ((Control)layoutControl).Name = "layoutControl1";
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(800, 58, 981, 418);
            layoutControl.Root = layoutRoot;
            ((Control)layoutControl).Size = new Size(515, 252);
            ((Control)layoutControl).TabIndex = 0;
            ((Control)layoutControl).Text = "layoutControl1";
            ((LayoutGroup)layoutRoot).EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            ((LayoutGroup)layoutRoot).GroupBordersVisible = false;
            ((DevExpress.XtraLayout.Utils.BaseItemCollection)layoutRoot.Items).AddRange(new BaseLayoutItem[5] { layoutItemPath, emptySpaceBottom, emptySpaceMiddle, layoutItemOk, layoutItemCancel });
            ((BaseLayoutItem)layoutRoot).Name = "Root";
            ((BaseLayoutItem)layoutRoot).Size = new Size(515, 252);
            ((BaseLayoutItem)layoutRoot).TextVisible = false;
            ((Control)Path).Location = new Point(47, 12);
            ((Control)Path).Name = "Path";
            Path.Properties.Buttons.AddRange(new EditorButton[1] { new EditorButton() });
            ((Control)Path).Size = new Size(456, 20);
            ((BaseControl)Path).StyleController = layoutControl;
            ((Control)Path).TabIndex = 4;
            Path.ButtonClick += PathButtonClick;
            layoutItemPath.Control = Path;
            ((BaseLayoutItem)layoutItemPath).Location = new Point(0, 0);
            ((BaseLayoutItem)layoutItemPath).Name = "layoutControlItem2";
            ((BaseLayoutItem)layoutItemPath).Size = new Size(495, 24);
            ((BaseLayoutItem)layoutItemPath).Text = "Path";
            ((BaseLayoutItem)layoutItemPath).TextSize = new Size(23, 13);
            ((LayoutControlItem)emptySpaceBottom).AllowHotTrack = false;
            ((BaseLayoutItem)emptySpaceBottom).Location = new Point(0, 167);
            ((BaseLayoutItem)emptySpaceBottom).Name = "emptySpaceItem2";
            ((BaseLayoutItem)emptySpaceBottom).Size = new Size(355, 65);
            ((BaseLayoutItem)emptySpaceBottom).TextSize = new Size(0, 0);
            ((LayoutControlItem)emptySpaceMiddle).AllowHotTrack = false;
            ((BaseLayoutItem)emptySpaceMiddle).Location = new Point(0, 24);
            ((BaseLayoutItem)emptySpaceMiddle).Name = "emptySpaceItem1";
            ((BaseLayoutItem)emptySpaceMiddle).Size = new Size(495, 143);
            ((BaseLayoutItem)emptySpaceMiddle).TextSize = new Size(0, 0);
            ((BaseButton)buttonOk).DialogResult = DialogResult.OK;
            buttonOk.ImageOptions.ImageToTextAlignment = ImageAlignToText.TopCenter;
            ((Control)buttonOk).Location = new Point(367, 179);
            ((Control)buttonOk).Name = "buttonOk";
            ((Control)buttonOk).Size = new Size(66, 61);
            ((BaseControl)buttonOk).StyleController = layoutControl;
            ((Control)buttonOk).TabIndex = 5;
            ((Control)buttonOk).Text = "Сохранить";
            ((BaseLayoutItem)layoutItemOk).AppearanceItemCaption.Font = new Font("Tahoma", 8.25f);
            layoutItemOk.AppearanceItemCaptionDisabled.Font = new Font("Tahoma", 8.25f);
            layoutItemOk.Control = buttonOk;
            layoutItemOk.ControlAlignment = ContentAlignment.TopLeft;
            ((BaseLayoutItem)layoutItemOk).CustomizationFormText = "layoutControlItem2";
            ((BaseLayoutItem)layoutItemOk).Location = new Point(355, 167);
            ((BaseLayoutItem)layoutItemOk).MaxSize = new Size(70, 65);
            ((BaseLayoutItem)layoutItemOk).MinSize = new Size(70, 65);
            ((BaseLayoutItem)layoutItemOk).Name = "ControlOkButton";
            layoutItemOk.OptionsPrint.AppearanceItem.Font = new Font("Tahoma", 8.25f);
            layoutItemOk.OptionsPrint.AppearanceItemControl.Font = new Font("Tahoma", 8.25f);
            layoutItemOk.OptionsPrint.AppearanceItemText.Font = new Font("Tahoma", 8.25f);
            ((BaseLayoutItem)layoutItemOk).Size = new Size(70, 65);
            layoutItemOk.SizeConstraintsType = SizeConstraintsType.Custom;
            ((BaseLayoutItem)layoutItemOk).Text = "layoutControlItem2";
            ((BaseLayoutItem)layoutItemOk).TextLocation = DevExpress.Utils.Locations.Top;
            ((BaseLayoutItem)layoutItemOk).TextSize = new Size(0, 0);
            ((BaseLayoutItem)layoutItemOk).TextVisible = false;
            ((BaseButton)buttonCancel).DialogResult = DialogResult.Cancel;
            buttonCancel.ImageOptions.ImageToTextAlignment = ImageAlignToText.TopCenter;
            ((Control)buttonCancel).Location = new Point(437, 179);
            ((Control)buttonCancel).Name = "buttonCancel";
            ((Control)buttonCancel).Size = new Size(66, 61);
            ((BaseControl)buttonCancel).StyleController = layoutControl;
            ((Control)buttonCancel).TabIndex = 5;
            ((Control)buttonCancel).Text = "Отмена";
            ((BaseLayoutItem)layoutItemCancel).AppearanceItemCaption.Font = new Font("Tahoma", 8.25f);
            layoutItemCancel.AppearanceItemCaptionDisabled.Font = new Font("Tahoma", 8.25f);
            layoutItemCancel.Control = buttonCancel;
            layoutItemCancel.ControlAlignment = ContentAlignment.TopLeft;
            ((BaseLayoutItem)layoutItemCancel).CustomizationFormText = "layoutControlItem2";
            ((BaseLayoutItem)layoutItemCancel).Location = new Point(425, 167);
            ((BaseLayoutItem)layoutItemCancel).MaxSize = new Size(70, 65);
            ((BaseLayoutItem)layoutItemCancel).MinSize = new Size(70, 65);
            ((BaseLayoutItem)layoutItemCancel).Name = "ControlCancelButton";
            ((BaseLayoutItem)layoutItemCancel).Size = new Size(70, 65);
            layoutItemCancel.SizeConstraintsType = SizeConstraintsType.Custom;
            ((BaseLayoutItem)layoutItemCancel).Text = "layoutControlItem2";
            ((BaseLayoutItem)layoutItemCancel).TextLocation = DevExpress.Utils.Locations.Top;
            ((BaseLayoutItem)layoutItemCancel).TextSize = new Size(0, 0);
            ((BaseLayoutItem)layoutItemCancel).TextVisible = false;
            ((ContainerControl)this).AutoScaleDimensions = new SizeF(6f, 13f);
            ((ContainerControl)this).AutoScaleMode = AutoScaleMode.Font;
            ((Form)this).ClientSize = new Size(515, 252);
            ((Control)this).Controls.Add(layoutControl);
            ((Form)this).FormBorderStyle = FormBorderStyle.FixedSingle;
            ((Form)this).MaximizeBox = false;
            ((Form)this).MinimizeBox = false;
            ((Control)this).Name = nameof(ConfigureCleanupActionForm);
            ((Form)this).StartPosition = FormStartPosition.CenterParent;
            ((Control)this).Text = "Settings";
            ((ISupportInitialize)layoutControl).EndInit();
            ((Control)layoutControl).ResumeLayout(false);
            ((ISupportInitialize)layoutRoot).EndInit();
            ((ISupportInitialize)Path.Properties).EndInit();
            ((ISupportInitialize)layoutItemPath).EndInit();
            ((ISupportInitialize)emptySpaceBottom).EndInit();
            ((ISupportInitialize)emptySpaceMiddle).EndInit();
            ((ISupportInitialize)layoutItemOk).EndInit();
            ((ISupportInitialize)layoutItemCancel).EndInit();
            ResumeLayout(false);
        }
    }
}
