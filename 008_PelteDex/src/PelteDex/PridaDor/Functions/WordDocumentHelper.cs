/*
 * Builds a landscape A4 Word report from a .dotx template, with one table per camera field of view
 * holding an exported 3D view image. The constructor does everything in a fixed order: it loads
 * the template, writes the report file name into matching header fields, takes the template's
 * first table style name, deletes every template table, then writes sorted cameras through
 * WriteCameras. WriteCameras drives a wait form with progress and a cancel flag, exports each
 * associated 3D view to a temporary PNG, and appends and styles a table. SaveDocument is called
 * afterwards to write the result as OpenXml.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using PelteDex.PridaDor.Forms;
using PelteDex.RenraBex;
using PelteDex.Classes.RevitExtensions;
using DevExpress.Drawing.Printing;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Document = DevExpress.XtraRichEdit.API.Native.Document;
using static PelteDex.RenraBex.WaitForm1;
using static PelteDex.PridaDor.Functions.FieldOfViewExtension;

namespace PelteDex.PridaDor.Functions
{
    public partial class WordDocumentHelper
    {
        /// <summary>
        /// Set when the user cancels from the wait form, so callers can tell that only part of the
        /// cameras were written.
        /// </summary>
        private bool _exportCancelled;
        /// <summary>
        /// Single document server that every method edits; it holds the report from construction
        /// until SaveDocument.
        /// </summary>
        private RichEditDocumentServer _worddoc;

        /// <summary>
        /// All report content is produced here, so when the constructor returns, the document is
        /// complete or stopped by cancellation and only needs SaveDocument.
        /// </summary>
        public WordDocumentHelper(string filename, Schema schema, List<Element> SelectedAXISCameras)
        {
            _worddoc = new RichEditDocumentServer();          
            _worddoc.CreateNewDocument();


            // The template is looked up in a templates folder beside the executing assembly, so it
            // must ship alongside the assembly.
            var templatepath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "templates/Word_Template01.dotx");
            _worddoc.LoadDocumentTemplate(templatepath, DevExpress.XtraRichEdit.DocumentFormat.Dotx);

            Document document = _worddoc.Document;

            // Change Orientation to Landscape
            Section sec = _worddoc.Document.Sections[0];
            // Only the first section is switched to A4 landscape; any later sections in the
            // template keep their own page setup.
            sec.Page.PaperKind = DXPaperKind.A4;
            sec.Page.Landscape = true;

            // Fallback style name, kept only when the template holds no table to take a style name
            // from.
            string tableStyleName = "AXIS Camera and Lens Validation Table";
            string reportName = Path.GetFileName(filename);

            _worddoc.Options.DocumentSaveOptions.CurrentFileName = filename;

            // Set document properties
            document.DocumentProperties.Created = DateTime.Now;

            document.BeginUpdate();

            foreach (Section section in document.Sections)
            {
                if (section.HasHeader(HeaderFooterType.Primary))
                {
                    SubDocument header = section.BeginUpdateHeader();

                    // Fields are walked from last to first so that replacing one field's result
                    // text does not move the positions of fields still to be visited.
                    for (int fieldIndex = header.Fields.Count - 1; fieldIndex >= 0; fieldIndex--)
                    {
                        var field = header.Fields[fieldIndex];
                        string fieldCode = header.GetText(field.CodeRange);
                        var resultStart = field.ResultRange.Start;

                        // Only fields whose code contains this text get their result replaced with
                        // the report's file name, without its folder path.
                        if (fieldCode.Contains("AXIS Header Footer"))
                        {
                            string replacedText = header.GetText(field.ResultRange);
                            header.Replace(field.ResultRange, reportName);
                            field.Update();
                        }
                    }

                    header.Fields.Update();
                    section.EndUpdateHeader(header);
                }

                if (section.HasFooter(HeaderFooterType.Primary))
                {
                    SubDocument footer = section.BeginUpdateFooter();
                    section.EndUpdateFooter(footer);

                }

            }

            document.EndUpdate();


            // The style name must be read before ClearTables deletes the template's tables, or the
            // fallback name would always be used.
            GetFirstTableStyleName(ref tableStyleName);
            ClearTables();



            // Selected elements are converted to the camera list that WriteCameras sorts and
            // writes.
            var cams = SelectedAXISCameras.ToAxisCameraList();
            WriteCameras(schema, cams, tableStyleName);

            
        }

        public bool ExportCancelled
        {
            get => _exportCancelled;
            set => _exportCancelled = value;
        }

        /// <summary>
        /// Deletes every table in the body, from the last one backwards, so indexes of tables not
        /// yet deleted stay valid.
        /// </summary>
        private void ClearTables()
        {
            ((SubDocument) _worddoc.Document).BeginUpdate();

            for (int i = ((SubDocument)_worddoc.Document).Tables.Count - 1; i >= 0; i--)
            {
                Table table = ((SubDocument)_worddoc.Document).Tables[i];
                ((SubDocument) _worddoc.Document).Delete(table.Range);
            }

            ((SubDocument) _worddoc.Document).EndUpdate();
        }

        /// <summary>
        /// Overwrites the passed name only when a table exists; otherwise the caller's value is
        /// left unchanged.
        /// </summary>
        private void GetFirstTableStyleName(ref string tableStyleName)
        {
            Table firstTable = ((SubDocument)_worddoc.Document).Tables.FirstOrDefault();
            if (firstTable != null)
            {
                tableStyleName = firstTable.Style.Name;
            }
        }

        /// <summary>
        /// Write result 3DViews to images
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="cameras"></param>
        private void WriteCameras(Schema schema, List<AxisCamera> cameras, string tablestyle)
        {
            // Any open splash form is closed first so that the wait form shown next is the one
            // receiving the commands.
            SplashScreenManager.CloseForm(false);
            SplashScreenManager.ShowForm(typeof(WaitForm1));

            // Shared with the wait form so that its cancel action can be read here through
            // IsCanceled.
            var locker = new Locker();

            SplashScreenManager.Default.SendCommand(WaitFormCommand.SendObject, locker);
            SplashScreenManager.Default.SendCommand(WaitFormCommand.SetProgress, 0);
            SplashScreenManager.Default.SendCommand(WaitFormCommand.SetMaxValue, cameras.Count);

            // Progress counts cameras, not fields of view, and the maximum is the camera count.
            var progressValue = 1;

            // Cameras are ordered by family and type name, then camera name, then camera number,
            // each compared alphanumerically so that for example "Cam2" sorts before "Cam10".
            var byFamilyAndType = cameras.OrderByParameter(BuiltInParameter.SYMBOL_FAMILY_AND_TYPE_NAMES_PARAM, x => x?.AsValueString(),
                new AlphanumericComparer());

            var byCameraName = byFamilyAndType.ThenBy(x => x.FamilyInstance.GetCameraNameParameter()?.AsString() ?? string.Empty,
                new AlphanumericComparer());

            foreach (var camera in byCameraName.ThenBy(x => x.FamilyInstance.GetCameraNumberParameter()?.ToString() ?? string.Empty, new AlphanumericComparer()).ToList())
            {
                // Cancellation is checked once per camera, so the camera in progress finishes all
                // its tables before the export stops.
                if (locker.IsCanceled)
                {
                    ExportCancelled = true;
                    break;
                }

                var modelDocument = camera.FamilyInstance.Document;
                var cameraname = string.Empty;
                var cameraNameParameter = camera.FamilyInstance.GetCameraNameParameter();
                if(cameraNameParameter != null)
                {
                    cameraname = cameraNameParameter.AsString();
                }
                SplashScreenManager.Default.SendCommand(WaitFormCommand.SetProgressText, cameraname);
                SplashScreenManager.Default.SendCommand(WaitFormCommand.SetProgress, progressValue);

                int i = 1;
                // Ensures progress rises once per camera, on its first field of view; a camera
                // with no fields of view does not advance the bar.
                bool first = false;
                             
                // One table is written per field of view, in alphanumeric order.
                foreach (var fov in camera.FOV.OrderByAlphaNumeric().ToList())
                {
                    System.Drawing.Bitmap img = null;
                    var fovid = string.Empty;
                    var fovid_param = fov.FamilyInstance.GetIDFOVParameter();
                    if(fovid_param != null)
                    {
                        fovid = fovid_param.AsString();
                    }
                    HelperFunctions.GetViewName(camera, i, cameraname, fovid);
                    // When no associated view is found or the element is not a View3D, img stays
                    // null and the table is still written.
                    var viewid = camera.GetAssociated3dView(modelDocument, schema, fovid);
                    if (viewid != null)
                    {
                        if (modelDocument.GetElement(viewid) is View3D view)
                        {
                            var views = new List<ElementId>();
                            views.Add(view.Id);


                            // Exports this single view as a 1024-pixel, 600 DPI PNG into the
                            // system temp folder, fitted horizontally.
                            ImageExportOptions imageExportOptions = new ImageExportOptions();
                            imageExportOptions.ZoomType = ZoomFitType.FitToPage;
                            imageExportOptions.PixelSize = 1024;
                            imageExportOptions.FilePath = Path.GetTempPath() ?? string.Empty;
                            imageExportOptions.FitDirection = FitDirectionType.Horizontal;
                            imageExportOptions.HLRandWFViewsFileType = ImageFileType.PNG;
                            imageExportOptions.ShadowViewsFileType = ImageFileType.PNG;
                            imageExportOptions.ImageResolution = ImageResolution.DPI_600;
                            imageExportOptions.ExportRange = ExportRange.SetOfViews;
                            imageExportOptions.SetViewsAndSheets(views);

                            modelDocument.ExportImage(imageExportOptions);
                            // Asks Revit for the name it gave the exported image so that the PNG
                            // can be read back from the temp folder.
                            var filename = ImageExportOptions.GetFileName(modelDocument, view.Id);
                            img = GetBitmapFromFile(Path.Combine(Path.GetTempPath() ?? string.Empty, filename + ".png"));

                        }
                    }
                    // A one-row, three-column table gets fixed widths, then a second row, its
                    // content, the style and finally a merge of the first row's first two cells.
                    Table table = InsertTable(_worddoc.Document);
                    DrawCameraAndFOV(table);

                    // Insert empty table rows
                    table.Rows.InsertAfter(0);

                    InsertRow(img, _worddoc.Document, table, camera, fov, camera.FOV.Count);
                    MakeFirstRowHeader(tablestyle, _worddoc.Document, table);
                    MergeCells(table);

                    // The appended paragraph separates this table from the next one placed at the
                    // document end.
                    _worddoc.Document.Paragraphs.Append();

                    if (!first)
                    {
                        first = true;
                        progressValue++;
                    }
                }
            }


            SplashScreenManager.CloseForm(false);
        }

        /// <summary>
        /// Copies the file's bitmap into a new Bitmap so that the file-backed one can be disposed
        /// at once; any load failure returns null, giving a table without an image.
        /// </summary>
        private System.Drawing.Bitmap GetBitmapFromFile(string filename)
        {
            try
            {
                using (var tempImage = new System.Drawing.Bitmap(filename))
                {
                    return new System.Drawing.Bitmap(tempImage);
                }
            }
            catch (Exception e)
            {
                return null;
            }

        }

        /// <summary>
        /// Writes the report as OpenXml and reports the counts: total fills the "Revit Cameras
        /// Found" value and axis fills the "Written to Table" value.
        /// </summary>
        public void SaveDocument(string path, int total, int axis)
        {
            try
            {
                _worddoc.SaveDocument(path, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
                XtraMessageBox.Show(string.Format("Document Saved To '{0}'\nAxis Cameras Written to Table: {2}\nRevit Cameras Found: {1}", path, total, axis), "Document Saved", DevExpress.Utils.DefaultBoolean.True);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Creates the table at the current end of the document, sized to the window width.
        /// </summary>
        private Table InsertTable(Document document)
        {
            // Insert a table with three columns and one row at the end of the document.
            int index = document.Range.End.ToInt();

            return document.Tables.Create(document.Range.End, 1, 3, AutoFitBehaviorType.AutoFitToWindow);
        }

        /// <summary>
        /// On the first row, the first cell is fixed at 900 and the last at 350 in document units,
        /// while the middle cell sizes itself automatically.
        /// </summary>
        private void DrawCameraAndFOV(Table table)
        {
            table[0, 0].PreferredWidthType = WidthType.Fixed;
            table.Rows[0].FirstCell.PreferredWidth = 900f;
            table[0, 1].PreferredWidthType = WidthType.Auto;
            table.Rows[0].LastCell.PreferredWidthType = WidthType.Fixed;
            table.Rows[0].LastCell.PreferredWidth = 350f;
        }

        /// <summary>
        /// Joins the first two cells of the first row into one cell, leaving two cells in that row.
        /// </summary>
        private void MergeCells(Table table)
        {
            table.BeginUpdate();
            table.MergeCells(table[0, 1], table[0, 0]);

            table.EndUpdate();
        }


        /// <summary>
        /// Applies the named table style, creating it on first use with white inner borders, a
        /// green cell fill, and darker fills for the first row and last column.
        /// </summary>
        private void MakeFirstRowHeader(string TableStyleName, Document document, Table table)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            document.BeginUpdate();

            var currentStyle = document.TableStyles.Where(x => x.Name == TableStyleName).FirstOrDefault();
            if (currentStyle != null)
            {
                table.Style = currentStyle;
            }
            else
            {

                TableStyle newStyle = document.TableStyles.CreateNew();
                newStyle.TableBorders.InsideHorizontalBorder.LineStyle = TableBorderLineStyle.Single;
                newStyle.TableBorders.InsideHorizontalBorder.LineColor = System.Drawing.Color.White;

                newStyle.TableBorders.InsideVerticalBorder.LineStyle = TableBorderLineStyle.Single;
                newStyle.TableBorders.InsideVerticalBorder.LineColor = System.Drawing.Color.White;

                newStyle.CellBackgroundColor = System.Drawing.Color.FromArgb(227, 238, 220);
                
                // The new style takes the requested name, so later calls find it and reuse it
                // instead of creating another.
                newStyle.Name = TableStyleName;

                document.TableStyles.Add(newStyle);
                newStyle.ConditionalStyleProperties.CreateConditionalStyle(ConditionalTableStyleFormattingTypes.FirstRow).CellBackgroundColor = System.Drawing.Color.FromArgb(196, 220, 182);
                newStyle.ConditionalStyleProperties.CreateConditionalStyle(ConditionalTableStyleFormattingTypes.LastColumn).CellBackgroundColor = System.Drawing.Color.FromArgb(188, 214, 201);

                table.Style = newStyle;
            }
            document.EndUpdate();

#pragma warning restore CS0618 // Type or member is obsolete

        }

        /// <summary>
        /// Removes the second cell of the given row.
        /// </summary>
        public void DeleteCells(TableRow row, int i)
        {

            row.Cells[1].Delete();

        }
    }
}
