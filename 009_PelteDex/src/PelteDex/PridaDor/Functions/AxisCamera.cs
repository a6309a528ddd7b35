/*
 * Wraps a Revit element that IsZenneRia accepts as a camera, reads its type and instance
 * parameters into plain properties, and collects its nested field-of-view sub-components. The
 * constructor checks the instance, runs LoadParameters to fill the name, category, unit, offset,
 * angle, mounting and lens values, and then builds one FieldOfView per matching sub-component. The
 * product methods later match the camera against a BindingList of ProductNew, either by PIAID plus
 * a product system string or by family file name. They return a clone filled with the instance's
 * current parameter values. Other methods delete the filled regions and direct shapes tagged with
 * this instance's id, and find a 3D view linked to it through extensible storage. FamilyInstance
 * and FamilySymbol are shared by every method and are released by Dispose, so Dispose must come
 * last.
 */
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using static PelteDex.PridaDor.Functions.HelperFunctions;

namespace PelteDex.PridaDor.Functions
{
	/// <summary>
	/// Holds one camera instance and the values read from it. Most members read FamilyInstance or
	/// FamilySymbol directly, so both must be set and not yet disposed when those members are
	/// called.
	/// </summary>
	public class AxisCamera : IDisposable
	{
		/// <summary>
		/// Holds the same text that IsZenneRia and LoadParameters pass as a literal, so a rename
		/// has to touch all three places.
		/// </summary>
		public const string STR_AXIS_CATEGORY = "AXIS Category";
		/// <summary>
		/// Filled only by the constructor, with one entry per nested sub-component whose family
		/// name starts with "FOV Layer". GetAssociated3dView uses its count to decide whether a
		/// view must also match a FOV id.
		/// </summary>
		public List<FieldOfView> FOV { get; set; }
		public string FovHorizontalMaximumText { get; } = "Field of View, Horizontal Maximum";
		public Autodesk.Revit.DB.FamilyInstance FamilyInstance { get; set; }
		public Autodesk.Revit.DB.FamilySymbol FamilySymbol { get; set; }
		/// <summary>
		/// Set false only when IsZenneRia rejects the element. In that case LoadParameters never
		/// runs and every other property keeps its default.
		/// </summary>
		public bool Valid { get; set; } = true;
		public double MaxAngle { get; set; }
		public string ModelName { get; set; } = string.Empty;
		public string PartName { get; set; } = string.Empty;
		public string Category { get; set; } = string.Empty;
		public string Description { get; set; } = string.Empty;
		/// <summary>
		/// Parsed from the text of the type parameter named by STR_AXIS_CATEGORY. It stays 0 when
		/// that text is empty or not an integer, and it is the key used by CheckProductByPIAID and
		/// GetProductByPIAID.
		/// </summary>
		public int PIAID { get; set; } = 0;
		public string ViewName { get; set; } = string.Empty;

		public bool GenericProductCategory { get; set; } = false;
		public string Manufacturer { get; set; } = string.Empty;
		/// <summary>
		/// LoadParameters appends the name, or the built-in label, of each required parameter it
		/// cannot find. The list is never cleared, so a second LoadParameters call repeats the
		/// entries.
		/// </summary>
		public List<string> MissingParameters = new List<string>();
		private Autodesk.Revit.DB.Element cameraElement;
		/// <summary>
		/// Starts as Camera. LoadParameters may replace it from the model name, and then from
		/// Category only if it is still Camera at that point.
		/// </summary>
		public UnitType UnitType { get; set; } = UnitType.Camera;

		public AxisCamera(Autodesk.Revit.DB.Element AXISCameraElement)
		{
			FOV = new List<FieldOfView>();
			// Starts true because only LoadParameters can set it false, and LoadParameters runs
			// only when the element is accepted.
			ParametersValidated = true;

			cameraElement = AXISCameraElement;

			FamilyInstance = AXISCameraElement as Autodesk.Revit.DB.FamilyInstance;
			// FamilySymbol is null when the element is not a FamilyInstance, and IsZenneRia then
			// returns false.
			FamilySymbol = FamilyInstance?.Symbol;

			if (IsZenneRia(FamilyInstance))
			{
				// This query is deferred, so it runs once for Count and again for the foreach.
				// Each sub-component is cast to FamilyInstance before its family name is tested.
				IEnumerable<Autodesk.Revit.DB.ElementId> fovIDs = FamilyInstance.GetSubComponentIds().Where(ac => (AXISCameraElement.Document.GetElement(ac) as Autodesk.Revit.DB.FamilyInstance).Symbol.Family.Name.StartsWith("FOV Layer"));
				// Parameters are loaded before the FieldOfView objects are built, so ModelName,
				// PartName and the other values are already set when each FieldOfView receives
				// this instance.
				LoadParameters();

				if (fovIDs.Count() > 0)
				{
					foreach (Autodesk.Revit.DB.ElementId fovID in fovIDs)
					{
						FieldOfView fov = new FieldOfView(AXISCameraElement.Document, fovID, this);
						FOV.Add(fov);
					}

					// ViewName is set only when at least one FOV sub-component exists. For
					// example, ModelName "M1" and PartName "12" give "M1 - 12". With no FOV it
					// stays empty.
					ViewName = ModelName + " - " + PartName;
				}
			}
			else
			{
				Valid = false;
			}
		}

