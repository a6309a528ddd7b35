/*
 * Backs the ZalbeNo form with small holder objects and shared delegate methods used for searching,
 * filtering and colouring product data. Each holder class keeps one or two public fields and one
 * predicate that compares a candidate product, replacement, symbol selection or form against them.
 * The caller must assign those fields before handing the predicate to a LINQ call or another
 * delegate consumer. DelegateCache groups stateless filters, selectors and two cell-style
 * handlers, with static delegate slots and a single shared Instance. The handlers colour the tree
 * list and the grid by each row's SelectedSymbol and Failed values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using PelteDex.FenbeVos.Functions;
using PelteDex.RenraBex;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Color = System.Drawing.Color;

namespace PelteDex.ZalbeNo
{
	public partial class ZalbeNo : RibbonForm
	{
		/// <summary>
		/// Casts the tree list's open editor to Control to tint it amber, so it only works while an
		/// editor is active; a null ActiveEditor throws here.
		/// </summary>
		private void HighlightActiveEditor(object sender, EventArgs e)
		{
			((Control)this.treeList.ActiveEditor).BackColor = Color.FromArgb(255, 204, 51);
		}

		/// <summary>
		/// Shows the message from errorContext.bmk with waitForm as the owner window. Both fields
		/// must be set before ShowErrorMessage runs.
		/// </summary>
		private sealed class WaitFormErrorPresenter
		{
			internal void ShowErrorMessage()
			{
				DevExpress.XtraEditors.XtraMessageBox.Show(this.waitForm, this.errorContext.bmk.Message);
			}

			public WaitForm1 waitForm;

			public ErrorContext errorContext;
		}

		/// <summary>
		/// A match needs both the same Id and the ProductSystem taken from productGroup.bpx. For
		/// example, Id 7 in system A does not match Id 7 in system B.
		/// </summary>
		private sealed class ReplacementMatcher
		{
			internal bool MatchesReplacementById(ProductNew product)
			{
				return product.Id == this.replacement.Id && this.productGroup.bpx.ProductSystem == product.ProductSystem;
			}

			public Replacement replacement;

			public ProductGroupContext productGroup;
		}

		/// <summary>
		/// Both predicates compare Id alone, so two replacements with equal Ids count as the same
		/// whatever else differs.
		/// </summary>
		private sealed class NewReplacementHolder
		{
			internal bool MatchesReplacementId(Replacement other)
			{
				return other.Id == this.replacement.Id;
			}

			internal bool MatchesReplacementIdentity(Replacement other)
			{
				return other.Id == this.replacement.Id;
			}

			public Replacement replacement;
		}

		/// <summary>
		/// Uses the same Id-plus-ProductSystem rule as ReplacementMatcher, keyed on dataItem
		/// instead of a replacement.
		/// </summary>
		private sealed class DataItemMatcher
		{
			internal bool MatchesDataItem(ProductNew product)
			{
				return product.Id == this.dataItem.Id && this.productGroup.bpx.ProductSystem == product.ProductSystem;
			}

			public Item dataItem;

			public ProductGroupContext productGroup;
		}

		/// <summary>
		/// Only symbolNames[0] is compared, case-sensitively. An empty array throws
		/// IndexOutOfRangeException.
		/// </summary>
		private sealed class SelectionSymbolMatcher
		{
			internal bool MatchesSelectedSymbol(FamilySymbolSelection selection)
			{
				return selection.SymbolName == this.symbolNames[0];
			}

			public string[] symbolNames;
		}

		private sealed class NameMatcher
		{
			/// <summary>
			/// A null selection or a null SymbolName yields null, which never equals the lowered
			/// target. A null targetName throws. Example: "Door-A" matches a target of "door-a".
			/// </summary>
			internal bool MatchesNameIgnoreCase(FamilySymbolSelection selection)
			{
				string text;
				if (selection == null)
				{
					text = null;
				}
				else
				{
					string symbolName = selection.SymbolName;
					text = ((symbolName != null) ? symbolName.ToLower() : null);
				}
				return text == this.targetName.ToLower();
			}

			public string targetName;
		}

		/// <summary>
		/// Matches on Id alone and ignores ProductSystem, unlike the replacement matchers.
		/// </summary>
		private sealed class ProductIdMatcher
		{
			internal bool MatchesProductId(ProductNew other)
			{
				return other.Id == this.product.Id;
			}

			public ProductNew product;
		}

		/// <summary>
		/// Same Id-plus-ProductSystem test as ReplacementMatcher.
		/// </summary>
		private sealed class ReplacementProductMatcher
		{
			internal bool MatchesReplacementProduct(ProductNew product)
			{
				return product.Id == this.replacement.Id && this.productGroup.bpx.ProductSystem == product.ProductSystem;
			}

			public Replacement replacement;

			public ProductGroupContext productGroup;
		}

		[Serializable]
		private sealed class DelegateCache
		{
			/// <summary>
			/// The extension is lowered and tested with Contains, not equality. So ".PIA" and
			/// ".piax" both pass, and an empty extension fails.
			/// </summary>
			internal bool ExtensionContainsPrimary(FileInfo file)
			{
				return file.Extension.ToLower().Contains("pia");
			}

			internal bool ExtensionContainsTemplate(FileInfo file)
			{
				return file.Extension.ToLower().Contains("rfa");
			}

			internal bool ExtensionContainsSecondary(FileInfo file)
			{
				return file.Extension.ToLower().Contains("pia");
			}

			internal bool ExtensionContainsFamily(FileInfo file)
			{
				return file.Extension.ToLower().Contains("rfa");
			}

			internal bool ExtensionContainsOther(FileInfo file)
			{
				return file.Extension.ToLower().Contains("pia");
			}

			internal bool ExtensionContainsBackup(FileInfo file)
			{
				return file.Extension.ToLower().Contains("rfa");
			}

			/// <summary>
			/// The null-conditional makes a null Properties return false instead of throwing.
			/// </summary>
			internal bool HasPiaData(ProductNew product)
			{
				return product.Properties?.PIADATA != null;
			}

			/// <summary>
			/// Requires a chosen symbol and the Selected flag together; either one alone is
			/// rejected.
			/// </summary>
			internal bool IsSelectedWithSymbol(ProductNew product)
			{
				return product.SelectedSymbol != null && product.Selected;
			}

			internal bool HasSymbolName(ProductNew product)
			{
				// A symbol whose name is "" is treated the same as having no symbol.
				return product.SelectedSymbol != null && !string.IsNullOrEmpty(product.SelectedSymbol.SymbolName);
			}

			internal bool IsSelectedOnSymbol(ProductNew product)
			{
				return product.SelectedSymbol != null && product.Selected;
			}

			/// <summary>
			/// Groups produced by GroupBy always hold at least one item, so First does not throw
			/// here.
			/// </summary>
			internal ProductNew FirstProductInGroup(IGrouping<string, ProductNew> group)
			{
				return group.First<ProductNew>();
			}

			internal string GetCategory(ProductNew product)
			{
				return product.Category;
			}

			/// <summary>
			/// Rows with a negative node Id are skipped. For the Failed and SelectedSymbol columns
			/// the cell turns green when a real symbol is chosen. Otherwise it turns red if the row
			/// failed, or light salmon if it did not.
			/// </summary>
			internal void CustomizeNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
			{
				if (e.Node.Id >= 0)
				{
					TreeList treeList = sender as TreeList;
					bool flag = true;
					// flag is false when no symbol is set or when the selected symbol is named
					// "None".
					object rowCellValue = treeList.GetRowCellValue(e.Node, "SelectedSymbol");
					if (rowCellValue == null)
					{
						flag = false;
					}
					else
					{
						FamilySymbolSelection familySymbolSelection = rowCellValue as FamilySymbolSelection;
						if (familySymbolSelection != null && familySymbolSelection.SymbolName == "None")
						{
							flag = false;
						}
					}
					// A null Failed cell counts as not failed; any other value goes through
					// Convert.ToBoolean.
					bool failed = false;
					if (treeList.GetRowCellValue(e.Node, "Failed") != null)
					{
						failed = Convert.ToBoolean(treeList.GetRowCellValue(e.Node, "Failed"));
					}
					if (e.Column.FieldName == "Failed")
					{
						Color backColor = e.Appearance.BackColor;
						if (failed)
						{
							e.Appearance.BackColor = (flag ? Color.FromArgb(136, 209, 136) : Color.Red);
						}
						else
						{
							e.Appearance.BackColor = (flag ? Color.FromArgb(136, 209, 136) : Color.LightSalmon);
						}
						// With no SelectedSymbol at all, the colour saved before the change is
						// restored, so an empty row keeps its default look.
						if (rowCellValue == null)
						{
							e.Appearance.BackColor = backColor;
						}
					}
					if (e.Column.FieldName == "SelectedSymbol")
					{
						Color backColor2 = e.Appearance.BackColor;
						if (failed)
						{
							e.Appearance.BackColor = (flag ? Color.FromArgb(136, 209, 136) : Color.Red);
						}
						else
						{
							e.Appearance.BackColor = (flag ? Color.FromArgb(136, 209, 136) : Color.LightSalmon);
						}
						if (rowCellValue == null)
						{
							e.Appearance.BackColor = backColor2;
						}
					}
				}
			}

			/// <summary>
			/// A non-FamilyInstance element reaches FenbeVo.CalveLio as null.
			/// </summary>
			internal bool IsFenbeVoObject(Element element)
			{
				return FenbeVo.CalveLio(element as FamilyInstance);
			}

			internal bool IsEndOfLife(ProductNew product)
			{
				// Compares against the current UTC time; a null Properties throws.
				return product.Properties.endOfLifeDate < DateTime.UtcNow;
			}

			/// <summary>
			/// The grid version differs from the tree version in two ways: it has no "None" check,
			/// and it paints the SelectedSymbol column white instead of a failure colour when no
			/// symbol is set.
			/// </summary>
			internal void CustomizeRowCellStyle(object sender, RowCellStyleEventArgs e)
			{
				if (e.RowHandle >= 0)
				{
					GridView gridView = sender as GridView;
					bool flag = true;
					if (gridView.GetRowCellValue(e.RowHandle, "SelectedSymbol") == null)
					{
						flag = false;
					}
					bool failed = false;
					if (gridView.GetRowCellValue(e.RowHandle, "Failed") != null)
					{
						failed = Convert.ToBoolean(gridView.GetRowCellValue(e.RowHandle, "Failed"));
					}
					if (e.Column.FieldName == "Failed")
					{
						if (failed)
						{
							e.Appearance.BackColor = (flag ? Color.FromArgb(136, 209, 136) : Color.Red);
						}
						else
						{
							e.Appearance.BackColor = (flag ? Color.FromArgb(136, 209, 136) : Color.LightSalmon);
						}
					}
					if (e.Column.FieldName == "SelectedSymbol")
					{
						e.Appearance.BackColor = (flag ? Color.FromArgb(136, 209, 136) : Color.White);
					}
				}
			}

			/// <summary>
			/// Compares the column's Name, not its FieldName.
			/// </summary>
			internal bool IsNamedColumn(GridColumn column)
			{
				return column.Name == "Family";
			}

			internal string GetFamilyName(FamilyInstance instance)
			{
				// Follows Symbol.Family; an instance without a symbol throws.
				return instance.Symbol.Family.Name;
			}

			internal string GetGroupKey(IGrouping<string, FamilyInstance> group)
			{
				return group.Key;
			}

			internal List<FamilyInstance> ToFamilyInstanceList(IGrouping<string, FamilyInstance> group)
			{
				return group.ToList<FamilyInstance>();
			}

			internal bool CalveLioElement(Element element)
			{
				return FenbeVo.CalveLio(element as FamilyInstance);
			}

			internal bool IsNotCategory(ProductNew product)
			{
				return !product.IsCategory;
			}

			/// <summary>
			/// Static slots typed to match the methods above, so one delegate can be reused through
			/// Instance.
			/// </summary>
			public static Func<FileInfo, bool> PrimaryExtensionFilter;

			public static Func<FileInfo, bool> TemplateExtensionFilter;

			public static Func<FileInfo, bool> SecondaryExtensionFilter;

			public static Func<FileInfo, bool> FamilyExtensionFilter;

			public static Func<FileInfo, bool> OtherExtensionFilter;

			public static Func<FileInfo, bool> BackupExtensionFilter;

			public static Func<ProductNew, bool> FirstProductFilter;

			public static Func<ProductNew, bool> SecondProductFilter;

			public static Func<ProductNew, bool> ThirdProductFilter;

			public static Func<ProductNew, bool> FourthProductFilter;

			public static Func<ProductNew, string> ProductKeySelector;

			public static Func<IGrouping<string, ProductNew>, ProductNew> GroupFirstProductSelector;

			public static Func<ProductNew, string> ProductNameSelector;

			public static Func<ProductNew, string> ProductCategorySelector;

			public static GetCustomNodeCellStyleEventHandler NodeCellStyleHandler;

			public static Func<Element, bool> ElementFilter;

			public static Func<ProductNew, bool> ProductFilter;

			public static RowCellStyleEventHandler RowCellStyleHandler;

			public static Func<GridColumn, bool> GridColumnFilter;

			public static Func<TreeListColumn, bool> TreeColumnFilter;

			public static Func<TreeListColumn, bool> TreeColumnFilterAlt;

			public static Func<FamilyInstance, string> FamilyNameSelector;

			public static Func<IGrouping<string, FamilyInstance>, string> FamilyNameGroupKeySelector;

			public static Func<IGrouping<string, FamilyInstance>, List<FamilyInstance>> FamilyInstanceGroupListSelector;

			public static Func<Element, bool> ElementFilterAlt;

			public static Func<ProductNew, bool> ProductFilterAlt;

			/// <summary>
			/// The single shared object whose methods the static delegates point at.
			/// </summary>
			public static readonly DelegateCache Instance = new DelegateCache();
		}

		private sealed class SymbolNameLowerMatcher
		{
			/// <summary>
			/// Unlike NameMatcher, there is no null guard; a null selection or SymbolName throws.
			/// </summary>
			internal bool MatchesSymbolNameIgnoreCase(FamilySymbolSelection selection)
			{
				return selection.SymbolName.ToLower() == this.targetSymbolName.ToLower();
			}

			public string targetSymbolName;
		}

		private sealed class CategoryFilter
		{
			/// <summary>
			/// Picks the direct children of product by matching their ParentNodeId against its
			/// NodeId.
			/// </summary>
			internal bool MatchesParentNodeId(ProductNew other)
			{
				return other.ParentNodeId == this.product.NodeId;
			}

			public ProductNew product;
		}

		private sealed class SymbolNameListMatcher
		{
			/// <summary>
			/// Like SelectionSymbolMatcher, only the first array element is compared.
			/// </summary>
			internal bool MatchesAnySymbolName(FamilySymbolSelection selection)
			{
				return selection.SymbolName == this.symbolNames[0];
			}

			public string[] symbolNames;
		}

		private sealed class ProductIdentityMatcher
		{
			internal bool MatchesProductIdentity(ProductNew other)
			{
				return other.Id == this.product.Id;
			}

			public ProductNew product;
		}

		private sealed class ProductNameMatcher
		{
			/// <summary>
			/// Both predicates require Name and ProductSystem to match together.
			/// </summary>
			internal bool MatchesProductNameAndSystem(ProductNew other)
			{
				return other.Name == this.product.Name && other.ProductSystem == this.product.ProductSystem;
			}

			internal bool MatchesProductNameOrSystem(ProductNew other)
			{
				return other.Name == this.product.Name && other.ProductSystem == this.product.ProductSystem;
			}

			public ProductNew product;
		}

		private sealed class TopLevelFormMatcher
		{
			/// <summary>
			/// Matches a top-level wait form whose Properties.ParentForm is this owner form
			/// instance.
			/// </summary>
			internal bool IsOwnedByForm(WaitForm1 form)
			{
				return form.TopLevel && form.Properties.ParentForm == this.owner;
			}

			public ZalbeNo owner;

			public Func<WaitForm1, bool> predicate;
		}

		private sealed class FamilyNameMatcher
		{
			/// <summary>
			/// Ordinal string equality, so two products with null FamilyName also match.
			/// </summary>
			internal bool MatchesFamilyName(ProductNew other)
			{
				return other.FamilyName == this.product.FamilyName;
			}

			public ProductNew product;
		}

		private sealed class ParentNodeMatcher
		{
			/// <summary>
			/// Links products to a tree node by comparing ParentNodeId with the node's Id.
			/// </summary>
			internal bool MatchesParentNode(ProductNew product)
			{
				return product.ParentNodeId == this.parentNode.Id;
			}

			public TreeListNode parentNode;
		}
	}
}
