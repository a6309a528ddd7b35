/*
 * Two click handlers give the active editor of awt or of avl the same amber background, RGB 255,
 * 204, 51.
 */
using System;
using System.Drawing;
using DevExpress.XtraBars.Ribbon;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
	{
		private void TreeView_Click(object sender, EventArgs e)
		{
			awt.ActiveEditor.BackColor = Color.FromArgb(255, 204, 51);
		}

		private void GridView_Click(object sender, EventArgs e)
		{
			// Uses the same colour as the handler above.
			avl.ActiveEditor.BackColor = Color.FromArgb(255, 204, 51);
		}
    }
}
