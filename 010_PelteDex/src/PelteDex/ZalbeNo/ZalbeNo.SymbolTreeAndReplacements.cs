/*
 * Loads security-device and electrical-equipment elements from the Revit document and turns them
 * into ProductNew rows. It binds the same list to a hierarchical tree list and to a flat product
 * grid, and lays out the columns of each. RefreshProductList drives a reload: it collects the
 * products, filters and completes them, calls PopulateSymbolTree, then configures the grid. The
 * tree's cell-button handlers open a product selector while this form is hidden. They then apply
 * the chosen symbol through ApplyReplacementSymbol, which reuses a matching FamilySymbolSelection
 * or downloads the family file to create one.
 */
using Autodesk.Revit.DB;
using PelteDex.RenraBex;
using PelteDex.ZalbeNo.Functions;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Color = System.Drawing.Color;

namespace PelteDex.ZalbeNo {
  public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm {

	#region Create Tree View

	/// <summary>
	/// Keeps the list in _items and binds the tree. With KeyFieldName "Id" and ParentFieldName
	/// "Controller.Id", a row becomes the child of the row whose Id equals its Controller's Id.
	/// </summary>
	void PopulateSymbolTree(BindingList<ProductNew> myList) {
		Stopwatch stopWatch2 = new Stopwatch();
		stopWatch2.Start();

		_items = myList;
		treeList.KeyFieldName = "Id";
		treeList.ParentFieldName = "Controller.Id";
		var items2 = createDataSource(myList);
		treeList.DataSource = (object)items2;
		treeList.PopulateColumns();

		#region TreeListOptions
		treeList.OptionsView.ShowCheckBoxes = true;
		// With indeterminate state off and recursive checking on, checking a parent node checks
		// all its children, and each node is only ever checked or unchecked.
		treeList.OptionsBehavior.AllowIndeterminateCheckState = false;
		treeList.OptionsView.ShowColumns = false;
		treeList.OptionsView.ShowCheckBoxes = true;
		treeList.OptionsView.ShowRoot = true;
		treeList.OptionsView.ShowIndicator = false;
		// ShowColumns is set twice in this block; this later assignment decides the result, so the
		// column headers are shown.
		treeList.OptionsView.ShowColumns = true;
		treeList.OptionsView.ShowHorzLines = false;
		treeList.OptionsView.ShowVertLines = false;
		treeList.OptionsBehavior.Editable = true;
		treeList.OptionsBehavior.AllowRecursiveNodeChecking = true;
		treeList.OptionsBehavior.EditorShowMode = TreeListEditorShowMode.MouseDown;
		treeList.OptionsView.AutoCalcPreviewLineCount = true;
		treeList.OptionsView.AutoWidth = false;
		treeList.HorzScrollVisibility = ScrollVisibility.Always;
		#endregion
		#region create Columns

		TreeListColumn colFamilyName = null;
		TreeListColumn colArtikel = null;
		TreeListColumn colCheckBox = null;
		TreeListColumn colaaa = null;
		TreeListColumn colHasProduct = null;

		// Suspends redraw until EndUpdate below, so the column changes in this loop are applied
		// together.
		treeList.BeginUpdate();
		foreach (TreeListColumn column in treeList.Columns) {
			// There is no continue here, so an IsChanged column still goes through the switch
			// after its caption is set.
			if (column.FieldName == "IsChanged") {
				column.Caption = "%";
				column.CustomizationCaption = "%";
			}
			// Columns whose names start with IstLinie stay visible and skip the switch, keeping
			// whatever position PopulateColumns gave them.
			if (column.FieldName.StartsWith("IstLinie")) {
				column.Visible = true;
				column.ColumnEdit = TextEditor;
				continue;
			}
			switch (column.FieldName) {
				case "FamilyName":
					colFamilyName = column;
					column.VisibleIndex = 2;
					column.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
					column.ColumnEdit = TextEditor;
					break;
				case "ElementType":
					column.ColumnEdit = SymbolLookUp;
					column.VisibleIndex = 3;
					column.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
					column.Caption = "ElementTyp";
					column.OptionsFilter.AllowAutoFilter = false;
					column.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
					// colHasProduct is also assigned in the IsChanged case, so it holds whichever
					// of the two columns comes later in the column collection.
					colHasProduct = column;
					break;
				case "IsChanged":
					colCheckBox = column;
					column.ColumnEdit = IncludeCheckEdit;
					colHasProduct = column;
					break;
				case "None":
					// None, RtfProductNameReplacement and Artikel all share colaaa; only the last
					// one found gets repositioned after the loop.
					colaaa = column;
					column.VisibleIndex = 4;
					column.ColumnEdit = TextEditor;
					break;
				case "RtfProductNameReplacement":
					colaaa = column;
					column.VisibleIndex = 5;
					column.ColumnEdit = TextEditor;
					break;
				case "Artikel":
					colaaa = column;
					column.VisibleIndex = 6;				
					column.ColumnEdit = TextEditor;
					break;
				default:
					column.Visible = false;
					column.ColumnEdit = TextEditor;
					break;
			}
		}

		// keep first visible columns when columns are not present in
		if (colCheckBox != null) {
			// These assignments run after the loop and override the indexes set in the switch.
			// Because they run in this order, a later one can push aside a column placed by an
			// earlier one.
			colCheckBox.VisibleIndex = 1;
		};

		if (colaaa != null) {
			colaaa.VisibleIndex = 2;
		};
		if (colFamilyName != null) {
			colFamilyName.VisibleIndex = 4;
		};

		if (colArtikel != null) {
			colArtikel.VisibleIndex = 3;
		};

		if (colHasProduct != null) {
			colHasProduct.VisibleIndex = 5;
		};

		// Shows RtfProductNameReplacement as the preview text for each node.
		treeList.PreviewFieldName = "RtfProductNameReplacement";
		treeList.ShownEditor += HighlightActiveEditor;
		treeList.NodeCellStyle += CustomizeNodeCellStyle;
		// Expands nodes down to level 1 so the first two levels of the hierarchy are visible.
		treeList.ExpandToLevel(1);
		treeList.EndUpdate();
		// Runs after EndUpdate so that column widths are measured against the populated data.
		treeList.BestFitColumns();

		#endregion create Columns
		stopWatch2.Stop();
	}

	/// <summary>
	/// A full search clears ReplacementCache and ProductCatalog.FilesByProduct so both get rebuilt.
	/// Otherwise cached entries are reused. The returned list is always empty.
	/// </summary>
	internal List<string> RefreshProductList(bool FullSearch) {
		if (FullSearch) {
			ReplacementCache.Clear();
			ProductCatalog.FilesByProduct.Clear();
		}
		// The scanning splash form stays open until CloseForm near the end of this method.
		SplashScreenManager.ShowForm(null, typeof(CommonForms.ScanningProjectProgressForm), true, true, false);
		Stopwatch swTotalTime = new Stopwatch();
		swTotalTime.Start();
		Stopwatch stopWatch4 = new Stopwatch();
		stopWatch4.Start();
		symbolList.Clear();

		// dic collects the entries that could not be resolved: libraries in the default mode,
		// product ids in classic mode. When it is not empty it is written to the error log.
		Dictionary<string, string> dic = new Dictionary<string, string>();
		if (!Settings.UseClassicApi) {
			GetAllLibraries(ref dic);
			if (dic.Count > 0) {
				Logger.WriteToErrorLog("Libraries cannot be found", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " " + MethodBase.GetCurrentMethod()?.Name, dic, null);
			}
		} else {
			GetProductIds(ref dic);
		}

		if (dic.Count > 0) {
			Logger.WriteToErrorLog("ArtIds cannot be found", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " " + MethodBase.GetCurrentMethod()?.Name, dic, null);
		}

		// get all security devices and electrical equipment
		var categories = new List<BuiltInCategory>();
		categories.Add(BuiltInCategory.OST_SecurityDevices);
		categories.Add(BuiltInCategory.OST_ElectricalEquipment);
		List<Element> elements = new List<Element>();
		// Null elements are dropped before the products are built.
		elements = RevitDocument.GetElements(categories, true).Where(t => t != null)?.ToList();

		// get Family Groupings		
		List<string> familyGroupings = new List<string>();
		// UpdateCameraProducts also fills familyGroupings; these names are shown to the user at
		// the end as non-selectable families.
		BindingList<ProductNew> ProductSource = UpdateCameraProducts(elements, _Products, ref familyGroupings);

		stopWatch4.Restart();
		// The filtered list becomes the common data source for both the tree and the grid; the
		// loop below appends the remaining products to it.
		BindingList<ProductNew> unQualifiedNonProducts = FamilyUpdateHelper.FilterUpdatableProducts(ProductSource);

		// process matchable Products
		stopWatch4.Restart();
		// Placeholder products are excluded from the list.
		List<ProductNew> cleanProductSource = ProductSource.Where(e => e.Placeholder == false).ToList();
		// A single FamilySymbolSelection, carrying AssemblyNotAvailable, is shared by every
		// product that has no replacement.
		var fp = new FamilySymbolSelection(string.Empty, AssemblyNotAvailable, string.Empty, null);
		foreach (ProductNew p in cleanProductSource) {

			// The Contains check stops a product that is already in the filtered list from being
			// added a second time.
			if (!unQualifiedNonProducts.Contains(p)) {
				// add in the FamilySymbolSelection using our Product as the product
				if (p.Replacement.Count == 0) {
					p.SymbolNames.Clear();
					p.SymbolNames.Add(fp);
					p.SelectedSymbol = fp;
				}
				unQualifiedNonProducts.Add(p);
			}
		}

		// Builds the tree first; the grid below is bound to the same list instance.
		PopulateSymbolTree(unQualifiedNonProducts);

		// adding in the elements
		stopWatch4.Restart();
		var dataSource = unQualifiedNonProducts;
		ProductGrid.DataSource = dataSource;
		ProductGridView.BeginUpdate();
		ProductGridView.PopulateColumns();


		#region create Columns
		GridColumn colChanged = null, colElementType = null, colFamilyName = null, colHasProduct = null, colArticelNumber = null;

		foreach (GridColumn column in ProductGridView.Columns) {
			if (column.FieldName == "IsChanged") {
				column.Caption = "%";
				column.CustomizationCaption = "%";
			}
			if (column.FieldName.StartsWith("IstLinie")) {
				column.Visible = true;
				column.ColumnEdit = TextEditor;
				continue;
			}
			switch (column.FieldName) {
				case "ArtikelNummer":
					colArticelNumber = column;
					column.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
					column.VisibleIndex = 1;
					// Each CheckedChanged on this editor runs CommitGridEditor, so a toggle is
					// written to the row right away instead of waiting for the cell to lose focus.
					column.ColumnEdit = SelectCheckEdit;
					SelectCheckEdit.CheckedChanged += CommitGridEditor;
					break;
				case "FamilyName":
					colFamilyName = column;
					column.VisibleIndex = 2;
					column.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
					column.ColumnEdit = TextEditor;
					break;
				case "ElementType":
					column.ColumnEdit = ProductLookUp;
					column.VisibleIndex = 3;
					column.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
					column.Caption = "ElementTyp";
					column.OptionsFilter.AllowAutoFilter = false;
					// As in the tree, colHasProduct ends up on whichever of ElementType or
					// IsChanged is enumerated last.
					colHasProduct = column;
					break;
				case "IsChanged":
					colChanged = column;
					column.ColumnEdit = IncludeCheckEdit;
					colHasProduct = column;
					break;
				case "None":
					colElementType = column;
					column.ColumnEdit = TextEditor;
					break;
				case "RtfProductNameReplacement":
					colElementType = column;
					column.ColumnEdit = TextEditor;
					break;
				case "Artikel":
					colElementType = column;
					column.ColumnEdit = TextEditor;
					break;
				default:
					column.Visible = false;
					column.ColumnEdit = TextEditor;
					break;
			}
		}

		// keep first visible columns when columns are not present
		if (colChanged != null) {
			// This is the same post-loop ordering as in the tree, but here ArtikelNummer takes
			// index 3 and the shared colElementType takes index 2.
			colChanged.VisibleIndex = 1;
		};

		if (colElementType != null) {
			colElementType.VisibleIndex = 2;
		};

		if (colArticelNumber != null) {
			colArticelNumber.VisibleIndex = 3;
		};

		if (colFamilyName != null) {
			colFamilyName.VisibleIndex = 4;
		};

		if (colHasProduct != null) {
			colHasProduct.VisibleIndex = 5;
		};
		ProductGridView.PreviewFieldName = "RtfProductNameReplacement";
		ProductGridView.OptionsDetail.ShowDetailTabs = false;
		// Gives the active editor an amber background while a cell is being edited.
		ProductGridView.ShownEditor += (eye, b) => ProductGridView.ActiveEditor.BackColor = Color.FromArgb(255, 204, 51);
		ProductGridView.RowCellStyle += CustomizeRowCellStyle;
		ProductGridView.BestFitColumns(true);
		ProductGridView.EndUpdate();
		addStatisticToControl();
		// Shows the non-selectable families in a modal dialog owned by this form.
		if (familyGroupings.Count > 0) {
			new InfoMessageControl(familyGroupings);
			var fm = new PelteDex.CommonForms.frmListStringMessage("Not Selectable families", familyGroupings);
			fm.ShowDialog(this);
		}

		SplashScreenManager.CloseForm(false);
		swTotalTime.Stop();
		return new List<string>();
		#endregion create Columns
	}
	/// <summary>
	/// triger Change product on ElementType
	/// </summary>
	void OnSymbolTreeButtonClick(object sender, ButtonPressedEventArgs e) {   
		// Does nothing if the sender is not a TreeList, if no node is focused or if the node's row
		// is not a ProductNew.
		TreeList tree = sender as TreeList;
		if (tree == null) {
			return;
		}
		TreeListNode treeNode = tree.FocusedNode;
		if (treeNode == null) {
			return;
		}

		List<string> message = new List<string>();
		var product = tree.GetRow(treeNode.Id) as ProductNew;
		if (product == null) {
			return;
		}
		frmProductSelector frm2 = ShowReplacementSelector(product);
		ProductNew newProduct = frm2.ReplacementProduct;
		string newSymbol = frm2.ReplacementSymbol;

		// A null ReplacementSymbol is treated as no selection, and nothing is changed.
		if (newSymbol != null) {
			// Only a leaf node gets the new symbol. For a node with children, nothing is applied,
			// but the grid refresh below still runs.
			if (!treeNode.HasChildren) {
				var x2 = product.SymbolNames.Where(s => s.Symbol == newSymbol).FirstOrDefault();
				if (x2 == null) {
					// If the product has no symbol with this name, the replacement product's file
					// is fetched into Settings.LocalFolder, and its RFA path is stored in the new
					// selection.
					var q = FetchDownloadAndExtractCorrectFile(newProduct, Settings.LocalFolder, ref message, false, true);
					x2 = new FamilySymbolSelection(newSymbol, newSymbol, q.RFA, newProduct);
					product.SymbolNames.Add(x2);
				}
				product.SelectedSymbol = x2;
			}

			// Refreshes the grid's focused row, not the tree, so the replacement column shows the
			// new symbol.
			ProductGridView.RefreshEditor(true);
			var aa = ProductGridView.Columns.Where(q => q.Name == "RtfProductNameReplacement").FirstOrDefault();
			ProductGridView.RefreshRowCell(ProductGridView.FocusedRowHandle, aa);
		}
	}

	/// <summary>
	/// Hides this form, shows the selector modally with the Revit main window as owner, then shows
	/// this form again with its original Owner. The closed selector is returned so callers can read
	/// ReplacementProduct and ReplacementSymbol.
	/// </summary>
	frmProductSelector ShowReplacementSelector(ProductNew newTheoricalProduct) {
		var product = new frmProductSelector(CommandData, newTheoricalProduct);
		System.Diagnostics.Process currentProcess =
	System.Diagnostics.Process.GetCurrentProcess();
		IntPtr ptrWin = currentProcess.MainWindowHandle;
		JtWindowHandle revitWindow = new JtWindowHandle(ptrWin);
		this.Hide();
		product.ShowDialog(revitWindow);
		this.Show(this.Owner);
		return product;
	}

	/// <summary>
	/// Adds to res, depth first, every product whose NodeId matches a child node of the node, then
	/// repeats for any of those that have child nodes of their own.
	/// </summary>
	void CollectDescendantProducts(TreeListNode node, BindingList<ProductNew> children, List<ProductNew> res) {
		// Products are matched by comparing NodeId with the Ids of the node's direct children.
		// Example: if node 3 has children 5 and 7, the products with NodeId 5 and 7 are added, and
		// then the children of 7 are collected if it has any.
		List<ProductNew> newChildren = children.Where(e => node.Nodes.Cast<TreeListNode>().Any(n => n.Id == e.NodeId)).ToList();
		foreach (var pChild in newChildren) {
			res.Add(pChild);
			var tNode = treeList.FindNodeByID(pChild.NodeId);
			if (tNode != null && tNode.HasChildren) {
				CollectDescendantProducts(tNode, children, res);
			}
		}
	}

	/// <summary>
	/// Triger Change product on element type.
	/// </summary>
	void OnSymbolTreeCellButtonClick(object sender, ButtonPressedEventArgs e) {
		TreeList tree = sender as TreeList;
		List<string> message = new List<string>();
		// Only Glyph-type buttons react. The node and row are taken from the treeList field rather
		// than from the sender.
		if (e.Button.Kind != ButtonPredefines.Glyph || tree == null || treeList.FocusedNode == null) {
			return;
		}

		TreeListNode treeNode = treeList.FocusedNode;

		var product = treeList.GetRow(treeNode.Id) as ProductNew;
		if (product == null) {
			return;
		}

		frmProductSelector frm2 = ShowReplacementSelector(product);
		ProductNew newProduct = frm2.ReplacementProduct;
		string newSymbol = frm2.ReplacementSymbol;
		if (newSymbol != null) {
			if (treeNode.HasChildren) {// Products-folder
				// This local variable hides the _items field. If the data source is not a
				// BindingList<ProductNew>, no change is made.
				BindingList<ProductNew> _items = treeList.DataSource as BindingList<ProductNew>;
				if (_items != null) {
					var x = new List<ProductNew>();
					CollectDescendantProducts(treeNode, _items, x);
					int aa = x.Count;
					// The folder's own product is updated only when at least one descendant
					// product was found; each descendant then gets the same symbol.
					if (aa > 0) {
						message = ApplyReplacementSymbol(message, product, newProduct, newSymbol);
						var treeNodeList = new List<TreeListNode>();
						foreach (var item in x) {
							message = ApplyReplacementSymbol(message, item, newProduct, newSymbol);

							// The matching nodes are collected so that their replacement cells can
							// be refreshed once every product has been updated.
							var treeNodee = treeList.FindNodeByID(item.NodeId);
							if (treeNodee != null) {
								treeNodeList.Add(treeNodee);
							}
						}

						var bb = treeList.Columns.Where(a => a.Name == "RtfProductNameReplacement").FirstOrDefault();
						treeList.RefreshCell(treeList.FocusedNode, bb);

						foreach (var b in treeNodeList) {
							treeList.RefreshCell(b, bb);
						}
					}
				}
			} else {// article
				// A leaf article is updated alone, and only its focused cell is refreshed.
				message = ApplyReplacementSymbol(message, product, newProduct, newSymbol);

				treeList.RefreshEditor(true);

				var aa = treeList.Columns.Where(q => q.Name == "RtfProductNameReplacement").FirstOrDefault();
				treeList.RefreshCell(treeList.FocusedNode, aa);
			}
		}
	}
	/// <summary>
	/// Adding Symbol to the list afte it was not found in the Product 
	/// </summary>
	static List<string> ApplyReplacementSymbol(List<string> message, ProductNew product, ProductNew newProduct, string newSymbol) {
		// Looks for an existing selection by symbol name. If there is none, it downloads the file
		// and adds a new selection. Download messages build up in message, which is returned so
		// callers can chain calls.
		var x = product?.SymbolNames?.Where(d => d.Symbol == newSymbol)?.FirstOrDefault();
		if (x == null) {
			//download file
			var q = FetchDownloadAndExtractCorrectFile(newProduct, Settings.LocalFolder, ref message, false, true);
			x = new FamilySymbolSelection(newSymbol, newSymbol, q.RFA, newProduct);
			product?.SymbolNames?.Add(x);
		}
		product.SelectedSymbol = x;
		return message;
	}

	void CommitGridEditor(object sender, EventArgs e) {
		// gotta  be a bit implicit with the clean up on this one
		// due to the fact that some gridviews have embedded editors- depending on the content
		ProductGridView.PostEditor();
		ProductGridView.CloseEditor();
		ProductGridView.UpdateCurrentRow();
	}
	  	#endregion Create Tree View

	/// <summary>
	/// Reloads the product list.
	/// </summary>
	void OnRefreshItemClick(object sender, ItemClickEventArgs e) {
		List<string> message;
		// A non-full refresh keeps the caches, and the returned list is not used.
		message = RefreshProductList(false);
	}
  }
}
