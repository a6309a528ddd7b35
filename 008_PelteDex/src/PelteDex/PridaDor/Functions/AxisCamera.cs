/*
 * Reads a placed Revit family instance and its type into plain properties, then matches it against
 * a product list and finds a 3D view linked to it. The constructor stores the element and its
 * type. Only when IsZenneRia accepts the instance does it call LoadParameters and build one
 * FieldOfView per nested housing subcomponent; otherwise it sets Valid false. LoadParameters fills
 * the name, category, unit, id, lens and mounting fields, records each absent required parameter
 * in MissingParameters and sets ParametersValidated from that. The product lookups, by PIAID or by
 * family name, return the result of Clone on the matched entry after setPropertyData has filled
 * it, while DeleteCollisionDetection and GetAssociated3dView find other document elements through
 * this instance's id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using PelteDex.Assets;
using PelteDex.Assets.Utility;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Wraps one placed camera family instance and reads its family and instance parameters. Valid
    /// is false when the element is not recognised as an Zenneria by IsZenneRia.
    /// </summary>
    public class AxisCamera : IDisposable
    {
        /// <summary>
        /// Runs the whole load. ParametersValidated starts true and is replaced by LoadParameters
        /// only when IsZenneRia accepts the element, so a rejected element reports
        /// ParametersValidated true but Valid false; callers should test Valid first.
        /// </summary>
        public AxisCamera(Element AXISCameraElement)
        {
            ParametersValidated = true;
            AxisCameraElement   = AXISCameraElement;
            // The as cast gives null for any Element that is not a FamilyInstance. The
            // null-conditional on the next step and the null test inside IsZenneRia send that case
            // to the Valid = false branch.
            FamilyInstance      = AXISCameraElement as FamilyInstance;
            #region Get Camera Family Instance and Family Symbol

            FamilySymbol = FamilyInstance?.Symbol;

            #endregion

            #region Check if Element is ZenneRia

            if (IsZenneRia(FamilyInstance))
            {
                // Keeps only nested subcomponents whose type's family name starts with the housing
                // prefix. The query is deferred, so it is evaluated once by Count and again by the
                // foreach below.
                IEnumerable<ElementId> bodyIds = FamilyInstance.GetSubComponentIds().Where(a => (AxisCameraElement.Document.GetElement(a) as FamilyInstance).Symbol.Family.Name.StartsWith("2. AXIS Housings"));
                // Runs before the FieldOfView objects are built, so each one receives this object
                // with ModelName, PartName and the other loaded fields already set.
                LoadParameters();

                #region Get FOVs

                // With no matching housing subcomponent, FOV stays empty and ViewName keeps its
                // empty default.
                if (bodyIds.Count() >= 1)
                {
                    foreach (ElementId bodyId in bodyIds)
                    {
                        FieldOfView fieldOfView = new FieldOfView(AxisCameraElement.Document, bodyId, this);
                        FOV.Add(fieldOfView);
                    }

                    // For example, ModelName "M1" and PartName "12345" give ViewName "M1 - FOV -
                    // 12345".
                    ViewName = ModelName + " - FOV - " + PartName;
                }

                #endregion Get FOVs
            }
            else
            {
                Valid = false;
            }

            #endregion
        }

        #region Constants

        /// <summary>
        /// Name of the type parameter read into Category. ProductCategory is read later and
        /// replaces it when that parameter exists.
        /// </summary>
        public const string STR_AXIS_CATEGORY = "AXIS Category";

        #endregion

        #region Properties

        /// <summary>
        /// Holds the names of required parameters that LoadParameters could not find, in load
        /// order. This class only appends to it and never clears it.
        /// </summary>
        public List<string> MissingParameters = new List<string>();

        private Element AxisCameraElement;

        private List<FieldOfView> _FOV = new List<FieldOfView>();

        public List<FieldOfView> FOV
        {
            get { return _FOV; }
            set { _FOV = value; }
        }

        /// <summary>
        /// Name of the type parameter that LoadParameters reads into MaxAngle. The same text is
        /// added to MissingParameters when the parameter is absent.
        /// </summary>
        public string FovHorizontalMaximumText => @"Axis_HFOV_LVL_0";

        private Autodesk.Revit.DB.FamilyInstance _FamilyInstance = null;

        public Autodesk.Revit.DB.FamilyInstance FamilyInstance
        {
            get { return _FamilyInstance; }
            set { _FamilyInstance = value; }
        }

        private Autodesk.Revit.DB.FamilySymbol _FamilySymbol = null;

        public Autodesk.Revit.DB.FamilySymbol FamilySymbol
        {
            get { return _FamilySymbol; }
            set { _FamilySymbol = value; }
        }

        /// <summary>
        /// Starts true. Only the constructor sets it false, when IsZenneRia rejects the element.
        /// </summary>
        private bool _Valid = true;

        public bool Valid
        {
            get { return _Valid; }
            set { _Valid = value; }
        }

        /// <summary>
        /// Raw AsDouble value of the parameter named by FovHorizontalMaximumText, in Revit internal
        /// units. It stays 0 when that parameter is absent.
        /// </summary>
        private double _MaxAngle = 0;

        public double MaxAngle
        {
            get { return _MaxAngle; }
            set { _MaxAngle = value; }
        }

        private string _ModelName = string.Empty;

        public string ModelName
        {
            get { return _ModelName; }
            set { _ModelName = value; }
        }

        private string _PartName = string.Empty;

        public string PartName
        {
            get { return _PartName; }
            set { _PartName = value; }
        }

        private string _Category = string.Empty;

        public string Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private string _Description = string.Empty;

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Stays 0 when PIA_ID is empty or is not an integer. CheckProductByPIAID and
        /// GetProductByPIAID compare each product Id against it.
        /// </summary>
        private int _PIAID = 0;

        public int PIAID
        {
            get { return _PIAID; }
            set { _PIAID = value; }
        }


        /// <summary>
        /// Set only by the constructor, and only when at least one housing subcomponent exists.
        /// </summary>
        private string _ViewName = string.Empty;

        public string ViewName
        {
            get { return _ViewName; }
            set { _ViewName = value; }
        }

        /// <summary>
        /// True only when a ProductCategory type parameter exists; its value then replaces
        /// Category.
        /// </summary>
        private bool _GenericProductCategory = false;

        public bool GenericProductCategory
        {
            get { return _GenericProductCategory; }
            set { _GenericProductCategory = value; }
        }

        private string _Manufacturer = string.Empty;

        public string Manufacturer
        {
            get { return _Manufacturer; }
            set { _Manufacturer = value; }
        }

        /// <summary>
        /// Stays undefined until LoadParameters derives it from ModelName, or else from Category.
        /// </summary>
        private UnitType _UnitType = UnitType.UT_Undefined;

        public UnitType UnitType
        {
            get { return _UnitType; }
            set { _UnitType = value; }
        }

        /// <summary>
        /// Accepts an instance only when its type has a PIA_ID parameter and its category is
        /// Security Devices or Electrical Equipment. Each branch tests FamilyInstance != null
        /// before Symbol is used, so a null instance returns false without throwing.
        /// </summary>
        public static bool IsZenneRia(Autodesk.Revit.DB.FamilyInstance FamilyInstance)
        {
            Autodesk.Revit.DB.FamilySymbol Symbol = FamilyInstance?.Symbol;

            if ((FamilyInstance != null
                 && Symbol.LookupParameter("PIA_ID") != null
                 && FamilyInstance.Category.Id.IntegerValue == (int) BuiltInCategory.OST_SecurityDevices)
                ||
                (FamilyInstance != null
                 && Symbol.LookupParameter("PIA_ID") != null
                 && FamilyInstance.Category.Id.IntegerValue == (int) BuiltInCategory.OST_ElectricalEquipment))
            {
                return true;
            }

            return false;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Disposes the wrapped instance and type and sets both references to null. Any member that
        /// dereferences FamilyInstance or FamilySymbol after this will throw
        /// NullReferenceException.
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
        /// Reads each value in a fixed order. Each missing required parameter adds its name and
        /// clears success, while optional ones are skipped quietly. It assumes FamilyInstance and
        /// FamilySymbol are non-null, which passing IsZenneRia in the constructor implies.
        /// </summary>
        public void LoadParameters()
        {
            bool success = true;

            #region Part Name

            // Part Name is required. An empty value falls back to the element id text; for
            // example, id 12345 gives PartName "12345".
            if (HelperFunctions.CheckForParameter("Part Name", FamilyInstance.ParametersMap))
            {
                if (string.IsNullOrEmpty(FamilyInstance.LookupParameter("Part Name").AsString()))
                {
                    PartName = FamilyInstance.Id.ToString();
                }
                else
                {
                    PartName = FamilyInstance.LookupParameter("Part Name").AsString();
                }
            }
            else
            {
                MissingParameters.Add("Part Name");
                success = false;
            }

            #endregion
         
            #region AXIS Category

            Autodesk.Revit.DB.Parameter parameter;

            // This parameter is optional, so its absence adds nothing to MissingParameters.
            Autodesk.Revit.DB.Parameter axisCategory = FamilySymbol.LookupParameter(STR_AXIS_CATEGORY);
            if (axisCategory != null)
            {
                Category = axisCategory.AsString();
            }

            #endregion
            
            #region ProductCategory

            // Read after the category parameter so that ProductCategory wins when both exist. It
            // also marks the category as generic.
            Autodesk.Revit.DB.Parameter productCategory = FamilySymbol.LookupParameter("ProductCategory");
            if (productCategory != null)
            {
                Category = productCategory.AsString();
                GenericProductCategory = true;
            }

            #endregion

            #region ProductDescription

            // ProductDescription takes priority. Assembly Description is read only when
            // ProductDescription does not exist at all, not when it exists but is empty.
            Autodesk.Revit.DB.Parameter productDescription = FamilySymbol.LookupParameter("ProductDescription");
            if (productDescription != null)
            {
                Description = productDescription.AsString();
            }
            else
            {
                Autodesk.Revit.DB.Parameter assemblyDescription = FamilySymbol.LookupParameter("Assembly Description");
                if (assemblyDescription != null)
                {
                    Description = assemblyDescription.AsString();
                }
            }

            #endregion

            #region ProductManufacturer

            // Built-in manufacturer parameter. Any exception from AsString is swallowed, and
            // Manufacturer then keeps its empty default.
            Autodesk.Revit.DB.Parameter manufacturer = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MANUFACTURER);
            if (manufacturer != null)
            {
                try
                {
                    Manufacturer = manufacturer.AsString();
                }catch {}
            }

            #endregion

            #region ModelName

            // Model name search order: ProductModelName, then its prefixed variant, then the
            // built-in Model parameter. An empty custom value also falls through to the built-in
            // one; for example, an empty ProductModelName and Model "X" give ModelName "X". Only
            // when the built-in parameter is needed and missing is its localized label added to
            // MissingParameters.
            parameter = FamilySymbol.LookupParameter("ProductModelName");
            if (parameter != null)
            {
                string pModelName = parameter?.AsString();
                if (string.IsNullOrEmpty(pModelName))
                {
                    Autodesk.Revit.DB.Parameter mfModelNumber = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
                    if (mfModelNumber != null)
                    {
                        ModelName = mfModelNumber.AsString();
                        // UnitType is derived from the chosen model name together with the type,
                        // each time a model name is set.
                        UnitType  = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
                    }
                    else
                    {
                        LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL);
                        MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL));
                        success = false;
                    }
                }
                else
                {
                    ModelName = pModelName;
                    UnitType  = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
                }
            }
            else
            {
                // Reached only when ProductModelName does not exist, and repeats the same fallback
                // chain with the prefixed model-name parameter.
                Autodesk.Revit.DB.Parameter parameter1 = FamilySymbol.LookupParameter("AXIS_ProductModelName");
                if (parameter1 != null)
                {
                    string pModelName = parameter1?.AsString();
                    if (string.IsNullOrEmpty(pModelName))
                    {
                        Autodesk.Revit.DB.Parameter mfModelNumber = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
                        if (mfModelNumber != null)
                        {
                            ModelName = mfModelNumber.AsString();
                            UnitType  = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
                        }
                        else
                        {
                            LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL);
                            MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL));
                            success = false;
                        }
                    }
                    else
                    {
                        ModelName = pModelName;
                        UnitType  = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
                    }
                }
                else
                {
                    Autodesk.Revit.DB.Parameter mfModelNumber = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
                    if (mfModelNumber != null)
                    {
                        ModelName = mfModelNumber.AsString();
                        UnitType  = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
                    }
                    else
                    {
                        LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL);
                        MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL));
                        success = false;
                    }
                }
            }

            // Used only when no unit type came from the model name. It runs after both category
            // parameters, so it sees the final Category.
            if (!string.IsNullOrEmpty(Category) && UnitType == UnitType.UT_Undefined)
            {
                UnitType = HelperFunctions.GetUnityTypeFromCategory(Category);
            }

            #endregion

            #region Offset

            // Instance elevation parameter. AsDouble returns it in Revit internal units, which are
            // feet for lengths.
            parameter = FamilyInstance.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
            if (parameter != null)
            {
                Offset = parameter.AsDouble();
            }
            else
            {
                MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.INSTANCE_ELEVATION_PARAM));
                success = false;
            }

            #endregion

            #region Max Angle

            // Read from the instance's type, like the other type-level values below.
            if (HelperFunctions.CheckForParameter(FovHorizontalMaximumText, FamilyInstance.Symbol.ParametersMap))
            {
                MaxAngle = FamilyInstance.Symbol.LookupParameter(FovHorizontalMaximumText).AsDouble();
            }
            else
            {
                MissingParameters.Add(FovHorizontalMaximumText);
                success = false;
            }

            #endregion

            #region PIA ID

            // PIA_ID must exist, but an empty or non-numeric value is not counted as missing, and
            // PIAID then stays 0. For example, "0123" parses to 123, while "12a" leaves 0.
            if (HelperFunctions.CheckForParameter("PIA_ID", FamilyInstance.Symbol.ParametersMap))
            {
                string pia_id = FamilyInstance.Symbol.LookupParameter("PIA_ID").AsString();
                if (!string.IsNullOrEmpty(pia_id))
                {
                    int piaidNumber = 0;
                    if (Int32.TryParse(pia_id, out piaidNumber))
                    {
                        PIAID = piaidNumber;
                    }
                }
            }
            else
            {
                MissingParameters.Add("PIA_ID");
                success = false;
            }
            #endregion

            #region Original Parameters

            // All optional reads share one try. The first exception skips every later read in the
            // block and leaves those fields at their defaults, and success is not changed.
            try
            {
                // Each geometry parameter holds a nested family type reference, which
                // getHousingTypePIA turns into an integer.
                if (HelperFunctions.CheckForParameter("mountingGeometry", FamilyInstance.Symbol.ParametersMap))
                {
                    MountingTypePIA = getHousingTypePIA("mountingGeometry");
                }

                if (HelperFunctions.CheckForParameter("ACCmountingGeometry", FamilyInstance.Symbol.ParametersMap))
                {
                    MountingAccessoriesTypePIA = getHousingTypePIA("ACCmountingGeometry");
                }

                if (HelperFunctions.CheckForParameter("housingGeometry", FamilyInstance.Symbol.ParametersMap))
                {
                    HousingTypePIA = getHousingTypePIA("housingGeometry");
                }

                if (HelperFunctions.CheckForParameter("ACChousingGeometry", FamilyInstance.Symbol.ParametersMap))
                {
                    HousingAccessoriesTypePIA = getHousingTypePIA("ACChousingGeometry");
                }

                if (HelperFunctions.CheckForParameter("ACCGeometry", FamilyInstance.Symbol.ParametersMap))
                {
                    AccessoriesTypePIA = getHousingTypePIA("ACCGeometry");
                }

                // Lens values are instance parameters, unlike the geometry values, which are read
                // from the type. A missing parameter leaves its nullable field null.
                if (HelperFunctions.CheckForParameter("LensVersion", FamilyInstance.ParametersMap))
                {
                    Autodesk.Revit.DB.Parameter lensVersion = FamilyInstance.LookupParameter("LensVersion");
                    if (lensVersion != null)
                    {
                        LensOption = lensVersion.AsInteger();
                    }
                }

                if (HelperFunctions.CheckForParameter("LensVersionID", FamilyInstance.ParametersMap))
                {
                    Autodesk.Revit.DB.Parameter lensVersionID = FamilyInstance.LookupParameter("LensVersionID");
                    if (lensVersionID != null)
                    {
                        LensID = lensVersionID.AsString();
                    }
                }

                // The four lettered option/ID pairs map A to LensOption1 and LensID1, B to 2, C to
                // 3 and D to 4.
                if (HelperFunctions.CheckForParameter("AXIS_CameraLensOptionA", FamilyInstance.ParametersMap))
                {
                    Autodesk.Revit.DB.Parameter lensVersion = FamilyInstance.LookupParameter("AXIS_CameraLensOptionA");
                    if (lensVersion != null)
                    {
                        LensOption1 = lensVersion.AsInteger();
                    }
                }

                if (HelperFunctions.CheckForParameter("AXIS_CameraLensIDA", FamilyInstance.ParametersMap))
                {
                    Autodesk.Revit.DB.Parameter lensVersionID = FamilyInstance.LookupParameter("AXIS_CameraLensIDA");
                    if (lensVersionID != null)
                    {
                        LensID1 = lensVersionID.AsString();
                    }
                }

                if (HelperFunctions.CheckForParameter("AXIS_CameraLensOptionB", FamilyInstance.ParametersMap))
                {
                    Autodesk.Revit.DB.Parameter lensVersion = FamilyInstance.LookupParameter("AXIS_CameraLensOptionB");
                    if (lensVersion != null)
                    {
                        LensOption2 = lensVersion.AsInteger();
                    }
                }

                if (HelperFunctions.CheckForParameter("AXIS_CameraLensIDB", FamilyInstance.ParametersMap))
                {
                    Autodesk.Revit.DB.Parameter lensVersionID = FamilyInstance.LookupParameter("AXIS_CameraLensIDB");
                    if (lensVersionID != null)
                    {
                        LensID2 = lensVersionID.AsString();
                    }
                }

                if (HelperFunctions.CheckForParameter("AXIS_CameraLensOptionC", FamilyInstance.ParametersMap))
                {
                    Autodesk.Revit.DB.Parameter lensVersion = FamilyInstance.LookupParameter("AXIS_CameraLensOptionC");
                    if (lensVersion != null)
                    {
                        LensOption3 = lensVersion.AsInteger();
                    }
                }

                if (HelperFunctions.CheckForParameter("AXIS_CameraLensIDC", FamilyInstance.ParametersMap))
                {
                    Autodesk.Revit.DB.Parameter lensVersionID = FamilyInstance.LookupParameter("AXIS_CameraLensIDC");
                    if (lensVersionID != null)
                    {
                        LensID3 = lensVersionID.AsString();
                    }
                } 
                
                if (HelperFunctions.CheckForParameter("AXIS_CameraLensOptionD", FamilyInstance.ParametersMap))
                {
                    Autodesk.Revit.DB.Parameter lensVersion = FamilyInstance.LookupParameter("AXIS_CameraLensOptionD");
                    if (lensVersion != null)
                    {
                        LensOption4 = lensVersion.AsInteger();
                    }
                }

                if (HelperFunctions.CheckForParameter("AXIS_CameraLensIDD", FamilyInstance.ParametersMap))
                {
                    Autodesk.Revit.DB.Parameter lensVersionID = FamilyInstance.LookupParameter("AXIS_CameraLensIDD");
                    if (lensVersionID != null)
                    {
                        LensID4 = lensVersionID.AsString();
                    }
                }

                // The mount position is stored as text. Only a value that parses as an integer
                // updates PlacementPIA: "2" gives 2, while an empty or null value keeps 0.
                if (HelperFunctions.CheckForParameter("AXIS AXIS_MountPosition", FamilyInstance.Symbol.ParametersMap))
                {
                    string value = FamilyInstance.Symbol.LookupParameter("AXIS AXIS_MountPosition").AsString();

                    int placement = 0;
                    if (Int32.TryParse(value, out placement))
                    {
                        PlacementPIA = placement;
                    }
                }

                // A stored 0 gives false and any other integer gives true. When the parameter is
                // absent, the field keeps its default of true.
                if (HelperFunctions.CheckForParameter("AXIS CollisionDomainSupport", FamilyInstance.Symbol.ParametersMap))
                {
                    if (FamilyInstance.Symbol.LookupParameter("AXIS CollisionDomainSupport").AsInteger() == 0)
                        this.CollisionDomainSupport = false;
                    else
                        this.CollisionDomainSupport = true;
                }


                // Same 0/non-zero rule as above. When the parameter is absent, Panoramic keeps its
                // default of false.
                if (HelperFunctions.CheckForParameter("AXIS AXIS_PanoramicCamera", FamilyInstance.Symbol.ParametersMap))
                {
                    if (FamilyInstance.Symbol.LookupParameter("AXIS AXIS_PanoramicCamera").AsInteger() == 0)
                        this.Panoramic = false;
                    else
                        this.Panoramic = true;
                }
            }
            catch { }


            #endregion

            // Set only after every section has run, so one missing value does not stop later ones
            // from loading.
            ParametersValidated = success;
        }

        /// <summary>
        /// Matches on Id alone. Unlike GetProductByPIAID, it does not check ProductSystem, so it
        /// can return true for a camera where GetProductByPIAID returns null.
        /// </summary>
        public bool CheckProductByPIAID(BindingList<ProductNew> products)
        {
            return products
                .Where(a => a.Id == PIAID)
                .FirstOrDefault() != null;
        }

        /// <summary>
        /// Matches on Id plus a ProductSystem that equals the unit suffix, ignoring case. For
        /// example, PIAID 42 in a metric family needs an entry with Id 42 and ProductSystem
        /// "_Metric" in any casing. A "_UK" suffix skips the search and returns null.
        /// </summary>
        public ProductNew GetProductByPIAID(BindingList<ProductNew> products)
        {
            string unit = GetUnitSullix();

            if (unit != @"_UK")
            {
                ProductNew pnProduct = products.Where(a => a.Id == PIAID && a.ProductSystem.ToLower() == unit.ToLower()).FirstOrDefault();
                if (pnProduct != null)
                {
                    // setPropertyData is applied to the result of Clone, not to the list entry
                    // itself.
                    ProductNew product = pnProduct.Clone();

                    setPropertyData(ref product, FamilyInstance);

                    return product;
                }
            }
            return null;
        }

        /// <summary>
        /// Markers in the family name decide first, and "(m)" is tested before "(imperial)", so a
        /// name containing both counts as metric. Otherwise the document's display unit system
        /// decides, and "_UK" is returned only when neither matches.
        /// </summary>
        private string GetUnitSullix()
        {
            if (FamilySymbol.FamilyName.Contains(@"(m)"))
            {
                return @"_Metric";
            }

            if (FamilySymbol.FamilyName.Contains(@"(imperial)"))
            {
                return @"_Imperial";
            }

            if (FamilyInstance.Document.DisplayUnitSystem == DisplayUnit.METRIC)
            {
                return @"_Metric";
            }

            if (FamilyInstance.Document.DisplayUnitSystem == DisplayUnit.IMPERIAL)
            {
                return @"_Imperial";
            }

            return @"_UK";
        }

        /// <summary>
        /// Copies the level name, ids and camera/FOV parameter values of the given instance into
        /// the product. Each parameter is optional, and a missing one leaves its product field
        /// unchanged. The level is resolved through FamilyInstance.Document but taken from
        /// pfamilyInstance.LevelId.
        /// </summary>
        private void setPropertyData(ref ProductNew pProduct, FamilyInstance pfamilyInstance)
        {
            Level pLevel = FamilyInstance.Document.GetElement(pfamilyInstance.LevelId) as Level;

            Parameter cameraNameParameter = pfamilyInstance.GetCameraNameParameter();
            if (cameraNameParameter != null)
            {
                pProduct.CameraName = cameraNameParameter.GetDisplayValue();
            }

            Parameter cameraNumberParameter = pfamilyInstance.GetCameraNumberParameter();
            if (cameraNumberParameter != null)
            {
                pProduct.CameraNumber = cameraNumberParameter.GetDisplayValue();
            }

            Parameter FOVTiltParameter          = pfamilyInstance.GetFOVTiltParameter();
            Parameter FOVPanParameter           = pfamilyInstance.GetFOVPanParameter();
            Parameter FOVActualFocalLength      = pfamilyInstance.LookupParameter("Actual_Focal_Length");
            Parameter FOVDesiredFocalLength     = pfamilyInstance.LookupParameter("Desired_Focal_Length");
            Parameter FOVDistanceToObject       = pfamilyInstance.LookupParameter("Distance_To_Object");
            Parameter FOVUpperLimit             = pfamilyInstance.LookupParameter("FOV_Upper_Limit");
            Parameter FOVBottomLimit            = pfamilyInstance.LookupParameter("FOV_Bottom_Limit");
            Parameter FOVTargetResolution       = pfamilyInstance.LookupParameter("Target_Resolution");
            Parameter FOVCorridorFormat         = pfamilyInstance.LookupParameter("Corridor_Format");

            // When GetElement does not return a Level, for example for an instance with no level,
            // Level becomes an empty string.
            pProduct.Level                      = pLevel?.Name ?? string.Empty;
            pProduct.FamilyInstanceId           = pfamilyInstance.Id.IntegerValue;
            pProduct.FamilyName                 = pfamilyInstance.Name;

            // Each FOV value is stored twice: the display string as Revit formats it and the raw
            // value in internal units.
            if (FOVTiltParameter != null)
            {
                pProduct.FOVTilt = FOVTiltParameter.GetDisplayValue();
                pProduct.FOVTiltValue = FOVTiltParameter.AsDouble();
            }

            if (FOVPanParameter != null)
            {
                pProduct.FOVPan = FOVPanParameter.GetDisplayValue();
                pProduct.FOVPanValue = FOVPanParameter.AsDouble();
            }

            if (FOVActualFocalLength != null)
            {
                pProduct.FOVActualFocalLength = FOVActualFocalLength.GetDisplayValue();
                pProduct.FOVActualFocalLengthValue = FOVActualFocalLength.AsDouble();
            }

            if (FOVDesiredFocalLength != null)
            {
                pProduct.FOVDesiredFocalLength = FOVDesiredFocalLength.GetDisplayValue();
                pProduct.FOVDesiredFocalLengthValue = FOVDesiredFocalLength.AsDouble();
            }

            if (FOVDistanceToObject != null)
            {
                pProduct.FOVDistanceToObject = FOVDistanceToObject.GetDisplayValue();
                pProduct.FOVDistanceToObjectValue = FOVDistanceToObject.AsDouble();
            }

            if (FOVUpperLimit != null)
            {
                pProduct.FOVUpperLimit = FOVUpperLimit.GetDisplayValue();
                pProduct.FOVUpperLimitValue = FOVUpperLimit.AsDouble();
            }

            if (FOVBottomLimit != null)
            {
                pProduct.FOVBottomLimit = FOVBottomLimit.GetDisplayValue();
                pProduct.FOVBottomLimitValue = FOVBottomLimit.AsDouble();
            }

            if (FOVTargetResolution != null)
            {
                pProduct.FOVTargetResolution = FOVTargetResolution.GetDisplayValue();
                // Target resolution is read as an integer, unlike the double values above.
                pProduct.FOVTargetResolutionValue = FOVTargetResolution.AsInteger();
            }

            if (FOVCorridorFormat != null)
            {
                // Corridor format is a yes/no integer: Convert.ToBoolean turns 0 into false and
                // any other value into true, and the raw integer is also kept.
                pProduct.CorridorFormat = Convert.ToBoolean(FOVCorridorFormat.AsInteger());
                pProduct.CorridorFormatValue = FOVCorridorFormat.AsInteger();
            }
        }

        /// <summary>
        /// Uses the same GetByName search as GetProductByName, so both agree on whether a match
        /// exists.
        /// </summary>
        public bool CheckProductByName(BindingList<ProductNew> products)
        {
            return GetByName(products) != null;
        }

        /// <summary>
        /// Returns a Clone of the match, filled with this instance's data, or null when GetByName
        /// finds nothing.
        /// </summary>
        public ProductNew GetProductByName(BindingList<ProductNew> products)
        {
            ProductNew product = GetByName(products);
            if (product != null)
            {
                ProductNew clonedProduct = product.Clone();
                setPropertyData(ref clonedProduct, FamilyInstance);
                return clonedProduct;
            }
            else
            {
                return product;
            }
        }

        /// <summary>
        /// Tries file names in order and keeps the first hit. The order is the exact family name,
        /// then the family name plus the unit postfix, then, with "* " and "# " removed, the "# "
        /// and "* " forms with the postfix, then the "* " and "# " forms without it. For example,
        /// family "* Cam" in a metric document tries "* Cam", "* Cam(m)", "# Cam(m)", "* Cam(m)",
        /// "* Cam", "# Cam".
        /// </summary>
        private ProductNew GetByName(BindingList<ProductNew> products)
        {
            string unitPostfix = string.Empty;
            if (!(FamilyInstance.Symbol.FamilyName.EndsWith("(m)", StringComparison.InvariantCultureIgnoreCase) && FamilyInstance.Symbol.FamilyName.EndsWith("(imperial)", StringComparison.InvariantCultureIgnoreCase)))
            {
                // A display unit system other than metric or imperial leaves the postfix empty, so
                // the postfixed attempts repeat the bare names.
                switch (FamilyInstance.Document.DisplayUnitSystem)
                {
                    case DisplayUnit.METRIC:
                        unitPostfix = "(m)";
                        break;
                    case DisplayUnit.IMPERIAL:
                        unitPostfix = "(imperial)";
                        break;
                }
            }

            ProductNew product = products.Where(a => a.Files.Filename == $"{FamilyInstance.Symbol.FamilyName}{string.Empty}").FirstOrDefault();
            if (product == null)
            {
                product = products.Where(a => a.Files.Filename == $"{FamilyInstance.Symbol.FamilyName}{unitPostfix}").FirstOrDefault();
            }

            string clearedName = FamilyInstance.Symbol.FamilyName;
            // Replace removes the markers anywhere in the name, not only at the start.
            clearedName = clearedName.Replace("* ", "");
            clearedName = clearedName.Replace("# ", "");
            if (product == null)
            {
                product = products.Where(a => a.Files.Filename == $"# {clearedName}{unitPostfix}").FirstOrDefault();
                if (product == null)
                {
                    product = products.Where(a => a.Files.Filename == $"* {clearedName}{unitPostfix}").FirstOrDefault();
                }

                if (product == null)
                {
                    product = products.Where(a => a.Files.Filename == $"* {clearedName}{string.Empty}").FirstOrDefault();
                }

                if (product == null)
                {
                    product = products.Where(a => a.Files.Filename == $"# {clearedName}{string.Empty}").FirstOrDefault();
                }
            }

            return product;
        }

        /// <summary>
        /// Reads an ElementId-valued type parameter, resolves it to a NestedFamilyTypeReference and
        /// parses the type name as an integer. The "0. None" family, the " - FOV - " type name, a
        /// non-reference element and a non-numeric name all give 0; a type name "123" gives 123.
        /// </summary>
        private int getHousingTypePIA(string type)
        {
            ElementId elementId = FamilyInstance.Symbol.LookupParameter(type).AsElementId();
            NestedFamilyTypeReference houseType = FamilyInstance.Document.GetElement(elementId) as NestedFamilyTypeReference;
            if (houseType != null)
            {
                string family = houseType.FamilyName;
                string piaID = houseType.TypeName;

                if (houseType.FamilyName == "0. None" || houseType.TypeName == " - FOV - ")
                    return 0;

                int rtn;
                if (int.TryParse(piaID, out rtn))
                    return rtn;
            }
            return 0;
        }

        /// <summary>
        /// Deletes the FilledRegion and DirectShape elements whose GetComment text equals this
        /// instance's integer id, for example "12345". Revit requires an open transaction for both
        /// the unpinning and the deletion.
        /// </summary>
        public void DeleteCollisionDetection()
        {
            #region FilledRegion
            // Collects the ids of every FilledRegion whose comment holds this instance's id; an
            // empty list skips the deletion.
            List<ElementId> idList = FamilyInstance.Document.GetElements<FilledRegion>()
                      .Where(a => a.GetComment() == FamilyInstance.Id.IntegerValue.ToString()).Select(a => a.Id).ToList();
            if (idList.Count > 0)
            {
                FilledRegion filledRegion = FamilyInstance.Document.GetElement(idList.First()) as FilledRegion;
                if (filledRegion.Pinned)
                {
                    filledRegion.Pinned = false;
                }
                FamilyInstance.Document.Delete(idList);
            }
            #endregion

            #region DirectShape
            // Same comment match and deletion as above, for DirectShape elements.
            List<ElementId> idList2 = FamilyInstance.Document.GetElements<DirectShape>()
                      .Where(a => a.GetComment() == FamilyInstance.Id.IntegerValue.ToString()).Select(a => a.Id).ToList();
            if (idList2.Count > 0)
            {
                DirectShape directShape = FamilyInstance.Document.GetElement(idList2.First()) as DirectShape;
                if (directShape.Pinned)
                {
                    directShape.Pinned = false;
                }
                FamilyInstance.Document.Delete(idList2);
            }

            #endregion
        }

        /// <summary>
        /// Returns "(m)" for a metric display unit system, "(imperial)" for imperial, and an empty
        /// string otherwise, following the same rule as the postfix in GetByName.
        /// </summary>
        public string GetSuffix()
        {
            string unitPostfix = string.Empty;

            if (!(FamilyInstance.Symbol.FamilyName.EndsWith("(m)", StringComparison.InvariantCultureIgnoreCase) && 
                FamilyInstance.Symbol.FamilyName.EndsWith("(imperial)", StringComparison.InvariantCultureIgnoreCase)))
            {
                switch (FamilyInstance.Document.DisplayUnitSystem)
                {
                    case DisplayUnit.METRIC:
                        unitPostfix = "(m)";
                        break;
                    case DisplayUnit.IMPERIAL:
                        unitPostfix = "(imperial)";
                        break;
                }
            }

            return unitPostfix;
        }

        /// <summary>
        /// Removes "* " and "# " wherever they occur in the name; for example, "# Cam" gives "Cam".
        /// </summary>
        public string GetFamilyName()
        {
            return FamilyInstance.Symbol.FamilyName.Replace("* ", "").Replace("# ", "");
        }
        #region Original Parameters

        /// <summary>
        /// Set true by the constructor and replaced by the result of LoadParameters. False means at
        /// least one name was added to MissingParameters during that load.
        /// </summary>
        private bool _ParametersValidated;

        public bool ParametersValidated
        {
            get { return _ParametersValidated; }
            set { _ParametersValidated = value; }
        }

        /// <summary>
        /// Instance elevation in Revit internal units. It stays 0 when the elevation parameter is
        /// missing.
        /// </summary>
        private double _Offset;

        public double Offset
        {
            get { return _Offset; }
            set { _Offset = value; }
        }

        /// <summary>
        /// Stays 0 when the geometry parameter is absent, points to the None family, has a
        /// non-numeric type name or is skipped by an earlier exception. The same holds for the four
        /// housing/accessory fields below.
        /// </summary>
        private int _MountingTypePIA;

        public int MountingTypePIA
        {
            get { return _MountingTypePIA; }
            set { _MountingTypePIA = value; }
        }

        private int _MountingAccessoriesTypePIA;

        public int MountingAccessoriesTypePIA
        {
            get { return _MountingAccessoriesTypePIA; }
            set { _MountingAccessoriesTypePIA = value; }
        }

        private int _HousingTypePIA;

        public int HousingTypePIA
        {
            get { return _HousingTypePIA; }
            set { _HousingTypePIA = value; }
        }

        private int _HousingAccessoriesTypePIA;

        public int HousingAccessoriesTypePIA
        {
            get { return _HousingAccessoriesTypePIA; }
            set { _HousingAccessoriesTypePIA = value; }
        }

        private int _AccessoriesTypePIA;

        public int AccessoriesTypePIA
        {
            get { return _AccessoriesTypePIA; }
            set { _AccessoriesTypePIA = value; }
        }

        /// <summary>
        /// Set only from a type parameter value that parses as an integer; otherwise it stays 0.
        /// </summary>
        private int _PlacementPIA;

        public int PlacementPIA
        {
            get { return _PlacementPIA; }
            set { _PlacementPIA = value; }
        }

        /// <summary>
        /// Defaults to true, so a type without the support parameter counts as supporting collision
        /// domains.
        /// </summary>
        private bool _CollisionDomainSupport = true;

        public bool CollisionDomainSupport
        {
            get { return _CollisionDomainSupport; }
            set { _CollisionDomainSupport = value; }
        }

        private bool _Panoramic;

        public bool Panoramic
        {
            get { return _Panoramic; }
            set { _Panoramic = value; }
        }

        /// <summary>
        /// Stays null until a LensVersion instance parameter is read. The numbered option/ID fields
        /// below follow the same rule for their lettered parameters.
        /// </summary>
        private int? _lensOption;

        public int? LensOption
        {
            get { return _lensOption; }
            set { _lensOption = value; }
        }

        private string _lensID;

        public string LensID
        {
            get { return _lensID; }
            set { _lensID = value; }

        }

        private int? _lensOption1;

        public int? LensOption1
        {
            get { return _lensOption1; }
            set { _lensOption1 = value; }
        }

        private string _lensID1;

        public string LensID1
        {
            get { return _lensID1; }
            set { _lensID1 = value; }

        }

        private int? _lensOption2;

        public int? LensOption2
        {
            get { return _lensOption2; }
            set { _lensOption2 = value; }
        }

        private string _lensID2;

        public string LensID2
        {
            get { return _lensID2; }
            set { _lensID2 = value; }

        }

        private int? _lensOption3;

        public int? LensOption3
        {
            get { return _lensOption3; }
            set { _lensOption3 = value; }
        }

        private string _lensID3;

        public string LensID3
        {
            get { return _lensID3; }
            set { _lensID3 = value; }

        }

        private int? _lensOption4;

        public int? LensOption4
        {
            get { return _lensOption4; }
            set { _lensOption4 = value; }
        }

        private string _lensID4;

        public string LensID4
        {
            get { return _lensID4; }
            set { _lensID4 = value; }

        }
        #endregion



        /// <summary>
        /// Scans every View3D for an entity of the given schema whose stored camera id is this
        /// instance. With at most one FOV, the first such view is returned regardless of its FOV
        /// id; otherwise the stored FOV id must equal fovIDName. For example, with two FOVs and
        /// fovIDName "B", a view storing FOV id "A" is skipped. It returns null when no view
        /// matches.
        /// </summary>
        public ElementId GetAssociated3dView(Document doc, Schema schema, string fovIDName)
        {
            foreach (ElementId item in new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElementIds().ToList())
            {
                View3D view = doc.GetElement(item) as View3D;
                if (view == null)
                    continue;

                Entity entity = view.GetEntity(schema);
                // A view with no data for the schema yields an invalid entity, which IsValid
                // filters out.
                if (entity != null && entity.IsValid())
                {
                    ElementId cameraId = entity.Get<ElementId>(HelperFunctions.cameraSchemaElementId);
                    // A stored id equal to InvalidElementId means no camera is linked to the view,
                    // so it is skipped.
                    if (cameraId != null && cameraId.IntegerValue != ElementId.InvalidElementId.IntegerValue)
                    {
                        string FOVID = entity.Get<string>(HelperFunctions.cameraSchemaFOVID);
                        if (FOVID != null && FamilyInstance.Id == cameraId)
                        {
                            if ((this != null && this.FOV?.Count <=1) || ((this != null && this.FOV?.Count > 1) && FOVID == fovIDName))
                            {
                                return item;
                            }
                        }
                    }
                }
            }
            return null;
        }

        #endregion Methods
    }
}
