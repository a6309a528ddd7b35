using System;
using CalviRix.Class.Interface;
using DevExpress.XtraWaitForm;

namespace CalviRix.Forms
{
    /// <summary>
    /// Wait form of the family update: shows
    /// the caption and the file being updated (SetWaitFormDescription), and its Cancel button
    /// raises IsCanceled on the ILocked object sent with SendObject, which the update loop polls.
    /// </summary>
    public class UpdateFileProgress : WaitForm
    {
        public enum WaitFormCommand
        {
            SendObject
        }

        private object waitFormContext_;
        private ProgressPanel progressPanel1;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        public UpdateFileProgress()
        {
            InitializeComponent();
        }

        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
            progressPanel1.Caption = caption;
        }

        public override void SetDescription(string description)
        {
            base.SetDescription(description);
            progressPanel1.Description = description;
        }

        public override void ProcessCommand(Enum cmd, object arg)
        {
            base.ProcessCommand(cmd, arg);
            if (cmd is WaitFormCommand command && command == WaitFormCommand.SendObject)
            {
                waitFormContext_ = arg;
            }
        }

        /// <summary>
        /// Only raises the flag; the form stays open until the update loop sees it and closes it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (waitFormContext_ is ILocked locked)
            {
                locked.IsCanceled = true;
            }
        }

        private void InitializeComponent()
        {
            this.progressPanel1 = new ProgressPanel();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // progressPanel1
            this.progressPanel1.Caption = "Please wait";
            this.progressPanel1.Description = "Updating families...";
            this.progressPanel1.Location = new System.Drawing.Point(12, 12);
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.Size = new System.Drawing.Size(420, 66);
            // btnCancel
            this.btnCancel.Location = new System.Drawing.Point(357, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // UpdateFileProgress
            this.ClientSize = new System.Drawing.Size(444, 119);
            this.Controls.Add(this.progressPanel1);
            this.Controls.Add(this.btnCancel);
            this.Name = "UpdateFileProgress";
            this.Text = "Updating";
            this.ResumeLayout(false);
        }
    }
}
