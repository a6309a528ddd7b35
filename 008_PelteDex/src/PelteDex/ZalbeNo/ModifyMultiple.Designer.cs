namespace PelteDex.ZalbeNo
{
    using DevExpress.LookAndFeel;
    using DevExpress.Skins;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Layout;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ModifyMultiple : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.SelectedSymbol = new DevExpress.XtraEditors.LookUpEdit();
            this.FamilyName = new DevExpress.XtraEditors.LookUpEdit();
            this.OKButton = new DevExpress.XtraEditors.SimpleButton();
            this.CancelButtonControl = new DevExpress.XtraEditors.SimpleButton();
            this.ProductGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem_OKButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem_CancelButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem_layoutControlItem_OKButton = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem_Bottom = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem_mpProductFields = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem_SelectedFamily = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem_SelectedSymbol = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectedSymbol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FamilyName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem_OKButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem_CancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem_layoutControlItem_OKButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem_Bottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem_mpProductFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem_SelectedFamily)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem_SelectedSymbol)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.SelectedSymbol);
            this.layoutControl1.Controls.Add(this.FamilyName);
            this.layoutControl1.Controls.Add(this.OKButton);
            this.layoutControl1.Controls.Add(this.CancelButtonControl);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(526, 13, 450, 400);
            this.layoutControl1.Root = this.ProductGroup;
            this.layoutControl1.Size = new System.Drawing.Size(446, 342);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // SelectedSymbol
            // 
            this.SelectedSymbol.Location = new System.Drawing.Point(12, 68);
            this.SelectedSymbol.Name = "SelectedSymbol";
            this.SelectedSymbol.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.SelectedSymbol.Properties.NullText = "";
            this.SelectedSymbol.Size = new System.Drawing.Size(422, 20);
            this.SelectedSymbol.StyleController = this.layoutControl1;
            this.SelectedSymbol.TabIndex = 8;
            this.SelectedSymbol.EditValueChanged += new System.EventHandler(this.SelectedSymbol_EditValueChanged);
            // 
            // FamilyName
            // 
            this.FamilyName.Location = new System.Drawing.Point(12, 28);
            this.FamilyName.Name = "FamilyName";
            this.FamilyName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.FamilyName.Properties.NullText = "";
            this.FamilyName.Size = new System.Drawing.Size(422, 20);
            this.FamilyName.StyleController = this.layoutControl1;
            this.FamilyName.TabIndex = 7;
            this.FamilyName.EditValueChanged += (sender, e) =>
            {
                SetUpdateButton();
                TelnoBex.Classes.ProductNew selectSource = this.FamilyName.EditValue as TelnoBex.Classes.ProductNew;

                if (selectSource != null)
                {
                    this.SelectedSymbol.EditValue = null;
                    this.SelectedSymbol.Properties.DataSource = selectSource.SymbolNames;
                    this.SelectedSymbol.AsComboBox(nameof(TelnoBex.Classes.FamilySymbolSelection.Name), nameof(TelnoBex.Classes.FamilySymbolSelection.Name));
                }
            };
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Enabled = false;
            this.OKButton.Location = new System.Drawing.Point(288, 307);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(66, 23);
            this.OKButton.StyleController = this.layoutControl1;
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "Ok";
            // 
            // CancelButton
            // 
            this.CancelButtonControl.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButtonControl.Location = new System.Drawing.Point(368, 307);
            this.CancelButtonControl.Name = "CancelButton";
            this.CancelButtonControl.Size = new System.Drawing.Size(66, 23);
            this.CancelButtonControl.StyleController = this.layoutControl1;
            this.CancelButtonControl.TabIndex = 6;
            this.CancelButtonControl.Text = "Cancel";
            // 
            // ProductGroup
            // 
            this.ProductGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.ProductGroup.GroupBordersVisible = false;
            this.ProductGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem_OKButton,
            this.layoutControlItem_CancelButton,
            this.emptySpaceItem_layoutControlItem_OKButton,
            this.emptySpaceItem_Bottom,
            this.emptySpaceItem_mpProductFields,
            this.layoutControlItem_SelectedFamily,
            this.layoutControlItem_SelectedSymbol});
            this.ProductGroup.Location = new System.Drawing.Point(0, 0);
            this.ProductGroup.Name = "Root";
            this.ProductGroup.Size = new System.Drawing.Size(446, 342);
            this.ProductGroup.TextVisible = false;
            // 
            // layoutControlItem_OKButton
            // 
            this.layoutControlItem_OKButton.Control = this.OKButton;
            this.layoutControlItem_OKButton.CustomizationFormText = "layoutControlItem_OKButton";
            this.layoutControlItem_OKButton.Location = new System.Drawing.Point(276, 295);
            this.layoutControlItem_OKButton.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItem_OKButton.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItem_OKButton.Name = "layoutControlItem_OKButton";
            this.layoutControlItem_OKButton.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItem_OKButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem_OKButton.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem_OKButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem_OKButton.TextVisible = false;
            // 
            // layoutControlItem_CancelButton
            // 
            this.layoutControlItem_CancelButton.Control = this.CancelButtonControl;
            this.layoutControlItem_CancelButton.CustomizationFormText = "layoutControlItem_CancelButton";
            this.layoutControlItem_CancelButton.Location = new System.Drawing.Point(356, 295);
            this.layoutControlItem_CancelButton.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItem_CancelButton.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItem_CancelButton.Name = "layoutControlItem_CancelButton";
            this.layoutControlItem_CancelButton.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItem_CancelButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem_CancelButton.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem_CancelButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem_CancelButton.TextVisible = false;
            // 
            // emptySpaceItem_layoutControlItem_OKButton
            // 
            this.emptySpaceItem_layoutControlItem_OKButton.AllowHotTrack = false;
            this.emptySpaceItem_layoutControlItem_OKButton.CustomizationFormText = "emptySpaceItem_layoutControlItem_OKButton";
            this.emptySpaceItem_layoutControlItem_OKButton.Location = new System.Drawing.Point(346, 295);
            this.emptySpaceItem_layoutControlItem_OKButton.MaxSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem_layoutControlItem_OKButton.MinSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem_layoutControlItem_OKButton.Name = "emptySpaceItem_layoutControlItem_OKButton";
            this.emptySpaceItem_layoutControlItem_OKButton.Size = new System.Drawing.Size(10, 27);
            this.emptySpaceItem_layoutControlItem_OKButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem_layoutControlItem_OKButton.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem_Bottom
            // 
            this.emptySpaceItem_Bottom.AllowHotTrack = false;
            this.emptySpaceItem_Bottom.CustomizationFormText = "emptySpaceItem_Bottom";
            this.emptySpaceItem_Bottom.Location = new System.Drawing.Point(0, 295);
            this.emptySpaceItem_Bottom.Name = "emptySpaceItem_Bottom";
            this.emptySpaceItem_Bottom.Size = new System.Drawing.Size(276, 27);
            this.emptySpaceItem_Bottom.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem_mpProductFields
            // 
            this.emptySpaceItem_mpProductFields.AllowHotTrack = false;
            this.emptySpaceItem_mpProductFields.Location = new System.Drawing.Point(0, 80);
            this.emptySpaceItem_mpProductFields.Name = "emptySpaceItem_mpProductFields";
            this.emptySpaceItem_mpProductFields.Size = new System.Drawing.Size(426, 215);
            this.emptySpaceItem_mpProductFields.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem_SelectedFamily
            // 
            this.layoutControlItem_SelectedFamily.Control = this.FamilyName;
            this.layoutControlItem_SelectedFamily.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem_SelectedFamily.Name = "layoutControlItem_SelectedFamily";
            this.layoutControlItem_SelectedFamily.Size = new System.Drawing.Size(426, 40);
            this.layoutControlItem_SelectedFamily.Text = "Family";
            this.layoutControlItem_SelectedFamily.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem_SelectedFamily.TextSize = new System.Drawing.Size(107, 13);
            // 
            // layoutControlItem_SelectedSymbol
            // 
            this.layoutControlItem_SelectedSymbol.Control = this.SelectedSymbol;
            this.layoutControlItem_SelectedSymbol.Location = new System.Drawing.Point(0, 40);
            this.layoutControlItem_SelectedSymbol.Name = "layoutControlItem_SelectedSymbol";
            this.layoutControlItem_SelectedSymbol.Size = new System.Drawing.Size(426, 40);
            this.layoutControlItem_SelectedSymbol.Text = "Type";
            this.layoutControlItem_SelectedSymbol.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem_SelectedSymbol.TextSize = new System.Drawing.Size(107, 13);
            // 
            // MultipleProductForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.CancelButtonControl;
            this.ClientSize = new System.Drawing.Size(446, 342);
            this.Controls.Add(this.layoutControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultipleProductForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Product";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SelectedSymbol.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FamilyName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem_OKButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem_CancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem_layoutControlItem_OKButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem_Bottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem_mpProductFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem_SelectedFamily)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem_SelectedSymbol)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup ProductGroup;
        public DevExpress.XtraEditors.LookUpEdit SelectedSymbol;
        public DevExpress.XtraEditors.LookUpEdit FamilyName;
        private DevExpress.XtraEditors.SimpleButton OKButton;
        private DevExpress.XtraEditors.SimpleButton CancelButtonControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem_OKButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem_CancelButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem_layoutControlItem_OKButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem_Bottom;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem_mpProductFields;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem_SelectedFamily;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem_SelectedSymbol;
    }

    public class MySelectionItem
    {
        private string mName = string.Empty;
        private string mSystem = string.Empty;

        public MySelectionItem(string name, string system)
        {
            this.Name = name;
            this.System = system;
        }

        public string Name
        {
            get
            {
                return this.mName;
            }

            set
            {
                this.mName = value;
            }
        }

        public string System
        {
            get
            {
                return this.mSystem;
            }

            set
            {
                this.mSystem = value;
            }
        }

        public BindingList<TelnoBex.Classes.FamilySymbolSelection> Symbols = new BindingList<TelnoBex.Classes.FamilySymbolSelection>();

    }
    public class ProductFileInfo
    {
        private string mImage = string.Empty;
        private string mRFA = string.Empty;
        private string mTXT = string.Empty;

        public ProductFileInfo()
        {
        }

        public string Image
        {
            get
            {
                return this.mImage;
            }

            set
            {
                this.mImage = value;
            }
        }

        public string RFA
        {
            get
            {
                return this.mRFA;
            }

            set
            {
                this.mRFA = value;
            }
        }

        public string TXT
        {
            get
            {
                return this.mTXT;
            }

            set
            {
                this.mTXT = value;
            }
        }
    }
    
}
