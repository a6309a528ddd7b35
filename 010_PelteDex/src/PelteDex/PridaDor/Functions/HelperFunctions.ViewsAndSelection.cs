using PelteDex.Classes;
using PelteDex.CommonFunctions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;
using PelteDex.RenraBex;
using PelteDex.Classes.RevitExtensions;

namespace PelteDex.PridaDor.Functions
{
	public static partial class HelperFunctions
	{
		#region Public Method

		#region RESOLUTION GUIDES
#if false // never called; written against another version of ResolutionGuide and helpers missing from the sources (CreateFilledRegion, SetRegionComment, CreateProfileLoopsFromRegions, GetFilledRegionType)
		//
		// RESOLUTION GUIDES
		//
		private static void CreateFilledRegionsForGuides(FieldOfView fov, AxisCamera cam, Document doc, View view, List<ResolutionGuide> revGuides)
		{
			var invisibleLineStyle = doc.GetInvisibleLineStyle();
			var lineStyle = doc.GetLineStyle();
			var regions = new List<FilledRegion>();

			foreach (ResolutionGuide resolutionGuide in revGuides)
			{
				if (resolutionGuide.SubRegions == null) continue;

				foreach (var boundary in resolutionGuide.SubRegions)
				{
					// Each boundary is tried separately, so one failed region is logged and the
					// rest are still drawn.
					try
					{
						var fr = CreateFilledRegion(doc, view, boundary, resolutionGuide.FilledRegionType);
						// Regions are pinned so they cannot be dragged away from the camera they
						// belong to.
						fr.Pinned = true;

						switch (resolutionGuide.ZoneType)
						{
							// Only user-defined zones show an outline; every other zone type draws
							// with the invisible line style.
							case ResolutionGuideZoneType.UserDefined:
								fr.SetLineStyle(lineStyle);
								break;
							default:
								fr.SetLineStyle(invisibleLineStyle);
								break;
						}
						SetRegionComment(fr, fov, cam);

						regions.Add(fr);
					}
					catch (Exception ex)
					{
						ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
						log.Error("RefreshResolutionGuides : " + ex.Message);
					}
				}
			}

		}

		private static void CreateProfileLoopsForGuides(AxisCamera cam, Document doc, View view, List<ResolutionGuide> revGuides, out List<IList<CurveLoop>> profileLoops)
		{
			var invisibleLineStyle = doc.GetInvisibleLineStyle();
			var lineStyle = doc.GetLineStyle();
			var offset = cam.Offset;

			// The out list is always assigned, even when every guide fails or has no sub-regions.
			profileLoops = new List<IList<CurveLoop>>();
			foreach (ResolutionGuide resolutionGuide in revGuides)
			{
				if (resolutionGuide.SubRegions == null) continue;

				foreach (var boundary in resolutionGuide.SubRegions)
				{
					try
					{
						// Behind-window zones are left out of the profile loops. Each other
						// sub-region adds one entry, and a failed one is logged and skipped.
						if (resolutionGuide.ZoneType != ResolutionGuideZoneType.BehindWindow)
						{
							var cls = CreateProfileLoopsFromRegions(doc, boundary, resolutionGuide.FilledRegionType);
							profileLoops.Add(cls);
						}
					}
					catch (Exception ex)
					{
						ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
						log.Error("RefreshResolutionGuides : " + ex.Message);
					}
				}
			}
		}

		private static void RemoveMatchingResolutionGuide(FieldOfView fov, AxisCamera cam, List<ResolutionGuide> revGuides, ResolutionGuide startRes)
		{
			try
			{
				if (cam.Panoramic)
				{
					var fovres = fov.ResolutionGuides.Where(r => r.ZoneType == ResolutionGuideZoneType.NoReference).FirstOrDefault();
					if (startRes != null)
						revGuides.Remove(fovres);
				}

			}
			catch (Exception ex)
			{
				ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
				log.Error("ModifyResolutionGuides : " + ex.Message);
			}
		}

		private static void ApplyFilledRegionTypes(Document doc, List<FilledRegionType> existingFilledRegions, Patterns customPattern, Patterns userPattern, List<ResolutionGuide> resolutionGuides)
		{
			try
			{
				foreach (var rev in resolutionGuides)
				{
					try
					{
						// User-defined and behind-window zones take the user pattern; all other
						// zones take the custom pattern. If one guide fails, its type is left as
						// it was and the loop goes on.
						if (rev.ZoneType == ResolutionGuideZoneType.UserDefined || rev.ZoneType == ResolutionGuideZoneType.BehindWindow)
							rev.FilledRegionType = GetFilledRegionType(userPattern, doc, existingFilledRegions, rev.FilledRegionTypeName, rev.FilledRegionTypeColor, true);
						else
							rev.FilledRegionType = GetFilledRegionType(customPattern, doc, existingFilledRegions, rev.FilledRegionTypeName, rev.FilledRegionTypeColor, true);
					}
					catch (Exception ex)
					{
						ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
						log.Error("ResetFilledRegionTypes : " + ex.Message);
					}

				}

			}
			catch (Exception ex)
			{
				ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
				log.Error("ResetFilledRegionTypes : " + ex.Message);
			}
		}

#endif
		#endregion

