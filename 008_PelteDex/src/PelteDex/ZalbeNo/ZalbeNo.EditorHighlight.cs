/*
 * Two event handlers set the active in-place editor of the tree list or the grid view to the same
 * fixed background colour.
 */
using DevExpress.XtraBars.Ribbon;
using System;
using System.Drawing;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        private void HighlightTreeEditor(object sender, EventArgs e)
        {
            // Expects an editor to be open when this handler is raised.
            this.treeList.ActiveEditor.BackColor = Color.FromArgb(255, 204, 51);
        }

        private void HighlightGridEditor(object sender, EventArgs e)
        {
            this.gridView.ActiveEditor.BackColor = Color.FromArgb(255, 204, 51);
        }
    }
}