		/// <summary>
		/// Returns true only for a non-null instance whose type has the category parameter and
		/// whose category id equals one of the two listed values. A null instance makes each clause
		/// false before the symbol is touched.
		/// </summary>
		public static bool IsZenneRia(Autodesk.Revit.DB.FamilyInstance FamilyInstance)
		{
			var symbol = FamilyInstance?.Symbol;

			return
			(FamilyInstance != null && symbol.LookupParameter("AXIS Category") != null && FamilyInstance.Category.Id.IntegerValue == -2008079) ||
				(FamilyInstance != null && symbol.LookupParameter("AXIS Category") != null && FamilyInstance.Category.Id.IntegerValue == -2001040)
				? true : false;
		}

		/// <summary>
		/// Releases the Revit wrappers and nulls both references, so a second call does nothing.
		/// Any later call that dereferences FamilyInstance throws.
		/// </summary>
		public void Dispose()
		{
			if (FamilyInstance != null)
			{
				FamilyInstance.Dispose();
				FamilyInstance = null;
			}
			if (FamilySymbol != null)
			{
				FamilySymbol.Dispose();
				FamilySymbol = null;
			}
		}

		/// <summary>
		/// Required parameters (Number, model name, level offset, horizontal maximum, category)
		/// clear the local flag and are recorded in MissingParameters when absent. Optional ones
		/// are skipped silently. The flag is stored in ParametersValidated only at the end.
		/// </summary>
		public void LoadParameters()
		{
			// Declare variables to find needed parameters.
			bool valid = true;
			Autodesk.Revit.DB.Parameter param;
			Autodesk.Revit.DB.Parameter paramModelName;
			string paramModelNameStr;
			Autodesk.Revit.DB.Parameter paramViewName;
			string paramViewNameStr;
			Autodesk.Revit.DB.Parameter GenericModelParam;

			#region Part Number

			if (HelperFunctions.CheckForParameter("Number", FamilyInstance.ParametersMap))
			{
				param = FamilyInstance.LookupParameter("Number");
				// An empty Number falls back to the element id text, so an instance with id 12345
				// and no number gets PartName "12345".
				if (string.IsNullOrEmpty(param.AsString()))
				{
					PartName = FamilyInstance.Id.ToString();
				}
				else
				{
					PartName = FamilyInstance.LookupParameter("Number").AsString();
				}
			}
			else
			{
				MissingParameters.Add("Number");
				valid = false;
			}
			#endregion
			#region New Product Category
			//Product ID
			param = FamilySymbol.LookupParameter("AXIS Product ID");
			// Category is taken from the product ID first. The generic catalog category below
			// overwrites it when present, and in that case GenericProductCategory is also set.
			if (param != null) Category = param.AsString();
			//Without AXIS Type Product Category
			param = FamilySymbol.LookupParameter("AXIS Generic Catalog Category");
			if (param != null)
			{
				Category = param.AsString();
				GenericProductCategory = true;
			}
			//Without AXIS Type Product Description
			param = FamilySymbol.LookupParameter("AXIS Generic Catalog Description");
			if (param != null)
			{
				Description = param.AsString();
			}
			else
			{
				// Used only when the catalog description parameter is absent. Both missing leaves
				// Description empty.
				param = FamilySymbol.LookupParameter("AXIS Generic Product Description");
				if (param != null) Description = param.AsString();
			}

			param = FamilySymbol.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MANUFACTURER);
			if (param != null)
			{
				// Any exception while reading the manufacturer is swallowed, and Manufacturer then
				// keeps its previous value.
				try
				{
					Manufacturer = param.AsString();
				}
				catch (Exception)
				{
				}
			}

			#endregion
			#region Model Name

