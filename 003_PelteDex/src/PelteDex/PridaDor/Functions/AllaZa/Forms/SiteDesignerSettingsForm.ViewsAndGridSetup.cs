/*
 * Finds a Revit view in which a given element can be shown, closes the form when the document
 * closes, and loads the SVG icons and hidden tile-view columns the form uses. It also imports a
 * settings file and reruns the site designer. These members share the form's document, uiDocument,
 * settings, tileView and svgImageCollection fields. LoadSettingsFromFile replaces the settings
 * field. It then runs the SettingsLoader steps in a fixed order and refreshes the data sources, or
 * restores the earlier state if any step throws.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.CommonFunctions;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraSplashScreen;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        /// <summary>
        /// Tries candidates in order of preference: the owner view of a view-specific family
        /// instance; a view generated from the level that hosts a family instance; the first
        /// non-template view where the element is not hidden and IsElementAnnotationOnly is false;
        /// the active view; and finally any non-template view. Returns null only when the document
        /// has no non-template view at all.
        /// </summary>
        private View FindViewForElement(Element element)
        {
            // Only view-specific instances with a valid owner view id take this route; other
            // elements fall through to the later searches.
            if ((((dynamic)element) is FamilyInstance
                && ((FamilyInstance)(dynamic)element).ViewSpecific) &&
                ((FamilyInstance)(dynamic)element).OwnerViewId != ElementId.InvalidElementId)
            {
                View ownerView = document.GetElement(((FamilyInstance)(dynamic)element).OwnerViewId) as View;

                // A template owner view is rejected so that the caller is never handed a view
                // template and the search continues instead.
                if (ownerView != null && !ownerView.IsTemplate)
                {
                    return ownerView;
                }
            }

            BoundingBoxXYZ elementBounds = element.get_BoundingBox(null);
            if (elementBounds == null)
            {
                FilteredElementCollector viewCollector = new FilteredElementCollector(document).OfClass(typeof(View));
                foreach (View candidateView in viewCollector)
                {
                    if (!candidateView.IsTemplate)
                    {
                        elementBounds = element.get_BoundingBox(candidateView);
                        if (elementBounds != null)
                            break;
                    }
                }
            }

            // The query is deferred, so the collector is re-run each time it is enumerated, once
            // for the level lookup and again for the loop below.
            var nonTemplateViews = new FilteredElementCollector(document)
                .OfClass(typeof(View))
                .Cast<View>()
                .Where(v => !v.IsTemplate);


            if ((((dynamic)element) is FamilyInstance))
            {
                
                
                // Host can be null or a non-level element; in either case the as-cast gives null
                // and the level step is skipped.
                var host = ((FamilyInstance)element).Host;

                Level level = host as Level;
                if (level != null)
                {

                    // Picks the first view whose GenLevel matches the host level. Views with no
                    // generating level are excluded by the null check.
                    View levelView = nonTemplateViews.FirstOrDefault(v => v.GenLevel != null && v.GenLevel.Id == level.Id);

                    if (levelView != null)
                    {
                        return levelView;
                    }
                }
            }

      

            foreach(View cview in nonTemplateViews)
            {
                // Any exception from IsHidden or the annotation check for a view skips only that
                // view rather than aborting the whole search.
                try
                {
                    if (!element.IsHidden(cview) && !IsElementAnnotationOnly(element, cview))
                    {
                        return cview;
                    }
                }
                catch { }
            }

            // Final fallback: any view
            if (uiDocument.ActiveView != null && !uiDocument.ActiveView.IsTemplate)
            {
                return uiDocument.ActiveView;
            }

            return new FilteredElementCollector(document)
                .OfClass(typeof(View))
               .Cast<View>()
               .FirstOrDefault(v => !v.IsTemplate);

        }

        private void OnDocumentClosing(object sender, Autodesk.Revit.DB.Events.DocumentClosingEventArgs e)
        {
            // When Revit allows the close to be cancelled, it is cancelled, so the document stays
            // open while the form shuts down.
            if (e.Cancellable)
            {
                e.Cancel();
            }
            // The Idling handler is detached before closing so that Application_Idling no longer
            // fires for a form that is gone.
            uiDocument.Application.Idling -= Application_Idling;
            this.Close();
        }
        /// <summary>
        /// Each icon is added to svgImageCollection only when its load result is non-null. A
        /// skipped icon simply leaves its key absent from the collection.
        /// </summary>
        private void LoadSvgImages()
        {
            //create header svg
            SvgImage headerSvg = SvgImageHelper.LoadSvgFromFile(AppConfig.DesignFolderPath + "\\Icons\\Functions\\GetStartedIcon.svg");
            if (headerSvg != null)
                svgImageCollection.Add("Get_Started_Static_SVG", headerSvg);

            // For the page icons, the collection key is the icon's file name, for example
            // "Map_80.svg" for the 80-pixel map icon.
            SvgImage Revit_32 = SvgImageHelper.LoadSvgFromFile(AppConfig.DesignFolderPath + "/Icons/page/revit_32.svg");
            if (Revit_32 != null)
                svgImageCollection.Add("Revit_32.svg", Revit_32);
            SvgImage Revit_80 = SvgImageHelper.LoadSvgFromFile(AppConfig.DesignFolderPath + "/Icons/page/revit_80.svg");
            if (Revit_80 != null)
                svgImageCollection.Add("Revit_80.svg", Revit_80);

            SvgImage Map_32 = SvgImageHelper.LoadSvgFromFile(AppConfig.DesignFolderPath + "/Icons/page/Map_32.svg");
            if (Map_32 != null)
                svgImageCollection.Add("Map_32.svg", Map_32);
            SvgImage Map_80 = SvgImageHelper.LoadSvgFromFile(AppConfig.DesignFolderPath + "/Icons/page/Map_80.svg");
            if (Map_80 != null)
                svgImageCollection.Add("Map_80.svg", Map_80);

            SvgImage Browser_32 = SvgImageHelper.LoadSvgFromFile(AppConfig.DesignFolderPath + "/Icons/page/ExploreRevitLink_32.svg");
            if (Browser_32 != null)
                svgImageCollection.Add("ExploreRevitLink_32.svg", Browser_32);
            SvgImage Browser_80 = SvgImageHelper.LoadSvgFromFile(AppConfig.DesignFolderPath + "/Icons/page/ExploreRevitLink_80.svg");
            if (Browser_80 != null)
                svgImageCollection.Add("ExploreRevitLink_80.svg", Browser_80);

            SvgImage Gear_32 = SvgImageHelper.LoadSvgFromFile(AppConfig.DesignFolderPath + "/Icons/page/Gear_32.svg");
            if (Gear_32 != null)
                svgImageCollection.Add("Gear_32.svg", Gear_32);
            SvgImage Gear_80 = SvgImageHelper.LoadSvgFromFile(AppConfig.DesignFolderPath + "/Icons/page/Gear_80.svg");
            if (Gear_80 != null)
                svgImageCollection.Add("Gear_80.svg", Gear_80);
        }
        /// <summary>
        /// Every column is hidden and read-only. The columns exist so that the tile view can bind
        /// these field names from the data source, not so they can be shown as grid cells.
        /// </summary>
        private void BuildGridColumns()
        {
            // The EndUpdate call sits in finally, so the view is unlocked even if adding a column
            // throws partway through.
            tileView.BeginUpdate();
            try
            {
                GridColumn page_col_IMAGE = new GridColumn
                {
                    FieldName = "Image",
                    Name = "Page_col_IMAGE",
                    Caption = "Image",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false }
                };
                tileView.Columns.Add(page_col_IMAGE);

                // With Custom sort mode, the grid orders this column through its CustomColumnSort
                // event rather than by comparing values directly.
                GridColumn page_col_SORT = new GridColumn
                {
                    FieldName = "Sort",
                    Name = "Page_col_SORT",
                    Caption = "Sort",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false },
                    SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom
                };
                tileView.Columns.Add(page_col_SORT);

                // Description also uses custom sorting, so both Sort and Description depend on the
                // same custom-sort handling.
                GridColumn page_col_DESCRIPTION = new GridColumn
                {
                    FieldName = "Description",
                    Name = "Page_col_DESCRIPTION",
                    Caption = "Description",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false },
                    SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom
                };
                tileView.Columns.Add(page_col_DESCRIPTION);
                GridColumn page_col_MAINTEXT = new GridColumn
                {
                    FieldName = "MainText",
                    Name = "Page_col_MAINTEXT",
                    Caption = "Main Text",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false }
                };
                tileView.Columns.Add(page_col_MAINTEXT);
                GridColumn page_col_SUBTEXT = new GridColumn
                {
                    FieldName = "SubText",
                    Name = "Page_col_SUBTEXT",
                    Caption = "Sub Text",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false }
                };
                tileView.Columns.Add(page_col_SUBTEXT);
                GridColumn page_col_SUBTITLE = new GridColumn
                {
                    FieldName = "SubTitle",
                    Name = "Page_col_SUBTITLE",
                    Caption = "Sub Title",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false }
                };
                tileView.Columns.Add(page_col_SUBTITLE);
                GridColumn page_col_IMAGE48 = new GridColumn
                {
                    FieldName = "Image48",
                    Name = "Page_col_IMAGE48",
                    Caption = "Image 48",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false }
                };
                tileView.Columns.Add(page_col_IMAGE48);
                GridColumn page_col_IMAGE80 = new GridColumn
                {
                    FieldName = "Image80",
                    Name = "Page_col_IMAGE80",
                    Caption = "Image 80",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false }
                };
                tileView.Columns.Add(page_col_IMAGE80);
                GridColumn page_col_IMAGE32 = new GridColumn
                {
                    FieldName = "Image32",
                    Name = "Page_col_IMAGE32",
                    Caption = "Image 32",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false }
                };
                tileView.Columns.Add(page_col_IMAGE32);
                GridColumn page_col_IMAGE20 = new GridColumn
                {
                    FieldName = "Image20",
                    Name = "Page_col_IMAGE20",
                    Caption = "Image 20",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false }
                };
                tileView.Columns.Add(page_col_IMAGE20);
                GridColumn page_col_IMAGE16 = new GridColumn()
                {
                    FieldName = "Image16",
                    Name = "Page_col_IMAGE16",
                    Caption = "Image 16",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false }
                };
                tileView.Columns.Add(page_col_IMAGE16);
                GridColumn page_col_IMAGE12 = new GridColumn()
                {
                    FieldName = "Image12",
                    Name = "Page_col_IMAGE12",
                    Caption = "Image12",
                    Visible = false,
                    OptionsColumn = { AllowEdit = false }
                };
                tileView.Columns.Add(page_col_IMAGE12);

            }
            finally
            {
                tileView.EndUpdate();
            }
        }
        protected override void Dispose(bool disposing)
        {
            // The designer-created components container is disposed only on an explicit dispose
            // and only if it exists. The base class then releases the form itself.
            if (disposing && components is not null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Imports a .adsx file and reruns the site designer on it. On any failure, the previous
        /// settings and stored AEC settings are put back and the error is shown.
        /// </summary>
        private void LoadSettingsFromFile()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "ADS Settings Xml File|*.adsx";
            dialog.Title = "Select settings file to import";
            // An OK result alone is not enough; the chosen path must also exist on disk before
            // anything is loaded.
            if (dialog.ShowDialog() == DialogResult.OK && File.Exists(dialog.FileName))
            {
                // The extension is compared in lower case, so ".ADSX" is accepted as well as
                // ".adsx".
                if (dialog.FileName.ToLower().EndsWith(".adsx").Equals(true))
                {
                    // The current settings object is kept so the catch block can put it back if
                    // any step fails.
                    SiteDesignerSettings previousSettings = settings;
                    SiteDesignerSettings storedAecSettings = null;
                    // Becomes true just before the first SaveAECSettings call, so the rollback
                    // rewrites the stored AEC settings only when a save may already have touched
                    // them.
                    bool aecSettingsOverwritten = false;
                    try
                    {
                        // If the file fails to load here, the exception goes straight to the catch
                        // before the wait form is shown or anything is saved.
                        settings = SiteDesignerSettings.Load(dialog.FileName);
                        ImportExportLog importLog = new ImportExportLog();
                        SplashScreenManager.ShowForm(this, typeof(SiteDesignerWaitForm), true, true, false);
                        try
                        {
                            // Create SD Progress Reporter
                            SDProgressReporter progressReporter = new SDProgressReporter();
                            // Each progress event forwards both its message and its overall
                            // percentage to the wait form, if one is currently shown.
                            progressReporter.ProgressChanged += (sender, e) =>
                            {
                                SplashScreenManager.Default?.SendCommand(PelteDex.PridaDor.Functions.AllaZa.Forms.SiteDesignerWaitForm.WaitFormCommand.SetProgressText, e.Message);
                                SplashScreenManager.Default?.SendCommand(PelteDex.PridaDor.Functions.AllaZa.Forms.SiteDesignerWaitForm.WaitFormCommand.SetProgress, e.OverallPercentage);
                            };
                            // The wait form receives the reporter itself as well, so it can work
                            // with the same object the loader steps report through.
                            SplashScreenManager.Default?.SendCommand(PelteDex.PridaDor.Functions.AllaZa.Forms.SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progressReporter);

                            // Families are loaded first. Next, the AEC settings currently stored
                            // for the document are read and copied onto the new settings and
                            // saved. The site designer then runs with them and its result replaces
                            // the settings field, and only then are the data sources reloaded.
                            SettingsLoader.LoadRevitFamilies(uiDocument, settings, ref importLog, progressReporter);
                            SiteDesignerSettings aecSettings = SettingsLoader.LoadAECSettings(uiDocument);
                            storedAecSettings = aecSettings;
                            // If LoadAECSettings returns null, the null-conditional access sets
                            // the new settings' AecSettings to null rather than throwing.
                            settings.AecSettings = aecSettings?.AecSettings;
                            aecSettingsOverwritten = true;
                            SettingsLoader.SaveAECSettings(uiDocument, settings);
                            // The settings field now holds the object returned by RunSiteDesigner,
                            // not the one read from the file.
                            settings = SettingsLoader.RunSiteDesigner(uiDocument, false, aecSettings, ref importLog, progressReporter);
                            LoadDataSources();

                        }
                        finally
                        {
                            // This inner finally runs before the outer catch, so the wait form is
                            // closed before any error message box appears.
                            SplashScreenManager.CloseForm(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The previous settings are restored, the stored AEC settings are put back
                        // if they were overwritten, and the error is shown.
                        settings = previousSettings;
                        // Rollback saves the AEC settings read before the import, so the
                        // document's stored AEC settings match their state before the import.
                        if (aecSettingsOverwritten)
                            SettingsLoader.SaveAECSettings(uiDocument, storedAecSettings);
                        MessageBox.Show(this, "Settings import failed: " + ex.Message, "Import Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }
            }
        }
    }
}
