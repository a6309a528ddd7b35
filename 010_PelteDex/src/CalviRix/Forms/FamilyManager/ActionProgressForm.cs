using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;
using PelteDex.RenraBex;

namespace CalviRix.Forms.FamilyManager
{
    /// <summary>
    /// Wait form of the Family Manager run: shows the file being processed and the action running
    /// on it, each with its own progress bar. FamilyManagerForm drives it through
    /// SplashScreenManager.SendCommand; Cancel sets IsCanceled on the locker sent with SendObject.
    /// </summary>
    public class ActionProgressForm : WaitForm
    {
        /// <summary>
        /// Set by SendObject; cancelling casts it to ILocked.
        /// </summary>
        private object locker;

        private LabelControl fileNameLabel;
        private ProgressBarControl fileProgress;
        private LabelControl actionNameLabel;
        private ProgressBarControl actionProgress;
        private SimpleButton cancelButton;

        public enum WaitFormCommand
        {
            SendObject,
            SetFileName,
            SetFileProgress,
            SetFileProgressMax,
            SetActionName,
            SetActionProgress,
            SetActionProgressMax
        }

        public ActionProgressForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each arg is cast to the type its command expects: int for progress and maximum, string
        /// for names.
        /// </summary>
        public override void ProcessCommand(Enum cmd, object arg)
        {
            base.ProcessCommand(cmd, arg);
            switch ((WaitFormCommand)cmd)
            {
                case WaitFormCommand.SendObject:
                    locker = arg;
                    break;
                case WaitFormCommand.SetFileName:
                    fileNameLabel.Text = (string)arg;
                    break;
                case WaitFormCommand.SetFileProgress:
                    fileProgress.Position = (int)arg;
                    break;
                case WaitFormCommand.SetFileProgressMax:
                    fileProgress.Properties.Maximum = (int)arg;
                    break;
                case WaitFormCommand.SetActionName:
                    actionNameLabel.Text = (string)arg;
                    break;
                case WaitFormCommand.SetActionProgress:
                    actionProgress.Position = (int)arg;
                    break;
                case WaitFormCommand.SetActionProgressMax:
                    actionProgress.Properties.Maximum = (int)arg;
                    break;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (locker is ILocked locked)
            {
                locked.IsCanceled = true;
                // Disabled so the cancel is requested only once; the run stops at its next check.
                cancelButton.Enabled = false;
                actionNameLabel.Text = "Canceling...";
            }
        }

        private void InitializeComponent()
        {
            fileNameLabel = new LabelControl();
            fileProgress = new ProgressBarControl();
            actionNameLabel = new LabelControl();
            actionProgress = new ProgressBarControl();
            cancelButton = new SimpleButton();
            SuspendLayout();

            fileNameLabel.Location = new Point(12, 12);
            fileNameLabel.Size = new Size(376, 16);
            fileNameLabel.Name = "fileNameLabel";
            fileNameLabel.Text = string.Empty;

            fileProgress.Location = new Point(12, 32);
            fileProgress.Size = new Size(376, 18);
            fileProgress.Name = "fileProgress";

            actionNameLabel.Location = new Point(12, 60);
            actionNameLabel.Size = new Size(376, 16);
            actionNameLabel.Name = "actionNameLabel";
            actionNameLabel.Text = string.Empty;

            actionProgress.Location = new Point(12, 80);
            actionProgress.Size = new Size(376, 18);
            actionProgress.Name = "actionProgress";

            cancelButton.Location = new Point(313, 108);
            cancelButton.Size = new Size(75, 23);
            cancelButton.Name = "cancelButton";
            cancelButton.Text = "Cancel";
            cancelButton.Click += cancelButton_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(400, 143);
            Controls.Add(fileNameLabel);
            Controls.Add(fileProgress);
            Controls.Add(actionNameLabel);
            Controls.Add(actionProgress);
            Controls.Add(cancelButton);
            Name = "ActionProgressForm";
            Text = "Family Manager";
            ResumeLayout(false);
        }
    }
}
