/*
 * Builds a landscape A4 Word document from the Templates\template.dotx file next to the executing
 * assembly, and fills it with one table for each field of view of the selected cameras. The
 * constructor does all the work in a fixed order. It writes the output file name into the header
 * TITLE fields, reads the style name of the template's first table, and deletes every template
 * table. It then sorts the cameras and appends tables with exported 3D view images. Progress and
 * cancellation go through a WaitForm1 splash form and a Locker, and SaveDocument writes the result
 * afterwards.
 */
using LanleVel.Forms;
using PelteDex.FenbeVos.Forms;
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using Document = DevExpress.XtraRichEdit.API.Native.Document;
using PelteDex.RenraBex;

namespace PelteDex.FenbeVos.Functions
{
    public class WordDocumentHelper
    {
        /// <summary>
        /// One document server holds the document from construction until SaveDocument writes it
        /// out.
        /// </summary>
        private RichEditDocumentServer wordProcessor;
        private bool _exportCancelled = false;

        public WordDocumentHelper(string filename, Autodesk.Revit.DB.ExtensibleStorage.Schema schema, List<Autodesk.Revit.DB.Element> SelectedFenbeVos)
        {
            wordProcessor = new RichEditDocumentServer();
            wordProcessor.CreateNewDocument();
            SubDocument sub_doc;
            Document doc;
            Section sec;

            string source_path = Assembly.GetExecutingAssembly().Location;

            string file_path = System.IO.Path.Combine(Path.GetDirectoryName(source_path), "Templates\\template.dotx");

            wordProcessor.LoadDocumentTemplate(file_path, DocumentFormat.Dotx);

            doc = wordProcessor.Document;
            sec = wordProcessor.Document.Sections[0];
            sec.Page.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            sec.Page.Landscape = true;
            // This fallback style name is kept when the template has no table to read a style name
            // from.
            string tableStyleName = "Normal Table";

            var doc_name = Path.GetFileName(filename);
            wordProcessor.Options.DocumentSaveOptions.CurrentFileName = filename;
            doc.DocumentProperties.Created = DateTime.Now;
            doc.BeginUpdate();

            foreach (Section sect in doc.Sections)
            {
                if (sect.HasHeader(HeaderFooterType.Primary))
                {
                    sub_doc = sect.BeginUpdateHeader();
                    var other_count = sub_doc.Fields.Count;
                    // Fields are walked from last to first, so replacing one field's result text,
                    // which can change its length, does not move fields still to be visited.
                    for (int j = other_count - 1; j >= 0; j--)
                    {
                        Field header_field = sub_doc.Fields[j];
                        string fieldCode = sub_doc.GetText(header_field.CodeRange);
                        int codeStart = header_field.ResultRange.Start;
                        // Matches only field codes that hold " TITLE " followed by a second space.
                        // Such fields get the output file name, without its folder, as their
                        // result.
                        var contains_code = fieldCode.Contains(" TITLE  ");
                        if (contains_code)
                        {
                            string headerText = sub_doc.GetText(header_field.ResultRange);
                            sub_doc.Replace(header_field.ResultRange, doc_name);
                            header_field.Update();
                        }
                    }
                    sub_doc.Fields.Update();
                    sect.EndUpdateHeader(sub_doc);
                }

                if (sect.HasFooter(HeaderFooterType.Primary))
                {
                    sub_doc = sect.BeginUpdateFooter();
                    sect.EndUpdateFooter(sub_doc);
                }
            }

            doc.EndUpdate();
            // This must run before deleteExistingTables, because once the template tables are gone
            // no table is left to read the style name from.
            getSectionsInfoFromDoc(ref tableStyleName);
            deleteExistingTables();

            // Converts the selected elements to FenbeVo objects before sorting and export.
            var axis_cameras = SelectedFenbeVos.ToFenbeVoList();

            PopulateDocument(schema, axis_cameras, tableStyleName);
        }

        /// <summary>
        /// PopulateDocument sets this when the user cancels in the wait form. The constructor has
        /// already run the export, so callers can read it right after construction.
        /// </summary>
        public bool ExportCancelled { get => _exportCancelled; set => _exportCancelled = value; }

        private void deleteExistingTables()
        {
            wordProcessor.Document.BeginUpdate();

            // Tables are deleted from the last index down, so removing one does not shift the
            // indexes of those still to delete.
            for (int i = wordProcessor.Document.Tables.Count - 1; i >= 0; i--)
            {
                Table t = wordProcessor.Document.Tables[i];
                wordProcessor.Document.Delete(t.Range);
            }

            wordProcessor.Document.EndUpdate();
        }

        /// <summary>
        /// Overwrites tableStyleName with the style name of the document's first table if there is
        /// one; otherwise the caller's value stays.
        /// </summary>
        private void getSectionsInfoFromDoc(ref string tableStyleName)
        {
            var table = wordProcessor.Document.Tables.FirstOrDefault();
            if (table != null)
            {
                tableStyleName = table.Style.Name;
            }
        }

