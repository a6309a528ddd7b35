/*
 * A DevExpress wait dialog with a progress bar, a display label, a progress-text label and a
 * Cancel button. It is driven entirely through ProcessCommand with WaitFormCommand values.
 * SendObject hands in a context object. Cancel later casts that object to ILocked and sets its
 * IsCanceled flag, without closing the form.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraWaitForm;

namespace PelteDex.RenraBex
{
    public class WaitForm1 : WaitForm
    {
        private object waitFormContext_ = null;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private DevExpress.XtraEditors.LabelControl progressPanel1;
        private DevExpress.XtraEditors.LabelControl lblProgressArea;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.ComponentModel.IContainer components = null;

        public WaitForm1()
        {
            InitializeComponent();
            // Applied after InitializeComponent, because the controls must exist for the font to
            // reach them.
            FontHelper.ApplyFont(this, "S_WaitForm");
            // Clears the designer text "Processing", so the label stays blank until SetDisplayText
            // arrives.
            this.progressPanel1.Text = string.Empty;
        }
        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
        }
        public override void SetDescription(string description)
        {
            base.SetDescription(description);
        }
        /// <summary>
        /// cmd must be a WaitFormCommand, otherwise the cast throws. SetProgress and SetMaxValue
        /// expect an int in arg, the two text commands expect a string, and SendObject accepts any
        /// object.
        /// </summary>
        public override void ProcessCommand(Enum cmd, object arg)
        {
            base.ProcessCommand(cmd, arg);
            WaitForm1.WaitFormCommand switchCmd = (WaitForm1.WaitFormCommand)cmd;
            if (switchCmd == WaitFormCommand.SetProgress)
            {
                int progress = (int)arg;
                this.progressBarControl1.Position = progress;
            }
            if (switchCmd == WaitFormCommand.SetProgressText)
            {
                var progressText = (string)arg;
                this.lblProgressArea.Text = progressText;
            }
            if (switchCmd == WaitFormCommand.SetDisplayText)
            {
                var displayText = (string)arg;
                this.progressPanel1.Text = displayText;
            }
            if (switchCmd == WaitFormCommand.SetProgress)
            {
                int progress = (int)arg;
                this.progressBarControl1.Position = progress;
            }
            if (switchCmd == WaitFormCommand.SetMaxValue)
            {
                int maxValue = (int)arg;
                this.progressBarControl1.Properties.Maximum = maxValue;
            }
            if (switchCmd == WaitFormCommand.SendObject)
            {
                // Kept only for the Cancel handler. A later SendObject replaces it.
                waitFormContext_ = arg;
            }


        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Does nothing until SendObject has supplied a context. The cast requires that context
            // to implement ILocked.
            if (waitFormContext_ != null) ((ILocked)waitFormContext_).IsCanceled = true;

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitForm1));
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.progressPanel1 = new DevExpress.XtraEditors.LabelControl();
            this.lblProgressArea = new DevExpress.XtraEditors.LabelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBarControl1
            // 
            this.progressBarControl1.Location = new System.Drawing.Point(28, 52);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Properties.ShowTitle = true;
            this.progressBarControl1.Size = new System.Drawing.Size(389, 14);
            this.progressBarControl1.TabIndex = 0;
            // 
            // progressPanel1
            // 
            this.progressPanel1.Location = new System.Drawing.Point(28, 30);
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.Size = new System.Drawing.Size(55, 13);
            this.progressPanel1.TabIndex = 1;
            this.progressPanel1.Text = "Processing";
            // 
            // lblProgressArea
            // 
            this.lblProgressArea.Appearance.Options.UseTextOptions = true;
            this.lblProgressArea.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblProgressArea.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblProgressArea.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblProgressArea.Location = new System.Drawing.Point(28, 68);
            this.lblProgressArea.Name = "lblProgressArea";
            this.lblProgressArea.Size = new System.Drawing.Size(389, 15);
            this.lblProgressArea.TabIndex = 2;
            this.lblProgressArea.Text = "Doing this, doing that...";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(185, 95);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // WaitForm1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(450, 130);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblProgressArea);
            this.Controls.Add(this.progressPanel1);
            this.Controls.Add(this.progressBarControl1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WaitForm1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Working...";
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Members have the implicit values 0 to 4 in declaration order. Reordering them changes
        /// the numbers behind any command value stored or passed as an integer.
        /// </summary>
        public enum WaitFormCommand
        {
            SetProgress,
            SetMaxValue,
            SetProgressText,
            SendObject,
            SetDisplayText
        }

    }
}
