/*
 * Shows a DevExpress wait form with a status line, a progress bar, a progress line under it and a
 * Cancel button, all driven through ProcessCommand with WaitFormCommand values. A worker sends an
 * object implementing ILocked with SendObject, and Cancel then sets its IsCanceled flag. Clicks
 * before any object is sent do nothing.
 */
namespace PelteDex.RenraBex {
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraWaitForm;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    
    public class WaitForm1 : WaitForm {
        private object sentObject;
        
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
        
        private DevExpress.XtraEditors.LabelControl labelControl2;
        
        private DevExpress.XtraEditors.LabelControl labelControl3;
        
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Clears the designer text "Loading..." so the status line stays blank until
        /// SetDisplayText arrives. The font is applied after InitializeComponent, once the controls
        /// exist.
        /// </summary>
        public WaitForm1() {
            this.InitializeComponent();
            ControlFontUpdater.ApplyFont(this, EncodedStrings.qq(1896785838));
            this.labelControl2.Text = string.Empty;
        }
        
        public override void SetCaption(string caption) {
            base.SetCaption(caption);
        }
        
        public override void SetDescription(string description) {
            base.SetDescription(description);
        }
        
        /// <summary>
        /// The command must be a WaitFormCommand, and its argument must match: a boxed int for
        /// SetProgress and SetMaxValue, a string for the text commands. Otherwise the cast throws.
        /// Each command is passed to the base form first.
        /// </summary>
        public override void ProcessCommand(System.Enum cmd, object arg) {
            base.ProcessCommand(cmd, arg);
            WaitFormCommand command = ((WaitFormCommand)(cmd));
            if ((command == WaitFormCommand.SetProgress)) {
                int val = ((int)(arg));
                this.progressBarControl.Position = val;
            }
            if ((command == WaitFormCommand.SetProgressText)) {
                string val = ((string)(arg));
                this.labelControl3.Text = val;
            }
            if ((command == WaitFormCommand.SetDisplayText)) {
                string val = ((string)(arg));
                this.labelControl2.Text = val;
            }
            if ((command == WaitFormCommand.SetProgress)) {
                int val = ((int)(arg));
                this.progressBarControl.Position = val;
            }
            if ((command == WaitFormCommand.SetMaxValue)) {
                int val = ((int)(arg));
                this.progressBarControl.Properties.Maximum = val;
            }
            if ((command == WaitFormCommand.SendObject)) {
                this.sentObject = arg;
            }
        }

        /// <summary>
        /// Only sets the flag on the sent object; this handler does not close the form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            if ((this.sentObject != null)) {
                ((ILocked)(this.sentObject)).IsCanceled = true;
            }
        }

        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitForm1));
            this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBarControl
            // 
            this.progressBarControl.Location = new System.Drawing.Point(28, 52);
            this.progressBarControl.Name = "progressBarControl";
            this.progressBarControl.Properties.ShowTitle = true;
            this.progressBarControl.Size = new System.Drawing.Size(389, 14);
            this.progressBarControl.TabIndex = 0;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(28, 30);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(55, 13);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "Loading...";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(28, 68);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(389, 15);
            this.labelControl3.TabIndex = 2;
            this.labelControl3.Text = "Test";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(185, 95);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // WaitForm1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(450, 130);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.progressBarControl);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WaitForm1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "";
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        public enum WaitFormCommand {
            
            SetProgress,
            
            SetMaxValue,
            
            SetProgressText,
            
            SendObject,
            
            SetDisplayText,
        }
    }
}
