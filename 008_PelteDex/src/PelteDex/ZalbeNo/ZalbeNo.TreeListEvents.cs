/*
 * Event handlers that shape how the tree list looks and reacts. Cell drawing adds leaf counts to
 * the "Số lượng" column. On group parent rows it shows "(nhiều)" in "Tên mới" when the children's
 * values differ, and blanks the other columns. Lookup editor events push replacements into nodes
 * and repaint the focused node and its group parent. Edits and reloads flow into column best-fit
 * and the product grid refresh, and disposal releases the fonts held in `_fontCache`.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CustomDrawEventArgs = DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs;
using RowObjectCustomDrawEventArgs = DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs;

namespace PelteDex.ZalbeNo
{
	public partial class ZalbeNo : RibbonForm
	{
		/// <summary>
		/// Only the font family changes; the size and style come from the appearance's current
		/// font.
		/// </summary>
		private void CustomDrawRowFont(object sender, RowObjectCustomDrawEventArgs e)
		{
			((CustomDrawEventArgs)e).Appearance.Font = new Font("VnArial Narrow Bold", ((CustomDrawEventArgs)e).Appearance.Font.Size, ((CustomDrawEventArgs)e).Appearance.Font.Style);
		}

		private void OnItemClick(object sender, ItemClickEventArgs e)
		{
			ShowUpdateReport();
		}

		private void OnLookUpButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			// Only the glyph button acts, and only when the editor is hosted in a TreeList;
			// anything else returns without changes.
			if (e.Button.Kind == ButtonPredefines.Glyph)
			{
				LookUpEdit lookUpEdit = sender as LookUpEdit;
				if (lookUpEdit == null)
				{
					return;
				}
				TreeList treeList = ((Control)lookUpEdit).Parent as TreeList;
				if (treeList == null)
				{
					return;
				}
				ApplyReplacementToNode(treeList, e);
			}
		}

		private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			OnBestFitTreeList(sender, e);
		}

		private void OnCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			try
			{
				// The count is appended only when the node has leaves, so leaf rows keep their
				// plain value. Example: a child with three leaves plus one leaf child gives 4, so
				// a value of 10 shows "10 (4)".
				if (e.Column.FieldName == "Số lượng")
				{
					TreeListNode node = ((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)e).Node;
					int leafCount = CountLeafNodes(node);
					if (leafCount > 0)
					{
						e.CellText = string.Format("{0} ({1})", e.CellValue, leafCount);
					}
				}
				else if (e.Column.FieldName == "Tên mới")
				{
					// The `is bool` test guards the cast, so nodes without a boolean flag keep
					// their text.
					if (((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)e).Node.GetValue("IsParentNodeForMultipleGroups") is bool && (bool)((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)e).Node.GetValue("IsParentNodeForMultipleGroups"))
					{
						if (HasMultipleDistinctValues(((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)e).Node))
						{
							e.CellText = "(nhiều)";
						}
					}
				}
				else if (((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)e).Node.GetValue("IsParentNodeForMultipleGroups") is bool && (bool)((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)e).Node.GetValue("IsParentNodeForMultipleGroups"))
				{
					// Group parent rows show nothing in the remaining columns.
					e.CellText = string.Empty;
				}
			}
			catch (Exception)
			{
			}
		}

		private void RefreshParentNode(TreeListNode node)
		{
			TreeListNode parentNode = node.ParentNode;
			if (parentNode != null && (bool)parentNode.GetValue("IsParentNodeForMultipleGroups"))
			{
				treeList.RefreshNode(parentNode);
			}
		}

		/// <summary>
		/// Nested group parents and empty names are skipped, and the method returns as soon as a
		/// second distinct name appears. Example: "A", "", "A", "B" returns true at "B", while all
		/// "A" returns false.
		/// </summary>
		private bool HasMultipleDistinctValues(TreeListNode parent)
		{
			HashSet<string> newNames = new HashSet<string>();
			foreach (TreeListNode node in parent.Nodes)
			{
				if ((bool)node.GetValue("IsParentNodeForMultipleGroups"))
				{
					continue;
				}
				try
				{
					string newName = node.GetValue("Tên mới")?.ToString() ?? string.Empty;
					if (!string.IsNullOrEmpty(newName))
					{
						newNames.Add(newName);
					}
					if (newNames.Count > 1)
					{
						return true;
					}
				}
				catch (Exception)
				{
				}
			}
			return false;
		}

		/// <summary>
		/// A node with no children counts as 0 here, not 1; only descendants without children are
		/// counted.
		/// </summary>
		private int CountLeafNodes(TreeListNode node)
		{
			int leafCount = 0;
			if (node.Nodes == null)
			{
				return leafCount;
			}
			foreach (TreeListNode child in node.Nodes)
			{
				if (child.HasChildren)
				{
					leafCount += CountLeafNodes(child);
				}
				else
				{
					leafCount++;
				}
			}
			return leafCount;
		}

		private void OnCustomDrawButton(object sender, CustomDrawButtonEventArgs e)
		{
		}

		private void OnPopupSelectionChanged(object sender, PopupSelectionChangedEventArgs e)
		{
			if (!(sender is LookUpEdit))
			{
				return;
			}
			// The form's treeList field supplies the focused node, not the sender. The parent is
			// refreshed too, so its "(nhiều)" text is recomputed.
			TreeListNode focusedNode = treeList.FocusedNode;
			if (focusedNode != null && !(bool)focusedNode.GetValue("IsParentNodeForMultipleGroups"))
			{
				RefreshParentNode(focusedNode);
				treeList.RefreshNode(focusedNode);
			}
		}

		private void OnLoadValues(object sender, EventArgs e)
		{
			RefreshProductGrid(false);
		}

		private void OnReloadItemClick(object sender, ItemClickEventArgs e)
		{
			RefreshProductGrid(true);
		}

		private void OnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
		}

		private void OnBestFitTreeList(object sender, EventArgs e)
		{
			// The pending editor value is committed first, so best-fit measures the new text.
			treeList.PostEditor();
			treeList.BestFitColumns();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The cached fonts are disposed here and the cache cleared, so none stays
				// reachable after disposal.
				foreach (var cachedFont in _fontCache.Values)
					cachedFont.Dispose();
				_fontCache.Clear();
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
