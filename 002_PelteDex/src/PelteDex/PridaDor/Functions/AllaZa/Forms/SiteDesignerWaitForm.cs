/*
 * A wait dialog that shows progress and status text, receiving its updates through ProcessCommand
 * with WaitFormCommand values. The caller supplies either a progress reporter or a lockable data
 * object. The Cancel button acts on whichever was supplied: it asks the reporter to cancel after
 * the user confirms, or sets the object's IsCanceled flag directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;
using PelteDex.RenraBex;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerWaitForm : WaitForm
    {
        /// <summary>
        /// Set by SendObject and cast to ILocked only when Cancel is pressed without a progress
        /// reporter.
        /// </summary>
        private object DataSourceProduct;

        private SDProgressReporter _progressReporter;

        public enum WaitFormCommand
        {
            SetProgress,
            SetMaxValue,
            SetProgressText,
            SendObject,
            SetDisplayText,
            SetProgressReporter
        }

        public SiteDesignerWaitForm()
        {
            InitializeComponent();
            FontHelper.ApplyFont(this, "Segoe UI");
            // The designer's "Please wait" text is cleared, so the label stays blank until
            // SetDisplayText arrives.
            this.label1.Text = string.Empty;
        }

        #region Overrides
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
            // Any enum other than WaitFormCommand throws InvalidCastException here. Each command
            // expects a matching arg type: int for progress and maximum, string for the texts, and
            // SDProgressReporter for SetProgressReporter.
            WaitFormCommand command = (WaitFormCommand)cmd;
            if (command == WaitFormCommand.SetProgress)
            {
                progressBarControl1.Position = (int)arg;
            }
            if (command == WaitFormCommand.SetProgressText)
            {
                this.label2.Text = (string)arg;
            }
            if (command == WaitFormCommand.SetDisplayText)
            {
                this.label1.Text = (string)arg;
            }
            if (command == WaitFormCommand.SetProgress)
            {
                progressBarControl1.Position = (int)arg;
            }
            if (command == WaitFormCommand.SetMaxValue)
            {
                progressBarControl1.Properties.Maximum = (int)arg;
            }
            if (command == WaitFormCommand.SendObject)
            {
                DataSourceProduct = arg;
            }
            if (command == WaitFormCommand.SetProgressReporter)
            {
                // Uses "as", so an arg of another type leaves the reporter null, and Cancel then
                // falls back to DataSourceProduct.
                _progressReporter = arg as SDProgressReporter;
            }
        }
        #endregion

        /// <summary>
        /// The reporter takes precedence over the data object. If neither was supplied, the button
        /// does nothing.
        /// </summary>
        private void CancelButton(object sender, EventArgs e)
        {
            if (_progressReporter != null)
            {
                var result = XtraMessageBox.Show("Are you sure you want to cancel the Site Designer process?",
                "Cancel Site Designer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    _progressReporter.Cancel();
                    label1.Text = "Cancellation requested.";
                    label2.Text = "Waiting for current operations to finish...";
                    // The button is disabled so cancellation cannot be requested twice while
                    // operations finish.
                    simpleButton1.Enabled = false;
                }
            }
            else if (DataSourceProduct != null)
            {
                ((ILocked)DataSourceProduct).IsCanceled = true;
            }
        }
    }
}
