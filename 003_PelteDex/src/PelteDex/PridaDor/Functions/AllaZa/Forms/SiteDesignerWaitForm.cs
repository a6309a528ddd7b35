/*
 * Shows a progress bar, an operation label, a display text label and a Cancel button while work
 * runs. Callers drive it through ProcessCommand with a WaitFormCommand and an argument that each
 * command casts to its own type: int for progress and maximum, string for the two labels.
 * SendObject and SetProgressReporter store the objects that Cancel acts on. A stored reporter
 * takes precedence: Cancel asks for confirmation, then calls its Cancel; without one, the passed
 * object is flagged as canceled through ILocked.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.RenraBex;
using DevExpress.XtraWaitForm;
using System;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

public partial class SiteDesignerWaitForm : WaitForm
{
    /// <summary>
    /// Target of the fallback cancel path; it must implement ILocked by the time Cancel is pressed.
    /// </summary>
    private object? _passedObject;
    private SDProgressReporter? _progressReporter;
    public enum WaitFormCommand
    {
        ///<summary>Specifies the command that changes the progress of a running operation. A progress value is specified with the arg parameter.</summary>
        SetProgress,
        ///<summary>Specifies the command that sets the total amount of work needed to be done by a running operation. A total amount value is specified with the arg parameter.</summary>
        SetMaxValue,
        /// <summary>
        /// Sets labelOperation from a string argument.
        /// </summary>
        SetProgressText,
        SendObject,
        /// <summary>
        /// Sets labelDisplayText from a string argument.
        /// </summary>
        SetDisplayText,
        /// <summary>
        /// Stores the reporter that Cancel uses; an argument of any other type stores null.
        /// </summary>
        SetProgressReporter
    }

    public SiteDesignerWaitForm()
    {
        this.InitializeComponent();
        FontHelper.ApplyFontToControl(this, "Black");
        // Clears the designer's placeholder text until a SetDisplayText command arrives.
        this.labelDisplayText.Text = string.Empty;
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
        // The cast through object unboxes cmd as a WaitFormCommand before comparing.
        if ((WaitFormCommand)(object)cmd == WaitFormCommand.SetProgress)
        {
            var p = (int)arg;
            this.progressBarControl1.Position = p;
        }
        if ((WaitFormCommand)(object)cmd == WaitFormCommand.SetProgressText)
        {
            var p = (string)arg;
            this.labelOperation.Text = p;
        }
        if ((WaitFormCommand)(object)cmd == WaitFormCommand.SetDisplayText)
        {
            var p = (string)arg;
            this.labelDisplayText.Text = p;
        }
        if ((WaitFormCommand)(object)cmd == WaitFormCommand.SetProgress)
        {
            var p = (int)arg;
            this.progressBarControl1.Position = p;
        }
        // The progress bar's Maximum, the scale SetProgress positions are measured against.
        if ((WaitFormCommand)(object)cmd == WaitFormCommand.SetMaxValue)
        {
            var p = (int)arg;
            this.progressBarControl1.Properties.Maximum = p;
        }
        if ((WaitFormCommand)(object)cmd == WaitFormCommand.SendObject)
        {
            _passedObject = arg;
        }
        if ((WaitFormCommand)(object)cmd == WaitFormCommand.SetProgressReporter)
        {
            _progressReporter = arg as SDProgressReporter;
        }
    }


    private void button1_Click(object sender, EventArgs e)
    {
        if (_progressReporter != null)
        {
            bool res = DevExpress.XtraEditors.XtraMessageBox.Show("Are you sure you want to cancel Sync",
                "Question",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;

            if (res)
            {
                // The labels and disabled button show the cancel was sent, and stop it being sent
                // twice.
                _progressReporter.Cancel();
                this.labelDisplayText.Text = "Sync is cancelled";
                this.labelOperation.Text = "Please wait...";
                button1.Enabled = false;
            }
        }
        else
        {
            // With neither a reporter nor an object stored, Cancel does nothing.
            if (_passedObject != null)
            {
                ((ILocked)_passedObject).IsCanceled = true;
            }
        }
    }
    /// <summary>
    /// Cleanup resources
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
