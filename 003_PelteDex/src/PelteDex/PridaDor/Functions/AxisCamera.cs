/*
 * Wraps a Revit element that stands for a camera product and exposes its family type and instance
 * parameters as properties that are read once and cached. The constructor tests the element with
 * IsZenneRia and marks the wrapper invalid when the test fails. Otherwise it builds one
 * FieldOfView per nested field-of-view subcomponent and composes ViewName. Most getters store
 * their result in a nullable or null backing field, and several record absent required parameters
 * in MissingParameters, which ParametersValidated reports on. Other methods match the camera to
 * ProductNew catalog entries by PIA id or by family file name, find or delete comment-tagged
 * filled regions and direct shapes, locate the camera's 3D view through extensible storage, and
 * read nested accessory types by opening the family document. Because most members read through
 * FamilyInstance and FamilySymbol, Dispose must be called after the last property read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using Newtonsoft.Json;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDParameters;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// One wrapper is created per element. The parameter getters dereference FamilyInstance or
    /// FamilySymbol, so they need an element that was a FamilyInstance. The field-of-view list and
    /// ViewName are filled only for elements that pass IsZenneRia.
    /// </summary>
    public class AxisCamera : IDisposable
    {
        public const string STR_AXIS_CATEGORY = "AXIS Category";


        #region Fields
        /// <summary>
        /// Holds the autodesk family instange
        /// </summary>
        private FamilyInstance _FamilyInstance;
        /// <summary>
        /// Holds the autodesk family symbol
        /// </summary>
        private FamilySymbol _FamilySymbol;
        /// <summary>
        /// indicates if the object is valid and can be used for calculation
        /// </summary>
        private bool _Valid = true;
        /// <summary>
        /// Caches the value of the ManufacturerShortName
        /// </summary>
        private string _Manufacturer;
        /// <summary>
        /// Cached the value of the Maximum Regain Off Angle
        /// </summary>
        private double? _MaxAngle;
        /// <summary>
        /// Field of view of all lenses
        /// </summary>
        private List<FieldOfView> _FOV = new List<FieldOfView>();
        /// <summary>
        /// Holds the model number of the Zenneria
        /// </summary>
        private string _ModelName;
        /// <summary>
        /// Holds the CameraName of the Zenneria
        /// </summary>
        private string _PartName;
        /// <summary>
        /// Axis Category like Housings, Mountings, Camera, AccessoriesMountings, AccessoriesOthers, Accessories, ExternalAccessories and AccessoriesHousings
        /// </summary>
        private string _Category;
        /// <summary>
        /// Product Description
        /// </summary>
        private string _Description;
        /// <summary>
        /// PIA ID of the instance
        /// </summary>
        private int? _PIAID;
        /// <summary>
        /// Holds the viewname of the camera
        /// </summary>
        private string _ViewName = string.Empty;

        /// <summary>
        /// Becomes true only as a side effect of a Category read that falls back to the generic
        /// product category parameter. Until Category has been read it stays false, even for a
        /// family that has only the generic parameter.
        /// </summary>
        private bool _GenericProductCategory = false;

        /// <summary>
        /// The element the camera was created from
        /// </summary>
        private Element _AxisElement;

        /// <summary>
        /// Cache for UnitType. Null means not yet computed, so the model-based and category-based
        /// lookup runs once per wrapper.
        /// </summary>
        private UnitType? _UnitType;

        #endregion

        #region Properties

        /// <summary>
        /// Field of View
        /// </summary>
        public List<FieldOfView> FOV
        {
            get
            {
                return _FOV;
            }
            set
            {
                _FOV = value;
            }
        }


        /// <summary>
        /// Returns the same resource name that MaxAngle and FOVHorizontalAngleMax look up on the
        /// family type.
        /// </summary>
        public string FovHorizontalMaximumText
        {
            get
            {
                return PelteDex.R.Template.ResourceNames.FovHorizontalMaximum;
            }
        }

        /// <summary>
        /// The autodesk instance
        /// </summary>
        public FamilyInstance FamilyInstance
        {
            get
            {
                return _FamilyInstance;
            }
            set
            {
                _FamilyInstance = value;
            }
        }


        /// <summary>
        /// The autodesk family symbol
        /// </summary>
        public FamilySymbol FamilySymbol
        {
            get
            {
                return _FamilySymbol;
            }
            set
            {
                _FamilySymbol = value;
            }
        }

        /// <summary>
        /// indicates if the object is valid and can be used for calculation
        /// </summary>
        public bool Valid
        {
            get
            {
                return _Valid;
            }
            set
            {
                _Valid = value;
            }
        }

        /// <summary>
        /// Maximum Regain Off Angle from PIA
        /// </summary>
        public double MaxAngle
        {
            get
            {
                // The first read fetches the type parameter and caches it. AsDouble gives Revit
                // internal units, so an angle comes back in radians. When the parameter is absent,
                // its name is added to MissingParameters and 0 is cached, so later reads neither
                // look it up again nor add the name a second time.
                if (!_MaxAngle.HasValue)
                {
                    // Reads through FamilyInstance.Symbol, which is the same type the constructor
                    // stored in FamilySymbol unless a caller has assigned either property since.
                    Parameter maxAngleParam = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.FovHorizontalMaximum);
                    if (maxAngleParam != null)
                    {
                        _MaxAngle = maxAngleParam.AsDouble();
                    }
                    else
                    {
                        MissingParameters.Add(R.Template.ResourceNames.FovHorizontalMaximum);
                        _MaxAngle = 0;
                    }
                }

                return _MaxAngle.Value;
            }
        }



        /// <summary>
        /// Short naming, like 'P1227' for the auto generated camera name
        /// Look up parameteres at first postion is model name
        /// </summary>
        public string ModelName
        {
            // Resolution order. The ModelName type parameter is used when it has text. If that
            // parameter exists but is empty, the code goes straight to the built-in model
            // parameter without trying PiaModelname. PiaModelname is tried only when the ModelName
            // parameter does not exist at all. Example: ModelName present but empty, and the
            // built-in model holds "M1", gives "M1". If no source exists, the built-in label is
            // added to MissingParameters and the result is empty.
            get
            {
                if (_ModelName == null)
                {
                    var cameraNameParameter = FamilySymbol.LookupParameter(R.Template.ResourceNames.ModelName);
                    if (cameraNameParameter is not null)
                    {
                        var value = cameraNameParameter?.AsString();

                        if (string.IsNullOrEmpty(value))
                        {
                            var instanceParameter = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
                            // If AsString returns null here, the cache stays null and the next
                            // read repeats the whole lookup.
                            if (instanceParameter is not null)
                                _ModelName = instanceParameter.AsString();
                            else
                            {
                                // Records the user-visible label of the built-in parameter rather
                                // than a resource name, so MissingParameters can hold both kinds
                                // of text.
                                MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL));
                                _ModelName = string.Empty;
                            }
                        }
                        else
                            _ModelName = value;
                    }
                    else
                    {
                        // Second source, reached only when the type has no ModelName parameter.
                        // The same empty-value fallback to the built-in model parameter applies.
                        var zModelName = FamilySymbol.LookupParameter(R.Template.ResourceNames.PiaModelname);
                        if (zModelName is not null)
                        {
                            var value = zModelName?.AsString();
                            if (string.IsNullOrEmpty(value))
                            {
                                var instanceParameter = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
                                if (instanceParameter is not null)
                                    _ModelName = instanceParameter.AsString();
                                else
                                {
                                    MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL));
                                    _ModelName = string.Empty;
                                }

                            }
                            else
                                _ModelName = value;
                        }
                        else
                        {
                            var instanceParameter = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
                            if (instanceParameter is not null)
                                _ModelName = instanceParameter.AsString();
                            else
                            {
                                MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.ALL_MODEL_MODEL));
                                _ModelName = string.Empty;
                            }
                        }
                    }
                }
                return _ModelName;
            }
        }
        /// <summary>
        /// The part the auto generated camera name is based on
        /// Name of the family where the category is visible (because every component have exaclty one family). This is used to know what was configured
        /// </summary>
        public string PartName
        {
            get
            {
                // Read from the instance, not the type. A null or empty value falls back to the
                // element id text, so an element with id 4711 gives "4711". Only a missing
                // parameter gives an empty string together with a MissingParameters entry.
                if (_PartName == null)
                {
                    Parameter cameraNameParameter = FamilyInstance.LookupParameter(R.Template.ResourceNames.CameraName);
                    if (cameraNameParameter != null)
                    {
                        string value = cameraNameParameter.AsString();

                        _PartName = string.IsNullOrEmpty(value) ? FamilyInstance.Id.ToString() : value;
                    }
                    else
                    {
                        MissingParameters.Add(R.Template.ResourceNames.CameraName);
                        _PartName = string.Empty;
                    }
                }
                return _PartName;
            }
        }
        /// <summary>
        /// Axis Category like Housings, Mountings, Camera, AccessoriesMountings, AccessoriesOthers, Accessories, ExternalAccessories and AccessoriesHousings
        /// </summary>
        public string Category
        {
            get
            {
                // The category parameter on the type wins. The generic product category is read
                // only when that parameter does not exist, and that path also sets
                // GenericProductCategory. Neither missing parameter is recorded in
                // MissingParameters; an empty string is cached instead.
                if (_Category == null)
                {
                    var categroy = FamilySymbol.LookupParameter(R.Template.ResourceNames.Category);

                    if (categroy != null)
                        _Category = categroy.AsString();
                    else
                    {
                        var genericCategory = FamilySymbol.LookupParameter(R.Template.ResourceNames.GenericProductCategory);
                        if (genericCategory != null)
                        {
                            _Category = genericCategory.AsString();
                            this.GenericProductCategory = true;
                        }
                        else
                            _Category = string.Empty;
                    }

                }
                return _Category;
            }
        }

        /// <summary>
        /// Product Description
        /// </summary>
        public string Description
        {
            get
            {
                // Same two-step fallback as Category: the description parameter first, then the
                // generic product name, then an empty string. This path sets no flag and records
                // nothing as missing.
                if (_Description == null)
                {
                    var description = FamilySymbol.LookupParameter(R.Template.ResourceNames.Description);

                    if (description != null)
                        _Description = description.AsString();
                    else
                    {
                        var genericDescription = FamilySymbol.LookupParameter(R.Template.ResourceNames.GenericProductName);
                        if (genericDescription != null)
                            _Description = genericDescription.AsString();
                        else
                            _Description = string.Empty;
                    }


                }
                return _Description;
            }
        }


        public int PIAID
        {
            get
            {
                // The type parameter holds text that must parse as an int. Missing text, empty
                // text and non-numeric text such as "12a" all give 0, so 0 serves as the "no id"
                // value for every failure. Only a missing parameter is also added to
                // MissingParameters.
                if (!_PIAID.HasValue)
                {
                    Parameter instance = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.PiaIdd);

                    if (instance is not null)
                    {
                        string instanceParameter = instance.AsString();
                        if (!string.IsNullOrEmpty(instanceParameter))
                        {
                            int i = 0;
                            // int.TryParse uses the current culture and rejects values outside the
                            // int range, so an overflowing number also ends up as 0.
                            if (int.TryParse(instanceParameter, out i))
                            {
                                _PIAID = i;
                            }
                            else
                                _PIAID = 0;
                        }
                        else
                        {
                            _PIAID = 0;
                        }

                    }
                    else
                    {
                        MissingParameters.Add(R.Template.ResourceNames.PiaIdd);
                        _PIAID = 0;
                    }
                }
                return _PIAID.Value;
            }
        }

        /// <summary>
        /// Holds the viewname of the camera, created in the model controller
        /// </summary>
        public string ViewName { get => _ViewName; set => _ViewName = value; }

        public bool GenericProductCategory { get => _GenericProductCategory; set => _GenericProductCategory = value; }

        /// <summary>
        /// Uses the built-in manufacturer parameter on the type. Any exception from AsString is
        /// swallowed and becomes an empty string. An absent parameter is not recorded in
        /// MissingParameters.
        /// </summary>
        public string Manufacturer
        {
            get
            {
                if (_Manufacturer == null)
                {
                    Parameter instance = FamilySymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MANUFACTURER);

                    if (instance is not null)
                    {
                        try
                        {
                            _Manufacturer = instance.AsString();
                        }
                        catch (Exception)
                        {
                            _Manufacturer = string.Empty;
                        }
                    }
                    else
                    {
                        _Manufacturer = string.Empty;
                    }
                }
                return _Manufacturer;
            }
        }

        public UnitType UnitType
        {
            get
            {
                // The unit type is first derived from the model name, which forces the ModelName
                // lookup. Only when that gives Camera and Category is non-empty is the result
                // refined by category. Reading Category here can also set GenericProductCategory.
                if (!_UnitType.HasValue)
                {
                    _UnitType = HelperFunctions.GetUnitTypeFromModel(ModelName, FamilySymbol);
                    if (!string.IsNullOrEmpty(Category) && _UnitType == UnitType.Camera)
                    {
                        _UnitType = HelperFunctions.GetUnityTypeFromCategory(Category);
                    }
                }

                return _UnitType.Value;
            }
        }

        #endregion Properties

        #region Static Methods

        /// <summary>
        /// Static test that needs no wrapper. The constructor uses it to decide Valid and whether
        /// to collect fields of view.
        /// </summary>
        public static bool IsZenneRia(FamilyInstance FamilyInstance)
        {
            var ax = FamilyInstance?.Symbol;

            // The element counts as an ZenneRia only if its type has the PIA id parameter and
            // its category id is one of the two accepted built-in values. A missing parameter or
            // any other category gives false. A null instance also gives false.
            if (FamilyInstance != null && ax?.LookupParameter(R.Template.ResourceNames.PiaIdd) != null && (long)FamilyInstance.Category.Id.Value == -2008079L)
            {
                return true;
            }
            else if (FamilyInstance != null && ax?.LookupParameter(R.Template.ResourceNames.PiaIdd) != null && (long)FamilyInstance.Category.Id.Value == -2001040L)
            {
                return true;
            }

            return false;
        }

        #endregion Static Methods

        #region Constructor

        /// <summary>
        /// AXISCameraElement must be a FamilyInstance. The Symbol read on the next line runs before
        /// the IsZenneRia check.
        /// </summary>
        public AxisCamera(Element AXISCameraElement)
        {
            // Kept so the subcomponent lookup and each FieldOfView can reach the owning Document.
            _AxisElement = AXISCameraElement;
            FamilyInstance = AXISCameraElement as FamilyInstance;
            // An element that is not a FamilyInstance leaves both FamilyInstance and FamilySymbol
            // null. IsZenneRia then returns false and Valid becomes false.
            FamilySymbol = FamilyInstance?.Symbol;

            // Only accepted elements get field-of-view objects and a ViewName. Rejected ones keep
            // an empty FOV list and the initial empty ViewName.
            if (IsZenneRia(FamilyInstance))
            {
                // GetSubComponentIds returns the ids of the shared nested instances placed inside
                // this family instance. The query below casts each one to FamilyInstance.
                ICollection<ElementId> subIDs = FamilyInstance.GetSubComponentIds();

                //get all subcomponents
                IEnumerable<ElementId> subcomponents = from a in subIDs where (_AxisElement.Document.GetElement(a) as FamilyInstance).Symbol.Family.Name.StartsWith(R.Template.ResourceNames.AxisFieldOfview) select a;
                // The query is deferred, so Count() and the foreach below each run the filter over
                // subIDs again. A subcomponent is kept when its family name starts with the
                // AxisFieldOfview resource text. With no such subcomponent, nothing is added and
                // ViewName stays empty.
                if (subcomponents.Count() < 1)
                {
                }
                else
                {
                    //loop all subcomponents and add to FOV list
                    foreach (ElementId FOV in subcomponents)
                    {
                        // Each FieldOfView receives the document, its own subcomponent id and this
                        // camera as owner. They are added in the order GetSubComponentIds returned
                        // them, and later methods compare FOV.Count against 1 to choose their
                        // matching rules.
                        FieldOfView AxisFOV = new FieldOfView(_AxisElement.Document, FOV, this);
                        this.FOV.Add(AxisFOV);
                    }
                    // Reading ModelName and PartName here fills their caches, and during
                    // construction it may already add entries to MissingParameters. Example:
                    // ModelName "M1" and PartName "Cam2" give "M1", then the ViewPart resource
                    // text, then "Cam2".
                    _ViewName = ModelName + R.Template.ResourceNames.ViewPart + PartName;
                }
            }
            else
                Valid = false;
        }
        #endregion Constructor

        #region IDisposable Support

        /// <summary>
        /// Disposes the Revit API wrappers and nulls both references. Getters whose cache has not
        /// yet been filled dereference FamilyInstance or FamilySymbol, so they must be read before
        /// this call.
        /// </summary>
        public void Dispose()
        {
            if (this.FamilyInstance != null)
            {
                this.FamilyInstance.Dispose();
                this.FamilyInstance = null;
            }

            if (this.FamilySymbol != null)
            {
                this.FamilySymbol.Dispose();
                this.FamilySymbol = null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Matches on Id alone and ignores the product system, unlike GetProductByPIAID. Because
        /// PIAID falls back to 0, a catalog entry whose Id is 0 counts as a match for a camera
        /// without a readable id.
        /// </summary>
        public bool CheckProductByPIAID(BindingList<ProductNew> products)
        {
            ProductNew axisProduct = products.Where(a => a.Id == this.PIAID).FirstOrDefault();

            if (axisProduct != null)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Index 1 to 4 selects LensOption to LensOption4. Any other value, including 0 or 5,
        /// selects the hotzone option. Each case first checks ParametersMap through
        /// CheckForParameter and then looks the parameter up, returning null when it is absent.
        /// </summary>
        public Parameter GetLensOptionParamater(int index)
        {
            Parameter param = null;
            switch (index)
            {
                case 1:
                    if (HelperFunctions.CheckForParameter(R.Template.ResourceNames.LensOption, FamilyInstance.ParametersMap))
                    {
                        var commandOption = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensOption);
                        if (commandOption != null)
                        {
                            param = commandOption;
                        }
                    }
                    break;
                case 2:
                    if (HelperFunctions.CheckForParameter(R.Template.ResourceNames.LensOption2, FamilyInstance.ParametersMap))
                    {
                        var commandOption2 = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensOption2);
                        if (commandOption2 != null)
                        {
                            param = commandOption2;
                        }
                    }
                    break;
                case 3:
                    if (HelperFunctions.CheckForParameter(R.Template.ResourceNames.LensOption3, FamilyInstance.ParametersMap))
                    {
                        var commandOption3 = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensOption3);
                        if (commandOption3 != null)
                        {
                            param = commandOption3;
                        }
                    }
                    break;
                case 4:
                    if (HelperFunctions.CheckForParameter(R.Template.ResourceNames.LensOption4, FamilyInstance.ParametersMap))
                    {
                        var commandOption4 = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensOption4);
                        if (commandOption4 != null)
                        {
                            param = commandOption4;
                        }
                    }
                    break;
                default:
                    if (HelperFunctions.CheckForParameter(R.Template.ResourceNames.LensOptionHotzone, FamilyInstance.ParametersMap))
                    {
                        var commandOptionHotzone = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensOptionHotzone);
                        if (commandOptionHotzone != null)
                        {
                            param = commandOptionHotzone;
                        }
                    }

                    break;
            }

            return param;
        }

        /// <summary>
        /// Can be the PIA id (old format) or the lens id (new format)
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public long GetLensIdParamaterValue(int index)
        {
            // Text-to-number conversion for the lens id parameter chosen by GetLensIdParamater.
            var param = GetLensIdParamater(index);

            // Keeps only the text after the last colon, trimmed. "abc: 42" gives "42" and "42"
            // alone gives "42". A missing parameter or null text makes the chain null. An empty
            // text gives an empty string, which fails to parse.
            string systemShortCode = param?.AsString()?.Split(':')?.LastOrDefault()?.Trim();

            // Any value that does not parse as a long returns -1. Example: "abc: 42" returns 42,
            // and "abc: x" returns -1.
            return (long.TryParse(systemShortCode, out var pid)) ? pid : -1L;
        }

        /// <summary>
        /// Same index mapping as GetLensOptionParamater, but over the lens id parameters: 1 to 4
        /// select LensId to LensId4, and every other index selects the hotzone lens id. Returns
        /// null when the chosen parameter is absent.
        /// </summary>
        public Parameter GetLensIdParamater(int index)
        {
            Parameter param = null;

            switch (index)
            {
                case 1:
                    if (HelperFunctions.CheckForParameter(R.Template.ResourceNames.LensId, FamilyInstance.ParametersMap))
                    {
                        var lensId = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensId);
                        if (lensId != null)
                        {
                            param = lensId;
                        }
                    }
                    break;
                case 2:
                    if (HelperFunctions.CheckForParameter(R.Template.ResourceNames.LensId2, FamilyInstance.ParametersMap))
                    {
                        var lensOption2 = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensId2);
                        if (lensOption2 != null)
                        {
                            param = lensOption2;
                        }
                    }
                    break;
                case 3:
                    if (HelperFunctions.CheckForParameter(R.Template.ResourceNames.LensId3, FamilyInstance.ParametersMap))
                    {
                        var lensOption3 = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensId3);
                        if (lensOption3 != null)
                        {
                            param = lensOption3;
                        }
                    }
                    break;
                case 4:
                    if (HelperFunctions.CheckForParameter(R.Template.ResourceNames.LensId4, FamilyInstance.ParametersMap))
                    {
                        var lensOption4 = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensId4);
                        if (lensOption4 != null)
                        {
                            param = lensOption4;
                        }
                    }
                    break;
                default:
                    if (HelperFunctions.CheckForParameter(R.Template.ResourceNames.LensIdHotzone, FamilyInstance.ParametersMap))
                    {
                        var lensOptionHotzone = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensIdHotzone);
                        if (lensOptionHotzone != null)
                        {
                            param = lensOptionHotzone;
                        }
                    }
                    break;
            }

            return param;
        }


        public ProductNew GetProductByPIAID(BindingList<ProductNew> products)
        {
            string productSystem = GetProductSystem();
            // When GetProductSystem cannot tell metric from imperial, no lookup is attempted and
            // the result is null.
            if (productSystem != R.Template.ResourceTypes.Both)
            {
                // Both the PIA id and the product system must match, with the system compared
                // case-insensitively. The first such entry in list order wins.
                ProductNew axisProduct = products.Where(a => a.Id == this.PIAID && a.ProductSystem.ToLower() == productSystem.ToLower()).FirstOrDefault();

                if (axisProduct != null)
                {
                    // The clone is filled with this instance's data, so the entry in the shared
                    // list keeps its catalog values.
                    ProductNew productClone = axisProduct.Clone();
                    GetProductData(ref productClone, FamilyInstance);
                    return productClone;
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Family name markers take precedence over the document. A name containing the FamilyName
        /// resource means metric and one containing FamilyNameImp means imperial; metric is tested
        /// first, so a name containing both counts as metric. Otherwise the document display unit
        /// system decides, and any other unit system gives Both.
        /// </summary>
        private string GetProductSystem()
        {
            string productSystem;

            if (FamilySymbol.FamilyName.Contains(R.Template.ResourceTypes.FamilyName))
                productSystem = R.Template.ResourceTypes.Metrisk;
            else if (FamilySymbol.FamilyName.Contains(R.Template.ResourceTypes.FamilyNameImp))
                productSystem = R.Template.ResourceTypes.Imperial;
            else if (FamilyInstance.Document.DisplayUnitSystem == DisplayUnit.METRIC)
                productSystem = R.Template.ResourceTypes.Metrisk;
            else if (FamilyInstance.Document.DisplayUnitSystem == DisplayUnit.IMPERIAL)
                productSystem = R.Template.ResourceTypes.Imperial;
            else
                productSystem = R.Template.ResourceTypes.Both;

            return productSystem;
        }

        /// <summary>
        /// Copies instance-specific values onto the product: camera name and number, level name,
        /// element id, name, and the field-of-view parameters. Each value is written as display
        /// text and as a raw value, the raw value being AsDouble in internal units or AsInteger. A
        /// parameter that is absent leaves the matching product fields as the clone already had
        /// them.
        /// </summary>
        private void GetProductData(ref ProductNew axisProduct, FamilyInstance camera)
        {
            // An invalid or non-level LevelId gives null here, and the level name then falls back
            // to an empty string.
            Level level = camera.Document.GetElement(camera.LevelId) as Level;

            // The property pattern binds the parameter only when the extension returns a non-null
            // value.
            if (FamilyInstanceExtension.GetCameraNameParameter(camera) is { } cameraName)
            {
                axisProduct.CameraName = cameraName.GetDisplayValue();
            }

            if (FamilyInstanceExtension.GetCameraNumberParameter(camera) is { } cameraNumber)
            {
                axisProduct.CameraNumber = cameraNumber.GetDisplayValue();
            }

            // Tilt and pan come from FamilyInstance extension methods rather than by name lookup
            // like the parameters that follow.
            var fovTilt = camera.GetFOVTiltParameter();
            var fovPan = camera.GetFOVPanParameter();

            var focalLengthActual = camera.LookupParameter(R.Template.ResourceNames.FovfocalLengthActual);
            var focalLengthDesired = camera.LookupParameter(R.Template.ResourceNames.FovfocalLengthDesired);
            var distanceTargetObject = camera.LookupParameter(R.Template.ResourceNames.DistanceTargetObject);
            var fovUpperLimit = camera.LookupParameter(R.Template.ResourceNames.FovVerticalUpperLimit);
            var fovBottomLimit = camera.LookupParameter(R.Template.ResourceNames.FovVerticalBottomlimit);
            var fovTargetResolution = camera.LookupParameter(R.Template.ResourceNames.FovTargetVerticalResolution);
            var corridorFormat = camera.LookupParameter(R.Template.ResourceNames.CorridorFormat);

            axisProduct.Level = level?.Name ?? string.Empty;
            axisProduct.FamilyInstanceId = camera.Id.Value;
            axisProduct.FamilyName = camera.Name;

            if (fovTilt != null)
            {
                axisProduct.FOVTilt = fovTilt.GetDisplayValue();
                axisProduct.FOVTiltValue = fovTilt.AsDouble();
            }

            if (fovPan != null)
            {
                axisProduct.FOVPan = fovPan.GetDisplayValue();
                axisProduct.FOVPanValue = fovPan.AsDouble();
            }

            if (focalLengthActual != null)
            {
                axisProduct.FOVActualFocalLength = focalLengthActual.GetDisplayValue();
                axisProduct.FOVActualFocalLengthValue = focalLengthActual.AsDouble();

            }

            if (focalLengthDesired != null)
            {
                axisProduct.FOVDesiredFocalLength = focalLengthDesired.GetDisplayValue();
                axisProduct.FOVDesiredFocalLengthValue = focalLengthDesired.AsDouble();
            }

            if (distanceTargetObject != null)
            {
                axisProduct.FOVDistanceToObject = distanceTargetObject.GetDisplayValue();
                axisProduct.FOVDistanceToObjectValue = distanceTargetObject.AsDouble();
            }

            if (fovUpperLimit != null)
            {
                axisProduct.FOVUpperLimit = fovUpperLimit.GetDisplayValue();
                axisProduct.FOVUpperLimitValue = fovUpperLimit.AsDouble();
            }

            if (fovBottomLimit != null)
            {
                axisProduct.FOVBottomLimit = fovBottomLimit.GetDisplayValue();
                axisProduct.FOVBottomLimitValue = fovBottomLimit.AsDouble();
            }

            if (fovTargetResolution != null)
            {
                axisProduct.FOVTargetResolution = fovTargetResolution.GetDisplayValue();
                // Target resolution is read as an integer, unlike the other field-of-view values,
                // which are doubles.
                axisProduct.FOVTargetResolutionValue = fovTargetResolution.AsInteger();
            }

            if (corridorFormat != null)
            {
                // Convert.ToBoolean on an int is true for any non-zero value, so 1 gives true and
                // 0 gives false. The raw integer is kept beside it.
                axisProduct.CorridorFormat = Convert.ToBoolean(corridorFormat.AsInteger());
                axisProduct.CorridorFormatValue = corridorFormat.AsInteger();
            }
        }

        /// <summary>
        /// Uses the same file-name search as GetProductByName and only reports whether a product
        /// was found.
        /// </summary>
        public bool CheckProductByName(BindingList<ProductNew> products)
        {
            var axisProduct = GetAxisProduct(products);

            return axisProduct != null;
        }

        /// <summary>
        /// Like GetProductByPIAID, this returns a filled clone so the list entry itself is left
        /// unchanged.
        /// </summary>
        public ProductNew GetProductByName(BindingList<ProductNew> products)
        {
            var axisProduct = GetAxisProduct(products);

            if (axisProduct != null)
            {
                ProductNew productClone = axisProduct.Clone();
                GetProductData(ref productClone, FamilyInstance);
                return productClone;
            }
            else
                return null;
        }

        /// <summary>
        /// Searches the catalog by the product's file name, taking the first match of a fixed
        /// sequence of candidate names. Products whose Files is null are skipped in every attempt.
        /// </summary>
        private ProductNew GetAxisProduct(BindingList<ProductNew> products)
        {
            var productSystem = string.Empty;

            if (!FamilyInstance.Symbol.FamilyName.EndsWith(R.Template.ResourceTypes.FamilyName, StringComparison.InvariantCultureIgnoreCase) || !FamilyInstance.Symbol.FamilyName.EndsWith(R.Template.ResourceTypes.FamilyNameImp, StringComparison.InvariantCultureIgnoreCase))
            {
                // The suffix follows the document display units: FamilyNameImp for imperial,
                // FamilyName for metric, and empty for any other unit system.
                Autodesk.Revit.DB.DisplayUnit displayUnit = FamilyInstance.Document.DisplayUnitSystem;
                switch (displayUnit)
                {
                    case DisplayUnit.IMPERIAL:
                        productSystem = R.Template.ResourceTypes.FamilyNameImp;
                        break;
                    case DisplayUnit.METRIC:
                        productSystem = R.Template.ResourceTypes.FamilyName;
                        break;
                    default:
                        break;
                }
            }

            // Attempt 1: the family name as it stands plus the file format extension.
            var axisProduct = products.Where(a => a.Files != null && a.Files.Filename == FamilyInstance.Symbol.FamilyName + R.Template.ResourceTypes.FileFormat).FirstOrDefault();
            if (axisProduct == null)
            {
                // Attempt 2: the family name plus the unit suffix plus the file format extension.
                axisProduct = products.Where(a => a.Files != null && a.Files.Filename == FamilyInstance.Symbol.FamilyName + productSystem + R.Template.ResourceTypes.FileFormat).FirstOrDefault();
            }

            var familyName = FamilyInstance.Symbol.FamilyName;
            // Replace strips every occurrence anywhere in the name, not only a leading one. The
            // alternate prefix is removed before the plain one, the same order GetFamilyName uses.
            familyName = familyName.Replace(R.Template.ResourceTypes.FamilyPrefixAlt, string.Empty);
            familyName = familyName.Replace(R.Template.ResourceTypes.FamilyPrefix, string.Empty);

            if (axisProduct == null)
            {
                // Attempts 3 to 6 rebuild the name from the stripped family name without the file
                // format extension. They try the plain prefix with the suffix, then the alternate
                // prefix with the suffix, then the alternate prefix alone, then the plain prefix
                // alone.
                axisProduct = products.Where(a => a.Files != null && a.Files.Filename == R.Template.ResourceTypes.FamilyPrefix + familyName + productSystem).FirstOrDefault();
                if (axisProduct == null)
                {
                    axisProduct = products.Where(a => a.Files != null && a.Files.Filename == R.Template.ResourceTypes.FamilyPrefixAlt + familyName + productSystem).FirstOrDefault();
                }
                if (axisProduct == null)
                {
                    axisProduct = products.Where(a => a.Files != null && a.Files.Filename == R.Template.ResourceTypes.FamilyPrefixAlt + familyName + string.Empty).FirstOrDefault();
                }
                if (axisProduct == null)
                {
                    axisProduct = products.Where(a => a.Files != null && a.Files.Filename == R.Template.ResourceTypes.FamilyPrefix + familyName + string.Empty).FirstOrDefault();
                }
            }
            return axisProduct;
        }

        /// <summary>
        /// Get the PIAID from a given AXIS model family symbol
        /// </summary>
        /// <param name="famSymb"></param>
        /// <returns></returns>
        public static int GetPIAIDFromFamilySymbol(FamilySymbol famSymb)
        {
            string shortnaming;

            if (HelperFunctions.CheckForParameter(R.Template.ResourceNames.PiaIdd, famSymb.ParametersMap))
            {
                // CheckForParameter has already confirmed the name is in ParametersMap before
                // LookupParameter is dereferenced.
                shortnaming = famSymb.LookupParameter(R.Template.ResourceNames.PiaIdd).AsString();
                if (!string.IsNullOrEmpty(shortnaming))
                {
                    int i = 0;
                    if (int.TryParse(shortnaming, out i))
                    {
                        return i;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// The named type parameter holds an ElementId of a nested family type. The number is that
        /// type's name parsed as an int. Callers confirm that the parameter exists and catch
        /// exceptions, because LookupParameter returning null would throw on the first line.
        /// </summary>
        internal int ReadTypeNumber(string paramName)
        {
            var id = FamilyInstance.Symbol.LookupParameter(paramName).AsElementId();
            // An id that resolves to no element, or to an element of another class, falls through
            // to the default case and gives 0.
            var reference = FamilyInstance.Document.GetElement(id);

            switch (reference)
            {
                case NestedFamilyTypeReference:
                    {
                        string familyName = ((NestedFamilyTypeReference)reference).FamilyName;
                        string typeName = ((NestedFamilyTypeReference)reference).TypeName;

                        // The PiaNone family or the No type explicitly means "nothing chosen" and
                        // gives 0.
                        if (familyName == R.Template.ResourceNames.PiaNone || typeName == R.Template.ResourceNames.No)
                        {
                            return 0;
                        }

                        // A type name such as "17" gives 17. Any other name breaks out and returns
                        // 0.
                        if (int.TryParse(typeName, out var piaId))
                            return piaId;
                    }
                    break;

                // Same rule for the case where the id resolves directly to a FamilySymbol, whose
                // type name comes from Name.
                case FamilySymbol:
                    {
                        string familyName = ((FamilySymbol)reference).FamilyName;
                        string typeName = ((FamilySymbol)reference).Name;

                        if (familyName == R.Template.ResourceNames.PiaNone || typeName == R.Template.ResourceNames.No)
                        {
                            return 0;
                        }

                        if (int.TryParse(typeName, out var piaId))
                            return piaId;
                    }

                    break;

                default:
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Deletes old Collision Detection created in the method CreateCollisionDetection.
        /// </summary>
        /// <param name="run3d"></param>
        /// <param name="activeView"></param>
        public void DeleteCollisionDetection(bool run3d, Autodesk.Revit.DB.View activeView)
        {
            // Matching uses FilterFilledRegions, which looks for this camera's id as a whole
            // number inside the element comment.
            if (activeView is ViewPlan asPlan)
            {
                //searches the view if there is a old collision detection based on a comment during modeling.
                List<ElementId> existingCollisionDetection = FamilyInstance.Document.GetElements<FilledRegion>().Where(FilterFilledRegions).Select(a => a.Id).ToList();

                //if a old collision detection was found it will be deleted, otherwise it will be ignored.
                if (existingCollisionDetection.Count > 0)
                {
                    // Only the first matching element is checked and unpinned before the whole
                    // list is passed to Delete.
                    FilledRegion filledRegion = FamilyInstance.Document.GetElement(existingCollisionDetection.First()) as FilledRegion;

                    if (filledRegion.Pinned)
                    {
                        filledRegion.Pinned = false;
                    }

                    FamilyInstance.Document.Delete(existingCollisionDetection);
                }
            }
            else
            {
                // Same search and delete for direct shapes, using FilterDirectShape.
                List<ElementId> existingCollisionDetection = FamilyInstance.Document.GetElements<DirectShape>().Where(FilterDirectShape).Select(a => a.Id).ToList();

                if (existingCollisionDetection.Count > 0)
                {
                    DirectShape filledRegion = FamilyInstance.Document.GetElement(existingCollisionDetection.First()) as DirectShape;

                    if (filledRegion.Pinned)
                    {
                        filledRegion.Pinned = false;
                    }

                    FamilyInstance.Document.Delete(existingCollisionDetection);
                }
            }
        }

        /// <summary>
        /// Deletes collision detection and collision domains
        /// </summary>
        public void DeleteCollisionDetectionUppdate()
        {
            // Removes both filled regions and direct shapes for this camera, whatever the active
            // view. The id is passed as decimal text for the regex in DeleteDetection.
            string cameraId = FamilyInstance.Id.Value.ToString();
            DeleteDetection<FilledRegion>(cameraId);
            DeleteDetection<DirectShape>(cameraId);
        }

        private void DeleteDetection<T>(string cameraId) where T : Element
        {
            // Elements whose comment is null are dropped. The id must appear as a whole number,
            // as in the other filters, so camera 20 does not match the comment of camera 200.
            List<ElementId> existingObjects = FamilyInstance.Document.GetElements<T>().Where(a => Regex.IsMatch(a.GetComment() ?? string.Empty, $@"(?<!\d){cameraId}(?!\d)")).Select(a => a.Id).ToList();

            if (existingObjects.Count > 0)
            {
                // As in DeleteCollisionDetection, only the first found element is checked for a
                // pin before the list is deleted.
                Element obj = FamilyInstance.Document.GetElement(existingObjects.First());

                if (obj.Pinned)
                {
                    obj.Pinned = false;
                }

                FamilyInstance.Document.Delete(existingObjects);
            }

        }

        /// <summary>
        /// True when GetCollisionDomains finds at least one filled region for this camera and lens.
        /// </summary>
        public bool HasCollisionDomains(FieldOfView fov)
        {
            return GetCollisionDomains(fov).Any();
        }

        /// <summary>
        /// Both ids are compared as decimal text against the comments of all filled regions. Unlike
        /// the deletion filters, this uses plain substring containment, so camera id 20 is also
        /// found inside a comment holding 200.
        /// </summary>
        public List<FilledRegion> GetCollisionDomains(FieldOfView fov)
        {
            var cameraId = FamilyInstance.Id.Value.ToString();

            var fovId = fov.FamilyInstance.Id.Value.ToString();

            // With two or more lenses, a region must name both the camera and this lens. With zero
            // or one lens, either id is enough. Example: camera 100, lens 200. A comment "100 200"
            // matches in both modes, while "100 300" matches only in the single-lens mode.
            if (this.FOV.Count > 1)
            {
                // take only the comments where contains the cameraId and fovId
                return FilterCollisionDomains
                (
                    FamilyInstance.Document.GetElements<FilledRegion>(),
                    cameraId,
                    fovId,
                    true
                );
            }

            // take the comments where contains the cameraId or the fovId
            return FilterCollisionDomains
            (
                FamilyInstance.Document.GetElements<FilledRegion>(),
                cameraId,
                fovId,
                false
            );
        }

        /// <summary>
        /// Filters the given regions by comment containment. The flag selects an AND of the two ids
        /// when true and an OR when false.
        /// </summary>
        private List<FilledRegion> FilterCollisionDomains
        (
            IEnumerable<FilledRegion> regions,
            string cameraId,
            string fovId,
            bool isThereMoreThanOneLens
        )
        {
            // notation comment: XX XX < here you have a valid camera ID > XX XX < here you have a valid fov ID > XX XX

            return regions
                .Where(a =>
                {
                    // A null comment makes each ?. chain null, and null == true is false, so
                    // regions without a comment never match in either mode. ToLower has no effect
                    // on the decimal ids themselves.
                    if(isThereMoreThanOneLens)
                    {
                        // in this case contains camera id and contains fov id
                        return a.GetComment()?.ToLower().Contains(cameraId.ToLower()) == true &&
                            a.GetComment()?.ToLower().Contains(fovId.ToLower()) == true;
                    }

                    // in this case contains camera id or fov id
                    return a.GetComment()?.ToLower().Contains(cameraId.ToLower()) == true ||
                        a.GetComment()?.ToLower().Contains(fovId.ToLower()) == true;
                })
                .ToList();
        }

        /// <summary>
        /// Gives the same unit suffix that GetAxisProduct builds: FamilyNameImp for imperial
        /// display units, FamilyName for metric, and an empty string for any other unit system.
        /// </summary>
        public string GetSuffix()
        {
            string suffix = string.Empty;

            if (!FamilyInstance.Symbol.FamilyName.EndsWith(R.Template.ResourceTypes.FamilyName, StringComparison.InvariantCultureIgnoreCase) || !FamilyInstance.Symbol.FamilyName.EndsWith(R.Template.ResourceTypes.FamilyNameImp, StringComparison.InvariantCultureIgnoreCase))
            {
                Autodesk.Revit.DB.DisplayUnit displayUnit = FamilyInstance.Document.DisplayUnitSystem;
                switch (displayUnit)
                {
                    case DisplayUnit.IMPERIAL:
                        suffix = R.Template.ResourceTypes.FamilyNameImp;
                        return suffix;
                    case DisplayUnit.METRIC:
                        suffix = R.Template.ResourceTypes.FamilyName;
                        return suffix;
                    default:
                        return suffix;
                }
            }

            return suffix;
        }

        /// <summary>
        /// Strips the alternate prefix and then the plain prefix from the type's family name,
        /// wherever they occur. This is the stripped name that GetAxisProduct combines with
        /// prefixes and suffixes.
        /// </summary>
        public string GetFamilyName()
        {
            var familyName = FamilyInstance.Symbol.FamilyName;
            familyName = familyName.Replace(R.Template.ResourceTypes.FamilyPrefixAlt, string.Empty);
            familyName = familyName.Replace(R.Template.ResourceTypes.FamilyPrefix, string.Empty);

            return familyName;
        }
        #region Parameters

        /// <summary>
        /// Parameters missing in the family
        /// </summary>
        public List<string> MissingParameters = new List<string>();

        /// <summary>
        /// Check if all needed parameters are avabile
        /// </summary>
        public bool ParametersValidated
        {
            // Reflects only the getters read so far, because entries are added lazily. MaxAngle,
            // ModelName, PartName, PIAID and Offset add entries, and the constructor already reads
            // ModelName and PartName when fields of view exist. A freshly created wrapper
            // therefore reports true until those getters run.
            get
            {
                return MissingParameters.Count == 0;
            }
        }

        #region Instance Parameters

        #region Offset
        private Double? _Offset;
        /// <summary>
        /// Hosts Offset
        /// </summary>
        public double Offset
        {
            get
            {
                // Reads the built-in elevation parameter from the instance in internal units,
                // which for length are feet. When it is absent, its label is recorded as missing
                // and 0 is cached.
                if (!_Offset.HasValue)
                {
                    Parameter param = FamilyInstance.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                    if (param != null)
                    {
                        _Offset = param.AsDouble();
                    }
                    else
                    {
                        MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.INSTANCE_ELEVATION_PARAM));
                        _Offset = 0;
                    }
                }
                return _Offset.Value;
            }
        }
        #endregion Offset

        #region MountingTypePIA
        private int? _MountingTypePIA;
        /// <summary>
        /// Mounting PIA type
        /// </summary>
        public int MountingTypePIA
        {
            get
            {
                // Reads the nested mounting type through ReadTypeNumber only when the type
                // parameter exists. An absent parameter, a "none" choice and any exception all
                // cache 0, so 0 means no mounting.
                if (!_MountingTypePIA.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.PiaMountingType);

                        if (param != null)
                            _MountingTypePIA = ReadTypeNumber(R.Template.ResourceNames.PiaMountingType);
                        else
                            _MountingTypePIA = 0;
                    }
                    catch
                    {
                        _MountingTypePIA = 0;
                    }
                }
                return _MountingTypePIA.Value;
            }
        }
        #endregion MountingTypePIA

        #region MountingAccessoriesTypePIA
        private int? _MountingAccessoriesTypePIA;
        /// <summary>
        /// Mounting PIA accessories type
        /// </summary>
        public int MountingAccessoriesTypePIA
        {
            get
            {
                // Same pattern as MountingTypePIA for the mounting accessories parameter: the
                // type-name number when present, otherwise 0 cached.
                if (!_MountingAccessoriesTypePIA.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.PiaMountingAccessoriesType);
                        if (param != null)
                            _MountingAccessoriesTypePIA = ReadTypeNumber(R.Template.ResourceNames.PiaMountingAccessoriesType);
                        else
                            _MountingAccessoriesTypePIA = 0;
                    }
                    catch
                    {
                        _MountingAccessoriesTypePIA = 0;
                    }
                }
                return _MountingAccessoriesTypePIA.Value;
            }
        }
        #endregion MountingAccessoriesTypePIA

        #region HousingTypePIA
        private int? _HousingTypePIA;
        /// <summary>
        /// Housing PIA type
        /// </summary>
        public int HousingTypePIA
        {
            get
            {
                // Same pattern for the housing type parameter. Exceptions from the element lookup
                // are swallowed into 0.
                if (!_HousingTypePIA.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.PiaHousingType);
                        if (param != null)
                            _HousingTypePIA = ReadTypeNumber(R.Template.ResourceNames.PiaHousingType);
                        else
                            _HousingTypePIA = 0;
                    }
                    catch
                    {
                        _HousingTypePIA = 0;
                    }
                }
                return _HousingTypePIA.Value;
            }
        }
        #endregion HousingTypePIA

        #region HousingAccessoriesTypePIA
        private int? _HousingAccessoriesTypePIA;
        /// <summary>
        /// Housing PIA accessories type
        /// </summary>
        public int HousingAccessoriesTypePIA
        {
            get
            {
                // Same pattern for the housing accessories type parameter. Once cached, 0 is not
                // retried even if the family changes later.
                if (!_HousingAccessoriesTypePIA.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.PiaHousingAccessoriesType);
                        if (param != null)
                            _HousingAccessoriesTypePIA = ReadTypeNumber(R.Template.ResourceNames.PiaHousingAccessoriesType);
                        else
                            _HousingAccessoriesTypePIA = 0;
                    }
                    catch
                    {
                        _HousingAccessoriesTypePIA = 0;
                    }
                }
                return _HousingAccessoriesTypePIA.Value;
            }
        }
        #endregion HousingAccessoriesTypePIA

        #region AccessoriesTypePIA
        private int? _AccessoriesTypePIA;
        /// <summary>
        /// PIA accessories type
        /// </summary>
        public int AccessoriesTypePIA
        {
            get
            {
                // Same pattern for the general accessories type parameter. None of these PIA type
                // getters add entries to MissingParameters.
                if (!_AccessoriesTypePIA.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.PiaAccessoriesType);
                        if (param != null)
                            _AccessoriesTypePIA = ReadTypeNumber(R.Template.ResourceNames.PiaAccessoriesType);
                        else
                            _AccessoriesTypePIA = 0;
                    }
                    catch
                    {
                        _AccessoriesTypePIA = 0;
                    }
                }
                return _AccessoriesTypePIA.Value;
            }
        }
        #endregion AccessoriesTypePIA

        #region PlacementPIA
        private int? _PlacementPIA;
        /// <summary>
        /// Camera location when mounted to website designer
        /// </summary>
        public int PlacementPIA
        {
            get
            {
                // The placement is stored as text on the type and passed through
                // HelperFunctions.GetResolvedPlacementID together with the type before parsing. A
                // result such as "3" gives 3. Non-numeric text, an absent parameter or any
                // exception caches 0.
                if (!_PlacementPIA.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.PiaPlacement);

                        if (param != null)
                        {
                            var placement = param.AsString();
                            placement = HelperFunctions.GetResolvedPlacementID(placement, FamilyInstance.Symbol);
                            if (int.TryParse(placement, out int i))
                            {
                                _PlacementPIA = i;
                            }
                            else
                                _PlacementPIA = 0;
                        }
                        else
                            _PlacementPIA = 0;
                    }
                    catch
                    {
                        _PlacementPIA = 0;
                    }
                }
                return _PlacementPIA.Value;
            }
        }
        #endregion PlacementPIA

        #region PlacementEnvironmentName

        /// <summary>
        /// Returns the PIA placement environment name, or the mounting family name when no environment name is found
        /// </summary>
        public string PlacementEnvironmentName
        {
            get
            {
                // Not cached: each read queries SDCache again and may reopen the mounting type.
                string name = default;

                try
                {
                    // A PlacementPIA of 0 skips the cache lookup, so the name comes only from
                    // GetPlacementTitle.
                    var id = PlacementPIA;
                    if(id != 0)
                    {
                        name = SDCache.GetPlacementById(id)?.Name;
                    }
                }
                catch (Exception)
                {
                }

                // An empty or null placement name falls back to the mounting family name, which
                // can itself be null.
                return string.IsNullOrEmpty(name) ? GetPlacementTitle() : name;
            }
        }

        #endregion

        /// <summary>
        /// Returns the family name of the nested type chosen in the mounting parameter, or null
        /// when the parameter is absent, nothing resolves, the name is empty or the choice is
        /// PiaNone. Any exception also gives null.
        /// </summary>
        private string GetPlacementTitle()
        {
            try
            {
                Parameter mounting = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.PiaMountingType);

                if (mounting == null)
                {
                    return null;
                }

                var famaily = FamilyInstance.Document.GetElement(mounting.AsElementId());

                var famaily0 = famaily as NestedFamilyTypeReference;

                // The element can be a NestedFamilyTypeReference or a FamilySymbol. Both expose
                // FamilyName, and anything else yields null.
                var temp = famaily0 is not null ? famaily0.FamilyName : (famaily as FamilySymbol)?.FamilyName;

                return (string.IsNullOrEmpty(temp) || temp == R.Template.ResourceNames.PiaNone) ? null : temp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region CollisionDomainSupport
        private bool? _CollisionDomainSupport;
        /// <summary>
        /// If flase collision domains should not be able to use this product
        /// </summary>
        public bool CollisionDomainSupport
        {
            get
            {
                // The default is true. Only an existing integer parameter equal to 0 turns support
                // off. Any non-zero value such as 1 or 2 gives true, and a failing read also gives
                // true.
                if (!_CollisionDomainSupport.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.CollisionDomainSupport);
                        if (param != null)
                            _CollisionDomainSupport = (param.AsInteger()) != 0 ? true : false;
                        else
                            _CollisionDomainSupport = true;
                    }
                    catch
                    {
                        _CollisionDomainSupport = true;
                    }
                }
                return _CollisionDomainSupport.Value;
            }
        }
        #endregion CollisionDomainSupport

        #region Panoramic
        private bool? _Panoramic;
        /// <summary>
        /// Indicates whether the product is panoramic
        /// </summary>
        public bool Panoramic
        {
            get
            {
                // The default is false. An existing integer parameter with any non-zero value
                // gives true, and an absent parameter or a failing read gives false.
                if (!_Panoramic.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.PanoramicValue);
                        if (param != null)
                            _Panoramic = (param.AsInteger()) != 0 ? true : false;
                        else
                            _Panoramic = false;
                    }
                    catch
                    {
                        _Panoramic = false;
                    }
                }
                return _Panoramic.Value;
            }
        }
        #endregion

        #region LensOption
        private int? _LensOption;

        /// <summary>
        /// Lens option chosen in system manager
        /// </summary>
        public int? LensOption
        {
            get
            {
                // Reads the hotzone lens option from the instance. The result is nullable and
                // stays null when the parameter is absent or the read throws, so the lookup is
                // repeated on each read until a value is found.
                if (!_LensOption.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensOptionHotzone);
                        if (param != null)
                            _LensOption = param.AsInteger();
                    }
                    catch
                    {
                    }
                }
                return _LensOption;
            }
        }

        #endregion

        private string _LensID;
        /// <summary>
        /// Hotzone lens id as raw text from the instance, in the same text form that
        /// GetLensIdParamaterValue parses. It is null when absent, and a null value is looked up
        /// again on each read.
        /// </summary>
        public string LensID
        {
            get
            {
                if (_LensID == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensIdHotzone);
                        if (param != null)
                            _LensID = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _LensID;
            }
        }

        #region LensOption1
        private int? _LensOption1;

        /// <summary>
        /// First lens option chosen in system manager
        /// </summary>
        public int? LensOption1
        {
            get
            {
                // First lens option from the instance, matching index 1 of GetLensOptionParamater.
                // Null when absent or unreadable, and retried on each read while null.
                if (!_LensOption1.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensOption);
                        if (param != null)
                            _LensOption1 = param.AsInteger();
                    }
                    catch
                    {
                    }
                }
                return _LensOption1;
            }
        }
        #endregion

        private string _LensID1;
        public string LensID1
        {
            // First lens id as raw text, matching index 1 of GetLensIdParamater. Null results are
            // not cached, so absent parameters are looked up on every read.
            get
            {
                if (_LensID1 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensId);
                        if (param != null)
                            _LensID1 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _LensID1;
            }
        }
        #region LensOption2
        private int? _LensOption2;

        /// <summary>
        /// Second lens option chosen in system manager
        /// </summary>
        public int? LensOption2
        {
            get
            {
                // Second lens option from the instance, using the same null-until-found caching as
                // LensOption1.
                if (!_LensOption2.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensOption2);
                        if (param != null)
                            _LensOption2 = param.AsInteger();
                    }
                    catch
                    {
                    }
                }
                return _LensOption2;
            }
        }
        #endregion

        private string _LensID2;
        public string LensID2
        {
            // Second lens id as raw text, using the same retry-while-null caching.
            get
            {
                if (_LensID2 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensId2);
                        if (param != null)
                            _LensID2 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _LensID2;
            }
        }
        #region LensOption3
        private int? _LensOption3;

        /// <summary>
        /// Third lens option chosen in system manager
        /// </summary>
        public int? LensOption3
        {
            get
            {
                // Third lens option from the instance. Exceptions are swallowed and leave the
                // value null.
                if (!_LensOption3.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensOption3);
                        if (param != null)
                            _LensOption3 = param.AsInteger();
                    }
                    catch
                    {
                    }
                }
                return _LensOption3;
            }
        }
        #endregion

        private string _LensID3;
        public string LensID3
        {
            // Third lens id as raw text, null when the instance lacks the parameter.
            get
            {
                if (_LensID3 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensId3);
                        if (param != null)
                            _LensID3 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _LensID3;
            }
        }
        #region LensOption4
        private int? _LensOption4;
        /// <summary>
        /// Fourth lens option chosen in system manager
        /// </summary>
        public int? LensOption4
        {
            get
            {
                // Fourth lens option from the instance, matching index 4 of
                // GetLensOptionParamater.
                if (!_LensOption4.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensOption4);
                        if (param != null)
                            _LensOption4 = param.AsInteger();
                    }
                    catch
                    {
                    }
                }
                return _LensOption4;
            }
        }
        #endregion

        private string _LensID4;
        public string LensID4
        {
            // Fourth lens id as raw text, matching index 4 of GetLensIdParamater.
            get
            {
                if (_LensID4 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.LensId4);
                        if (param != null)
                            _LensID4 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _LensID4;
            }
        }
        #region FOVVerticalRange
        private string _FOVVerticalRange;
        /// <summary>
        /// Only used WO3D
        /// </summary>
        public string FOVVerticalRange
        {
            get
            {
                // Vertical range text from the instance. Like the other range getters below, it
                // returns null when the parameter is absent or the read throws, and a null result
                // is looked up again on the next read.
                if (_FOVVerticalRange == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.FovVeticalRange);
                        if (param != null)
                            _FOVVerticalRange = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _FOVVerticalRange;
            }
        }
        #endregion FOVVerticalRange

        #region FOVVerticalRangeLens1
        private string _FOVVerticalRangeLens1;
        /// <summary>
        /// Only used WO3D
        /// </summary>
        public string FOVVerticalRangeLens1
        {
            get
            {
                // Per-lens vertical range for lens 1, read as text with the same null-retry
                // caching.
                if (_FOVVerticalRangeLens1 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.FovLens1VeticalRange);
                        if (param != null)
                            _FOVVerticalRangeLens1 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _FOVVerticalRangeLens1;
            }
        }
        #endregion FOVVerticalRangeLens1

        #region FOVVerticalRangeLens2
        private string _FOVVerticalRangeLens2;
        /// <summary>
        /// Only used WO3D
        /// </summary>
        public string FOVVerticalRangeLens2
        {
            get
            {
                // Per-lens vertical range for lens 2.
                if (_FOVVerticalRangeLens2 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.FovLens2VeticalRange);
                        if (param != null)
                            _FOVVerticalRangeLens2 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _FOVVerticalRangeLens2;
            }
        }
        #endregion

        #region FOVVerticalRangeLens3
        private string _FOVVerticalRangeLens3;
        /// <summary>
        /// Only used WO3D
        /// </summary>
        public string FOVVerticalRangeLens3
        {
            get
            {
                // Per-lens vertical range for lens 3.
                if (_FOVVerticalRangeLens3 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.FovLens3VeticalRange);
                        if (param != null)
                            _FOVVerticalRangeLens3 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _FOVVerticalRangeLens3;
            }
        }
        #endregion

        #region FOVVerticalRangeLens4
        private string _FOVVerticalRangeLens4;
        /// <summary>
        /// Only used WO3D
        /// </summary>
        public string FOVVerticalRangeLens4
        {
            get
            {
                // Per-lens vertical range for lens 4.
                if (_FOVVerticalRangeLens4 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.FovLens4VeticalRange);
                        if (param != null)
                            _FOVVerticalRangeLens4 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _FOVVerticalRangeLens4;
            }
        }
        #endregion FOVVerticalRangeLens4

        #region FOVHorizontalRange
        private string _FOVHorizontalRange;
        /// <summary>
        /// Only used WO3D
        /// </summary>
        public string FOVHorizontalRange
        {
            get
            {
                // Horizontal range text from the instance, with the same null-retry caching as
                // FOVVerticalRange.
                if (_FOVHorizontalRange == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.FovHorizontalRange);
                        if (param != null)
                            _FOVHorizontalRange = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _FOVHorizontalRange;
            }
        }
        #endregion

        #region FOVHorizontalRangeLens1
        private string _FOVHorizontalRangeLens1;
        /// <summary>
        /// Only used WO3D
        /// </summary>
        public string FOVHorizontalRangeLens1
        {
            get
            {
                // Per-lens horizontal range for lens 1.
                if (_FOVHorizontalRangeLens1 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.FovLens1HorizontalRange);
                        if (param != null)
                            _FOVHorizontalRangeLens1 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _FOVHorizontalRangeLens1;
            }
        }
        #endregion FOVHorizontalRangeLens1

        #region FOVHorizontalRangeLens2
        private string _FOVHorizontalRangeLens2;
        /// <summary>
        /// Only used WO3D
        /// </summary>
        public string FOVHorizontalRangeLens2
        {
            get
            {
                // Per-lens horizontal range for lens 2.
                if (_FOVHorizontalRangeLens2 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.FovLens2HorizontalRange);
                        if (param != null)
                            _FOVHorizontalRangeLens2 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _FOVHorizontalRangeLens2;
            }
        }
        #endregion

        #region FOVHorizontalRangeLens3
        private string _FOVHorizontalRangeLens3;
        /// <summary>
        /// Only used WO3D
        /// </summary>
        public string FOVHorizontalRangeLens3
        {
            get
            {
                // Per-lens horizontal range for lens 3.
                if (_FOVHorizontalRangeLens3 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.FovLens3HorizontalRange);
                        if (param != null)
                            _FOVHorizontalRangeLens3 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _FOVHorizontalRangeLens3;
            }
        }
        #endregion FOVHorizontalRangeLens3

        #region FOVHorizontalRangeLens4
        private string _FOVHorizontalRangeLens4;
        /// <summary>
        /// Only used WO3D
        /// </summary>
        public string FOVHorizontalRangeLens4
        {
            get
            {
                // Per-lens horizontal range for lens 4.
                if (_FOVHorizontalRangeLens4 == null)
                {
                    try
                    {
                        Parameter param = FamilyInstance.LookupParameter(R.Template.ResourceNames.FovLens4HorizontalRange);
                        if (param != null)
                            _FOVHorizontalRangeLens4 = param.AsString();
                    }
                    catch
                    {
                    }
                }
                return _FOVHorizontalRangeLens4;
            }
        }
        #endregion

        #region FOVVerticalRangeMax

        private double? _FOVVerticalAngleMax;

        public double FOVVerticalAngleMax
        {
            get
            {
                // Reads the vertical maximum from the family type in internal angle units,
                // radians. An absent parameter or any exception caches 0, and nothing is added to
                // MissingParameters.
                if (!_FOVVerticalAngleMax.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.FovVeticalMaximum);
                        if (param != null)
                            _FOVVerticalAngleMax = param.AsDouble();
                        else
                            _FOVVerticalAngleMax = 0;
                    }
                    catch
                    {
                        _FOVVerticalAngleMax = 0;
                    }
                }
                return _FOVVerticalAngleMax.Value;
            }
        }
        #endregion

        #region FOVHorizontalRangeMax

        private double? _FOVHorizontalAngleMax;

        public double FOVHorizontalAngleMax
        {
            get
            {
                // Reads the same type parameter as MaxAngle. Unlike MaxAngle, it catches
                // exceptions and never records the parameter as missing, so both give 0 when it is
                // absent but only MaxAngle affects ParametersValidated.
                if (!_FOVHorizontalAngleMax.HasValue)
                {
                    try
                    {
                        Parameter param = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.FovHorizontalMaximum);
                        if (param != null)
                            _FOVHorizontalAngleMax = param.AsDouble();
                        else
                            _FOVHorizontalAngleMax = 0;
                    }
                    catch
                    {
                        _FOVHorizontalAngleMax = 0;
                    }
                }

                return _FOVHorizontalAngleMax.Value;

            }
        }

        #endregion

        #endregion Instance Parameters

        #endregion Parameters

        /// <summary>
        /// Scans every 3D view in the document for a storage entity of the given schema whose
        /// camera id equals this instance's id and whose lens id fits the rule below. Returns the
        /// first such view id, or null when none matches.
        /// </summary>
        public ElementId GetAssociated3dView(Document doc, Schema schema, string fovIDName)
        {
            ElementId foundvID = null;

            // The class filter already returns View3D elements; the cast below still skips any
            // element that is not one.
            List<ElementId> viewIDs = new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElementIds().ToList();

            //loop all views
            foreach (ElementId vID in viewIDs)
            {
                View3D view3d = doc.GetElement(vID) as View3D;
                if (view3d == null)
                    continue;

                //look for the entity
                Entity mainEntity = view3d.GetEntity(schema);

                //check if view has the entity
                if (mainEntity != null && mainEntity.IsValid())
                {
                    // The schema field named by HelperFunctions.cameraSchemaElementId holds the
                    // owning camera. Entities storing an invalid element id are skipped.
                    ElementId cameraId = mainEntity.Get<ElementId>(HelperFunctions.cameraSchemaElementId);
                    if (cameraId != null && cameraId.Value != ElementId.InvalidElementId.Value)
                    {
                        var fov = mainEntity.Get<string>(HelperFunctions.cameraSchemaFOVID);

                        bool cond = false;
                        // A stored lens id is required. With zero or one lens, any stored value is
                        // accepted. With several lenses, it must equal fovIDName exactly, so with
                        // lenses "201" and "202" a view storing "201" matches only the call for
                        // "201".
                        if (fov != null)
                        {
                            if (this == null || FOV?.Count <= 1)
                            {
                                cond = true;
                            }
                            else
                            {
                                if (this != null && FOV?.Count > 1)
                                {
                                    cond = fov == fovIDName;
                                }
                            }
                        }


                        //check if view is owned by this camea
                        if (FamilyInstance.Id == cameraId && cond)
                        {
                            // The loop stops at the first match, so if several views satisfy the
                            // rules, the one earliest in collector order is returned.
                            foundvID = vID;
                            break;
                        }
                    }
                }
            }

            return foundvID;
        }

        /// <summary>
        /// Get the current used parameter with the model designation
        /// </summary>
        /// <returns></returns>
        public Parameter GetModelParameter()
        {
            // Unlike the ModelName getter, an existing but empty ModelName parameter here falls
            // through to PiaModelname before the built-in model parameter. Emptiness is judged
            // through the GetParameterValue extension.
            Parameter cameraName = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.ModelName);

            if (cameraName != null && !string.IsNullOrEmpty(cameraName.GetParameterValue()))
            {
                return cameraName;
            }

            Parameter zCameraName = FamilyInstance.Symbol.LookupParameter(R.Template.ResourceNames.PiaModelname);

            if (zCameraName != null && !string.IsNullOrEmpty(zCameraName.GetParameterValue()))
            {
                return zCameraName;
            }

            // The built-in model parameter is returned whenever it exists, even when its value is
            // empty. Null means none of the three parameters exists.
            Parameter allModel = FamilyInstance.Symbol.GetParameter(ParameterTypeId.AllModelModel);
            if (allModel != null)
            {
                return allModel;
            }


            return null;
        }

        /// <summary>
        /// Opens the type's family as a separate document and returns the formula of the CameraName
        /// family parameter, or of CameraNamePlus when the first is absent, and an empty string
        /// when neither exists. Revit refuses EditFamily while the project document has an open
        /// transaction, so this must run outside one.
        /// </summary>
        internal string GetFamilyFormula()
        {
            using (var doc = FamilyInstance.Document.EditFamily(FamilySymbol.Family))
            {
                var f = doc.FamilyManager;
                // FamilyManager.get_Parameter looks the parameter up by name in the family
                // document, not in the project.
                if (f.get_Parameter(R.Template.ResourceNames.CameraName) is { } param1)
                {
                    return param1.Formula;
                }
                else if (f.get_Parameter(R.Template.ResourceNames.CameraNamePlus) is { } param2)
                {
                    return param2.Formula;
                }

                return string.Empty;
            };
        }

        /// <summary>
        /// Opens the family document and returns one record per type of each nested family whose
        /// types carry the category id -2008079, the first id IsZenneRia accepts. Each record holds
        /// the family name as text, the type name as unit, a number parsed from the type name as
        /// value, and the family and type ids as start and end index.
        /// </summary>
        internal List<FamilyTypeAccessoryInfo> GetFamilyTypeAccessories()
        {
            var doc = FamilySymbol.Document;
            var ret = new List<FamilyTypeAccessoryInfo>();

            using (var d = FamilySymbol.Family.Document.EditFamily(FamilySymbol.Family))
            {
                // Keeps types of nested families only, since IsOwnerFamily is false for them, with
                // a category set. Grouping by family id leaves each nested family once, however
                // many of its types matched.
                var families = new FilteredElementCollector(d).OfClass(typeof(FamilySymbol)).WhereElementIsElementType().Cast<FamilySymbol>()
                .Where
                (
                    a =>
                    {
                        return !a.Family.IsOwnerFamily && a.Category != null && a.Category.Id.GetValue() == -2008079L;
                    }
                )
                .GroupBy(a => a.Family.Id)
                .Select(a => a.First().Family)
                .ToList();

                foreach (var family in families)
                {
                    // A family with this exact name is skipped entirely, so none of its types get
                    // records.
                    if(family.Name == "Generic Model Face")
                    {
                        continue;
                    }

                    // Every type id of the family is visited, so one nested family can yield
                    // several records.
                    foreach (var typeId in family.GetFamilySymbolIds())
                    {
                        var type = d.GetElement(typeId);

                        // Nested type references additionally store their own id as LastIndex.
                        // Plain family types leave LastIndex unset.
                        if (type is NestedFamilyTypeReference nf)
                        {
                            // Value rule, the same as ReadTypeNumber: PiaNone or No gives 0, a
                            // numeric type name such as "17" gives 17, and any other name gives 0.
                            // The record is still added in every case.
                            if (family.Name == R.Template.ResourceNames.PiaNone || type.Name == R.Template.ResourceNames.No)
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetText(family.Name);
                                info.SetUnit(type.Name);
                                info.SetValue(0);
                                info.SetStartIndex(family.Id.GetValue());
                                info.SetEndIndex(type.Id.GetValue());
                                info.SetLastIndex(nf.Id.GetValue());
                                ret.Add(info);
                            }
                            else if (int.TryParse(type.Name, out var piaId))
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetText(family.Name);
                                info.SetUnit(type.Name);
                                info.SetValue(piaId);
                                info.SetStartIndex(family.Id.GetValue());
                                info.SetEndIndex(type.Id.GetValue());
                                info.SetLastIndex(nf.Id.GetValue());
                                ret.Add(info);
                            }
                            else
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetText(family.Name);
                                info.SetUnit(type.Name);
                                info.SetValue(0);
                                info.SetStartIndex(family.Id.GetValue());
                                info.SetEndIndex(type.Id.GetValue());
                                info.SetLastIndex(nf.Id.GetValue());
                                ret.Add(info);
                            }
                        }
                        else
                        {
                            // Same three-way value rule for types that are not nested references.
                            if (family.Name == R.Template.ResourceNames.PiaNone || type.Name == R.Template.ResourceNames.No)
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetText(family.Name);
                                info.SetUnit(type.Name);
                                info.SetValue(0);
                                info.SetStartIndex(family.Id.GetValue());
                                info.SetEndIndex(type.Id.GetValue());
                                ret.Add(info);
                            }
                            else if (int.TryParse(type.Name, out var piaId))
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetText(family.Name);
                                info.SetUnit(type.Name);
                                info.SetValue(piaId);
                                info.SetStartIndex(family.Id.GetValue());
                                info.SetEndIndex(type.Id.GetValue());
                                ret.Add(info);
                            }
                            else
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetText(family.Name);
                                info.SetUnit(type.Name);
                                info.SetValue(0);
                                info.SetStartIndex(family.Id.GetValue());
                                info.SetEndIndex(type.Id.GetValue());
                                ret.Add(info);
                            }
                        }


                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// The same whole-number id rule as DeleteDetection, including the null guard on the
        /// comment.
        /// </summary>
        private bool FilterFilledRegions(FilledRegion arg)
        {
            // The id is decimal digits, so it needs no regex escaping. The lookarounds make id 305
            // match "cam305-a" but not "1305" or "3050".
            long id = FamilyInstance.Id.Value;
            return Regex.IsMatch(arg.GetComment() ?? string.Empty, $@"(?<!\d){id}(?!\d)");
        }

        /// <summary>
        /// Direct-shape counterpart of FilterFilledRegions, used by DeleteCollisionDetection for
        /// views that are not plans.
        /// </summary>
        private bool FilterDirectShape(DirectShape arg)
        {
            long id = FamilyInstance.Id.Value;
            return Regex.IsMatch(arg.GetComment() ?? string.Empty, $@"(?<!\d){id}(?!\d)");
        }
        #endregion Methods
    }
}
