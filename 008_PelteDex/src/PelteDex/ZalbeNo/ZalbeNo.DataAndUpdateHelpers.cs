// Members of the update tool form that its other files (ZalbeNo.cs, the Designer and the other partial files) and
// FamilyUpdater call: the grid's rows, the command's document, the idle-time update and the grid's row tests and colours.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using PelteDex.PridaDor.Functions;
using TelnoBex.Classes;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        /// <summary>The rows of the product grid (what RefreshProductGrid bound), or an empty list before the first scan.</summary>
        internal static BindingList<ProductNew> GetProductNews(ZalbeNo form)
        {
            return form.dataGrid.DataSource as BindingList<ProductNew> ?? new BindingList<ProductNew>();
        }

        /// <summary>The rows the user ticked for update (ProductNew.Selected).</summary>
        internal static BindingList<ProductNew> SelectedItems(ZalbeNo form)
        {
            return new BindingList<ProductNew>(GetProductNews(form).Where(p => p.Selected).ToList());
        }

        /// <summary>Re-points the form at the command's document (a new run, or a run while the form stays open).</summary>
        public void GetData(ExternalCommandData _CommandData)
        {
            commandData = _CommandData;
            revitDocument = _CommandData.Application.ActiveUIDocument.Document;
            activeUiDocument = _CommandData.Application.ActiveUIDocument;
        }

        /// <summary>Queues the products to update; Revit's Idling event applies them (the form is modeless).</summary>
        private void DownloadAndUpdateProcess(BindingList<ProductNew> items)
        {
            pendingProducts = items;
        }

        /// <summary>Makes sure the Idling handler that updates the queued products is listening.</summary>
        private void BwProductDownloadAndUpdate()
        {
            if (!ApplicationIdleEnabled)
            {
                commandData.Application.Idling += Application_Idling;
                ApplicationIdleEnabled = true;
            }
        }

        /// <summary>Runs the queued update inside Revit's API context; a second pass does not start while one runs.</summary>
        public void Application_Idling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
        {
            if (IdleEventRunning)
                return;
            IdleEventRunning = true;

            if (pendingProducts.Count > 0)
            {
                FamilyUpdater.UpdateFamilies(this, revitDocument, activeUiDocument, pendingProducts, _Products, Log, splashScreenManager, locker, commandData, method);
            }
            IdleEventRunning = false;
        }

        /// <summary>Removes the grid handlers RefreshProductGrid adds on each scan, so the next scan adds them once.</summary>
        internal void UnSubscribeToAll()
        {
            repositoryCheckEditThird.CheckedChanged -= OnSelectCheckChanged;
            gridView.ShownEditor -= HighlightGridEditor;
            gridView.RowCellStyle -= ColorRowCells;
        }

        // The product selector's check: a missing file counts as not locked.
        private static bool IsFileLocked(FileInfo file) => frmProductSelector.IsFileLocked(file);

        private bool IsZenneRiaElement(Element element)
        {
            return AxisCamera.IsZenneRia(element as FamilyInstance);
        }

        private bool IsEndOfLife(ProductNew product)
        {
            return product.Properties.EndOfLifeDate < DateTime.UtcNow;
        }

        private bool IsNamedColumn(GridColumn column)
        {
            return column.Name == "Family";
        }

        private static string GetFamilyNameOfInstance(FamilyInstance instance)
        {
            return instance.Symbol?.FamilyName ?? string.Empty;
        }

        private static List<FamilyInstance> ToInstanceList(IGrouping<string, FamilyInstance> group)
        {
            return group.ToList();
        }

        /// <summary>Writes the scan result (one line per product row) to the log.</summary>
        private void UpdateLog(BindingList<ProductNew> products)
        {
            foreach (var product in products)
            {
                Log.Info(string.Format("{0} ({1}) {2}: {3}", product.Name, product.ProductSystem, product.RevitFullName, product.UpdateType));
            }
        }

        /// <summary>Green symbol cell when a symbol is chosen, white when not.</summary>
        private void ColorRowCells(object sender, RowCellStyleEventArgs e)
        {
            if (e.RowHandle < 0) return;
            GridView view = sender as GridView;
            bool chosen = view.GetRowCellValue(e.RowHandle, "SelectedSymbol") != null;
            if (e.Column.FieldName == "SelectedSymbol")
            {
                e.Appearance.BackColor = chosen ? System.Drawing.Color.FromArgb(136, 209, 136) : System.Drawing.Color.White;
            }
        }

        /// <summary>Gives the symbol column's lookup the symbol choices of all rows.</summary>
        private void BindSymbolDataToControl()
        {
            var symbols = new BindingList<FamilySymbolSelection>(GetProductNews(this).Where(p => p.SymbolNames != null).SelectMany(p => p.SymbolNames).Distinct().ToList());
            repositoryPatternLookUp.DataSource = symbols;
        }

        /// <summary>Ticks every row whose chosen symbol carries a catalogue product.</summary>
        private void SelectAllProducts()
        {
            gridView.PostEditor();
            foreach (var prod in GetProductNews(this))
            {
                if (prod.SelectedSymbol?.ProductNew != null)
                {
                    prod.Selected = true;
                }
            }
            gridView.RefreshData();
        }
    }
}