        private void PopulateDocument(Autodesk.Revit.DB.ExtensibleStorage.Schema schema, List<FenbeVo> fenbeVoList, string style)
        {
            // Closes any splash form already open, then shows WaitForm1 and hands it the Locker it
            // uses to report cancellation. The maximum is the number of cameras, so progress
            // counts cameras, not tables.
            SplashScreenManager.CloseForm(false);
            SplashScreenManager.ShowForm(typeof(WaitForm1));
            Locker l = new Locker();
            SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SendObject, l);
            SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgress, 0);
            SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, fenbeVoList.Count);
            // This is the progress value shown for the current camera, and it grows once for each
            // camera that has at least one field of view. Example: cameras A with 2 views, B with
            // 0 views and C with 1 view show 1, 2 and 2.
            int rowCount = 1;

            // Orders by the level's value string, then camera name, then camera number, each
            // compared with AlphanumericComparer. A missing name or number sorts as empty text,
            // and a missing level sorts as null.
            List<FenbeVo> sorted_cameras = fenbeVoList
                .OrderByParameter(Autodesk.Revit.DB.BuiltInParameter.FAMILY_LEVEL_PARAM, p => p == null ? null : p.AsValueString(), new AlphanumericComparer())
                .ThenBy(c => c.FamilyInstance.GetCameraNameParameter()?.AsString() ?? string.Empty, new AlphanumericComparer())
                .ThenBy(c => c.FamilyInstance.GetCameraNumberParameter()?.ToString() ?? string.Empty, new AlphanumericComparer())
                .ToList();

            foreach (FenbeVo xacam in sorted_cameras)
            {
                var cam = xacam;

                // Cancellation is checked once per camera, so a camera that has already started
                // still gets all of its tables.
                if (l.IsCanceled)
                {
                    ExportCancelled = true;
                    break;
                }
                // This is the Revit document that owns the camera. It is used to resolve the
                // associated view and to export its image.
                var currentView = cam.FamilyInstance.Document;
                string camName = string.Empty;
                Autodesk.Revit.DB.Parameter camNameParam = cam.FamilyInstance.GetCameraNameParameter();
                if (camNameParam != null)
                {
                    camName = camNameParam.AsString();
                }

                SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, camName);
                SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgress, rowCount);

                int fovCount = 1;
                bool rowToAdd = false;
                foreach (FieldOfView xfov in cam.FOV.OrderByAlphaNumeric().ToList())
                {
                    Bitmap bitmap = null;
                    string idFOV = string.Empty;
                    Autodesk.Revit.DB.Parameter idFOVParam = xfov.FamilyInstance.GetIDFOVParameter();
                    if (idFOVParam != null)
                    {
                        idFOV = idFOVParam.AsString();
                    }

                    HelperFunctions.GetViewName(cam, fovCount, camName, idFOV);
                    Autodesk.Revit.DB.ElementId temp_view = cam.GetAssociated3dView(currentView, schema, idFOV);

                    // If there is no associated view id, or it does not resolve to a View3D,
                    // bitmap stays null and the table is still added.
                    if (temp_view != null &&
                        currentView.GetElement(temp_view) is Autodesk.Revit.DB.View3D temp_3d)
                    {
                        var toExport = new List<Autodesk.Revit.DB.ElementId>();
                        toExport.Add(temp_3d.Id);

                        string tempFolder = System.IO.Path.GetTempPath() ?? string.Empty;

                        // Exports only the listed view as a 1024-pixel PNG, fitted horizontally,
                        // into the system temp folder.
                        Autodesk.Revit.DB.ImageExportOptions opt = new Autodesk.Revit.DB.ImageExportOptions
                        {
                            ZoomType = Autodesk.Revit.DB.ZoomFitType.FitToPage,
                            PixelSize = 1024,
                            FilePath = tempFolder,
                            FitDirection = Autodesk.Revit.DB.FitDirectionType.Horizontal,
                            HLRandWFViewsFileType = Autodesk.Revit.DB.ImageFileType.PNG,
                            ShadowViewsFileType = Autodesk.Revit.DB.ImageFileType.PNG,
                            ImageResolution = Autodesk.Revit.DB.ImageResolution.DPI_600,
                            ExportRange = Autodesk.Revit.DB.ExportRange.SetOfViews
                        };
                        opt.SetViewsAndSheets(toExport);

                        currentView.ExportImage(opt);

                        // Rebuilds the name Revit gives the exported file and adds ".png" to match
                        // the PNG file type set above.
                        string workingName = Autodesk.Revit.DB.ImageExportOptions.GetFileName(currentView, temp_3d.Id);
                        bitmap = getBitmapFromFile(System.IO.Path.Combine(tempFolder, workingName + ".png"));
                    }

                    // Each field of view gets a one-row, three-column table at the document end. A
                    // second row is inserted after the first before values are written, and the
                    // first row's first two cells are merged after styling.
                    Table t = CreateAndInitializeTable(wordProcessor.Document);
                    ColorTableFirstRow(t);
                    t.Rows.InsertAfter(0);
                    UpdateTableValues(bitmap, wordProcessor.Document, t, cam, xfov, cam.FOV.Count);
                    ApplyTableStyle(style, wordProcessor.Document, t);
                    MergeFirstRow(t);
                    // The appended paragraph separates this table from the next one, which is also
                    // created at the document end.
                    wordProcessor.Document.Paragraphs.Append();

                    if (!rowToAdd)
                    {
                        rowToAdd = true;
                        rowCount++;
                    }
                }
            }

            SplashScreenManager.CloseForm(false);
        }

        /// <summary>
        /// Copies the image so that the bitmap loaded from the file is disposed at once and the
        /// file is not held open. Any failure to load returns null.
        /// </summary>
        private Bitmap getBitmapFromFile(string imagePath)
        {
            try
            {
                using (var bitmap = new Bitmap(imagePath))
                {
                    return new Bitmap(bitmap);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the document in OpenXml format and confirms with the path. The arguments are
        /// placed as "{2} of {1}", so SaveDocument(p, 5, 8) reports "Beacons Exported: 5 of 8".
        /// Failures are rethrown unchanged.
        /// </summary>
        public void SaveDocument(string path, int total, int axis)
        {
            try
            {
                wordProcessor.SaveDocument(path, DocumentFormat.OpenXml);
                XtraMessageBox.Show(string.Format("The camera data beacon locations, their coordinates and associated data has been exported to the following location:\n\n{0}\n\nBeacons Exported: {2} of {1}", path, axis, total), "Confirmation", DevExpress.Utils.DefaultBoolean.True);
            }
            # region Catch
            catch
            {
                throw;
            }
            #endregion
        }

        private Table CreateAndInitializeTable(Document document)
        {
            document.Range.End.ToInt();
            Table t = document.Tables.Create(document.Range.End, 1, 3, AutoFitBehaviorType.AutoFitToWindow);
            return t;
        }

        private void ColorTableFirstRow(Table t)
        {
            // The first column is fixed at 900 and the last at 350. The middle one is left on auto
            // so it takes the remaining width.
            t.Rows[0].FirstCell.PreferredWidthType = WidthType.Fixed;
            t.Rows[0].FirstCell.PreferredWidth = 900;
            t[0, 1].PreferredWidthType = WidthType.Auto;
            t.Rows[0].LastCell.PreferredWidthType = WidthType.Fixed;
            t.Rows[0].LastCell.PreferredWidth = 350;
        }

        private void MergeFirstRow(Table t)
        {
            t.BeginUpdate();

            // Joins the first two cells of the header row, which leaves that row with the merged
            // cell and the last cell.
            t.MergeCells(t[0, 1], t[0, 0]);
            t.EndUpdate();
        }

        private void ApplyTableStyle(string tableStyleName, Document document, Table table)
        {
            document.BeginUpdate();

            // Looks up the style by name. The first call without a match creates the style and
            // registers it under that name, so later tables reuse it.
            TableStyle tableStyle = document.TableStyles.Where(ts => ts.Name == tableStyleName).FirstOrDefault();

            if (tableStyle != null)
            {
                table.Style = tableStyle;
            }
            else
            {
                // The fallback style has white single inner borders and light green cells. It adds
                // darker odd-row banding and a separate colour for the bottom-right cell.
                TableStyle tempTableStyle = document.TableStyles.CreateNew();
                tempTableStyle.TableBorders.InsideHorizontalBorder.LineStyle = TableBorderLineStyle.Single;
                tempTableStyle.TableBorders.InsideHorizontalBorder.LineColor = System.Drawing.Color.White;
                tempTableStyle.TableBorders.InsideVerticalBorder.LineStyle = TableBorderLineStyle.Single;
                tempTableStyle.TableBorders.InsideVerticalBorder.LineColor = System.Drawing.Color.White;
                tempTableStyle.CellBackgroundColor = System.Drawing.Color.FromArgb(227, 238, 220);
                tempTableStyle.Name = tableStyleName;

                document.TableStyles.Add(tempTableStyle);

                TableConditionalStyle condStyle = tempTableStyle.ConditionalStyleProperties.CreateConditionalStyle(ConditionalTableStyleFormattingTypes.OddRowBanding);
                condStyle.CellBackgroundColor = System.Drawing.Color.FromArgb(196, 220, 182);

                TableConditionalStyle condStyle2 = tempTableStyle.ConditionalStyleProperties.CreateConditionalStyle(ConditionalTableStyleFormattingTypes.BottomRightCell);
                condStyle2.CellBackgroundColor = System.Drawing.Color.FromArgb(188, 214, 201);

                table.Style = tempTableStyle;
            }

            document.EndUpdate();
        }

        public void DeleteCells(TableRow row, int i)
        {
            // Removes the second cell, at index 1, of the given row.
            row.Cells[1].Delete();
        }
    }
}
