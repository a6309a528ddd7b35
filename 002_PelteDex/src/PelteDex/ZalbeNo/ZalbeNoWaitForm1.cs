/*
 * Shows a DevExpress wait form with a progress bar, a progress caption and a display text, all
 * updated through ProcessCommand using WaitFormCommand values. SendObject stores an object that
 * the cancel button later marks as canceled through ILocked. The form never stops the work itself,
 * so the worker has to check that flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelteDex.RenraBex;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;

namespace PelteDex.ZalbeNo
{
    public class ZalbeNoWaitForm1 : WaitForm
    {
        private ProgressBarControl progressBarControl1;

        private LabelControl progressTextLabel;
        private LabelControl displayTextLabel;
        private SimpleButton simpleButton1;
        
        private object lockedObject; 

        public ZalbeNoWaitForm1()
        {
            InitializeComponent();
            FontHelper.ApplyFont(this, StringTable.GetString(-1962643394));
            // Clears the designer placeholder, so no text shows until a SetDisplayText command
            // arrives.
            displayTextLabel.Text = string.Empty;
        }

        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
        }

        public override void SetDescription(string description)
        {
            base.SetDescription(description);
        }

        public override void ProcessCommand(Enum cmd, object arg)
        {
            base.ProcessCommand(cmd, arg);
            // A cmd of any other enum type throws here. arg must be an int for SetProgress and
            // SetMaxValue and a string for the text commands, or the cast fails.
            var command = (WaitFormCommand)cmd;
            if (command == WaitFormCommand.SetProgress)
            {
                progressBarControl1.Position = (int)arg;
            }

            if (command == WaitFormCommand.SetProgressText)
            {
                progressTextLabel.Text = (string)arg;
            }

            if (command == WaitFormCommand.SetDisplayText)
            {
                displayTextLabel.Text = (string)arg;
            }
            
            if (command == WaitFormCommand.SetProgress)
            {
                progressBarControl1.Position = (int)arg;
            }

            if (command == WaitFormCommand.SetMaxValue)
            {
                // Send this before SetProgress. Otherwise a position such as 150 is measured
                // against the earlier maximum.
                progressBarControl1.Properties.Maximum = (int)arg;
            }

            if (command == WaitFormCommand.SendObject)
            {
                // Cancel later casts this object to ILocked, so it must implement that interface.
                lockedObject = arg;
            }
        }

        private void Cancel(object sender, EventArgs e)
        {
            // Clicking before any SendObject does nothing, and the click never closes the form.
            if (lockedObject != null)
                ((ILocked)lockedObject).IsCanceled = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ZalbeNoWaitForm1));
            this.progressBarControl1 = new ProgressBarControl();
            this.displayTextLabel = new LabelControl();
            this.progressTextLabel = new LabelControl();
            this.simpleButton1 = new SimpleButton();
            this.progressBarControl1.Properties.BeginInit();
            base.SuspendLayout();
            this.progressBarControl1.Location = new Point(28, 52);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Properties.ShowTitle = true;
            this.progressBarControl1.Size = new Size(389, 14);
            this.progressBarControl1.TabIndex = 0;
            this.displayTextLabel.Location = new Point(28, 30);
            this.displayTextLabel.Name = "loadingLabel";
            this.displayTextLabel.Size = new Size(55, 13);
            this.displayTextLabel.TabIndex = 1;
            this.displayTextLabel.Text = "正在加载...";
            this.progressTextLabel.Appearance.Options.UseTextOptions = true;
            this.progressTextLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.progressTextLabel.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.progressTextLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.progressTextLabel.Location = new Point(28, 68);
            this.progressTextLabel.Name = "progressTextLabel";
            this.progressTextLabel.Size = new Size(389, 15);
            this.progressTextLabel.TabIndex = 2;
            this.progressTextLabel.Text = "progress";
            this.simpleButton1.Location = new Point(185, 95);
            this.simpleButton1.Name = "cancelButton";
            this.simpleButton1.Size = new Size(75, 23);
            this.simpleButton1.TabIndex = 3;
            this.simpleButton1.Text = "取消";
            this.simpleButton1.Click += this.Cancel;
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.ClientSize = new Size(450, 130);
            base.Controls.Add(this.simpleButton1);
            base.Controls.Add(this.progressTextLabel);
            base.Controls.Add(this.displayTextLabel);
            base.Controls.Add(this.progressBarControl1);
            this.DoubleBuffered = true;
            base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            base.Name = "ZalbeNoWaitForm1";
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "下載";
            this.progressBarControl1.Properties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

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
