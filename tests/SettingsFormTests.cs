using System;
using System.Linq;
using System.Reflection;
using DevExpress.XtraEditors;
using PelteDex.CommonForms;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>The drawing settings window (xtraFormSettings): what Apply stores is what the field-of-view drawing reads.</summary>
    public class SettingsFormTests
    {
        private static void Handle(object form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });

        [Fact]
        public void ApplyStoresTheCutFovChoiceAndTheNextOpeningShowsIt()
        {
            bool stored = false;
            try
            {
                using (var form = new xtraFormSettings(null))
                {
                    Handle(form, "onLoad");
                    var box = (CheckEdit)typeof(xtraFormSettings).GetField("cutFovCheckEdit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    stored = box.Checked;
                    box.Checked = !stored;
                    Handle(form, "onAssistSave");
                }
                PelteDex.RenraBex.Settings.CutFOVin3dView = stored;   // forget the value held in memory

                using (var form = new xtraFormSettings(null))
                {
                    Handle(form, "onLoad");
                    var box = (CheckEdit)typeof(xtraFormSettings).GetField("cutFovCheckEdit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    Assert.Equal(!stored, box.Checked);
                }
                Assert.Equal(!stored, PelteDex.RenraBex.Settings.CutFOVin3dView);
            }
            finally
            {
                PelteDex.PluginSettings.Settings.CutFOVin3dView = stored;
                PelteDex.PluginSettings.Settings.Save();
            }
        }
        [Fact]
        public void CategorySelectorSaveStoresTheCheckedObstacleCategories()
        {
            string categories = PelteDex.PluginSettings.Settings.CollisionCategories, subZones = PelteDex.PluginSettings.Settings.CollisionCategoriesSubZones;
            try
            {
                Autodesk.Revit.DB.Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(TestHost.CopyModel());
                using (var form = new xtraFormCategorySelector(doc))
                {
                    Handle(form, "XtraFormCategorySelector_Load");
                    var tree = (DevExpress.XtraTreeList.TreeList)typeof(xtraFormCategorySelector).GetField("tlModelObstacles", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    Assert.True(tree.Nodes.Count >= 2);
                    tree.UncheckAll();
                    tree.Nodes[1].Checked = true;
                    Handle(form, "Button3_Click");

                    long id = ((PelteDex.Classes.RCategory)tree.Nodes[1].GetValue(0)).Id;
                    Assert.Equal(new[] { id }, PelteDex.PluginSettings.Settings.GetCollisionCategoriesList().Where(i => i != -1));
                }
            }
            finally
            {
                PelteDex.PluginSettings.Settings.CollisionCategories = categories;
                PelteDex.PluginSettings.Settings.CollisionCategoriesSubZones = subZones;
                PelteDex.PluginSettings.Settings.Save();
            }
        }
        /// <summary>Cancel closes the dialog with Cancel and stores nothing; OK closes it with OK and stores the checks.</summary>
        [Fact]
        public void CategorySelectorCancelKeepsTheStoredCategoriesAndOkStoresTheChecked()
        {
            string categories = PelteDex.PluginSettings.Settings.CollisionCategories, subZones = PelteDex.PluginSettings.Settings.CollisionCategoriesSubZones;
            try
            {
                Autodesk.Revit.DB.Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(TestHost.CopyModel());
                long id = 0;
                System.Collections.Generic.List<long> stored = null;
                System.Windows.Forms.DialogResult Click(string button)
                {
                    using (var form = new xtraFormCategorySelector(doc))
                    {
                        T Field<T>(string name) => (T)typeof(xtraFormCategorySelector).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        form.Shown += delegate
                        {
                            var tree = Field<DevExpress.XtraTreeList.TreeList>("tlModelObstacles");
                            stored = PelteDex.PluginSettings.Settings.GetCollisionCategoriesList();
                            tree.UncheckAll();
                            tree.Nodes[1].Checked = true;
                            id = ((PelteDex.Classes.RCategory)tree.Nodes[1].GetValue(0)).Id;
                            Field<SimpleButton>(button).PerformClick();
                        };
                        return form.ShowDialog();
                    }
                }

                Assert.Equal(System.Windows.Forms.DialogResult.Cancel, Click("btnCancel"));
                Assert.Equal(stored, PelteDex.PluginSettings.Settings.GetCollisionCategoriesList());
                Assert.Equal(System.Windows.Forms.DialogResult.OK, Click("btnOk"));
                Assert.Equal(new[] { id }, PelteDex.PluginSettings.Settings.GetCollisionCategoriesList().Where(i => i != -1));
            }
            finally
            {
                PelteDex.PluginSettings.Settings.CollisionCategories = categories;
                PelteDex.PluginSettings.Settings.CollisionCategoriesSubZones = subZones;
                PelteDex.PluginSettings.Settings.Save();
            }
        }
        [Fact]
        public void CategorySelectorSaveWithNoObstacleCategoryCheckedReadsBackNoCategory()
        {
            string categories = PelteDex.PluginSettings.Settings.CollisionCategories, subZones = PelteDex.PluginSettings.Settings.CollisionCategoriesSubZones;
            try
            {
                Autodesk.Revit.DB.Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(TestHost.CopyModel());
                using (var form = new xtraFormCategorySelector(doc))
                {
                    Handle(form, "XtraFormCategorySelector_Load");
                    var tree = (DevExpress.XtraTreeList.TreeList)typeof(xtraFormCategorySelector).GetField("tlModelObstacles", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    tree.UncheckAll();
                    Handle(form, "Button3_Click");

                    // The field-of-view drawing takes its default obstacle categories when the list is empty.
                    Assert.Empty(PelteDex.PluginSettings.Settings.GetCollisionCategoriesList());
                    Assert.Empty(PelteDex.RenraBex.Settings.GetCollisionCategoriesList2());
                }
            }
            finally
            {
                PelteDex.PluginSettings.Settings.CollisionCategories = categories;
                PelteDex.PluginSettings.Settings.CollisionCategoriesSubZones = subZones;
                PelteDex.PluginSettings.Settings.Save();
            }
        }
        /// <summary>Opened with no obstacle category stored but a sub-zone category stored: storing the obstacle defaults
        /// keeps the stored sub-zone category.</summary>
        [Fact]
        public void CategorySelectorStoringObstacleDefaultsKeepsTheStoredSubZones()
        {
            string categories = PelteDex.PluginSettings.Settings.CollisionCategories, subZones = PelteDex.PluginSettings.Settings.CollisionCategoriesSubZones;
            try
            {
                long walls = (long)Autodesk.Revit.DB.BuiltInCategory.OST_Walls;
                PelteDex.PluginSettings.Settings.CollisionCategories = "empty";
                PelteDex.PluginSettings.Settings.CollisionCategoriesSubZones = walls + ";";
                PelteDex.PluginSettings.Settings.Save();
                Autodesk.Revit.DB.Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(TestHost.CopyModel());
                using (var form = new xtraFormCategorySelector(doc))
                    Handle(form, "XtraFormCategorySelector_Load");

                Assert.NotEmpty(PelteDex.PluginSettings.Settings.GetCollisionCategoriesList());
                Assert.Equal(new[] { walls }, PelteDex.PluginSettings.Settings.GetCollisionCategoriesSubZonesList());
            }
            finally
            {
                PelteDex.PluginSettings.Settings.CollisionCategories = categories;
                PelteDex.PluginSettings.Settings.CollisionCategoriesSubZones = subZones;
                PelteDex.PluginSettings.Settings.Save();
            }
        }
        [Fact]
        public void SiteDesignerPageShowsBothStoredMapChoicesAndSavesThem()
        {
            bool export = PelteDex.PluginSettings.Settings.SDAsdsExportMaps, import = PelteDex.PluginSettings.Settings.SDAsdsImportMaps;
            try
            {
                PelteDex.PluginSettings.Settings.SDAsdsExportMaps = true;
                PelteDex.PluginSettings.Settings.SDAsdsImportMaps = true;
                using (var view = new PelteDex.PluginSettings.Views.SiteDesignerSettingsView(null))
                {
                    view.LoadSettings();
                    CheckEdit Box(string name) => (CheckEdit)view.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                    Assert.True(Box("chkExportMaps").Checked);
                    Assert.True(Box("chkImportMaps").Checked);
                    Box("chkExportMaps").Checked = false;
                    view.SaveSettings();
                }
                Assert.False(PelteDex.PluginSettings.Settings.SDAsdsExportMaps);
                Assert.True(PelteDex.PluginSettings.Settings.SDAsdsImportMaps);
            }
            finally
            {
                PelteDex.PluginSettings.Settings.SDAsdsExportMaps = export;
                PelteDex.PluginSettings.Settings.SDAsdsImportMaps = import;
                PelteDex.PluginSettings.Settings.Save();
            }
        }
    }
}
