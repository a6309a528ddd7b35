/*
 * Shows a progress dialog whose bar, labels and cancel target are set by WaitFormCommand messages
 * passed to ProcessCommand. SetProgressReporter and SendObject store the object the cancel button
 * acts on. A stored reporter takes precedence, and only when none is stored does cancelling set
 * IsCanceled on the sent object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.RenraBex;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

public class SiteDesignerWaitForm : WaitForm
{
#pragma warning disable IDE1006 // Naming Styles
    /// <summary>
    /// ProcessCommand expects these argument types: int for SetProgress and SetMaxValue, string for
    /// the two text commands, an ILocked object for SendObject and an SDProgressReporter for
    /// SetProgressReporter.
    /// </summary>
    public enum WaitFormCommand
    {
        SetProgress,
        SetMaxValue,
        SetProgressText,
        SendObject,
        SetDisplayText,
        SetProgressReporter
    }
#pragma warning restore IDE1006 // Naming Styles

    private object sender;
    private SDProgressReporter progressReporter;
    private ProgressBarControl progressBar;
    private LabelControl descriptionLabel;
    private LabelControl progressLabel;
    private SimpleButton cancelButton;
    private IContainer components = null;

    /// <summary>
    /// Fonts are applied after InitializeComponent so the controls exist, and the description
    /// starts empty instead of showing its designer text.
    /// </summary>
    public SiteDesignerWaitForm()
    {
        InitializeComponent();
        FontApplier.ApplyFontToControls(this, StringTable.zs(-510981527));
        descriptionLabel.Text = string.Empty;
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
    /// cmd must be a WaitFormCommand and arg must match its command's type, because both are cast
    /// directly and a mismatch throws.
    /// </summary>
    public override void ProcessCommand(Enum cmd, object arg)
    {
        base.ProcessCommand(cmd, arg);
        var command = (WaitFormCommand)cmd;
        if (command == WaitFormCommand.SetProgress)
        {
            int val = (int)arg;
            progressBar.Position = val;
        }
        if (command == WaitFormCommand.SetProgressText)
        {
            var val = (string)arg;
            progressLabel.Text = val;
        }
        if (command == WaitFormCommand.SetDisplayText)
        {
            var val = (string)arg;
            descriptionLabel.Text = val;
        }
        if (command == WaitFormCommand.SetProgress)
        {
            int val = (int)arg;
            progressBar.Position = val;
        }
        if (command == WaitFormCommand.SetMaxValue)
        {
            int val = (int)arg;
            progressBar.Properties.Maximum = val;
        }
        if (command == WaitFormCommand.SendObject)
        {
            sender = arg;
        }
        if (command == WaitFormCommand.SetProgressReporter)
        {
            // The as cast stores null for any other argument, which sends the cancel button back
            // to the sent-object path.
            progressReporter = arg as SDProgressReporter;
        }
    }

    /// <summary>
    /// With a reporter, the user must confirm before it is cancelled, and the button is then
    /// disabled so the cancel is issued once while remaining tasks finish. Without one, a sent
    /// object is marked canceled with no confirmation; with neither, the click does nothing.
    /// </summary>
    private void OnCancelButtonClick(object sender, EventArgs e)
    {
        if (progressReporter != null)
        {
            if (XtraMessageBox.Show(StringTable.zs(-510958304), StringTable.zs(-510958264), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.progressReporter.Cancel();
                descriptionLabel.Text = "Canceling AllaZa Sync Operation: Waiting for remaining tasks to complete...";
                progressLabel.Text = "";
                cancelButton.Enabled = false;
            }
        }
        else if (this.sender != null)
        {
            ((ILocked)this.sender).IsCanceled = true;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(SiteDesignerWaitForm));
        this.progressBar = new ProgressBarControl();
        this.descriptionLabel = new LabelControl();
        this.progressLabel = new LabelControl();
        this.cancelButton = new SimpleButton();
        ((ISupportInitialize)(this.progressBar.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // progressBar
        // 
        this.progressBar.Location = new Point(28, 52);
        this.progressBar.Name = StringTable.zs(-510958207);
        this.progressBar.Properties.ShowTitle = true;
        this.progressBar.Size = new Size(389, 14);
        this.progressBar.TabIndex = 0;
        // 
        // descriptionLabel
        // 
        this.descriptionLabel.Location = new Point(28, 30);
        this.descriptionLabel.Name = StringTable.zs(-510976142);
        this.descriptionLabel.Size = new Size(55, 13);
        this.descriptionLabel.TabIndex = 1;
        this.descriptionLabel.Text = StringTable.zs(-510958101);
        // 
        // progressLabel
        // 
        this.progressLabel.Appearance.Options.UseTextOptions = true;
        this.progressLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
        this.progressLabel.Appearance.TextOptions.VAlignment = VertAlignment.Center;
        this.progressLabel.AutoSizeMode = LabelAutoSizeMode.None;
        this.progressLabel.Location = new Point(28, 68);
        this.progressLabel.Name = StringTable.zs(-510976104);
        this.progressLabel.Size = new Size(389, 15);
        this.progressLabel.TabIndex = 2;
        this.progressLabel.Text = StringTable.zs(-510976124);
        // 
        // cancelButton
        // 
        this.cancelButton.Location = new Point(185, 95);
        this.cancelButton.Name = StringTable.zs(-510976084);
        this.cancelButton.Size = new Size(75, 23);
        this.cancelButton.TabIndex = 3;
        this.cancelButton.Text = StringTable.zs(-510983762);
        this.cancelButton.Click += new EventHandler(this.OnCancelButtonClick);
        // 
        // SiteDesignerWaitForm
        // 
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(450, 130);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.progressLabel);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.progressBar);
        this.DoubleBuffered = true;
        this.Icon = (Icon)resources.GetObject(StringTable.zs(-510958124));
        this.Name = StringTable.zs(-510958139);
        this.StartPosition = FormStartPosition.Manual;
        this.Text = StringTable.zs(-510959064);
        ((ISupportInitialize)(this.progressBar.Properties)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
