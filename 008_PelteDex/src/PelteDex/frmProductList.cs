using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using PelteDex.PridaDor.Functions;

namespace PelteDex
{
    /// <summary>
    /// The "Product List" window ProjectListCommand opens: a modeless list of the Axis products placed in the open model, one row a product
    /// type with its "QUAVOTRA ID" and how many are placed, read again on the host's Idling event.
    /// </summary>
    public class frmProductList : XtraForm
    {
        /// <summary>Set by ProjectListCommand once it has subscribed Application_Idling.</summary>
        public bool ApplicationIdleEnabled;

        private ExternalCommandData CommandData;

        private readonly BindingList<ProductListRow> Products = new BindingList<ProductListRow>();

        private readonly GridControl ProductGrid;

        private readonly GridView ProductGridView;

        public frmProductList()
        {
            Text = "Product List";
            Width = 600;
            Height = 400;
            ProductGrid = new GridControl { Dock = DockStyle.Fill };
            ProductGridView = new GridView(ProductGrid);
            ProductGrid.MainView = ProductGridView;
            ProductGrid.DataSource = Products;
            ProductGridView.OptionsBehavior.Editable = false;
            Controls.Add(ProductGrid);
            FormClosed += OnFormClosed;
        }

        // Called by ProjectListCommand for a new window and again when an open one is reused.
        public void SetCommandData(ExternalCommandData commandData)
        {
            CommandData = commandData;
            RefreshProducts();
        }

        // The host's idle event: the list follows products placed or deleted since the last look.
        public void Application_Idling(object sender, IdlingEventArgs e)
        {
            RefreshProducts();
        }

        /// <summary>Reads the products of the active document; the rows are replaced only when they differ.</summary>
        private void RefreshProducts()
        {
            Document document = CommandData?.Application?.ActiveUIDocument?.Document;
            List<ProductListRow> rows = document == null ? new List<ProductListRow>() : GetProducts(document);
            if (rows.SequenceEqual(Products))
                return;
            Products.Clear();
            foreach (ProductListRow row in rows)
                Products.Add(row);
        }

        // Placed top-level Axis devices (AxisCamera.IsZenneRia: a "QUAVOTRA ID" on the type), one row a type.
        private static List<ProductListRow> GetProducts(Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(a => AxisCamera.IsZenneRia(a) && a.SuperComponent == null)
                .GroupBy(a => a.Symbol.Id)
                .Select(g => new ProductListRow(g.First().Symbol.LookupParameter("QUAVOTRA ID")?.AsString(), g.First().Symbol.FamilyName, g.First().Symbol.Name, g.Count()))
                .OrderBy(r => r.ProductId, StringComparer.OrdinalIgnoreCase).ThenBy(r => r.Type)
                .ToList();
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            if (ApplicationIdleEnabled && CommandData != null)
            {
                CommandData.Application.Idling -= Application_Idling;
                ApplicationIdleEnabled = false;
            }
        }

        /// <summary>A row of the list.</summary>
        public sealed class ProductListRow : IEquatable<ProductListRow>
        {
            public ProductListRow(string productId, string family, string type, int quantity)
            {
                ProductId = productId;
                Family = family;
                Type = type;
                Quantity = quantity;
            }

            public string ProductId { get; }
            public string Family { get; }
            public string Type { get; }
            public int Quantity { get; }

            public bool Equals(ProductListRow other) => other != null && ProductId == other.ProductId && Family == other.Family && Type == other.Type && Quantity == other.Quantity;
            public override bool Equals(object obj) => Equals(obj as ProductListRow);
            public override int GetHashCode() => (ProductId ?? string.Empty).GetHashCode() ^ Quantity;
        }
    }
}
