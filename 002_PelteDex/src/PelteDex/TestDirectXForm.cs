/*
 * Defines a DevExpress DirectX form. InitializeComponent sets its layout and loads its HTML
 * template styles and markup from the form's resources.
 */
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Drawing;
using System.Resources;

namespace PelteDex
{
    public class TestDirectXForm : DevExpress.XtraEditors.DirectXForm
    {
        private DirectXFormContainerControl directXFormContainerControl;
        private BehaviorManager behaviorManager;
        /// <summary>
        /// Owns the behavior manager, so disposing this container also disposes it.
        /// </summary>
        private IContainer components = null;
        public TestDirectXForm()
        {           
            this.InitializeComponent();
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestDirectXForm));
            this.directXFormContainerControl = new DevExpress.XtraEditors.DirectXFormContainerControl();
            this.behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).BeginInit();
            this.SuspendLayout();
            // 
            // directXFormContainerControl
            // 
            this.directXFormContainerControl.Location = new System.Drawing.Point(31, 79);
            this.directXFormContainerControl.Name = "directXFormContainerControl";
            this.directXFormContainerControl.Size = new System.Drawing.Size(567, 283);
            this.directXFormContainerControl.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ChildControls.Add(this.directXFormContainerControl);
            this.ClientSize = new System.Drawing.Size(629, 463);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.HtmlTemplate.Styles = resources.GetString("TestDirectXForm.HtmlTemplate.Styles");
            this.HtmlTemplate.Template = resources.GetString("TestDirectXForm.HtmlTemplate.Template");
            this.Name = "TestDirectXForm";
            this.Text = "TestDirectXForm";
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).EndInit();
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, not from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
