/*
 * Builds a landscape A4 Word document of camera field-of-view images with a DevExpress
 * RichEditDocumentServer. The constructor loads Template.dotx from the assembly folder, puts the
 * file name into header fields whose code holds #PROJECTFILE#, keeps the first template table's
 * style name, deletes every template table, and then fills the document at once. For each sorted
 * camera and each of its fields of view, the associated 3D view is exported to PNG in the temp
 * folder, read back, and handed with a new table to AddImageToDocument. A wait form shows progress
 * and can cancel, which sets ExportCancelled; SaveDocument then writes OpenXml.
 */
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Forms;
using PelteDex.Classes.RevitExtensions;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Color = System.Drawing.Color;
using Document = DevExpress.XtraRichEdit.API.Native.Document;
using Field = DevExpress.XtraRichEdit.API.Native.Field;
using Schema = Autodesk.Revit.DB.ExtensibleStorage.Schema;

namespace PelteDex.PridaDor.Functions
{
    public partial class WordDocumentHelper
    {

        #region Private Members

        /// <summary>
        /// Backing field for ExportCancelled; it stays false unless CreateTable sees that the wait
        /// form's locker was cancelled.
        /// </summary>
        private bool _exportCancelled;

        /// <summary>
        /// Holds the document being built; it is created in the constructor, filled by the private
        /// methods, and written out by SaveDocument.
        /// </summary>
        private RichEditDocumentServer server;

        #endregion

        #region Constructor

        /// <summary>
        /// All the work, including the slow image export, runs here, so when the constructor
        /// returns the document is either complete or cut short by cancellation; filename only
        /// supplies the header text and the save options' current file name and is not written to
        /// here.
        /// </summary>
        public WordDocumentHelper(string filename, Schema schema, List<Element> SelectedPridaDor)
        {
            server = new RichEditDocumentServer();
            server.CreateNewDocument(false);

            SubDocument header;
            Field field;
            Document document;
            Section s;

            // The template is looked up next to the executing assembly, not in the working
            // directory.
            var filenameTemplate = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), @"Template.dotx");
            server.LoadDocumentTemplate(filenameTemplate, DocumentFormat.Dotx);
            document = server.Document;
            // Only the first section is switched to A4 landscape; any further sections keep the
            // template's page setup.
            s = server.Document.Sections[0];
            s.Page.PaperKind = DXPaperKind.A4;
            s.Page.Landscape = true;
            // Fallback style name, kept when the template has no table to take a style name from.
            var tableStyle = "Menu";
            var filenameonly = Path.GetFileName(filename);
            server.Options.DocumentSaveOptions.CurrentFileName = filename;
            document.DocumentProperties.Created = DateTime.Now;

            // Header edits are batched between BeginUpdate and EndUpdate so the document is
            // updated once rather than after each change.
            document.BeginUpdate();

            foreach (var section in document.Sections)
            {
                #region Headers

                if (section.HasHeader(HeaderFooterType.Primary))
                {
                    header = section.BeginUpdateHeader();
                    // Fields are walked from last to first, so replacing a result range, whose
                    // length can change, does not shift the positions of fields not yet visited.
                    for (var i = header.Fields.Count - 1; i >= 0; i--)
                    {
                        field = header.Fields[i];

                        var code = header.GetText(field.CodeRange);
                        var kkk = field.ResultRange.Start;

                        // Only fields whose code holds the marker get their result text replaced
                        // with the bare file name; for example, a path ending in report.docx gives
                        // report.docx.
                        if (code.Contains("#PROJECTFILE#"))
                        {
                            var text = header.GetText(field.ResultRange);

                            header.Replace(field.ResultRange, filenameonly);

                            field.Update();
                        }
                    }
                    header.Fields.Update();
                    section.EndUpdateHeader(header);
                }

                #endregion

                #region

                if (s.HasFooter(HeaderFooterType.Primary))
                {
                    var f = section.BeginUpdateFooter();
                    s.EndUpdateFooter(f);
                }

                #endregion
            }

