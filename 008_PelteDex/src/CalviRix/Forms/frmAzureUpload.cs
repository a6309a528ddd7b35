/*
 * Shows a dialog where the user enters a version string and a comment. A caller sets AxisVersion
 * and VersionComment before showing the form, and the Load handler copies them into the two text
 * boxes. Pressing OK copies the edited text back into those properties before the form closes with
 * DialogResult.OK. The constructor flag decides whether a red note about the version file is
 * shown, and a global setting picks which note.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PelteDex;

namespace CalviRix.Forms
{
    public class frmAzureUpload : XtraForm
    {
        /// <summary>
        /// Read only in the Load handler, so a change made after the form has loaded does not
        /// update the label.
        /// </summary>
        public bool _versionmessage = false;
        /// <summary>
        /// With the default of false, the red label is left empty.
        /// </summary>
        public frmAzureUpload(bool versionmessage = false)
        {
            InitializeComponent();
            _versionmessage = versionmessage;
        }
        public bool VersionMessage
        {
            get
            {
                return _versionmessage;
            }
            set
            {
                _versionmessage = value;
            }
        }

        string _axisversion;
        string _comment;
        public string AxisVersion
        {
            get
            {
                return _axisversion;
            }
            set
            {
                _axisversion = value;
            }
        }
        public string VersionComment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
            }
        }

        /// <summary>
        /// Runs once, before the form is first shown, so the caller must set the properties before
        /// showing the dialog.
        /// </summary>
        private void FrmAzureUpload_Load(object sender, EventArgs e)
        {
            txtVersion.Text = AxisVersion;
            txtComments.Text = VersionComment;

            if (_versionmessage)
            {
                // The two texts differ only in where the version file is said to be added.
                if (PelteDex.RenraBex.Settings.UseTxtVersion)
                    lblAzureMessage.Text = "(Max Count 3, this adds a version.txt file to the AxisProductBrowser folder.)";
                else
                    lblAzureMessage.Text = "(Max Count 3, this adds a version.txt file to the Axis package.)";
            }
            else
                lblAzureMessage.Text = string.Empty;
        }
        /// <summary>
        /// Enter Axis Version and Version Comments
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so this runs before the dialog closes. Cancel skips
            // it, and the properties keep the values the caller set.
            AxisVersion = txtVersion.Text;
            VersionComment = txtComments.Text;
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.TextEdit txtVersion;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemVersion;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.TextEdit txtComments;
        private DevExpress.XtraEditors.SimpleButton buttonOK;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemComments;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOK;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.SimpleLabelItem lblAzureMessage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every BeginInit and SuspendLayout call here is paired with an EndInit or ResumeLayout at
        /// the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAzureUpload));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.txtComments = new DevExpress.XtraEditors.TextEdit();
            this.txtVersion = new DevExpress.XtraEditors.TextEdit();
            this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemVersion = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemComments = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemOK = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lblAzureMessage = new DevExpress.XtraLayout.SimpleLabelItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtComments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemComments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAzureMessage)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.txtComments);
            this.layoutControl1.Controls.Add(this.txtVersion);
            this.layoutControl1.Controls.Add(this.buttonOK);
            this.layoutControl1.Controls.Add(this.buttonCancel);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = ResourceStrings.GetString(271248846);
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(3311, 0, 812, 500);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(627, 153);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = ResourceStrings.GetString(271248846);
            // 
            // txtComments
            // 
            this.txtComments.Location = new System.Drawing.Point(171, 40);
            this.txtComments.Name = ResourceStrings.GetString(271315193);
            this.txtComments.Size = new System.Drawing.Size(444, 24);
            this.txtComments.StyleController = this.layoutControl1;
            this.txtComments.TabIndex = 5;
            // 
            // txtVersion
            // 
            this.txtVersion.Location = new System.Drawing.Point(171, 12);
            this.txtVersion.Name = ResourceStrings.GetString(271315166);
            this.txtVersion.Size = new System.Drawing.Size(444, 24);
            this.txtVersion.StyleController = this.layoutControl1;
            this.txtVersion.TabIndex = 4;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(469, 118);
            this.buttonOK.Name = ResourceStrings.GetString(271315136);
            this.buttonOK.Size = new System.Drawing.Size(66, 23);
            this.buttonOK.StyleController = this.layoutControl1;
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = ResourceStrings.GetString(271248651);
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(549, 118);
            this.buttonCancel.Name = ResourceStrings.GetString(271248764);
            this.buttonCancel.Size = new System.Drawing.Size(66, 23);
            this.buttonCancel.StyleController = this.layoutControl1;
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = ResourceStrings.GetString(271248744);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemVersion,
            this.emptySpaceItem1,
            this.layoutControlItemComments,
            this.layoutControlItemOK,
            this.layoutControlItemCancel,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.lblAzureMessage});
            this.Root.Name = ResourceStrings.GetString(271248733);
            this.Root.Size = new System.Drawing.Size(627, 153);
            this.Root.TextVisible = false;
            // 
            // layoutControlItemVersion
            // 
            this.layoutControlItemVersion.Control = this.txtVersion;
            this.layoutControlItemVersion.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemVersion.Name = ResourceStrings.GetString(271248709);
            this.layoutControlItemVersion.Size = new System.Drawing.Size(607, 28);
            this.layoutControlItemVersion.Text = ResourceStrings.GetString(271314989);
            this.layoutControlItemVersion.TextSize = new System.Drawing.Size(147, 17);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 56);
            this.emptySpaceItem1.Name = ResourceStrings.GetString(271248023);
            this.emptySpaceItem1.Size = new System.Drawing.Size(607, 29);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemComments
            // 
            this.layoutControlItemComments.Control = this.txtComments;
            this.layoutControlItemComments.Location = new System.Drawing.Point(0, 28);
            this.layoutControlItemComments.Name = ResourceStrings.GetString(271248046);
            this.layoutControlItemComments.Size = new System.Drawing.Size(607, 28);
            this.layoutControlItemComments.Text = ResourceStrings.GetString(271314968);
            this.layoutControlItemComments.TextSize = new System.Drawing.Size(147, 17);
            // 
            // layoutControlItemOK
            // 
            this.layoutControlItemOK.AppearanceItemCaption.Font = new System.Drawing.Font(ResourceStrings.GetString(271248720), 8.25F);
            this.layoutControlItemOK.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItemOK.Control = this.buttonOK;
            this.layoutControlItemOK.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemOK.CustomizationFormText = ResourceStrings.GetString(271248709);
            this.layoutControlItemOK.Location = new System.Drawing.Point(457, 106);
            this.layoutControlItemOK.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemOK.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemOK.Name = ResourceStrings.GetString(271244227);
            this.layoutControlItemOK.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItemOK.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemOK.Text = ResourceStrings.GetString(271248709);
            this.layoutControlItemOK.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemOK.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemOK.TextVisible = false;
            // 
            // layoutControlItemCancel
            // 
            this.layoutControlItemCancel.AppearanceItemCaption.Font = new System.Drawing.Font(ResourceStrings.GetString(271248720), 8.25F);
            this.layoutControlItemCancel.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItemCancel.Control = this.buttonCancel;
            this.layoutControlItemCancel.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemCancel.CustomizationFormText = ResourceStrings.GetString(271248046);
            this.layoutControlItemCancel.Location = new System.Drawing.Point(537, 106);
            this.layoutControlItemCancel.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemCancel.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemCancel.Name = ResourceStrings.GetString(271244068);
            this.layoutControlItemCancel.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItemCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemCancel.Text = ResourceStrings.GetString(271248046);
            this.layoutControlItemCancel.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCancel.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.AppearanceItemCaption.Font = new System.Drawing.Font(ResourceStrings.GetString(271248720), 8.25F);
            this.emptySpaceItem2.AppearanceItemCaption.Options.UseFont = true;
            this.emptySpaceItem2.CustomizationFormText = ResourceStrings.GetString(271248023);
            this.emptySpaceItem2.Location = new System.Drawing.Point(527, 106);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem2.Name = ResourceStrings.GetString(271248125);
            this.emptySpaceItem2.Size = new System.Drawing.Size(10, 27);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.Text = ResourceStrings.GetString(271248023);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.AppearanceItemCaption.Font = new System.Drawing.Font(ResourceStrings.GetString(271248720), 8.25F);
            this.emptySpaceItem3.AppearanceItemCaption.Options.UseFont = true;
            this.emptySpaceItem3.CustomizationFormText = ResourceStrings.GetString(271248125);
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 106);
            this.emptySpaceItem3.Name = ResourceStrings.GetString(271248107);
            this.emptySpaceItem3.Size = new System.Drawing.Size(457, 27);
            this.emptySpaceItem3.Text = ResourceStrings.GetString(271248125);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblAzureMessage
            // 
            this.lblAzureMessage.AllowHotTrack = false;
            this.lblAzureMessage.AppearanceItemCaption.ForeColor = System.Drawing.Color.Red;
            this.lblAzureMessage.AppearanceItemCaption.Options.UseForeColor = true;
            this.lblAzureMessage.Location = new System.Drawing.Point(0, 85);
            this.lblAzureMessage.Name = ResourceStrings.GetString(271314950);
            this.lblAzureMessage.Size = new System.Drawing.Size(607, 21);
            this.lblAzureMessage.TextSize = new System.Drawing.Size(147, 17);
            // 
            // frmAzureUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 153);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.Image = (System.Drawing.Image)resources.GetObject(ResourceStrings.GetString(271315048));
            this.Name = ResourceStrings.GetString(271315015);
            this.Text = ResourceStrings.GetString(271315372);
            this.Load += new System.EventHandler(this.FrmAzureUpload_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtComments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemComments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAzureMessage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