			// The model name comes from "Model Name", then "View Model Name", then the built-in
			// model parameter. A named parameter that exists but is empty also falls back to the
			// built-in one. Only a missing built-in parameter counts as missing. Each successful
			// path also derives UnitType from the model name.
			paramModelName = FamilySymbol.LookupParameter("Model Name");
			if (paramModelName != null)
			{
				paramModelNameStr = paramModelName?.AsString();
				if (string.IsNullOrEmpty(paramModelNameStr))
				{
					Autodesk.Revit.DB.Parameter paramTypeName;
					paramTypeName = FamilySymbol.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MODEL);
					if (paramTypeName != null)
					{
						ModelName = paramTypeName.AsString();
						UnitType = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
					}
					else
					{
						MissingParameters.Add(Autodesk.Revit.DB.LabelUtils.GetLabelFor(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MODEL));
						valid = false;
					}
				}
				else
				{
					ModelName = paramModelNameStr;
					UnitType = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
				}
			}
			else
			{
				paramViewName = FamilySymbol.LookupParameter("View Model Name");
				if (paramViewName != null)
				{
					paramViewNameStr = paramViewName?.AsString();
					if (string.IsNullOrEmpty(paramViewNameStr))
					{
						Autodesk.Revit.DB.Parameter paramTypeName;
						paramTypeName = FamilySymbol.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MODEL);
						if (paramTypeName != null)
						{
							ModelName = paramTypeName.AsString();
							UnitType = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
						}
						else
						{
							MissingParameters.Add(Autodesk.Revit.DB.LabelUtils.GetLabelFor(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MODEL));
							valid = false;
						}
					}
					else
					{
						ModelName = paramViewNameStr;
						UnitType = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
					}
				}
				else
				{
					GenericModelParam = FamilySymbol.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MODEL);
					if (GenericModelParam != null)
					{
						ModelName = GenericModelParam.AsString();
						UnitType = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
					}
					else
					{
						MissingParameters.Add(Autodesk.Revit.DB.LabelUtils.GetLabelFor(Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MODEL));
						valid = false;
					}
				}
			}

			// The category refines the unit type only when the model name left it at the Camera
			// default and a category was read.
			if (!string.IsNullOrEmpty(Category) && UnitType == UnitType.Camera)
			{
				UnitType = HelperFunctions.GetUnityTypeFromCategory(Category);
			}

			#endregion
			#region Offset

			param = FamilyInstance.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.FAMILY_LEVEL_OFFSET_PARAM);
			if (param != null)
			{
				// AsDouble gives the offset in Revit internal length units, which are feet, not
				// display units.
				Offset = param.AsDouble();
			}
			else
			{
				MissingParameters.Add(Autodesk.Revit.DB.LabelUtils.GetLabelFor(Autodesk.Revit.DB.BuiltInParameter.FAMILY_LEVEL_OFFSET_PARAM));
				valid = false;
			}

			#endregion
			#region Max Angle

			if (HelperFunctions.CheckForParameter("Field of View, Horizontal Maximum", FamilyInstance.Symbol.ParametersMap))
			{
				// Stored as the raw AsDouble value, with no unit conversion.
				MaxAngle = FamilyInstance.Symbol.LookupParameter("Field of View, Horizontal Maximum").AsDouble();
			}
			else
			{
				MissingParameters.Add("Field of View, Horizontal Maximum");
				valid = false;
			}

			#endregion
			#region PIA ID

			if (HelperFunctions.CheckForParameter("AXIS Category", FamilyInstance.Symbol.ParametersMap))
			{
				string id = FamilyInstance.Symbol.LookupParameter("AXIS Category").AsString();
				if (!string.IsNullOrEmpty(id))
				{
					int output = 0;
					// For example, "1234" gives PIAID 1234. Text such as "abc" fails TryParse and
					// leaves PIAID unchanged.
					if (Int32.TryParse(id, out output))
					{
						PIAID = output;
					}
				}
			}
			else
			{
				MissingParameters.Add("AXIS Category");
				valid = false;
			}

			#endregion
			#region New PIA 2016
			// Any exception in this block is swallowed. Properties after the failing read keep
			// their defaults, and nothing here affects ParametersValidated.
			try
			{
				if (HelperFunctions.CheckForParameter("AXIS Mounting Type", FamilyInstance.Symbol.ParametersMap))
				{
					// Each mounting and housing value is resolved through the nested family type
					// that the parameter points to, giving 0 when no number can be read.
					MountingTypePIA = GetNestedParameterCategoryID("AXIS Mounting Type");
				}

				if (HelperFunctions.CheckForParameter("AXIS Mounting Accessories Type", FamilyInstance.Symbol.ParametersMap))
				{
					MountingAccessoriesTypePIA = GetNestedParameterCategoryID("AXIS Mounting Accessories Type");
				}

				if (HelperFunctions.CheckForParameter("AXIS Housing Type", FamilyInstance.Symbol.ParametersMap))
				{
					HousingTypePIA = GetNestedParameterCategoryID("AXIS Housing Type");
				}

				if (HelperFunctions.CheckForParameter("AXIS Housing Accessories Type", FamilyInstance.Symbol.ParametersMap))
				{
					HousingAccessoriesTypePIA = GetNestedParameterCategoryID("AXIS Housing Accessories Type");
				}

				if (HelperFunctions.CheckForParameter("AXIS Accessories Type", FamilyInstance.Symbol.ParametersMap))
				{
					AccessoriesTypePIA = GetNestedParameterCategoryID("AXIS Accessories Type");
				}
				// The lens parameters are read from the instance, while the values above come from
				// the type. Each one is assigned only when the parameter exists.
				if (HelperFunctions.CheckForParameter("AXIS Lens Option", FamilyInstance.ParametersMap))
				{
					param = FamilyInstance.LookupParameter("AXIS Lens Option");
					if (param != null)
					{
						LensOption = param.AsInteger();
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Lens Part Number", FamilyInstance.ParametersMap))
				{
					param = FamilyInstance.LookupParameter("AXIS Lens Part Number");
					if (param != null)
					{
						LensID = param.AsString();
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Lens Part Number 1", FamilyInstance.ParametersMap))
				{
					param = FamilyInstance.LookupParameter("AXIS Lens Part Number 1");
					if (param != null)
					{
						LensOption1 = param.AsInteger();
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Lens Part Number Numeric 1", FamilyInstance.ParametersMap))
				{
					param = FamilyInstance.LookupParameter("AXIS Lens Part Number Numeric 1");
					if (param != null)
					{
						LensID1 = param.AsString();
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Lens Part Number 2", FamilyInstance.ParametersMap))
				{
					param = FamilyInstance.LookupParameter("AXIS Lens Part Number 2");
					if (param != null)
					{
						LensOption2 = param.AsInteger();
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Lens Part Number Numeric 2", FamilyInstance.ParametersMap))
				{
					param = FamilyInstance.LookupParameter("AXIS Lens Part Number Numeric 2");
					if (param != null)
					{
						LensID2 = param.AsString();
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Lens Part Number 3", FamilyInstance.ParametersMap))
				{
					param = FamilyInstance.LookupParameter("AXIS Lens Part Number 3");
					if (param != null)
					{
						LensOption3 = param.AsInteger();
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Lens Part Number Numeric 3", FamilyInstance.ParametersMap))
				{
					param = FamilyInstance.LookupParameter("AXIS Lens Part Number Numeric 3");
					if (param != null)
					{
						LensID3 = param.AsString();
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Lens Part Number 4", FamilyInstance.ParametersMap))
				{
					param = FamilyInstance.LookupParameter("AXIS Lens Part Number 4");
					if (param != null)
					{
						LensOption4 = param.AsInteger();
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Lens Part Number Numeric 4", FamilyInstance.ParametersMap))
				{
					param = FamilyInstance.LookupParameter("AXIS Lens Part Number Numeric 4");
					if (param != null)
					{
						LensID4 = param.AsString();
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Placement Type Category ID", FamilyInstance.Symbol.ParametersMap))
				{
					string placementStringPIA = FamilyInstance.Symbol.LookupParameter("AXIS Placement Type Category ID").AsString();
					int outputPlacementPIA = 0;

					// A non-numeric placement value leaves PlacementPIA at its previous value.
					if (Int32.TryParse(placementStringPIA, out outputPlacementPIA))
					{
						PlacementPIA = outputPlacementPIA;
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Collision Detection", FamilyInstance.Symbol.ParametersMap))
				{
					int collisionDomain = FamilyInstance.Symbol.LookupParameter("AXIS Collision Detection").AsInteger();

					// Any nonzero integer counts as enabled. When the parameter is absent,
					// CollisionDomainSupport keeps its default of true.
					if (collisionDomain == 0)
					{
						CollisionDomainSupport = false;
					}
					else
					{
						CollisionDomainSupport = true;
					}
				}

				if (HelperFunctions.CheckForParameter("AXIS Panoramic FOV", FamilyInstance.Symbol.ParametersMap))
				{
					// Any nonzero integer counts as panoramic. When the parameter is absent,
					// Panoramic stays false.
					int panoramicCheck = FamilyInstance.Symbol.LookupParameter("AXIS Panoramic FOV").AsInteger();

					if (panoramicCheck == 0)
					{
						Panoramic = false;
					}
					else
					{
						Panoramic = true;
					}
				}
			}
			catch
			{
			}
			#endregion

			// This is the only place the validation result is published.
			ParametersValidated = valid;
		}

		/// <summary>
		/// Matches on Id only, with no product system filter. It can therefore return true for a
		/// camera that GetProductByPIAID still cannot resolve.
		/// </summary>
		public bool CheckProductByPIAID(System.ComponentModel.BindingList<ProductNew> products)
		{
			return products.Where(x => (x.Id == PIAID)).FirstOrDefault() != null ? true : false;
		}

		public ProductNew GetProductByPIAID(System.ComponentModel.BindingList<ProductNew> products)
		{
			// "IQ-None" is the marker GetProductSystem returns when neither the family name nor
			// the document units pick a system. In that case no product is returned.
			string suffix = GetProductSystem();
			if (suffix != "IQ-None")
			{
				// Both sides are lower-cased, so the system comparison ignores case. The first
				// product with the same Id and system is used.
				var selected = products.Where(x => (x.Id == PIAID && x.ProductSystem.ToLower() == suffix.ToLower())).FirstOrDefault();
				if (selected != null)
				{
					// The instance values below are written to the object returned by Clone, and
					// that object is what the caller receives.
					ProductNew cloned = selected.Clone();

					#region Data Update

					// The level can come back null, and then the clone's Level becomes an empty
					// string.
					Autodesk.Revit.DB.Level level = FamilyInstance.Document.GetElement(FamilyInstance.LevelId) as Autodesk.Revit.DB.Level;

					// Each parameter that exists copies its display text, and where set, its raw
					// value. A missing parameter leaves the clone's field as Clone produced it.
					Autodesk.Revit.DB.Parameter cameraName = FamilyInstance.GetCameraNameParameter();
					if (cameraName != null)
					{
						cloned.CameraName = cameraName.GetDisplayValue();
					}

					Autodesk.Revit.DB.Parameter cameraNumber = FamilyInstance.GetCameraNumberParameter();
					if (cameraNumber != null)
					{
						cloned.CameraNumber = cameraNumber.GetDisplayValue();
					}

					Autodesk.Revit.DB.Parameter tilt = FamilyInstance.GetFOVTiltParameter();
					Autodesk.Revit.DB.Parameter pan = FamilyInstance.GetFOVPanParameter();
					Autodesk.Revit.DB.Parameter focalLength = FamilyInstance.LookupParameter("AXIS Actual Focal Length");
					Autodesk.Revit.DB.Parameter desiredFocalLength = FamilyInstance.LookupParameter("AXIS Desired Focal Length");
					Autodesk.Revit.DB.Parameter distance = FamilyInstance.LookupParameter("AXIS Distance To Object");
					Autodesk.Revit.DB.Parameter upper = FamilyInstance.LookupParameter("AXIS Field of View, Upper Limit");
					Autodesk.Revit.DB.Parameter bottom = FamilyInstance.LookupParameter("AXIS Field of View, Bottom Limit");
					Autodesk.Revit.DB.Parameter targetResolution = FamilyInstance.LookupParameter("AXIS Target Resolution");
					Autodesk.Revit.DB.Parameter corridorFormat = FamilyInstance.LookupParameter("AXIS Field of View Long Narrow");

					cloned.Level = level?.Name ?? string.Empty;
					cloned.FamilyInstanceId = FamilyInstance.Id.IntegerValue;
					cloned.FamilyName = FamilyInstance.Name;
					if (tilt != null)
					{
						cloned.FOVTilt = tilt.GetDisplayValue();
						cloned.FOVTiltValue = tilt.AsDouble();
					}

					if (pan != null)
					{
						cloned.FOVPan = pan.GetDisplayValue();
						cloned.FOVPanValue = pan.AsDouble();
					}

					if (focalLength != null)
					{
						cloned.FOVActualFocalLength = focalLength.GetDisplayValue();
						cloned.FOVActualFocalLengthValue = focalLength.AsDouble();
					}

					if (desiredFocalLength != null)
					{
						cloned.FOVDesiredFocalLength = desiredFocalLength.GetDisplayValue();
						cloned.FOVDesiredFocalLengthValue = desiredFocalLength.AsDouble();
					}

					if (distance != null)
					{
						cloned.FOVDistanceToObject = distance.GetDisplayValue();
						cloned.FOVDistanceToObjectValue = distance.AsDouble();
					}

					if (upper != null)
					{
						cloned.FOVUpperLimit = upper.GetDisplayValue();
						cloned.FOVUpperLimitValue = upper.AsDouble();
					}

					if (bottom != null)
					{
						cloned.FOVBottomLimit = bottom.GetDisplayValue();
						cloned.FOVBottomLimitValue = bottom.AsDouble();
					}

					if (targetResolution != null)
					{
						cloned.FOVTargetResolution = targetResolution.GetDisplayValue();
						cloned.FOVTargetResolutionValue = targetResolution.AsInteger();
					}

					if (corridorFormat != null)
					{
						// Convert.ToBoolean maps 0 to false and any other integer to true. The raw
						// integer is kept alongside.
						cloned.CorridorFormat = Convert.ToBoolean(corridorFormat.AsInteger());
						cloned.CorridorFormatValue = corridorFormat.AsInteger();
					}

					#endregion

					return cloned;
				}
			}

			return null;
		}

		/// <summary>
		/// A unit marker in the family name takes precedence over the document's display unit
		/// system. For example, a name containing " - Imperial" in a metric document still picks
		/// the imperial string.
		/// </summary>
		private string GetProductSystem()
		{
			string productSystem;
			if (FamilySymbol.FamilyName.Contains(" - Metric"))
			{
				productSystem = StringLookup.GetString(-242980033);
			}
			else if (FamilySymbol.FamilyName.Contains(" - Imperial"))
			{
				productSystem = StringLookup.GetString(-242980006);
			}
			else if (FamilyInstance.Document.DisplayUnitSystem == Autodesk.Revit.DB.DisplayUnit.METRIC)
			{
				productSystem = StringLookup.GetString(-242980033);
			}
			else if (FamilyInstance.Document.DisplayUnitSystem == Autodesk.Revit.DB.DisplayUnit.IMPERIAL)
			{
				productSystem = StringLookup.GetString(-242980006);
			}
			else
			{
				productSystem = "IQ-None";
			}

			return productSystem;
		}

		/// <summary>
		/// True when GetProduct finds any file name match. It uses the same search as
		/// GetProductByName, without cloning.
		/// </summary>
		public bool CheckProductByName(System.ComponentModel.BindingList<ProductNew> products)
		{
			ProductNew product = GetProduct(products);

			return product != null ? true : false;
		}

		/// <summary>
		/// Fills the clone the same way as GetProductByPIAID, but finds the product through
		/// GetProduct's file name search.
		/// </summary>
		public ProductNew GetProductByName(System.ComponentModel.BindingList<ProductNew> products)
		{
			ProductNew product = GetProduct(products);
			if (product != null)
			{
				ProductNew cloned = product.Clone();

				#region Data Update

				Autodesk.Revit.DB.Level level = FamilyInstance.Document.GetElement(FamilyInstance.LevelId) as Autodesk.Revit.DB.Level;

				Autodesk.Revit.DB.Parameter cameraName = FamilyInstance.GetCameraNameParameter();
				if (cameraName != null)
				{
					cloned.CameraName = cameraName.GetDisplayValue();
				}

				Autodesk.Revit.DB.Parameter cameraNumber = FamilyInstance.GetCameraNumberParameter();
				if (cameraNumber != null)
				{
					cloned.CameraNumber = cameraNumber.GetDisplayValue();
				}

				Autodesk.Revit.DB.Parameter tilt = FamilyInstance.GetFOVTiltParameter();
				Autodesk.Revit.DB.Parameter pan = FamilyInstance.GetFOVPanParameter();
				Autodesk.Revit.DB.Parameter focalLength = FamilyInstance.LookupParameter("AXIS Actual Focal Length");
				Autodesk.Revit.DB.Parameter desiredFocalLength = FamilyInstance.LookupParameter("AXIS Desired Focal Length");
				Autodesk.Revit.DB.Parameter distance = FamilyInstance.LookupParameter("AXIS Distance To Object");
				Autodesk.Revit.DB.Parameter upper = FamilyInstance.LookupParameter("AXIS Field of View, Upper Limit");
				Autodesk.Revit.DB.Parameter bottom = FamilyInstance.LookupParameter("AXIS Field of View, Bottom Limit");
				Autodesk.Revit.DB.Parameter targetResolution = FamilyInstance.LookupParameter("AXIS Target Resolution");
				Autodesk.Revit.DB.Parameter corridorFormat = FamilyInstance.LookupParameter("AXIS Field of View Long Narrow");

				cloned.Level = level?.Name ?? string.Empty;
				cloned.FamilyInstanceId = FamilyInstance.Id.IntegerValue;
				cloned.FamilyName = FamilyInstance.Name;
				if (tilt != null)
				{
					cloned.FOVTilt = tilt.GetDisplayValue();
					cloned.FOVTiltValue = tilt.AsDouble();
				}

				if (pan != null)
				{
					cloned.FOVPan = pan.GetDisplayValue();
					cloned.FOVPanValue = pan.AsDouble();
				}

				if (focalLength != null)
				{
					cloned.FOVActualFocalLength = focalLength.GetDisplayValue();
					cloned.FOVActualFocalLengthValue = focalLength.AsDouble();
				}

				if (desiredFocalLength != null)
				{
					cloned.FOVDesiredFocalLength = desiredFocalLength.GetDisplayValue();
					cloned.FOVDesiredFocalLengthValue = desiredFocalLength.AsDouble();
				}

				if (distance != null)
				{
					cloned.FOVDistanceToObject = distance.GetDisplayValue();
					cloned.FOVDistanceToObjectValue = distance.AsDouble();
				}

				if (upper != null)
				{
					cloned.FOVUpperLimit = upper.GetDisplayValue();
					cloned.FOVUpperLimitValue = upper.AsDouble();
				}

				if (bottom != null)
				{
					cloned.FOVBottomLimit = bottom.GetDisplayValue();
					cloned.FOVBottomLimitValue = bottom.AsDouble();
				}

				if (targetResolution != null)
				{
					cloned.FOVTargetResolution = targetResolution.GetDisplayValue();
					cloned.FOVTargetResolutionValue = targetResolution.AsInteger();
				}

				if (corridorFormat != null)
				{
					cloned.CorridorFormat = Convert.ToBoolean(corridorFormat.AsInteger());
					cloned.CorridorFormatValue = corridorFormat.AsInteger();
				}

				#endregion

				return cloned;
			}

			return null;
		}

		private ProductNew GetProduct(System.ComponentModel.BindingList<ProductNew> products)
		{
			string suffix = string.Empty;
			if (!FamilyInstance.Symbol.FamilyName.EndsWith(" - Metric", StringComparison.InvariantCultureIgnoreCase)
				|| !FamilyInstance.Symbol.FamilyName.EndsWith(" - Imperial", StringComparison.InvariantCultureIgnoreCase))
			{
				// The suffix comes from the document's display unit system. Any other unit system
				// leaves it empty, so the suffixed lookups below repeat the plain ones.
				switch (FamilyInstance.Document.DisplayUnitSystem)
				{
					case Autodesk.Revit.DB.DisplayUnit.METRIC:
						suffix = " - Metric";
						break;
					case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
						suffix = " - Imperial";
						break;
					default:
						break;
				}
			}

			// Candidates are tried in a fixed order and the first hit wins. For example, family
			// "Cam" in a metric document tries "Cam" and then "Cam - Metric", before the prefixed
			// forms below.
			ProductNew product = products.Where(x => x.Files.Filename == string.Concat(FamilyInstance.Symbol.FamilyName, string.Empty)).FirstOrDefault();
			if (product == null) product = products.Where(x => x.Files.Filename == string.Concat(FamilyInstance.Symbol.FamilyName, suffix)).FirstOrDefault();

			string modelName = FamilyInstance.Symbol.FamilyName;
			// Replace removes every occurrence of both looked-up strings, not only a leading one.
			// The prefixed searches then put back one prefix at a time.
			modelName = modelName.Replace(StringLookup.GetString(-242980413), string.Empty);
			modelName = modelName.Replace(StringLookup.GetString(-242980445), string.Empty);
			if (product == null) product = products.Where(x => x.Files.Filename == StringLookup.GetString(-242980445) + modelName + suffix).FirstOrDefault();
			if (product == null) product = products.Where(x => x.Files.Filename == StringLookup.GetString(-242980413) + modelName + suffix).FirstOrDefault();
			if (product == null) product = products.Where(x => x.Files.Filename == StringLookup.GetString(-242980413) + modelName + string.Empty).FirstOrDefault();
			if (product == null) product = products.Where(x => x.Files.Filename == StringLookup.GetString(-242980445) + modelName + string.Empty).FirstOrDefault();

			return product;
		}

		/// <summary>
		/// Reads the element id stored in the named type parameter and resolves it to a nested
		/// family type reference. The type name is returned as an integer, for example TypeName
		/// "42" gives 42. A family named "None", the looked-up type name, text that is not numeric,
		/// or an id that is not such a reference all give 0. The parameter must exist, because
		/// LookupParameter is dereferenced directly.
		/// </summary>
		private int GetNestedParameterCategoryID(string parameterName)
		{
			Autodesk.Revit.DB.NestedFamilyTypeReference reference = null;
			int result = 0;
			Autodesk.Revit.DB.ElementId sType = FamilyInstance.Symbol.LookupParameter(parameterName).AsElementId();
			reference = FamilyInstance.Document.GetElement(sType) as Autodesk.Revit.DB.NestedFamilyTypeReference;
			if (reference != null)
			{
				string value = reference.TypeName;

				if (reference.FamilyName == "None" || reference.TypeName == StringLookup.GetString(-242980381))
					return 0;
				else if (Int32.TryParse(value, out result))
					return result;
				else
				{
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Uses Document.Delete, so it must run inside an open Revit transaction. Elements are
		/// matched when their comment equals this instance's integer id as text.
		/// </summary>
		public void DeleteCollisionDetection()
		{
			List<Autodesk.Revit.DB.ElementId> result = PelteDex.Classes.RevitExtensions.DocumentExtension.GetElements<Autodesk.Revit.DB.FilledRegion>(this.FamilyInstance.Document).Where(a => a.GetComment() == this.FamilyInstance.Id.IntegerValue.ToString()).Select(a => a.Id).ToList();
			if (result.Count > 0)
			{
				// Only the first matched filled region is unpinned before the whole list is
				// deleted.
				Autodesk.Revit.DB.FilledRegion filled = this.FamilyInstance.Document.GetElement(result.First()) as Autodesk.Revit.DB.FilledRegion;
				if (filled.Pinned)
					filled.Pinned = false;
				this.FamilyInstance.Document.Delete(result);
			}

			// Repeats the same match, unpin and delete steps for direct shapes tagged with this
			// instance's id.
			List<Autodesk.Revit.DB.ElementId> result2 = PelteDex.Classes.RevitExtensions.DocumentExtension.GetElements<Autodesk.Revit.DB.DirectShape>(this.FamilyInstance.Document).Where(a => a.GetComment() == this.FamilyInstance.Id.IntegerValue.ToString()).Select(a => a.Id).ToList();
			if (result2.Count > 0)
			{
				Autodesk.Revit.DB.DirectShape shape = this.FamilyInstance.Document.GetElement(result2.First()) as Autodesk.Revit.DB.DirectShape;
				if (shape.Pinned)
					shape.Pinned = false;
				this.FamilyInstance.Document.Delete(result2);
			}
		}

		/// <summary>
		/// Uses the same suffix rule as GetProduct, so callers can build the same file names that
		/// GetProduct searches.
		/// </summary>
		public string GetSuffix()
		{
			string suffix = string.Empty;
			if (!FamilyInstance.Symbol.FamilyName.EndsWith(" - Metric", StringComparison.InvariantCultureIgnoreCase)
				|| !FamilyInstance.Symbol.FamilyName.EndsWith(" - Imperial", StringComparison.InvariantCultureIgnoreCase))
			{
				switch (FamilyInstance.Document.DisplayUnitSystem)
				{
					case Autodesk.Revit.DB.DisplayUnit.METRIC:
						suffix = " - Metric";
						break;
					case Autodesk.Revit.DB.DisplayUnit.IMPERIAL:
						suffix = " - Imperial";
						break;
					default:
						break;
				}
			}

			return suffix;
		}

		/// <summary>
		/// Applies the same prefix stripping as GetProduct, so callers get the model name that
		/// GetProduct uses to build file names.
		/// </summary>
		public string GetFamilyName()
		{
			string modelName = FamilyInstance.Symbol.FamilyName;
			modelName = modelName.Replace(StringLookup.GetString(-242980413), string.Empty);
			modelName = modelName.Replace(StringLookup.GetString(-242980445), string.Empty);

			return modelName;
		}

		/// <summary>
		/// Set by the constructor and then by LoadParameters. It is false when any required
		/// parameter was missing.
		/// </summary>
		public bool ParametersValidated { get; set; }
		public double Offset { get; set; }

		/// <summary>
		/// Each value comes from GetNestedParameterCategoryID and stays 0 when its parameter is
		/// absent or cannot be resolved.
		/// </summary>
		public int MountingTypePIA { get; set; }
		public int MountingAccessoriesTypePIA { get; set; }
		public int HousingTypePIA { get; set; }
		public int HousingAccessoriesTypePIA { get; set; }
		public int AccessoriesTypePIA { get; set; }
		public int PlacementPIA { get; set; }

		public bool CollisionDomainSupport { get; set; } = true;
		public bool Panoramic { get; set; }

		/// <summary>
		/// Null means the parameter was absent, or an exception stopped the optional block before
		/// it was reached.
		/// </summary>
		public int? LensOption { get; set; } = null;
		public string LensID { get; set; } = null;

		public int? LensOption1 { get; set; } = null;
		public string LensID1 { get; set; } = null;

		public int? LensOption2 { get; set; } = null;
		public string LensID2 { get; set; } = null;

		public int? LensOption3 { get; set; } = null;
		public string LensID3 { get; set; } = null;

		public int? LensOption4 { get; set; } = null;
		public string LensID4 { get; set; } = null;

		/// <summary>
		/// Scans every 3D view in the document and reads its entity for the given schema. It
		/// returns the first view whose stored camera id is this instance and whose FOV id fits, or
		/// null when none does.
		/// </summary>
		public Autodesk.Revit.DB.ElementId GetAssociated3dView(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.ExtensibleStorage.Schema schema, string fovIDName)
		{
			Autodesk.Revit.DB.ElementId result = null;
			Autodesk.Revit.DB.View3D view = null;

			List<Autodesk.Revit.DB.ElementId> viewIds = new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.View3D)).ToElementIds().ToList();

			foreach (Autodesk.Revit.DB.ElementId id in viewIds)
			{
				result = id;
				Autodesk.Revit.DB.View3D tempView = doc.GetElement(result) as Autodesk.Revit.DB.View3D;

				view = tempView;

				if (view == null)
					continue;

				Autodesk.Revit.DB.ExtensibleStorage.Entity entity = view.GetEntity(schema);
				if (entity != null && entity.IsValid())
				{
					Autodesk.Revit.DB.ElementId refCameraId = entity.Get<Autodesk.Revit.DB.ElementId>(HelperFunctions.cameraSchemaElementId);

					string refCameraFOVID = null;
					// The FOV id is read only when the stored camera id is set and not the invalid
					// id. Otherwise refCameraFOVID stays null and the view is skipped.
					if (refCameraId != null && refCameraId.IntegerValue != Autodesk.Revit.DB.ElementId.InvalidElementId.IntegerValue)
					{
						refCameraFOVID = entity.Get<string>(HelperFunctions.cameraSchemaFOVID);
					}

					if (refCameraFOVID != null)
					{
						// Because && binds tighter than ||, a camera with at most one FOV accepts
						// any stored FOV id, while a camera with several must match fovIDName. For
						// example, with two FOVs and fovIDName "B", a view storing "A" is skipped
						// and one storing "B" is returned. A null FOV list matches neither branch.
						if ((FamilyInstance.Id == refCameraId && (this != null && this.FOV?.Count <= 1 || (this != null && this.FOV?.Count > 1) && refCameraFOVID == fovIDName)))
							return result;
					}
				}
			}

			return null;
		}
	}
}
