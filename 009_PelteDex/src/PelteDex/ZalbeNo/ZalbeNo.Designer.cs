using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using System.Linq.Expressions;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;

namespace PelteDex.ZalbeNo
{
	public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			while (true)
			{
				DialogResult result = saveFileDialog.ShowDialog();
				return;
			}
			
		}
		private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
		{
			while (true){
				try
				{
					DevExpress.XtraPrinting.XlsxExportOptionsEx xlsxExportOptions = new DevExpress.XtraPrinting.XlsxExportOptionsEx();
					xlsxExportOptions.AllowGrouping = DevExpress.Utils.DefaultBoolean.False;
					var isExists = System.IO.File.Exists(saveFileDialog.FileName);
					if (isExists)
					{
						var saveFileDialogFileName = saveFileDialog.FileName;
						System.IO.File.Delete(saveFileDialogFileName);
					}
		
					gridView.ExportToXlsx(saveFileDialog.FileName, xlsxExportOptions);
				}
				catch (Exception exception)
				{
					var currentMethod = System.Reflection.MethodBase.GetCurrentMethod();
					var Log = log4net.LogManager.GetLogger(currentMethod.DeclaringType);
					Log.Error("The exporting file to Excel is incompleted: " + exception.Message);
					XtraMessageBox.Show(exception.Message);
				}
				return;
			}
			
		}
		private void treeList1_Paint(object sender, EventArgs e)
		{
			DevExpress.XtraSplashScreen.SplashScreenManager.ActivateParentOnWaitFormClosing = false;
			DevExpress.XtraSplashScreen.SplashScreenManager.ActivateParentOnSplashFormClosing = false;
			gridView.GridControl.Refresh();
		}
		private void gridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawBandHeader(object sender, DevExpress.XtraGrid.Views.Base.CustomDrawObjectEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawCustButton(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawFooterCell(object sender, DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawFooter(object sender, DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawRowCellLRT(object sender, DevExpress.XtraGrid.Views.Base.RowGroupRowCellEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawGroupRowCellACD(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawFooterCellLRT(object sender, DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawRowGroupPanel(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}
		private void gridView_CustomDrawToolTip(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
		{
			while (true)
			{
				e.Appearance.Font = new System.Drawing.Font("Rubik", e.Appearance.Font.Size, e.Appearance.Font.Style);
				return;
			}
		}

		private void barButtonItem3_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CreateSheetAsync();
		}

		private void treeList_NodeChanging(object sender, DevExpress.XtraTreeList.NodeChangedEventArgs e)
		{
			var node = treeList.GetDataRecordByNode(e.Node) as TelnoBex.Classes.ProductNew;
			if (node == null) return;
			node.Selected = e.Node.Checked;
		}

		private void treeList_GetCustomNodeCellEdit(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e)
		{
			if (e.Node.Id < 0) return;
			if (e.Column.FieldName == "SelectedSymbol")
			{
				e.RepositoryItem = CategoryLookup;
			}
			if (e.Node.HasChildren)
			{
				if (e.Node.Nodes.FirstNode.HasChildren)
				{
					if (e.Column.FieldName == "SymbolNames")
					{
						e.RepositoryItem = null;
					}
				}
				else
				{
					if (e.Column.FieldName == "SymbolNames")
					{
						e.RepositoryItem = FamilySymbolsLookup;
					}
				}
			}
			else
			{
				if (e.Column.FieldName == "SymbolNames")
				{
					e.RepositoryItem = FamilySymbolsLookup;
				}
			}
			if (e.Column.FieldName == "SelectedSymbol")
			{
				var list = sender as TreeList;
				var nd = list.GetRow(e.Node.Id) as TelnoBex.Classes.ProductNew;
				var repo = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
				repo.Buttons.Add(new EditorButton(ButtonPredefines.Glyph));
				repo.Buttons[1].Image = (global::System.Drawing.Image)new ComponentResourceManager(typeof(ZalbeNo)).GetObject("small_edit_24x24");
				treeList.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
				repo.DataSource = nd.SymbolNames;
				repo.AsComboBox("SymbolName", "SymbolName");
				repo.DisplayMember = "SymbolName";
				e.RepositoryItem = repo;
				repo.EditValueChanged += SymbolNames_ValueChanged;
				repo.ButtonClick += RepositoryItem_ButtonClick;
			}
		}

		private void RepositoryItem_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
			{
				var editor = sender as DevExpress.XtraEditors.LookUpEdit;
				if (editor != null)
				{
					var p = editor.Parent as DevExpress.XtraTreeList.TreeList;
					if (p != null)
					{
						EditSymbols(p, e);
					}
				}

			}
		}

		private void SymbolNames_ValueChanged(object sender, EventArgs e)
		{
			var tris = sender as DevExpress.XtraEditors.LookUpEdit;
			var td = treeList.FocusedNode;
			var nd = treeList.GetRow(td.Id) as TelnoBex.Classes.ProductNew;
			if (nd != null)
			{
				if (nd.IsCategory)
				{
					var source = treeList.DataSource as BindingList<TelnoBex.Classes.ProductNew>;
					if (source != null)
					{
						var choice = source.Where(o => o.Selected).ToList();
						var selectedCount = choice.Where(o=>o.Selected).Count();
						if (selectedCount > 0)
						{
							foreach (var item in choice)
							{
								var val = tris.EditValue as TelnoBex.Classes.FamilySymbolSelection;
								if (val != null)
								{
									item.SelectedSymbol = val;
								}

								item.SymbolNames = nd.SymbolNames;

							}
						}
					}
				}

				CheckFamilySelectionStatus(td);

				treeList.RefreshNode(td);
			}
			treeList.PostEditor();
			treeList.BestFitColumns();

		}

		private void treeList_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
		{
			RefreshGridData();
		}

		private void treeList_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
		{
			try
			{
				if (e.Column.FieldName == "InstancesCount")
				{
					var current = e.Node;

					var count = GetFilteredChildNodeCount(current);
					if (count > 0)
					{
						string customCellText = $"{e.CellValue} ({count} filtered)";
						e.CellText = customCellText;
					}
				}
				else
				{
					if (e.Column.FieldName == "SelectedSymbol")
					{
						if (e.Node.GetValue("IsCategory") is bool)
						{
							var checkval = (bool)e.Node.GetValue("IsCategory");
							if (checkval)
							{
								var checkMix = IsCategoryAndMixOk(e.Node);
								if (checkMix)
								{
									e.CellText = "... Multiple";
								}
							}
						}
					}
					else
					{
						if (e.Node.GetValue("IsCategory") is bool)
						{
							var checkval = (bool)e.Node.GetValue("IsCategory");
							if (checkval)
							{
								e.CellText = String.Empty;

							}
						}
					}
				}
			}
			catch (Exception e1)
			{
			}
            
		}

		void CheckFamilySelectionStatus(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			var parentNode = node.ParentNode;
			if (parentNode != null)
			{
				var parentStatus = (bool)parentNode.GetValue("IsCategory");
				if (parentStatus)
				{
					treeList.RefreshNode(parentNode);
				}
			}
		}

		bool IsCategoryAndMixOk(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			HashSet<string> uniqueNameValues = new HashSet<string>();

			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode childNode in node.Nodes)
			{
				if ((bool)childNode.GetValue("IsCategory"))
					continue;
				try
				{
					var ostobj = childNode.GetValue("SelectedSymbol");
					string nameValue = ostobj?.ToString() ?? String.Empty;

					if (String.IsNullOrEmpty(nameValue))
					{
						continue;
					}

					uniqueNameValues.Add(nameValue);

					if (uniqueNameValues.Count > 1)
						return true;
				}
				catch (Exception e)
				{
				}
			}
			return false;
		}
		int GetFilteredChildNodeCount(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			int filteredCount = 0;

			if (node.Nodes == null)
				return filteredCount;

			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode childNode in node.Nodes)
			{
				if (childNode.HasChildren)
				{
					// Recursively count filtered children of this childNode
					filteredCount += GetFilteredChildNodeCount(childNode);
				}
				else
				{
					filteredCount += 1;
				}
			}

			return filteredCount;
		}

		void MyLookUpEditCustomDrawButton(object sender, DevExpress.XtraEditors.Controls.CustomDrawButtonEventArgs e)
		{
		}
	}
}
