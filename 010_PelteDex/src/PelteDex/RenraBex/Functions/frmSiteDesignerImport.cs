/*
 * A dialog that gathers either an access code or the path of a zip file picked through a file
 * browser, and hands them to the caller through properties. AccessCode, UseAccessCode and
 * FileFullName are filled only by the FormClosing handler, so the caller should read them after
 * the form closes. OK and Cancel close the form through their DialogResult values, and the closing
 * handler runs on either one. The caller checks DialogResult to tell which button was used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraLayout;
using System.IO;
using System.Security.Policy;
using DevExpress.Utils.DirectXPaint;
using PelteDex.Properties;

namespace PelteDex.RenraBex.Functions
{
    public class frmSiteDesignerImport : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.TextEdit uiTextAccessCode;
        private DevExpress.XtraEditors.TextEdit uiGuid;
        private DevExpress.XtraEditors.SimpleButton uiSelectFile;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemOK;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceButtons;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceLeft;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSelectFile;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemGuid;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemAccessCode;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceMiddle;
        private System.ComponentModel.IContainer components = null;

        public frmSiteDesignerImport()
        {
            this.InitializeComponent();
        }

        public string AccessCode { get; set; }
        public string FileFullName { get; set; }

        /// <summary>
        /// Stays true until the form closes; after that it is true only when the access code box
        /// held text.
        /// </summary>
        public bool UseAccessCode { get; set; } = true;

        private void uiSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();  
            ofd.Filter = "SiteDesigner Zip (*.zip) | *.zip";
            ofd.Title = "Select the SiteDesigner zip file to open";

            // Show the Dialog.  
            DialogResult result = ofd.ShowDialog();
            if (result == DialogResult.OK)
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(ofd.FileName);


                // The path is copied into the uiGuid box only when the file exists; otherwise the
                // box keeps its previous text.
                if (fi.Exists)
                {
                    uiGuid.Text = fi.FullName;

                }
            }


        }

        private void ImportSDDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            AccessCode = this.uiTextAccessCode.Text;

            // A typed access code takes precedence. For example, with code "abc" and a chosen zip,
            // UseAccessCode becomes true and FileFullName is not assigned, so it keeps its earlier
            // value, which is null on a new form.
            if (!string.IsNullOrEmpty(this.uiTextAccessCode.Text))
            {
                UseAccessCode = true;
            }
            else
            {
                UseAccessCode = false;
                FileFullName = uiGuid.Text;
            }
        }

        private void frmSiteDesignerImport_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and connects the file button's Click handler and the form's
        /// FormClosing and Load handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.uiTextAccessCode = new DevExpress.XtraEditors.TextEdit();
            this.uiGuid = new DevExpress.XtraEditors.TextEdit();
            this.uiSelectFile = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemOK = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceButtons = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceLeft = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemSelectFile = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemGuid = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemAccessCode = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceMiddle = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiTextAccessCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGuid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGuid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAccessCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceMiddle)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.uiTextAccessCode);
            this.layoutControl1.Controls.Add(this.uiGuid);
            this.layoutControl1.Controls.Add(this.uiSelectFile);
            this.layoutControl1.Controls.Add(this.btnOK);
            this.layoutControl1.Controls.Add(this.btnCancel);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = EncodedStrings.qq(1896787722);
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(3716, 201, 812, 500);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(539, 123);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = EncodedStrings.qq(1896787722);
            // 
            // uiTextAccessCode
            // 
            this.uiTextAccessCode.Location = new System.Drawing.Point(98, 12);
            this.uiTextAccessCode.Name = EncodedStrings.qq(1896803818);
            this.uiTextAccessCode.Size = new System.Drawing.Size(429, 24);
            this.uiTextAccessCode.StyleController = this.layoutControl1;
            this.uiTextAccessCode.TabIndex = 9;
            // 
            // uiGuid
            // 
            this.uiGuid.Location = new System.Drawing.Point(98, 40);
            this.uiGuid.Name = EncodedStrings.qq(1896803827);
            this.uiGuid.Size = new System.Drawing.Size(392, 24);
            this.uiGuid.StyleController = this.layoutControl1;
            this.uiGuid.TabIndex = 8;
            // 
            // uiSelectFile
            // 
            this.uiSelectFile.Location = new System.Drawing.Point(494, 40);
            this.uiSelectFile.Name = EncodedStrings.qq(1896803806);
            this.uiSelectFile.Size = new System.Drawing.Size(33, 27);
            this.uiSelectFile.StyleController = this.layoutControl1;
            this.uiSelectFile.TabIndex = 7;
            this.uiSelectFile.Text = EncodedStrings.qq(1896803623);
            this.uiSelectFile.Click += new System.EventHandler(this.uiSelectFile_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(381, 88);
            this.btnOK.Name = EncodedStrings.qq(1896787125);
            this.btnOK.Size = new System.Drawing.Size(66, 23);
            this.btnOK.StyleController = this.layoutControl1;
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = EncodedStrings.qq(1896787102);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(461, 88);
            this.btnCancel.Name = EncodedStrings.qq(1896787095);
            this.btnCancel.Size = new System.Drawing.Size(66, 23);
            this.btnCancel.StyleController = this.layoutControl1;
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = EncodedStrings.qq(1896787171);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                this.layoutItemOK,
                this.layoutItemCancel,
                this.emptySpaceButtons,
                this.emptySpaceLeft,
                this.layoutItemSelectFile,
                this.layoutItemGuid,
                this.layoutItemAccessCode,
                this.emptySpaceMiddle});
            this.layoutControlGroup1.Name = EncodedStrings.qq(1896787188);
            this.layoutControlGroup1.Size = new System.Drawing.Size(539, 123);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutItemOK
            // 
            this.layoutItemOK.AppearanceItemCaption.Font = new System.Drawing.Font(EncodedStrings.qq(1896787147), 8.25F);
            this.layoutItemOK.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemOK.Control = this.btnOK;
            this.layoutItemOK.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutItemOK.CustomizationFormText = EncodedStrings.qq(1896787164);
            this.layoutItemOK.Location = new System.Drawing.Point(369, 76);
            this.layoutItemOK.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutItemOK.MinSize = new System.Drawing.Size(70, 27);
            this.layoutItemOK.Name = EncodedStrings.qq(1896787164);
            this.layoutItemOK.Size = new System.Drawing.Size(70, 27);
            this.layoutItemOK.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemOK.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutItemOK.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemOK.TextVisible = false;
            // 
            // layoutItemCancel
            // 
            this.layoutItemCancel.AppearanceItemCaption.Font = new System.Drawing.Font(EncodedStrings.qq(1896787147), 8.25F);
            this.layoutItemCancel.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemCancel.Control = this.btnCancel;
            this.layoutItemCancel.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutItemCancel.CustomizationFormText = EncodedStrings.qq(1896786981);
            this.layoutItemCancel.Location = new System.Drawing.Point(449, 76);
            this.layoutItemCancel.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutItemCancel.MinSize = new System.Drawing.Size(70, 27);
            this.layoutItemCancel.Name = EncodedStrings.qq(1896786981);
            this.layoutItemCancel.Size = new System.Drawing.Size(70, 27);
            this.layoutItemCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemCancel.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCancel.TextVisible = false;
            // 
            // emptySpaceButtons
            // 
            this.emptySpaceButtons.AllowHotTrack = false;
            this.emptySpaceButtons.AppearanceItemCaption.Font = new System.Drawing.Font(EncodedStrings.qq(1896787147), 8.25F);
            this.emptySpaceButtons.AppearanceItemCaption.Options.UseFont = true;
            this.emptySpaceButtons.CustomizationFormText = EncodedStrings.qq(1896786954);
            this.emptySpaceButtons.Location = new System.Drawing.Point(439, 76);
            this.emptySpaceButtons.MaxSize = new System.Drawing.Size(10, 27);
            this.emptySpaceButtons.MinSize = new System.Drawing.Size(10, 27);
            this.emptySpaceButtons.Name = EncodedStrings.qq(1896786954);
            this.emptySpaceButtons.Size = new System.Drawing.Size(10, 27);
            this.emptySpaceButtons.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceButtons.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceLeft
            // 
            this.emptySpaceLeft.AllowHotTrack = false;
            this.emptySpaceLeft.AppearanceItemCaption.Font = new System.Drawing.Font(EncodedStrings.qq(1896787147), 8.25F);
            this.emptySpaceLeft.AppearanceItemCaption.Options.UseFont = true;
            this.emptySpaceLeft.CustomizationFormText = EncodedStrings.qq(1896786964);
            this.emptySpaceLeft.Location = new System.Drawing.Point(0, 76);
            this.emptySpaceLeft.Name = EncodedStrings.qq(1896786964);
            this.emptySpaceLeft.Size = new System.Drawing.Size(369, 27);
            this.emptySpaceLeft.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemSelectFile
            // 
            this.layoutItemSelectFile.Control = this.uiSelectFile;
            this.layoutItemSelectFile.Location = new System.Drawing.Point(482, 28);
            this.layoutItemSelectFile.Name = EncodedStrings.qq(1896803645);
            this.layoutItemSelectFile.Size = new System.Drawing.Size(37, 31);
            this.layoutItemSelectFile.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSelectFile.TextVisible = false;
            // 
            // layoutItemGuid
            // 
            this.layoutItemGuid.Control = this.uiGuid;
            this.layoutItemGuid.Location = new System.Drawing.Point(0, 28);
            this.layoutItemGuid.Name = EncodedStrings.qq(1896803615);
            this.layoutItemGuid.Size = new System.Drawing.Size(482, 31);
            this.layoutItemGuid.Text = EncodedStrings.qq(1896803683);
            this.layoutItemGuid.TextSize = new System.Drawing.Size(74, 17);
            // 
            // layoutItemAccessCode
            // 
            this.layoutItemAccessCode.Control = this.uiTextAccessCode;
            this.layoutItemAccessCode.Location = new System.Drawing.Point(0, 0);
            this.layoutItemAccessCode.Name = EncodedStrings.qq(1896803702);
            this.layoutItemAccessCode.Size = new System.Drawing.Size(519, 28);
            this.layoutItemAccessCode.Text = EncodedStrings.qq(1896803668);
            this.layoutItemAccessCode.TextSize = new System.Drawing.Size(74, 17);
            // 
            // emptySpaceMiddle
            // 
            this.emptySpaceMiddle.AllowHotTrack = false;
            this.emptySpaceMiddle.Location = new System.Drawing.Point(0, 59);
            this.emptySpaceMiddle.Name = EncodedStrings.qq(1896787070);
            this.emptySpaceMiddle.Size = new System.Drawing.Size(519, 17);
            this.emptySpaceMiddle.TextSize = new System.Drawing.Size(0, 0);
            // 
            // frmSiteDesignerImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(539, 123);
            this.Controls.Add(this.layoutControl1);
            this.MinimumSize = new System.Drawing.Size(541, 163);
            this.Name = EncodedStrings.qq(1896802978);
            this.Text = EncodedStrings.qq(1896802950);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportSDDialog_FormClosing);
            this.Load += new System.EventHandler(this.frmSiteDesignerImport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiTextAccessCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGuid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGuid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAccessCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceMiddle)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
