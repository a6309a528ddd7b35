/*
 * Builds the product review views for the open Revit model. ScanProject gathers duplicates and
 * collects the security-device and electrical-equipment family instances that pass IsZenneRia. It
 * compares them with _Products and appends expired products, then binds the result to the tree
 * list bbi (through BindProductTree) and to the grid view baa. Both views set up their columns the
 * same way: a per-field switch, then a fixed final left-to-right order. The two replacement button
 * handlers open frmProductSelector through ShowProductSelector and write the chosen family type
 * back onto the product; the tree handler also spreads it to every descendant found by
 * CollectChildProducts.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.ZalbeNo.Functions;
using DevExpress.LookAndFeel;
using PelteDex.Classes.Functions;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

#endregion

namespace PelteDex.ZalbeNo
{
  public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
  {
    #region TreeList

    /// <summary>
    /// Binds the tree to the rows returned by bcr for the given products, builds the
    /// NodeId/ParentId hierarchy, and sets up columns, editors and cell colouring. _items keeps the
    /// list that was passed in.
    /// </summary>
    private void BindProductTree(BindingList<TelnoBex.Classes.ProductNew> products)
    {
      System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
      stopwatch.Start();

      _items = products;
      bbi.KeyFieldName = "NodeId"; // this must be set at first

      bbi.ParentFieldName = "ParentId";
      var treeSource = bcr(products);
      bbi.DataSource = treeSource;
      bbi.PopulateColumns(); //must be used after adding DataSource

      bbi.OptionsView.ShowCheckBoxes = true;
      // With recursive checking on and indeterminate state off, checking a parent checks all its
      // children, and a parent never shows a partial check.
      bbi.OptionsBehavior.AllowIndeterminateCheckState = false;
      bbi.OptionsView.ShowColumns = false;
      bbi.OptionsView.ShowCheckBoxes = true;
      bbi.OptionsView.ShowRoot = true;
      bbi.OptionsView.ShowIndicator = false;
      bbi.OptionsView.ShowColumns = true;
      bbi.OptionsView.ShowHorzLines = false;
      bbi.OptionsView.ShowVertLines = false;
      bbi.OptionsBehavior.Editable = true;
      bbi.OptionsBehavior.AllowRecursiveNodeChecking = true;
      bbi.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.MouseDown;
      bbi.OptionsView.AutoCalcPreviewLineCount = true;

      // AutoWidth off plus an always-visible horizontal scrollbar lets columns keep the widths
      // from BestFitColumns at the end, so a wide table scrolls instead of squeezing its columns.
      bbi.OptionsView.AutoWidth = false;

      bbi.HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;

      DevExpress.XtraTreeList.Columns.TreeListColumn tagColumn = null;
      DevExpress.XtraTreeList.Columns.TreeListColumn replacementColumn = null;
      DevExpress.XtraTreeList.Columns.TreeListColumn symbolColumn = null;

      DevExpress.XtraTreeList.Columns.TreeListColumn unitsColumn = null;
      // Column changes are batched until EndUpdate below; BestFitColumns runs only after that,
      // once the layout is final.
      bbi.BeginUpdate();
      foreach (DevExpress.XtraTreeList.Columns.TreeListColumn column in bbi.Columns)
      {
        if (column.FieldName == "Units")
        {
          column.Caption = "Suggested replacement";
          column.CustomizationCaption = "Suggested replacement";
        }


        // Every field whose name starts with "Visible", including VisibleMadeIn and
        // VisibleCountryGroup, takes this branch and stays shown with the bai editor.
        if (column.FieldName.StartsWith("Visible") == true)
        {
          column.Visible = true;
          column.ColumnEdit = bai;
        }
        else
          switch (column.FieldName)
          {
            case "ReplacementIdAndSymbolName":
              replacementColumn = column;
              column.VisibleIndex = 2;
              column.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
              column.ColumnEdit = bai;
              break;
            case "SymbolNames":

              column.ColumnEdit = bbk;
              column.VisibleIndex = 3;
              column.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
              column.Caption = "Family type";
              column.OptionsFilter.AllowAutoFilter = false;
              column.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
              symbolColumn = column;
              break;
            case "Units":

              unitsColumn = column;
              column.ColumnEdit = bal;
              symbolColumn = column;
              break;
            case "VisibleMadeIn":

              tagColumn = column;
              column.VisibleIndex = 4;
              column.ColumnEdit = bai;
              break;
            case "VisibleCountryGroup":

              tagColumn = column;
              column.VisibleIndex = 5;
              column.ColumnEdit = bai;
              break;
            case "Tags":

              tagColumn = column;
              column.VisibleIndex = 6;
              column.ColumnEdit = bai;
              break;
            // Any field not listed is hidden, so only the fields named above appear in the tree.
            default:
              column.Visible = false;
              column.ColumnEdit = bai;
              break;
          }
      }

      // These run after the loop and override the indexes set inside the switch, giving the final
      // order units 1, tags 2, replacement 4, symbol 5. symbolColumn holds whichever of Units or
      // SymbolNames came later in bbi.Columns, because both cases assign it.
      if (unitsColumn != null)
        unitsColumn.VisibleIndex = 1;

      if (tagColumn != null)
        tagColumn.VisibleIndex = 2;

      if (replacementColumn != null)
        replacementColumn.VisibleIndex = 4;

      if (symbolColumn != null)
        symbolColumn.VisibleIndex = 5;

      bbi.PreviewFieldName = "Description";
      bbi.ShownEditor += new System.EventHandler(beq);
      // Colours only the Units and SymbolNames cells, from two facts per node: whether the row has
      // a real family type and the Units flag.
      bbi.NodeCellStyle += delegate(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs args)
      {
        // Nodes with a negative Id keep the default style.
        if (args.Node.Id < 0)
        {
          return;
        }

        DevExpress.XtraTreeList.TreeList treeList = sender as DevExpress.XtraTreeList.TreeList;
        bool hasSymbol = true;
        object symbolValue = treeList.GetRowCellValue(args.Node, "SymbolNames");
        if (symbolValue == null)
          hasSymbol = false;
        else
        {
          TelnoBex.Classes.FamilySymbolSelection selection = symbolValue as TelnoBex.Classes.FamilySymbolSelection;
          // "<- Remove" is the text of the selection ScanProject puts on expired products that
          // have no replacement, so those rows count as having no symbol.
          if (selection != null && selection.SymbolName == "<- Remove")
          {
            hasSymbol = false;

          }
        }

        bool isUnits = false;
        if (treeList.GetRowCellValue(args.Node, "Units") != null)
        {
          // A null Units value leaves isUnits false; otherwise the cell value goes through
          // Convert.ToBoolean.
          isUnits = Convert.ToBoolean(treeList.GetRowCellValue(args.Node, "Units"));
        }

        if (args.Column.FieldName == "Units")
        {
          System.Drawing.Color col = args.Appearance.BackColor;
          // Example: Units true with "<- Remove" selected gives red; Units false with "<- Remove"
          // gives light salmon; any real selection gives green (136, 209, 136).
          if (isUnits)
            args.Appearance.BackColor =
              hasSymbol ? System.Drawing.Color.FromArgb(136, 209, 136) : System.Drawing.Color.Red;
          else
            args.Appearance.BackColor = hasSymbol ? System.Drawing.Color.FromArgb(136, 209, 136) : System.Drawing.Color.LightSalmon;
          // A null SymbolNames value puts back the colour saved above, so rows with no symbol list
          // stay uncoloured.
          if (symbolValue == null)
            args.Appearance.BackColor = col;
        }

        if (args.Column.FieldName == "SymbolNames")
        {
          System.Drawing.Color col = args.Appearance.BackColor;
          if (isUnits)
          {
            args.Appearance.BackColor = hasSymbol ? System.Drawing.Color.FromArgb(136, 209, 136) : System.Drawing.Color.Red;
          }
          else
          {
            args.Appearance.BackColor = hasSymbol ? System.Drawing.Color.FromArgb(136, 209, 136) : System.Drawing.Color.LightSalmon;
          }

          if (symbolValue == null)
          {
            args.Appearance.BackColor = col;
          }
        }
      };
      // Expands to level 1 while updates are still suspended, so the tree first draws with that
      // depth open.
      bbi.ExpandToLevel(1);
      bbi.EndUpdate();
      bbi.BestFitColumns();

      stopwatch.Stop();
    }


    #endregion


    /// <summary>
    /// Rebuilds both views from the current model. When clearCache is true, azq and an.oj are
    /// emptied first. Messages gathered during the comparison are shown in a dialog, and the method
    /// returns a new empty list.
    /// </summary>
    internal List<string> ScanProject(bool clearCache)
    {
      if (clearCache == true)
      {
        azq.Clear();
        an.oj.Clear();
      }

      // The progress splash stays up for the whole scan and is closed by CloseForm near the end.
      DevExpress.XtraSplashScreen.SplashScreenManager.ShowForm(null,
        typeof(PelteDex.CommonForms.ScanningProjectProgressForm), true, true, false);
      System.Diagnostics.Stopwatch totalStopwatch = new System.Diagnostics.Stopwatch();
      totalStopwatch.Start();
      System.Diagnostics.Stopwatch stepStopwatch = new System.Diagnostics.Stopwatch();
      stepStopwatch.Start();

      symbolList.Clear();

      Dictionary<string, string> duplicates = new Dictionary<string, string>();
      // UseClassicApi selects bbw or bbx; both fill the same duplicates dictionary by reference.
      if (PelteDex.RenraBex.Settings.UseClassicApi)
        bbw(ref duplicates);
      else
      {
        bbx(ref duplicates);
        if (duplicates.Count > 0)
          g.ke("Duplicate elements in Revit model",
            System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + ": " +
            System.Reflection.MethodBase.GetCurrentMethod()?.Name, duplicates);
      }

      // This check runs on both paths. On the non-classic path, a non-empty dictionary therefore
      // reaches g.ke a second time, under this title.
      if (duplicates.Count > 0)
        g.ke("Duplicate types in Revit model", System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + ": " + System.Reflection.MethodBase.GetCurrentMethod()?.Name, duplicates);

      // Only these two categories are scanned.
      List<BuiltInCategory> categories = new List<BuiltInCategory>();
      categories.Add(BuiltInCategory.OST_SecurityDevices);
      categories.Add(BuiltInCategory.OST_ElectricalEquipment);

      List<Autodesk.Revit.DB.Element> elements = new List<Autodesk.Revit.DB.Element>();
      // Only family instances that IsZenneRia accepts are kept. Elements that are not
      // FamilyInstance reach it as null through the "as" cast.
      elements = PelteDex.Classes.RevitExtensions.DocumentExtension.GetElements(azn, categories, true)
        .Where(element => PelteDex.PridaDor.Functions.AxisCamera.IsZenneRia(element as FamilyInstance)).ToList();

      List<string> messages = new List<string>();

      // bdc compares the model elements with _Products and adds text to messages, which is shown
      // in the dialog near the end.
      BindingList<TelnoBex.Classes.ProductNew> comparedProducts = bdc(elements, _Products, ref messages);

      stepStopwatch.Restart();
      BindingList<TelnoBex.Classes.ProductNew> products = s.kp(comparedProducts);
      stepStopwatch.Restart();

      // A product counts as obsolete when its end-of-life date is earlier than the current UTC
      // time. For example, a date of last month qualifies; a date of next year does not.
      List<TelnoBex.Classes.ProductNew> obsoleteProducts = comparedProducts.Where(product => product.Properties.endOfLifeDate < DateTime.UtcNow).ToList();

      // One shared instance with SymbolName "<- Remove", empty strings and a null product; the
      // tree's cell style tests for this text.
      TelnoBex.Classes.FamilySymbolSelection removeSelection = new TelnoBex.Classes.FamilySymbolSelection(string.Empty, "<- Remove", string.Empty, null);


      foreach (TelnoBex.Classes.ProductNew product in obsoleteProducts)
      {
        // Appends only the obsolete products missing from the s.kp result, so no row appears
        // twice. Those with replacement entries keep their symbol lists; the rest get "<- Remove"
        // as their only, and selected, choice.
        if (products.Contains(product) == false)
        {
          if (product.Replacement.Count == 0)
          {
            product.SymbolNames.Clear();
            product.SymbolNames.Add(removeSelection);
            product.SelectedSymbol = removeSelection;
          }

          products.Add(product);
        }
      }



      // The tree is bound first; the grid then gets the same products list that BindProductTree
      // received.
      BindProductTree(products);

      stepStopwatch.Restart();
      azz.DataSource = products;

      baa.BeginUpdate();
      baa.PopulateColumns();
      DevExpress.XtraGrid.Columns.GridColumn obsoleteColumn = null;
      DevExpress.XtraGrid.Columns.GridColumn replacementColumn = null;
      DevExpress.XtraGrid.Columns.GridColumn symbolColumn = null;
      DevExpress.XtraGrid.Columns.GridColumn unitsColumn = null;
      DevExpress.XtraGrid.Columns.GridColumn tagColumn = null;
      foreach (DevExpress.XtraGrid.Columns.GridColumn column in baa.Columns)
      {
        if (column.FieldName == "Units")
        {
          column.Caption = "Suggested replacement";
          column.CustomizationCaption = "Suggested replacement";
        }

        // VisibleIsObsolete is excluded here so that it reaches its own case below and gets the
        // bbf checkbox editor instead of bai.
        if (column.FieldName.StartsWith("Visible") == true && column.FieldName != "VisibleIsObsolete")
        {
          column.Visible = true;
          column.ColumnEdit = bai;
        }
        else
          switch (column.FieldName)
          {
            case "VisibleIsObsolete":
              obsoleteColumn = column;
              column.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
              column.VisibleIndex = 1;
              column.ColumnEdit = bbf;
              // Posts, closes and commits on every check change, so a click reaches the product at
              // once instead of when the cell loses focus.
              bbf.CheckedChanged += new System.EventHandler((object checkSender, System.EventArgs checkArgs) =>
              {
                baa.PostEditor();
                baa.CloseEditor();
                this.baa.UpdateCurrentRow();
              });
              break;
            case "ReplacementIdAndSymbolName":
              replacementColumn = column;
              column.VisibleIndex = 2;
              column.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
              column.ColumnEdit = bai;
              break;
            case "Units":

              unitsColumn = column;
              column.ColumnEdit = bal;
              symbolColumn = column;
              break;
            case "SymbolNames":
              column.ColumnEdit = bah;
              column.VisibleIndex = 3;
              column.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
              column.Caption = "Family type";
              column.OptionsFilter.AllowAutoFilter = false;
              symbolColumn = column;
              break;
            case "VisibleMadeIn":
              tagColumn = column;
              column.ColumnEdit = bai;
              break;
            case "VisibleCountryGroup":

              tagColumn = column;
              column.ColumnEdit = bai;
              break;
            case "Tags":

              tagColumn = column;
              column.ColumnEdit = bai;
              break;
            default:
              column.Visible = false;
              column.ColumnEdit = bai;
              break;
          }
      }

      // These override the indexes set in the switch; the final order is units 1, tags 2, obsolete
      // 3, replacement 4, symbol 5.
      if (unitsColumn != null)
        unitsColumn.VisibleIndex = 1;

      if (tagColumn != null)
        tagColumn.VisibleIndex = 2;

      if (obsoleteColumn != null)
        obsoleteColumn.VisibleIndex = 3;

      if (replacementColumn != null)
        replacementColumn.VisibleIndex = 4;

      if (symbolColumn != null)
        symbolColumn.VisibleIndex = 5;

      baa.PreviewFieldName = "Description";
      baa.OptionsDetail.ShowDetailTabs = false;

      baa.ShownEditor += new System.EventHandler(ber);
      baa.RowCellStyle += GridView1_RowCellStyle;
      baa.BestFitColumns(true);
      baa.EndUpdate();
      // bck runs only after the grid is populated and laid out.
      bck();

      // The dialog is modal and owned by this form, so the splash closes only after the user
      // dismisses it.
      if (messages.Count > 0)
      {
        InfoMessageControl info = new InfoMessageControl(messages);
        PelteDex.CommonForms.frmListStringMessage messageForm = new PelteDex.CommonForms.frmListStringMessage("Info messages", messages);
        messageForm.ShowDialog(this);
      }

      DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);

      totalStopwatch.Stop();
      return new List<string>();
    }

    /// <summary>
    /// Despite its name, this handler looks up the tree node of the grid's focused row and takes the
    /// product from that row. With no matching tree node it does nothing.
    /// </summary>
    private void OnGridReplacementButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
    {
      DevExpress.XtraTreeList.TreeList treeList = bbi;
      if (treeList == null) return;
      // The focused grid row's NodeId locates the matching tree node. A row that is not a
      // ProductNew, or that has no tree node, ends the handler here.
      var focusedNode = treeList.FindNodeByKeyID((baa.GetRow(baa.FocusedRowHandle) as TelnoBex.Classes.ProductNew)?.NodeId);
      if (focusedNode == null) return;

      List<string> messages = new List<string>();
      TelnoBex.Classes.ProductNew product = (baa.GetRow(baa.FocusedRowHandle) as TelnoBex.Classes.ProductNew);
      if (product == null) return;

      frmProductSelector selector = ShowProductSelector(product);
      TelnoBex.Classes.ProductNew replacementProduct = selector.ReplacementProduct;
      string replacementSymbol = selector.ReplacementSymbol;
      // A null symbol means the selector closed without a choice, so nothing changes.
      if (replacementSymbol != null)
      {
        // Only leaf products get the new selection; for a group node the cells are just refreshed.
        if (focusedNode.HasChildren == false)
        {
          // Reuses an existing entry with the same SymbolName, so choosing "Type A" twice adds
          // only one "Type A" selection.
          var selection = product.SymbolNames.Where(symbol => symbol.SymbolName == replacementSymbol).FirstOrDefault();
          if (selection == null)
          {
            // Otherwise bbu resolves the replacement product's files under LocalFolder, and its
            // RFA value is stored in the new selection.
            ProductFileInfo fileInfo = bbu(replacementProduct, PelteDex.RenraBex.Settings.LocalFolder, ref messages, false, true);
            selection = new TelnoBex.Classes.FamilySymbolSelection(replacementSymbol, replacementSymbol, fileInfo.RFA, replacementProduct);
            product.SymbolNames.Add(selection);
          }

          product.SelectedSymbol = selection;
        }

        // Refreshes the editor and the replacement cell of the focused row so the grid shows the
        // new choice.
        baa.RefreshEditor(true);
        DevExpress.XtraGrid.Columns.GridColumn replacementColumn = baa.Columns.Where(column => column.FieldName == "ReplacementIdAndSymbolName").FirstOrDefault();
        baa.RefreshRowCell(baa.FocusedRowHandle, replacementColumn);
      }
    }

    /// <summary>
    /// Hides this form and shows the selector modally, owned by the host process's main window.
    /// Show(Owner) brings this form back with its previous owner. The selector is returned after it
    /// closes so the caller can read ReplacementProduct and ReplacementSymbol.
    /// </summary>
    private frmProductSelector ShowProductSelector(TelnoBex.Classes.ProductNew product)
    {
      frmProductSelector selector = new frmProductSelector(CommandData, product);

      System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
      IntPtr mainWindowHandle = process.MainWindowHandle;
      JtWindowHandle ownerHandle = new JtWindowHandle(mainWindowHandle);
      Hide();
      selector.ShowDialog(ownerHandle);

      Show(Owner);
      return selector;
    }

    /// <summary>
    /// Depth-first collection of all descendants, matched by comparing each product's ParentId with
    /// the parent node's NodeId text. Example: parent "A", B with ParentId "A" and C with ParentId
    /// "B" yield B, then C.
    /// </summary>
    private void CollectChildProducts(DevExpress.XtraTreeList.Nodes.TreeListNode parentNode, BindingList<TelnoBex.Classes.ProductNew> products, List<TelnoBex.Classes.ProductNew> children)
    {
      List<TelnoBex.Classes.ProductNew> directChildren = products.Where(product => product.ParentId == parentNode.GetValue("NodeId").ToString()).ToList();
      foreach (TelnoBex.Classes.ProductNew child in directChildren)
      {
        children.Add(child);

        DevExpress.XtraTreeList.Nodes.TreeListNode childNode = bbi.FindNodeByKeyID(child.NodeId);
        // Recursion follows the tree node, not the list: a child whose node is not found in bbi is
        // added, but its own descendants are not followed.
        if (childNode != null && childNode.HasChildren == true)
        {
          CollectChildProducts(childNode, products, children);
        }
      }
    }

    private void OnTreeReplacementButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
    {
      DevExpress.XtraTreeList.TreeList treeList = sender as DevExpress.XtraTreeList.TreeList;
      // Only the glyph button reacts; other buttons on the editor are ignored.
      if (e.Button.Kind != DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph) return;
      if (treeList == null) return;

      DevExpress.XtraTreeList.Nodes.TreeListNode focusedNode = bbi.FocusedNode;
      if (focusedNode == null) return;

      List<string> messages = new List<string>();
      TelnoBex.Classes.ProductNew product = (bbi.GetRow(focusedNode.Id) as TelnoBex.Classes.ProductNew);
      if (product == null)
        return;

      frmProductSelector selector = ShowProductSelector(product);
      TelnoBex.Classes.ProductNew replacementProduct = selector.ReplacementProduct;
      string replacementSymbol = selector.ReplacementSymbol;
      if (replacementSymbol != null)
      {
        // For a group node, the choice is applied through bcy to the node itself and to every
        // descendant.
        if (focusedNode.HasChildren == true)
        {
          // If bbi is not bound to a BindingList of ProductNew, nothing is changed.
          BindingList<TelnoBex.Classes.ProductNew> treeSource = bbi.DataSource as BindingList<TelnoBex.Classes.ProductNew>;
          if (treeSource != null)
          {
            List<TelnoBex.Classes.ProductNew> children = new List<TelnoBex.Classes.ProductNew>();
            CollectChildProducts(focusedNode, treeSource, children);
            int childCount = children.Count;
            // A group with no descendant products in the source changes nothing, not even the
            // group's own row.
            if (childCount > 0)
            {
              messages = bcy(messages, product, replacementProduct, replacementSymbol);
              List<DevExpress.XtraTreeList.Nodes.TreeListNode> childNodes = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
              foreach (TelnoBex.Classes.ProductNew child in children)
              {
                messages = bcy(messages, child, replacementProduct, replacementSymbol);
                DevExpress.XtraTreeList.Nodes.TreeListNode childNode = bbi.FindNodeByKeyID(child.NodeId);
                if (childNode != null)
                {
                  childNodes.Add(childNode);
                }
              }

              // Only the replacement column is redrawn: for the focused node and for each
              // descendant whose tree node was found.
              DevExpress.XtraTreeList.Columns.TreeListColumn replacementColumn = bbi.Columns.Where(column => column.FieldName == "ReplacementIdAndSymbolName").FirstOrDefault();
              bbi.RefreshCell(bbi.FocusedNode, replacementColumn);
              foreach (DevExpress.XtraTreeList.Nodes.TreeListNode childNode in childNodes)
              {
                bbi.RefreshCell(childNode, replacementColumn);
              }
            }
          }
        }
        else
        {
          messages = bcy(messages, product, replacementProduct, replacementSymbol);
          bbi.RefreshEditor(true);
          // This branch finds the column by its Name, while the group branch uses FieldName.
          DevExpress.XtraTreeList.Columns.TreeListColumn replacementColumn = bbi.Columns.Where(column => column.Name == "colReplacementIdAndSymbolName").FirstOrDefault();
          bbi.RefreshCell(bbi.FocusedNode, replacementColumn);
        }
      }
    }
  }
}
