/*
 * Wraps one Revit family instance as a camera. The constructor checks the element with IsZenneRia
 * and, when it passes, builds one FieldOfView for each nested sub-instance whose family name
 * starts with the category prefix. Most properties read a type or instance parameter once and
 * cache it in a nullable backing field, falling back to 0, empty text or null. Several of them add
 * absent parameter names to MissingParameters, which ParametersValidated reports on. The remaining
 * methods match the camera against a product catalogue, add instance FOV values to a cloned
 * product, delete or find filled regions and direct shapes tagged with this instance's id, locate
 * the linked 3D view, and open the family document to read formulas and nested accessory types.
 */
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;

namespace PelteDex.PridaDor.Functions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.ExtensibleStorage;
    using ProductNew = TelnoBex.Classes.ProductNew;

    /// <summary>
    /// AXIS camera class
    /// </summary>
    public class AxisCamera : IDisposable
    {
        #region Fields

        /// <summary>
        /// AXIS category
        /// </summary>
        public const string STR_AXIS_CATEGORY = "AXIS Category";

        /// <summary>
        /// The fov
        /// </summary>
        private List<FieldOfView> fov = new List<FieldOfView>();

        #region revit api

        /// <summary>
        /// The revit family instance
        /// </summary>
        private FamilyInstance _revitFamilyInstance;

        /// <summary>
        /// The revit family symbol
        /// </summary>
        private FamilySymbol _revitFamilySymbol;

        /// <summary>
        /// The valid
        /// </summary>
        private bool valid = true;

        #endregion

        #region backing fields
        
        /// <summary>
        /// The maximum angle
        /// </summary>
        private double? maxAngle;

        /// <summary>
        /// The model name
        /// </summary>
        private string modelName;

        /// <summary>
        /// The part name
        /// </summary>
        private string partName;

        /// <summary>
        /// The category
        /// </summary>
        private string category;

        /// <summary>
        /// The description
        /// </summary>
        private string description;

        /// <summary>
        /// The piaid
        /// </summary>
        private int? piaid;

        /// <summary>
        /// The view name
        /// </summary>
        private string viewName = string.Empty;

        /// <summary>
        /// The generic product category
        /// </summary>
        private bool genericProductCategory = false;


        /// <summary>
        /// The missing parameters
        /// </summary>
        public List<string> MissingParameters = new List<string>();

        /// <summary>
        /// Gets a value indicating whether [parameters validated].
        /// </summary>
        /// <value><c>true</c> if [parameters validated]; otherwise, <c>false</c>.</value>
        public bool ParametersValidated => MissingParameters.Count == 0;

        /// <summary>
        /// The hosted element
        /// </summary>
        private Element hostedElement;

        /// <summary>
        /// The type of the unit
        /// </summary>
        private UnitType? unitType;

        /// <summary>
        /// The offset
        /// </summary>
        private double? offset;

        /// <summary>
        /// The mounting type PIA
        /// </summary>
        private int? mountingTypePIA;

        /// <summary>
        /// The mounting accessories type PIA
        /// </summary>
        private int? mountingAccessoriesTypePIA;

        /// <summary>
        /// The housing type PIA
        /// </summary>
        private int? housingTypePIA;

        /// <summary>
        /// The housing accessories type PIA
        /// </summary>
        private int? housingAccessoriesTypePIA;

        /// <summary>
        /// The accessories type PIA
        /// </summary>
        private int? accessoriesTypePIA;

        /// <summary>
        /// The placement PIA
        /// </summary>
        private int? placementPIA;

        /// <summary>
        /// The collision domain support
        /// </summary>
        private bool? collisionDomainSupport;

        /// <summary>
        /// The panoramic
        /// </summary>
        private bool? panoramic;

        /// <summary>
        /// The lens option
        /// </summary>
        private int? lensOption;

        /// <summary>
        /// The lens identifier
        /// </summary>
        private string lensID;

        /// <summary>
        /// The lens option1
        /// </summary>
        private int? lensOption1;

        /// <summary>
        /// The lens id1
        /// </summary>
        private string lensID1;

        /// <summary>
        /// The lens option2
        /// </summary>
        private int? lensOption2;

        /// <summary>
        /// The lens id2
        /// </summary>
        private string lensID2;

        /// <summary>
        /// The lens option3
        /// </summary>
        private int? lensOption3;

        /// <summary>
        /// The lens id3
        /// </summary>
        private string lensID3;

        /// <summary>
        /// The lens option4
        /// </summary>
        private int? lensOption4;

        /// <summary>
        /// The lens id4
        /// </summary>
        private string lensID4;

        /// <summary>
        /// The fov vertical range
        /// </summary>
        private string fOVVerticalRange;

        /// <summary>
        /// The fov vertical range lens1
        /// </summary>
        private string fOVVerticalRangeLens1;

        /// <summary>
        /// The fov vertical range lens2
        /// </summary>
        private string fOVVerticalRangeLens2;

        /// <summary>
        /// The fov vertical range lens3
        /// </summary>
        private string fOVVerticalRangeLens3;

        /// <summary>
        /// The fov vertical range lens4
        /// </summary>
        private string fOVVerticalRangeLens4;

        /// <summary>
        /// The fov horizontal range
        /// </summary>
        private string fOVHorizontalRange;

        /// <summary>
        /// The fov horizontal range lens1
        /// </summary>
        private string fOVHorizontalRangeLens1;

        /// <summary>
        /// The fov horizontal range lens2
        /// </summary>
        private string fOVHorizontalRangeLens2;

        /// <summary>
        /// The fov horizontal range lens3
        /// </summary>
        private string fOVHorizontalRangeLens3;

        /// <summary>
        /// The fov horizontal range lens4
        /// </summary>
        private string fOVHorizontalRangeLens4;

        /// <summary>
        /// The vertical maximum angle
        /// </summary>
        private double? fOVVerticalAngleMax;

        /// <summary>
        /// The horizontal maximum angle
        /// </summary>
        private double? fOVHorizontalAngleMax;

        /// <summary>
        /// The manufacturer
        /// </summary>
        private string manufacturer;

        #endregion

        #endregion

        #region constructor

        /// <summary>
        /// Parameter of the collision detection filled regions and direct shapes that holds the id
        /// of their camera (the instance Comments, see ElementExtension.GetComment).
        /// </summary>
        public const string axisCameraIdString = "Comments";

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisCamera"/> class.
        /// </summary>
        /// <param name="AXISCameraElement">The axis camera element.</param>
        public AxisCamera(Element AXISCameraElement)
        {
            // The element is kept even when it is not a FamilyInstance. In that case
            // FamilyInstance and FamilySymbol stay null, and every parameter property below
            // dereferences one of them, so those properties need a camera built from a family
            // instance.
            hostedElement = AXISCameraElement;
            FamilyInstance = hostedElement as FamilyInstance;
            // The null-conditional lets a non-family element get this far without throwing. The
            // symbol is then null as well.
            FamilySymbol = FamilyInstance?.Symbol;
            // Only elements passing IsZenneRia get field-of-view objects. Anything else,
            // including a non-FamilyInstance element (FamilyInstance null), is marked invalid and
            // keeps an empty FOV list.
            var isAXISCamera = IsZenneRia(FamilyInstance);
            if (isAXISCamera)
            {
                // GetSubComponentIds returns the ids of the nested shared components of this
                // instance. Each id is resolved through the host document below so that its family
                // name can be checked.
                var subIds = FamilyInstance.GetSubComponentIds();
                // The query is lazy, so Count() and the foreach each call GetElement for every
                // sub-id. The prefix literal is the same text as STR_AXIS_CATEGORY, and StartsWith
                // with no comparison argument is case-sensitive.
                var subElements = subIds.Where(x => hostedElement.Document.GetElement(x) is FamilyInstance subInstance && subInstance.Symbol.Family.Name.StartsWith("AXIS Category"));
                // With no matching sub-instance, the camera stays Valid but keeps an empty FOV
                // list and the empty ViewName it started with.
                if (subElements.Count() >= 1)
                {
                    foreach (ElementId subId in subElements)
                    {
                        // Each FieldOfView gets the document, the sub-instance id and a
                        // back-reference to this camera. The FOV list keeps them in sub-component
                        // id order.
                        var fov = new FieldOfView(hostedElement.Document, subId, this);
                        FOV.Add(fov);
                    }
                    // Reading ModelName and PartName here fills their caches and may already add
                    // entries to MissingParameters, so ParametersValidated reflects these lookups
                    // from construction on. For example, model "Cam" and part "P1" give "Cam -
                    // P1", and a missing part parameter gives "Cam - ".
                    ViewName = ModelName + " - " + PartName;
                }
            }
            else
            {
                // Valid becomes false only here. The properties themselves never test it before
                // reading parameters.
                Valid = false;
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the fov.
        /// </summary>
        /// <value>The fov.</value>
        public List<FieldOfView> FOV { get => fov; set => fov = value; }

        /// <summary>
        /// Gets the fov horizontal maximum text.
        /// </summary>
        /// <value>The fov horizontal maximum text.</value>
        public string FovHorizontalMaximumText => "FOV_HORIZONTAL_MAXIMUM_IN";

        /// <summary>
        /// Gets or sets the familyInstance.
        /// </summary>
        /// <value>The familyInstance.</value>
        public FamilyInstance FamilyInstance { get => _revitFamilyInstance; set => _revitFamilyInstance = value; }

        /// <summary>
        /// Gets or sets the familySymbol.
        /// </summary>
        /// <value>The familySymbol.</value>
        public FamilySymbol FamilySymbol { get => _revitFamilySymbol; set => _revitFamilySymbol = value; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool Valid { get => valid; set => valid = value; }

        /// <summary>
        /// Gets the maximum angle.
        /// </summary>
        /// <value>The maximum angle.</value>
        public double MaxAngle
        {
            // The getter runs its lookup only on the first read. Later reads return the cached
            // number even if the parameter has changed in the model since then.
            get
            {
                if (!maxAngle.HasValue)
                {
                    // The parameter is read from the type (Symbol), so every instance of one type
                    // yields the same maximum.
                    var param = FamilyInstance.Symbol.LookupParameter(FovHorizontalMaximumText);
                    if (param != null)
                    {
                        maxAngle = param.AsDouble();
                    }
                    else
                    {
                        // Because the cache is set to 0 right after this, the name is added to
                        // MissingParameters only once per camera, however often MaxAngle is read.
                        MissingParameters.Add(FovHorizontalMaximumText);
                        maxAngle = 0;
                    }
                }
                return maxAngle.Value;
            }
        }

        /// <summary>
        /// Gets the name of the model.
        /// </summary>
        /// <value>The name of the model.</value>
        public string ModelName
        {
            get
            {
                // The lookup order is: the type's model parameter, then "CORE_Model", then the
                // type name. If the first parameter exists but is empty, the getter goes straight
                // to the type name without trying "CORE_Model". Only a missing type-name parameter
                // is recorded in MissingParameters.
                if (modelName == null)
                {
                    var modelParameter = FamilySymbol.LookupParameter("AXIS Model");
                    if (modelParameter != null)
                    {
                        // The null-conditional is redundant after the null check. A null from
                        // AsString counts as empty in the following test.
                        var model = modelParameter?.AsString();

                        if (string.IsNullOrEmpty(model))
                        {
                            // SYMBOL_NAME_PARAM is the type's name, used when the dedicated model
                            // text is blank.
                            var typeNameParameter = FamilySymbol.get_Parameter(BuiltInParameter.SYMBOL_NAME_PARAM);

                            if (typeNameParameter != null)
                            {
                                // If AsString returned null here, modelName would stay null and
                                // the whole lookup would run again on the next get.
                                modelName = typeNameParameter.AsString();
                            }
                            else
                            {
                                // LabelUtils.GetLabelFor gives the user-visible label of the
                                // built-in parameter. MissingParameters therefore mixes display
                                // labels like this one with raw parameter names added elsewhere.
                                MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.SYMBOL_NAME_PARAM));
                                modelName = string.Empty;
                            }
                        }
                        else
                        {
                            modelName = model;
                        }
                    }
                    else
                    {
                        // This branch is reached only when the type has no first model parameter
                        // at all, not when that parameter is blank.
                        var coreModelParameter = FamilySymbol.LookupParameter("CORE_Model");

                        if (coreModelParameter != null)
                        {
                            var model = coreModelParameter?.AsString();

                            if (string.IsNullOrEmpty(model))
                            {
                                var typeNameParameter = FamilySymbol.get_Parameter(BuiltInParameter.SYMBOL_NAME_PARAM);

                                if (typeNameParameter != null)
                                {
                                    modelName = typeNameParameter.AsString();
                                }
                                else
                                {
                                    MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.SYMBOL_NAME_PARAM));
                                    modelName = string.Empty;
                                }
                            }
                            else
                            {
                                modelName = model;
                            }
                        }
                        else
                        {
                            // The last fallback applies when neither model parameter exists on the
                            // type.
                            var symbolNameParameter = FamilySymbol.get_Parameter(BuiltInParameter.SYMBOL_NAME_PARAM);

                            if (symbolNameParameter != null)
                            {
                                modelName = symbolNameParameter.AsString();
                            }
                            else
                            {
                                MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.SYMBOL_NAME_PARAM));
                                modelName = string.Empty;
                            }
                        }
                    }
                }

                return modelName;
            }
        }

        /// <summary>
        /// Gets the name of the part.
        /// </summary>
        /// <value>The name of the part.</value>
        public string PartName
        {
            get
            {
                // Unlike ModelName, this reads an instance parameter, so two instances of one type
                // can have different part names.
                if (partName == null)
                {
                    var partParameter = FamilyInstance.LookupParameter("AXIS Part");

                    if (partParameter != null)
                    {
                        var part = partParameter.AsString();
                        // A blank part falls back to the instance's element id text. Since ids are
                        // unique in a document, instances with no part value still get distinct
                        // view names, e.g. "Cam - 123456".
                        partName = string.IsNullOrEmpty(part) ? FamilyInstance.Id.ToString() : part;
                    }
                    else
                    {
                        // Only a missing parameter is recorded. An empty value is handled by the
                        // id fallback above and records nothing.
                        MissingParameters.Add("AXIS Part");
                        partName = string.Empty;
                    }
                }

                return partName;
            }
        }

        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>The category.</value>
        public string Category
        {
            get
            {
                // An absent category records nothing in MissingParameters. GenericProductCategory
                // becomes true only when the "CORE_ProductCategory" fallback is used, and only
                // after Category has been read at least once, so its value depends on call order.
                if (category == null)
                {
                    var categoryParameter = FamilySymbol.LookupParameter("AXIS Category");
                    if (categoryParameter != null)
                    {
                        // If AsString returns null, category stays null and the lookup is repeated
                        // on the next get.
                        category = categoryParameter.AsString();
                    }
                    else
                    {
                        var catParam = FamilySymbol.LookupParameter("CORE_ProductCategory");

                        if (catParam != null)
                        {
                            category = catParam.AsString();
                            // This flag is only ever set to true here. Reading a type that has the
                            // first category parameter leaves it unchanged.
                            GenericProductCategory = true;
                        }
                        else
                        {
                            category = string.Empty;
                        }
                    }
                }

                return category;
            }
        }
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                // Uses the same two-step fallback as Category, but a generic source sets no flag.
                // When both parameters are absent the result is an empty string and nothing is
                // recorded.
                if (description == null)
                {
                    var descriptionParameter = FamilySymbol.LookupParameter("AXIS Description");
                    if (descriptionParameter != null)
                    {
                        description = descriptionParameter.AsString();
                    }
                    else
                    {
                        var coreDescriptionParameter = FamilySymbol.LookupParameter("CORE_PRODUCT_DESCRIPTION");
                        if (coreDescriptionParameter != null)
                        {
                            description = coreDescriptionParameter.AsString();
                        }
                        else
                        {
                            description = string.Empty;
                        }
                    }
                }

                return description;
            }
        }
        
        /// <summary>
        /// Gets the piaid.
        /// </summary>
        /// <value>The piaid.</value>
        public int PIAID
        {
            get
            {
                // The result is cached after the first read. The value 0 stands for absent, empty
                // or unparsable, and CheckProductByPIAID and GetProductByPIAID compare it against
                // catalogue ids as it is.
                if (!piaid.HasValue)
                {
                    // This is read from the type, so all instances of one family type share the
                    // id.
                    var param = FamilyInstance.Symbol.LookupParameter("QUAVOTRA ID");
                    if (param != null)
                    {
                        var paramValue = param.AsString();
                        // Empty or non-numeric text gives 0 without being recorded. Only an absent
                        // "QUAVOTRA ID" parameter is added to MissingParameters.
                        if (!string.IsNullOrEmpty(paramValue) && int.TryParse(paramValue, out int piaid_value))
                        {
                            // int.TryParse with default styles accepts surrounding white space and
                            // a sign: "12345" and " 12345 " both give 12345, while "12a" or a
                            // value above int.MaxValue fall to 0.
                            piaid = piaid_value;
                        }
                        else
                        {
                            piaid = 0;
                        }
                    }
                    else
                    {
                        MissingParameters.Add("QUAVOTRA ID");
                        piaid = 0;
                    }
                }
                return piaid.Value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the view.
        /// </summary>
        /// <value>The name of the view.</value>
        public string ViewName { get => viewName; set => viewName = value; }

        /// <summary>
        /// Gets or sets a value indicating whether [generic product category].
        /// </summary>
        /// <value><c>true</c> if [generic product category]; otherwise, <c>false</c>.</value>
        public bool GenericProductCategory { get => genericProductCategory; set => genericProductCategory = value; }

        /// <summary>
        /// Gets the manufacturer.
        /// </summary>
        /// <value>The manufacturer.</value>
        public string Manufacturer
        {
            get
            {
                if (manufacturer == null)
                {
                    // The value comes from the type's family-name built-in parameter. Any
                    // exception from AsString is swallowed and cached as an empty string.
                    var manufacturerParam = FamilySymbol.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM);
                    if (manufacturerParam != null)
                    {
                        try
                        {
                            manufacturer = manufacturerParam.AsString();
                        }
                        catch (Exception)
                        {
                            manufacturer = string.Empty;
                        }
                    }
                    else
                    {
                        manufacturer = string.Empty;
                    }
                }

                return manufacturer;
            }
        }

        /// <summary>
        /// Gets the type of the unit.
        /// </summary>
        /// <value>The type of the unit.</value>
        public UnitType UnitType
        {
            get
            {
                // The model-name lookup runs first. A result of UnitType.Camera is then replaced
                // by the category-based lookup whenever Category is non-empty, and any other
                // result is kept as it is.
                if (!unitType.HasValue)
                {
                    // Reading ModelName here can add to MissingParameters as a side effect.
                    unitType = HelperFunctions.GetUnitTypeFromModel(this.ModelName, this.FamilySymbol);

                    //Check if there has been an error retreiving the unit type from the model type, catch it instead from the category.
                    if (!string.IsNullOrEmpty(Category) && unitType == UnitType.Camera)
                    {
                        // Reading Category in the condition above can also set
                        // GenericProductCategory.
                        unitType = HelperFunctions.GetUnityTypeFromCategory(Category);
                    }
                }

                return unitType.Value;
            }
        }

        #endregion

        #region static functions

        /// <summary>
        /// Determines whether [is zenneria] [the specified family instance].
        /// </summary>
        /// <param name="FamilyInstance">The family instance.</param>
        /// <returns><c>true</c> if [is zenneria] [the specified family instance]; otherwise, <c>false</c>.</returns>
        public static bool IsZenneRia(FamilyInstance FamilyInstance)
        {
            // Category ids are compared as raw integers through the GetValue extension. A family
            // of any other category returns false even when it carries the id parameter.
            var symbol = FamilyInstance?.Symbol;

            // True only for a non-null instance whose type has an "QUAVOTRA ID" parameter and
            // whose category id equals one of the two built-in category ids tested. Null input
            // returns false without throwing.
            if ((FamilyInstance != null && (symbol.LookupParameter("QUAVOTRA ID") != null && -2008079 == FamilyInstance.Category.Id.GetValue())) ||
                (FamilyInstance != null && (symbol.LookupParameter("QUAVOTRA ID") != null && -2001040 == FamilyInstance.Category.Id.GetValue())))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Disposes the API objects held by this camera and clears the references. The elements
            // in the document are not deleted, and the FieldOfView objects in FOV are left as they
            // are.
            if (FamilyInstance != null)
            {
                this.FamilyInstance.Dispose();
                this.FamilyInstance = null;
            }

            // Once these fields are null, any property that has not cached its value yet will fail
            // when it dereferences FamilyInstance or FamilySymbol.
            if (FamilySymbol != null)
            {
                this.FamilySymbol.Dispose();
                this.FamilySymbol = null;
            }
        }

        /// <summary>
        /// Checks the product by piaid.
        /// </summary>
        /// <param name="products">The products.</param>
        /// <returns><c>true</c> if [XXXX] [the specified PIAID]; otherwise, <c>false</c>.</returns>
        public bool CheckProductByPIAID(BindingList<ProductNew> products)
        {
            // This matches on the id alone and ignores the unit system, unlike GetProductByPIAID,
            // which also requires the product system. Reading PIAID may record "QUAVOTRA ID" as
            // missing.
            if (products.Where(a => a.Id == PIAID).FirstOrDefault() != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the lens option paramater.
        /// </summary>
        /// <param name="index">The 1-based lens index (1–4).</param>
        /// <returns>The matching lens option parameter, or null if not found.</returns>
        public Parameter GetLensOptionParamater(int index)
        {
            // Index 1 maps to "FOV_Lens1_Option" and 2–4 map to "Lens n Option". Any other index,
            // including 0 or a negative number, falls to the single-lens option parameter. The map
            // check and the LookupParameter null check guard the same name, and either one failing
            // leaves null.
            Parameter lensparam = null;
            switch (index)
            {
                case 1:
                    // CheckForParameter tests the instance's ParametersMap before the lookup, so a
                    // name that is absent from the map returns null without calling
                    // LookupParameter.
                    if (HelperFunctions.CheckForParameter("FOV_Lens1_Option", this.FamilyInstance.ParametersMap))
                    {
                        var lens1Parameter = this.FamilyInstance.LookupParameter("FOV_Lens1_Option");
                        if (lens1Parameter != null)
                        {
                            lensparam = lens1Parameter;
                        }
                    }
                    break;
                case 2:
                    if (HelperFunctions.CheckForParameter("Lens 2 Option", this.FamilyInstance.ParametersMap))
                    {
                        var lens2Parameter = this.FamilyInstance.LookupParameter("Lens 2 Option");
                        if (lens2Parameter != null)
                        {
                            lensparam = lens2Parameter;
                        }
                    }
                    break;
                case 3:
                    if (HelperFunctions.CheckForParameter("Lens 3 Option", this.FamilyInstance.ParametersMap))
                    {
                        var lens3Parameter = this.FamilyInstance.LookupParameter("Lens 3 Option");
                        if (lens3Parameter != null)
                        {
                            lensparam = lens3Parameter;
                        }
                    }
                    break;
                case 4:
                    if (HelperFunctions.CheckForParameter("Lens 4 Option", this.FamilyInstance.ParametersMap))
                    {
                        var lens4Parameter = this.FamilyInstance.LookupParameter("Lens 4 Option");
                        if (lens4Parameter != null)
                        {
                            lensparam = lens4Parameter;
                        }
                    }
                    break;
                default:
                    if (HelperFunctions.CheckForParameter("AXIS Lens Option", this.FamilyInstance.ParametersMap))
                    {
                        var axisLensParameter = this.FamilyInstance.LookupParameter("AXIS Lens Option");
                        if (axisLensParameter != null)
                        {
                            lensparam = axisLensParameter;
                        }
                    }
                    break;
            }
            return lensparam;
        }

        /// <summary>
        /// Gets the lens identifier paramater value.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>System.Int64.</returns>
        public long GetLensIdParamaterValue(int index)
        {
            // The id text is split on ':' and the last piece is trimmed. "Lens: 42" and "42" both
            // give 42, "A:B: 17" gives 17, and a missing parameter, empty text or non-numeric tail
            // gives -1.
            var param = this.GetLensIdParamater(index);
            var result = param?.AsString()?.Split(':')?.LastOrDefault()?.Trim();

            // TryParse on a null string returns false, so a missing parameter reaches -1 without
            // an exception.
            return long.TryParse(result, out long lensID) ? lensID : -1;
        }

        /// <summary>
        /// Gets the lens identifier paramater.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Parameter.</returns>
        public Parameter GetLensIdParamater(int index)
        {
            // Uses the same index-to-name scheme as GetLensOptionParamater, but with the ID names.
            // Indexes outside 1–4 read the single-lens id parameter.
            Parameter lensparam = null;
            switch (index)
            {
                case 1:
                    if (HelperFunctions.CheckForParameter("FOV_Lens1_ID", this.FamilyInstance.ParametersMap))
                    {
                        var lens1Parameter = this.FamilyInstance.LookupParameter("FOV_Lens1_ID");
                        if (lens1Parameter != null)
                        {
                            lensparam = lens1Parameter;
                        }
                    }
                    break;
                case 2:
                    if (HelperFunctions.CheckForParameter("Lens 2 ID", this.FamilyInstance.ParametersMap))
                    {
                        var lens2Parameter = this.FamilyInstance.LookupParameter("Lens 2 ID");
                        if (lens2Parameter != null)
                        {
                            lensparam = lens2Parameter;
                        }
                    }
                    break;
                case 3:
                    if (HelperFunctions.CheckForParameter("Lens 3 ID", this.FamilyInstance.ParametersMap))
                    {
                        var lens3Parameter = this.FamilyInstance.LookupParameter("Lens 3 ID");
                        if (lens3Parameter != null)
                        {
                            lensparam = lens3Parameter;
                        }
                    }
                    break;
                case 4:
                    if (HelperFunctions.CheckForParameter("Lens 4 ID", this.FamilyInstance.ParametersMap))
                    {
                        var lens4Parameter = this.FamilyInstance.LookupParameter("Lens 4 ID");
                        if (lens4Parameter != null)
                        {
                            lensparam = lens4Parameter;
                        }
                    }
                    break;
                default:
                    if (HelperFunctions.CheckForParameter("AXIS Lens ID", this.FamilyInstance.ParametersMap))
                    {
                        var axisLensParameter = this.FamilyInstance.LookupParameter("AXIS Lens ID");
                        if (axisLensParameter != null)
                        {
                            lensparam = axisLensParameter;
                        }
                    }
                    break;
            }
            return lensparam;
        }

        /// <summary>
        /// Gets the product by piaid.
        /// </summary>
        /// <param name="products">The products.</param>
        /// <returns>ProductNew.</returns>
        public TelnoBex.Classes.ProductNew GetProductByPIAID(BindingList<ProductNew> products)
        {
            // GetProductSystem decides Imperial or Metric from family-name tags first, then from
            // the document's display units.
            string productSystem = GetProductSystem();

            // "0" means neither the family name nor the document units gave a system. No product
            // is returned in that case, even when the id alone would match.
            if (productSystem != "0")
            {
                // Both the id and the unit system must match, and ToLower on both sides makes
                // "metric" equal to "Metric". The first match in list order wins.
                var cameraProduct = products.Where(a => a.Id == this.PIAID && a.ProductSystem.ToLower() == productSystem.ToLower()).FirstOrDefault();

                if (cameraProduct != null)
                {
                    // AddProductInfo writes instance data into the clone, not into the catalogue
                    // entry held in the list.
                    var cloneResult = cameraProduct.Clone();
                    AddProductInfo(ref cloneResult, FamilyInstance);
                    return cloneResult;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the product system of the family.
        /// </summary>
        /// <returns>System.String.</returns>
        private string GetProductSystem()
        {
            // Family-name tags take precedence over the document's display unit system. ImperialTag
            // is tested before MetricTag, so a name containing both gets the first branch's
            // value.
            if (FamilySymbol.FamilyName.Contains(Constants.ImperialTag))
            {
                return "Imperial";
            }

            if (FamilySymbol.FamilyName.Contains(Constants.MetricTag))
            {
                return "Metric";
            }

            // Only IMPERIAL and METRIC are mapped. Any other display unit value returns "0", which
            // GetProductByPIAID treats as no match.
            switch (FamilyInstance.Document.DisplayUnitSystem)
            {
                case DisplayUnit.IMPERIAL:
                    return "Imperial";
                case DisplayUnit.METRIC:
                    return "Metric";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Adds the product information.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="familyInstance">The family instance.</param>
        private void AddProductInfo(ref ProductNew product, FamilyInstance familyInstance)
        {
            // An instance without a level has an invalid LevelId, GetElement returns null for it,
            // and Level becomes an empty string.
            var level = familyInstance.Document.GetElement(familyInstance.LevelId) as Level;

            product.Level = level?.Name ?? string.Empty;

            // The camera name and number come from extension methods. When those return null, the
            // clone keeps whatever values it already had.
            var cameraName = familyInstance.GetCameraNameParameter();
            if (cameraName != null)
            {
                product.CameraName = cameraName.GetDisplayValue();
            }

            var cameraNumber = familyInstance.GetCameraNumberParameter();
            if (cameraNumber != null)
            {
                product.CameraNumber = cameraNumber.GetDisplayValue();
            }

            var tiltParam = familyInstance.GetFOVTiltParameter();
            var panParam = familyInstance.GetFOVPanParameter();
            // Parameter names are looked up exactly as written. Any parameter missing from the
            // instance is skipped below, and the product keeps its prior value for that field.
            var actualFocalLengthParam = familyInstance.LookupParameter("FOV_Actual_Focal_Length");
            var desiredFocalLengthParam = familyInstance.LookupParameter("FOV_Desired_Focal_Length");
            var distanceToObjectParam = familyInstance.LookupParameter("FOV_Distance_To_Object");
            var upperLimitParam = familyInstance.LookupParameter("FOV_Upper_Limit");
            var bottomLimitParam = familyInstance.LookupParameter("FOV_Bottom_Limit");
            var targetResolutionParam = familyInstance.LookupParameter("FOV_Target_Resolution");
            var corridorFormatParam = familyInstance.LookupParameter("FOV_Corridor_Format");

            // Id.Value is the 64-bit element id. For a family instance, Name is its type name, so
            // FamilyName is set from the type name here.
            product.FamilyInstanceId = familyInstance.Id.Value;
            product.FamilyName = familyInstance.Name;

            if (tiltParam != null)
            {
                // Each FOV field is stored twice: as display text from GetDisplayValue and as the
                // raw AsDouble value, which Revit gives in internal units.
                product.FOVTilt = tiltParam.GetDisplayValue();
                product.FOVTiltValue = tiltParam.AsDouble();
            }

            if (panParam != null)
            {
                product.FOVPan = panParam.GetDisplayValue();
                product.FOVPanValue = panParam.AsDouble();
            }

            if (actualFocalLengthParam != null)
            {
                product.FOVActualFocalLength = actualFocalLengthParam.GetDisplayValue();
                product.FOVActualFocalLengthValue = actualFocalLengthParam.AsDouble();
            }

            if (desiredFocalLengthParam != null)
            {
                product.FOVDesiredFocalLength = desiredFocalLengthParam.GetDisplayValue();
                product.FOVDesiredFocalLengthValue = desiredFocalLengthParam.AsDouble();
            }

            if (distanceToObjectParam != null)
            {
                product.FOVDistanceToObject = distanceToObjectParam.GetDisplayValue();
                product.FOVDistanceToObjectValue = distanceToObjectParam.AsDouble();
            }

            if (upperLimitParam != null)
            {
                product.FOVUpperLimit = upperLimitParam.GetDisplayValue();
                product.FOVUpperLimitValue = upperLimitParam.AsDouble();
            }

            if (bottomLimitParam != null)
            {
                product.FOVBottomLimit = bottomLimitParam.GetDisplayValue();
                product.FOVBottomLimitValue = bottomLimitParam.AsDouble();
            }
            if (targetResolutionParam != null)
            {
                product.FOVTargetResolution = targetResolutionParam.GetDisplayValue();
                // Target resolution is read as an integer for the numeric field, while its text
                // still comes from GetDisplayValue.
                product.FOVTargetResolutionValue = targetResolutionParam.AsInteger();
            }

            if (corridorFormatParam != null)
            {
                // The corridor format is an integer flag: 0 gives false and any other value gives
                // true. The raw integer is kept as well.
                product.CorridorFormat = Convert.ToBoolean(corridorFormatParam.AsInteger());
                product.CorridorFormatValue = corridorFormatParam.AsInteger();
            }
        }

        /// <summary>
        /// Checks the product by name.
        /// </summary>
        /// <param name="products">The products.</param>
        /// <returns><c>true</c> if [XXXX] [the specified product]; otherwise, <c>false</c>.</returns>
        public bool CheckProductByName(BindingList<ProductNew> products)
        {
            // Shares the file-name matching with GetProductByName, but neither clones nor adds
            // instance data, so it only reports whether some product matched.
            var product = GetProductByNameBase(products);

            if (product != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the product by name.
        /// </summary>
        /// <param name="products">The products.</param>
        /// <returns>ProductNew.</returns>
        public TelnoBex.Classes.ProductNew GetProductByName(BindingList<ProductNew> products)
        {
            var product = GetProductByNameBase(products);

            if (product != null)
            {
                var cloneResult = product.Clone();
                AddProductInfo(ref cloneResult, FamilyInstance);
                return cloneResult;
            }

            return null;
        }

        /// <summary>
        /// Gets the product by name base.
        /// </summary>
        /// <param name="products">The products.</param>
        /// <returns>ProductNew.</returns>
        private ProductNew GetProductByNameBase(BindingList<ProductNew> products)
        {
            // The candidate file names are tried in a fixed order, and the first step with any
            // match wins: the exact family name; the family name plus the unit suffix;
            // BracketRemoveText plus the stripped name plus the suffix; the same with
            // BracketRemoveGen1Text; and finally both prefixed forms without the suffix.
            string suffix = string.Empty;

            // When this condition holds, the suffix follows the document display units. Display
            // units other than METRIC and IMPERIAL leave it empty, and then the suffixed
            // candidates equal the unsuffixed ones.
            if (!FamilyInstance.Symbol.FamilyName.EndsWith(Constants.ImperialTag, StringComparison.InvariantCultureIgnoreCase) || !FamilyInstance.Symbol.FamilyName.EndsWith(Constants.MetricTag, StringComparison.InvariantCultureIgnoreCase))
            {
                switch (FamilyInstance.Document.DisplayUnitSystem)
                {
                    case DisplayUnit.METRIC:
                        suffix = Constants.MetricTag;
                        break;
                    case DisplayUnit.IMPERIAL:
                        suffix = Constants.ImperialTag;
                        break;
                }
            }

            // remove words in family name used to describe bracket
            var famName = FamilySymbol.FamilyName.Replace(Constants.BracketRemoveGen1Text, string.Empty);
            // Both bracket texts are removed wherever they occur in the name, not only at the
            // start, with the Gen1 text removed first.
            famName = famName.Replace(Constants.BracketRemoveText, string.Empty);

            // Products with no Files entry are skipped at every step. Appending string.Empty
            // leaves the name unchanged, so this first step is the exact family-name match.
            var fileNameMatches = products.Where(a => a.Files != null && a.Files.Filename == FamilySymbol.FamilyName + string.Empty);

            // if not already found, try family name with unit suffix
            if (fileNameMatches == null || fileNameMatches.FirstOrDefault() == null)
            {
                // Each Where is lazy. FirstOrDefault in the next test runs the query to see
                // whether this step produced anything.
                fileNameMatches = products.Where(a => a.Files != null && a.Files.Filename == FamilySymbol.FamilyName + suffix);
            }

            // Prefixing BracketRemoveText to the stripped name lets a family named with either
            // bracket text match a file named with this one. For example, a name of
            // BracketRemoveGen1Text plus "Q" is stripped to "Q", and this step tries
            // BracketRemoveText + "Q" + suffix.
            Func<ProductNew, bool> extendedCheck = a =>
                a.Files != null &&
                a.Files.Filename == Constants.BracketRemoveText + famName + suffix;

            // if not already found, try replaced family name
            if (fileNameMatches == null || fileNameMatches.FirstOrDefault() == null)
            {
                fileNameMatches = products.Where(extendedCheck);
            }

            // if not already found, try replaced family name
            if (fileNameMatches == null || fileNameMatches.FirstOrDefault() == null)
            {
                // Tries the Gen1 bracket prefix with the suffix on the same stripped name.
                fileNameMatches = products.Where(a => a.Files != null && a.Files.Filename == Constants.BracketRemoveGen1Text + famName + suffix);
            }

            // if not already found, try replaced family name (without suffix)
            if (fileNameMatches == null || fileNameMatches.FirstOrDefault() == null)
            {
                // This and the next step drop the suffix, for catalogue files whose names carry no
                // unit tag.
                fileNameMatches = products.Where(a => a.Files != null && a.Files.Filename == Constants.BracketRemoveGen1Text + famName + string.Empty);
            }

            // if not already found, try replaced family name (without suffix)
            if (fileNameMatches == null || fileNameMatches.FirstOrDefault() == null)
            {
                fileNameMatches = products.Where(a => a.Files != null && a.Files.Filename == Constants.BracketRemoveText + famName + string.Empty);
            }

            // The query chosen last is evaluated again here, returning the first match in list
            // order, or null when every step found nothing.
            return fileNameMatches.FirstOrDefault();
        }

        /// <summary>
        /// Gets the PIAID from family symbol.
        /// </summary>
        /// <param name="famSymb">The fam symb.</param>
        /// <returns>System.Int32.</returns>
        public static int GetPIAIDFromFamilySymbol(FamilySymbol famSymb)
        {
            // A static form of PIAID for a type alone. It records nothing in MissingParameters and
            // returns 0 for an absent, empty or non-numeric value.
            string piaIdText;

            // The map check comes first, so LookupParameter is only called for a name the type is
            // known to carry.
            if (HelperFunctions.CheckForParameter("QUAVOTRA ID", famSymb.ParametersMap))
            {
                piaIdText = famSymb.LookupParameter("QUAVOTRA ID").AsString();
                if (!string.IsNullOrEmpty(piaIdText))
                {
                    if (int.TryParse(piaIdText, out int result))
                    {
                        return result;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Gets the type number.
        /// </summary>
        /// <param name="paramString">The parameter string.</param>
        /// <returns>System.Int32.</returns>
        internal int GetTypeNumber(string paramString)
        {
            // The named type parameter must hold an element id. Its target is read as a nested
            // type reference or a family symbol, and the type name parsed as an integer is the
            // result; "5507" gives 5507. The callers test for the parameter first and wrap this
            // call in try/catch.
            var parameter = FamilyInstance.Symbol.LookupParameter(paramString);

            // An unset element-id parameter gives InvalidElementId. GetElement then returns null,
            // which matches neither pattern and falls through to 0.
            var valueId = parameter.AsElementId();
            var element = this.FamilyInstance.Document.GetElement(valueId);

            if (element is NestedFamilyTypeReference nestedFamilyType)
            {
                var nestedFamilyTypeName = nestedFamilyType.TypeName;

                // A family named "Generic" or a type named "0" always counts as no accessory,
                // before any parsing.
                if (nestedFamilyType.FamilyName == "Generic" || nestedFamilyType.TypeName == "0")
                {
                    return 0;
                }
                else if (int.TryParse(nestedFamilyTypeName, out int value))
                {
                    return value;
                }
                else
                {
                    return 0;
                }
            }
            else if (element is FamilySymbol eval)
            {
                var nestedFamilyTypeName = eval.Name;

                if (eval.FamilyName == "Generic" || eval.Name == "0")
                {
                    return 0;
                }
                else if (int.TryParse(nestedFamilyTypeName, out int value))
                {
                    return value;
                }
                else
                {
                    return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// Deletes the collision detection.
        /// </summary>
        /// <param name="run3d">if set to <c>true</c> [run3d].</param>
        /// <param name="activeView">The active view.</param>
        public void DeleteCollisionDetection(bool run3d, View activeView)
        {
            // A plan view removes only FilledRegions; every other view type removes only
            // DirectShapes. Matching finds this instance's id as a whole number in the element
            // comment. Deleting and unpinning change the document, so an open
            // transaction is required.
            var isPlanView = activeView is ViewPlan;

            // Only the element type that matches the view is searched, so from a plan view any
            // direct shapes for this camera stay in the model.
            if (isPlanView)
            {
                // 2D
                var filledRegions = this.FamilyInstance.Document.GetElements<FilledRegion>();
                // GetElements is an extension that returns every element of the given type in the
                // document. Each one is then tested with the whole-number id match.
                var filledRegionIds = filledRegions.Where(p => this.UniqueNameCollisionDetection(p)).Select(a => a.Id).ToList();
                if (filledRegionIds.Count > 0)
                {
                    // Only the first id's element is checked and unpinned. Delete then receives
                    // the whole id list.
                    var filledRegionToDelete = this.FamilyInstance.Document.GetElement(filledRegionIds.First()) as FilledRegion;
                    if (filledRegionToDelete.Pinned)
                    {
                        filledRegionToDelete.Pinned = false;
                    }

                    this.FamilyInstance.Document.Delete(filledRegionIds);
                }
            }
            else
            {
                // 3D
                var directShapes = this.FamilyInstance.Document.GetElements<DirectShape>();
                // Same selection for direct shapes, using the DirectShape overload of the id
                // match.
                var directShapeIds = directShapes.Where(p => this.UniqueNameCollisionDetection(p)).Select(a => a.Id).ToList();
                if (directShapeIds.Count > 0)
                {
                    var directShapeToDelete = this.FamilyInstance.Document.GetElement(directShapeIds.First()) as DirectShape;
                    if (directShapeToDelete.Pinned)
                    {
                        directShapeToDelete.Pinned = false;
                    }

                    this.FamilyInstance.Document.Delete(directShapeIds);
                }
            }
        }

        /// <summary>
        /// Deletes the collision detection uppdate.
        /// </summary>
        public void DeleteCollisionDetectionUppdate()
        {
            // Unlike DeleteCollisionDetection, this removes both filled regions and direct shapes
            // whatever view is active, filled regions first. Both calls change the document, so
            // they need an open transaction.
            var famId = this.FamilyInstance.Id.Value.ToString();
            this.GenericElementDelete<FilledRegion>(famId);
            this.GenericElementDelete<DirectShape>(famId);
        }

        /// <summary>
        /// Generics the element delete.
        /// </summary>
        /// <param name="famId">The fam identifier.</param>
        private void GenericElementDelete<T>(string famId) where T : Element
        {
            var elements = this.FamilyInstance.Document.GetElements<T>();
            // Elements without a comment are skipped before the regex runs. The lookarounds reject
            // a digit on either side, so id 57 matches "57-1203" but not "1573".
            var elementIds = elements
                .Where(p => p.GetComment() != null && Regex.IsMatch(p.GetComment(), $@"(?<!\d){famId}(?!\d)"))
                .Select(a => a.Id)
                .ToList();
            if (elementIds.Count > 0)
            {
                // Only this first element's pin is cleared before the whole list is passed to
                // Delete.
                var elementToDelete = this.FamilyInstance.Document.GetElement(elementIds.First());
                if (elementToDelete.Pinned)
                {
                    elementToDelete.Pinned = false;
                }

                this.FamilyInstance.Document.Delete(elementIds);
            }
        }

        /// <summary>
        /// Determines whether [has collision domains] [the specified fov].
        /// </summary>
        /// <param name="fov">The fov.</param>
        /// <returns><c>true</c> if [has collision domains] [the specified fov]; otherwise, <c>false</c>.</returns>
        public bool HasCollisionDomains(FieldOfView fov)
        {
            // Builds the full filtered list only to test whether it has any element.
            return GetCollisionDomains(fov).Any();
        }

        /// <summary>
        /// Gets the collision domains.
        /// </summary>
        /// <param name="fov">The fov.</param>
        /// <returns>System.Collections.Generic.List&lt;FilledRegion&gt;.</returns>
        public List<FilledRegion> GetCollisionDomains(FieldOfView fov)
        {
            // The camera id and the FOV sub-instance id are both turned into decimal text. With
            // more than one FOV, a region's comment must contain both; with one or none, either is
            // enough.
            var famId = this.FamilyInstance.Id.Value.ToString();
            var fovId = fov.FamilyInstance.Id.Value.ToString();

            // The decision depends on how many FieldOfView objects the constructor built, not on
            // the fov argument.
            var fovs = this.FOV.Count > 1;

            // Only filled regions are searched, so direct shapes are never returned as collision
            // domains.
            var filledRegions = this.FamilyInstance.Document.GetElements<FilledRegion>();
            {
                return GetCollisionDomainsBase(filledRegions, famId, fovId, fovs);
            }
        }


        /// <summary>
        /// Gets the collision domains base.
        /// </summary>
        /// <param name="filledRegions">The filled regions.</param>
        /// <param name="famId">The fam identifier.</param>
        /// <param name="fovId">The fov identifier.</param>
        /// <param name="fovs">if set to <c>true</c> [fovs].</param>
        /// <returns>System.Collections.Generic.List&lt;FilledRegion&gt;.</returns>
        private List<FilledRegion> GetCollisionDomainsBase(IEnumerable<FilledRegion> filledRegions, string famId, string fovId, bool fovs)
        {
            // This is plain substring search on the lowered comment text. For example, with camera
            // 57, FOV 81 and two FOVs, "57;81" matches and "57;90" does not; with one FOV, "57;90"
            // matches.
            return filledRegions.Where(p =>
            {
                if (fovs)
                {
                    // This branch and the else branch together return true only when both ids are
                    // present.
                    if (p.GetComment().ToLower().Contains(famId.ToLower()))
                    {
                        return p.GetComment().ToLower().Contains(fovId.ToLower());
                    }
                    else
                    {
                        return p.GetComment().ToLower().Contains(famId.ToLower()) && p.GetComment().ToLower().Contains(fovId.ToLower());
                    }
                }
                else
                {
                    // With a single FOV, a region tagged with either the camera or its FOV
                    // sub-instance counts.
                    return p.GetComment().ToLower().Contains(famId.ToLower()) || p.GetComment().ToLower().Contains(fovId.ToLower());
                }
            })
            .ToList();

        }

        /// <summary>
        /// Uniques the name collision detection.
        /// </summary>
        /// <param name="a">A.</param>
        /// <returns>System.Boolean.</returns>
        private bool UniqueNameCollisionDetection(FilledRegion a)
        {
            var id = this.FamilyInstance.Id.Value;
            // The instance id is compared as decimal text of Id.Value, the same form
            // DeleteCollisionDetectionUppdate and GetCollisionDomains build, and only as a whole
            // number, so camera 20 does not match the comment of camera 200.
            return Regex.IsMatch(a.GetComment(), $@"(?<!\d){id}(?!\d)");
        }

        /// <summary>
        /// Uniques the name collision detection.
        /// </summary>
        /// <param name="a">A.</param>
        /// <returns>System.Boolean.</returns>
        private bool UniqueNameCollisionDetection(DirectShape a)
        {
            // Same whole-number match on the comment as the FilledRegion overload above.
            var id = this.FamilyInstance.Id.Value;
            return Regex.IsMatch(a.GetComment(), $@"(?<!\d){id}(?!\d)");
        }

        /// <summary>
        /// Gets the suffix.
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetSuffix()
        {
            // Uses the same suffix rule as GetProductByNameBase. The result is the metric tag, the
            // imperial tag, or empty for other display units.
            var suffix = string.Empty;
            if (!FamilyInstance.Symbol.FamilyName.EndsWith(Constants.ImperialTag, StringComparison.InvariantCultureIgnoreCase) || !FamilyInstance.Symbol.FamilyName.EndsWith(Constants.MetricTag, StringComparison.InvariantCultureIgnoreCase))
            {
                switch (FamilyInstance.Document.DisplayUnitSystem)
                {
                    case DisplayUnit.METRIC:
                        suffix = Constants.MetricTag;
                        break;
                    case DisplayUnit.IMPERIAL:
                        suffix = Constants.ImperialTag;
                        break;
                }
            }
            return suffix;
        }

        /// <summary>
        /// Gets the name of the family.
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetFamilyName()
        {
            // Produces the same stripped name that GetProductByNameBase uses, removing both
            // bracket texts in the same order.
            var famName = FamilySymbol.FamilyName;
            famName = famName.Replace(Constants.BracketRemoveGen1Text, string.Empty);
            famName = famName.Replace(Constants.BracketRemoveText, string.Empty);
            return famName;
        }

        /// <summary>
        /// Gets the offset.
        /// </summary>
        /// <value>The offset.</value>
        public double Offset
        {
            get
            {
                if (!offset.HasValue)
                {
                    // INSTANCE_ELEVATION_PARAM is read from the instance and AsDouble gives
                    // internal units. A missing parameter records its display label and caches 0.
                    var offsetParam = FamilyInstance.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                    if (offsetParam != null)
                    {
                        offset = offsetParam.AsDouble();
                    }
                    else
                    {
                        MissingParameters.Add(LabelUtils.GetLabelFor(BuiltInParameter.INSTANCE_ELEVATION_PARAM));
                        offset = 0;
                    }
                }

                return offset.Value;
            }
        }

        /// <summary>
        /// Gets the type of the mounting.
        /// </summary>
        /// <value>The type of the mounting.</value>
        public int MountingTypePIA
        {
            get
            {
                // The five accessory and mounting type properties share this pattern:
                // GetTypeNumber does the parsing, and a missing type parameter or any exception
                // caches 0 without touching MissingParameters.
                if (!mountingTypePIA.HasValue)
                {
                    try
                    {
                        var parameter = FamilyInstance.Symbol.LookupParameter("AXIS Mounting");
                        if (parameter != null)
                        {
                            mountingTypePIA = this.GetTypeNumber("AXIS Mounting");
                        }
                        else
                        {
                            mountingTypePIA = 0;
                        }
                    }
                    catch
                    {
                        // Any failure, including a parameter that holds no element id, is turned
                        // into 0 and cached, so it is not retried.
                        mountingTypePIA = 0;
                    }
                }

                return mountingTypePIA.Value;
            }
        }

        /// <summary>
        /// Gets the type of the mounting accessories.
        /// </summary>
        /// <value>The type of the mounting accessories.</value>
        public int MountingAccessoriesTypePIA
        {
            get
            {
                if (!mountingAccessoriesTypePIA.HasValue)
                {
                    try
                    {
                        var parameter = FamilyInstance.Symbol.LookupParameter("AXIS Mounting Accessories");

                        if (parameter != null)
                        {
                            // Same as MountingTypePIA for the mounting accessories parameter.
                            mountingAccessoriesTypePIA = this.GetTypeNumber("AXIS Mounting Accessories");
                        }
                        else
                        {
                            mountingAccessoriesTypePIA = 0;
                        }
                    }
                    catch
                    {
                        mountingAccessoriesTypePIA = 0;
                    }
                }

                return mountingAccessoriesTypePIA.Value;
            }
        }

        /// <summary>
        /// Gets the type of the housing.
        /// </summary>
        /// <value>The type of the housing.</value>
        public int HousingTypePIA
        {
            get
            {
                if (!housingTypePIA.HasValue)
                {
                    try
                    {
                        var parameter = FamilyInstance.Symbol.LookupParameter("AXIS Housing");

                        if (parameter != null)
                        {
                            // Same as MountingTypePIA for the housing parameter.
                            housingTypePIA = this.GetTypeNumber("AXIS Housing");
                        }
                        else
                        {
                            housingTypePIA = 0;
                        }
                    }
                    catch
                    {
                        housingTypePIA = 0;
                    }
                }

                return housingTypePIA.Value;
            }
        }

        /// <summary>
        /// Gets the type of the housing accessories.
        /// </summary>
        /// <value>The type of the housing accessories.</value>
        public int HousingAccessoriesTypePIA
        {
            get
            {
                if (!housingAccessoriesTypePIA.HasValue)
                {
                    try
                    {
                        var parameter = FamilyInstance.Symbol.LookupParameter("AXIS Housing Accessories");

                        if (parameter != null)
                        {
                            // Same as MountingTypePIA for the housing accessories parameter.
                            housingAccessoriesTypePIA = this.GetTypeNumber("AXIS Housing Accessories");
                        }
                        else
                        {
                            housingAccessoriesTypePIA = 0;
                        }
                    }
                    catch
                    {
                        housingAccessoriesTypePIA = 0;
                    }
                }

                return housingAccessoriesTypePIA.Value;
            }
        }

        /// <summary>
        /// Gets the type of the accessories.
        /// </summary>
        /// <value>The type of the accessories.</value>
        public int AccessoriesTypePIA
        {
            get
            {
                if (!accessoriesTypePIA.HasValue)
                {
                    try
                    {
                        var parameter = FamilyInstance.Symbol.LookupParameter("AXIS Accessories");

                        if (parameter != null)
                        {
                            // Same as MountingTypePIA for the accessories parameter.
                            accessoriesTypePIA = this.GetTypeNumber("AXIS Accessories");
                        }
                        else
                        {
                            accessoriesTypePIA = 0;
                        }
                    }
                    catch
                    {
                        accessoriesTypePIA = 0;
                    }
                }

                return accessoriesTypePIA.Value;
            }
        }

        /// <summary>
        /// Gets the placement PIA.
        /// </summary>
        /// <value>The placement PIA.</value>
        public int PlacementPIA
        {
            get
            {
                if (!placementPIA.HasValue)
                {
                    try
                    {
                        var placementParam = FamilyInstance.Symbol.LookupParameter("AXIS Placement");

                        if (placementParam != null)
                        {
                            string placementValue = placementParam.AsString();
                            // The raw placement text is resolved together with the type by
                            // GetResolvedPlacementID before parsing. Only an integer result is
                            // kept; anything else caches 0.
                            placementValue = HelperFunctions.GetResolvedPlacementID(placementValue, FamilyInstance.Symbol);

                            if (int.TryParse(placementValue, out int result))
                            {
                                placementPIA = result;
                            }
                            else
                            {
                                placementPIA = 0;
                            }
                        }
                        else
                        {
                            placementPIA = 0;
                        }
                    }
                    catch
                    {
                        placementPIA = 0;
                    }
                }

                return placementPIA.Value;
            }
        }

        /// <summary>
        /// Gets the name of the placement environment.
        /// </summary>
        /// <value>The name of the placement environment.</value>
        public string PlacementEnvironmentName
        {
            get
            {
                // Not cached: each get reads the cached PlacementPIA and queries SDCache again.
                var placement = PlacementPIA;
                if (placement != 0)
                {
                    try
                    {
                        // A non-zero placement id with a named entry in SDCache wins. A missing
                        // entry, an empty name or an exception falls through to the
                        // mounting-family name.
                        string placementName = SDCache.GetItemById(placement)?.Name;
                        if (!string.IsNullOrEmpty(placementName))
                        {
                            return placementName;
                        }
                    }
                    catch
                    {
                    }
                }

                // This fallback can be null, so PlacementEnvironmentName may return null.
                return GetResolvedPlacementIDFamilySymbol();
            }
        }

        /// <summary>
        /// Gets the resolved placement identifier family symbol.
        /// </summary>
        /// <returns>System.String.</returns>
        private string GetResolvedPlacementIDFamilySymbol()
        {
            // Reads the mounting type parameter, not the placement one. It returns the family name
            // of the referenced type, or null when the parameter is absent or unset, names a
            // "Generic" family, or anything throws.
            string placementValue;

            try
            {
                var parameter = FamilyInstance.Symbol.LookupParameter("AXIS Mounting");

                if (parameter == null)
                {
                    return null;
                }

                var valueId = parameter.AsElementId();
                var element = this.FamilyInstance.Document.GetElement(valueId);

                string nestedFamilyName;
                // Nested references and directly referenced symbols both expose a FamilyName. Any
                // other element, including null from an unset id, gives null.
                if (element is NestedFamilyTypeReference nestedFamilyType)
                {
                    nestedFamilyName = nestedFamilyType.FamilyName;
                }
                else if (element is FamilySymbol eval)
                {
                    nestedFamilyName = eval.FamilyName;
                }
                else
                {
                    nestedFamilyName = null;
                }

                bool isFamilyNameInvalid = string.IsNullOrEmpty(nestedFamilyName) || nestedFamilyName == "Generic";

                if (isFamilyNameInvalid)
                {
                    placementValue = null;
                }
                else
                {
                    placementValue = nestedFamilyName;
                }
            }
            catch
            {
                placementValue = null;
            }

            return placementValue;
        }

        /// <summary>
        /// Gets a value indicating whether [collision domain support].
        /// </summary>
        /// <value><c>true</c> if [collision domain support]; otherwise, <c>false</c>.</value>
        public bool CollisionDomainSupport
        {
            get
            {
                if (!collisionDomainSupport.HasValue)
                {
                    try
                    {
                        // The concatenated literal forms the single parameter name being looked
                        // up.
                        var parameter = FamilyInstance.Symbol.LookupParameter("AXIS Collision" + " Domain Support");
                        if (parameter != null)
                        {
                            // Support defaults to on: only a present parameter holding 0 turns it
                            // off, while absence or an error caches true.
                            collisionDomainSupport = parameter.AsInteger() != 0;
                        }
                        else
                        {
                            collisionDomainSupport = true;
                        }
                    }
                    catch
                    {
                        collisionDomainSupport = true;
                    }
                }
                return collisionDomainSupport.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="AxisCamera"/> is panoramic.
        /// </summary>
        /// <value><c>true</c> if panoramic; otherwise, <c>false</c>.</value>
        public bool Panoramic
        {
            get
            {
                if (!panoramic.HasValue)
                {
                    try
                    {
                        var parameter = FamilyInstance.Symbol.LookupParameter("AXIS Panoramic");

                        if (parameter != null)
                        {
                            // The opposite default to CollisionDomainSupport: an absent or failing
                            // parameter caches false, and any non-zero integer counts as
                            // panoramic.
                            panoramic = parameter.AsInteger() != 0;
                        }
                        else
                        {
                            panoramic = false;
                        }
                    }
                    catch
                    {
                        panoramic = false;
                    }
                }
                return panoramic.Value;
            }
        }

        /// <summary>
        /// Gets the lens option.
        /// </summary>
        /// <value>The lens option.</value>
        public int? LensOption
        {
            get
            {
                // The result is nullable. An absent instance parameter or an error leaves the
                // field null, so the lookup is repeated on every get until it finds a value.
                if (!lensOption.HasValue)
                {
                    try
                    {
                        var parameter = FamilyInstance.LookupParameter("AXIS Lens Option");

                        if (parameter != null)
                        {
                            lensOption = parameter.AsInteger();
                        }
                    }
                    catch
                    {
                    }
                }
                return lensOption;
            }
        }

        /// <summary>
        /// Gets the lens identifier.
        /// </summary>
        /// <value>The lens identifier.</value>
        public string LensID
        {
            get
            {
                // The string field doubles as its own cache flag, so a null from AsString also
                // triggers a new lookup next time.
                if (lensID == null)
                {
                    try
                    {
                        var parameter = FamilyInstance.LookupParameter("AXIS Lens ID");

                        if (parameter != null)
                        {
                            lensID = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return lensID;
            }
        }

        /// <summary>
        /// Gets the lens option1.
        /// </summary>
        /// <value>The lens option1.</value>
        public int? LensOption1
        {
            get
            {
                if (!lensOption1.HasValue)
                {
                    try
                    {
                        // Reads the same name that GetLensOptionParamater(1) returns, but gives
                        // the cached integer instead of the Parameter.
                        var parameter = FamilyInstance.LookupParameter("FOV_Lens1_Option");

                        if (parameter != null)
                        {
                            lensOption1 = parameter.AsInteger();
                        }
                    }
                    catch
                    {
                    }
                }
                return lensOption1;
            }
        }

        /// <summary>
        /// Gets the lens identifier1.
        /// </summary>
        /// <value>The lens identifier1.</value>
        public string LensID1
        {
            get
            {
                if (lensID1 == null)
                {
                    try
                    {
                        // The same name as GetLensIdParamater(1). The raw text is returned without
                        // the ':' split done in GetLensIdParamaterValue.
                        var parameter = FamilyInstance.LookupParameter("FOV_Lens1_ID");

                        if (parameter != null)
                        {
                            lensID1 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return lensID1;
            }
        }

        /// <summary>
        /// Gets the lens option2.
        /// </summary>
        /// <value>The lens option2.</value>
        public int? LensOption2
        {
            get
            {
                if (!lensOption2.HasValue)
                {
                    try
                    {
                        // Reads the lens 2 option with the same retry-until-found caching as
                        // LensOption.
                        var parameter = FamilyInstance.LookupParameter("Lens 2 Option");

                        if (parameter != null)
                        {
                            lensOption2 = parameter.AsInteger();
                        }
                    }
                    catch
                    {
                    }
                }
                return lensOption2;
            }
        }

        /// <summary>
        /// Gets the lens identifier2.
        /// </summary>
        /// <value>The lens identifier2.</value>
        public string LensID2
        {
            get
            {
                if (lensID2 == null)
                {
                    try
                    {
                        // Reads the lens 2 id text, left unparsed.
                        var parameter = FamilyInstance.LookupParameter("Lens 2 ID");

                        if (parameter != null)
                        {
                            lensID2 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return lensID2;
            }
        }

        /// <summary>
        /// Gets the lens option3.
        /// </summary>
        /// <value>The lens option3.</value>
        public int? LensOption3
        {
            get
            {
                if (!lensOption3.HasValue)
                {
                    try
                    {
                        // Reads the lens 3 option with the same retry-until-found caching as
                        // LensOption.
                        var parameter = FamilyInstance.LookupParameter("Lens 3 Option");

                        if (parameter != null)
                        {
                            lensOption3 = parameter.AsInteger();
                        }
                    }
                    catch
                    {
                    }
                }
                return lensOption3;
            }
        }

        /// <summary>
        /// Gets the lens identifier3.
        /// </summary>
        /// <value>The lens identifier3.</value>
        public string LensID3
        {
            get
            {
                if (lensID3 == null)
                {
                    try
                    {
                        // Reads the lens 3 id text, left unparsed.
                        var parameter = FamilyInstance.LookupParameter("Lens 3 ID");

                        if (parameter != null)
                        {
                            lensID3 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return lensID3;
            }
        }

        /// <summary>
        /// Gets the lens option4.
        /// </summary>
        /// <value>The lens option4.</value>
        public int? LensOption4
        {
            get
            {
                if (!lensOption4.HasValue)
                {
                    try
                    {
                        // Reads the lens 4 option with the same retry-until-found caching as
                        // LensOption.
                        var parameter = FamilyInstance.LookupParameter("Lens 4 Option");

                        if (parameter != null)
                        {
                            lensOption4 = parameter.AsInteger();
                        }
                    }
                    catch
                    {
                    }
                }
                return lensOption4;
            }
        }

        /// <summary>
        /// Gets the lens identifier4.
        /// </summary>
        /// <value>The lens identifier4.</value>
        public string LensID4
        {
            get
            {
                if (lensID4 == null)
                {
                    try
                    {
                        // Reads the lens 4 id text, left unparsed.
                        var parameter = FamilyInstance.LookupParameter("Lens 4 ID");

                        if (parameter != null)
                        {
                            lensID4 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return lensID4;
            }
        }

        /// <summary>
        /// Gets the fov vertical range.
        /// </summary>
        /// <value>The fov vertical range.</value>
        public string FOVVerticalRange
        {
            get
            {
                if (fOVVerticalRange == null)
                {
                    try
                    {
                        // The range properties return raw text from instance parameters without
                        // parsing it. An absent parameter leaves null, and the lookup is retried
                        // on the next get.
                        var parameter = FamilyInstance.LookupParameter("BH_FOV_VERTICAL_RANGE");

                        if (parameter != null)
                        {
                            fOVVerticalRange = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return fOVVerticalRange;
            }
        }

        /// <summary>
        /// Gets the fov vertical range lens1.
        /// </summary>
        /// <value>The fov vertical range lens1.</value>
        public string FOVVerticalRangeLens1
        {
            get
            {
                if (fOVVerticalRangeLens1 == null)
                {
                    try
                    {
                        // The lens 1–4 vertical ranges use numbered names. Each is looked up with
                        // the exact spelling written here.
                        var parameter = FamilyInstance.LookupParameter("FOV_Vertical_Range1");

                        if (parameter != null)
                        {
                            fOVVerticalRangeLens1 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return fOVVerticalRangeLens1;
            }
        }

        /// <summary>
        /// Gets the fov vertical range lens2.
        /// </summary>
        /// <value>The fov vertical range lens2.</value>
        public string FOVVerticalRangeLens2
        {
            get
            {
                if (fOVVerticalRangeLens2 == null)
                {
                    try
                    {
                        // The lens 2 name is written with a different capitalisation from the
                        // other three.
                        var parameter = FamilyInstance.LookupParameter("Fov_Vertical_Range2");

                        if (parameter != null)
                        {
                            fOVVerticalRangeLens2 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return fOVVerticalRangeLens2;
            }
        }

        /// <summary>
        /// Gets the fov vertical range lens3.
        /// </summary>
        /// <value>The fov vertical range lens3.</value>
        public string FOVVerticalRangeLens3
        {
            get
            {
                if (fOVVerticalRangeLens3 == null)
                {
                    try
                    {
                        var parameter = FamilyInstance.LookupParameter("FOV_Vertical_Range3");

                        if (parameter != null)
                        {
                            fOVVerticalRangeLens3 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return fOVVerticalRangeLens3;
            }
        }

        /// <summary>
        /// Gets the fov vertical range lens4.
        /// </summary>
        /// <value>The fov vertical range lens4.</value>
        public string FOVVerticalRangeLens4
        {
            get
            {
                if (fOVVerticalRangeLens4 == null)
                {
                    try
                    {
                        var parameter = FamilyInstance.LookupParameter("FOV_Vertical_Range4");

                        if (parameter != null)
                        {
                            fOVVerticalRangeLens4 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return fOVVerticalRangeLens4;
            }
        }

        /// <summary>
        /// Gets the fov horizontal range.
        /// </summary>
        /// <value>The fov horizontal range.</value>
        public string FOVHorizontalRange
        {
            get
            {
                if (fOVHorizontalRange == null)
                {
                    try
                    {
                        // The horizontal range properties mirror the vertical ones, using
                        // horizontal parameter names.
                        var parameter = FamilyInstance.LookupParameter("BH_FOV_HORIZONTAL_RANGE");

                        if (parameter != null)
                        {
                            fOVHorizontalRange = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return fOVHorizontalRange;
            }
        }

        /// <summary>
        /// Gets the fov horizontal range lens1.
        /// </summary>
        /// <value>The fov horizontal range lens1.</value>
        public string FOVHorizontalRangeLens1
        {
            get
            {
                if (fOVHorizontalRangeLens1 == null)
                {
                    try
                    {
                        var parameter = FamilyInstance.LookupParameter("FOV_Horizontal_Range1");

                        if (parameter != null)
                        {
                            fOVHorizontalRangeLens1 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return fOVHorizontalRangeLens1;
            }
        }

        /// <summary>
        /// Gets the fov horizontal range lens2.
        /// </summary>
        /// <value>The fov horizontal range lens2.</value>
        public string FOVHorizontalRangeLens2
        {
            get
            {
                if (fOVHorizontalRangeLens2 == null)
                {
                    try
                    {
                        var parameter = FamilyInstance.LookupParameter("FOV_Horizontal_Range2");

                        if (parameter != null)
                        {
                            fOVHorizontalRangeLens2 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return fOVHorizontalRangeLens2;
            }
        }

        /// <summary>
        /// Gets the fov horizontal range lens3.
        /// </summary>
        /// <value>The fov horizontal range lens3.</value>
        public string FOVHorizontalRangeLens3
        {
            get
            {
                if (fOVHorizontalRangeLens3 == null)
                {
                    try
                    {
                        var parameter = FamilyInstance.LookupParameter("FOV_Horizontal_Range3");

                        if (parameter != null)
                        {
                            fOVHorizontalRangeLens3 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return fOVHorizontalRangeLens3;
            }
        }

        /// <summary>
        /// Gets the fov horizontal range lens4.
        /// </summary>
        /// <value>The fov horizontal range lens4.</value>
        public string FOVHorizontalRangeLens4
        {
            get
            {
                if (fOVHorizontalRangeLens4 == null)
                {
                    try
                    {
                        var parameter = FamilyInstance.LookupParameter("FOV_Horizontal_Range4");

                        if (parameter != null)
                        {
                            fOVHorizontalRangeLens4 = parameter.AsString();
                        }
                    }
                    catch
                    {
                    }
                }
                return fOVHorizontalRangeLens4;
            }
        }

        /// <summary>
        /// Gets the vertical angle maximum.
        /// </summary>
        /// <value>The vertical angle maximum.</value>
        public double FOVVerticalAngleMax
        {
            get
            {
                if (!fOVVerticalAngleMax.HasValue)
                {
                    try
                    {
                        // Read from the type, unlike the range texts, which come from the
                        // instance. Absence or an error caches 0 without recording anything.
                        var param = FamilyInstance.Symbol.LookupParameter("BH_FOV_VERTICAL_ANGLE_MAX");
                        if (param != null)
                        {
                            fOVVerticalAngleMax = param.AsDouble();
                        }
                        else
                        {
                            fOVVerticalAngleMax = 0;
                        }
                    }
                    catch
                    {
                        fOVVerticalAngleMax = 0;
                    }
                }
                return fOVVerticalAngleMax.Value;
            }
        }

        /// <summary>
        /// Gets the horizontal angle maximum.
        /// </summary>
        /// <value>The horizontal angle maximum.</value>
        public double FOVHorizontalAngleMax
        {
            get
            {
                if (!fOVHorizontalAngleMax.HasValue)
                {
                    try
                    {
                        // Reads the same type parameter as MaxAngle but keeps a separate cache,
                        // records nothing when it is absent, and also turns exceptions into 0.
                        var param = FamilyInstance.Symbol.LookupParameter("FOV_HORIZONTAL_MAXIMUM_IN");
                        if (param != null)
                        {
                            fOVHorizontalAngleMax = param.AsDouble();
                        }
                        else
                        {
                            fOVHorizontalAngleMax = 0;
                        }
                    }
                    catch
                    {
                        fOVHorizontalAngleMax = 0;
                    }
                }
                return fOVHorizontalAngleMax.Value;
            }
        }

        #endregion

        #region deals with material

        /// <summary>
        /// Gets the associated3d view.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="schema">The schema.</param>
        /// <param name="fovIDName">Name of the fov identifier.</param>
        /// <returns>ElementId.</returns>
        public ElementId GetAssociated3dView(Document doc, Schema schema, string fovIDName)
        {
            // Scans every 3D view in the document for extensible-storage data in the given schema
            // that names this camera. The first matching view in collector order is returned.
            var view3DIds = new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElementIds().ToList();

            foreach (var viewId in view3DIds)
            {
                var view = doc.GetElement(viewId) as View3D;

                if (view != null)
                {
                    // GetEntity gives an entity whose IsValid is false when the view holds no data
                    // for this schema, and such views are skipped.
                    var entity = view.GetEntity(schema);

                    if (entity != null && entity.IsValid())
                    {
                        var cameraElementKey = entity.Get<ElementId>(HelperFunctions.cameraSchemaElementId);

                        // Comparing against InvalidElementId's value rejects views whose stored
                        // camera id was never set.
                        if (cameraElementKey != null && cameraElementKey.Value != ElementId.InvalidElementId.Value)
                        {
                            var fovIdKey = entity.Get<string>(HelperFunctions.cameraSchemaFOVID);

                            if (fovIdKey != null)
                            {
                                // With at most one FOV, any stored FOV id is accepted for this
                                // camera. The == operator on ElementId compares ids by value.
                                if (this.FamilyInstance.Id == cameraElementKey && this.FOV.Count <= 1)
                                {
                                    return viewId;
                                }
                                else if (this.FamilyInstance.Id == cameraElementKey && this.FOV.Count > 1 && fovIdKey == fovIDName)
                                {
                                    return viewId;
                                }
                            }
                        }
                    }
                }
            }

            // Null is returned when no 3D view carries matching data.
            return null;
        }

        /// <summary>
        /// Gets the model parameter.
        /// </summary>
        /// <returns>Parameter.</returns>
        public Parameter GetModelParameter()
        {
            //Check for AXIS Model

            var axisModelParam = FamilySymbol.LookupParameter("AXIS Model");
            // The order is: the first model parameter, then "CORE_Model", each accepted only when
            // GetParameterValue(false) gives non-empty text. Unlike ModelName, this never falls
            // back to the type name.
            if (axisModelParam != null && !string.IsNullOrEmpty(axisModelParam.GetParameterValue(false)))
            {
                return axisModelParam;
            }

            //Check for Core_Model

            var coreModelParam = FamilySymbol.LookupParameter("CORE_Model");
            if (coreModelParam != null && !string.IsNullOrEmpty(coreModelParam.GetParameterValue(false)))
            {
                return coreModelParam;
            }

            //Check to grab name (Note: This differs than grabing the fam instance name for model tag)
            var builtInModelParam = FamilySymbol.GetParameter(ParameterTypeId.AllModelModel);
            // The built-in model parameter is returned whenever it exists, even if its value is
            // empty.
            if (builtInModelParam != null)
            {
                return builtInModelParam;
            }

            return null;
        }

        /// <summary>
        /// Gets the lens identifier formula from the family.
        /// </summary>
        /// <returns>System.String.</returns>
        internal string GetFormulaFromFamily()
        {
            // EditFamily opens the camera's family as a separate document, which is disposed when
            // the using block ends. Revit refuses EditFamily while the host document has an open
            // transaction, so this must be called outside one.
            using (var doc = this.FamilyInstance.Document.EditFamily(this.FamilySymbol.Family))
            {
                var familyManager = doc.FamilyManager;
                // The single-lens id formula is preferred. The lens 1 id formula is read only when
                // the family has no single-lens id parameter.
                var axisLensIdParameter = familyManager.get_Parameter("AXIS Lens ID");
                if (axisLensIdParameter != null)
                {
                    return axisLensIdParameter.Formula;
                }

                var lens1IdParameter = familyManager.get_Parameter("FOV_Lens1_ID");
                if (lens1IdParameter != null)
                {
                    return lens1IdParameter.Formula;
                }
            }

            // A family with neither parameter gives an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Gets the family type accessory information.
        /// </summary>
        /// <returns>List&lt;FamilyTypeAccessoryInfo&gt;.</returns>
        internal List<FamilyTypeAccessoryInfo> GetFamilyTypeAccessories()
        {
            Element familyType;

            List<FamilyTypeAccessoryInfo> accessories = new List<FamilyTypeAccessoryInfo>();

            // Opens the family document and lists one entry for each type of every directly nested
            // family whose category id matches the tested one, skipping "Generic Annotation".
            using (var nestedDoc = this.FamilyInstance.Document.EditFamily(this.FamilySymbol.Family))
            {
                // Doesn't account for nested families
                List<Family> firstLevelFamilyTypes = new FilteredElementCollector(nestedDoc).OfClass(typeof(FamilySymbol)).WhereElementIsElementType().Cast<FamilySymbol>().Where(a => !a.Family.IsOwnerFamily && a.Category != null && a.Category.Id.GetValue() == -2008079).GroupBy(a => a.Family.Id).Select(a => a.First().Family).ToList();
                foreach (Family fam in firstLevelFamilyTypes)
                {
                    // Nested "Generic Annotation" families are skipped by name, whatever their
                    // category.
                    if (fam.Name == "Generic Annotation")
                    {
                        continue;
                    }

                    // GetFamilySymbolIds gives every type of the nested family, not only the ones
                    // placed in the host family.
                    foreach (var id in fam.GetFamilySymbolIds())
                    {
                        familyType = nestedDoc.GetElement(id);

                        // The accessory id is the type name parsed as an integer. "Generic"
                        // families, type name "0" and non-numeric names all get 0. The nested type
                        // id is set only for nested references and holds that same type id.
                        var isValid = familyType is NestedFamilyTypeReference;
                        if (isValid)
                        {
                            var nestedReference = familyType as NestedFamilyTypeReference;

                            // Types "0", "1203" and "Wall" give accessory ids 0, 1203 and 0. Each
                            // keeps its type name as the code.
                            if (fam.Name == "Generic" || familyType.Name == "0")
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetAccessoryLabel(fam.Name);
                                info.SetAccessoryCode(familyType.Name);
                                info.SetAccessoryId(0);
                                info.SetFamilyId(fam.Id.GetValue());
                                info.SetTypeId(familyType.Id.GetValue());
                                info.SetNestedTypeId(nestedReference.Id.GetValue());
                                accessories.Add(info);
                            }
                            else if (int.TryParse(familyType.Name, out int value))
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetAccessoryLabel(fam.Name);
                                info.SetAccessoryCode(familyType.Name);
                                info.SetAccessoryId(value);
                                info.SetFamilyId(fam.Id.GetValue());
                                info.SetTypeId(familyType.Id.GetValue());
                                info.SetNestedTypeId(nestedReference.Id.GetValue());
                                accessories.Add(info);
                            }
                            else
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetAccessoryLabel(fam.Name);
                                info.SetAccessoryCode(familyType.Name);
                                info.SetAccessoryId(0);
                                info.SetFamilyId(fam.Id.GetValue());
                                info.SetTypeId(familyType.Id.GetValue());
                                info.SetNestedTypeId(nestedReference.Id.GetValue());
                                accessories.Add(info);
                            }
                        }
                        else
                        {
                            // Plain family symbols get the same fields as nested references,
                            // except the nested type id.
                            if (fam.Name == "Generic" || familyType.Name == "0")
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetAccessoryLabel(fam.Name);
                                info.SetAccessoryCode(familyType.Name);
                                info.SetAccessoryId(0);
                                info.SetFamilyId(fam.Id.GetValue());
                                info.SetTypeId(familyType.Id.GetValue());
                                accessories.Add(info);
                            }
                            else if (int.TryParse(familyType.Name, out int value))
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetAccessoryLabel(fam.Name);
                                info.SetAccessoryCode(familyType.Name);
                                info.SetAccessoryId(value);
                                info.SetFamilyId(fam.Id.GetValue());
                                info.SetTypeId(familyType.Id.GetValue());
                                accessories.Add(info);
                            }
                            else
                            {
                                var info = new FamilyTypeAccessoryInfo();
                                info.SetAccessoryLabel(fam.Name);
                                info.SetAccessoryCode(familyType.Name);
                                info.SetAccessoryId(0);
                                info.SetFamilyId(fam.Id.GetValue());
                                info.SetTypeId(familyType.Id.GetValue());
                                accessories.Add(info);
                            }
                        }
                    }
                }
            }

            // The list is empty when the family nests no matching types. It is built while the
            // family document is open and returned after that document has been disposed.
            return accessories;
        }

        #endregion
    }
}
