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
		private void CustomDrawRowFont(object a, RowObjectCustomDrawEventArgs b)
		{
			((CustomDrawEventArgs)b).Appearance.Font = new Font("VnArial Narrow Bold", ((CustomDrawEventArgs)b).Appearance.Font.Size, ((CustomDrawEventArgs)b).Appearance.Font.Style);
		}

		private void OnItemClick(object a, ItemClickEventArgs b)
		{
			ShowUpdateReport();
		}

		private void OnLookUpButtonPressed(object a, ButtonPressedEventArgs b)
		{
			// Only the glyph button applies the replacement. Other button kinds are ignored.
			if (b.Button.Kind == ButtonPredefines.Glyph)
			{
				LookUpEdit obj = a as LookUpEdit;
				if (obj == null)
				{
					return;
				}
				TreeList treeList = ((Control)obj).Parent as TreeList;
				if (treeList == null)
				{
					return;
				}
				ApplyReplacementToNode(treeList, b);
			}
		}

		private void OnCellValueChanged(object a, CellValueChangedEventArgs b)
		{
			OnBestFitTreeList(a, b);
		}

		private void OnCustomDrawNodeCell(object a, CustomDrawNodeCellEventArgs b)
		{
			// Drawing errors are swallowed so one bad cell cannot break painting of the whole
			// tree.
			try
			{
				if (b.Column.FieldName == "Số lượng")
				{
					TreeListNode node = ((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)b).Node;
					int num = CountLeafNodes(node);
					if (num > 0)
					{
						// Shows the group's own quantity followed by its leaf count in brackets,
						// e.g. a value of 12 over three leaf rows draws "12 (3)". Rows with no
						// children keep their plain value.
						string cellText = string.Format("{0} ({1})", b.CellValue, num);
						b.CellText = cellText;
					}
				}
				else if (b.Column.FieldName == "Tên mới")
				{
					// Group rows show "(nhiều)" only when their children disagree. Otherwise the
					// bound value is drawn unchanged.
					if (((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)b).Node.GetValue("IsParentNodeForMultipleGroups") is bool && (bool)((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)b).Node.GetValue("IsParentNodeForMultipleGroups"))
					{
						TreeListNode node2 = ((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)b).Node;
						if (HasMultipleDistinctValues(node2))
						{
							b.CellText = "(nhiều)";
						}
					}
				}
				else if (((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)b).Node.GetValue("IsParentNodeForMultipleGroups") is bool && (bool)((CustomDrawNodeEventArgs<StyleObjectInfoArgs>)b).Node.GetValue("IsParentNodeForMultipleGroups"))
				{
					// Other columns are blanked on group rows because they carry no per-element
					// value.
					b.CellText = string.Empty;
				}
			}
			catch (Exception)
			{
			}
		}

		private void RefreshParentNode(TreeListNode a)
		{
			TreeListNode parentNode = a.ParentNode;
			if (parentNode != null && (bool)parentNode.GetValue("IsParentNodeForMultipleGroups"))
			{
				treeList.RefreshNode(parentNode);
			}
		}

		/// <summary>
		/// Returns true as soon as two different non-empty new names are seen among direct
		/// children. Group children and empty names are ignored, so a group whose children all
		/// share one name, or have none, counts as uniform.
		/// </summary>
		private bool HasMultipleDistinctValues(TreeListNode a)
		{
			HashSet<string> hashSet = new HashSet<string>();
			foreach (TreeListNode node in a.Nodes)
			{
				if ((bool)node.GetValue("IsParentNodeForMultipleGroups"))
				{
					continue;
				}
				try
				{
					string text = node.GetValue("Tên mới")?.ToString() ?? string.Empty;
					if (!string.IsNullOrEmpty(text))
					{
						hashSet.Add(text);
					}
					if (hashSet.Count > 1)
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
		/// Counts only rows with no children, recursing through subgroups, so intermediate group
		/// rows never add to the total. An empty node returns zero.
		/// </summary>
		private int CountLeafNodes(TreeListNode a)
		{
			int num = 0;
			if (a.Nodes == null)
			{
				return num;
			}
			foreach (TreeListNode node in a.Nodes)
			{
				if (node.HasChildren)
				{
					num += CountLeafNodes(node);
				}
				else
				{
					num++;
				}
			}
			return num;
		}

		private void OnCustomDrawButton(object a, CustomDrawButtonEventArgs b)
		{
		}

		private void OnPopupSelectionChanged(object a, PopupSelectionChangedEventArgs b)
		{
			if (!(a is LookUpEdit))
			{
				return;
			}
			TreeList obj = treeList;
			TreeListNode focusedNode = obj.FocusedNode;
			// After a child's selection changes, the parent is redrawn too, since its count and
			// "(nhiều)" text depend on its children.
			if (focusedNode != null && !(bool)focusedNode.GetValue("IsParentNodeForMultipleGroups"))
			{
				RefreshParentNode(focusedNode);
				obj.RefreshNode(focusedNode);
			}
		}

		private void OnLoadValues(object a, EventArgs b)
		{
			List<string> list = RefreshProductGrid(false);
		}

		private void OnReloadItemClick(object a, ItemClickEventArgs b)
		{
			List<string> list = RefreshProductGrid(true);
		}

		private void OnCustomColumnDisplayText(object a, CustomColumnDisplayTextEventArgs b)
		{
		}

		private void OnBestFitTreeList(object a, EventArgs b)
		{
			// Commits the active editor first so the column widths are fitted to the value just
			// entered.
			treeList.PostEditor();
			treeList.BestFitColumns();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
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
