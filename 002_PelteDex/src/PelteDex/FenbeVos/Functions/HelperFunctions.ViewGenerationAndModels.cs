/*
 * Builds and maintains perspective 3D views for camera family instances, and classifies device
 * models into unit types. UpdateCameras walks each camera's fields of view and hands each one to
 * GenerateView, which reuses or creates a View3D and gives it a unique, legal name. GenerateView
 * then tags the view with an extensible-storage entity holding the camera's element id and the FOV
 * ID, and sets its orientation, crop box and far clip from the FOV. GetOrCreateSchema supplies
 * that schema and opens a SubTransaction, so callers must already hold an open Transaction.
 * SetCameraViewPin relies on those tagged entities to pin and lock only camera-generated views.
 */
namespace PelteDex.FenbeVos.Functions
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.ExtensibleStorage;
    using PelteDex.FenbeVos.Commands;
    using PelteDex.Classes.RevitExtensions;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;

    public static partial class HelperFunctions
    {
        /// <summary>
        /// Sets the camera view pin.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="transactionName">Name of the transaction.</param>
        /// <param name="bValue">if set to <c>true</c> [b value].</param>
        public static void SetCameraViewPin(Document doc, string transactionName, bool bValue)
        {
            // Both lists are gathered before the transaction starts. Cameras are matched to views
            // later by name alone.
            List<View3D> viewSections = Get3DViews(doc);
            List<Element> cameras = GetCameras(doc);

            using (var tr = new Transaction(doc))
            {
                tr.SetName(transactionName);
                tr.Start();

                // GetOrCreateSchema opens a SubTransaction, so it must run after tr.Start(). A
                // null schema exits before Commit, and the Transaction is disposed uncommitted.
                var viewGuid = new Guid(cameraViewGUID);
                Schema schema = GetOrCreateSchema(viewGuid, doc);
                if (schema == null)
                {
                    return;
                }

                foreach (var viewSection in viewSections)
                {
                    if (viewSection.IsTemplate)
                    {
                        continue;
                    }

                    if (schema != null)
                    {
                        var entity = viewSection.GetEntity(schema);

                        // A view that carries no entity of this schema returns an entity whose
                        // Schema is null. Skipping those keeps hand-made 3D views from being
                        // pinned or locked.
                        if (entity.Schema == null)
                        {
                            continue;
                        }

                        var field = schema.GetField(cameraSchemaElementId);
                        entity.Get<ElementId>(field);

                        viewSection.Pinned = bValue;
                        // Pinning also saves and locks the orientation, and unpinning unlocks it.
                        // View and lock state therefore always move together.
                        if (bValue)
                        {
                            viewSection.SaveOrientationAndLock();
                        }
                        else
                        {
                            viewSection.Unlock();
                        }

                        // The camera is found by exact name equality with the view. A renamed
                        // view, for example one that got a "_1" suffix in GenerateView, finds no
                        // camera, and only the view changes.
                        var camera = cameras.Where(p => p.Name == viewSection.Name).FirstOrDefault();
                        if (camera != null)
                        {
                            camera.Pinned = bValue;
                        }
                    }
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Get if the field of view of a camera should be shown.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="FenbeVoElement">The camera element.</param>
        /// <param name="showFieldofView">Codes if the field of view should be shown, the value will be returned.</param>
        /// <returns>All Parameters containing the show field of view value.</returns>
        public static List<Parameter> EnableShowFieldOfView(Document doc, Element FenbeVoElement, ref int showFieldofView)
        {
            Parameter showFOVParameter;
            var parametersSucceedted = new List<Parameter>();

            var parameters = new[] { GlobalStrings.CAMERA_PARAMETER_SHOW_FOV_SETTINGS,
                                                         GlobalStrings.CAMERA_PARAMETER_FADE_END_DISTANCE,
                                                         GlobalStrings.CAMERA_PARAMETER_SHOW_CAMERA_VIEW,
                                                         GlobalStrings.CAMERA_PARAMETER_SHOW_SENSOR_STRIKES,
                                                         GlobalStrings.CAMERA_PARAMETER_SHOW_RECORDING_PERSONS,
            };

            // Each of the five display parameters is handled on its own. Missing ones are skipped
            // and left out of the returned list.
            foreach (var parameterName in parameters)
            {
                showFOVParameter = FenbeVoElement.LookupParameter(parameterName);
                if (showFOVParameter != null)
                {
                    // The value is read before any change, so after the loop the ref argument
                    // holds the original value of the last parameter found. If no parameter
                    // exists, the caller's value is unchanged.
                    showFieldofView = showFOVParameter.AsInteger();
                    if (showFieldofView == 0)
                    {
                        // SubTransaction requires an enclosing open Transaction. Regenerate runs
                        // after each switch so later reads see the new value.
                        using (var t = new SubTransaction(doc))
                        {
                            t.Start();
                            if (!showFOVParameter.IsReadOnly)
                            {
                                showFOVParameter.Set(1);
                            }
                            t.Commit();

                            doc.Regenerate();
                        }
                    }
                    // Parameters are added whether or not they were switched, including read-only
                    // ones left at 0.
                    parametersSucceedted.Add(showFOVParameter);
                }
            }
            return parametersSucceedted;
        }

        public static bool DoesViewExists(Document doc, Transaction trans, ElementId viewId)
        {
            if (viewId == null)
                return false;

            var collector = new FilteredElementCollector(doc).OfClass(typeof(View3D));

            foreach (View3D v in collector)
            {
                // Ids are compared by their numeric Value rather than by reference.
                if (v?.Id?.Value == viewId?.Value)
                    return true;
            }

            return false;
        }

        public static bool DoesViewExists(Document doc, Transaction trans, string viewName)
        {
            var collector = new FilteredElementCollector(doc).OfClass(typeof(View3D));

            foreach (View3D v in collector)
            {
                // The match is exact and case-sensitive, and it looks only at 3D views.
                if (v.Name == viewName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes the collision domains.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="deletedCameras">The deleted cameras.</param>
        /// <param name="trans">The transaction.</param>
        public static void DeleteCollisionDomains(Document doc, List<ElementId> deletedCameras, Transaction trans)
        {
            try
            {
                // A single try surrounds the whole loop, so any exception ends work for every
                // remaining camera without notice. One example is an element whose "FenbeVoId"
                // lookup returns null.
                foreach (var cam in deletedCameras)
                {
                    // Filled regions belong to a camera when their FenbeVoId parameter holds that
                    // camera's element id.
                    List<ElementId> lst = doc.GetElements<FilledRegion>()
                             .Where(p => ((FilledRegion)p).LookupParameter("FenbeVoId").AsElementId().Value == cam.Value).Select(p => p.Id).ToList();

                    // Only the first matching region is unpinned before the whole list is deleted.
                    if (lst.Count > 0)
                    {
                        FilledRegion region = doc.GetElement(lst.First()) as FilledRegion;
                        if (region.Pinned)
                            region.Pinned = false;

                        doc.Delete(lst);
                    }

                    List<ElementId> lst1 = doc.GetElements<DirectShape>().Where(p => p.LookupParameter("FenbeVoId").AsElementId().Value == cam.Value)
                        .Select(p => p.Id).ToList();

                    // DirectShapes tagged with the same camera id are removed in the same way as
                    // the filled regions.
                    if (lst1.Count > 0)
                    {
                        DirectShape shape = doc.GetElement(lst1.First()) as DirectShape;
                        if (shape.Pinned)
                            shape.Pinned = false;

                        doc.Delete(lst1);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Updates the cameras.
        /// </summary>
        public static bool UpdateCameras(Document doc, List<Element> elements, Transaction trans, View activeplanview, bool createViewsifneeded = true)
        {
            View3D lastView = null;
            bool anyCameraGenerated = false;

            // Views
            foreach (Element e in elements)
            {
                Element owner = doc.GetElement(e.OwnerViewId);

                FenbeVo cam = new FenbeVo(e);
                // Elements that do not form a valid FenbeVo, or that have no fields of view,
                // produce no views.
                if (!cam.Valid)
                    continue;

                if (cam.FOV.Count == 0)
                    continue;

                var regions = doc.GetElements<FilledRegion>()
                         .Where(p => ((FilledRegion)p).LookupParameter("FenbeVoId").AsElementId().Value == cam.FamilyInstance.Id.Value)
                         .Select(p => p.Id).ToList();

                var viewGuid = new Guid(cameraViewGUID);
                // The schema is looked up once per camera. If it cannot be created, the method
                // returns false at once, even if earlier cameras already produced views.
                Schema schema = GetOrCreateSchema(viewGuid, doc);
                if (schema == null)
                {
                    return false;
                }

                // The index is 1-based and counts the FOVs of this camera only. GetViewName
                // receives it so that several FOVs of one camera get different names.
                int fovIndex = 1;
                foreach(var fov in cam.FOV)
                {
                    string viewName = string.Empty;

                    var nameParameter = cam.FamilyInstance.GetCameraNameParameter();
                    if (nameParameter != null)
                    {
                        viewName = nameParameter.AsString();
                    }

                    string fovIDName = string.Empty;
                    var fovIDNameParameter = fov.FamilyInstance.GetIDFOVParameter();
                    if (fovIDNameParameter != null)
                    {
                        fovIDName = fovIDNameParameter.AsString();
                    }

                    // The existing view is found through the camera's stored entity for this FOV
                    // ID. It may be null, and GenerateView then creates a new view.
                    ElementId associated3dView = cam.GetAssociated3dView(doc, schema, fovIDName);

                    string correctViewName = GetViewName(cam, fovIndex, viewName, fovIDName);

                    // Each call overwrites the flag, so the return value reflects only the last
                    // FOV processed. The lastView output is not used here.
                    anyCameraGenerated = GenerateView(cam, correctViewName, associated3dView, doc, fov, trans, activeplanview, schema, fovIDName, out lastView, createViewsifneeded);

                    // This runs after every FOV, not once per camera.
                    cam.DeleteCollisionDetectionUppdate();
                    fovIndex++;
                }
            }

            return anyCameraGenerated;
        }

        public static bool GenerateView(FenbeVo cam, string viewName, ElementId viewId, Document doc, FieldOfView fov, 
            Transaction trans, View activeplanview, Schema schema, string fovIDName, out View3D lastView, bool createViewsifneeded)
        {
            lastView = null;
            try
            {
                // When createViewsifneeded is false, work continues only if the stored view id
                // still names an existing 3D view.
                bool generateNewView = createViewsifneeded || DoesViewExists(doc, trans, viewId);
                if (!generateNewView)
                    return false;

                // The validated name replaces the caller's name for all of the naming steps below.
                string validViewName = ValidateViewName(doc, trans, viewName, cam, schema, fovIDName);
                viewName = validViewName;
            }
            catch (Exception ex)
            {

                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error($"Error deleting columns and floors: {ex.Message}");
                return false;
            }

            View3D v = null;

            // This selects ViewFamilyTypes of the 3D family. The first one is used as the type
            // when a perspective view has to be created.
            var families = new FilteredElementCollector(doc)
                  .OfClass(typeof(ViewFamilyType))
                  .Cast<Element>()
                  .Select(elem => new { Element = elem, FamilyType = elem as ViewFamilyType })
                  .Where(item => item.FamilyType.ViewFamily == ViewFamily.ThreeDimensional)
                  .Select(item => item.FamilyType);

            var collector = new FilteredElementCollector(doc);
            var viewsFilter = new ElementCategoryFilter(BuiltInCategory.OST_Views);
            // This snapshot of views is taken before any creation. Later conflict checks skip v by
            // id, so the view never collides with its own name.
            List<Element> listV = collector.WhereElementIsNotElementType().WherePasses(viewsFilter).ToElements().ToList();
            Element e = listV.FirstOrDefault(a => a.Id == viewId);

            bool processView = true;
            v = e as View3D;

            // A null id, a missing view or a non-3D view leads to a new perspective view.
            // processView=false then forces the naming step.
            if (v == null)
            {
                processView = false;
                v = View3D.CreatePerspective(doc, families.First().Id); // Create View3D
            }

            var viewUniqueIdField = schema.GetField(cameraSchemaElementId);
            var fovIDField = schema.GetField(cameraSchemaFOVID);
            if (viewUniqueIdField != null && fovIDField != null)
            {
                // A fresh entity replaces any previous one on the view. It records the camera id
                // and the FOV ID, which SetCameraViewPin and the associated-view lookup read
                // later.
                var entity = new Entity(schema);
                entity.Set(fovIDField, fovIDName); // set the data
                entity.Set(viewUniqueIdField, cam.FamilyInstance.Id); // set the data

                v.SetEntity(entity);
            }

            if (v != null)
            {
                Autodesk.Revit.DB.WorksetVisibility Workset = v.GetWorksetVisibility(cam.FamilyInstance.WorksetId);
                // This makes the camera's workset visible in its view.
                if (Workset != WorksetVisibility.Visible)
                    v.SetWorksetVisibility(cam.FamilyInstance.WorksetId, WorksetVisibility.Visible);

                // Existing views are renamed only when the camera asks for automatic name updates.
                if (!processView || GetIfAutoUpdateViewName(cam))
                {
                    long Key = 0;
                    if (!IsValidViewName(viewName))
                        viewName = SanitizeViewName(viewName);
                    string sKey = viewName;

                    if (listV
                        .Where(a => a.Name == sKey && a.Id != v.Id)
                        .FirstOrDefault() != null)
                    {
                        // The first conflict appends the camera id, for example "Lobby" becomes
                        // "Lobby_12345". Further conflicts restart from the base name, giving
                        // "Lobby_1", "Lobby_2" and so on until no other view uses the name.
                        sKey = sKey + "_" + cam.FamilyInstance.Id.Value;
                    }

                    while (listV.Where(a => a.Name == sKey && a.Id != v.Id).FirstOrDefault() != null)
                    {
                        Key++;
                        sKey = $"{viewName}_{Key}";
                    }

                    // A base name that sanitizes to empty gives sKey "", which fails validation.
                    // The sanitized result is then empty as well, so the view keeps the name it
                    // already had.
                    if (!IsValidViewName(sKey))
                    {
                        string sanitizedString = SanitizeViewName(sKey);
                        if (!string.IsNullOrEmpty(sanitizedString))
                        {
                            v.Name = sanitizedString;
                        }
                    }
                    else
                    {
                        v.Name = sKey;
                    }
                }

                bool isLocked = false;

                try
                {
                    // A locked view does not accept a new orientation, so the view is unlocked
                    // here. Its original lock state is restored after the update.
                    isLocked = v.IsLocked;
                    if (v.IsLocked)
                        v.Unlock();
                }
                catch (Exception ex)
                {
                }

                try
                {
                    v.SetOrientation(fov.ViewOrientation3D);
                    // The crop box size comes from the FOV width, height and distances. The far
                    // clip is set from the distance to the object.
                    v.CropBox = CreateCropBox(v, fov.Width, fov.Height, fov.Distance, fov.ResolutionGuideDistanceMax, fov.CorridorFormat);

                    SetFarClip(v, fov.DistanceToObject);

                    if (isLocked)
                        v.SaveOrientationAndLock();

                    // lastView is set only after every step succeeded. Failures are swallowed, and
                    // the method still returns true.
                    lastView = v;
                }
                catch (Exception ex)
                {
                }
            }

            return true;
        }

        public static bool IsValidViewName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            // A name is rejected if it is null or empty, or if it contains any of \ : { } [ ] | ;
            // < > ? ` ~ or ".
            return !Regex.IsMatch(name, @"[\\:{}\[\]|;<>?`~""]+");
        }

        // Method to sanitize a string by removing invalid characters
        public static string SanitizeViewName(string name)
        {
            // Every run of those same characters is removed, so "A:B[1]" becomes "AB1". The result
            // can be empty.
            string sanitizedString = Regex.Replace(name, @"[\\:{}\[\]|;<>?`~""]+", string.Empty);
            return sanitizedString;
        }

        public static Schema GetOrCreateSchema(Guid schemaGuid, Document doc)
        {
            // Lookup finds schemas already registered in the session, which avoids building the
            // same GUID twice.
            Schema schema = Schema.Lookup(schemaGuid);

            if (schema == null)
            {
                try
                {
                    // Creation happens inside a SubTransaction, which needs an open Transaction
                    // from the caller. Any failure, including a missing outer transaction, returns
                    // null.
                    using (var trans = new SubTransaction(doc))
                    {
                        trans.Start();
                        SchemaBuilder schemaBuilder = new SchemaBuilder(schemaGuid);

                        // set read/write access
                        schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
                        schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);

                        // Create a field 
                        schemaBuilder.SetSchemaName(cameraSchemaName);
                        // The schema has two fields: the camera's ElementId and the FOV ID string.
                        // GenerateView writes both fields, and SetCameraViewPin reads the element
                        // id.
                        var field1 = schemaBuilder.AddSimpleField(cameraSchemaElementId, typeof(ElementId)); // add field
                        field1.SetDocumentation(cameraSchemaElementIdDocumentation);
                        var field2 = schemaBuilder.AddSimpleField(cameraSchemaFOVID, typeof(string)); // add field
                        field2.SetDocumentation(cameraSchemaFOVIDDocumentation);

                        schema = schemaBuilder.Finish();
                        trans.Commit();
                    }
                }
                catch
                {
                    return null;
                }

            }

            return schema;
        }

        public static UnitType GetUnitTypeFromModel(string model, FamilySymbol symbol)
        {
            // A null or empty model defaults to Camera, as does a model that matches no test.
            if (string.IsNullOrEmpty(model))
                return UnitType.Camera;

            // The tests run in order and the first match wins, so earlier prefix tests take
            // priority. MainUnit and SensorUnit are tested last because they also need the family
            // symbol.
            if (IsSpeakerModel(model))
            {
                return UnitType.Speaker;
            }
            else if (IsRadarDetectorModel(model))
            {
                return UnitType.RadarDetector;
            }
            else if (StartsWithFirstPrefix(model))
            {
                return UnitType.Alerter;
            }
            else if (StartsWithSecondPrefix(model))
            {
                return UnitType.PeopleCounter;
            }
            else if (StartsWithAnyOfSixPrefixes(model))
            {
                return UnitType.VideoEncodeer;
            }
            else if (StartsWithAnyOfTwoPrefixes(model))
            {
                return UnitType.VideoDecoder;
            }
            else if (StartsWithThirdPrefix(model))
            {
                return UnitType.DoorController;
            }
            else if (StartsWithFourthPrefix(model))
            {
                return UnitType.NetworkIORelay;
            }
            else if (IsMainUnitModel(model, symbol))
            {
                return UnitType.MainUnit;
            }
            else if (IsSensorUnitModel(model, symbol))
            {
                return UnitType.SensorUnit;
            }
            else
            {
                return UnitType.Camera;
            }
        }

        internal static bool IsMainUnitModel(string model, FamilySymbol symbol)
        {
            // Without a symbol, the type parameter cannot be read, so the model never counts as a
            // main unit.
            if (symbol == null)
                return false;

            var prefixes = new[] { StringTable.bwk(-1962638038) };
            foreach (var prefix in prefixes)
            {
                // The prefix test ignores case, and a null model yields false through the ??
                // operator.
                if (model?.ToLower().StartsWith(prefix.ToLower()) ?? false)
                {
                    Parameter parameter = symbol.LookupParameter(StringTable.bwk(-1962645762));
                    if (parameter != null)
                    {
                        // The lower-cased parameter value is tested for a substring.
                        // IsSensorUnitModel uses the same prefix and parameter with a different
                        // substring, and since MainUnit is tested first it wins when both match.
                        if (parameter.AsString()?.ToLower().Contains(StringTable.bwk(-1962638043)) ?? false)
                            return true;
                    }
                }
            }

            return false;
        }

        internal static bool IsSensorUnitModel(string model, FamilySymbol symbol)
        {
            // This mirrors IsMainUnitModel and differs only in the substring sought in the symbol
            // parameter.
            if (symbol == null)
                return false;

            var prefixes = new[] { StringTable.bwk(-1962638038) };
            foreach (var prefix in prefixes)
            {
                if (model?.ToLower().StartsWith(prefix.ToLower()) ?? false)
                {
                    Parameter parameter = symbol.LookupParameter(StringTable.bwk(-1962645762));
                    if (parameter != null)
                    {
                        if (parameter.AsString()?.ToLower().Contains(StringTable.bwk(-1962638030)) ?? false)
                            return true;
                    }
                }
            }

            return false;
        }

        internal static bool IsSpeakerModel(string model)
        {
            // Each prefix is tested case-insensitively against the start of the model, and a null
            // model gives false.
            var prefixes = new[] { StringTable.bwk(-1962638067) };
            foreach (var prefix in prefixes)
            {
                if (model?.ToLower().StartsWith(prefix.ToLower()) ?? false)
                    return true;
            }

            return false;
        }

        internal static bool IsRadarDetectorModel(string model)
        {
            // This follows the same prefix test as IsSpeakerModel, with a different table entry.
            var prefixes = new[] { StringTable.bwk(-1962638056) };
            foreach (var prefix in prefixes)
            {
                if (model?.ToLower().StartsWith(prefix.ToLower()) ?? false)
                    return true;
            }

            return false;
        }
    }
}
