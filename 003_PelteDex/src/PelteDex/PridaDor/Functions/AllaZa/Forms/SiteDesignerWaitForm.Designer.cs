namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

partial class SiteDesignerWaitForm
{
    private System.ComponentModel.IContainer components = null;

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteDesignerWaitForm));
        this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
        this.labelDisplayText = new DevExpress.XtraEditors.LabelControl();
        this.labelOperation = new DevExpress.XtraEditors.LabelControl();
        this.button1 = new DevExpress.XtraEditors.SimpleButton();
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
        // labelDisplayText
        // 
        this.labelDisplayText.Location = new System.Drawing.Point(28, 30);
        this.labelDisplayText.Name = "labelDisplayText";
        this.labelDisplayText.Size = new System.Drawing.Size(55, 13);
        this.labelDisplayText.TabIndex = 1;
        this.labelDisplayText.Text = "Display text";
        // 
        // labelOperation
        // 
        this.labelOperation.Appearance.Options.UseTextOptions = true;
        this.labelOperation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        this.labelOperation.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.labelOperation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.labelOperation.Location = new System.Drawing.Point(28, 68);
        this.labelOperation.Name = "labelOperation";
        this.labelOperation.Size = new System.Drawing.Size(389, 15);
        this.labelOperation.TabIndex = 2;
        this.labelOperation.Text = "Operation";
        // 
        // button1
        // 
        this.button1.Location = new System.Drawing.Point(185, 95);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(75, 23);
        this.button1.TabIndex = 3;
        this.button1.Text = "Cancel";
        this.button1.Click += new System.EventHandler(this.button1_Click);
        // 
        // SiteDesignerWaitForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(450, 130);
        this.Controls.Add(this.button1);
        this.Controls.Add(this.labelOperation);
        this.Controls.Add(this.labelDisplayText);
        this.Controls.Add(this.progressBarControl1);
        this.DoubleBuffered = true;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "SiteDesignerWaitForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Please wait";
        ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
    private DevExpress.XtraEditors.LabelControl labelDisplayText;
    private DevExpress.XtraEditors.LabelControl labelOperation;
    private DevExpress.XtraEditors.SimpleButton button1;
}