		public static void SetFarClip(View3D view3D, double distance)
		{
			//https://adndevblog.typepad.com/aec/2012/05/setting-farclip-via-revit-api-viewfarclip.html

			try
			{
				Parameter pSetting = view3D.get_Parameter(BuiltInParameter.VIEWER_BOUND_ACTIVE);
				Parameter pBound = view3D.get_Parameter(BuiltInParameter.VIEWER_BOUND_OFFSET_FAR);

				// If either far-clip parameter is missing, the view is left untouched.
				if (pSetting == null || pBound == null) return;

				// Settings are reloaded on every call so the latest choice for cutting the field
				// of view in 3D applies.
				RenraBex.Settings.Load();
				var cutFovin3D = RenraBex.Settings.CutFOVin3dView;

				if (cutFovin3D)
				{
					//Set on flag for far clip and set the far clip far distance. 
					pSetting.Set(1);
					// The distance is in Revit internal units (feet).
					pBound.Set(distance);
				}
				else
				{
					//Set off flag for far clip
					pSetting.Set(0);
				}
			}
			catch (Exception ex)
			{ }
		}

		public static void SetGraphicStyle(View3D view3D, DisplayStyle style)
		{
			Parameter pGraphicStyle = view3D.get_Parameter(BuiltInParameter.MODEL_GRAPHICS_STYLE);
			// The parameter holds an integer, so the display style enum is cast.
			pGraphicStyle.Set((int)style);

		}

		public static BoundingBoxXYZ CreateCropBox(View3D view3D, double fovWidth, double fovHeight, double fovDistance, double fovResolutionGuideDistance, bool corridorFormat)
		{
			// Both extents are the field-of-view ratio divided by ten; for example, a width of 8
			// at a distance of 4 gives 0.2. A fovDistance of zero yields infinity or NaN here.
			double h_angle = (fovWidth / fovDistance) / 10;
			double v_angle = (fovHeight / fovDistance) / 10;
			XYZ origin;
			XYZ min, max;
			// The current crop transform is reused, so the new box stays in the view's own
			// coordinates and only its extent changes.
			Transform trans = view3D.CropBox.Transform;

			origin = new XYZ((view3D.CropBox.Max.X + view3D.CropBox.Min.X) / 2, (view3D.CropBox.Max.Y + view3D.CropBox.Min.Y) / 2, (view3D.CropBox.Max.Z + view3D.CropBox.Min.Z) / 2);
			// The box is centred on the middle of the current crop, and its depth runs from 1 to
			// the resolution guide distance.
			min = new XYZ(origin.X - h_angle / 2, origin.Y - v_angle / 2, 1);
			max = new XYZ(origin.X + h_angle / 2, origin.Y + v_angle / 2, fovResolutionGuideDistance);

			if (corridorFormat)
			{
				// In corridor format the horizontal and vertical extents swap axes, so the box is
				// taller than it is wide.
				min = new XYZ(origin.X - v_angle / 2, origin.Y - h_angle / 2, 1);
				max = new XYZ(origin.X + v_angle / 2, origin.Y + h_angle / 2, fovResolutionGuideDistance);
			}

			BoundingBoxXYZ cropBoxXYZ = new BoundingBoxXYZ()
			{
				Transform = trans,
				Min = min,
				Max = max
			};


			return cropBoxXYZ;

		}

		public static void SetActiveView(UIDocument uiDocument, View3D view3D)
		{
			// A null view leaves the active view unchanged.
			if (view3D != null)
				uiDocument.ActiveView = view3D;
		}

