/*
 * Part of the settings form that connects it to the open Revit document. It picks a view in which
 * to show a given element, closes the form when the document is closing, and loads an
 * "*.axis-json" settings file into the document while a progress wait form is shown. It also loads
 * the ribbon's SVG icons into a string-keyed collection and builds the hidden, read-only columns
 * of the tile view. FindViewForElement and the loader use the shared document, uiDocument and
 * settings fields, and LoadDataSources is called afterwards so the form shows the newly applied
 * settings.
 */
using System.Data;
using System.Drawing;
using PelteDex.PridaDor.Functions.AllaZa;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;
using log4net;
using Document = Autodesk.Revit.DB.Document;
using Element = Autodesk.Revit.DB.Element;
using FamilyInstance = Autodesk.Revit.DB.FamilyInstance;
using FilteredElementCollector = Autodesk.Revit.DB.FilteredElementCollector;
using UIDocument = Autodesk.Revit.UI.UIDocument;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.DB;
using System.IO;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        /// <summary>
        /// Tries view sources in a fixed order and returns the first hit: the owner view of a
        /// view-specific family instance, then a floor plan on the instance's host level, then any
        /// floor plan where the element is visible, and finally the active view or the first
        /// level-based view.
        /// </summary>
        private View FindViewForElement(Element e)
        {
            FamilyInstance fi = e as FamilyInstance;

            // Only view-specific instances have a meaningful owner view, and templates are
            // rejected because they are not real views to show an element in.
            if (fi != null && fi.ViewSpecific)
            {
                ElementId ownerId = fi.OwnerViewId;
                

                // Check that this view exists
                if (ownerId != ElementId.InvalidElementId)
                {
                    View fiOwnerView = document.GetElement(ownerId) as View;

                    if (fiOwnerView != null && !fiOwnerView.IsTemplate)
                    {
                        return fiOwnerView;
                    }
                }
                
               
            }

            // Only the collector is built here; Cast and the Where filters are deferred and run
            // again on each enumeration below, so the level lookup and the loop each walk the
            // whole floor plan list.
            System.Collections.Generic.IEnumerable<View> validViews = new FilteredElementCollector(document)
                .OfClass(typeof(View))
                .Cast<View>()
                .Where(pa => pa.ViewType == ViewType.FloorPlan)
                .Where(pa => !pa.IsTemplate);

            fi = e as FamilyInstance;

            // Also reached by view-specific instances whose owner view was invalid, missing or a
            // template, so those can still be matched through a level host.
            if (fi != null)
            {
                Element host = fi.Host;

                // view specific or model-hosted
                Level lev = host as Level;
                if (lev != null)
                {
                    // GenLevel can be null for some views; such floor plans are skipped by this
                    // lookup.
                    View fiLevel = validViews.FirstOrDefault(v => v.GenLevel != null && v.GenLevel.Id == lev.Id);

                    if (fiLevel != null)
                    {
                        return fiLevel;
                    }
                }
            }

            // First pass that is not level-based: it takes the first floor plan where the element
            // is not hidden and IsExistingLevelView is false. If no floor plan qualifies, the
            // non-template active view is returned, otherwise the first view with a GenLevel,
            // which may be null when the document has none.
            foreach (View v in validViews)
            {
                // An exception thrown for one view is swallowed, so that view is skipped and the
                // search goes on with the next one.
                try
                {
                    if (e.IsHidden(v) || (IsExistingLevelView(e, v)))
                    {
                        continue;
                    }
                    else
                    {
                        return v;
                    }
                }
                catch
                {
                }
            }
            
            // no view specific or model-hosted level found
            return (uiDocument.ActiveView != null && !uiDocument.ActiveView.IsTemplate)
              ? uiDocument.ActiveView
              : new FilteredElementCollector(document)
                .OfClass(typeof(View))
                .Cast<View>()
                .FirstOrDefault(v => v.GenLevel != null);
        }
        /// <summary>
        /// Cancels the document close when Revit allows it, and closes this form either way.
        /// </summary>
        private void OnDocumentClosing(object sender, Autodesk.Revit.DB.Events.DocumentClosingEventArgs e)
        {
            if (e.Cancellable)
            {
                e.Cancel();
            }
            // Unhooked before Close so the Idling handler stops running once the form is gone.
            uiDocument.Application.Idling -= Application_Idling;
            Close();
        }

        private void LoadSettingsFromFile()
        {

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Axis Settings File (*.axis-json)|*.axis-json";
            ofd.Title = "Open Axis Camera Layout Stored Settings File";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The extension check runs on the lower-cased name, so for example
                // "Site.AXIS-JSON" is accepted.
                if (File.Exists(ofd.FileName) &&
                    ofd.FileName.ToLower().EndsWith(".axis-json"))
                {
                    //Load the file
                    var storedSettings = SiteDesignerHelpers.LoadSettings(this.uiDocument);
                    try
                    {
                        // The file is parsed before the wait form opens, so a parse error goes
                        // straight to the catch block without showing the splash.
                        settings =
                            SiteDesignerSettings.Load(ofd.FileName);

                        var importLog = new ImportExportLog2();

                        SplashScreenManager.ShowForm(this, typeof(SiteDesignerWaitForm), true, true, false);

                        try
                        {
                            var progressReporter = new SDProgressReporter();
                            // Forwards each progress event to the wait form as a text message and
                            // an overall percentage; the null-conditional calls drop the updates
                            // when no splash form is active.
                            progressReporter.ProgressChanged += (s, args) =>
                            {
                                SplashScreenManager.Default?.SendCommand(
                                    SiteDesignerWaitForm.WaitFormCommand.SetProgressText,
                                    args.Message);
                                SplashScreenManager.Default?.SendCommand(
                                    SiteDesignerWaitForm.WaitFormCommand.SetProgress,
                                    args.OverallPercentage);
                            };
                            SplashScreenManager.Default?.SendCommand(
                                SiteDesignerWaitForm.WaitFormCommand.SetProgressReporter, progressReporter);

                            // Applying writes the file's settings into the document, so the read
                            // that follows sees the updated document state.
                            SiteDesignerHelpers.ApplySettings(uiDocument, this.settings, ref importLog,
                                progressReporter);

                            //Reload the settings
                            var currentSettings = SiteDesignerHelpers.LoadSettings(this.uiDocument);

                            // AecSettings come from the document, not from the file; if the read
                            // returned null, AecSettings becomes null too.
                            this.settings.AecSettings = currentSettings?.AecSettings;

                            SiteDesignerHelpers.StoreSettings(this.uiDocument, this.settings);


                            // The in-memory settings are replaced by what the import builds from
                            // the document state just read, with the first flag passed as false,
                            // and the same log and progress reporter carry on.
                            settings = SiteDesignerHelpers.ImportSiteDesignerSettings(
                                this.uiDocument, false, currentSettings, ref importLog,
                                progressReporter);

                            LoadDataSources();
                        }
                        finally
                        {
                            // Runs on success and on failure, so the wait form is closed before
                            // any error dialog from the catch block appears.
                            SplashScreenManager.CloseForm(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while loading or applying restores the settings that were
                        // stored in the document before the load, and the error is shown.
                        SiteDesignerHelpers.StoreSettings(this.uiDocument, storedSettings);
                        MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Each icon is added only if it loaded, so a missing or unreadable file just leaves its
        /// key absent.
        /// </summary>
        private void LoadSvgImages()
        {
            SvgImage svgImageProductCatalog =
                PelteDex.CommonFunctions.SvgImageHelper.LoadSvgFromFile(@"PridaDor\Icons\ProductCatalog.svg");
            // Null means the SVG could not be loaded, so no entry is added for this key.
            if (svgImageProductCatalog != null)
            {
                svgImages.Add(@"ShowProductCatalog", svgImageProductCatalog);
            }

            SvgImage svgImageExport =
                PelteDex.CommonFunctions.SvgImageHelper.LoadSvgFromFile(@"PridaDor\Icons\ExportCameras.svg");
            if (svgImageExport != null)
            {
                svgImages.Add(@"ExportCameras", svgImageExport);
            }

            SvgImage svgImageImport =
                PelteDex.CommonFunctions.SvgImageHelper.LoadSvgFromFile(@"PridaDor\Icons\ImportCameras.svg");
            if (svgImageImport != null)
            {
                svgImages.Add(@"ImportCameras", svgImageImport);
            }

            SvgImage svgImageSave =
                PelteDex.CommonFunctions.SvgImageHelper.LoadSvgFromFile(@"PridaDor\Icons\SaveCameraSettings.svg");
            if (svgImageSave != null)
            {
                svgImages.Add(@"SaveCameraSettings", svgImageSave);
            }

            SvgImage svgImageLoad =
                PelteDex.CommonFunctions.SvgImageHelper.LoadSvgFromFile(@"PridaDor\Icons\LoadCameraSettings.svg");
            if (svgImageLoad != null)
            {
                svgImages.Add(@"LoadCameraSettings", svgImageLoad);
            }

            SvgImage svgImageReset =
                PelteDex.CommonFunctions.SvgImageHelper.LoadSvgFromFile(@"PridaDor\Icons\ApplyDefaultValues.svg");
            if (svgImageReset != null)
            {
                svgImages.Add(@"ApplyDefaultValues", svgImageReset);
            }

            SvgImage svgImageClose =
                PelteDex.CommonFunctions.SvgImageHelper.LoadSvgFromFile(@"PridaDor\Icons\Cancel.svg");
            if (svgImageClose != null)
            {
                svgImages.Add(@"Cancel", svgImageClose);
            }

            SvgImage svgImageOK =
                PelteDex.CommonFunctions.SvgImageHelper.LoadSvgFromFile(@"PridaDor\Icons\Apply.svg");
            if (svgImageOK != null)
            {
                svgImages.Add(@"Apply", svgImageOK);
            }

            SvgImage svgImageAdditional =
                PelteDex.CommonFunctions.SvgImageHelper.LoadSvgFromFile(@"PridaDor\Icons\AdditionalImage.svg");
            if (svgImageAdditional != null)
            {
                svgImages.Add(@"AdditionalImage", svgImageAdditional);
            }
        }

        private void BuildGridColumns()
        {
            // BeginUpdate defers the view's refresh until all columns are added. The finally block
            // makes sure EndUpdate runs even if an Add throws, so the view is not left locked in
            // update mode.
            tileView.BeginUpdate();
            try
            {
                // Every column here binds by FieldName to a property of the data source rows and
                // is created hidden and read-only; the Name values give each column a stable
                // identifier.
                var deviceIdColumn = new GridColumn
                {
                    FieldName = "DeviceId",
                    Name = "columnCameraDeviceId",
                    Caption = "Device Id",
                    Visible = false
                };
                deviceIdColumn.OptionsColumn.AllowEdit = false;
                tileView.Columns.Add(deviceIdColumn);

                var nameColumn = new GridColumn
                {
                    FieldName = "Name",
                    Name = "columnCameraName",
                    Caption = "Name",
                    Visible = false
                };
                nameColumn.OptionsColumn.AllowEdit = false;
                // Sorts by the text shown in the cell rather than by the underlying value; only
                // the Name and Product columns set this.
                nameColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
                tileView.Columns.Add(nameColumn);

                var productColumn = new GridColumn
                {
                    FieldName = "Product",
                    Name = "columnCameraProduct",
                    Caption = "Product",
                    Visible = false
                };
                productColumn.OptionsColumn.AllowEdit = false;
                productColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
                tileView.Columns.Add(productColumn);

                var dimensionsColumn = new GridColumn
                {
                    FieldName = "Dimensions",
                    Name = "columnCameraDimensions",
                    Caption = "Image Size",
                    Visible = false
                };
                dimensionsColumn.OptionsColumn.AllowEdit = false;
                tileView.Columns.Add(dimensionsColumn);

                // FovHo and FovVo are captioned in degrees, and are bound separately from the HFOV
                // and VFOV fields further down.
                var fovHColumn = new GridColumn
                {
                    FieldName = "FovHo",
                    Name = "columnFovH",
                    Caption = "Hor FoV [°]",
                    Visible = false
                };
                fovHColumn.OptionsColumn.AllowEdit = false;
                tileView.Columns.Add(fovHColumn);

                var fovVColumn = new GridColumn
                {
                    FieldName = "FovVo",
                    Name = "columnFovV",
                    Caption = "Ver FoV [°]",
                    Visible = false
                };
                fovVColumn.OptionsColumn.AllowEdit = false;
                tileView.Columns.Add(fovVColumn);

                var maxFpsColumn = new GridColumn
                {
                    FieldName = "MaxFPS",
                    Name = "columnCameraMaxFPS",
                    Caption = "Max FPS",
                    Visible = false
                };
                maxFpsColumn.OptionsColumn.AllowEdit = false;
                tileView.Columns.Add(maxFpsColumn);

                var hfovColumn = new GridColumn
                {
                    FieldName = "HFOV",
                    Name = "columnCameraHFOV",
                    Caption = "HFOV",
                    Visible = false
                };
                hfovColumn.OptionsColumn.AllowEdit = false;
                tileView.Columns.Add(hfovColumn);

                var vfovColumn = new GridColumn
                {
                    FieldName = "VFOV",
                    Name = "columnCameraVFOV",
                    Caption = "VFOV",
                    Visible = false
                };
                vfovColumn.OptionsColumn.AllowEdit = false;
                tileView.Columns.Add(vfovColumn);

                var vmsDescriptionColumn = new GridColumn
                {
                    FieldName = "VMSDescription",
                    Name = "columnCameraVMSDescription",
                    Caption = "VMSDescription",
                    Visible = false
                };
                vmsDescriptionColumn.OptionsColumn.AllowEdit = false;
                tileView.Columns.Add(vmsDescriptionColumn);

                var mcDescriptionColumn = new GridColumn
                {
                    FieldName = "MCDescription",
                    Name = "columnCameraMCDescription",
                    Caption = "MCDescription",
                    Visible = false
                };
                mcDescriptionColumn.OptionsColumn.AllowEdit = false;
                tileView.Columns.Add(mcDescriptionColumn);

                var additionalInfoColumn = new GridColumn
                {
                    FieldName = "AdditionalInfo",
                    Name = "columnCameraAdditionalInfo",
                    Caption = "AdditionalInfo",
                    Visible = false
                };
                additionalInfoColumn.OptionsColumn.AllowEdit = false;
                tileView.Columns.Add(additionalInfoColumn);
            }
            finally
            {
                tileView.EndUpdate();
            }
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit Dispose call,
            // not during finalization, and base.Dispose always runs so the form releases its own
            // resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
