/*
 * Builds a Word document of camera details inside a Revit add-in: the constructor loads a template
 * next to the assembly, puts the target file name into the header's DOCVARIABLE fields, removes
 * the template's tables and then adds one table per camera field of view until the user cancels.
 * Cameras are sorted and walked under a wait form, and a Locker shared with that form carries the
 * cancel request into ExportCancelled. Each table's image comes either from an exported 3D view or
 * from a cropped plan snapshot of collision domains, as the useCollisionDomains flag selects.
 * SaveDocument writes the built document to disk afterwards.
 */
#region using

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Forms;
using PelteDex.PridaDor.Providers;
using PelteDex.RenraBex;
using PelteDex.Classes.RevitExtensions;
using DevExpress.Drawing.Printing;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Document = Autodesk.Revit.DB.Document;
using Table = DevExpress.XtraRichEdit.API.Native.Table;
using TableCell = DevExpress.XtraRichEdit.API.Native.TableCell;

#endregion

namespace PelteDex.PridaDor.Functions;

// Import Camera Details into Word Document
public partial class WordDocumentHelper
{
	/// <summary>
	/// Holds the document being built. The constructor fills it and SaveDocument serialises it.
	/// </summary>
	private RichEditDocumentServer _richEditDocumentServer;

	/// <summary>
	/// Needed only for the collision-domain snapshot, which switches the active view and exports
	/// from this UI document.
	/// </summary>
	private UIDocument _uiDocument;

	/// <summary>
	/// Set when the user cancels through the wait form, so a caller can tell that the document
	/// holds only some of the cameras.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _ExportCancelled;

    /// <summary>
    /// Chooses the image source for every table: collision-domain plan snapshots when true,
    /// associated 3D views when false.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _useCollisionDomains;

    /// <summary>
    /// All generation runs here, so by the time the object exists the tables are already built.
    /// Only saving is left to the caller.
    /// </summary>
    public WordDocumentHelper(bool useCollisionDomains, UIDocument uidocument, string filename, 
                              Schema schema, List<Element> SelectedAXISCameras)
	{
		_uiDocument = uidocument;

		SetUseCollisionDomains(useCollisionDomains);

		_richEditDocumentServer = new RichEditDocumentServer();
		// An empty document is created before the template is loaded, and the template then
		// supplies styles, headers and the sample tables.
		_richEditDocumentServer.CreateNewDocument(false);

		var location = Assembly.GetExecutingAssembly().Location;
		// The template file is looked up in the folder that holds the executing assembly, not in
		// the working directory.
		var template = Path.Combine(Path.GetDirectoryName(location), "sample.dotx");
		_richEditDocumentServer.LoadDocumentTemplate(template, DocumentFormat.Dotx);

		var richEditDocumentServer = _richEditDocumentServer.Document;
		// Only the first section gets A4 landscape. Any later sections in the template keep their
		// own page setup.
		var section = _richEditDocumentServer.Document.Sections[0];
		section.Page.PaperKind = DXPaperKind.A4;
		section.Page.Landscape = true;

		// This is the table style name used when the template has no table to copy one from.
		var assetsName = "Assets.dotx";
		var wordDocumentName = Path.GetFileName(filename);

		// Sets the document's current file name to the chosen output path, before any fields are
		// updated.
		_richEditDocumentServer.Options.DocumentSaveOptions.CurrentFileName = filename;

		richEditDocumentServer.DocumentProperties.Created = DateTime.Now;

		((SubDocument)richEditDocumentServer).BeginUpdate();

		// Every section's primary header is visited, so each header can show the output file name.
		foreach (var section2 in richEditDocumentServer.Sections)
		{
			if (section2.HasHeader(HeaderFooterType.Primary))
			{
				var subDocument = section2.BeginUpdateHeader();

				// Fields are walked from last to first, so that replacing a field's result text
				// cannot shift the fields still waiting to be visited.
				for (var num = ((System.Collections.ICollection)subDocument.Fields).Count - 1; num >= 0; num--)
				{
					var field = subDocument.Fields[num];
					var text = subDocument.GetText(field.CodeRange);
					_ = field.ResultRange.Start;
					// Only fields whose code contains DOCVARIABLE get their result replaced with
					// the bare file name, such as "report.docx" for "C:\out\report.docx".
					if (text.Contains("DOCVARIABLE"))
					{
						subDocument.GetText(field.ResultRange);
						subDocument.Replace(field.ResultRange, wordDocumentName);
						field.Update();
					}
				}

				// After the per-field edits, all fields in the header are refreshed before the
				// header edit is closed.
				subDocument.Fields.Update();

				section2.EndUpdateHeader(subDocument);
			}

			if (section2.HasFooter(HeaderFooterType.Primary))
			{
				SubDocument footer = section2.BeginUpdateFooter();
				section2.EndUpdateFooter(footer);
			}
		}

		((SubDocument)richEditDocumentServer).EndUpdate();

		// This must run before ClearTables, because it reads the style of the template's first
		// table, and after clearing there is no table left to read.
		GetTableStyleName(ref assetsName);
		// Removes the template's sample tables so that only the generated camera tables remain.
		ClearTables();
		{
			// The selected Revit elements are converted to AxisCamera objects before tables are
			// made from them.
			var axisCameras = SelectedAXISCameras.ToAxisCameraList();
			CreateCameraDetailsTables(schema, axisCameras, assetsName);
		}
	}
	
