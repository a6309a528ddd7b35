using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.WinExplorer;
using Newtonsoft.Json.Linq;
using TelnoBex.Classes;
using Xunit;
using Row = PelteDex.frmProductList.ProductListRow;

namespace PelteDex.Tests
{
    /// <summary>The "Product List" window (ProjectListCommand): the Axis products placed in the open model,
    /// opened as the command opens it (under mono the command's Show(owner) fails: Process.MainWindowHandle is 0
    /// there and Mono's Form.Show(IWin32Window) dereferences Control.FromHandle(0)).</summary>
    public class ProductListTests
    {
        /// <summary>Opens the model in the host and the list as ProjectListCommand does: command data, Idling, Show.</summary>
        private static frmProductList Open(string model, out Document doc)
        {
            doc = TestHost.Host.UIApplication.OpenAndActivateDocument(model).Document;
            var commandData = new ExternalCommandData(TestHost.Host.UIApplication);
            var form = new frmProductList();
            form.SetCommandData(commandData);
            commandData.Application.Idling += form.Application_Idling;
            form.ApplicationIdleEnabled = true;
            form.Show();
            return form;
        }

        private static Row[] Rows(frmProductList form)
        {
            var view = (GridView)form.Controls.OfType<GridControl>().Single().MainView;
            return Enumerable.Range(0, view.RowCount).Select(i => (Row)view.GetRow(i)).ToArray();
        }

        [Fact]
        public void TheListShowsTheModelsProductsAndFollowsThemOnIdling()
        {
            using (var form = Open(TestHost.CopyModel(), out Document doc))
            {
                // example/model.json: two P3265-LVE, one M3215-LVE, two placeholder P1375-E, one Q1656-LE; FOV sub-components are not listed.
                Assert.Equal(new[] { "M3215-LVE:1", "P1375-E:2", "P3265-LVE:2", "Q1656-LE:1" }, Rows(form).Select(r => r.ProductId + ":" + r.Quantity));
                Assert.Equal("AXIS Q1656-LE Box Camera", Rows(form)[3].Family);

                using (var t = new Transaction(doc, "place"))
                {
                    t.Start();
                    var symbol = (FamilySymbol)doc.GetElement(new ElementId(51));
                    symbol.Activate();
                    doc.Create.NewFamilyInstance(XYZ.Zero, symbol, (Level)doc.GetElement(new ElementId(1)), StructuralType.NonStructural);
                    t.Commit();
                }
                TestHost.Host.UIApplication.RaiseIdling();
                Assert.Equal(2, Rows(form).Single(r => r.ProductId == "Q1656-LE").Quantity);

                form.Close();
                Assert.False(form.ApplicationIdleEnabled);
            }
        }

        [Fact]
        public void AModelWithoutAxisProductsGivesAnEmptyList()
        {
            string model = TestHost.CopyModel();
            var json = JObject.Parse(File.ReadAllText(model));
            foreach (var device in json["elements"].Where(e => (string)e["class"] == "FamilyInstance" && (string)e["category"] == "OST_SecurityDevices").ToList())
                device.Remove();
            File.WriteAllText(model, json.ToString());

            using (var form = Open(model, out _))
            {
                Assert.Empty(Rows(form));
                form.Close();
            }
        }

        /// <summary>The product browser's grid events (GridEventService): a left click on an item's check box ticks it and selects its row.</summary>
        [Fact]
        public void ALeftClickOnAnItemsCheckBoxTicksItAndSelectsItsRow()
        {
            var view = new WinExplorerView();
            new GridControl { MainView = view, DataSource = new List<ProductNew> { new ProductNew() } };
            view.OptionsSelection.MultiSelect = true;
            view.ColumnSet.CheckBoxColumn = view.Columns["Selected"];
            var asm = typeof(PelteDex.RenraBex.Infrastructure.Logger.ProductSelectorLogger).Assembly;
            object events = System.Activator.CreateInstance(asm.GetType("GridEventService"), BindingFlags.Instance | BindingFlags.NonPublic, null, new[] {
                new PelteDex.RenraBex.Infrastructure.Logger.ProductSelectorLogger(), view,
                FormatterServices.GetUninitializedObject(asm.GetType("FileService")), FormatterServices.GetUninitializedObject(asm.GetType("ProductService2")) }, null);

            events.GetType().GetMethod("HandleMouseUpEvent").Invoke(events, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0), null });

            Assert.Equal(true, view.GetRowCellValue(0, view.ColumnSet.CheckBoxColumn));
            Assert.True(view.IsRowSelected(0));
        }

        /// <summary>The product browser's tiles (ProductDrawingService): a tile's text is drawn in the custom font it is given.</summary>
        [Fact]
        public void AProductTilesTextIsDrawnInTheCustomFont()
        {
            int[] Draw(string font)
            {
                var view = new WinExplorerView();
                new GridControl { MainView = view, DataSource = new List<ProductNew> { new ProductNew { Name = "Dome camera" } } };
                var asm = typeof(PelteDex.RenraBex.Infrastructure.Logger.ProductSelectorLogger).Assembly;
                var drawing = (PelteDex.RenraBex.RenraBex.Interfaces.Services.IDrawingService)System.Activator.CreateInstance(asm.GetType("ProductDrawingService"),
                    BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new PelteDex.RenraBex.Infrastructure.Logger.ProductSelectorLogger(), view }, null);
                using (var bitmap = new System.Drawing.Bitmap(200, 40))
                {
                    using (var g = System.Drawing.Graphics.FromImage(bitmap))
                        drawing.DrawGridItem(new WinExplorerViewCustomDrawItemEventArgs(view, 0, g, new System.Drawing.Rectangle(0, 0, 200, 40), false), (ProductNew)view.GetRow(0), font);
                    return Enumerable.Range(0, 200 * 40).Select(i => bitmap.GetPixel(i % 200, i / 200).ToArgb()).ToArray();
                }
            }

            Assert.NotEqual(Draw(System.Drawing.FontFamily.GenericSerif.Name), Draw(System.Drawing.FontFamily.GenericMonospace.Name));
        }
    }
}
