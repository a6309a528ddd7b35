/*
 * Helpers for a Revit add-in that find camera elements, list and map parameter names, link 3D
 * views to camera instances through extensible-storage entities, and build onscreen view names.
 * The view lookups each scan every View3D in the document, read that view's entity for the given
 * schema, and match the stored camera element id and FOV id against the camera's FamilyInstance.
 * SetCameraPin ties these together in one transaction. It gets or creates the schema, gathers each
 * valid camera's linked views through GetViewFromSchema, then pins and locks or unpins and unlocks
 * them. ValidateViewName instead works inside a transaction the caller has already started, and
 * rolls it back before rethrowing on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using log4net;
using DevExpress.XtraEditors;
using PelteDex.Classes.RevitExtensions;
using CalviRix.Class.Enums;
using CalviRix.Class.Extensions;

namespace PelteDex.PridaDor.Functions
{
	public static partial class HelperFunctions
	{
		/// <summary>
		/// Only the literal "Placeholder" is resolved; any other ID is returned unchanged. If no
		/// keyword is found in the symbol name, the result stays "Placeholder".
		/// </summary>
		public static string GetResolvedPlacementID(string placementID, FamilySymbol familySymbol)
		{
			if ("Placeholder" == placementID)
			{
				var symbolName = familySymbol.Name;
				// The lowercased symbol name is tested against the keywords in this fixed order,
				// so the first match wins. A symbol named "Wall Corner Mount" resolves to "Wall",
				// not "Corner".
				if (symbolName.ToLower().Contains("wall"))
					placementID = "Wall";
				else if (symbolName.ToLower().Contains("ceiling"))
					placementID = "Ceiling";
				else if (symbolName.ToLower().Contains("hip"))
					placementID = "Hip";
				else if (symbolName.ToLower().Contains("ridge"))
					placementID = "Ridge";
				else if (symbolName.ToLower().Contains("slope"))
					placementID = "Slope";
				else if (symbolName.ToLower().Contains("yoke"))
					placementID = "Yoke";
				else if (symbolName.ToLower().Contains("valley"))
					placementID = "Valley";
				else if (symbolName.ToLower().Contains("corner"))
					placementID = "Corner";
				else
					placementID = "Placeholder";
			}

			return placementID;
		}

		/// <summary>
		/// Returns the instance (non-type) elements in the Cameras category. Any exception from the
		/// collector gives an empty list instead of propagating.
		/// </summary>
		public static List<Element> GetCameras(Document document)
		{
			try
			{
				var builtInCategories = new List<BuiltInCategory>
				{
					BuiltInCategory.OST_Cameras
				};
				ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_Cameras);
				FilteredElementCollector collector = new FilteredElementCollector(document);
				return collector.WhereElementIsNotElementType().WherePasses(filter).ToElements().ToList();
			}
			catch
			{
				return new List<Element>();
			}
		}
		/// <summary>
		/// Each id is resolved with doc.GetElement twice: once to test the name with a
		/// case-sensitive substring match, and once to project the element. The result keeps the
		/// input order, and an empty id list gives an empty result.
		/// </summary>
		public static List<Element> GetCamera(Document doc, List<ElementId> elements, string FilterOnName, string description)
		{
			List<Element> result = new List<Element>();
			if (elements.Count > 0)
			{
				result = elements.Where(a => doc.GetElement(a).Name.Contains(FilterOnName)).Select(b => doc.GetElement(b)).ToList();
			};
			return result;
		}
		/// <summary>
		/// Keeps the elements whose ids do not resolve to a FamilyType, in the order of the input
		/// ids. An empty id list gives an empty result.
		/// </summary>
		public static List<Element> GetAxisCamera(Document doc, List<ElementId> elements, string description)
		{
			List<Element> result = new List<Element>();
			if (elements.Count > 0)
			{
				result = elements.Where(a => !(doc.GetElement(a) is FamilyType))
                    .Select(b => doc.GetElement(b)).ToList();
			};
			return result;
		}
		/// <summary>
		/// True exactly when the map holds a parameter under this name.
		/// </summary>
		public static bool CheckForParameter(string ParameterName, ParameterMap ParameterMap)
		{
			if (ParameterMap.Contains(ParameterName))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Fixed list of camera, project, FOV and FOV CAP parameter names. Each entry is a literal
		/// parameter name kept verbatim, including whether it uses " _ " or "_" as a separator and
		/// any inner spacing.
		/// </summary>
		public static List<string> GetKnownParameters()
		{
			return new List<string>
			{
				  "Camera _ Project ID"
				, "FOV _ Display View"
				, "Camera _ Family ID"
				, "Camera _ ID"
				, "Camera _ Make"
				, "Camera _ Product ID"
				, "Project _ Client"
				, "Camera _ Revision Date"
				, "Camera _ Height"
				, "Camera _ Mounting Height"
				, "Project _ Client Contact"
				, "Camera _ Name"
				, "Project _ Address"
				, "Camera _ Mounting"
				, "Camera _ Car"
				, "Camera _ Movement"
				, "Camera _ Part Name"
				, "FOV _ Display Onscreen Label"
				, "FOV_Description"
				, "FOV_Azimuth"
				, "FOV_Tilt"
				, "FOV_Distance"
				, "FOV_Horizontal View Angle_H With Border"
				, "FOV_Vertical View Angle_H With Border"
				, "FOV_Resolution Density"
				, "FOV_Min Scope Distance"
				, "FOV_Scope Length"
				, "FOV_Scope Height"
				, "FOV_Scope Width"
				, "FOV_Rotation"
				, "FOV_Display Distance"
				, "FOV_Set Focal Length"
				, "FOV_Focal Distance"
				, "FOV_Verify Focal Distance"
				, "FOV_Verify Distance"
				, "FOV_Set Aspect Ratio"
				, "FOV_Verify Aspect Ratio"
				, "FOV_Scope Area"
				, "FOV_Set Forward Pole Length"
				, "FOV_Required CCD/CMOS diagonal dimension"
				, "FOV_Lens Percentage of Coverage"
				, "FOV_Camera Height"
				, "FOV_Model View Field"
				, "FOV_Model View Orientation"
				, "FOV_Model View Height"
				, "FOV_Model View Tilt"
				, "FOV_Model View Zoom"
				, "FOV_Meets Area of Coverage"
				, "FOV_Numerical Cap"
				, "FOV_Demand"
				, "FOV_Horizontal View Angle_H"
				, "FOV_Vertical View Angle_H"
				, "FOV_Scope Horizontal Distance"
				, "FOV_Scope Vertical Distance"
				, "FOV CAP: IP Impact Rating"
				, "FOV CAP: Minimum Display Area @ 6\'-0\""
				, "FOV CAP: Equal to or Greater Than"
				, "FOV CAP: Minimum CCD/CMOS Diagonal Dimension"
				, "FOV CAP: Required Viewing Angle"
				, "FOV CAP: Minimum Onscreen Display @ Near"
				, "FOV CAP: Minimum Onscreen Display    @ Far"
				, "FOV CAP: Level Tangent @ Near"
				, "FOV CAP: Area @ Upper"
				, "FOV CAP: Area @ Lower"
				, "FOV CAP: Minimum Resolution Density of"
				, "FOV CAP: Minimum Forward Pole Length"
				, "FOV CAP: Required CCD/CMOS Dimension"
				, "FOV CAP: Calculated Min. CCD/CMOS Diagonal Dimension"
				, "FOV CAP: Max Tilt"
				, "FOV CAP: Maximum Forward Pole Length"
				, "FOV CAP: Minimum Rod Length"
				, "FOV CAP: Set Height of Camera"
				, "FOV CAP: Forward Pole Required Mounting Height"
				, "FOV CAP: Forward Pole Length"
				, "FOV CAP: Calculated Resolution Density"
				, "FOV CAP: Meets Resolution Density"
				, "FOV CAP: Level Tangent"
				, "FOV_Applied to Model"
				, "FOV_Set Resolution Density"
				, "FOV_Meets Resolution Density"
				, "FOV_Description Does not Match Revision"
				, "EditedOn"
				, "EditedBy"
				, "FOV_Auto Update View Name"
			};
		}
		/// <summary>
		/// Pairs of (Item1, Item2) parameter names. Several Item1 names share one Item2. For
		/// example, all five "FOV _ Model View ..." names pair with "FOV_Model View Field", so
		/// looking up by Item2 does not give a single Item1.
		/// </summary>
		public static List<Tuple<string, string>> GetUpdatedParameterNames()
		{
			return new List<Tuple<string, string>>
			{
				new Tuple<string, string>("FOV _ Rotation", "Camera _ Azimuth"),
				new Tuple<string, string>("FOV_Azimuth", "Camera _ Azimuth"),
				new Tuple<string, string>("FOV CAP: Equal to or Greater Than", "FOV CAP: Calculated Min. CCD/CMOS Diagonal Dimension"),
				new Tuple<string, string>("FOV_Set Focal Length", "FOV_Min Scope Distance"),
				new Tuple<string, string>("FOV _ Set Forward Pole Length", "FOV_Set Forward Pole Length"),
				new Tuple<string, string>("FOV_Verify Aspect Ratio", "FOV_Set Aspect Ratio"),
				new Tuple<string, string>("FOV_Scope Width", "FOV_Set Aspect Ratio"),
				new Tuple<string, string>("FOV CAP: Level Tangent @ Near", "FOV CAP: Level Tangent"),
				new Tuple<string, string>("FOV CAP: Level Tangent @ Far", "FOV CAP: Level Tangent"),
				new Tuple<string, string>("FOV _ Model View Field", "FOV_Model View Field"),
				new Tuple<string, string>("FOV _ Model View Orientation", "FOV_Model View Field"),
				new Tuple<string, string>("FOV _ Model View Height", "FOV_Model View Field"),
				new Tuple<string, string>("FOV _ Model View Tilt", "FOV_Model View Field"),
				new Tuple<string, string>("FOV _ Model View Zoom", "FOV_Model View Field")
			};
		}
		/// <summary>
		/// Returns true when the auto-update shared parameter is already bound to Security Devices,
		/// or after it has been created. Any exception during the check or the creation returns
		/// false.
		/// </summary>
		public static bool TryAddParameterAutoUpdateViewName(Document doc)
		{
			try
			{
				var paramExists = doc.AlreadyAddedSharedParameter(STR_AutoUpdate3dViewParameterName, BuiltInCategory.OST_SecurityDevices);
				if ( !paramExists)
				{
					// The shared-parameter file is read, or created when absent, so that the
					// definition can be placed in a "Data" group.
					var sharedParameters = doc.Application.AccessOrCreateSharedParameterFile(true);
					var bindingMap = doc.ParameterBindings;
					// The group indexer yields null when no group of that name exists, which
					// triggers creating it.
					var paramGroup = sharedParameters.Groups["Data"];
					if (paramGroup == null)
					{
						paramGroup = sharedParameters.Groups.Create("Data");
					}
					var category_set = doc.Application.Create.NewCategorySet();
					var category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_SecurityDevices);
					category_set.Insert(category);
					var instanceBinding = doc.Application.Create.NewInstanceBinding(category_set);
					doc.CreateSharedParameter(paramGroup, SharedParameters.BrasaTec);
				}
				return true;
			}
			catch (Exception)
			{

			}

			return false;
		}
		/// <summary>
		/// Reads the auto-update parameter on the camera's family instance as an integer, and any
		/// positive value counts as on. A null camera, a missing instance or parameter, or any
		/// exception gives false.
		/// </summary>
		public static bool GetIfAutoUpdateViewName(AxisCamera cam)
		{
			try {
				var paramAutoUpdate = cam?.FamilyInstance?.LookupParameter(STR_AutoUpdate3dViewParameterName);
				if (paramAutoUpdate != null)
				{
					var autoUpdate = paramAutoUpdate.AsInteger();
					if (autoUpdate > 0)
					{
						return true;
					}
				}
			}
			catch (Exception){}
			return false;

		}
		/// <summary>
		/// Returns the id of the first 3D view whose schema entity stores this camera's instance id
		/// and exactly this FOV id, or null when no view matches.
		/// </summary>
		public static ElementId GetViewName(Document doc, AxisCamera cam, Schema schema, string fovIDName)
		{
			string fovID;
			Entity entity;

			List<ElementId> viewIds = new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElementIds().ToList();
			foreach (var viewId in viewIds)
			{
				var view = doc.GetElement(viewId) as View3D;
				if (view == null) { continue; }
				entity = view.GetEntity(schema);
				// A view that holds no data for this schema yields an invalid entity and is
				// skipped.
				if (entity != null && entity.IsValid())
				{
					var viewCameraID = entity.Get<ElementId>(cameraSchemaElementId);
					// Entities storing the invalid element id are not linked to any camera, so
					// they are passed over.
					if (viewCameraID != null && viewCameraID.IntegerValue != ElementId.InvalidElementId.IntegerValue)
					{
						fovID = entity.Get<string>(cameraSchemaFOVID);
						if (fovID != null)
						{
							if (cam.FamilyInstance.Id == viewCameraID && fovID == fovIDName)
							{
								return viewId;
							}
						}
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Scans all 3D views once. An unlinked view whose name equals viewName is deleted and that
		/// name is returned, which frees the name for a new view. Views linked to this camera are
		/// matched on camera id. Any failure while reading or deleting is logged, the caller's
		/// transaction is rolled back, and the exception is rethrown.
		/// </summary>
		public static string ValidateViewName(Document doc, Transaction trans, string viewName, AxisCamera cam, Schema schema, string fovIDName)
		{
			View3D view = null;
			string fovID;
			ElementId viewCameraID;
			Entity entity;
			string viewSchemaName = string.Empty;
			bool isExist = false;
			List<ElementId> viewIds = new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElementIds().ToList();
			foreach (var viewId in viewIds)
			{
				view = doc.GetElement(viewId) as View3D;
				if (view == null) { continue; }
				entity = view.GetEntity(schema);
				if (entity != null && entity.IsValid())
				{
					viewCameraID = entity.Get<ElementId>(cameraSchemaElementId);
					if (viewCameraID != null && viewCameraID.IntegerValue != ElementId.InvalidElementId.IntegerValue)
					{
						fovID = entity.Get<string>(cameraSchemaFOVID);
						if (fovID != null)
						{
							// When the camera has zero or one FOV, any stored FOV id matches. With
							// several FOVs, the stored FOV id must equal fovIDName. For example,
							// with two FOVs and fovIDName "B", a view storing "A" is skipped.
							if (cam.FamilyInstance.Id == viewCameraID && (cam != null && cam.FOV?.Count <= 1 || cam != null && cam.FOV?.Count > 1 && fovID == fovIDName))
							{
								try
								{
									viewSchemaName = view.Name;
									if (viewSchemaName != viewName)
									{
										isExist = false;
									}
								}
								catch (Exception ex)
								{
									var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
									logger.Error("Tried to create a new view but got an error with message: " + ex.Message);
									trans.RollBack();
									throw ex;
								}
							}
						}
					}
				}
				else
				{
					// Only views without a valid entity for this schema reach here, so the delete
					// affects only a view that no camera is linked to.
					if (view.Name == viewName)
					{
						try
						{
							// The delete runs in the caller's open transaction, and the return
							// ends the scan at once.
							doc.Delete(view.Id);
							return viewName;
						}
						catch (Exception ex)
						{
							var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
							logger.Error("Tried to create a new view but got an error with message: " + ex.Message);
							trans.RollBack();
							throw ex;
						}
					}
				}
			}
			return isExist ? viewSchemaName : viewName;
		}
		/// <summary>
		/// Uses the same matching as the document-based GetViewName but returns the View3D itself,
		/// or null when no view is linked to this camera and FOV id.
		/// </summary>
		public static View3D GetViewFromSchema(Document doc, AxisCamera cam, Schema schema, string fovIDName)
		{
			string fovID;
			ElementId viewCameraID;
			Entity entity;
			List<ElementId> viewIds = new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElementIds().ToList();
			foreach (var viewId in viewIds)
			{
				var view = doc.GetElement(viewId) as View3D;
				if (view == null) { continue; }
				entity = view.GetEntity(schema);
				if (entity != null && entity.IsValid())
				{
					viewCameraID = entity.Get<ElementId>(cameraSchemaElementId);
					if (viewCameraID != null && viewCameraID.IntegerValue != ElementId.InvalidElementId.IntegerValue)
					{
						fovID = entity.Get<string>(cameraSchemaFOVID);
						if (fovID != null)
						{
							if (cam.FamilyInstance.Id == viewCameraID && fovID == fovIDName)
							{
								return view;
							}
						}
					}
				}
			}
			return null;
		}
		/// <summary>
		/// The name's base is cameraName, or cam.ViewName when cameraName is null or empty. The FOV
		/// id is appended only when the camera has more than one FOV. For example, cameraName
		/// "Lobby" with two FOVs and fovIDName "2" gives "Lobby - Onscreen 2", and with one FOV
		/// gives "Lobby - Onscreen".
		/// </summary>
		public static string GetViewName(AxisCamera cam, int i, string cameraName, string fovIDName)
		{
			if (cam.FOV.Count() > 1)
			{
				if (string.IsNullOrEmpty(cameraName))
				{
					return $"{cam.ViewName} - Onscreen {fovIDName}";
				}
				else
				{
					return $"{cameraName} - Onscreen {fovIDName}";
				}
			}
			else
			{
				if (string.IsNullOrEmpty(cameraName))
				{
					return $"{cam.ViewName} - Onscreen";
				}
				else
				{
					return $"{cameraName} - Onscreen";
				}
			}
		}
		/// <summary>
		/// Every result starts with cam.ViewName. With several FOVs, cameraName is inserted before
		/// "Onscreen" and fovIDName is appended. With one FOV, cameraName is appended if given,
		/// otherwise fovIDName is appended if given. For example, ViewName "Cam1", one FOV and
		/// cameraName "Lobby" give "Cam1 - Onscreen Lobby".
		/// </summary>
		public static string GetViewNameOld(AxisCamera cam, int i, string cameraName, string fovIDName)
		{
			if (cam.FOV.Count() > 1)
			{
				if (string.IsNullOrEmpty(cameraName))
				{
					return $"{cam.ViewName} - Onscreen {fovIDName}";
				}
				else
				{
					return $"{cam.ViewName} - {cameraName} - Onscreen {fovIDName}";
				}
			}
			else
			{
				if (string.IsNullOrEmpty(cameraName))
				{
					if(!string.IsNullOrEmpty(fovIDName))
					{
						return $"{cam.ViewName} - Onscreen {fovIDName}";
					}
					return $"{cam.ViewName} - Onscreen";
				}
				else
				{
					return $"{cam.ViewName} - Onscreen {cameraName}";
				}
			}
		}
		/// <summary>
		/// The schema is output even on the early return, where it is null after the rollback.
		/// Cameras that fail validation are skipped. When parameter validation itself failed, the
		/// missing parameter names are shown in a message box first.
		/// </summary>
		public static void SetCameraPin(Document doc, bool bValue, string transactionName, List<Element> SelectedAXISCameras, out Schema schema)
		{
			List<View3D> views = new List<View3D>();
			Transaction trans = new Transaction(doc);
			try
			{
				trans.SetName(transactionName);
				trans.Start();
				schema = HelperFunctions.GetOrCreateSchema(new Guid(cameraViewGUID), doc);
				if (schema == null)
				{
					trans.RollBack();
					return;
				}
				foreach (Element cam in SelectedAXISCameras)
				{
					Int32 i = 0;
					// Runs before validation, so it also applies to cameras skipped just below.
					EnableShowFieldOfView(doc, cam, ref i);
					var axisCam = new AxisCamera(cam);
					if (!axisCam.Valid)
					{
						if (!axisCam.ParametersValidated)
						{
							XtraMessageBox.Show(string.Join(Environment.NewLine, axisCam.MissingParameters), $"Unable To Update: Missing Following Parameters For {axisCam.ModelName} - {axisCam.PartName}");
						}
						continue;

					}
					if (axisCam.FOV.Count != 0)
					{
						i = 1;
						foreach (var fov in axisCam.FOV)
						{
							string tempFovName = string.Empty;
							// The FOV's id parameter value selects the linked view; when the
							// parameter is absent, the empty string is used.
							var paramFOVName = fov.FamilyInstance.GetIDFOVParameter();
							if (paramFOVName != null)
							{
								tempFovName = paramFOVName.AsString();
							}
							
							// Each FOV that has a linked view adds that view, so a camera can
							// contribute several views.
							var view = GetViewFromSchema(doc, axisCam, schema, tempFovName);
							if (view != null)
							{
								views.Add(view);
							}

							i++;
						}
					}
				}

				var builtInCategories = new List<BuiltInCategory>
				{
					BuiltInCategory.OST_Cameras
				};

				ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_Cameras);
				FilteredElementCollector collector = new FilteredElementCollector(doc);
				// The camera elements are collected once, after all views are gathered, so each
				// view can be paired with a camera element by name.
				var items = collector.WhereElementIsNotElementType().WherePasses(filter).ToElements().ToList();
				foreach (var view in views)
				{
					view.Pinned = bValue;
					// Pinning also saves the view orientation and locks it, while unpinning
					// unlocks it, so the lock always follows bValue.
					if(bValue)
                    {
						view.SaveOrientationAndLock();
					}
					else
                    {
						view.Unlock();
					}
					// The first camera element whose name contains the view name (a case-sensitive
					// match) is given the same pinned state as the view.
					var boundingBox = items.FirstOrDefault(e => e.Name.Contains(view.Name));
					if(boundingBox != null)
                    {
						boundingBox.Pinned = bValue;
					}
				}
				// Commit is reached only when nothing above threw. The finally block still
				// disposes the transaction on both paths.
				trans.Commit();
			}
			finally
			{
				trans.HasEnded();
				trans.Dispose();
				trans = null;
			}
		}

	}
}