	/// <summary>
	/// The export loop sets this when the wait form reports a cancel. Callers read it after
	/// construction.
	/// </summary>
	public bool ExportCancelled
	{
		get => _ExportCancelled;
		set => _ExportCancelled = value;
	}

    /// <summary>
    /// Only the table loop reads this, to pick the image source for each field of view.
    /// </summary>
    private bool GetUseCollisionDomains()
    {
	    return _useCollisionDomains;
    }

    private void SetUseCollisionDomains(bool value)
    {
	    _useCollisionDomains = value;
    }


    /// <summary>
    /// Tables are deleted from the last index down to 0, so each deletion leaves the lower indexes
    /// still valid.
    /// </summary>
    private void ClearTables()
	{
		((SubDocument)_richEditDocumentServer.Document).BeginUpdate();

		for (var num = ((System.Collections.ICollection)((SubDocument)_richEditDocumentServer.Document).Tables).Count - 1;
		     num >= 0;
		     num--)
		{
			var table = ((SubDocument)_richEditDocumentServer.Document).Tables[num];
			((SubDocument)_richEditDocumentServer.Document).Delete(table.Range);
		}

		((SubDocument)_richEditDocumentServer.Document).EndUpdate();
	}

	/// <summary>
	/// If the document has a table, its style name replaces assetsName. With no tables, the
	/// passed-in default is kept.
	/// </summary>
	private void GetTableStyleName(ref string assetsName)
	{
		var firstOrDefault = _richEditDocumentServer.Document.Tables.FirstOrDefault();
		if (firstOrDefault != null)
		{
			assetsName = firstOrDefault.Style.Name;
		}
	}

