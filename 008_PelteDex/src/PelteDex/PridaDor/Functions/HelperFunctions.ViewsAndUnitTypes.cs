/*
 * Helper routines for a Revit add-in that links 3D views to camera family instances and classifies
 * devices. GenerateView reuses or creates a perspective 3D view for a camera, tags it with an
 * extensible-storage entity holding the camera instance id and a field-of-view id, gives it a
 * unique name, and applies orientation, crop box and far clip from the FieldOfView.
 * GetOrCreateSchema supplies the schema for that entity and creates it inside a sub-transaction,
 * so callers need an open transaction. GetUnitTypeFromModel classifies a model string through
 * ordered prefix tests, and GetUnityTypeFromCategory maps category text. The remaining methods
 * toggle Generic Model subcategory visibility and turn on field-of-view display parameters.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using DevExpress.XtraEditors;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PelteDex.PridaDor.Functions
{

	public static partial class HelperFunctions
	{
		/// <summary>
		/// Returns false in two cases: the view is missing and createViewsifneeded is false, or the
		/// name check throws. Otherwise it returns true and lastView holds the configured view. The
		/// schema passed in must contain the two camera fields for the entity to be written.
		/// </summary>
		public static bool GenerateView(AxisCamera cam, string viewName, ElementId viewId, Document doc, FieldOfView fov, Transaction trans, View activeplanview, Schema schema, string fovIDName, out View3D lastView, bool createViewsifneeded )
		{
			View3D view = null;
			lastView = null;
			try
			{
				// When creation is not allowed, a missing viewId ends the call before any view is
				// made or renamed.
				if (!createViewsifneeded)
				{
					if (!DoesViewExists(doc, trans, viewId))
						return false;
				}
					   
				// The name from ValidateViewName replaces the requested one. An exception here or
				// in DoesViewExists is logged and turned into false.
				string tempViewName = ValidateViewName(doc, trans, viewName, cam, schema, fovIDName);
				viewName = tempViewName;
			}
			catch (Exception ex)
			{
				MethodBase m = MethodBase.GetCurrentMethod();
				log4net.LogManager
				  .GetLogger(m.DeclaringType)
				  .Error("generateCameraRepresentationView: " + ex.Message);
				return false;
			}

			view = null;
			// These are the 3D view family types. The new-view branch takes the first one, and
			// First() throws if the document has none.
			var collector = new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType));
			var viewTypes = collector.Select(x => new
			{
				element = x,
				viewFamilyType = x as ViewFamilyType
			})
				.Where(x => x.viewFamilyType.ViewFamily == ViewFamily.ThreeDimensional)
				.Select(x => x.viewFamilyType);

			FilteredElementCollector collectorViews = new FilteredElementCollector(doc);
			ElementCategoryFilter catFilter = new ElementCategoryFilter(BuiltInCategory.OST_Views);
			// This one list of all view instances serves two purposes: finding the existing view
			// by id and checking for name clashes further down.
			List<Element> ele = collectorViews.WhereElementIsNotElementType().WherePasses(catFilter).ToElements().ToList();
			Element el = ele.Where(x => x.Id == viewId).FirstOrDefault();

			bool isExistingView = true;

			// If the id is not found or is not a View3D, a new perspective view is created and
			// isExistingView is set to false, which forces the naming block to run.
			view = el as View3D;
			if (view == null)
			{
				isExistingView = false;
				view = View3D.CreatePerspective(doc, viewTypes.First().Id);
			}

			Field f = schema.GetField(cameraSchemaElementId);
			Field fFOVId = schema.GetField(cameraSchemaFOVID);

			// The entity is written only when both fields exist in the schema. Setting it replaces
			// any earlier entity of this schema on the view.
			if (f != null && fFOVId != null)
			{
				Entity e = new Entity(schema);
				e.Set<string>(fFOVId, fovIDName);
				e.Set<ElementId>(f, cam.FamilyInstance.Id);

				view.SetEntity(e);
			}

			if (view != null)
			{
				// Makes the camera instance's workset visible in the view.
				if (view.GetWorksetVisibility(cam.FamilyInstance.WorksetId) != WorksetVisibility.Visible)
					view.SetWorksetVisibility(cam.FamilyInstance.WorksetId, WorksetVisibility.Visible);

				// An existing view keeps its name unless GetIfAutoUpdateViewName returns true for
				// the camera.
				if (!isExistingView || GetIfAutoUpdateViewName(cam) == true)
				{
					if (!IsValidViewName(viewName))
						viewName = SanitizeViewName(viewName);
					string newViewName = viewName;
					// The clash test compares names exactly and ignores the view itself. Example:
					// if another view is already named "Cam" and the camera instance id is 1234,
					// the name becomes "Cam_1234".
					if (ele.Where(y => y.Name == newViewName && y.Id != view.Id).FirstOrDefault() != null)
					{
						newViewName = viewName + "_" + cam.FamilyInstance.Id.IntegerValue.ToString();
					}

					int x = 0;
					// If the name still clashes, the loop tries "Cam_1", "Cam_2", and so on. These
					// candidates are built from viewName, not from the id-suffixed name.
					while (ele.Where(y => y.Name == newViewName && y.Id != view.Id).FirstOrDefault() != null)
					{
						x++;
						newViewName = String.Format("{0}_{1}", viewName, x);
					}

					if (!IsValidViewName(newViewName))
					{
						// A sanitized name is applied only when it is non-empty; otherwise the
						// view keeps its current name.
						string sanitizedName = SanitizeViewName(newViewName);
						if (!string.IsNullOrEmpty(sanitizedName))
							view.Name = sanitizedName;
					}
					else
						view.Name = newViewName;
				}

				// A locked view is unlocked before its orientation changes and is locked again by
				// SaveOrientationAndLock below.
				bool isLocked = view.IsLocked;
				if (view.IsLocked)
					view.Unlock();

				view.SetOrientation(
					fov.ViewOrientation3D
				);

				double dis;

				// A zero horizontal angle falls back to the owning camera's MaxAngle.
				if (fov.FOVHorisontalAngle != 0)
					dis = fov.FOVHorisontalAngle;
				else
					dis = fov.Owner.MaxAngle;
				// The crop box comes from the FOV's width, height, distance, maximum
				// resolution-guide distance and corridor format. The far clip is then set at the
				// distance to the object.
				view.CropBox = CreateCropBox(view, fov.Width, fov.Height, fov.Distance, fov.ResolutionGuideDistanceMax, fov.CorridorFormat);

				SetFarClip(view, fov.DistanceToObject);

				if (isLocked)
					view.SaveOrientationAndLock();
				lastView = view;
			}
			return true;
		}


		/// <summary>
		/// Returns false for null or empty names and for any name containing one of : ? &lt; &gt; |
		/// { } [ ] \ / ;. For example, "Cam:1" is invalid.
		/// </summary>
		public static bool IsValidViewName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;

			return !System.Text.RegularExpressions.Regex.IsMatch(name, @"[:?<>|{}\[\]\\/;]");
		}

		/// <summary>
		/// Removes every forbidden character, so "Cam:1" becomes "Cam1". A name made only of these
		/// characters becomes an empty string.
		/// </summary>
		public static string SanitizeViewName(string name)
		{
			return System.Text.RegularExpressions.Regex.Replace(name, @"[:?<>|{}\[\]\\/;]", string.Empty);
		}

		/// <summary>
		/// Schema.Lookup searches schemas already known in the session. The schema is built only
		/// when none is found, and any failure while building it returns null.
		/// </summary>
		public static Schema GetOrCreateSchema(Guid schemaGuid, Document doc)
		{
			// Try to retrieve the schema
			Schema schema = Schema.Lookup(schemaGuid);
			if (schema == null)
			{
				try
				{
					// Create a new schema if not found
					using (SubTransaction sub = new SubTransaction(doc))
					{
						sub.Start();
						var schemaBuilder = new SchemaBuilder(schemaGuid);

						// Set access levels - here, setting to public for simplicity
						schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
						// If you opt for vendor-specific access, you should only call .SetVendorId(...) when setting the access level to Vendor. Otherwise, there will be an error.
						schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);

						// These two fields are the ones GenerateView looks up and fills on each
						// view.
						schemaBuilder.SetSchemaName(cameraSchemaName);

						// Add simple fields to the schema
						schemaBuilder.AddSimpleField(cameraSchemaElementId, typeof(ElementId)).SetDocumentation(cameraSchemaElementIdDocumentation);
						schemaBuilder.AddSimpleField(cameraSchemaFOVID, typeof(string)).SetDocumentation(cameraSchemaFOVIDDocumentation);

						// Commit and finalize the schema
						schema = schemaBuilder.Finish();
						sub.Commit();
					}
				}
				catch (Exception)
				{
					return null;
				}
			}

			return schema;
		}

		/// <summary>
		/// The order of checks decides the result. Null or empty gives Camera, then the
		/// fixed-prefix device checks run, then the "A1" checks that read Mark, and finally the
		/// default is Camera. Example: "A1610x" returns Speaker before the "A1" test is reached.
		/// "A1234" with a Mark containing "main" returns MainUnit, with "sensor" returns
		/// SensorUnit, and with neither returns Camera.
		/// </summary>
		public static UnitType GetUnitTypeFromModel(string model, FamilySymbol symbol)
		{
			if (string.IsNullOrEmpty(model))
				return UnitType.Camera;
			if (IsSpeakerModel(model))
				return UnitType.Speaker;
			if (IsRadarDetectorModel(model))
				return UnitType.RadarDetector;
			if (IsAlerterModel(model))
				return UnitType.Alerter;

			if (IsPeopleCounterModel(model))
				return UnitType.PeopleCounter;

			if (IsVideoEncoderModel(model))
				return UnitType.VideoEncodeer;

			if (IsVideoDecoderModel(model))
				return UnitType.VideoDecoder;

			if (IsDoorControllerModel(model))
				return UnitType.DoorController;

			if (IsNetworkIORelayModel(model))
				return UnitType.NetworkIORelay;


			if (IsMainUnitModel(model, symbol))
				return UnitType.MainUnit;

			if (IsSensorUnitModel(model, symbol))
				return UnitType.SensorUnit;

			return UnitType.Camera;
		}

		/// <summary>
		/// A case-insensitive "A1" prefix is required, plus a Mark parameter on the symbol whose
		/// text contains "main" in any case. A null symbol or a missing Mark gives false.
		/// </summary>
		internal static bool IsMainUnitModel(string model, FamilySymbol symbol)
		{
			if (symbol == null)
				return false;
			string[] mainUnitPrefixes = { "A1" };
			foreach (string item in mainUnitPrefixes)
			{
				if (model != null)
				{
					if (model.ToLower().StartsWith(item.ToLower()))
					{
						// AsString can return null for an empty Mark, which is treated as empty text.
						if(symbol.LookupParameter("Mark") is Parameter mark)
						{
							if((mark.AsString() ?? string.Empty).ToLower().Contains("main"))
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same test as IsMainUnitModel but for "sensor". A Mark containing both words is caught
		/// first by the main-unit check.
		/// </summary>
		internal static bool IsSensorUnitModel(string model, FamilySymbol symbol)
		{
			if (symbol == null)
				return false;
			string[] mainUnitPrefixes = { "A1" };
			foreach (string item in mainUnitPrefixes)
			{
				if (model != null)
				{
					if (model.ToLower().StartsWith(item.ToLower()))
					{
						Parameter mark = symbol.LookupParameter("Mark");
						if (mark != null && (mark.AsString() ?? string.Empty).ToLower().Contains("sensor"))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Each Is…Model check below returns true when the model starts with one of its listed
		/// prefixes, ignoring case. A null model gives false.
		/// </summary>
		internal static bool IsSpeakerModel(string model)
		{
			string[] speakerPrefixes = { "A1610" };
			foreach (string item in speakerPrefixes)
			{
				if (model != null)
				{
					if (model.ToLower().StartsWith(item.ToLower()))
					{
						return true;
					}
				}
			}
			return false;
		}

		internal static bool IsRadarDetectorModel(string model)
		{
			string[] radarPrefixes = { "D2110" };
			foreach (string item in radarPrefixes)
			{
				if (model != null)
				{
					if (model.ToLower().StartsWith(item.ToLower()))
					{
						return true;
					}
				}
			}
			return false;
		}

		internal static bool IsAlerterModel(string model)
		{
			string[] alerterPrefixes = { "D3110" };
			foreach (string item in alerterPrefixes)
			{
				if (model != null)
				{
					if (model.ToLower().StartsWith(item.ToLower()))
					{
						return true;
					}
				}
			}
			return false;
		}

		internal static bool IsPeopleCounterModel(string model)
		{
			string[] count = { "D5020" };
			foreach (string item in count)
			{
				if (model != null)
				{
					if (model.ToLower().StartsWith(item.ToLower()))
					{
						return true;
					}
				}
			}
			return false;
		}


		internal static bool IsVideoEncoderModel(string model)
		{
			// Any of these six prefixes counts as a video encoder.
			string[] pstPrefixes = { "P1449", "P1450", "P7304", "P7216", "P7214", "P7224" };
			foreach (string item in pstPrefixes)
			{
				if (model != null)
				{
					if (model.ToLower().StartsWith(item.ToLower()))
					{
						return true;
					}
				}
			}
			return false;
		}

		internal static bool IsVideoDecoderModel(string model)
		{
			string[] decoders = { "D1110", "D1109" };
			foreach (string item in decoders)
			{
				if (model != null)
				{
					if (model.ToLower().StartsWith(item.ToLower()))
					{
						return true;
					}
				}
			}
			return false;
		}

		internal static bool IsDoorControllerModel(string model)
		{
			string[] controllers = { "A9188" };
			foreach (string item in controllers)
			{
				if (model != null)
				{
					if (model.ToLower().StartsWith(item.ToLower()))
					{
						return true;
					}
				}
			}
			return false;
		}

		internal static bool IsNetworkIORelayModel(string model)
		{
			string[] ioRelays = { "A9210" };
			foreach (string item in ioRelays)
			{
				if (model != null)
				{
					if (model.ToLower().StartsWith(item.ToLower()))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Matching is case-insensitive against these exact spellings, for example
		/// "networkioreleay" and "videoencodeer". Text that matches none of them returns Camera,
		/// and a null category throws at ToLower.
		/// </summary>
		public static UnitType GetUnityTypeFromCategory(string category)
		{
			switch (category.ToLower())
			{
				case "camera":
					{
						return UnitType.Camera;
					}
				case "cardreaders":
					{
						return UnitType.CardReader;
					}
				case "doorcontroller":
					{
						return UnitType.DoorController;
					}
				case "mainunit":
					{
						return UnitType.MainUnit;
					}
				case "networkioreleay":
					{
						return UnitType.NetworkIORelay;
					}
				case "peoplecounter":
					{
						return UnitType.PeopleCounter;
					}
				case "radardetector":
					{
						return UnitType.RadarDetector;
					}
				case "alerter":
					{
						return UnitType.Alerter;
					}
				case "sensorunit":
					{
						return UnitType.SensorUnit;
					}
				case "speaker":
					{
						return UnitType.Speaker;
					}
				case "videodecoder":
					{
						return UnitType.VideoDecoder;
					}
				case "videoencodeer":
					{
						return UnitType.VideoEncodeer;
					}
				case "networkreaders":
					{
						return UnitType.NetworkReaders;
					}
			}
			return UnitType.Camera;
		}

		public static void HideViewVisibilitySubCategories(View view)
		{
			// Hides every Generic Model subcategory whose name starts with "Drones" or "Cameras".
			// The prefix test is case-sensitive.
			string[] subCategoriesToHide = new string[] { "Drones", "Cameras" };

			Category mc = view.Document.Settings.Categories.get_Item(BuiltInCategory.OST_GenericModel);

			HideSubCategoriesOf(view, subCategoriesToHide, mc);
		}


		/// <summary>
		/// Reverses HideViewVisibilitySubCategories by un-hiding the same subcategories.
		/// </summary>
		public static void ShowViewVisibilitySubCategories(View view)
		{
			string[] subCategoriesToHide = new string[] { "Drones", "Cameras", };

			Category mc = view.Document.Settings.Categories.get_Item(BuiltInCategory.OST_GenericModel);

			ShowSubCategoriesOf(view, subCategoriesToHide, mc);
		}

		private static void HideSubCategoriesOf(View view, string[] subCategoriesToHide, Category mc)
		{
			foreach (Category item in mc.SubCategories)
			{
				foreach (string subCategoryName in subCategoriesToHide)
				{
					if (item.Name.StartsWith(subCategoryName))
					{
						// Exceptions from SetCategoryHidden are swallowed so the remaining
						// subcategories are still processed.
						try
						{
							view.SetCategoryHidden(item.Id, true);
						}
						catch
						{

						}
					}
				}
			}
		}

		private static void ShowSubCategoriesOf(View view, string[] subCategoriesToHide, Category mc)
		{
			foreach (Category item in mc.SubCategories)
			{
				foreach (string subCategoryName in subCategoriesToHide)
				{
					if (item.Name.StartsWith(subCategoryName))
					{
						try
						{
							view.SetCategoryHidden(item.Id, false);
						}
						catch
						{

						}
					}
				}
			}
		}

		/// <summary>
		/// For each of the five display parameters found on the element, this records its current
		/// integer value. If that value is 0, it sets the parameter to 1 in a sub-transaction and
		/// regenerates the document. The returned list holds the values from before the change, and
		/// parameters missing from the element are skipped.
		/// </summary>
		public static List<ParameterDetails> ShowFieldOfView(Document doc, Element AXISCameraElement)
		{
			List<ParameterDetails> parameterDetailsList = new List<ParameterDetails>();
			string[] parameterNames = new string[] { "Show Outer Field Of View", "Show Inner Field Of View", "Display Resolution Guide (DRG)", "Show Distance To Object Guide (DORI)", "Show Max Horizontal Angle" };
			foreach (string parameterName in parameterNames)
			{
				Parameter p = AXISCameraElement.LookupParameter(parameterName);
				if (p != null)
				{
					ParameterDetails parameterDetails = new ParameterDetails();
					parameterDetails.ShowFieldOfView = p.AsInteger();
					parameterDetails.Parameter = p;
					if (parameterDetails.ShowFieldOfView == 0)
					{
						using (SubTransaction trans = new SubTransaction(doc))
						{
							trans.Start();
							p.Set(1);
							trans.Commit();
							doc.Regenerate();
						}
					}
					parameterDetailsList.Add(parameterDetails);
				}
			}

			return parameterDetailsList;
		}

	}
}
