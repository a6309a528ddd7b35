/*
 * Wraps one Revit family instance that stands for a camera: it reads the instance's and its type's
 * parameters into properties and collects the nested field-of-view subcomponents. The constructor
 * first checks the element with IsZenneRia. If that fails, it only sets Valid to false. Otherwise
 * it calls LoadParameters, which fills names, category, unit type, offset, angle, PIA ids and lens
 * options, adds the label of every required parameter it cannot find to MissingParameters, and
 * sets ParametersValidated. The product methods look up ProductNew catalogue entries by PIAID and
 * unit system, or by several file-name variants of the family name, and return clones filled with
 * the instance's current field-of-view values. The remaining methods find or delete filled regions
 * and direct shapes whose comment mentions the instance id, and find the 3D view linked to the
 * camera through extensible storage.
 */
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using log4net;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace PelteDex.PridaDor.Functions
{
    public class AxisCamera : IDisposable
    {
        #region Fields

        /// <summary>
        /// Holds one FieldOfView per nested subcomponent whose family name starts with
        /// "cCD_Attribute_Res_". It stays empty when the element fails IsZenneRia or has no such
        /// subcomponents, and GetCollisionDomains and GetAssociated3dView change how they match
        /// depending on whether it holds more than one entry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<FieldOfView> _FOV;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FamilyInstance _FamilyInstance;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FamilySymbol _FamilySymbol;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _Valid = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _MaxAngle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ModelName = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _PartName = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Category = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Description = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _PIAID;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ViewName = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _GenericProductCategory = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Manufacturer = string.Empty;

        /// <summary>
        /// Collects the localized labels of required parameters that LoadParameters could not find,
        /// in the order it checks them. Nothing in this class clears it, so each call to
        /// LoadParameters appends to whatever is already there.
        /// </summary>
        public List<string> MissingParameters = new List<string>();

        /// <summary>
        /// Keeps the element passed to the constructor so FillMissingProductParameters can reach
        /// its Document after construction.
        /// </summary>
        private Element AXISCameraElement;

        /// <summary>
        /// Starts as Camera. LoadParameters derives the unit type from the category only while it
        /// is still Camera after the model-name step, so any other value set from the model name
        /// wins over the category.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UnitType _unitType = UnitType.Camera;

        /// <summary>
        /// Starts true and is overwritten at the end of LoadParameters with the accumulated result
        /// of its checks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ParametersValidated = true;

        /// <summary>
        /// Instance elevation read in LoadParameters; it stays 0 when that parameter is missing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _Offset = 0;

        /// <summary>
        /// These PIA fields hold numbers that GetAdMainPartPIA parses from nested type names. A
        /// value of 0 means the parameter was absent, pointed to no nested type, named the excluded
        /// family, was "None", or was not numeric.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _MountingTypePIA = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _MountingAccessoriesTypePIA = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _HousingTypePIA = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _HousingAccessoriesTypePIA = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _AccessoriesTypePIA = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _PlacementPIA = 0;

        /// <summary>
        /// Defaults to true and is set to false only when the working-drawing placement parameter
        /// exists and reads 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _CollisionDomainSupport = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _Panoramic = false;

        /// <summary>
        /// Each lens option and lens id stays null unless the matching instance parameter exists.
        /// The options are integers and the ids are strings, read without parsing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _LensOption = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LensID = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _LensOption1 = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LensID1 = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _LensOption2 = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LensID2 = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _LensOption3 = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LensID3 = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _LensOption4 = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _LensID4 = null;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Builds the wrapper and loads everything at once. Invalid elements keep default values,
        /// and the field-of-view list is filled only after LoadParameters has run.
        /// </summary>
        public AxisCamera(Element AXISCameraElement)
        {
            _FOV = new List<FieldOfView>();

            _Valid = true;
            _ModelName = string.Empty;
            _PartName = string.Empty;
            _Category = string.Empty;
            _Description = string.Empty;
            _Manufacturer = string.Empty;

            _ViewName = string.Empty;
            _GenericProductCategory = false;

            ParametersValidated = true;

            this.AXISCameraElement = AXISCameraElement; //set to global for later use

            // The `as` cast yields null when the element is not a FamilyInstance. IsZenneRia
            // returns false for null, so such elements take the Valid = false branch.
            FamilyInstance = (AXISCameraElement as FamilyInstance)!;

            // The null-conditional keeps FamilySymbol null rather than throwing when the cast
            // above failed.
            FamilySymbol = (FamilyInstance?.Symbol);

            if (IsZenneRia(FamilyInstance))
            {
                // Gets the ids of the nested subcomponents of the instance. The field-of-view
                // parts are picked from these by family name.
                var subCompIds = FamilyInstance.GetSubComponentIds();

                // The query is lazy: it runs once for Count and again for the foreach. Each
                // subcomponent is resolved through the document and read as a FamilyInstance
                // before its family name is tested against the prefix.
                var FOVCamerasIds = subCompIds.Where(a => (AXISCameraElement.Document.GetElement(a) as FamilyInstance)!.Symbol.Family.Name.StartsWith("cCD_Attribute_Res_"));

                // Runs before the early return below, so a camera with no field-of-view
                // subcomponents still has its parameters and validation state loaded.
                LoadParameters();

                // With no field-of-view subcomponents the constructor returns here, so ViewName
                // stays empty while Valid stays true.
                if (FOVCamerasIds.Count() < 1)
                    return;

                foreach (var FOVCameraId in FOVCamerasIds)
                {
                    // Each FieldOfView gets the document, its subcomponent id and this camera. The
                    // list order follows the order of the subcomponent ids.
                    FieldOfView FOVCamera = new FieldOfView(AXISCameraElement.Document, FOVCameraId, this);
                    FOV.Add(FOVCamera);
                }

                // Combines the two loaded names. For example, ModelName "Q1" and PartName "12345"
                // give "Q1 - 12345".
                ViewName = ModelName + " - " + PartName;
            }
            else
            {
                // Only this flag changes. Every other property keeps the default set above.
                Valid = false;
            }
        }

        #endregion Constructors

        #region Properties

        public List<FieldOfView> FOV { get => _FOV; set => _FOV = value; }

        /// <summary>
        /// Text berörande maximal horisontell vridning
        /// </summary>
        public string FovHorizontalMaximumText
        {
            // Returns a fixed, non-localized parameter name. LoadParameters reads the maximum
            // angle through the localized helper name instead.
            get { return "Fov_Horizontal_Max"; }
        }

        public FamilyInstance FamilyInstance
        {
            get { return _FamilyInstance; }
            set { _FamilyInstance = value; }
        }

        public FamilySymbol FamilySymbol
        {
            get { return _FamilySymbol; }
            set { _FamilySymbol = value; }
        }

        public bool Valid { get => _Valid; set => _Valid = value; }

        public double MaxAngle { get => _MaxAngle; set => _MaxAngle = value; }

        public string ModelName { get => _ModelName; set => _ModelName = value; }

        public string PartName { get => _PartName; set => _PartName = value; }

        public string Category { get => _Category; set => _Category = value; }

        public string Description { get => _Description; set => _Description = value; }

        public int PIAID { get => _PIAID; set => _PIAID = value; }

        public string ViewName { get => _ViewName; set => _ViewName = value; }

        public bool GenericProductCategory { get => _GenericProductCategory; set => _GenericProductCategory = value; }

        public string Manufacturer { get => _Manufacturer; set => _Manufacturer = value; }

        public UnitType UnitType { get => _unitType; set => _unitType = value; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Accepts an instance only if it is not null, its type has an "AXIS_ArticleNumber"
        /// parameter, and its category is either Security Devices or Electrical Equipment. The
        /// constructor uses this as the gate for all loading.
        /// </summary>
        public static bool IsZenneRia(FamilyInstance FamilyInstance)
        {
            var type = FamilyInstance?.Symbol;

            // The two halves of the OR differ only in the category compared. A null instance
            // short-circuits both halves to false before Symbol or Category is touched.
            bool axisObj = (FamilyInstance is not null &&
                type.LookupParameter("AXIS_ArticleNumber") is not null &&
                FamilyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_SecurityDevices)
                ||
                (FamilyInstance is not null &&
                type.LookupParameter("AXIS_ArticleNumber") is not null &&
                FamilyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_ElectricalEquipment);

            if (axisObj)
                return true;

            return false;
        }

        /// <summary>
        /// Disposes the Revit API wrappers held by this object and clears the references. Members
        /// that read FamilyInstance or FamilySymbol must not be called after this.
        /// </summary>
        public void Dispose()
        {
            if (FamilyInstance is not null)
            {
                FamilyInstance.Dispose();
                FamilyInstance = null;
            }

            if (FamilySymbol is not null)
            {
                FamilySymbol.Dispose();
                FamilySymbol = null;
            }
        }

        /// <summary>
        /// Reads the values in a fixed order and counts a required parameter as missing whenever it
        /// is absent. The required parameters are part name, model name, elevation, maximum
        /// horizontal angle and PIA id. Optional values are read inside a try block that swallows
        /// errors, and the accumulated result is stored in ParametersValidated only at the end.
        /// </summary>
        public void LoadParameters()
        {
            // Starts true and is only ever set to false below, so one missing required parameter
            // is enough to fail validation.
            var valid = true;

            // Part name comes from the instance. When the parameter exists but is empty, the
            // element id text is used instead, for example "12345".
            if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.PartName.GetLocalizedValue(), FamilyInstance!.ParametersMap))
            {
                if (string.IsNullOrEmpty(FamilyInstance.LookupParameter(AxisLocalizationHelper.PartName.GetLocalizedValue()).AsString()))
                    PartName = FamilyInstance.Id.ToString();
                else
                    PartName = FamilyInstance.LookupParameter(AxisLocalizationHelper.PartName.GetLocalizedValue()).AsString();
            }
            else
            {
                MissingParameters.Add(AxisLocalizationHelper.PartName.GetLocalizedValue());
                valid = false;
            }

            //Get Product Category
            var ProductCategory_Global = FamilySymbol!.LookupParameter(ParameterHelper.ProductCategory.GetParameterValue(IdType.Global, ParameterType.Primary));
            // Product category comes from the type. When the parameter is absent, Category stays
            // as it was.
            if (ProductCategory_Global is not null)
                Category = ProductCategory_Global.AsString();

            //Get generic category
            var GenericProductCategory_Global = FamilySymbol.LookupParameter(ParameterHelper.GenericProductCategory.GetParameterValue(IdType.Global, ParameterType.Extended));
            // When the generic category parameter exists, its value replaces the product category
            // read just above and GenericProductCategory is set to true.
            if (GenericProductCategory_Global is not null)
            {
                Category = GenericProductCategory_Global.AsString();
                GenericProductCategory = true;
            }

            // Description prefers the primary description parameter and uses the extended
            // product-description parameter only when the primary one does not exist at all, not
            // when it is merely empty.
            var Description_Global = FamilySymbol.LookupParameter(ParameterHelper.Description.GetParameterValue(IdType.Global, ParameterType.Primary));
            if (Description_Global is not null)
            {
                Description = Description_Global.AsString();
            }
            else
            {
                var Description2_Global = FamilySymbol.LookupParameter(ParameterHelper.ProductDescription.GetParameterValue(IdType.Global, ParameterType.Extended));
                if (Description2_Global is not null)
                {
                    Description = Description2_Global.AsString();
                }
            }

            // Manufacturer comes from the built-in model-manufacturer parameter. Any exception
            // while reading it is swallowed, leaving Manufacturer empty.
            var Manufacturer_Param = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MANUFACTURER);
            if (Manufacturer_Param is not null)
            {
                try
                {
                    Manufacturer = Manufacturer_Param.AsString();
                }
                catch (Exception)
                {
                }
            }

            // The model name is resolved in order: the primary model-name parameter, then the
            // extended unit-name parameter, then the built-in Model parameter. If the primary
            // parameter exists but is empty, the code goes straight to the built-in Model
            // parameter and skips the extended one. Whichever source supplies the name also drives
            // GetUnitTypeFromModel.
            var ModelName_Global = FamilySymbol.LookupParameter(ParameterHelper.ModelName.GetParameterValue(IdType.Global, ParameterType.Primary));
            if (ModelName_Global is not null)
            {
                var uNameText = ModelName_Global?.AsString();

                if (string.IsNullOrEmpty(uNameText))
                {
                    // Fallback when the primary model name is empty. Only a missing built-in Model
                    // parameter marks the data invalid; an empty value is accepted.
                    var TryParseModelType = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
                    if (TryParseModelType is not null)
                    {
                        ModelName = TryParseModelType.AsString();
                        UnitType = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
                    }
                    else
                    {
                        LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL);
                        MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL));
                        valid = false;
                    }
                }
                else
                {
                    ModelName = uNameText;
                    UnitType = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
                }
            }
            else
            {
                // Reached only when the primary model-name parameter does not exist. This branch
                // repeats the empty-or-missing handling with the extended unit-name parameter.
                var ModelName_Extended = FamilySymbol.LookupParameter(ParameterHelper.UnitName.GetParameterValue(IdType.Global, ParameterType.Extended));
                if (ModelName_Extended is not null)
                {
                    var uNameText = ModelName_Extended?.AsString();

                    if (string.IsNullOrEmpty(uNameText))
                    {
                        var TryParseModelType = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
                        if (TryParseModelType is not null)
                        {
                            ModelName = TryParseModelType.AsString();
                            UnitType = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
                        }
                        else
                        {
                            LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL);
                            MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL));
                            valid = false;
                        }
                    }
                    else
                    {
                        ModelName = uNameText;
                        UnitType = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
                    }
                }
                else
                {
                    // Neither named parameter exists, so the built-in Model parameter is the only
                    // remaining source for the model name.
                    var TryParseModelType = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
                    if (TryParseModelType is not null)
                    {
                        ModelName = TryParseModelType.AsString();
                        UnitType = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
                    }
                    else
                    {
                        LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL);
                        MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL));
                        valid = false;
                    }
                }
            }

            // The category refines the unit type only while the model-based lookup left it at the
            // default Camera. For example, an empty category, or a model that already mapped to
            // another type, leaves UnitType unchanged.
            if (!string.IsNullOrEmpty(Category) && UnitType == UnitType.Camera)
            {
                UnitType = HelperFunctions.GetUnityTypeFromCategory(Category);
            }

            // Offset is the instance elevation as a raw double in Revit internal units. A missing
            // parameter leaves Offset at 0 and marks the data invalid.
            var OffsetParam = FamilyInstance!.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
            if (OffsetParam is not null)
                Offset = OffsetParam.AsDouble();
            else
            {
                MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.INSTANCE_ELEVATION_PARAM));
                valid = false;
            }

            // The maximum horizontal angle is read from the type as a raw double. When the
            // parameter is absent, MaxAngle keeps its current value and validation fails.
            if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.FovHorizontalMaximum.GetLocalizedValue(), FamilyInstance.Symbol!.ParametersMap))
            {
                MaxAngle = FamilyInstance.Symbol.LookupParameter(AxisLocalizationHelper.FovHorizontalMaximum.GetLocalizedValue()).AsDouble();
            }
            else
            {
                MissingParameters.Add(AxisLocalizationHelper.FovHorizontalMaximum.GetLocalizedValue());
                valid = false;
            }

            // PIAID comes from a text parameter on the type. An empty or non-numeric value leaves
            // PIAID at 0 without failing validation; only a missing parameter fails it.
            if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.PIA_ID.GetLocalizedValue(), FamilyInstance.Symbol!.ParametersMap))
            {
                var Id = FamilyInstance.Symbol.LookupParameter(AxisLocalizationHelper.PIA_ID.GetLocalizedValue()).AsString();
                if (!string.IsNullOrEmpty(Id))
                {
                    int ReId = 0;
                    if (int.TryParse(Id, out ReId))
                    {
                        PIAID = ReId;
                    }
                }
            }
            else
            {
                MissingParameters.Add(AxisLocalizationHelper.PIA_ID.GetLocalizedValue());
                valid = false;
            }

            // Everything in this block is optional. If any read throws, the remaining optional
            // values are skipped silently, and none of them adds to MissingParameters or changes
            // the validation result.
            try
            {
                // The five accessory PIA values come from type parameters through
                // GetAdMainPartPIA. Each one is read only after CheckForParameter confirms the
                // parameter exists, since GetAdMainPartPIA relies on it being present.
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.MountingType.GetLocalizedValue(), FamilyInstance.Symbol!.ParametersMap))
                {
                    MountingTypePIA = GetAdMainPartPIA(AxisLocalizationHelper.MountingType.GetLocalizedValue());
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.MountingAccessories.GetLocalizedValue(), FamilyInstance.Symbol!.ParametersMap))
                {
                    MountingAccessoriesTypePIA = GetAdMainPartPIA(AxisLocalizationHelper.MountingAccessories.GetLocalizedValue());
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.ModelHousings.GetLocalizedValue(), FamilyInstance.Symbol!.ParametersMap))
                {
                    HousingTypePIA = GetAdMainPartPIA(AxisLocalizationHelper.ModelHousings.GetLocalizedValue());
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.HousingAccessories.GetLocalizedValue(), FamilyInstance.Symbol!.ParametersMap))
                {
                    HousingAccessoriesTypePIA = GetAdMainPartPIA(AxisLocalizationHelper.HousingAccessories.GetLocalizedValue());
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.Accessories.GetLocalizedValue(), FamilyInstance.Symbol!.ParametersMap))
                {
                    AccessoriesTypePIA = GetAdMainPartPIA(AxisLocalizationHelper.Accessories.GetLocalizedValue());
                }
                // The lens options and lens ids are read from the instance's own parameters,
                // unlike the accessory values above, which come from the type.
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.LensOption.GetLocalizedValue(), FamilyInstance.ParametersMap))
                {
                    var lensOption = FamilyInstance.LookupParameter(AxisLocalizationHelper.LensOption.GetLocalizedValue());

                    if (lensOption is not null)
                    {
                        LensOption = lensOption.AsInteger();
                    }
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.PIALensID.GetLocalizedValue(), FamilyInstance.ParametersMap))
                {
                    var lensOption = FamilyInstance.LookupParameter(AxisLocalizationHelper.PIALensID.GetLocalizedValue());

                    if (lensOption is not null)
                    {
                        LensID = lensOption.AsString();
                    }
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.LensOption1.GetLocalizedValue(), FamilyInstance.ParametersMap))
                {
                    var lensOption = FamilyInstance.LookupParameter(AxisLocalizationHelper.LensOption1.GetLocalizedValue());

                    if (lensOption is not null)
                    {
                        LensOption1 = lensOption.AsInteger();
                    }
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.PIA_LensID1.GetLocalizedValue(), FamilyInstance.ParametersMap))
                {
                    var lensOption = FamilyInstance.LookupParameter(AxisLocalizationHelper.PIA_LensID1.GetLocalizedValue());

                    if (lensOption is not null)
                    {
                        LensID1 = lensOption.AsString();
                    }
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.LensOption2.GetLocalizedValue(), FamilyInstance.ParametersMap))
                {
                    var lensOption = FamilyInstance.LookupParameter(AxisLocalizationHelper.LensOption2.GetLocalizedValue());

                    if (lensOption is not null)
                    {
                        LensOption2 = lensOption.AsInteger();
                    }
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.PIA_LensID2.GetLocalizedValue(), FamilyInstance.ParametersMap))
                {
                    var lensOption = FamilyInstance.LookupParameter(AxisLocalizationHelper.PIA_LensID2.GetLocalizedValue());

                    if (lensOption is not null)
                    {
                        LensID2 = lensOption.AsString();
                    }
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.LensOption3.GetLocalizedValue(), FamilyInstance.ParametersMap))
                {
                    var lensOption = FamilyInstance.LookupParameter(AxisLocalizationHelper.LensOption3.GetLocalizedValue());

                    if (lensOption is not null)
                    {
                        LensOption3 = lensOption.AsInteger();
                    }
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.PIA_LensID3.GetLocalizedValue(), FamilyInstance.ParametersMap))
                {
                    var lensOption = FamilyInstance.LookupParameter(AxisLocalizationHelper.PIA_LensID3.GetLocalizedValue());

                    if (lensOption is not null)
                    {
                        LensID3 = lensOption.AsString();
                    }
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.LensOption4.GetLocalizedValue(), FamilyInstance.ParametersMap))
                {
                    var lensOption = FamilyInstance.LookupParameter(AxisLocalizationHelper.LensOption4.GetLocalizedValue());

                    if (lensOption is not null)
                    {
                        LensOption4 = lensOption.AsInteger();
                    }
                }
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.PIA_LensID4.GetLocalizedValue(), FamilyInstance.ParametersMap))
                {
                    var lensOption = FamilyInstance.LookupParameter(AxisLocalizationHelper.PIA_LensID4.GetLocalizedValue());

                    if (lensOption is not null)
                    {
                        LensID4 = lensOption.AsString();
                    }
                }
                // The placement PIA is parsed from a text parameter on the type and stays 0 when
                // the text is not an integer.
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.PIA_Placement.GetLocalizedValue(), FamilyInstance.Symbol!.ParametersMap))
                {
                    var PlacementTypeParam = FamilyInstance.Symbol.LookupParameter(AxisLocalizationHelper.PIA_Placement.GetLocalizedValue()).AsString();
                    int PlacementID = 0;
                    if (int.TryParse(PlacementTypeParam, out PlacementID))
                    {
                        PlacementPIA = PlacementID;
                    }
                }
                // Any non-zero integer turns collision-domain support on. A missing parameter
                // leaves the default, true.
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.PIA_WorkingDrawingPlacement.GetLocalizedValue(), FamilyInstance.Symbol!.ParametersMap))
                {
                    var PlacementTypeParam = FamilyInstance.Symbol.LookupParameter(AxisLocalizationHelper.PIA_WorkingDrawingPlacement.GetLocalizedValue()).AsInteger();

                    if (PlacementTypeParam == 0)
                        CollisionDomainSupport = false;
                    else
                        CollisionDomainSupport = true;
                }
                // Panoramic works the same way: 0 means false and any other integer means true. A
                // missing parameter leaves it false.
                if (HelperFunctions.CheckForParameter(AxisLocalizationHelper.Camera_Model_Panoramic.GetLocalizedValue(), FamilyInstance.Symbol!.ParametersMap))
                {
                    int pano = FamilyInstance.Symbol.LookupParameter(AxisLocalizationHelper.Camera_Model_Panoramic.GetLocalizedValue()).AsInteger();

                    if (pano == 0)
                        Panoramic = false;
                    else
                        Panoramic = true;
                }
            }
            catch
            {
            }

            // Only the required-parameter checks above affect this result. Failures inside the
            // optional try block never do.
            ParametersValidated = valid;
        }

        /// <summary>
        /// Matches on PIAID alone and ignores the unit system, so it can return true where
        /// GetProductByPIAID returns null.
        /// </summary>
        public bool CheckProductByPIAID(BindingList<ProductNew> products)
        {
            var product = products.Where(a => a.Id == PIAID).FirstOrDefault();

            if (product is not null)
                return true;

            return false;
        }

        /// <summary>
        /// Get ProductNew by PIAID from defined list
        /// </summary>
        /// <param name="products"></param>
        /// <returns></returns>
        public ProductNew GetProductByPIAID(BindingList<ProductNew> products)
        {
            // Works out which unit-system product line applies to this family. The lookup only
            // runs when a system was found.
            var systemType = MatchByFamilyName();

            if (systemType != "error")
            {
                // Takes the first product with the same PIAID whose ProductSystem equals the
                // chosen system, ignoring case.
                var product = products.Where(a => a.Id == PIAID && a.ProductSystem.ToLower() == systemType.ToLower()).FirstOrDefault();
                if (product is not null)
                {
                    // Fills and returns the object that Clone produces, with the instance's
                    // current level, names and field-of-view values added.
                    var clone = product.Clone();

                    FillMissingProductParameters(ref clone, FamilyInstance);

                    return clone;
                }
            }

            return null;
        }

        /// <summary>
        /// Match on system 3.1 Imperial or Metric
        /// </summary>
        /// <returns></returns>
        private string MatchByFamilyName()
        {
            // Looks for the metric marker first, then the imperial marker, anywhere in the family
            // name. Only when neither appears does the document's display unit system decide, and
            // any other unit system falls through to the error value.
            if (FamilySymbol.FamilyName.Contains(AxisLocalizationHelper.Metric.GetLocalizedValue()))
            {
                return AxisLocalizationHelper.AXIS_Camera_3_1_Metric.GetLocalizedValue();
            }
            else if (FamilySymbol.FamilyName.Contains(AxisLocalizationHelper.Imperial.GetLocalizedValue()))
            {
                return AxisLocalizationHelper.AXIS_Camera_3_1_Imperial.GetLocalizedValue();
            }
            else
            {
                switch (FamilyInstance.Document.DisplayUnitSystem)
                {
                    case DisplayUnit.METRIC:
                        {
                            return AxisLocalizationHelper.AXIS_Camera_3_1_Metric.GetLocalizedValue();
                        }
                    case DisplayUnit.IMPERIAL:
                        {
                            return AxisLocalizationHelper.AXIS_Camera_3_1_Imperial.GetLocalizedValue();
                        }
                }
            }

            return AxisLocalizationHelper.error.GetLocalizedValue();
        }

        /// <summary>
        /// Fill missing parameters of ProductNew from camera instance
        /// </summary>
        /// <param name="clonedProduct"></param>
        /// <param name="camera"></param>
        private void FillMissingProductParameters(ref ProductNew clonedProduct, FamilyInstance camera)
        {
            // The level name falls back to an empty string when the instance's LevelId does not
            // resolve to a Level.
            var level = AXISCameraElement.Document.GetElement(camera.LevelId) as Level;

            //param not null
            if (camera.GetCameraNameParameter() is var CameraName && CameraName != null)
            {
                clonedProduct.CameraName = CameraName.GetDisplayValue();
            }

            if (camera.GetCameraNumberParameter() is var CameraNumber && CameraNumber != null)
            {
                clonedProduct.CameraNumber = CameraNumber.GetDisplayValue();
            }

            // Each field-of-view parameter is looked up once here. Only those that exist are
            // copied below, so the clone keeps its catalogue values for the ones that are missing.
            var FOVTilt = camera.GetFOVTiltParameter();
            var FOVPan = camera.GetFOVPanParameter();
            var FOVActualFocalLength = camera.LookupParameter(AxisLocalizationHelper.FOV_ActualFocalLength.GetLocalizedValue());
            var FOVDesiredFocalLength = camera.LookupParameter(AxisLocalizationHelper.FOV_DesiredFocalLength.GetLocalizedValue());
            var FOVDistanceToObject = camera.LookupParameter(AxisLocalizationHelper.FOV_DistanceToObject.GetLocalizedValue());
            var FOVUpperLimit = camera.LookupParameter(AxisLocalizationHelper.FOV_UpperLimit.GetLocalizedValue());
            var FOVBottomLimit = camera.LookupParameter(AxisLocalizationHelper.FOV_BottomLimit.GetLocalizedValue());
            var FOVTargetResolution = camera.LookupParameter(AxisLocalizationHelper.FOV_TargetResolution.GetLocalizedValue());
            var FOVCorridorFormat = camera.LookupParameter(AxisLocalizationHelper.FOV_CorridorFormat.GetLocalizedValue());

            clonedProduct.Level = level?.Name ?? string.Empty;
            // Stores the instance id as an integer so the product can be tied back to this
            // element.
            clonedProduct.FamilyInstanceId = camera.Id.IntegerValue;
            clonedProduct.FamilyName = camera.Name;

            // Each double-valued field-of-view parameter is copied twice: as its display string
            // and as its raw double.
            if (FOVTilt is not null)
            {
                clonedProduct.FOVTilt = FOVTilt.GetDisplayValue();
                clonedProduct.FOVTiltValue = FOVTilt.AsDouble();
            }

            if (FOVPan is not null)
            {
                clonedProduct.FOVPan = FOVPan.GetDisplayValue();
                clonedProduct.FOVPanValue = FOVPan.AsDouble();
            }

            if (FOVActualFocalLength is not null)
            {
                clonedProduct.FOVActualFocalLength = FOVActualFocalLength.GetDisplayValue();
                clonedProduct.FOVActualFocalLengthValue = FOVActualFocalLength.AsDouble();
            }

            if (FOVDesiredFocalLength is not null)
            {
                clonedProduct.FOVDesiredFocalLength = FOVDesiredFocalLength.GetDisplayValue();
                clonedProduct.FOVDesiredFocalLengthValue = FOVDesiredFocalLength.AsDouble();
            }

            if (FOVDistanceToObject is not null)
            {
                clonedProduct.FOVDistanceToObject = FOVDistanceToObject.GetDisplayValue();
                clonedProduct.FOVDistanceToObjectValue = FOVDistanceToObject.AsDouble();
            }

            if (FOVUpperLimit is not null)
            {
                clonedProduct.FOVUpperLimit = FOVUpperLimit.GetDisplayValue();
                clonedProduct.FOVUpperLimitValue = FOVUpperLimit.AsDouble();
            }

            if (FOVBottomLimit is not null)
            {
                clonedProduct.FOVBottomLimit = FOVBottomLimit.GetDisplayValue();
                clonedProduct.FOVBottomLimitValue = FOVBottomLimit.AsDouble();
            }

            // Target resolution is copied as an integer rather than a double.
            if (FOVTargetResolution is not null)
            {
                clonedProduct.FOVTargetResolution = FOVTargetResolution.GetDisplayValue();
                clonedProduct.FOVTargetResolutionValue = FOVTargetResolution.AsInteger();
            }

            // Any non-zero integer gives CorridorFormat true, and the raw integer is kept
            // alongside it.
            if (FOVCorridorFormat is not null)
            {
                clonedProduct.CorridorFormat = Convert.ToBoolean(FOVCorridorFormat.AsInteger());
                clonedProduct.CorridorFormatValue = FOVCorridorFormat.AsInteger();
            }
        }

        /// <summary>
        /// Check product via name of family on camera
        /// </summary>
        /// <param name="products"></param>
        /// <returns></returns>
        public bool CheckProductByName(BindingList<ProductNew> products)
        {
            // Same lookup as GetProductByName, but reports only whether a match exists and builds
            // no clone.
            var product = MatchByName(products);

            if (product is not null)
                return true;

            return false;
        }

        /// <summary>
        /// Get a AXIS by familyName
        /// </summary>
        /// <param name="products"></param>
        /// <returns></returns>
        public ProductNew GetProductByName(BindingList<ProductNew> products)
        {
            // Returns a filled clone of the name-matched product, or null when none of the
            // file-name variants match.
            var product = MatchByName(products);

            if (product is not null)
            {
                var clone = product.Clone();

                FillMissingProductParameters(ref clone, FamilyInstance);

                return clone;
            }

            return null;
        }

        /// <summary>
        /// Match by title and preselect suffix from selected unit system.
        /// </summary>
        /// <param name="products"></param>
        /// <returns></returns>
        private ProductNew MatchByName(BindingList<ProductNew> products)
        {
            // The unit suffix stays empty when the family name already ends with the metric or
            // imperial marker, compared without regard to case. Otherwise the suffix follows the
            // document's display unit system, and any other unit system leaves it empty.
            var suffix = string.Empty;

            if (FamilyInstance.Symbol.FamilyName.EndsWith(AxisLocalizationHelper.Metric.GetLocalizedValue(), StringComparison.InvariantCultureIgnoreCase)
                || FamilyInstance.Symbol.FamilyName.EndsWith(AxisLocalizationHelper.Imperial.GetLocalizedValue(), StringComparison.InvariantCultureIgnoreCase))
            {
            }
            else
            {
                switch (FamilyInstance.Document.DisplayUnitSystem)
                {
                    case DisplayUnit.IMPERIAL:
                        suffix = AxisLocalizationHelper.Imperial.GetLocalizedValue();
                        break;

                    case DisplayUnit.METRIC:
                        suffix = AxisLocalizationHelper.Metric.GetLocalizedValue();
                        break;
                }
            }

            // Candidate file names are tried in a fixed order, and the first hit wins: the prefix
            // plus the raw family name, then the raw name plus the suffix, then the stripped name
            // with each marker prefix and the suffix, then with each marker prefix and no suffix.
            var Product = products.Where(a => a.Files.Filename == AxisLocalizationHelper.AXIS_3_1.GetLocalizedValue() + FamilySymbol.FamilyName + string.Empty).FirstOrDefault();
            if (Product is null)
                Product = products.Where(a => a.Files.Filename == FamilySymbol.FamilyName + suffix).FirstOrDefault();

            // The stripped name has every occurrence of the slash and underline marker strings
            // removed, not just a leading one.
            var name = FamilySymbol.FamilyName;
            name = name.Replace(AxisLocalizationHelper.AXIS_Slash.GetLocalizedValue(), string.Empty);
            name = name.Replace(AxisLocalizationHelper.AXIS_underline.GetLocalizedValue(), string.Empty);

            if (Product is null)
                Product = products.Where(a => a.Files.Filename == AxisLocalizationHelper.AXIS_underline.GetLocalizedValue() + name + suffix).FirstOrDefault();
            if (Product is null)
                Product = products.Where(a => a.Files.Filename == AxisLocalizationHelper.AXIS_Slash.GetLocalizedValue() + name + suffix).FirstOrDefault();
            if (Product is null)
                Product = products.Where(a => a.Files.Filename == AxisLocalizationHelper.AXIS_Slash.GetLocalizedValue() + name + string.Empty).FirstOrDefault();
            if (Product is null)
                Product = products.Where(a => a.Files.Filename == AxisLocalizationHelper.AXIS_underline.GetLocalizedValue() + name + string.Empty).FirstOrDefault();

            // Returns null when none of the six file-name candidates matched.
            return Product!;
        }

        /// <summary>
        /// Turns an element-id parameter on the type into a number by resolving it to a nested
        /// family type reference and parsing the reference's type name as an integer. It returns 0
        /// when the id does not resolve to a reference, when the family is the excluded attribute
        /// family, when the type name is "None", or when the type name is not numeric.
        /// </summary>
        private int GetAdMainPartPIA(string name)
        {
            Parameter param = FamilyInstance!.Symbol!.LookupParameter(name);
            // The parameter is assumed to exist here. Every caller checks it with
            // CheckForParameter first, and the calls sit inside the try block in LoadParameters.
            ElementId elementId = param!.AsElementId();

            NestedFamilyTypeReference reference = FamilyInstance.Document.GetElement(elementId) as NestedFamilyTypeReference;

            if (reference is not null)
            {
                var family = reference.FamilyName;
                var type = reference.TypeName;

                // For example, a reference whose type name is "1234" gives 1234, while one named
                // "None" gives 0.
                if (reference.FamilyName == AxisLocalizationHelper.CCD_Attribute_Res.GetLocalizedValue() || type == AxisLocalizationHelper.None.GetLocalizedValue())
                    return 0;

                int RTypeId = 0;
                if (int.TryParse(type, out RTypeId))
                {
                    return RTypeId;
                }

                return 0;
            }

            return 0;
        }

        /// <summary>
        /// Plan views remove filled regions, and every other view type removes direct shapes. A
        /// region or shape counts as this camera's when its comment contains the instance id as a
        /// whole number. Document.Delete modifies the model, so this must run inside an open
        /// transaction.
        /// </summary>
        public void DeleteCollisionDetection(bool run3d, View activeView)
        {
            if (activeView is ViewPlan) // 2d
            {
                // Collects the ids of all filled regions in the document whose comment contains
                // the instance id as a whole number, so they can be deleted in one call.
                var FilledRegions = FamilyInstance.Document.GetElements<FilledRegion>().Where(CheckComment).Select(a => a.Id).ToList();

                if (FilledRegions.Count > 0)
                {
                    // Before the batch delete, only the first matched element has its pin cleared.
                    var F_Elm = FamilyInstance.Document.GetElement(FilledRegions.First()) as FilledRegion;

                    if (F_Elm.Pinned)
                        F_Elm.Pinned = false;
                    FamilyInstance.Document.Delete(FilledRegions);
                }
            }
            else //3d
            {
                // Same steps as the plan-view branch, applied to direct shapes.
                var DirectShapes = FamilyInstance.Document.GetElements<DirectShape>().Where(CheckComment).Select(a => a.Id).ToList();

                if (DirectShapes.Count > 0)
                {
                    var F_Elm = FamilyInstance.Document.GetElement(DirectShapes.First()) as DirectShape;

                    if (F_Elm.Pinned)
                        F_Elm.Pinned = false;
                    FamilyInstance.Document.Delete(DirectShapes);
                }
            }
        }

        /// <summary>
        /// Deletes both the filled regions and the direct shapes tied to this camera, whatever view
        /// is active. Like DeleteCollisionDetection, it changes the model and needs an open
        /// transaction.
        /// </summary>
        public void DeleteCollisionDetectionUppdate()
        {
            var ElementString = FamilyInstance.Id.IntegerValue.ToString();

            DeleteCommentedElements<FilledRegion>(ElementString);
            DeleteCommentedElements<DirectShape>(ElementString);
        }

        private void DeleteCommentedElements<T>(string ElementString) where T : Element
        {
            // Skips elements with no comment. The lookarounds require the id not to be directly
            // preceded or followed by a digit, so a comment "101-7" matches ids 101 and 7, but not
            // 10.
            var Elements = FamilyInstance.Document.GetElements<T>().Where(a => a.GetComment() is not null && Regex.IsMatch(a.GetComment(), $@"(?<!\d){ElementString}(?!\d)")).Select(a => a.Id).ToList();

            if (Elements.Count > 0)
            {
                // As in DeleteCollisionDetection, only the first match is unpinned before the
                // whole list is deleted.
                var F_Elm = FamilyInstance.Document.GetElement(Elements.First());

                if (F_Elm.Pinned)
                    F_Elm.Pinned = false;
                FamilyInstance.Document.Delete(Elements);
            }
        }

        public bool HasCollisionDomains(FieldOfView fov)
        {
            // True when GetCollisionDomains finds at least one filled region for this field of
            // view.
            return GetCollisionDomains(fov).HasAny();
        }

        /// <summary>
        /// Matches filled regions by plain substring rather than whole number, so camera id 12
        /// would also match a comment holding 123.
        /// </summary>
        public List<FilledRegion> GetCollisionDomains(FieldOfView fov)
        {
            var ElementString = FamilyInstance.Id.IntegerValue.ToString();
            var ElementFovId = fov.FamilyInstance.Id.IntegerValue.ToString();

            // With several fields of view, a region must mention both the camera id and the
            // field-of-view id. With one or none, either id is enough.
            bool manyFovs = FOV.Count > 1;

            var FilledRegions = FamilyInstance.Document.GetElements<FilledRegion>();

            {
                return CollisionRegionQuery(
                    FilledRegions,
                    ElementString,
                    ElementFovId,
                    manyFovs
                    );
            }
        }

        private static List<FilledRegion> CollisionRegionQuery(
            IEnumerable<FilledRegion> FilledRegions,
            string ElementString,
            string ElementFovId,
            bool manyFovs)
        {
            // Both sides are lowered before comparing. This does not change the result for purely
            // numeric ids.
            var query = (
                    from fr in FilledRegions
                    where (manyFovs ? fr.GetComment().ToLower().Contains(ElementString.ToLower()) && fr.GetComment().ToLower().Contains(ElementFovId.ToLower())
                        : fr.GetComment().ToLower().Contains(ElementString.ToLower()) || fr.GetComment().ToLower().Contains(ElementFovId.ToLower()))
                    select fr)
                        .ToList();

            return query;
        }

        /// <summary>
        /// Repeats the suffix rule from MatchByName: empty when the family name already ends with a
        /// unit marker or the display unit system is neither metric nor imperial, otherwise the
        /// matching marker.
        /// </summary>
        public string GetSuffix()
        {
            var suffix = string.Empty;

            if (FamilyInstance.Symbol.FamilyName.EndsWith(AxisLocalizationHelper.Metric.GetLocalizedValue(), StringComparison.InvariantCultureIgnoreCase)
                                        || FamilyInstance.Symbol.FamilyName.EndsWith(AxisLocalizationHelper.Imperial.GetLocalizedValue(), StringComparison.InvariantCultureIgnoreCase))
            {
            }
            else
            {
                switch (FamilyInstance.Document.DisplayUnitSystem)
                {
                    case DisplayUnit.IMPERIAL:
                        suffix = AxisLocalizationHelper.Imperial.GetLocalizedValue();
                        break;

                    case DisplayUnit.METRIC:
                        suffix = AxisLocalizationHelper.Metric.GetLocalizedValue();
                        break;
                }
            }
            return suffix;
        }

        /// <summary>
        /// Repeats the name stripping from MatchByName: every slash and underline marker string is
        /// removed from the type's family name.
        /// </summary>
        public string GetFamilyName()
        {
            var name = string.Empty;

            name = FamilyInstance.Symbol.FamilyName;
            name = name.Replace(AxisLocalizationHelper.AXIS_Slash.GetLocalizedValue(), string.Empty);
            name = name.Replace(AxisLocalizationHelper.AXIS_underline.GetLocalizedValue(), string.Empty);
            return name;
        }

        /// <summary>
        /// Whole-number match on the instance id, so the id 12 does not match a comment that holds
        /// 123.
        /// </summary>
        private bool CheckComment(FilledRegion filledRegion)
        {
            return Regex.IsMatch(filledRegion.GetComment(), $@"(?<!\d){FamilyInstance.Id.IntegerValue}(?!\d)");
        }

        private bool CheckComment(DirectShape directShape)
        {
            return Regex.IsMatch(directShape.GetComment(), $@"(?<!\d){FamilyInstance.Id.IntegerValue}(?!\d)");
        }

        #endregion Methods

        //validate that we got chosen and some parameters and elevation
        public bool ParametersValidated { get => _ParametersValidated; set => _ParametersValidated = value; }

        public double Offset { get => _Offset; set => _Offset = value; }

        public int MountingTypePIA { get => _MountingTypePIA; set => _MountingTypePIA = value; }

        public int MountingAccessoriesTypePIA { get => _MountingAccessoriesTypePIA; set => _MountingAccessoriesTypePIA = value; }

        public int HousingTypePIA { get => _HousingTypePIA; set => _HousingTypePIA = value; }

        public int HousingAccessoriesTypePIA { get => _HousingAccessoriesTypePIA; set => _HousingAccessoriesTypePIA = value; }

        public int AccessoriesTypePIA { get => _AccessoriesTypePIA; set => _AccessoriesTypePIA = value; }

        public int PlacementPIA { get => _PlacementPIA; set => _PlacementPIA = value; }

        public bool CollisionDomainSupport { get => _CollisionDomainSupport; set => _CollisionDomainSupport = value; }

        public bool Panoramic { get => _Panoramic; set => _Panoramic = value; }

        public int? LensOption { get => _LensOption; set => _LensOption = value; }
        public string LensID { get => _LensID; set => _LensID = value; }
        public int? LensOption1 { get => _LensOption1; set => _LensOption1 = value; }
        public string LensID1 { get => _LensID1; set => _LensID1 = value; }
        public int? LensOption2 { get => _LensOption2; set => _LensOption2 = value; }
        public string LensID2 { get => _LensID2; set => _LensID2 = value; }
        public int? LensOption3 { get => _LensOption3; set => _LensOption3 = value; }
        public string LensID3 { get => _LensID3; set => _LensID3 = value; }
        public int? LensOption4 { get => _LensOption4; set => _LensOption4 = value; }
        public string LensID4 { get => _LensID4; set => _LensID4 = value; }

        public const string STR_AXIS_CATEGORY = "AXIS Category";

        /// <summary>
        /// Scans every 3D view in the document and returns the first one whose extensible-storage
        /// entity for the given schema points back to this camera. Returns null when no view
        /// qualifies.
        /// </summary>
        public ElementId GetAssociated3dView(Document doc, Schema schema, string fovIDName)
        {
            ElementId id = null;
            View3D view3D = null;
            string FOVID = null;

            foreach (var viewId in new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElementIds().ToList())
            {
                id = viewId;
                var viewElement = doc.GetElement(id) as View3D;

                if (viewElement is null)
                    continue;

                view3D = viewElement;
                var extensibleStorageEntity = view3D.GetEntity(schema);

                if (extensibleStorageEntity is not null && extensibleStorageEntity.IsValid())
                {
                    // Reads the stored camera element id through the field name held in
                    // HelperFunctions.
                    var StoredCameraElementId = extensibleStorageEntity.Get<ElementId>(HelperFunctions.cameraSchemaElementId);

                    // A view qualifies only if its stored id is set and valid and its
                    // field-of-view id string is present. The assignment inside the condition
                    // keeps that string for the check below.
                    if (StoredCameraElementId is not null && StoredCameraElementId.IntegerValue != ElementId.InvalidElementId.IntegerValue &&
                        (FOVID = extensibleStorageEntity.Get<String>(HelperFunctions.cameraSchemaFOVID)) is not null)
                    {
                        // With one field of view or none, the camera id alone decides. With
                        // several, the stored field-of-view id must also equal fovIDName exactly.
                        if (FamilyInstance.Id == StoredCameraElementId && ((this?.FOV?.Count <= 1) || (this?.FOV?.Count > 1 && FOVID == fovIDName)))
                        {
                            return id;
                        }
                    }
                }
            }

            return null; //no 3d view to edit bc can not correlate to 3d view
        }

        /// <summary>
        /// Returns the parameter that holds the model name, not its value. Unlike LoadParameters,
        /// an empty primary parameter falls through to the extended unit-name parameter before the
        /// built-in Model parameter. The result is null only when the built-in Model parameter is
        /// absent too.
        /// </summary>
        public Parameter GetModelParameter()
        {
            Parameter parameter = null;
            Parameter cameraUnitNameSymbolParam = FamilyInstance.Symbol.LookupParameter(ParameterHelper.ModelName.GetParameterValue(IdType.Global, ParameterType.Primary));
            if (cameraUnitNameSymbolParam is not null && !string.IsNullOrEmpty(cameraUnitNameSymbolParam.GetParameterValue()))
            {
                parameter = cameraUnitNameSymbolParam;
            }
            else
            {
                Parameter cameraUnitNameSymbolParamExtended = FamilyInstance.Symbol.LookupParameter(ParameterHelper.UnitName.GetParameterValue(IdType.Global, ParameterType.Extended));
                if (cameraUnitNameSymbolParamExtended is not null && !string.IsNullOrEmpty(cameraUnitNameSymbolParamExtended.GetParameterValue()))
                {
                    parameter = cameraUnitNameSymbolParamExtended;
                }
                else
                {
                    Parameter modelParam = FamilyInstance.Symbol.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
                    if (modelParam is not null)
                        parameter = modelParam;
                }
            }

            return parameter;
        }
    }
}