		public static void SetViewSize(UIDocument doc, View3D view3D, double new_width)
		{


			BoundingBoxXYZ boundingBox = view3D.CropBox;
			BoundingBoxXYZ newBox;
			Line widLine = Line.CreateBound(boundingBox.Transform.OfPoint(new XYZ(boundingBox.Min.X, boundingBox.Max.Y, boundingBox.Max.Z)),
			boundingBox.Transform.OfPoint(new XYZ(boundingBox.Max.X, boundingBox.Max.Y, boundingBox.Max.Z)));

			Line hgtLine = Line.CreateBound(boundingBox.Transform.OfPoint(new XYZ(boundingBox.Max.X, boundingBox.Max.Y, boundingBox.Max.Z)),
			boundingBox.Transform.OfPoint(new XYZ(boundingBox.Max.X, boundingBox.Min.Y, boundingBox.Max.Z)));

			// Revit stores lengths in feet, so the crop width is turned into millimetres and
			// new_width is taken as millimetres; for example, a 2 ft crop is 609.6 mm, and a
			// new_width of 300 gives a scale of about 0.492.
			double width = widLine.Length * 12 * 25.4;
			double scale = new_width / width;
			// The height keeps the same ratio as the width, so the crop box keeps its aspect.
			double height = hgtLine.Length * scale;

			newBox = new BoundingBoxXYZ();
			newBox.Min = new XYZ(boundingBox.Min.X, boundingBox.Min.Y, boundingBox.Min.Z);
			newBox.Max = new XYZ(boundingBox.Min.X + new_width * 0.187420760140478 / 12.0 / 25.4, boundingBox.Min.Y + height * 0.187420760140478, boundingBox.Max.Z);


			view3D.CropBox = newBox;


		}

		public static void SetViewSizeOld(UIDocument doc, View3D view3D, double new_width)
		{
		}

        public static Line SetLength(this Line ln, double length)
        {
            XYZ start = ln.GetEndPoint(0);
            XYZ end = ln.GetEndPoint(1);
            XYZ direction = ln.Direction.Normalize();
            // Only the start point and the direction are kept. With a unit direction the line
            // parameter equals distance, so bounding it at 0 and length gives a segment of exactly
            // that length.
            Line line = Line.CreateUnbound(start, direction);
            line.MakeBound(0, length);
            return line;
        }

        public static Result MissingParameter(string ParameterName)
        {
            // This shows a modal message and returns Failed so a command can return it directly.
            MessageBox.Show($"There does not seem to be a {ParameterName} associated this device.");
            return Result.Failed;
        }

        public static List<Element> GetSelectedElementsNoPick(UIDocument uiDocument, String FilterOnName)
		{
			try
			{
				Autodesk.Revit.UI.Selection.Selection uiSelection = uiDocument.Selection;
				var pickIds = uiDocument.Selection.GetElementIds();

				// Only the current selection is used; this never prompts. An empty selection, no
				// name match or any error gives an empty list. The name match is case-sensitive.
				if (pickIds.Count > 0)
				{
					var eles = pickIds.Where(p => { Element e = uiDocument.Document.GetElement(p); return e.Name.Contains(FilterOnName); }).Select(p => { return uiDocument.Document.GetElement(p); }).ToList();

					if (eles.Count > 0)
						return eles;
				}

				return new List<Element>();
			}
			catch
			{
				return new List<Element>();
			}
		}

		public static List<Element> GetSelectedPridaDorNoPick(UIDocument uiDocument)
		{
			try
			{
				Autodesk.Revit.UI.Selection.Selection uiSelection = uiDocument.Selection;
				var pickIds = uiDocument.Selection.GetElementIds();

				if (pickIds.Count > 0)
				{
					var eles = pickIds.Where(p => { Element e = uiDocument.Document.GetElement(p); return AxisCamera.IsZenneRia(e as FamilyInstance); }).Select(p => { return uiDocument.Document.GetElement(p); }).ToList();

					if (eles.Count > 0)
						return eles;
				}

				return new List<Element>();
			}
			catch
			{
				return new List<Element>();
			}
		}

		public static List<Element> GetAllPridaDor(UIDocument uiDocument)
		{
			try
			{
				// Cameras are recognised by this text in the element name within the two device
				// categories.
				String FilterOnName = "Placeholder";

				var categories = new List<BuiltInCategory>();
				categories.Add(BuiltInCategory.OST_SecurityDevices);
				categories.Add(BuiltInCategory.OST_ElectricalEquipment);

				var elements = uiDocument.Document.GetElements(categories, true);
				var cameras = elements.Where(p => { return p.Name.Contains(FilterOnName); }).ToList();
				return cameras;
			}
			catch
			{
				return new List<Element>();
			}
		}

		public static List<Element> GetAllPridaDor(UIDocument uiDocument, Autodesk.Revit.DB.View view)
		{
			try
			{
				String FilterOnName = "Placeholder";

				var categories = new List<BuiltInCategory>();
				categories.Add(BuiltInCategory.OST_SecurityDevices);
				categories.Add(BuiltInCategory.OST_ElectricalEquipment);

				// Same as the overload above, but limited to elements of the given view.
				var elements = uiDocument.Document.GetElements(view, categories, true);
				var cameras = elements.Where(p => { return p.Name.Contains(FilterOnName); }).ToList();
				return cameras;
			}
			catch
			{
				return new List<Element>();
			}
		}