	/// <summary>
	/// Writes one table for each field of view of each camera, in sorted order. A page break goes
	/// between tables, and a paragraph is appended after each one.
	/// </summary>
	private void CreateCameraDetailsTables(Schema schema, List<AxisCamera> viewCamerasList,
	                                       string assetsName)
	{
        SplashScreenManager.CloseForm(false);
		// Any splash form already open is closed first, then WaitForm1 is shown and sent the
		// Locker it uses to report a cancel.
		SplashScreenManager.ShowForm(typeof(WaitForm1));
		Bitmap image = null;

		var locker = new Locker();
		SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SendObject, locker);
		SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgress, 0);
		// The progress maximum is the number of cameras, not the number of fields of view.
		SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, viewCamerasList.Count);

		// num is the progress position and rises by one per camera. flag2 stays true until the
		// first table has been written.
		var num = 1;
		var flag2 = true;
		// Cameras are sorted by level value string, then by camera name, then by camera number,
		// each with the alphanumeric comparer. For example, "Cam2" sorts before "Cam10".
		var nameAlphanumeric = viewCamerasList
			.OrderByParameter(BuiltInParameter.FAMILY_LEVEL_PARAM, p => p?.AsValueString(), new AlphanumericComparer())
			.ThenBy<AxisCamera, object>(eye => eye.FamilyInstance.GetCameraNameParameter()?.AsString() ?? string.Empty,
			                            new AlphanumericComparer())
			.ThenBy<AxisCamera, object>(eye => eye.FamilyInstance.GetCameraNumberParameter()?.ToString() ?? string.Empty,
			                            new AlphanumericComparer())
			.ToList();

		Parameter parameter;
		string text;

		foreach (var cam in nameAlphanumeric)
		{
			// The cancel is checked only at the start of each camera. A cancel during a camera's
			// fields of view takes effect at the next camera.
			if (locker.IsCanceled)
			{
				ExportCancelled = true;
				break;
			}
			
			var document = cam.FamilyInstance.Document;

			text = string.Empty;
			// The camera name is shown as progress text. It is also passed on when looking up the
			// 3D view.
			var engravedValParameter = cam.FamilyInstance.GetCameraNameParameter();
			if (engravedValParameter != null)
			{
				text = engravedValParameter.AsString();
			}

			SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, text);
			SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgress, num);

			var viewCounter = 1;
			var flag3 = false;
			// flag4 marks the last camera in sorted order. Together with flag5 it decides whether
			// a page break is skipped.
			var flag4 = cam == nameAlphanumeric.Last();

			// Fields of view are visited in alphanumeric order.
			foreach (var fov in cam.FOV.OrderByAlphaNumeric().ToList())
			{
				var flag5 = fov == cam.FOV.Last();
				// A form feed, which is a page break, is appended only once a table has been
				// written, and not when flag4 and flag5 both hold. So the first table never
				// follows a break.
				var flag6 = !flag2 && !(flag4 && flag5);

				if (flag6)
				{
					((SubDocument)_richEditDocumentServer.Document).InsertText(((SubDocument)_richEditDocumentServer.Document).Range.End,
					                                                           '\f'.ToString());
				}

				// The image is reset for each field of view, so one view's image never carries
				// into the next table.
				image = null;

				var id = string.Empty;
				// The field-of-view ID is used to find the stored 3D view that belongs to this
				// field of view.
				parameter = fov.FamilyInstance.GetIDFOVParameter();
				if (parameter != null)
				{
					id = parameter.AsString();
				}

				var flag10 = GetUseCollisionDomains();

				if (flag10)
				{
					// In collision-domain mode, a field of view without domains keeps a null
					// image, and FillData receives null.
					var flag11 = cam.HasCollisionDomains(fov);
					if (flag11)
					{
						image = GetCollisionDomainsImage(cam, fov, image);
					}
				}
				else
				{
					image = Get3DviewForCamera(schema, cam, document, text, viewCounter, image, id);
				}

				// Each table starts with one row of three cells at the end of the document. Its
				// widths are set, and a second row is inserted before it is filled.
				var dataTable = CreateDataTable(_richEditDocumentServer.Document);
				CreateTableWidth(dataTable);

				dataTable.Rows.InsertAfter(0);
				FillData(image, _richEditDocumentServer.Document, dataTable, cam, fov, cam.FOV.Count);

				// Styling comes after FillData. The first call may create the style, and later
				// tables find it by name.
				SetTableStyle(assetsName, _richEditDocumentServer.Document, dataTable);

				// The first two cells of row 0 are merged after filling and styling.
				CellRightMerging(dataTable);

				((SubDocument)_richEditDocumentServer.Document).Paragraphs.Append();

				// flag3 is false only on a camera's first field of view. That is when num advances
				// and flag2 is cleared, so progress counts cameras.
				var flag3Local = !flag3;
				if (flag3Local)
				{
					flag3 = true;
					flag2 = false;
					num++;
				}
			}
		}

		// The wait form is closed whether the loop finished or stopped on a cancel.
		SplashScreenManager.CloseForm(false);
	}

	/// <summary>
	/// Returns bm unchanged, null from the current caller, when the camera has no associated 3D
	/// view for this field-of-view ID.
	/// </summary>
	private Bitmap Get3DviewForCamera(Schema schema, AxisCamera cam, Document doc,
	                                 string camname, int counter, Bitmap bm,
	                                 string fovid)
	{
		View3D? view3d = null;

		var storedView3dId = HelperFunctions.GetViewName(cam, counter, camname, fovid);

		// The associated view is looked up using the schema and the field-of-view ID. Any element
		// that is not a View3D is treated as having no view.
		var associatedView = cam.GetAssociated3dView(doc, schema, fovid);
		if (associatedView != null)
		{
			var view = doc.GetElement(associatedView) as View3D;
			view3d = view;
		}

		if (view3d != null)
		{
			var elements = new List<ElementId>();
			elements.Add(view3d.Id);

			var path = (Path.GetTempPath() ?? string.Empty);

			// The one view is exported as a lossy JPEG, 1024 pixels wide and fitted horizontally,
			// to the system temp folder.
			var imageExportOptions = new ImageExportOptions
			                         {
				                         ZoomType = ZoomFitType.FitToPage,
				                         PixelSize = 1024, // ideal width in pixels
				                         FilePath = path,
				                         FitDirection = FitDirectionType.Horizontal,
				                         HLRandWFViewsFileType = ImageFileType.JPEGLossy,
				                         ShadowViewsFileType = ImageFileType.JPEGLossy,
				                         ImageResolution = ImageResolution.DPI_600, // resolution in DPI
				                         ExportRange = ExportRange.SetOfViews
			                         };

			imageExportOptions.SetViewsAndSheets(elements);

			doc.ExportImage(imageExportOptions);

			// Revit names the exported file itself, so the name is asked back from
			// ImageExportOptions and ".jpg" is added to match the chosen file type.
			var credentials = ImageExportOptions.GetFileName(doc, view3d.Id);
			bm = GetTransparentImage(Path.Combine(path, $"{credentials}.jpg"));
		}

		return bm;
	}


	/// <summary>
	/// Frames all of the camera's collision-domain filled regions in one plan view and returns a
	/// bitmap snapshot of them, or null if the image cannot be read.
	/// </summary>
	private Bitmap? GetCollisionDomainsImage(AxisCamera cam, FieldOfView? fov, Bitmap? bm)
	{
		// 1000 mm is converted to Revit internal units before being passed to the bounding-box
		// conversion.
		var scale = UnitUtils.ConvertToInternalUnits(1000, UnitTypeId.Millimeters);

		// get the active plan view for this camera's fov.
		ViewPlan? areaPlan = null;

		// The first region that has a valid owner view which is a ViewPlan supplies the view to
		// export. Later regions only widen the box.
		var collisionDomains = cam.GetCollisionDomains(fov);
		var box = new JtBoundingBoxXyz();

		foreach (var region in collisionDomains)
		{
			// Determine the filled regions view owner
			if (region.OwnerViewId != ElementId.InvalidElementId && areaPlan == null)
			{
				if (fov.FamilyInstance.Document.GetElement(region.OwnerViewId) is ViewPlan viewPlan)
				{
					areaPlan = viewPlan;
				}
			}

			// add each region to the bounding box
			box.ExpandToContain(region.get_BoundingBox(null));
		}

		// The combined box of all regions becomes the crop box for the plan snapshot.
		var bbxyz = box.BoundingBoxXYZ(scale);

		//set the image export options that we want to use.
		var Options = new ImageExportOptions
		              {
			              ZoomType = ZoomFitType.FitToPage,
			              PixelSize = Convert.ToInt32(256 * 4), // ideal width in pixels
			              FitDirection = FitDirectionType.Horizontal,
			              HLRandWFViewsFileType = ImageFileType.BMP,
			              ShadowViewsFileType = ImageFileType.BMP,
			              ImageResolution = ImageResolution.DPI_600, // resolution in DPI
			              ExportRange = ExportRange.SetOfViews,
			              Zoom = 1,
		              };

		// Create a 2D crop box onto the collision domain to create a snapshot
		var file = Get2DviewForCamera(_uiDocument, areaPlan, bbxyz, Options, collisionDomains);

		// export the 2D Image from the camera.
		bm = GetTransparentImage(file.FullName);
		// The temporary BMP can be deleted here because GetTransparentImage has already copied it
		// and released the file.
		if (file.Exists)
		{
			file.Delete();
		}

		return bm;
	}

	/// <summary>
	/// exports a 2D view with a crop region around the elements on the specified view.
	/// </summary>
	/// <param name="uidoc">the UIDocument to export the image from</param>
	/// <param name="view">the view to retrieve information about</param>
	/// <param name="bbxyz">the crop region to apply to the view</param>
	/// <param name="options">the image export options to use</param>
	/// <param name="domains">the filled regions that stay visible in the image</param>
	/// <returns>the image as a FileInfo object.</returns>
	private static FileInfo Get2DviewForCamera(UIDocument uidoc, View view, BoundingBoxXYZ bbxyz,
	                             ImageExportOptions options, List<FilledRegion> domains)
	{
		// The temp folder is created if it is missing, since the export writes into it.
		var temppath = Path.GetTempPath();
		var tempdir  = new DirectoryInfo(temppath);
		if (!tempdir.Exists == true)
		{
		  tempdir.Create();
		}

		// The view is made active before the transaction opens.
		uidoc.ActiveView = view;
		Transaction t = new Transaction(uidoc.Document, "ExportImage");
		try
		{
			// Every change made below exists only to shape the exported image. The transaction is
			// rolled back after the export, so the model keeps none of them.
			t.Start();

			// get the ignore collection ids
			var belements = new FilteredElementCollector(uidoc.Document, view.Id)
				.OfClass(typeof(FilledRegion))
				.Cast<FilledRegion>();
			// Every filled region owned by the view that is not one of the given domains is
			// hidden, leaving only the camera's collision domains visible.
			var elementIds = domains.Select(q => q.Id).ToList();

			foreach (var element in belements)
			{
				if (!elementIds.Contains(element.Id))
				{
					view.HideElements([element.Id]);
				}
			}

			// hide sections and elevation marks

			TryToHideElements(view, BuiltInCategory.OST_Sections);
			// Section and elevation markers are hidden where their category allows it, so they do
			// not clutter the snapshot.
			TryToHideElements(view, BuiltInCategory.OST_ElevationMarks);

			// apply the crop box to the view 
			view.CropBoxActive  = true;
			// The crop box is set from the combined domain bounds, so the export shows only that
			// area.
			view.CropBoxVisible = true;
			view.CropBox        = bbxyz;

			// When the view has the annotation crop parameter, it is switched on so that
			// annotations outside the crop are also cut off.
			var                    p = view.get_Parameter(BuiltInParameter.VIEWER_ANNOTATION_CROP_ACTIVE);
			if (p != null)
			{
				p.Set(1);
			}

			// remove the view crop shape

			var manager = view.GetCropRegionShapeManager();
			// A failure to remove an existing non-rectangular crop shape is ignored. The
			// rectangular CropBox set above still applies.
			try
			{
				manager.RemoveCropRegionShape();
			}
			catch
			{
				// ignored
			}

			// Four edges at Min.Z trace the box counterclockwise: from (minX,minY) to (maxX,minY),
			// then to (maxX,maxY), then to (minX,maxY) and back to the start. This forms one
			// closed loop.
			var viewCropShape = new List<Curve>();
			var bottomleft    = Line.CreateBound(new XYZ(bbxyz.Min.X, bbxyz.Min.Y, bbxyz.Min.Z), 
			                                     new XYZ(bbxyz.Max.X, bbxyz.Min.Y, bbxyz.Min.Z));
			var bottomright   = Line.CreateBound(new XYZ(bbxyz.Max.X, bbxyz.Min.Y, bbxyz.Min.Z),
			                                     new XYZ(bbxyz.Max.X, bbxyz.Max.Y, bbxyz.Min.Z));
			var topright      = Line.CreateBound(new XYZ(bbxyz.Max.X, bbxyz.Max.Y, bbxyz.Min.Z),
			                                     new XYZ(bbxyz.Min.X, bbxyz.Max.Y, bbxyz.Min.Z));
			var topleft       = Line.CreateBound(new XYZ(bbxyz.Min.X, bbxyz.Max.Y, bbxyz.Min.Z),
			                                     new XYZ(bbxyz.Min.X, bbxyz.Min.Y, bbxyz.Min.Z));

			viewCropShape.Add(bottomleft);
			viewCropShape.Add(bottomright);
			viewCropShape.Add(topright);
			viewCropShape.Add(topleft);
			var curveLoop = CurveLoop.Create(viewCropShape);
			// If the view does not accept the loop, the error is swallowed and the export goes
			// ahead with the crop box alone.
			try
			{
				manager.SetCropShape(curveLoop);
			}
			catch
			{
				// ignored
			}

			var uidoclist = new List<ElementId>() { view.Id };
			options.FilePath  = temppath;
			options.ExportRange = ExportRange.SetOfViews;
			options.SetViewsAndSheets(uidoclist);
			// The export runs while the transaction is still open, so the hidden elements and crop
			// changes appear in the image.
			uidoc.Document.ExportImage(options);

			var credentials = ImageExportOptions.GetFileName(uidoc.Document, view.Id);
			// The ".bmp" extension matches the BMP file types set in the options passed in.
			var file        = new FileInfo(Path.Combine(temppath, $"{credentials}.bmp"));
			// The file is returned before it has been read. The caller reads it and then deletes
			// it.
			t.RollBack();
			return file;
		}
		finally
		{
			t.Dispose();
		}


	}

	/// <summary>
	/// Hides a whole category in the view if allowed. Any exception is swallowed so that an
	/// unhideable or missing category does not stop the export.
	/// </summary>
	private static void TryToHideElements(View view, BuiltInCategory bic)
	{
		try
		{
			var category = Category.GetCategory(view.Document, bic);
			var canBeHidden = view.CanCategoryBeHidden(category.Id);
			if (canBeHidden)
			{
				view.SetCategoryHidden(category.Id, true);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	///		1. open an image file for reading
	///		2. get the bitmap from it
	///		3. make a copy of it
	///		4. return the copy, or null if the image can't be read
	/// </summary>
	private Bitmap GetTransparentImage(string v)
	{
        try
        {
			// The file is opened, and a second Bitmap is built from it so the file handle closes
			// when the first one is disposed. This lets callers delete the file straight away.
			using var image = new Bitmap(v);
			var bm = new Bitmap(image);
			return bm;
		}
		catch (Exception)
		{
			// Any failure to load, such as a missing file or unreadable data, returns null instead
			// of throwing.
			return null;
		}
	}

	/// <summary>
	/// total and axis are used only in the completion message, which reports axis cameras out of
	/// total.
	/// </summary>
	public void SaveDocument(string path, int total, int axis)
	{
		try
		{
			using (var memoryStream = new MemoryStream())
			{
				// The document is saved as OpenXml (docx) into memory first, then copied to the
				// path.
				_richEditDocumentServer.Document.SaveDocument(memoryStream, DocumentFormat.OpenXml);
				memoryStream.Position = 0L;
				// FileMode.Create overwrites an existing file at the path.
				using (var destination = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					memoryStream.CopyTo(destination);
				}
			}

			XtraMessageBox.Show(
			                    $"Export completed. The file {path} has been created containing {axis} cameras out of {total} in the current project.",
			                    "Message", DevExpress.Utils.DefaultBoolean.True);
		}
		catch
		{
			throw;
		}
	}

	/// <summary>
	/// Adds a table of one row and three cells with fixed column widths at the end of the document.
	/// </summary>
	private Table CreateDataTable(DevExpress.XtraRichEdit.API.Native.Document document)
	{
		_ = ((SubDocument)document).Range.End.ToInt();
		var table = ((SubDocument)document).Tables.Create(((SubDocument)document).Range.End, 1, 3,
		                                                   AutoFitBehaviorType.FixedColumnWidth);
		return table;
	}

	private void CreateTableWidth(Table table2)
	{
		// The first column is fixed at 900, the last at 350, and the middle column sizes itself
		// automatically.
		table2.Rows[0].FirstCell.PreferredWidthType = WidthType.Fixed;
		table2.Rows[0].FirstCell.PreferredWidth     = 900f;
		table2[0, 1].PreferredWidthType               = WidthType.Auto;
		table2.Rows[0].LastCell.PreferredWidthType  = WidthType.Fixed;
		table2.Rows[0].LastCell.PreferredWidth      = 350f;
	}

	/// <summary>
	/// Merges the first two cells of row 0. The update calls wrap the change in a single table
	/// update.
	/// </summary>
	private void CellRightMerging(Table table2)
	{
		table2.BeginUpdate();
		table2.MergeCells(table2[0, 1], table2[0, 0]);
		table2.EndUpdate();
	}

	private void SetTableStyle(string assetsName, DevExpress.XtraRichEdit.API.Native.Document richEditDocumentServer, Table table2)
	{
		((SubDocument)richEditDocumentServer).BeginUpdate();
		// Looks up an existing style by name. After the first call creates one, every later table
		// reuses it.
		var tableStyle = richEditDocumentServer.TableStyles.Where(s => s.Name == assetsName).FirstOrDefault();
		if (tableStyle != null)
		{
			table2.Style = tableStyle;
		}
		else
		{
			// The fallback style has white inside borders and a light green cell background, and
			// it takes the looked-up name so later calls find it.
			var tableStyle2 = richEditDocumentServer.TableStyles.CreateNew();
			tableStyle2.TableBorders.InsideHorizontalBorder.LineStyle = TableBorderLineStyle.Single;
			tableStyle2.TableBorders.InsideHorizontalBorder.LineColor =
				System.Drawing.Color.White;
			tableStyle2.TableBorders.InsideVerticalBorder.LineStyle =
				TableBorderLineStyle.Single;
			tableStyle2.TableBorders.InsideVerticalBorder.LineColor =
				System.Drawing.Color.White;
			tableStyle2.CellBackgroundColor = System.Drawing.Color.FromArgb(227, 238, 220);
			tableStyle2.Name                = assetsName;
			richEditDocumentServer.TableStyles.Add(tableStyle2);
			// Odd row banding gets a darker green, and the bottom-right cell gets its own green
			// shade.
			var tableConditionalStyle =
				tableStyle2.ConditionalStyleProperties.CreateConditionalStyle(
				                                                              ConditionalTableStyleFormattingTypes
					                                                              .OddRowBanding);
			tableConditionalStyle.CellBackgroundColor = System.Drawing.Color.FromArgb(196, 220, 182);
			var tableConditionalStyle2 =
				tableStyle2.ConditionalStyleProperties.CreateConditionalStyle(
				                                                              ConditionalTableStyleFormattingTypes
					                                                              .BottomRightCell);
			tableConditionalStyle2.CellBackgroundColor = System.Drawing.Color.FromArgb(188, 214, 201);
			table2.Style                               = tableStyle2;
		}

		((SubDocument)richEditDocumentServer).EndUpdate();
	}
	
	/// <summary>
	/// Removes the cell at index 1 of the given row.
	/// </summary>
	public void DeleteCells(TableRow row, int i)
	{
		row.Cells[1].Delete();
	}
}
