/*
 * Helps the camera tools work with a Revit document. It resolves a placement label from a family
 * symbol's name, checks a parameter map for names, and supplies fixed lists of known and renamed
 * parameter names. It also binds the auto-update-view-name shared parameter to security devices,
 * and finds, names and pins the 3D views tied to each camera field of view. Views are linked to
 * cameras through an extensible-storage entity on each View3D that stores the camera instance's
 * element id and a field-of-view id string, and the view-lookup methods scan every View3D in the
 * document to match on those two values. SetCameraPin opens and commits its own transaction, while
 * ValidateViewName works inside a transaction the caller has already started and rolls it back
 * before rethrowing on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using Autodesk.Revit.DB.ExtensibleStorage;
using log4net;
using Parameter = Autodesk.Revit.DB.Parameter;
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using CalviRix.Class.Extensions;


namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {
        /// <summary>
        /// Only the literal id "Placeholder" is resolved, and any other id comes back unchanged
        /// without reading familySymbol. For "Placeholder", familySymbol must be non-null because
        /// its Name is read.
        /// </summary>
        public static string GetResolvedPlacementID(string placementID, FamilySymbol familySymbol)
        {
            if ("Placeholder" == placementID)
            {
                var symbolName = familySymbol.Name;
                // Keywords are tested in a fixed order against the lower-cased symbol name, and
                // the first hit wins. For example, "Corner Wall Mount" yields "Wall" because
                // "wall" is tested before "corner", and "Ridge Cap" yields "Ridge". A name that
                // contains none of the keywords keeps "Placeholder".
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
        /// Returns the map's own Contains result for the single name, so the match is the exact key
        /// lookup that ParameterMap performs.
        /// </summary>
        public static bool CheckForParameter(string ParameterName, ParameterMap ParameterMap)
        {
            if (ParameterMap.Contains(ParameterName))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Stops at the first name the map contains and returns true. An empty array never enters
        /// the loop and yields false.
        /// </summary>
        public static bool CheckForParameter(string[] ParameterName, ParameterMap ParameterMap)
        {
            foreach (var paramName in ParameterName)
            {
                if (ParameterMap.Contains(paramName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a new list on every call, so a caller can add to or remove from the result
        /// without affecting later calls. Entries keep the order in which they are added here.
        /// </summary>
        public static List<string> GetKnownParameters()
        {
            var KnownParameters = new List<string>();

            KnownParameters.Add("AXIS Serial Number");
            KnownParameters.Add("AXIS Model");
            KnownParameters.Add("AXIS Part Number");
            KnownParameters.Add("AXIS Hardware ID");
            KnownParameters.Add("AXIS Installer Notes");
            KnownParameters.Add("AXIS MAC Address");
            KnownParameters.Add("AXIS Image URL");
            KnownParameters.Add("AXIS Installer Tip");
            KnownParameters.Add("AXIS Embedded Solution");
            KnownParameters.Add("AXIS Analytics Metadata");
            KnownParameters.Add("AXIS Product Long Name");
            KnownParameters.Add("AXIS Audio Channels");
            KnownParameters.Add("AXIS Temperature");
            KnownParameters.Add("AXIS Fan");
            KnownParameters.Add("AXIS Heater");
            KnownParameters.Add("AXIS Video Codec");
            KnownParameters.Add("AXIS Smart Focus");
            KnownParameters.Add("AXIS IR Wavelength");
            KnownParameters.Add("AXIS Keywords");
            KnownParameters.Add("AXIS PTZ");
            KnownParameters.Add("AXIS Zoom");
            KnownParameters.Add("AXIS Footprint");
            KnownParameters.Add("AXIS Powering Min");
            KnownParameters.Add("AXIS Powering Max");
            KnownParameters.Add("AXIS Imager 1 Field of View Horizontal");
            KnownParameters.Add("AXIS Imager 1 Field of View Vertical");
            KnownParameters.Add("AXIS IP Rate");
            KnownParameters.Add("AXIS NEMA Rate");
            KnownParameters.Add("AXIS Mounting Height");
            KnownParameters.Add("AXIS Range");
            KnownParameters.Add("AXIS Supported Attribute");
            KnownParameters.Add("AXIS Imager 2 Field of View Horizontal");
            KnownParameters.Add("AXIS Imager 2 Field of View Vertical");
            KnownParameters.Add("AXIS Multi Sensor Array");
            KnownParameters.Add("AXIS Imager 1 Range");
            KnownParameters.Add("AXIS Imager 2 Range");
            KnownParameters.Add("AXIS Size Max");
            KnownParameters.Add("AXIS Size Metric");
            KnownParameters.Add("AXIS Size US");
            KnownParameters.Add("AXIS Resolution Max");
            KnownParameters.Add("AXIS Imager 2 Resolution Max");
            KnownParameters.Add("AXIS Frame Rate Max");
            KnownParameters.Add("AXIS Imager 2 Frame Rate Max");
            KnownParameters.Add("AXIS Color");
            KnownParameters.Add("AXIS Zipstream");
            KnownParameters.Add("AXIS Fixed IP Intercom");
            KnownParameters.Add("AXIS Audio Ports");
            KnownParameters.Add("AXIS Relay Supported");
            KnownParameters.Add("AXIS IR Supported");
            KnownParameters.Add("AXIS Image Language");
            KnownParameters.Add("AXIS Part Number List");
            KnownParameters.Add("AXIS View Name");
            KnownParameters.Add("AXIS Frame");
            KnownParameters.Add("AXIS IK Rate");
            KnownParameters.Add("AXIS Spec Sheet");
            KnownParameters.Add("AXIS Instruction Sheet");
            KnownParameters.Add("AXIS Marketing Material");
            KnownParameters.Add("AXIS Max DORI Distance");
            KnownParameters.Add("AXIS Number of Sensors");
            KnownParameters.Add("AXIS Forensic WDR");
            KnownParameters.Add("ZenneRia Analytics");
            KnownParameters.Add("AXIS Video Motion Detection");
            KnownParameters.Add("AXIS Upgradable Software");
            KnownParameters.Add("AXIS Wide Dynamic Range");
            KnownParameters.Add("AXIS Cutter");
            KnownParameters.Add("AXIS Alarm Inputs");
            KnownParameters.Add("AXIS Watermark");
            KnownParameters.Add("AXIS Permanent IR");
            KnownParameters.Add("AXIS Light Sensor");
            KnownParameters.Add("AXIS Night Vision");
            KnownParameters.Add("AXIS AXIS Marketing Material");
            KnownParameters.Add("AXIS Audio Support");
            KnownParameters.Add("AXIS Default Audio Input");
            KnownParameters.Add("AXIS Multi Adapter Setup");
            KnownParameters.Add("AXIS Max Zoom");
            KnownParameters.Add("AXIS IR Garage Door");
            KnownParameters.Add("AXIS Audio Line Input");
            KnownParameters.Add("AXIS Audio Line Output");
            KnownParameters.Add("AXIS Vandal Rated");
            KnownParameters.Add("AXIS Certified Sensor for Secure Cabinet");
            KnownParameters.Add("AXIS Wiper");
            KnownParameters.Add("AXIS House Heater");
            KnownParameters.Add("AXIS Sun Shield");
            KnownParameters.Add("AXIS Outdoor Ready");
            KnownParameters.Add("AXIS Physical Style");
            KnownParameters.Add("AXIS Internal Mic");
            KnownParameters.Add("AXIS Motorized Rigid Bracket");
            KnownParameters.Add("AXIS Motorized with Pan");
            KnownParameters.Add("AXIS Motorized with Tilt");
            KnownParameters.Add("AXIS Pan Range");
            KnownParameters.Add("AXIS Tilt Range");
            KnownParameters.Add("AXIS PTRZ");
            KnownParameters.Add("AXIS Signal to Noise Ratio");
            KnownParameters.Add("AXIS Day and Night");
            KnownParameters.Add("AXIS Day and Night Removable IR Lens");
            KnownParameters.Add("AXIS Trademark Model");
            KnownParameters.Add("AXIS Embedded Analytics");
            KnownParameters.Add("AXIS Temperature Operating Max");
            KnownParameters.Add("AXIS Temperature Operating Min");
            KnownParameters.Add("AXIS Temperature Unit");
            KnownParameters.Add("AXIS Image Sensor Size");
            KnownParameters.Add("AXIS Speaker DSB");
            KnownParameters.Add("AXIS Teamviewer ID");
            KnownParameters.Add("AXIS Strobe Speaker");
            KnownParameters.Add("AXIS Tilt");
            KnownParameters.Add("AXIS Video Compression");
            KnownParameters.Add("AXIS Thermal Imaging");
            KnownParameters.Add("AXIS StarLight");
            KnownParameters.Add("AXIS Applications Supported");
            KnownParameters.Add("AXIS Supplement LED");
            KnownParameters.Add("AXIS Speaker");
            KnownParameters.Add("AXIS UPVC");
            KnownParameters.Add("AXIS Recessed");
            KnownParameters.Add("AXIS Embedded Mic");
            KnownParameters.Add("AXIS Blue Bird Compatible");
            KnownParameters.Add("AXIS Mounted To");
            KnownParameters.Add("AXIS Question Mark");
            KnownParameters.Add("AXIS Bullet Rigid");
            KnownParameters.Add("AXIS Ingress Rate");
            KnownParameters.Add("AXIS Megapixel");
            KnownParameters.Add("AXIS Resolution");
            KnownParameters.Add("AXIS PreRoll");

            return KnownParameters;
        }
        /// <summary>
        /// Returns (Item1, Item2) name pairs, built fresh on each call. The same first name appears
        /// in more than one pair, for example "AXIS House Heater" and "AXIS Zoom" each appear
        /// twice. Because of that, a consumer that looks up a first name and stops at its first
        /// match only sees the earlier pair, and loading the pairs into a dictionary keyed on
        /// either side would collide.
        /// </summary>
        public static List<Tuple<string, string>> GetUpdatedParameterNames()
        {
            var UpdatedParameterNames = new List<Tuple<string, string>>();

            UpdatedParameterNames.Add(new Tuple<string, string>("Audio Channels", "AXIS Supported Attributes"));
            UpdatedParameterNames.Add(new Tuple<string, string>("AXIS Zoom", "AXIS Product Category 2"));
            UpdatedParameterNames.Add(new Tuple<string, string>("AXIS House Heater", "AXIS Model Num"));
            UpdatedParameterNames.Add(new Tuple<string, string>("AXIS NEMA Rate", "AXIS Mounting Height"));
            UpdatedParameterNames.Add(new Tuple<string, string>("AXIS Imager 2 Resolution Max", "AXIS Frame Rate Max"));
            UpdatedParameterNames.Add(new Tuple<string, string>("AXIS Fixed IP Intercom", "AXIS Relay Supported"));
            UpdatedParameterNames.Add(new Tuple<string, string>("AXIS Audio Ports", "AXIS Relay Supported"));
            UpdatedParameterNames.Add(new Tuple<string, string>("AXIS House Heater", "AXIS Range2"));
            UpdatedParameterNames.Add(new Tuple<string, string>("AXIS Sun Shield", "AXIS Range2"));
            UpdatedParameterNames.Add(new Tuple<string, string>("Audio Channels", "AXIS Imager 2 Range2"));
            UpdatedParameterNames.Add(new Tuple<string, string>("AXIS Wavelength", "AXIS Imager 2 Range2"));
            UpdatedParameterNames.Add(new Tuple<string, string>("AXIS Zoom", "AXIS Wiper Blade"));
            UpdatedParameterNames.Add(new Tuple<string, string>("AXIS Footprint", "AXIS Wiper Blade"));

            return UpdatedParameterNames;
        }
        /// <summary>
        /// Returns true both when the parameter was added and when it was already present, and
        /// returns false only if some step throws. Changing parameter bindings in Revit needs an
        /// open transaction, so a caller that may add the parameter has to have one started;
        /// without it the resulting exception is swallowed into false.
        /// </summary>
        public static bool TryAddParameterAutoUpdateViewName(Document doc)
        {
            try
            {
                var AddParam = doc.AlreadyAddedSharedParameter(AxisSharedParameter.AxisAutoUpdateViewName, BuiltInCategory.OST_SecurityDevices);
                bool bAddParam;

                if (AddParam != true)
                {
                    bAddParam = true;
                }
                else
                {
                    bAddParam = false;
                }

                // The shared-parameter file, group and binding are only touched when the parameter
                // is not yet present for security devices, so repeated calls on a prepared
                // document do no work.
                if (bAddParam == true)
                {
                    // Get existing group and definition, or else create new ones.
                    DefinitionFile cameraDefinitionFile = doc.Application.AccessOrCreateSharedParameterFile(true);
                    BindingMap bindingMap = doc.ParameterBindings;

                    // Reuses the group with this name when the shared parameter file already holds
                    // it, and creates the group otherwise, so the parameter definition always has
                    // a group to live in.
                    DefinitionGroup cameraDefinitionGroup = cameraDefinitionFile.Groups.get_Item(AxisSharedParameter.AxisSharedParameterGroupName);
                    if (cameraDefinitionGroup == null)
                        cameraDefinitionGroup = cameraDefinitionFile.Groups.Create(AxisSharedParameter.AxisSharedParameterGroupName);

                    //Define categories for binding (multi-categorybinding)
                    var categories = doc.Application.Create.NewCategorySet();
                    // The binding covers the security devices category only. Because it is an
                    // instance binding, each placed camera carries its own value rather than
                    // sharing one per type.
                    var category0 = doc.Settings.Categories.get_Item(BuiltInCategory.OST_SecurityDevices);
                    categories.Insert(category0);

                    //Create instance binding
                    var instanceBinding = doc.Application.Create.NewInstanceBinding(categories);

                    AxisSharedParameter.AddSharedParameter(doc, cameraDefinitionFile, cameraDefinitionGroup, instanceBinding, AxisSharedParameter.AxisAutoUpdateViewName);
                }


                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads the parameter as an integer, and any value above zero counts as on, so a Yes/No
        /// parameter set to 1 gives true. A null camera, a null family instance, a missing
        /// parameter, or an exception while reading all give false.
        /// </summary>
        public static bool GetIfAutoUpdateViewName(AxisCamera cam)
        {
            try
            {
                Parameter AutoSetViewName = cam?.FamilyInstance?.LookupParameter(AxisSharedParameter.AxisAutoUpdateViewName);
                if (AutoSetViewName != null)
                {
                    int AutoSetViewNameValue = AutoSetViewName.AsInteger();
                    if (AutoSetViewNameValue > 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception) { }

            return false;
        }
        /// <summary>
        /// Returns the id of the first View3D whose stored entity names this camera's instance id
        /// and exactly this fovIDName, or null when no view matches. Every call scans all 3D views
        /// in the document. cam and cam.FamilyInstance must be non-null once a view with a valid
        /// entity is reached.
        /// </summary>
        public static ElementId GetViewName(Document doc, AxisCamera cam, Schema schema, string fovIDName)
        {
            ElementId _elementId = new ElementId(-1);

            string schmemaFOVID = string.Empty;

            var views = new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElementIds().ToList();
            foreach (var item in views)
            {
                _elementId = item;
                // Skips any element that is not a View3D, and, just below, any view that lacks a
                // valid entity for the schema.
                if (!(doc.GetElement(_elementId) is View3D currentView)) continue;
                var entity = currentView.GetEntity(schema);
                if (entity != null && entity.IsValid())
                {
                    var schemaElementId = entity.Get<ElementId>(cameraSchemaElementId);
                    // An entity whose stored element id equals InvalidElementId is not linked to
                    // any camera and is skipped.
                    if (schemaElementId != null && schemaElementId.Value != ElementId.InvalidElementId.Value)
                    {
                        schmemaFOVID = entity.Get<string>(cameraSchemaFOVID);
                        if (schmemaFOVID != null)
                        {
                            if (cam.FamilyInstance.Id == schemaElementId && schmemaFOVID == fovIDName)
                            {
                                return _elementId;
                            }
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Scans all 3D views. A view with no valid entity for the schema whose name equals
        /// viewName is deleted, and viewName is returned at once, so the name becomes free for a
        /// view created afterwards. For views linked to this camera, only their current name is
        /// read. Every path that returns gives back viewName itself, so the method's effect is the
        /// deletion of an unlinked view that holds that name.
        /// </summary>
        public static string ValidateViewName(Document doc, Transaction trans, string viewName, AxisCamera cam, Schema schema, string fovIDName)
        {
            View3D currentView = null;
            string schmemaFOVID = string.Empty;

            bool alreadyExist = false;
            string viewNameToLook = string.Empty;

            var views = new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElementIds().ToList();
            foreach (var item in views)
            {
                var elementId = item;
                currentView = doc.GetElement(elementId) as View3D;
                if (currentView == null) continue;
                var entity = currentView.GetEntity(schema);
                if (entity != null && entity.IsValid())
                {
                    var schemaElementId = entity.Get<ElementId>(cameraSchemaElementId);
                    if (schemaElementId != null && schemaElementId.Value != ElementId.InvalidElementId.Value)
                    {
                        schmemaFOVID = entity.Get<string>(cameraSchemaFOVID);
                        if (schmemaFOVID != null)
                        {
                            // With one field of view or none, any view linked to this camera
                            // instance matches whatever FOV id it stores. With several, the stored
                            // id must equal fovIDName; for example, with three FOVs and fovIDName
                            // "F2", only the view storing "F2" matches. If cam.FOV is null, both
                            // lifted comparisons are false and nothing matches.
                            if (cam.FamilyInstance.Id == schemaElementId && ((cam != null && cam.FOV?.Count <= 1) || (cam != null && cam.FOV?.Count > 1 && schmemaFOVID == fovIDName)))
                            {
                                try
                                {
                                    viewNameToLook = currentView.Name;
                                    if (viewNameToLook != viewName)
                                    {
                                        alreadyExist = false;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                                    log.Error("build(): Could Not Modify Geometry: " + ex.Message);
                                    // The caller's transaction is rolled back here before the
                                    // exception is rethrown, so a caller that catches it must not
                                    // commit or roll back that transaction again.
                                    trans.RollBack();
                                    throw ex;
                                }
                            }
                        }
                    }
                }
                else if (currentView.Name == viewName)
                {
                    try
                    {
                        // Deleting needs the passed transaction to be started. The early return
                        // stops the scan after the first view that holds this name.
                        doc.Delete(currentView.Id);
                        return viewName;
                    }
                    catch (Exception ex)
                    {
                        ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error("build(): Could Not Modify Geometry: " + ex.Message);
                        trans.RollBack();
                        throw ex;
                    }
                }
            }

            if (alreadyExist)
                return viewNameToLook;

            return viewName;
        }
        /// <summary>
        /// Uses the same matching rule as the document-scanning GetViewName, an exact camera
        /// instance id and an exact FOV id, but returns the view itself, or null when none matches.
        /// </summary>
        public static View3D GetViewFromSchema(Document doc, AxisCamera cam, Schema schema, string fovIDName)
        {
            ElementId _elementId = new ElementId(-1);

            string schmemaFOVID = string.Empty;

            var views = new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElementIds().ToList();
            foreach (var item in views)
            {
                _elementId = item;
                if (!(doc.GetElement(_elementId) is View3D currentView)) continue;
                var entity = currentView.GetEntity(schema);
                if (entity != null && entity.IsValid())
                {
                    var schemaElementId = entity.Get<ElementId>(cameraSchemaElementId);
                    if (schemaElementId != null && schemaElementId.Value != ElementId.InvalidElementId.Value)
                    {
                        schmemaFOVID = entity.Get<string>(cameraSchemaFOVID);
                        if (schmemaFOVID != null)
                        {
                            if (cam.FamilyInstance.Id == schemaElementId && schmemaFOVID == fovIDName)
                            {
                                return currentView;
                            }
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// When cameraName is non-empty it replaces cam.ViewName as the base. With more than one
        /// field of view the FOV id is appended after an underscore; otherwise the name ends in a
        /// bare underscore. For example, cameraName "Lobby" with fovIDName "A" gives "Lobby_A" for
        /// two FOVs and "Lobby_" for one. cam.FOV must be non-null.
        /// </summary>
        public static string GetViewName(AxisCamera cam, int i, string cameraName, string fovIDName)
        {
            string viewName;
            if (cam.FOV.Count() > 1)
            {
                if (string.IsNullOrEmpty(cameraName))
                {
                    viewName = string.Format("{0}_{1}", cam.ViewName, fovIDName);
                }
                else
                {
                    viewName = string.Format("{0}_{1}", cameraName, fovIDName);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(cameraName))
                {
                    viewName = string.Format("{0}_", cam.ViewName);
                }
                else
                {
                    viewName = string.Format("{0}_", cameraName);
                }
            }

            return viewName;
        }
        /// <summary>
        /// Always starts from cam.ViewName. With more than one FOV it gives "View_Cam_Fov", or
        /// "View_Fov" when cameraName is empty. With one FOV it gives "View_Cam", else "View_Fov"
        /// when a FOV id exists, else "View_". For example, ViewName "V", cameraName "Lobby" and
        /// FOV "A" with two FOVs gives "V_Lobby_A".
        /// </summary>
        public static string GetViewNameOld(AxisCamera cam, int i, string cameraName, string fovIDName)
        {
            string viewName;
            if (cam.FOV.Count() > 1)
            {
                if (string.IsNullOrEmpty(cameraName))
                {
                    viewName = string.Format("{0}_{1}", cam.ViewName, fovIDName);

                }
                else
                {
                    viewName = string.Format("{0}_{1}_{2}", cam.ViewName, cameraName, fovIDName);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(cameraName))
                {
                    if (!string.IsNullOrEmpty(fovIDName))
                    {
                        viewName = string.Format("{0}_{1}", cam.ViewName, fovIDName);
                    }
                    else
                    {
                        viewName = string.Format("{0}_", cam.ViewName);
                    }
                }
                else
                {
                    viewName = string.Format("{0}_{1}", cam.ViewName, cameraName);
                }
            }

            return viewName;
        }
        /// <summary>
        /// Everything runs in one transaction named transactionName. The schema comes from the
        /// fixed view GUID and is handed back through the out parameter. If the schema cannot be
        /// obtained, the method returns before anything is committed.
        /// </summary>
        public static void SetCameraPin(Document doc, bool bValue, string transactionName, List<Element> SelectedAXISCameras, out Schema schema)
        {
            var currentViews = new List<View3D>();
            using (var t = new Transaction(doc))
            {
                t.SetName(transactionName);
                t.Start();

                //Elements to Pin
                var cameraViewGuid = new Guid(cameraViewGUID);
                schema = GetOrCreateSchema(cameraViewGuid, doc);
                if (schema == null)
                {
                    return;
                }

                foreach (var element in SelectedAXISCameras)
                {
                    var currentItem = element;
                    var showIndex = 0;
                    // Runs for every selected element before the element is checked as a camera,
                    // with a show index that starts at zero and is passed by reference.
                    EnableShowFieldOfView(doc, currentItem, ref showIndex);
                    var cam = new AxisCamera(currentItem);
                    // Invalid cameras that failed parameter validation show a message box listing
                    // the missing parameters, titled with the model and part name. Any other
                    // invalid camera is skipped without notice.
                    if (cam.Valid)
                    {
                        if (cam.FOV.Count != 0)
                        {
                            var i = 1;
                            foreach (var fieldOfVeiw in cam.FOV)
                            {
                                string fovIDName = string.Empty;
                                // The FOV id comes from each field of view's ID parameter. If that
                                // parameter is missing, the id stays empty, and only a view
                                // storing an empty FOV id can match.
                                var IDFOVParameter = fieldOfVeiw.FamilyInstance.GetIDFOVParameter();
                                if (IDFOVParameter != null)
                                {
                                    fovIDName = IDFOVParameter.AsString();
                                }

                                // Matches on the exact FOV id regardless of how many fields of
                                // view the camera has. Fields of view with no linked view add
                                // nothing to the list.
                                var schemaView3D = GetViewFromSchema(doc, cam, schema, fovIDName);
                                if (schemaView3D != null)
                                {
                                    currentViews.Add(schemaView3D);
                                }

                                i++;
                            }
                        }
                    }
                    else if (!cam.ParametersValidated)
                    {
                        XtraMessageBox.Show(string.Join(Environment.NewLine, cam.MissingParameters), string.Format("{0} {1}: Missing Parameters", cam.ModelName, cam.PartName));
                    }
                }

                //Lock the Cameraelements
                var allLightCategories = new List<BuiltInCategory>();
                allLightCategories.Add(BuiltInCategory.OST_Viewers);

                // Viewer-category instances are collected once, excluding element types, and
                // searched below for each view.
                var categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_Viewers);
                var viewDistance = new FilteredElementCollector(doc);
                var lightInstances = viewDistance.WhereElementIsNotElementType()
                    .WherePasses(categoryFilter).ToElements().ToList();

                foreach (var cv in currentViews)
                {
                    // Pinning and locking follow bValue together. True saves the view orientation
                    // and locks it, while false unlocks it.
                    cv.Pinned = bValue;

                    if (bValue)
                    {
                        cv.SaveOrientationAndLock();
                    }
                    else
                    {
                        cv.Unlock();
                    }

                    // The viewer element is matched by name equality with the view, and only the
                    // first match is pinned or unpinned. A view with no same-named viewer only
                    // changes its own pin and lock.
                    var lightInstance = lightInstances.Where(x => x.Name == cv.Name).FirstOrDefault();
                    if (lightInstance != null)
                        lightInstance.Pinned = bValue;
                }

                // The pin and lock changes on views and viewer elements only reach the document
                // once this commit runs.
                t.Commit();
                t.HasEnded();
            }
        }
    }
}
