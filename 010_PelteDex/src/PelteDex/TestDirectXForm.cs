/*
 * A designer-style DevExpress DirectX form that hosts one container control and loads its HTML
 * template styles and markup from the form's resources.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors;
namespace PelteDex {
    public class TestDirectXForm : DirectXForm {
        DirectXFormContainerControl directXFormContainerControl1;
        BehaviorManager behaviorManager1;
        private IContainer components = null;
        public TestDirectXForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Disposes the designer component container, which owns the behavior manager, before the
        /// base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing) { if(disposing && (components != null))components.Dispose(); base.Dispose(disposing); }
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ComponentResourceManager resources = new System.Resources.ComponentResourceManager(typeof(TestDirectXForm));
            this.directXFormContainerControl1 = new DirectXFormContainerControl();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            this.directXFormContainerControl1.Location = new System.Drawing.Point(31, 79);
            this.directXFormContainerControl1.Name = "directXFormContainerControl1";
            this.directXFormContainerControl1.Size = new System.Drawing.Size(567, 283);
            this.directXFormContainerControl1.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ChildControls.Add(directXFormContainerControl1);
            this.ClientSize = new System.Drawing.Size(629, 463);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.HtmlTemplate.Styles = resources.GetString("Style1.HtmlTemplate.Styles");
            this.HtmlTemplate.Template = resources.GetString("Style1.HtmlTemplate.Template");
            this.Name = "TestDirectXForm";
            this.Text = "TestDirectXForm";
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