		public static List<Element> GetSelectedElements(UIDocument uiDocument, String FilterOnName, string description)
		{
			try
			{
				Autodesk.Revit.UI.Selection.Selection uiSelection = uiDocument.Selection;
				var pickIds = uiDocument.Selection.GetElementIds();

				if (pickIds.Count > 0)
				{
					// When something is selected but nothing matches, an empty list is returned
					// without prompting.
					var eles = pickIds.Where(p => { Element e = uiDocument.Document.GetElement(p); return e.Name.Contains(FilterOnName); }).Select(p => { return uiDocument.Document.GetElement(p); }).ToList();

					if (eles.Count > 0)
						return eles;
				}
				else
				{
					// Cancelling the pick throws; the catch below turns that into an empty list.
					Reference pickedReference = uiSelection.PickObject(ObjectType.Element, $"Select {description}?");

					Element pickedElement = uiDocument.Document.GetElement(pickedReference.ElementId);
					if (pickedElement.Name.Contains(FilterOnName))
					{
						var selection = new List<Element>();
						selection.Add(pickedElement);
						return selection;
					}
				}

				return new List<Element>();

			}
			catch
			{
				return new List<Element>();
			}
		}

		public static List<Element> GetSelectedPridaDor(UIDocument uiDocument, List<ElementId> elementIDs, string description)
		{
			try
			{
				Autodesk.Revit.UI.Selection.Selection uiSelection = uiDocument.Selection;

				// The ids passed in are used in place of the current selection; the pick prompt
				// appears only when that list is empty.
				if (elementIDs.Count > 0)
				{
					// Elements that are not family instances are passed on as null.
					var eles = elementIDs.Where(p => { Element e = uiDocument.Document.GetElement(p); return AxisCamera.IsZenneRia(e as FamilyInstance); }).Select(p => { return uiDocument.Document.GetElement(p); }).ToList();

					if (eles.Count > 0)
						return eles;
				}
				else
				{
					Reference pickedReference = uiSelection.PickObject(ObjectType.Element, $"Select {description}?");

					Element pickedElement = uiDocument.Document.GetElement(pickedReference.ElementId);
					if (AxisCamera.IsZenneRia(pickedElement as FamilyInstance))
					{
						var selection = new List<Element>();
						selection.Add(pickedElement);
						return selection;
					}
				}

				return new List<Element>();

			}
			catch
			{
				return new List<Element>();
			}
		}

		public static List<Element> GetSelectedPridaDor(UIDocument uiDocument, string description)
		{
			try
			{
				Autodesk.Revit.UI.Selection.Selection uiSelection = uiDocument.Selection;
				var pickIds = uiDocument.Selection.GetElementIds();

				if (pickIds.Count > 0)
				{
					var eles = pickIds.Where(p => { Element e = uiDocument.Document.GetElement(p); return AxisCamera.IsZenneRia(e as FamilyInstance); }).Select(p => { return uiDocument.Document.GetElement(p); }).ToList();

					if (eles.Count > 0)
						return eles;
				}
				else
				{
					Reference pickedReference = uiSelection.PickObject(ObjectType.Element, $"Select {description}?");

					Element pickedElement = uiDocument.Document.GetElement(pickedReference.ElementId);
					if (AxisCamera.IsZenneRia(pickedElement as FamilyInstance))
					{
						var selection = new List<Element>();
						selection.Add(pickedElement);
						return selection;
					}
				}

				return new List<Element>();

			}
			catch
			{
				return new List<Element>();
			}
		}

		public static List<Element> GetElements(UIDocument uiDocument, String FilterOnName)
		{
			try
			{
				var categories = new List<BuiltInCategory>();
				categories.Add(BuiltInCategory.OST_SecurityDevices);
				categories.Add(BuiltInCategory.OST_ElectricalEquipment);

				var elements = uiDocument.Document.GetElements(categories, true).Where(p => { return p.Name.Contains(FilterOnName); }).ToList();
				return elements;
			}
			catch
			{
				return new List<Element>();
			}
		}

		public static List<View3D> Get3DViews(Document document)
		{
			try
			{
				return new FilteredElementCollector(document).OfClass(typeof(View3D)).Cast<View3D>().ToList();
			}
			catch
			{
				return new List<View3D>();
			}
		}

		#endregion
	}

}
