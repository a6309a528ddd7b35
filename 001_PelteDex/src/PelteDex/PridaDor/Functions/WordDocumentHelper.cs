/*
 * Builds a landscape A4 photo report for selected Revit camera elements in a DevExpress
 * RichEditDocumentServer, and the constructor does all of the building. It loads template.dotx
 * from the assembly's folder, fills FILENAME fields in the primary headers, takes its table style
 * name from the template's first table, deletes the template's tables, and then appends one table
 * per field of view. Each table gets a snapshot image and parameter rows. The snapshot comes
 * either from a plan view cropped to the collision-domain filled regions, inside a transaction
 * that is rolled back, or from the camera's associated 3D view. A wait form shows progress and can
 * cancel, and SaveDocument then writes the result as OpenXml.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using PelteDex.PridaDor.Forms;
using PelteDex.RenraBex;
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;
using DevExpress.XtraSplashScreen;
using Document = DevExpress.XtraRichEdit.API.Native.Document;
using Field = DevExpress.XtraRichEdit.API.Native.Field;

namespace PelteDex.PridaDor.Functions
{
    public partial class WordDocumentHelper : IDisposable
    {
        /// <summary>
        /// Revit UI document whose active view and model are changed temporarily while exporting
        /// collision-domain snapshots.
        /// </summary>
        private UIDocument uidoc;

        /// <summary>
        /// Owns the report document that all methods write into; Dispose(bool) releases it and sets
        /// it to null.
        /// </summary>
        private RichEditDocumentServer reds;

        /// <summary>
        /// Chooses the snapshot source for each field of view in AddTablesForCameras. When true,
        /// only fields of view with collision domains get an image; when false, the associated 3D
        /// view is exported.
        /// </summary>
        private bool _useCollisionDomains = false;

        /// <summary>
        /// Set by AddTablesForCameras when the wait form's Locker reports cancellation, so the
        /// caller can tell that the report holds only some of the cameras.
        /// </summary>
        private bool _exportCancelled = false;

        private bool disposed = false;

        /// <summary>
        /// The steps run in a fixed order. The template must be loaded before the table style name
        /// is read from its first table, and that name must be read before RemoveExistingTables
        /// deletes the tables, because afterwards there is no table left to read it from.
        /// </summary>
        public WordDocumentHelper(bool useCollisionDomains, UIDocument uidocument, string filename, Schema schema,
            List<Element> SelectedAXISCameras)
        {
            this.uidoc = uidocument;

            UseCollisionDomains(useCollisionDomains);

            reds = new RichEditDocumentServer();
            // The document is created empty and then replaced by the template stored next to the
            // executing assembly.
            reds.CreateNewDocument(false);

            var executingAssemblyFullName = Assembly.GetExecutingAssembly().Location;
            var pathToDotx = Path.Combine(Path.GetDirectoryName(executingAssemblyFullName), "template.dotx");
            reds.LoadDocumentTemplate(pathToDotx, DevExpress.XtraRichEdit.DocumentFormat.Dotx);

            Document d = reds.Document;

            // Page size and orientation are set only on the first section of the template.
            Section sec = reds.Document.Sections[0];
            sec.Page.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            sec.Page.Landscape = true;
            var tableStyleName = "CustomTableStyle";
            var fileNameOnly = Path.GetFileName(filename);
            // Stores the full target path in the save options, while headers get only the name
            // without its folder.
            reds.Options.DocumentSaveOptions.CurrentFileName = filename;

            d.DocumentProperties.Created = DateTime.Now;

            d.BeginUpdate();

#pragma warning disable VSTHRD010
            foreach (Section section in d.Sections)
            {
                if (section.HasHeader(HeaderFooterType.Primary))
                {
                    SubDocument header = section.BeginUpdateHeader();

                    // Fields are walked from last to first, so replacing one field's result text
                    // cannot shift the positions of fields not yet visited.
                    int n = (header.Fields.Count) - 1;
                    for (; n >= 0; n--)
                    {
                        Field field = header.Fields[n];
                        string code = header.GetText(field.CodeRange);
                        // Any header field whose code contains FILENAME gets its result replaced
                        // by the bare name, e.g. "C:\out\report.docx" becomes "report.docx".
                        if (code.Contains("FILENAME"))
                        {
                            var txt = header.GetText(field.ResultRange);
                            header.Replace(field.ResultRange, fileNameOnly);
                            field.Update();
                        }
                    }

                    // After the loop, every field in the header is updated before the header edit
                    // is closed.
                    header.Fields.Update();
                    section.EndUpdateHeader(header);
                }

                // The footer is only opened and closed here; nothing inside it is edited.
                if (sec.HasFooter(HeaderFooterType.Primary))
                {
                    SubDocument footer = section.BeginUpdateFooter();

                    sec.EndUpdateFooter(footer);
                }
            }
#pragma warning restore VSTHRD010

            d.EndUpdate();

            // Keeps "CustomTableStyle" unless the template has a table, in which case that table's
            // style name replaces it.
            ConfigureTableStyles(ref tableStyleName);

            // Clears every table that came with the template, so the report tables below are the
            // only tables in the document.
            RemoveExistingTables();
            {
                List<AxisCamera> SelectedCameras = SelectedAXISCameras.ToAxisCameraList();
                AddTablesForCameras(schema, SelectedCameras, tableStyleName);
            }
        }

        /// <summary>
        /// Readable after construction to learn whether the user cancelled the export.
        /// </summary>
        public bool ExportCancelled
        {
            get => _exportCancelled;
            set => _exportCancelled = value;
        }

        void UseCollisionDomains(bool useCollisionDomains)
        {
            _useCollisionDomains = useCollisionDomains;
        }

        /// <summary>
        /// Appends a one-row, three-column table at the end of the main document, sized to the page
        /// width. Further rows are added by the caller.
        /// </summary>
        private Table CreateTable(Document mainDocument)
        {
            Table table;

            var end = mainDocument.Range.End.ToInt();
            table = mainDocument.Tables.Create(mainDocument.Range.End, 1, 3, AutoFitBehaviorType.AutoFitToWindow);

            return table;
        }

        /// <summary>
        /// Tables are deleted from the last index down, so removing one never changes the index of
        /// a table still to be removed.
        /// </summary>
        private void RemoveExistingTables()
        {
            {
                reds.Document.BeginUpdate();
                for (int i = reds.Document.Tables.Count - 1; i >= 0; i--)
                {
                    Table table = reds.Document.Tables[i];
                    reds.Document.Delete(table.Range);
                }

                reds.Document.EndUpdate();
            }
        }

        /// <summary>
        /// Returns the incoming bitmap untouched when no collision-domain filled region is owned by
        /// a plan view. Otherwise it returns the exported image, or null if the PNG could not be
        /// read. The first region whose owner view is a ViewPlan chooses the view to export.
        /// </summary>
        private Bitmap ExportCollisionDomainSnapshot(AxisCamera axiscamera, FieldOfView fieldOfView, Bitmap bitmap)
        {
            // Equals 1000 mm in Revit internal units (about 3.28 feet); it is passed to
            // BoundingBoxXYZ when the crop box is built from the collected extents.
            double footInInternalUnits = UnitUtils.ConvertToInternalUnits(1000, UnitTypeId.Millimeters);

            ViewPlan viewPlan = null;
            var genericAnnotationsFilled = axiscamera.GetCollisionDomains(fieldOfView);
            var jtBoundingBoxXyz = new JtBoundingBoxXyz();
            foreach (FilledRegion filledRegion in genericAnnotationsFilled)
            {
                if (filledRegion.OwnerViewId != ElementId.InvalidElementId && viewPlan == null &&
                    fieldOfView.FamilyInstance.Document.GetElement(filledRegion.OwnerViewId) is ViewPlan viewPlan2)
                {
                    viewPlan = viewPlan2;
                }

                // Every collision-domain region widens the box, including regions whose owner is
                // not the chosen plan view.
                jtBoundingBoxXyz.ExpandToContain(filledRegion.get_BoundingBox(null));
            }

            if (viewPlan == null)
            {
                return bitmap;
            }

            var boundingBoxXYZ = jtBoundingBoxXyz.BoundingBoxXYZ(footInInternalUnits);

            // Image width in pixels, with the fit direction set to horizontal.
            int pixelSize = Convert.ToInt32(1024);
            var imageExportOptions = new ImageExportOptions
            {
                ZoomType = ZoomFitType.FitToPage,
                PixelSize = pixelSize,
                FitDirection = FitDirectionType.Horizontal,
                HLRandWFViewsFileType = ImageFileType.PNG,
                ShadowViewsFileType = ImageFileType.PNG,
                ImageResolution = ImageResolution.DPI_600,
                ExportRange = ExportRange.SetOfViews,
                Zoom = 1
            };

            // The export writes a PNG to the temp folder. The loader copies it into memory and
            // releases the file, so the file can then be deleted; Exists guards the case where no
            // file was produced.
            FileInfo fileInfo = ToImagePerCollisionDomain(uidoc, viewPlan, boundingBoxXYZ, imageExportOptions,
                genericAnnotationsFilled);
            bitmap = ExportCollisionDomainSnapshot(fileInfo.FullName);
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }

            return bitmap;
        }

        /// <summary>
        /// Finds the camera's associated 3D view through the schema and the field-of-view id and
        /// exports it alone as a PNG to the temp folder. The result is then read back as a bitmap.
        /// If no associated view is found, the incoming bitmap is returned unchanged.
        /// </summary>
        private Bitmap ExportAxisCameraSnapshot(Schema schema, AxisCamera axiscamera, Autodesk.Revit.DB.Document doc,
            string assemblyMark, int row, Bitmap bitmap, string idfov)
        {
            string viewName = HelperFunctions.GetViewName(axiscamera, row, assemblyMark, idfov);
            ElementId associated3dView = axiscamera.GetAssociated3dView(doc, schema, idfov);
            View3D view = ((associated3dView != null) ? (doc.GetElement(associated3dView) as View3D) : null);
            if (view != null)
            {
                IList<ElementId> list = new List<ElementId>();
                list.Add(view.Id);
                string text = System.IO.Path.GetTempPath() ?? string.Empty;
                ZoomFitType zoomType = ZoomFitType.FitToPage;
                FitDirectionType fitDirection = FitDirectionType.Horizontal;
                ImageFileType fileType = ImageFileType.PNG;
                ImageResolution imageResolution = ImageResolution.DPI_600;
                ImageExportOptions imageExportOptions = new ImageExportOptions
                {
                    ZoomType = zoomType,
                    PixelSize = 1024,
                    FilePath = text,
                    FitDirection = fitDirection,
                    HLRandWFViewsFileType = fileType,
                    ShadowViewsFileType = fileType,
                    ImageResolution = imageResolution,
                    ExportRange = ExportRange.SetOfViews
                };

                imageExportOptions.SetViewsAndSheets(list);
                doc.ExportImage(imageExportOptions);
                // Revit names the exported file after the view, so the name is asked from Revit
                // and ".png" is appended to match the PNG file type set in the options.
                string fileName = ImageExportOptions.GetFileName(doc, view.Id);
                bitmap = ExportCollisionDomainSnapshot(System.IO.Path.Combine(text, fileName + ".png"));
            }

            return bitmap;
        }

        /// <summary>
        /// Returns the path where the PNG of the cropped view is expected. All model changes made
        /// to produce it (hidden elements and categories, crop settings) are discarded by the
        /// rollback at the end, so the project is left as it was.
        /// </summary>
        private static FileInfo ToImagePerCollisionDomain(UIDocument uIDocument, View view, BoundingBoxXYZ boundingBox,
            ImageExportOptions options, List<FilledRegion> collisionDomains)
        {
            string text = System.IO.Path.GetTempPath();
            DirectoryInfo directoryInfo = new DirectoryInfo(text);
            // The temp folder is created if missing, because ExportImage writes into it.
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }

            // The export renders this view, so it is made active first. The caller passes a plan
            // view only, and skips the export when no filled region had a plan view as its
            // owner.
            uIDocument.ActiveView = view;
            // Starting a transaction is required before hiding elements or changing crop settings.
            using (Transaction transaction = new Transaction(uIDocument.Document, "TELVAREN_HIDE_COLLISION_DOMAINS"))
            {
                transaction.Start();
                // Each filled region in the view that is not one of the collision domains is
                // hidden, so only the collision domains show in the image.
                foreach (FilledRegion item in from Element e in new FilteredElementCollector(uIDocument.Document, view.Id).OfClass(typeof(FilledRegion)) let filledRegion = (FilledRegion)e let list = collisionDomains.Select(vt => vt.Id).ToList() where !list.Contains(filledRegion.Id) select filledRegion)
                {
#pragma warning disable VSTHRD110
                    view.HideElements(new List<ElementId> { item.Id });
#pragma warning restore VSTHRD110
                }

                // Section and elevation markers are hidden. MakeCategoryHidden skips any category
                // that cannot be hidden.
                MakeCategoryHidden(view, BuiltInCategory.OST_Sections);
                MakeCategoryHidden(view, BuiltInCategory.OST_Elev);
                // The crop box is set to the bounding box collected from the collision domains,
                // which limits the image to their extent.
                view.CropBoxActive = true;
                view.CropBoxVisible = true;
                view.CropBox = boundingBox;
                // Turning on annotation crop clips annotations to the same region. Views without
                // this parameter are left as they are.
                Parameter parameter = view.get_Parameter(BuiltInParameter.VIEWER_ANNOTATION_CROP_ACTIVE);
                if (parameter != null)
                {
                    parameter.Set(1);
                }

                // Any existing crop shape is removed first. Exceptions from the removal are
                // ignored so the export still goes ahead.
                ViewCropRegionShapeManager cropRegionShapeManager = view.GetCropRegionShapeManager();
                try
                {
#pragma warning disable VSTHRD110
                    cropRegionShapeManager.RemoveCropRegionShape();
#pragma warning restore VSTHRD110
                }
                catch
                {
                }

                // The four lines trace the box's rectangle at its minimum Z: (minX,minY) to
                // (maxX,minY) to (maxX,maxY) to (minX,maxY) and back, closing the loop used as the
                // crop shape.
                IList<Curve> list = new List<Curve>();
                Line item2 = Line.CreateBound(new XYZ(boundingBox.Min.X, boundingBox.Min.Y, boundingBox.Min.Z),
                    new XYZ(boundingBox.Max.X, boundingBox.Min.Y, boundingBox.Min.Z));
                Line item3 = Line.CreateBound(new XYZ(boundingBox.Max.X, boundingBox.Min.Y, boundingBox.Min.Z),
                    new XYZ(boundingBox.Max.X, boundingBox.Max.Y, boundingBox.Min.Z));
                Line item4 = Line.CreateBound(new XYZ(boundingBox.Max.X, boundingBox.Max.Y, boundingBox.Min.Z),
                    new XYZ(boundingBox.Min.X, boundingBox.Max.Y, boundingBox.Min.Z));
                Line item5 = Line.CreateBound(new XYZ(boundingBox.Min.X, boundingBox.Max.Y, boundingBox.Min.Z),
                    new XYZ(boundingBox.Min.X, boundingBox.Min.Y, boundingBox.Min.Z));
                list.Add(item2);
                list.Add(item3);
                list.Add(item4);
                list.Add(item5);
                CurveLoop curveLoop = CurveLoop.Create(list);
                try
                {
#pragma warning disable VSTHRD110
                    cropRegionShapeManager.SetCropShape(curveLoop);
#pragma warning restore VSTHRD110
                }
                catch
                {
                }

                // These settings override whatever path and range the caller put in the options,
                // so only this view is exported into the temp folder.
                List<ElementId> list2 = new List<ElementId> { view.Id };
                options.FilePath = text;
                options.ExportRange = ExportRange.SetOfViews;
                options.SetViewsAndSheets(list2);
                uIDocument.Document.ExportImage(options);
                string fileName = ImageExportOptions.GetFileName(uIDocument.Document, view.Id);
                FileInfo result = new FileInfo(System.IO.Path.Combine(text, fileName + ".png"));
                // The rollback happens after the export, so the file on disk already shows the
                // temporary visibility and crop changes.
                transaction.RollBack();
                return result;
            }
        }

        /// <summary>
        /// Sorts the cameras and, for each field of view, appends a page-separated table with a
        /// snapshot and parameters, while updating the wait form. Cancellation is checked once per
        /// camera, before its fields of view are processed.
        /// </summary>
        private void AddTablesForCameras(Schema schema, List<AxisCamera> camerasList, string tablestylename)
        {
            // Any open splash form is closed before the wait form is shown.
            SplashScreenManager.CloseForm(false);
            SplashScreenManager.ShowForm(typeof(Forms.WaitForm1));
            Bitmap bitmap;
            Table table;
            string cameraName;


            // The wait form receives this Locker; its IsCanceled flag is the only way the loop
            // below can stop early.
            var locker = new Locker();
            SplashScreenManager.Default.SendCommand(
                Forms.WaitForm1.WaitFormCommand.SendObject,
                locker);
            SplashScreenManager.Default.SendCommand(
                Forms.WaitForm1.WaitFormCommand.SetProgress,
                0);
            // Progress runs from 0 up to the number of cameras, and the loop reports assemblyMark
            // as the current value.
            SplashScreenManager.Default.SendCommand(
                Forms.WaitForm1.WaitFormCommand.SetMaxValue,
                camerasList.Count);
            int assemblyMark = 1;
            bool isFirstPage = true;
            // Orders by the level's value string, then camera name, then camera number, each with
            // AlphanumericComparer; missing values sort as empty strings.
            List<AxisCamera> sortedCameras = camerasList
                .OrderByParameter(BuiltInParameter.FAMILY_LEVEL_PARAM, paramter => paramter?.AsValueString(), new AlphanumericComparer())
                .ThenBy(col => col.FamilyInstance.GetCameraNameParameter()?.AsString() ?? string.Empty, new AlphanumericComparer())
                .ThenBy(col => col.FamilyInstance.GetCameraNumberParameter()?.ToString() ?? string.Empty, new AlphanumericComparer())
                .ToList();
            foreach (AxisCamera axisCamera in sortedCameras)
            {
                if (locker.IsCanceled)
                {
                    ExportCancelled = true;
                    break;
                }

                var document = axisCamera.FamilyInstance.Document;
                cameraName = string.Empty;
                Parameter cameraNameParameter = axisCamera.FamilyInstance.GetCameraNameParameter();
                if (cameraNameParameter != null)
                {
                    cameraName = cameraNameParameter.AsString();
                }

                SplashScreenManager.Default.SendCommand(
                    Forms.WaitForm1.WaitFormCommand.SetProgressText,
                    cameraName);
                SplashScreenManager.Default.SendCommand(
                    Forms.WaitForm1.WaitFormCommand.SetProgress,
                    assemblyMark);

                int row = 1;
                bool changePage = false;

                // Marks the last camera in sorted order, so no page break is added before the
                // report's final table.
                var isLast = axisCamera == sortedCameras.Last();
                foreach (FieldOfView fieldOfView in axisCamera.FOV.OrderByAlphaNumeric().ToList())
                {
                    var isFOVLast = fieldOfView == axisCamera.FOV.Last();

                    // Character 12 (form feed) inserts a page break before each table, except the
                    // very first and the last field of view of the last camera. For example, with
                    // cameras A and B of two views each, breaks come before A2 and B1 but not
                    // before A1 or B2.
                    if (!isFirstPage && !(isLast && isFOVLast))
                    {
                        reds.Document.InsertText(reds.Document.Range.End,
                            char.ConvertFromUtf32(12));
                    }

                    // Reset for each field of view so an image from the previous one is never
                    // reused.
                    bitmap = null;

                    string idfov = string.Empty;

                    var idfovParameter = fieldOfView.FamilyInstance.GetIDFOVParameter();
                    if (idfovParameter != null)
                    {
                        {
                            idfov = idfovParameter.AsString();
                        }
                    }

                    // In collision-domain mode, a field of view without collision domains keeps a
                    // null bitmap, and its table is still created.
                    if (_useCollisionDomains)
                    {
                        if (axisCamera.HasCollisionDomains(fieldOfView))
                        {
                            bitmap = ExportCollisionDomainSnapshot(axisCamera, fieldOfView, bitmap);
                        }
                    }
                    else
                    {
                        bitmap = ExportAxisCameraSnapshot(schema, axisCamera, document, cameraName, row, bitmap,
                            idfov);
                    }

                    // The table starts as one row of three cells with fixed outer widths. A second
                    // row is inserted, the camera content is filled in, the style is applied, and
                    // the first two cells of row 0 are merged.
                    table = CreateTable(reds.Document);
                    RemoveBottomBorder(table);

                    table.Rows.InsertAfter(0);
                    InsertCameraToTable(bitmap, reds.Document, table, axisCamera, fieldOfView,
                        axisCamera.FOV.Count);

                    SetCellsBackground(tablestylename, reds.Document, table);
                    MergeCells(table);
                    // An empty paragraph after the table makes the next page break or table start
                    // outside this table.
                    reds.Document.Paragraphs.Append();
                    // Runs once per camera, on its first field of view: assemblyMark, used for
                    // progress, increases by one per camera that has fields of view.
                    if (!changePage)
                    {
                        changePage = true;
                        isFirstPage = false;
                        assemblyMark++;
                    }
                }
            }

            SplashScreenManager.CloseForm(false);
        }

        /// <summary>
        /// Copies the image into a new Bitmap so the file is unlocked when the original is
        /// disposed. A missing or unreadable file gives null instead of an exception.
        /// </summary>
        private Bitmap ExportCollisionDomainSnapshot(string snapshotFilePath)
        {
            Bitmap result;
            try
            {
                using (Bitmap original = new Bitmap(snapshotFilePath))
                {
                    result = new Bitmap(original);
                }
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Changes the name only when the document has at least one table; otherwise the caller's
        /// default is kept.
        /// </summary>
        private void ConfigureTableStyles(ref string tableStyleName)
        {
            Table firstTable = reds.Document.Tables.FirstOrDefault();
            if (firstTable != null)
            {
                tableStyleName = firstTable.Style.Name;
            }
        }

        /// <summary>
        /// Hides one category in the view if the view allows it. Any exception, including the one
        /// from a category that does not exist in the document, is swallowed.
        /// </summary>
        private static void MakeCategoryHidden(View v, BuiltInCategory cat)
        {
            try
            {
                Category category = Category.GetCategory(v.Document, cat);

                if (!v.CanCategoryBeHidden(category.Id))
                {
                    return;
                }

                v.SetCategoryHidden(category.Id, hide: true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Merges the first two cells of row 0 into one, leaving that row with the merged cell and
        /// the last cell.
        /// </summary>
        private void MergeCells(Table table)
        {
            table.BeginUpdate();
            table.MergeCells(table[0, 1], table[0, 0]);
            table.EndUpdate();
        }

        /// <summary>
        /// Writes the field of view's parameters into rows after row and returns the last row used,
        /// so an unchanged value means nothing was added. Each group writes at most one row: its
        /// Ctrl flag wins over the plain one, and a group is skipped when its parameter is absent.
        /// Lookups try the plain name first, then the _EN name.
        /// </summary>
        private static int InsertCameraParameters(Document mainDocument, Table table, AxisCamera axisCamera,
            FieldOfView fieldOfView, int row)
        {
            string idfov = fieldOfView.IDFOV;
            string pattern = string.Empty;
            string phaseCode = string.Empty;
            if (!string.IsNullOrEmpty(idfov))
            {
                // Phase flags are looked up as "<idfov>_<suffix>"; with an empty idfov the bare
                // suffix is used, e.g. "CtrlVdo".
                pattern = idfov + "_";
                // Takes the text after "__" up to the last "_" (the match is greedy), e.g.
                // "CAM__A_B_01" gives "A_B"; without "__" there is no phase code.
                Match match = Regex.Match(idfov, "(?<=__).*(?=_)");
                if (match.Success)
                {
                    phaseCode = match.Value;
                }
            }

            // The whole field of view is skipped only when the camera has the matching
            // construction-phase parameter and its value is not 1. A missing parameter lets the
            // rows through.
            if (!string.IsNullOrEmpty(phaseCode) && !AxisCameraContainPhases(axisCamera.FamilyInstance,
                    new string[]
                    {
                        "Civil_Phases_Construction_" + phaseCode
                    }))
            {
                return row;
            }

            Parameter code = fieldOfView.FamilyInstance.LookupParameter("TELVARENAxisVideo_Code") ??
                             fieldOfView.FamilyInstance.LookupParameter("TELVARENAxisVideo_Code_EN");
            if (code != null)
            {
                if (AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "CtrlVdo"))
                {
                    row++;
                    code.InsertTableHtmlText(mainDocument, table, row, 1, "CtrlVdo");
                }
                else if (AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "Vdo"))
                {
                    row++;
                    code.InsertTableHtmlText(mainDocument, table, row, 1, "Vdo");
                }
            }

            Parameter description = fieldOfView.FamilyInstance.LookupParameter("TELVARENAxisVideo_Description") ??
                                    fieldOfView.FamilyInstance.LookupParameter("TELVARENAxisVideo_Description_EN");
            if (description != null)
            {
                if (AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "CtrlRad"))
                {
                    row++;
                    description.InsertTableHtmlText(mainDocument, table, row, 1, "CtrlRad");
                }
                else if (AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "Rad"))
                {
                    row++;
                    description.InsertTableHtmlText(mainDocument, table, row, 1, "Rad");
                }
            }

            Parameter lanCode = fieldOfView.FamilyInstance.LookupParameter("TELVARENAxisLan_Code") ??
                                fieldOfView.FamilyInstance.LookupParameter("TELVARENAxisLan_Code_EN");
            if (lanCode != null)
            {
                if (AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "CtrlLan"))
                {
                    row++;
                    lanCode.InsertTableHtmlText(mainDocument, table, row, 1, "CtrlLan");
                }
                else if (AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "Lan"))
                {
                    row++;
                    lanCode.InsertTableHtmlText(mainDocument, table, row, 1, "Lan");
                }
            }

            Parameter lanDescription = fieldOfView.FamilyInstance.LookupParameter("TELVARENAxisLan_Description") ??
                                       fieldOfView.FamilyInstance.LookupParameter("TELVARENAxisLan_Description_EN");
            if (lanDescription != null)
            {
                if (AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "CtrlAxe"))
                {
                    row++;
                    lanDescription.InsertTableHtmlText(mainDocument, table, row, 1, "CtrlAxe");
                }
                else if (AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "Axe"))
                {
                    row++;
                    lanDescription.InsertTableHtmlText(mainDocument, table, row, 1, "Axe");
                }
            }

            Parameter mountCode = fieldOfView.FamilyInstance.LookupParameter("TELVARENAxisMount_Code") ??
                                  fieldOfView.FamilyInstance.LookupParameter("TELVARENAxisMount_Code_EN");
            if (mountCode != null)
            {
                if (AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "CtrlMont"))
                {
                    row++;
                    mountCode.InsertTableHtmlText(mainDocument, table, row, 1, "CtrlMont");
                }
                else if (AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "Mont"))
                {
                    row++;
                    mountCode.InsertTableHtmlText(mainDocument, table, row, 1, "Mont");
                }
            }

            // Phase code and serial number rows are added only when one of the two flags is set on
            // the camera; the phase code comes from the field of view and the serial number from
            // the camera.
            if (AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "CtrlPoBx") ||
                AxisCameraContainPhases(axisCamera.FamilyInstance, pattern + "CountyPoBxRoute"))
            {
                Parameter phaseCodeParameter = fieldOfView.FamilyInstance.LookupParameter("TELVAREN_Phase_Code");
                if (phaseCodeParameter != null)
                {
                    row++;
                    phaseCodeParameter.InsertTableHtmlText(mainDocument, table, row, 1, "TELVAREN_Phase_Code");
                }

                Parameter serialNumber = axisCamera.FamilyInstance.LookupParameter("TELVAREN_AxisCameras_Serial_Number");
                if (serialNumber != null)
                {
                    row++;
                    serialNumber.InsertTableHtmlText(mainDocument, table, row, 1, string.Empty);
                }
            }

            return row;
        }

        /// <summary>
        /// True only when the parameter exists and its integer value is 1; a missing parameter
        /// counts as false.
        /// </summary>
        private static bool AxisCameraContainPhases(FamilyInstance familyInstance, string phases)
        {
            Parameter parameter = familyInstance.LookupParameter(phases);
            return parameter?.AsInteger() == 1;
        }

        /// <summary>
        /// Unlike the single-name overload, a missing parameter does not fail here. The result is
        /// false only when some named parameter exists with a value other than 1, and true for an
        /// empty array.
        /// </summary>
        private static bool AxisCameraContainPhases(FamilyInstance familyInstance, string[] phases)
        {
            foreach (string parameterName in phases)
            {
                Parameter parameter = familyInstance.LookupParameter(parameterName);
                if (parameter != null && parameter.AsInteger() != 1)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the widths of row 0: first cell fixed at 900, middle cell automatic, last cell
        /// fixed at 350.
        /// </summary>
        private void RemoveBottomBorder(Table table)
        {
            table.Rows[0].FirstCell.PreferredWidthType = WidthType.Fixed;
            table.Rows[0].FirstCell.PreferredWidth = 900f;
            table[0, 1].PreferredWidthType = WidthType.Auto;
            table.Rows[0].LastCell.PreferredWidthType = WidthType.Fixed;
            table.Rows[0].LastCell.PreferredWidth = 350f;
        }

        /// <summary>
        /// Applies the style with the given name if the document has one. Otherwise it creates that
        /// style once, with white inner borders, a light green base, darker odd-row banding and a
        /// bottom-right cell colour, and adds it under the same name, so later tables reuse it.
        /// </summary>
        private void SetCellsBackground(string tableStyleName, Document mainDocument, Table table)
        {
            mainDocument.BeginUpdate();
            TableStyle tableStyle = (from s in mainDocument.TableStyles
                where s.Name == tableStyleName
                select s).FirstOrDefault();
            if (tableStyle != null)
            {
                table.Style = tableStyle;
            }
            else
            {
                TableStyle tableStyle2 = mainDocument.TableStyles.CreateNew();
                tableStyle2.TableBorders.InsideHorizontalBorder.LineStyle = BorderLineStyle.Single;
                tableStyle2.TableBorders.InsideHorizontalBorder.LineColor = System.Drawing.Color.White;
                tableStyle2.TableBorders.InsideVerticalBorder.LineStyle = BorderLineStyle.Single;
                tableStyle2.TableBorders.InsideVerticalBorder.LineColor = System.Drawing.Color.White;
                tableStyle2.CellBackgroundColor = System.Drawing.Color.FromArgb(227, 238, 220);
                tableStyle2.Name = tableStyleName;
                mainDocument.TableStyles.Add(tableStyle2);
                TableConditionalStyle tableConditionalStyle = tableStyle2.ConditionalStyleProperties.CreateConditionalStyle(ConditionalTableStyleFormattingTypes.OddRowBanding);
                tableConditionalStyle.CellBackgroundColor = System.Drawing.Color.FromArgb(196, 220, 182);
                TableConditionalStyle tableConditionalStyle2 = tableStyle2.ConditionalStyleProperties.CreateConditionalStyle(ConditionalTableStyleFormattingTypes.BottomRightCell);
                tableConditionalStyle2.CellBackgroundColor = System.Drawing.Color.FromArgb(188, 214, 201);
                table.Style = tableStyle2;
            }

            mainDocument.EndUpdate();
        }

        /// <summary>
        /// Deletes the cell at index 1 of the given row.
        /// </summary>
        public void DeleteCells(TableRow row, int i)
        {
            row.Cells[1].Delete();
        }

        /// <summary>
        /// Saves as OpenXml into memory first, then copies to the path; FileMode.Create overwrites
        /// an existing file. The counts in the message are the values the caller passes in. IO and
        /// access errors return false without a message, and any other exception is rethrown.
        /// </summary>
        public bool SaveDocument(string path, int total, int axis)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    reds.Document.SaveDocument(ms, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
                    ms.Position = 0;

                    using (var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write))
                    {
                        ms.CopyTo(fileStream);
                    }
                }

                XtraMessageBox.Show(
                    $"Photo report successfully exported." + "\n" + $"File: {path}" +
                    "\n" + $"Cameras: {axis}" + "\n" + $"Views: {total}", "TELVAREN ADDIN", DefaultBoolean.True);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// The disposed flag makes repeated calls do nothing. The document server is released only
        /// on the explicit Dispose path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (reds != null)
                    {
                        reds.Dispose();
                        reds = null;
                    }
                }

                disposed = true;
            }
        }

        /// <summary>
        /// The server is released here, so GC.SuppressFinalize keeps the runtime from finalizing
        /// the object later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
