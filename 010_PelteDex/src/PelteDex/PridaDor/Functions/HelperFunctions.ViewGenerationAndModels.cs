/*
 * Manages the perspective 3D views linked to camera family instances in a Revit model, and sorts
 * device model strings into unit types. A view is tied to its camera by an extensible-storage
 * entity on the view, which holds the camera's element id and a field-of-view id string.
 * GetOrCreateSchema supplies that schema, and SetCameraViewPin, UpdateCameras and GenerateView
 * read or write entities through it. UpdateCameras goes through each camera's fields of view,
 * finds any linked view and hands it to GenerateView. GenerateView reuses or creates a perspective
 * view, gives it a unique name, and copies orientation, crop box and far clip from the field of
 * view. Apart from SetCameraViewPin, which opens its own transaction, methods that change the
 * model or start sub-transactions need the caller to have a transaction open.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using PelteDex.Classes.RevitExtensions;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {
        /// <summary>
        /// Pins or unpins, and locks or unlocks, each non-template 3D view that carries a
        /// camera-view entity, along with the camera element owned by that view. Views and cameras
        /// are collected before the transaction starts, so the loop works on that snapshot.
        /// </summary>
        public static void SetCameraViewPin(Document doc, string transactionName, bool bValue)
        {
            List<View3D> views = Get3DViews(doc);
            List<Element> cams = GetCameras(doc);

            using (Transaction t = new Transaction(doc))
            {

                t.SetName(transactionName);
                t.Start();
                var schema = GetOrCreateSchema(new Guid(cameraViewGUID), doc);
                // Returning here leaves the transaction uncommitted, so disposing it rolls back
                // anything started inside it.
                if (schema == null) return;

                foreach (View3D view in views)
                {
                    if (view.IsTemplate)
                        continue;
                    if (schema != null)
                    {
                        Entity entity = view.GetEntity(schema);
                        // A view with no entity of this schema gives back an entity whose Schema
                        // is null, which is how views not linked to a camera are skipped.
                        if (entity.Schema == null)
                            continue;

                        Field f = schema.GetField(cameraSchemaElementId);
                        ElementId elementId = entity.Get<ElementId>(f);

                        view.Pinned = bValue;
                        // Pinning also saves the current orientation and locks it, and unpinning
                        // unlocks, so pin and lock state change together.
                        if (bValue)
                            view.SaveOrientationAndLock();
                        else
                            view.Unlock();

                        // The camera is the first element from GetCameras whose owner view is this
                        // view; if there is none, only the view is changed.
                        var camera = cams.Where(c => c.OwnerViewId == view.Id).FirstOrDefault();
                        if (camera != null)
                            camera.Pinned = bValue;
                    }
                }


                t.Commit();
            }
        }

        /// <summary>
        /// For each of the five named parameters found on the element, a value of 0 is switched to
        /// 1 inside a sub-transaction, and every parameter found is returned whether or not it was
        /// changed. showFieldofView ends up holding the value read from the last parameter found,
        /// before any change. If all five were 0, it ends at 0 while all five are now 1. If none
        /// are found, it keeps its incoming value and the list is empty.
        /// </summary>
        public static List<Parameter> EnableShowFieldOfView(Document doc, Element AXISCameraElement, ref int showFieldofView)
        {
            Parameter parameter;
            List<Parameter> parameters = new List<Parameter>();
            string[] fpnames = new string[] {
                "AXIS Field of View (Horisontal)",
                "AXIS Field of View (Vertical)",
                "AXIS Field of View (Distance)",
                "AXIS Distance Guide (near)",
                "AXIS Distance Guide (far)"
            };
            foreach (string fpname in fpnames)
            {
                parameter = AXISCameraElement.LookupParameter(fpname);
                if (parameter != null)
                {
                    showFieldofView = parameter.AsInteger();

                    if (showFieldofView == 0)
                    {
                        using (SubTransaction s = new SubTransaction(doc))
                        {
                            s.Start();
                            if (!parameter.IsReadOnly)
                                parameter.Set(1);
                            s.Commit();
                            // Regenerating after each change makes later reads of the model
                            // reflect the new value; the sub-transaction needs an open outer
                            // transaction.
                            doc.Regenerate();
                        }
                    }

                    parameters.Add(parameter);
                }
            }

            return parameters;
        }

        /// <summary>
        /// Compares integer ids against every View3D element, templates included. A null id returns
        /// false without scanning.
        /// </summary>
        public static bool DoesViewExists(Document doc, Transaction trans, ElementId viewId)
        {

            if (viewId == null)
                return false;

            var viewCollector =
            new FilteredElementCollector(doc)
            .OfClass(typeof(View3D));

            foreach (View3D view3d in viewCollector)
            {
                if (view3d?.Id?.IntegerValue == viewId?.IntegerValue)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Name match is exact and case-sensitive, and covers 3D views only, templates included.
        /// </summary>
        public static bool DoesViewExists(Document doc, Transaction trans, string viewName)
        {
            var viewCollector =
            new FilteredElementCollector(doc)
            .OfClass(typeof(View3D));

            foreach (View3D view3d in viewCollector)
            {
                if (view3d.Name == viewName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// For each deleted camera id, finds the filled regions and direct shapes whose camera-id
        /// parameter text equals the id's integer value, then deletes each group. For example,
        /// camera id 4521 matches elements whose parameter string is "4521". Any exception stops
        /// the remaining ids from being processed and is not reported.
        /// </summary>
        public static void DeleteCollisionDomains(Document doc, List<ElementId> deletedCameras, Transaction trans)
        {
            try
            {
                foreach (var cameraId in deletedCameras)
                {
                    List<ElementId> filledRegions = doc.GetElements<FilledRegion>()
                        .Where(filledRegion => filledRegion.LookupParameter(AxisCamera.axisCameraIdString).AsString() == cameraId.IntegerValue.ToString()).Select(f => f.Id).ToList();

                    if (filledRegions.Count > 0)
                    {
                        // Only the first element of each group is unpinned before the whole group
                        // is passed to Delete.
                        var filledregion = doc.GetElement(filledRegions.First()) as FilledRegion;
                        if (filledregion.Pinned)
                            filledregion.Pinned = false;
                        doc.Delete(filledRegions);

                    }

                    List<ElementId> directShapes = doc.GetElements<DirectShape>()
                        .Where(directShape => directShape.LookupParameter(AxisCamera.axisCameraIdString).AsString() == cameraId.IntegerValue.ToString()).Select(f => f.Id).ToList();

                    if (directShapes.Count > 0)
                    {
                        var directShape = doc.GetElement(directShapes.First()) as DirectShape;
                        if (directShape.Pinned)
                            directShape.Pinned = false;
                        doc.Delete(directShapes);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Refreshes or creates one view per field of view for each valid camera that has at least
        /// one field of view. The return value is only the result of the last GenerateView call;
        /// earlier results are overwritten, and it stays false when no camera reaches that call.
        /// </summary>
        public static bool UpdateCameras(Document doc, List<Element> elements, Transaction trans, View activeplanview, bool createViewsifneeded = true)
        {
            bool updatedView = false;
            foreach (Element element in elements)
            {
                var ownerview = doc.GetElement(element.OwnerViewId);
                AxisCamera cam = new AxisCamera(element);
                if (!cam.Valid)
                    continue;
                if (cam.FOV.Count == 0)
                    continue;

                List<FilledRegion> filledRegions = doc.GetElements<FilledRegion>();
                List<ElementId> fregions = filledRegions.Where(filledRegion => filledRegion.LookupParameter(AxisCamera.axisCameraIdString).AsString() == cam.FamilyInstance.Id.IntegerValue.ToString()).Select(f => f.Id).ToList();

                Guid guid = new Guid(cameraViewGUID);
                var schema = GetOrCreateSchema(guid, doc);
                // A missing schema ends the whole call with false, and remaining cameras are not
                // processed.
                if (schema == null)
                    return false;

                // The index restarts at 1 for each camera and counts its fields of view, so a
                // camera with three fields of view passes 1, 2 and 3 to GetViewName.
                int i = 1;
                foreach (FieldOfView fov in cam.FOV)
                {
                    string cameraName = string.Empty;
                    Parameter cameraNameParameter = cam.FamilyInstance.GetCameraNameParameter();
                    if (cameraNameParameter != null)
                    {
                        cameraName = cameraNameParameter.AsString();
                    }
                    string fovid = string.Empty;
                    Parameter fovIdParameter = fov.FamilyInstance.GetIDFOVParameter();
                    if (fovIdParameter != null)
                    {
                        fovid = fovIdParameter.AsString();
                    }

                    // The existing view is looked up by the field-of-view id string. An empty id
                    // is passed on when the parameter is missing.
                    ElementId viewId = cam.GetAssociated3dView(doc, schema, fovid);
                    string viewName = GetViewName(cam, i, cameraName, fovid);
                    View3D lastView;
                    updatedView = GenerateView(cam, viewName, viewId, doc, fov, trans, activeplanview, schema, fovid, out lastView, createViewsifneeded);

                    // Runs after every field of view, including ones for which GenerateView
                    // returned false.
                    cam.DeleteCollisionDetectionUppdate();

                    i++;
                }

            }
            return updatedView;
        }
        /// <summary>
        /// Brings one perspective view in line with a field of view, creating the view when viewId
        /// names no view. lastView is set only when the view was configured, and stays null on
        /// every false return.
        /// </summary>
        public static bool GenerateView(AxisCamera cam, string viewName, ElementId viewId, Document doc, FieldOfView fov, Transaction trans, View activeplanview, Schema schema, string fovIDName, out View3D lastView, bool createViewsifneeded)
        {
            Entity entity = new Entity(schema);
            lastView = null;

            try
            {

                // When creation is off, only views that already exist are refreshed, and a missing
                // one returns false.
                if ((!createViewsifneeded && !DoesViewExists(doc, trans, viewId)))
                    return false;

                viewName = ValidateViewName(doc, trans, viewName, cam, schema, fovIDName);


            }
            catch (Exception ex)
            {
                // Naming or lookup errors are logged and turn into a false return before any view
                // is created or changed.
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error("Failed to prepare the camera view: " + ex.Message);
                return false;
            }

            View3D viewPerspective = null;

            bool reusingView = true;
            // Lazily filtered 3D view family types; the first is used as the type of any new
            // perspective view.
            var viewCollector =
                    new FilteredElementCollector(doc)
                    .OfClass(typeof(ViewFamilyType))
                    .Cast<ViewFamilyType>()
                    .Where(vsf => vsf.ViewFamily == ViewFamily.ThreeDimensional);
            ElementCategoryFilter elementCategoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_Views);
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // All non-type elements in the Views category, captured before any new view is
            // created. It serves both to find viewId and to check for name clashes.
            List<Element> views = collector.WhereElementIsNotElementType().WherePasses(elementCategoryFilter).ToElements().ToList();
            Element viewTmp = views.Where(view => view.Id == viewId).FirstOrDefault();
            reusingView = true;
            viewPerspective = viewTmp as View3D;
            // A null or unknown viewId, or an element that is not a View3D, leads to a new view.
            // First() throws if the document has no 3D view family type, and this is outside the
            // try.
            if (viewPerspective == null)
            {
                reusingView = false;
                viewPerspective = View3D.CreatePerspective(doc, viewCollector.First().Id);
            }

            Field fieldElementId = schema.GetField(cameraSchemaElementId);
            Field fieldElementContentType = schema.GetField(cameraSchemaFOVID);

            // The link entity is written only when both fields exist, and it replaces any entity
            // of this schema already on the view.
            if (fieldElementId != null && fieldElementContentType != null)
            {
                entity.Set<string>(fieldElementContentType, fovIDName);
                entity.Set<ElementId>(fieldElementId, cam.FamilyInstance.Id);
                viewPerspective.SetEntity(entity);
            }

            if (viewPerspective != null)
            {
                WorksetVisibility worksetVisibility = viewPerspective.GetWorksetVisibility(cam.FamilyInstance.WorksetId);
                // The camera's workset is forced visible so the camera element shows in its own
                // view.
                if (worksetVisibility != WorksetVisibility.Visible)
                {
                    viewPerspective.SetWorksetVisibility(cam.FamilyInstance.WorksetId, WorksetVisibility.Visible);
                }

                // Renaming happens for new views, or for reused views when the camera has
                // auto-update of the view name turned on.
                if (!reusingView || GetIfAutoUpdateViewName(cam))
                {
                    int suffixNumber = 0;
                    if (!IsValidViewName(viewName))
                        viewName = SanitizeViewName(viewName);
                    string uniqueName = viewName;
                    // A clash with a different view first appends the camera's element id. For
                    // example, "Cam1" on instance 12345 becomes "Cam1_12345".
                    if (Enumerable.FirstOrDefault(Enumerable.Where(views, (Element x) => x.Name == uniqueName && x.Id != viewPerspective.Id)) != null)
                    {
                        uniqueName = viewName + "_" + cam.FamilyInstance.Id.IntegerValue.ToString();
                    }
                    string sanitized;
                    // If that still clashes, tries viewName_1, viewName_2 and so on until no other
                    // view in the snapshot uses the name. Each try is built from viewName, not
                    // from the id-suffixed name.
                    while (Enumerable.FirstOrDefault(views, (Element x) => x.Name == uniqueName && x.Id != viewPerspective.Id) != null)
                    {
                        suffixNumber++;
                        uniqueName = string.Format("{0}_{1}", viewName, suffixNumber);
                    }
                    // Normally valid already, since viewName was sanitized and only an underscore
                    // and digits are added. If viewName was empty, sanitizing gives an empty
                    // string and the view keeps its current name.
                    if (!IsValidViewName(uniqueName))
                    {
                        sanitized = SanitizeViewName(uniqueName);
                        if (!string.IsNullOrEmpty(sanitized))
                        {
                            viewPerspective.Name = sanitized;
                        }
                    }
                    else
                    {
                        viewPerspective.Name = uniqueName;
                    }
                }

                // A locked view must be unlocked before its orientation can change; the lock is
                // saved again afterwards only if it was locked on entry.
                bool wasLocked = viewPerspective.IsLocked;
                if (viewPerspective.IsLocked)
                    viewPerspective.Unlock();
                viewPerspective.SetOrientation(fov.ViewOrientation3D);
                var fieldofviewHeight = fov.FOVHorisontalAngle != 0.0 ? (fov.FOVHorisontalAngle) : fov.Owner.MaxAngle;
                // The crop box is built from the field of view's width, height, distance, far
                // resolution guide distance and corridor format.
                viewPerspective.CropBox = CreateCropBox(viewPerspective, fov.Width, fov.Height, fov.Distance, fov.ResolutionGuideDistanceMax, fov.CorridorFormat);

                SetFarClip(viewPerspective, fov.DistanceToObject);
                if (wasLocked)
                    viewPerspective.SaveOrientationAndLock();

                lastView = viewPerspective;
            }

            return true;
        }

        /// <summary>
        /// Valid only when the name is non-empty and every character is a word character (letter,
        /// digit or underscore), a dot or a hyphen. For example, "Cam_1.a-b" passes and "Cam 1"
        /// fails on the space.
        /// </summary>
        public static bool IsValidViewName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            return !Regex.IsMatch(name, @"[^\w\.-]");
        }

        /// <summary>
        /// Removes every character outside that set; "Cam 1/A" becomes "Cam1A". The result may be
        /// empty.
        /// </summary>
        public static string SanitizeViewName(string name)
        {
            return Regex.Replace(name, @"[^\w\.-]", string.Empty);
        }


        /// <summary>
        /// Schema.Lookup searches schemas already known in the session, so the schema is built only
        /// once. When built, it has public read and write access and two fields: the camera's
        /// ElementId and the field-of-view id string. Any failure during creation returns null, and
        /// callers treat that as a reason to stop.
        /// </summary>
        public static Schema GetOrCreateSchema(Guid schemaGuid, Document doc)
        {
            Schema schema = Schema.Lookup(schemaGuid);

            if (schema == null)
            {
                try
                {
                    using (SubTransaction subTransaction = new SubTransaction(doc))
                    {
                        subTransaction.Start();

                        SchemaBuilder schemaBuilder = new SchemaBuilder(schemaGuid);

                        schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
                        schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);

                        schemaBuilder.SetSchemaName(cameraSchemaName);

                        FieldBuilder fieldBuilderElementId = schemaBuilder.AddSimpleField(cameraSchemaElementId, typeof(ElementId));
                        fieldBuilderElementId.SetDocumentation(cameraSchemaElementIdDocumentation);

                        FieldBuilder fieldBuilderContentType = schemaBuilder.AddSimpleField(cameraSchemaFOVID, typeof(string));
                        fieldBuilderContentType.SetDocumentation(cameraSchemaFOVIDDocumentation);

                        schema = schemaBuilder.Finish();
                        subTransaction.Commit();
                    }

                }
                catch
                {

                    return null;
                }

            }

            return schema;
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins. A null or empty model, or one
        /// matching nothing, counts as a camera. The main unit and sensor unit checks come last,
        /// need the family symbol, and share a model prefix.
        /// </summary>
        public static UnitType GetUnitTypeFromModel(string model, Autodesk.Revit.DB.FamilySymbol symbol)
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

        #region Typecheck
        /// <summary>
        /// Needs a case-insensitive prefix match on the model and a PartType parameter on the
        /// symbol whose text contains "elementcontainer", ignoring case. A null symbol or model, or
        /// a missing PartType, returns false.
        /// </summary>
        internal static bool IsMainUnitModel(string model, FamilySymbol symbol)
        {
            if (symbol == null) return false;
            Parameter parameter = symbol.get_Parameter(BuiltInParameter.ALL_MODEL_FAMILY_NAME);
            string[] modelPrefixes = new string[] { "AXIS F" };
            foreach (string prefix in modelPrefixes)
            {
                if (!(model?.ToLower().StartsWith(prefix.ToLower()) ?? false))
                {
                    continue;
                }
                Parameter partTypeParameter = symbol.LookupParameter("PartType");
                if ((partTypeParameter == null) || !(partTypeParameter.AsString() ?? string.Empty).ToLower().Contains("elementcontainer"))
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same prefix test as the main unit check, but PartType must contain "elementsensorunit".
        /// Because the main unit check runs first, a PartType containing both strings counts as a
        /// main unit.
        /// </summary>
        internal static bool IsSensorUnitModel(string model, FamilySymbol symbol)
        {
            if (symbol == null) return false;
            Parameter parameter = symbol.get_Parameter(BuiltInParameter.ALL_MODEL_FAMILY_NAME);
            string[] modelPrefixes = new string[] { "AXIS F" };
            foreach (string prefix in modelPrefixes)
            {
                if (!(model?.ToLower().StartsWith(prefix.ToLower()) ?? false))
                {
                    continue;
                }
                Parameter partTypeParameter = symbol.LookupParameter("PartType");
                if ((partTypeParameter == null) || !(partTypeParameter.AsString() ?? string.Empty).ToLower().Contains("elementsensorunit"))
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each of these checks lowercases both the model and the prefix and tests StartsWith. A
        /// null model makes the null-conditional yield null, which ?? turns into false.
        /// </summary>
        internal static bool IsSpeakerModel(string model)
        {
            string[] modelPrefixes = new string[] { "Audio Speaker" };
            foreach (string prefix in modelPrefixes)
            {
                if (!(model?.ToLower().StartsWith(prefix.ToLower()) ?? false))
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches one prefix, case-insensitively.
        /// </summary>
        internal static bool IsRadarDetectorModel(string model)
        {
            string[] modelPrefixes = new string[] { "AXIS D2110-VE Radar" };
            foreach (string prefix in modelPrefixes)
            {
                if (!(model?.ToLower().StartsWith(prefix.ToLower()) ?? false))
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches one prefix, case-insensitively.
        /// </summary>
        internal static bool IsAlerterModel(string model)
        {
            string[] modelPrefixes = new string[] { "AXIS W101" };
            foreach (string prefix in modelPrefixes)
            {
                if (!(model?.ToLower().StartsWith(prefix.ToLower()) ?? false))
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches one prefix, case-insensitively.
        /// </summary>
        internal static bool IsPeopleCounterModel(string model)
        {
            string[] modelPrefixes = new string[] { "AXIS P82-S" };
            foreach (string prefix in modelPrefixes)
            {
                if (!(model?.ToLower().StartsWith(prefix.ToLower()) ?? false))
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// True if the model starts with any of the six listed prefixes, ignoring case.
        /// </summary>
        internal static bool IsVideoEncoderModel(string model)
        {
            string[] modelPrefixes = new string[] { "AXIS C8171", "AXIS C8177", "AXIS C8201", "AXIS Audio Manager Pro", "AXIS M7104", "AXIS M7116" };
            foreach (string prefix in modelPrefixes)
            {
                if (!(model?.ToLower().StartsWith(prefix.ToLower()) ?? false))
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// True for either of the two listed prefixes, ignoring case.
        /// </summary>
        internal static bool IsVideoDecoderModel(string model)
        {
            string[] modelPrefixes = new string[] { "AXIS D1110", "AXIS D6210" };
            foreach (string prefix in modelPrefixes)
            {
                if (!(model?.ToLower().StartsWith(prefix.ToLower()) ?? false))
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches one prefix, case-insensitively.
        /// </summary>
        internal static bool IsDoorControllerModel(string model)
        {
            string[] modelPrefixes = new string[] { "AXIS A9188" };
            foreach (string prefix in modelPrefixes)
            {
                if (!(model?.ToLower().StartsWith(prefix.ToLower()) ?? false))
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches one prefix, case-insensitively. This is the last model check before the
        /// symbol-based unit checks.
        /// </summary>
        internal static bool IsNetworkIORelayModel(string model)
        {
            string[] modelPrefixes = new string[] { "AXIS A9210" };
            foreach (string prefix in modelPrefixes)
            {
                if (!(model?.ToLower().StartsWith(prefix.ToLower()) ?? false))
                {
                    continue;
                }
                return true;
            }
            return false;
        }
        #endregion
    }
}