            document.EndUpdate();

            // The order matters: the style name must be read from the template's first table
            // before CleanDocument deletes every table.
            GetTableStyle(ref tableStyle);
            CleanDocument();

            var cameras = SelectedPridaDor.ToAxisCameraList();
            CreateTable(schema, cameras, tableStyle);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Tells whether the user stopped the export early; the tables built before the stop stay
        /// in the document and can still be saved.
        /// </summary>
        public bool ExportCancelled
        {
            get => _exportCancelled;
            set => _exportCancelled = value;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Deletes every table in the document, working from the end so that the indexes of the
        /// tables not yet deleted stay valid; the generated tables are then the only ones left.
        /// </summary>
        private void CleanDocument()
        {
            server.Document.BeginUpdate();

            for (var i = server.Document.Tables.Count - 1; i >= 0; i--)
            {
                var table = server.Document.Tables[i];
                server.Document.Delete(table.Range);
            }
            server.Document.EndUpdate();
        }

        /// <summary>
        /// Copies the style name of the document's first table into tableStyleName; with no tables,
        /// the caller's value (Menu in the constructor) is kept.
        /// </summary>
        private void GetTableStyle(ref string tableStyleName)
        {
            var table = server.Document.Tables.FirstOrDefault();
            if (table != null)
            {
                tableStyleName = table.Style.Name;
            }
        }


        /// <summary>
        /// Appends one table block per field of view at the end of the document, in camera order,
        /// and drives the wait form's progress bar with one step per camera.
        /// </summary>
        private void CreateTable(
            Schema schema,
            List<AxisCamera> allCameras,
            string tableStyleName)
        {
            // Closes any splash form already open, then shows the wait form and hands it the
            // locker object that the loop polls for cancellation.
            SplashScreenManager.CloseForm(false);
            SplashScreenManager.ShowForm(typeof(WaitForm1));

            var locker = new AxisProductBrowser.Locker();
            SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SendObject, locker);

            SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgress, 0);
            SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, allCameras.Count);

            var f = 1;
            // Cameras are ordered by the level parameter's display string, then camera name, then
            // camera number, each compared with AlphanumericComparer; a missing name or number
            // sorts as an empty string.
            foreach (var cam in allCameras
                         .OrderByParameter(BuiltInParameter.FAMILY_LEVEL_PARAM,
                             p => p?.AsValueString(),
                             new AlphanumericComparer())
                         .ThenBy(x => x.FamilyInstance.GetCameraNameParameter()?.AsString() ?? string.Empty,
                             new AlphanumericComparer())
                         .ThenBy(x => x.FamilyInstance.GetCameraNumberParameter()?.ToString() ?? string.Empty,
                             new AlphanumericComparer())
                         .ToList())
            {
                // Cancellation is checked once per camera, so a camera that has started finishes
                // all its fields of view before the loop stops.
                if (locker.IsCanceled)
                {
                    ExportCancelled = true;
                    break;
                }
                var doc = cam.FamilyInstance.Document;
                var cameraName = string.Empty;
                var cameraNameParameter = cam.FamilyInstance.GetCameraNameParameter();
                if (cameraNameParameter != null)
                {
                    cameraName = cameraNameParameter.AsString();
                }

                //update progress
                SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, cameraName);

                // Progress shows f for the current camera; with three cameras that each have
                // views, it reads 1, 2 and 3 against a maximum of 3.
                SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgress, f);

                var idx = 1;
                // Makes f advance once per camera, however many fields of view the camera has; a
                // camera with none leaves f unchanged, so the next camera shows the same number.
                var hasIncremented = false;

                // Fields of view are ordered with OrderByAlphaNumeric, and each one gets its own
                // table whether or not an image is found.
                foreach (var fov in cam.FOV.OrderByAlphaNumeric().ToList())
                {
                    // Stays null when no associated 3D view is found or the PNG cannot be read;
                    // the table is still added with no image.
                    Bitmap diskImage = null;

                    var idfovString = string.Empty;
                    var idfovParameter = fov.FamilyInstance.GetIDFOVParameter();
                    if (idfovParameter != null)
                    {
                        idfovString = idfovParameter.AsString();
                    }

                    var viewName = HelperFunctions.GetViewName(cam, idx, cameraName, idfovString);


                    // The 3D view is looked up through the extensible-storage schema and this
                    // field of view's IDFOV text; a null id, or an element that is not a View3D,
                    // means no image.
                    var viewId = cam.GetAssociated3dView(doc, schema, idfovString);
                    if (viewId != null)
                    {
                        var view3d = doc.GetElement(viewId) as View3D;

                        if (view3d is not null)
                        {
                            ICollection<ElementId> views = new List<ElementId>();
                            views.Add(view3d.Id);
                            var outputFolder = Path.GetTempPath() ?? string.Empty;
                            const ZoomFitType fit = ZoomFitType.FitToPage;
                            const FitDirectionType fitType = FitDirectionType.Horizontal;
                            const ImageFileType imgType = ImageFileType.PNG;
                            const ImageResolution resolution = ImageResolution.DPI_600;
                            // Exports just this one view to the temp folder as a 600 DPI PNG, 1024
                            // pixels across and fitted horizontally.
                            var options = new ImageExportOptions
                            {
                                ZoomType = fit,
                                PixelSize = 1024,
                                FilePath = outputFolder,
                                FitDirection = fitType,
                                HLRandWFViewsFileType = imgType,
                                ShadowViewsFileType = imgType,
                                ImageResolution = resolution,
                                ExportRange = ExportRange.SetOfViews
                            };
                            options.SetViewsAndSheets(views);
                            doc.ExportImage(options);

                            // Rebuilds, from the document and the view, the name Revit gave the
                            // exported image, so the file can be found in the temp folder.
                            var generateFileName = ImageExportOptions.GetFileName(doc, view3d.Id);
                            // The export is asked for PNG and the file is read back as .png; if no
                            // file has that name, ReadImage returns null.
                            var imgName = System.IO.Path.Combine(outputFolder, generateFileName + @".png");
                            diskImage = ReadImage(imgName);
                        }
                    }
                    // Each block is built in a fixed order: a one-row, three-column table at the
                    // document end, its column widths, a second row inserted after row 0, the
                    // image and camera data, the style, and finally the merge of row 0's first two
                    // cells.
                    var table = CreateTableInDocument(server.Document);

                    AddRowsToTable(table);

                    table.Rows.InsertAfter(0);

                    AddImageToDocument(diskImage, server.Document, table, cam, fov, cam.FOV.Count);

                    AddTableStyle(tableStyleName, server.Document, table);

                    MergeCellsInTable(table);

                    // A paragraph is appended after each table so the next table is placed after a
                    // paragraph break.
                    server.Document.Paragraphs.Append();

                    if (!hasIncremented)
                    {
                        hasIncremented = true;
                        f++;
                    }
                }
            }
            // Closes the wait form after the last camera or after cancellation.
            SplashScreenManager.CloseForm(false);
        }

        /// <summary>
        /// Copies the loaded bitmap into a new Bitmap and disposes of the original, so the returned
        /// image does not keep the temp file open; any failure to load gives null.
        /// </summary>
        private Bitmap ReadImage(string filename)
        {
            Bitmap diskImage = null;

            try
            {
                using (Bitmap originalBitmap = new Bitmap(filename))
                {
                    diskImage = new Bitmap(originalBitmap);
                }
            }
            catch (Exception)
            {
                diskImage = null;
            }

            return diskImage;
        }


        /// <summary>
        /// Writes the document as OpenXml to path and then shows a confirmation box; any save error
        /// is rethrown unchanged, and no message is shown.
        /// </summary>
        public void SaveDocument(
            string path, int total, int axis)
        {
            try
            {
                server.SaveDocument(path, DocumentFormat.OpenXml);

                XtraMessageBox.Show(
                    string.Format("Document has been saved to {0}", path, axis, total),
                    "PRIDADOR", DefaultBoolean.True);
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Tables

        /// <summary>
        /// Creates a one-row, three-column table at the end of the document, auto-fitted to the
        /// window width.
        /// </summary>
        private Table CreateTableInDocument(Document document)
        {
            var insertRange = document.Range.End.ToInt();
            var table = document.Tables.Create(document.Range.End, 1, 3, AutoFitBehaviorType.AutoFitToWindow);
            return table;
        }

        /// <summary>
        /// Sets widths on row 0 only: the first cell is fixed at 900, the last is fixed at 350, and
        /// the middle cell sizes automatically.
        /// </summary>
        private void AddRowsToTable(Table table)
        {
            table.Rows[0].FirstCell.PreferredWidthType = WidthType.Fixed;
            table.Rows[0].FirstCell.PreferredWidth = 900;
            table[0, 1].PreferredWidthType = WidthType.Auto;
            table.Rows[0].LastCell.PreferredWidthType = WidthType.Fixed;
            table.Rows[0].LastCell.PreferredWidth = 350;
        }

        /// <summary>
        /// Merges cells 0 and 1 of the top row into one cell; CreateTable calls it last in each
        /// block, after the content and style are applied.
        /// </summary>
        private void MergeCellsInTable(Table table)
        {
            table.BeginUpdate();
            table.MergeCells(table[0, 1], table[0, 0]);
            table.EndUpdate();
        }

        /// <summary>
        /// Reuses a document table style with the given name if one exists. Otherwise it creates a
        /// style with white inner borders and pale green shading, adds it to the document under
        /// that name, and applies it. Later tables then find the added style, so each name is
        /// created at most once.
        /// </summary>
        private void AddTableStyle(string tableStyleName, Document document, Table table)
        {
            document.BeginUpdate();
            var existingStyle = document.TableStyles.Where(x => x.Name == tableStyleName).FirstOrDefault();
            if (existingStyle != null)
            {
                table.Style = existingStyle;
            }
            else
            {
                TableStyle style = document.TableStyles.CreateNew();
                style.TableBorders.InsideHorizontalBorder.LineStyle = TableBorderLineStyle.Single;
                style.TableBorders.InsideHorizontalBorder.LineColor = Color.White;
                style.TableBorders.InsideVerticalBorder.LineStyle = TableBorderLineStyle.Single;
                style.TableBorders.InsideVerticalBorder.LineColor = Color.White;
                style.CellBackgroundColor = Color.FromArgb(227, 238, 220);

                style.Name = tableStyleName;
                document.TableStyles.Add(style);

                // The odd-row banding and bottom-right-cell conditions get darker greens than the
                // base cell colour.
                const ConditionalTableStyleFormattingTypes headerRowType =
                    ConditionalTableStyleFormattingTypes.OddRowBanding;
                style.ConditionalStyleProperties.CreateConditionalStyle(
                    headerRowType).CellBackgroundColor =
                    Color.FromArgb(196, 220, 182);


                const ConditionalTableStyleFormattingTypes firstColumnType =
                    ConditionalTableStyleFormattingTypes.BottomRightCell;
                style.ConditionalStyleProperties.CreateConditionalStyle(
                    firstColumnType).CellBackgroundColor =
                    Color.FromArgb(188, 214, 201);

                table.Style = style;
            }
            document.EndUpdate();
        }

        /// <summary>
        /// Deletes the second cell (index 1) of the given row, so the row must have at least two
        /// cells.
        /// </summary>
        public void DeleteCells(TableRow row, int i)
        {
            row.Cells[1].Delete();
        }
        #endregion
    }
}
