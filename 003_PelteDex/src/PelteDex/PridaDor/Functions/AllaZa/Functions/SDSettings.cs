/*
 * Moves security-device data both ways between a Revit model and a JSON settings document, and
 * keeps that document in extensible storage. GenerateSiteDesignerSettings reads the matching
 * device instances and merges them with the stored document. It also exports one cropped
 * floor-plan image per level from temporary views, maps each device to a latitude/longitude offset
 * from a fixed origin, and stores the result. UpdateModelAccordingToSiteDesignerSettings goes the
 * other way: it matches settings items to instances by stored link id or unique id, then adjusts
 * types, placeholder accessories, position, height, rotation and field-of-view parameters. Two
 * schemas hold the state: one string field on ProjectInformation for the whole document, and one
 * per device for its link id.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.Classes;
using PelteDex.Classes.RevitExtensions;
using CalviRix.Class;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using static PelteDex.Constants;
using Newtonsoft.Json;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using CurveLoop = Autodesk.Revit.DB.CurveLoop;
using Class = PelteDex.PridaDor.Functions.AllaZa.Classes;
using Size = System.Drawing.Size;
using ProductNew = TelnoBex.Classes.ProductNew;
using Files = TelnoBex.Classes.Files;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions
{
    internal class SDSettings
    {
        /// <summary>
        /// Identifies the schema that holds the whole settings document as one JSON string on
        /// ProjectInformation; Schema.Lookup finds previously stored data only while this value
        /// stays the same.
        /// </summary>
        private const string revitSchemaGuid = "F38B77E7-1A27-445E-B362-C9076B32036F";
        /// <summary>
        /// Identifies the per-element schema whose single string field carries a device's
        /// CameraItemInfo JSON, which is read back to match elements to settings items.
        /// </summary>
        private const string revitCameraSchemaGuid = "342BAFC8-C65A-46E4-8CF4-3B199C8D8D1E";

        // Reference latitude and longitude coordinates (origin)
        private const double latOrigin = 55.7165994102311764; // Latitude in degrees (temp)
        /// <summary>
        /// Both origin values are where the lower-left corner of the wall extent lands on export,
        /// and import measures offsets from them again, so export and import must use the same pair
        /// or devices shift on import.
        /// </summary>
        private const double lonOrigin = 13.2162598318493516; // Longitude in degrees (temp)
        /// <summary>
        /// Used as a sphere radius by every conversion below: one metre of north-south offset is
        /// 1/6378137 rad, about 0.00000898 degrees.
        /// </summary>
        private const double EarthRadius = 6378137.0; // Earth's radius in meters

        /// <summary>
        /// Builds the full settings document from the model and stores it before returning. Device
        /// items are collected first and then merged with the stored document. When exterior walls
        /// exist, one floor-plan map per level is then added, with an image and installation
        /// points. Temporary plan views are created and deleted in separate transactions, and image
        /// export opens its own, so this must be called with no transaction open. Without exterior
        /// walls the returned document has items but no maps and no insertion point.
        /// </summary>
        public static SiteDesignerSettings GenerateSiteDesignerSettings(UIDocument uIDocument)
        {

            List<BuiltInCategory> builtInCategories = new List<BuiltInCategory>();
            builtInCategories.Add(BuiltInCategory.OST_SecurityDevices);
            builtInCategories.Add(BuiltInCategory.OST_ElectricalEquipment);
            // Nested components, whose SuperComponent is set, are dropped, leaving only top-level
            // instances from the two categories that pass IsZenneRia.
            List<Element> pridaDor = uIDocument.Document.GetElements(builtInCategories, true)
                .Where(x => AxisCamera.IsZenneRia(x as FamilyInstance))
                .Where(y => (y as FamilyInstance).SuperComponent == null)
                .ToList();

            SiteDesignerSettings sett = new SiteDesignerSettings();

            // Fixed header values written on every export, whatever the loaded document carried.
            sett.FileVersion = "1.12";
            sett.FileType = "projectSettings";

            // Fill in settings for site

            sett.Settings = new Class.SiteDesignerSettings.Settings();

            // settings is the same object as sett.Settings, so everything added through it ends up
            // in the returned document.
            Class.SiteDesignerSettings.Settings settings = sett.Settings;

            // Preserved data from loaded project setup data
            SiteDesignerSettings loadedSiteDesignerSetup = RetrieveSiteDesignerSettings(uIDocument);
            // The stored document is read once and used three ways: its view template id and ids
            // are carried over, its items are matched to elements by linkedId, and its unmatched
            // items are merged back at the end. A null result, when nothing is stored or it cannot
            // be read, means every id is created fresh.
            if (loadedSiteDesignerSetup?.AecSettings?.ViewTemplateId != null)
            {
                sett.AecSettings.ViewTemplateId = loadedSiteDesignerSetup.AecSettings.ViewTemplateId;
            }

            // Ids stay stable across exports: a stored linkedId is reused, otherwise a new random
            // GUID with the axisRevitLink: prefix is created, so later exports of the same project
            // keep the first export's link.
            if (string.IsNullOrEmpty(loadedSiteDesignerSetup?.Settings?.linkedId))
            {
                settings.linkedId = "axisRevitLink:" + Guid.NewGuid().ToString();
            }
            else
            {
                settings.linkedId = loadedSiteDesignerSetup.Settings.linkedId;
            }

            // The fallback project id is built from the ProjectInformation unique id, so a model
            // without stored settings still gets the same id on every export.
            if (string.IsNullOrEmpty(loadedSiteDesignerSetup?.Settings?.id))
            {
                settings.id = "project:" + uIDocument.Document.ProjectInformation.UniqueId.ToString();
            }
            else
            {
                settings.id = loadedSiteDesignerSetup.Settings.id;
            }
            settings.name = uIDocument.Document.ProjectInformation.Name;
            // An empty project name is replaced by the document title so the exported name is not
            // blank.
            if (string.IsNullOrEmpty(settings.name)) settings.name = uIDocument.Document.Title;
            settings.notes = "Exported from Contoso plugin for Autodesk® Revit®";
            settings.exportDate = DateTime.Now;

            // accessCont collects card readers and sensor units for a second pass. CameraItems
            // maps each exported element id to its settings item for the map pass.
            // AllPhysicalaccessController holds every wrapped device with a nonzero PIAID, not
            // only controllers, and is searched again for each map.
            List<AxisCamera> accessCont = new List<AxisCamera>();

            Dictionary<ElementId, object> CameraItems = new Dictionary<ElementId, object>();
            List<AxisCamera> AllPhysicalaccessController = new List<AxisCamera>();

            foreach (Element axisCameraElement in pridaDor)
            {

                AxisCamera axCam = new AxisCamera(axisCameraElement);
                // An instance whose PIAID is 0 gets no item, no installation point and no stored
                // link.
                if (axCam.PIAID == 0) continue;

                AllPhysicalaccessController.Add(axCam);
                string name = SiteDesignerSettings.GetCameraName(axCam);
                UnitType unitType = axCam.UnitType;
                // First guess for an existing item: one whose linkedId equals the default link
                // built from this element's UniqueId, the form new items are created with below.
                SettingsItem settingsCamera = loadedSiteDesignerSetup?.Settings?.items?.All?.Where(x =>
                    x.linkedId == "axisRevitLink:" + axisCameraElement.UniqueId.ToString()).FirstOrDefault();

                // Check if there is an existing camera that links to this revit ElementID
                var info = GetCameraCameraItemInfo(uIDocument, axisCameraElement.Id);
                // A link id stored on the element overrides the default guess when the loaded
                // document has an item with that id; otherwise the default guess, or a new item,
                // stands.
                if (info != null)
                {
                    var settings1 = loadedSiteDesignerSetup?.Settings?.items?.All?.Where(x =>
                                                x.linkedId == info.SiteDesignerLinkId).FirstOrDefault();
                    if (settings1 != null) settingsCamera = settings1;
                }

                // New items put the element UniqueId into both id and linkedId, which is the form
                // the first guess above and the merge step below look for.
                if (settingsCamera == null)
                {
                    settingsCamera = new SettingsItem
                    {
                        id = "item:" + axisCameraElement.UniqueId.ToString(),
                        linkedId = "axisRevitLink:" + axisCameraElement.UniqueId.ToString(),
                        piaId = axCam.PIAID,
                        name = name,
                        quantity = 1,
                        accessories = SiteDesignerSettings.CollectAccessories(axCam, axisCameraElement)
                    };
                }
                else
                {
                    // A reused item keeps its id, linkedId and other stored fields, but piaId,
                    // name, quantity and accessories are refreshed from the model so the model's
                    // values win.
                    settingsCamera.piaId = axCam.PIAID;
                    settingsCamera.name = name;
                    settingsCamera.quantity = 1;
                    settingsCamera.accessories = SiteDesignerSettings.CollectAccessories(axCam, axisCameraElement);
                }

                // Placement info is added only for a nonzero PlacementPIA; otherwise any placement
                // data a reused item already carried is left as it was.
                if (axCam.PlacementPIA != 0)
                {
                    SiteDesignerSettings.AddPlacementInfo(axCam, settingsCamera);
                }

                // The instance Comments parameter becomes the item notes only when it holds text,
                // so an empty comment never clears notes kept from the stored document.
                Parameter PIAID = axisCameraElement.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                if (PIAID != null && !string.IsNullOrEmpty(PIAID.AsString()))
                {
                    settingsCamera.notes = PIAID.AsString();
                }

                // Every exported element is registered in CameraItems before the type switch, card
                // readers and sensor units included, so the map pass can look up its item by
                // element id.
                CameraItems.Add(axisCameraElement.Id, settingsCamera);
                // The unit type selects the list the item goes into. Door controllers, network I/O
                // relays and network readers all become physical access controllers. A unit type
                // with no case here gets no list entry but stays in CameraItems.
                switch (unitType)
                {
                    case UnitType.Camera:
                        Class.SiteDesignerSettings.Camera camera = new Class.SiteDesignerSettings.Camera(settingsCamera);
                        settings.items.cameras.Add(camera);
                        break;
                    case UnitType.Speaker:
                        Class.SiteDesignerSettings.Speaker speaker = new Class.SiteDesignerSettings.Speaker(settingsCamera);
                        settings.items.speakers.Add(speaker);
                        // Speakers also carry their mounting offset, converted from internal feet
                        // to metres, e.g. 9.843 ft becomes 3.0 m.
                        speaker.installationHeight = UnitUtils.ConvertFromInternalUnits(axCam.Offset, UnitTypeId.Meters);
                        break;
                    case UnitType.RadarDetector:
                        Class.SiteDesignerSettings.Radar radar = new Class.SiteDesignerSettings.Radar(settingsCamera);
                        settings.items.radars.Add(radar);
                        break;
                    case UnitType.Alerter:
                        Class.SiteDesignerSettings.Alerter alerter = new Class.SiteDesignerSettings.Alerter(settingsCamera);
                        settings.items.alerters.Add(alerter);
                        break;
                    case UnitType.CardReader:
                        // Card readers and sensor units are not added to a list here; they are
                        // handled in the second pass below.
                        accessCont.Add(axCam);
                        break;
                    case UnitType.DoorController:
                        Class.SiteDesignerSettings.Physicalaccesscontroller ph = new Class.SiteDesignerSettings.Physicalaccesscontroller(settingsCamera);
                        settings.items.physicalAccessControllers.Add(ph);
                        break;
                    case UnitType.NetworkIORelay:
                    case UnitType.NetworkReaders:
                        Class.SiteDesignerSettings.Physicalaccesscontroller pa = new Class.SiteDesignerSettings.Physicalaccesscontroller(settingsCamera);
                        settings.items.physicalAccessControllers.Add(pa);
                        break;
                    case UnitType.PeopleCounter:
                        Class.SiteDesignerSettings.Peoplecounter pe = new Class.SiteDesignerSettings.Peoplecounter(settingsCamera);
                        settings.items.peopleCounters.Add(pe);
                        break;
                    case UnitType.VideoEncodeer:
                        Class.SiteDesignerSettings.Encoder en = new Class.SiteDesignerSettings.Encoder(settingsCamera);
                        settings.items.encoders.Add(en);
                        break;
                    case UnitType.VideoDecoder:
                        Class.SiteDesignerSettings.Decoder de = new Class.SiteDesignerSettings.Decoder(settingsCamera);
                        settings.items.decoders.Add(de);
                        break;
                    case UnitType.MainUnit:
                        Class.SiteDesignerSettings.MainUnit mu = new Class.SiteDesignerSettings.MainUnit(settingsCamera);
                        settings.items.mainUnits.Add(mu);
                        break;
                    case UnitType.SensorUnit:
                        accessCont.Add(axCam);
                        break;
                }
            }

            // Second pass, run only after every device from the first pass has been added, so the
            // helpers receive settings with all controllers present, whatever the element order
            // was.
            foreach (var axisCameraFI in accessCont)
            {
                switch (axisCameraFI.UnitType)
                {
                    case UnitType.CardReader:
                        SiteDesignerSettings.SetDoorReaderProperties(axisCameraFI, settings);
                        break;
                    case UnitType.SensorUnit:
                        SiteDesignerSettings.SetDoorSensorUnitProperties(axisCameraFI, settings);
                        break;
                }
            }

            // Merges the stored document back. A stored item whose linkedId matches a freshly
            // built item is dropped and the fresh one stays. An unmatched item whose linkedId has
            // the axisRevitLink: prefix is dropped, since no element exported this time produced
            // it. Items with any other linkedId, or none, are kept unchanged.
            if (loadedSiteDesignerSetup != null)
            {
                foreach (SettingsItem item in loadedSiteDesignerSetup?.Settings?.items?.All)
                {
                    if (item.linkedId != null)
                    {
                        if (settings.items.All.Where(x => x.linkedId == item.linkedId).
                        FirstOrDefault() != null)
                        {

                        }
                        else if (settings.items.All.Where(x => x.linkedId == item.linkedId).
                        FirstOrDefault() == null)
                        {
                            if (item.linkedId.StartsWith("axisRevitLink:")) continue;
                            settings.items.Add(item);
                        }
                    }
                    else if (item.linkedId == null)
                    {
                        settings.items.Add(item);
                    }
                }

                // Schedules are copied from the stored document as they are; this method builds
                // none itself.
                settings.schedules.AddRange(loadedSiteDesignerSetup.Settings.schedules);
            }

            // Calculate bounding box for SD view: Begin
            double scale = UnitUtils.ConvertToInternalUnits(1000, UnitTypeId.Millimeters);
            List<Element> exteriorWalls = SDSettings.GetAllExteriorWalls(uIDocument.Document).ToList();
            // Without exterior walls there is no extent for images or coordinates, so the document
            // is stored and returned with items only.
            if (exteriorWalls.Count == 0)
            {
                StoreSiteDesignerSettings(uIDocument, sett);
                return sett;
            }

            // The union of all exterior wall bounding boxes gives the site extent.
            // JtBoundingBoxXyz.BoundingBoxXYZ receives 1000 mm in internal units, about 3.281 ft,
            // as its argument, and Min of the result is the model point mapped to
            // latOrigin/lonOrigin.
            JtBoundingBoxXyz bb = new JtBoundingBoxXyz();
            foreach (Element e in exteriorWalls)
            {
                bb.ExpandToContain(e.get_BoundingBox(null));
            }

            BoundingBoxXYZ bbxyz = bb.BoundingBoxXYZ(scale);
            // min is the reference corner for every device position below and is saved as
            // insertionPoint, so import later measures from the same corner, even if the walls
            // have changed since.
            XYZ min = bbxyz.Min;

            sett.AecSettings.insertionPoint = new Class.SiteDesignerSettings.Point()
            {
                X = min.X,
                Y = min.Y,
                Z = min.Z
            };
            // Calculate bounding box for SD view: End

            // Calculate distance and angle values
            double widthFeet = bbxyz.Max.X - bbxyz.Min.X;
            // Width and height of the extent, converted to millimetres here and to metres where
            // the image bounds are computed; e.g. 100 ft gives 30480 mm and 30.48 m.
            double heightFeet = bbxyz.Max.Y - bbxyz.Min.Y;
            double widthMm = UnitUtils.ConvertFromInternalUnits(widthFeet, UnitTypeId.Millimeters);
            double heightMm = UnitUtils.ConvertFromInternalUnits(heightFeet, UnitTypeId.Millimeters);
            int pixelDimension = Convert.ToInt32(1024);

            // Export options shared by every view: fit horizontally to 1024 pixels, BMP output for
            // both view kinds, 600 DPI. GenerateBitmap fills in FilePath and the view set for each
            // view.
            ImageExportOptions ieo = new ImageExportOptions()
            {
                ZoomType = ZoomFitType.FitToPage,
                PixelSize = pixelDimension,
                FitDirection = FitDirectionType.Horizontal,
                HLRandWFViewsFileType = ImageFileType.BMP,
            ShadowViewsFileType = ImageFileType.BMP,
                ImageResolution = ImageResolution.DPI_600,
                ExportRange = ExportRange.SetOfViews,
                Zoom = 1
            };

            List<View> views = new List<View>();

            // Devices are grouped by level so each level gets one view and one map; elements
            // without a level form a group keyed by InvalidElementId.
            var groupedElements = pridaDor.GroupBy(x => x.LevelId);

            // Only floor-plan view family types are candidates; the loop below keeps the first one
            // with a downward view direction, and every temporary plan is created from that type.
            var planViewTypes = new FilteredElementCollector(uIDocument.Document)
                .OfClass(typeof(ViewFamilyType))
                .Select(elem => new { elem, type = elem as ViewFamilyType })
                .Where(a => a.type.ViewFamily == ViewFamily.FloorPlan)
                .Select(a => a.type);

            ViewFamilyType axisFloorPlanViewType = null;
            foreach (var planViewType in planViewTypes)
            {
                if (planViewType.ViewFamily == ViewFamily.FloorPlan && planViewType.PlanViewDirection == PlanViewDirection.Down)
                {
                    if (axisFloorPlanViewType == null) axisFloorPlanViewType = planViewType;
                }
            }

            View viewTemplateView = null;
            // A ViewTemplateId of -1 skips the lookup. Otherwise a floor-plan template whose id
            // value equals it is applied to each temporary view, and an id that matches no
            // template leaves the views without one.
            if (sett.AecSettings.ViewTemplateId != -1)
            {
                viewTemplateView = new FilteredElementCollector(uIDocument.Document)
                .OfClass(typeof(View)).Cast<View>()
                .Where(q => q.IsTemplate && q.ViewType == ViewType.FloorPlan && q.Id.GetValue() == sett.AecSettings.ViewTemplateId)
                .FirstOrDefault();
            }

            // The active view is remembered because GenerateBitmap switches the active view to
            // each temporary plan; it is restored before those plans are deleted.
            View orgActiveView = uIDocument.Document.ActiveView;

            using (Transaction trans = new Transaction(uIDocument.Document, "Generate Floor Plans"))
            {
                trans.Start();

                // Iterate through each level group and create a FloorPlan view
                ViewPlan viewPlanCurrentView = uIDocument.Document.ActiveView as ViewPlan;
                // One plan view is created per group with a valid level id; the Console line is
                // only a trace.
                foreach (var group in groupedElements)
                {
                    // Find the corresponding level for the group
                    Level level = uIDocument.Document.GetElement(group.Key) as Level;
                    //Print message to confirm view is correct
                    Console.WriteLine("Period: {0}", group.Key);

                    // Create a FloorPlan
                    if (group.Key != ElementId.InvalidElementId)
                    {
                        ViewPlan viewPlan = ViewPlan.Create(uIDocument.Document, axisFloorPlanViewType.Id, group.Key);
                        if (viewTemplateView != null) viewPlan.ViewTemplateId = viewTemplateView.Id;
                        views.Add(viewPlan);
                        if (level != null)
                        {
                            // Renaming throws if the name is already taken, e.g. by a view left
                            // from an earlier run, and the view then keeps its default name.
                            try
                            {
                                viewPlan.Name = "SD - " + level.Name;
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        // We have the elements on a non valid level, we just use the active level
                        if (viewPlanCurrentView != null && viewPlanCurrentView.GenLevel != null
                            && !groupedElements.Any(g => g.Key == viewPlanCurrentView.GenLevel.Id))
                        {
                            // Elements without a valid level are drawn on the level of the current
                            // active plan, but only when no group already targets that level, so
                            // no level gets two views.
                            ViewPlan viewPlan = ViewPlan.Create(uIDocument.Document, axisFloorPlanViewType.Id, viewPlanCurrentView.GenLevel.Id);
                            if (viewTemplateView != null) viewPlan.ViewTemplateId = viewTemplateView.Id;
                            views.Add(viewPlan);
                            if (level != null) viewPlan.Name = "SD - " + level.Name;
                        }
                    }
                }

                // Commit the transaction
                trans.Commit();

                // Views are ordered by level elevation, so maps are added lowest level first.
                views = views.OrderBy(x => x.GenLevel.Elevation).ToList();
            }

            // Generate an image and installation points for each floor plan view
            foreach (var vp in views)
            {
                ViewPlan viewPlan = vp as ViewPlan;

                if (viewPlan != null)
                {
                    // Templates and non-printable views are skipped, so such a level gets no map
                    // and no installation points.
                    if (viewPlan.IsTemplate || !viewPlan.CanBePrinted) continue;

                    Level lev = vp.GenLevel;

                    if (lev == null) continue;
                    Size size;

                    // Create categories to turn off 
                    Category category = Category.GetCategory(uIDocument.Document, BuiltInCategory.OST_GenericModel);
                    // Hiding generic models and security devices keeps device symbols out of the
                    // image; devices reach the document only as installation points.
                    Category category2 = Category.GetCategory(uIDocument.Document, BuiltInCategory.OST_SecurityDevices);
                    List<Category> categoriesToHide = new List<Category>() { category, category2 };

                    // Create categories to turn on
                    Category category3 = Category.GetCategory(uIDocument.Document, BuiltInCategory.OST_AreaTags);
                    Category category4 = Category.GetCategory(uIDocument.Document, BuiltInCategory.OST_RoomTags);
                    // With the flag true GenerateBitmap hides every annotation category, and these
                    // two tag categories are taken back out of that list, so area and room tags
                    // stay visible.
                    List<Category> annotationCategoriesToShow = new List<Category>() { category3, category4 };

                    // Returns the base64 image and its pixel size; if the exported file is
                    // missing, size stays 0x0 and the string is empty.
                    string image1 = GenerateBase64Bitmap(uIDocument, viewPlan, bbxyz, ieo, System.Drawing.Imaging.ImageFormat.Jpeg, out size, categoriesToHide, true, annotationCategoriesToShow);

                    // The map id and linkedId come from the level's UniqueId, so each export of a
                    // level produces the same map ids.
                    Class.SiteDesignerSettings.Map map = new Class.SiteDesignerSettings.Map()
                    {
                        id = "floorPlan:" + lev.UniqueId.ToString(),
                        linkedId = "axisRevitLink:" + lev.UniqueId.ToString(),
                        name = lev.Name,
                        type = "FloorPlan"
                    };

                    map.images = new List<Class.SiteDesignerSettings.Image>();
                    // Image bounds: the top edge is latOrigin moved north by the extent height,
                    // and the right edge is lonOrigin moved east by the width, so the bottom-left
                    // corner is the origin itself. For a 30.48 m by 20 m extent with an origin at
                    // 60 degrees latitude, north adds about 0.00018 degrees and east about 0.00055
                    // degrees.
                    double latThree = CalculateNewLatitude(latOrigin, heightMm / 1000.0);
                    double lonOne = lonOrigin;

                    double latOne = latOrigin;
                    double lonThree = CalculateNewLongitude(lonOrigin, latOrigin, widthMm / 1000.0);

                    // The image string gets a data-URL prefix, width and height come from the
                    // decoded bitmap, and key is a new GUID on every export.
                    Class.SiteDesignerSettings.Image image = new Class.SiteDesignerSettings.Image()
                    {
                        image = "data:image/png;base64," + image1,
                        width = size.Width,
                        height = size.Height,
                        key = Guid.NewGuid().ToString(),
                        imageBounds = new Class.SiteDesignerSettings.Imagebounds()
                        {
                            topLeft = new Class.SiteDesignerSettings.Topleft()
                            {
                                lat = latThree,
                                lng = lonOne
                            },
                            bottomRight = new Class.SiteDesignerSettings.Bottomright()
                            {
                                lat = latOne,
                                lng = lonThree
                            }
                        }
                    };

                    map.images.Add(image);
                    sett.Settings.maps.Add(map);

                    Dictionary<string, AxisCamera> axisCamDict = new Dictionary<string, AxisCamera>();
                    List<Physicalaccesscontroller> accessControllers = new List<Physicalaccesscontroller>();

                    // Devices for this map are the group on this view's level, plus the group
                    // without a valid level when the original active view was a plan on this same
                    // level, matching how that group got its view above.
                    List<Element> elementList = groupedElements.Where(u => u.Key == vp.GenLevel.Id
                        || (u.Key == ElementId.InvalidElementId && orgActiveView is ViewPlan activePlan
                            && activePlan.GenLevel != null && activePlan.GenLevel.Id == vp.GenLevel.Id)).SelectMany(y => y).ToList();
                    foreach (Element element in elementList)
                    {
                        // Devices are matched by element id string against the wrapped devices;
                        // instances skipped for PIAID 0 find no wrapper and are ignored.
                        AxisCamera axisCam = AllPhysicalaccessController.Where(x => x.FamilyInstance.Id.ToString() == element.Id.ToString()).FirstOrDefault();
                        if (axisCam == null) continue;
                        // A device that is not visible in this view gets no installation point on
                        // this map.
                        if (!viewPlan.IsElementVisibleInView(axisCam.FamilyInstance)) continue;
                        object obj;
                        if (!CameraItems.TryGetValue(axisCam.FamilyInstance.Id, out obj)) continue;
                        SettingsItem settingsCamera = obj as SettingsItem;
                        if (settingsCamera == null) continue;
                        // The item must still be present in settings; GetParent then returns the
                        // item it belongs to, if any.
                        if (settings.items.All.Where(x => x.id == settingsCamera.id).FirstOrDefault() == null) continue;
                        SettingsItem si = settings.items.GetParent(settingsCamera);
                        // A device whose parent is a physical access controller gets no point of
                        // its own; it is kept by item id so the door loop below can place the door
                        // point at its position.
                        if (si is Physicalaccesscontroller)
                        {
                            axisCamDict.Add(settingsCamera.id, axisCam);
                        }
                        else
                        {
                            LocationPoint lp = axisCam.FamilyInstance.Location as LocationPoint;
                            // Positions are offsets from the extent's min corner in metres: Y
                            // becomes latitude and X becomes longitude, both measured from the
                            // fixed origin. A device 10 m east and 5 m north of min, with an
                            // origin at 60 degrees latitude, gets lng origin+0.00018 and lat
                            // origin+0.000045.
                            double xDistance = UnitUtils.ConvertFromInternalUnits(lp.Point.X - min.X, UnitTypeId.Meters);
                            double yDistance = UnitUtils.ConvertFromInternalUnits(lp.Point.Y - min.Y, UnitTypeId.Meters);

                            double camLat = CalculateNewLatitude(latOrigin, yDistance);
                            double camLon = CalculateNewLongitude(lonOrigin, latOrigin, xDistance);

                            // The point id follows the element, and the linkedId combines the
                            // level and element UniqueIds, so the same device on the same level
                            // keeps its ids between exports; height is the instance offset in
                            // metres.
                            Class.SiteDesignerSettings.Installationpoint ipn = new Class.SiteDesignerSettings.Installationpoint
                            {
                                id = "installationPoint:" + axisCam.FamilyInstance.UniqueId.ToString(),
                                linkedId = "installationPoint:axisRevitLink:" + lev.UniqueId.ToString() + ":" + axisCam.FamilyInstance.UniqueId.ToString(),
                                height = UnitUtils.ConvertFromInternalUnits(axisCam.Offset, UnitTypeId.Meters),
                                itemId = settingsCamera.id,
                                location = new Class.SiteDesignerSettings.Location()
                                {
                                    lat = camLat,
                                    lng = camLon
                                },
                                color = "#009ddc"
                            };

                            if (si != null)
                            {
                                ipn.parentItemId = si.id;
                            }

                            // Controllers that get a point on this map are remembered so their
                            // doors can be given points once all devices of this level are placed.
                            Physicalaccesscontroller ac2 = settings.items.physicalAccessControllers.Where(x => x.id == settingsCamera.id).FirstOrDefault();
                            if (ac2 != null)
                            {
                                accessControllers.Add(ac2);
                            }

                            ipn.imageSensors = new List<Class.SiteDesignerSettings.Imagesensor>();

                            // Sensor indexes start at 1 in FOV order; import pairs sensors back by
                            // this index, so the FOV order must be the same at export and import.
                            int sensorIndex = 1;

                            foreach (FieldOfView fov1 in axisCam.FOV)
                            {
                                Class.SiteDesignerSettings.Imagesensor imgSensor = new Class.SiteDesignerSettings.Imagesensor();
                                ipn.imageSensors.Add(imgSensor);
                                imgSensor.index = sensorIndex;

                                // Rotation in degrees: the angle between the forward direction and
                                // the X axis on the XY plane, minus 90; e.g. an angle of pi/2
                                // gives 90 - 90 = 0.
                                imgSensor.rotation = fov1.Forward.AngleOnPlaneTo(XYZ.BasisX, XYZ.BasisZ) * 180 / Math.PI - 90;

                                double tiltRad = fov1.Tilt;

                                // Tilt is stored negated in degrees; when the up vector points
                                // down (Up.Z < 0) it is taken from 180 instead, and mirroring
                                // swaps which case gets which form. Not mirrored, Up.Z >= 0 and
                                // Tilt 0.5236 rad gives -30; with Up.Z < 0 the same tilt gives
                                // -(180 - 30) = -150. Import reverses both forms.
                                if (fov1.FamilyInstance.Mirrored)
                                {
                                    if (fov1.Up.Z < 0)
                                    {
                                        imgSensor.tiltAngle = -(tiltRad * 180 / Math.PI);
                                    }
                                    else
                                    {
                                        imgSensor.tiltAngle = -(180 - tiltRad * 180 / Math.PI);
                                    }
                                }
                                else
                                {
                                    if (fov1.Up.Z < 0)
                                    {
                                        imgSensor.tiltAngle = -(180 - tiltRad * 180 / Math.PI);
                                    }
                                    else
                                    {
                                        imgSensor.tiltAngle = -(tiltRad * 180 / Math.PI);
                                    }
                                }

                                // Stored as the full horizontal angle in degrees, twice the
                                // half-angle held by the FOV: 0.5236 rad gives 60.
                                imgSensor.horizontalFov = fov1.FOVHorisontalAngle * 180 / Math.PI * 2;

                                imgSensor.corridorFormat = fov1.CorridorFormat;

                                imgSensor.targetDistance = UnitUtils.ConvertFromInternalUnits(fov1.DistanceToObject, UnitTypeId.Meters);

                                // Target height is the mount offset plus the rise over
                                // DistanceToObject at the angle FOVVerticalAngle minus Tilt. With
                                // vertical 0.2 rad, tilt 0.5 rad, distance 10 ft and offset 10 ft:
                                // tan(-0.3) is about -0.309, so 10 - 3.09 = 6.91 ft, about 2.105
                                // m.
                                double adjustedFovVert = fov1.FOVVerticalAngle - fov1.Tilt;
                                double opposite = fov1.DistanceToObject * System.Math.Tan(adjustedFovVert); //opposite = adjacent * tan(theta)
                                double targetHeightInternal = axisCam.Offset + opposite;

                                imgSensor.targetHeight = UnitUtils.ConvertFromInternalUnits(targetHeightInternal, UnitTypeId.Meters);

                                sensorIndex++;
                            }

                            map.installationPoints.Add(ipn);
                        }
                    }

                    // Each door of a controller gets a point at the controller's own location and
                    // height, parented to the controller; controllers without a point on this map
                    // are skipped.
                    foreach (Physicalaccesscontroller controller in accessControllers)
                    {
                        Class.SiteDesignerSettings.Installationpoint ip = map.installationPoints.Where(x => x.itemId == controller.id).FirstOrDefault();
                        if (ip == null) continue;
                        if (controller != null && controller.doors != null && controller.doors.Count > 0)
                        {
                            foreach (Class.SiteDesignerSettings.Door door in controller.doors)
                            {
                                Class.SiteDesignerSettings.Installationpoint ipn1 = new Class.SiteDesignerSettings.Installationpoint
                                {
                                    id = "installationPoint:" + door.id,
                                    linkedId = "installationPoint:axisRevitLink:" + door.id,
                                    height = ip.height,
                                    itemId = door.id,
                                    location = new Class.SiteDesignerSettings.Location()
                                    {
                                        lat = ip.location.lat,
                                        lng = ip.location.lng
                                    },
                                    color = "#009ddc",
                                    parentItemId = controller.id
                                };

                                // Check if any door side has a reader
                                Class.SiteDesignerSettings.SettingsItem q7436 = null;
                                // The first reader on side A is preferred, then the first on side
                                // B. When that reader was kept in axisCamDict for this map, the
                                // door point takes the reader's position and offset instead of the
                                // controller's.
                                if (door.sideA.readers.FirstOrDefault() != null) q7436 = door.sideA.readers.FirstOrDefault();
                                if (q7436 == null && door.sideB.readers.FirstOrDefault() != null) q7436 = door.sideB.readers.FirstOrDefault();

                                if (q7436 != null)
                                {
                                    AxisCamera axisCamera;
                                    if (axisCamDict.TryGetValue(q7436.id, out axisCamera))
                                    {
                                        LocationPoint lp = axisCamera.FamilyInstance.Location as LocationPoint;
                                        double xDistance = UnitUtils.ConvertFromInternalUnits(lp.Point.X - min.X, UnitTypeId.Meters);
                                        double yDistance = UnitUtils.ConvertFromInternalUnits(lp.Point.Y - min.Y, UnitTypeId.Meters);

                                        double camLat = CalculateNewLatitude(latOrigin, yDistance);
                                        double camLon = CalculateNewLongitude(lonOrigin, latOrigin, xDistance);

                                        ipn1.location.lat = camLat;
                                        ipn1.location.lng = camLon;
                                        ipn1.height = UnitUtils.ConvertFromInternalUnits(axisCamera.Offset, UnitTypeId.Meters);
                                    }
                                }
                                map.installationPoints.Add(ipn1);
                            }
                        }
                    }

                    // Each point with a parent item is linked to that item's point on the same
                    // map. Points already linked are left alone, and a parent with no point on
                    // this map gives null.
                    foreach (Class.SiteDesignerSettings.Installationpoint ip in map.installationPoints)
                    {
                        if (string.IsNullOrEmpty(ip.parentItemId)) continue;

                        if (!string.IsNullOrEmpty(ip.parentInstallationPointId)) continue;
                        Class.SiteDesignerSettings.Installationpoint ip1 = map.installationPoints.Where(x => x.itemId == ip.parentItemId).FirstOrDefault();
                        ip.parentInstallationPointId = ip1?.id;
                    }
                }
            }

            // Restore the active view before removing the generated views
            try
            {
                // If reactivating the original view throws, the error is ignored and the temporary
                // views are still deleted.
                uIDocument.ActiveView = orgActiveView;
            }
            catch (Exception e)
            {

            }

            // The temporary plans are removed in their own transaction, so the model ends without
            // the SD views; the map images already hold what was drawn.
            using (Transaction trans = new Transaction(uIDocument.Document, "Delete Floor Plans"))
            {
                trans.Start();

                foreach (var vp1 in views)
                {
                    uIDocument.Document.Delete(vp1.Id);
                }

                trans.Commit();
            }

            // Every call therefore overwrites the stored document and the per-element links with
            // what was just generated.
            StoreSiteDesignerSettings(uIDocument, sett);
            return sett;
        }

        /// <summary>
        /// Returns the project-level schema, building it when Schema.Lookup finds nothing. Building
        /// runs in a SubTransaction, which needs an open transaction in the caller; any failure,
        /// including no open transaction, returns null. The schema has one string field,
        /// SiteDesignerSettings, holding the whole JSON document.
        /// </summary>
        private static Schema GetOrCreateSchema(Document doc)
        {
            Guid schemaGuid = new Guid(revitSchemaGuid);

            Schema schema = Schema.Lookup(schemaGuid);

            if (schema == null)
            {
                try
                {
                    using (SubTransaction subT = new SubTransaction(doc))
                    {
                        subT.Start();
                        SchemaBuilder schemaBuilder = new SchemaBuilder(new Guid(revitSchemaGuid));
                        schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
                        schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
                        schemaBuilder.SetVendorId("com.axis");
                        schemaBuilder.SetSchemaName("SiteDesignerSettings");
                        FieldBuilder fieldBuilder = schemaBuilder.AddSimpleField("SiteDesignerSettings", typeof(String));
                        fieldBuilder.SetDocumentation("Site designer Settings Import/Export");
                        schema = schemaBuilder.Finish();
                        subT.Commit();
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
        /// Same pattern as GetOrCreateSchema for the per-element schema, whose single string field
        /// is CameraItemInfo; returns null when building fails.
        /// </summary>
        public static Schema GetOrCreateCameraInfoSchema(Document doc)
        {
            Guid schemaGuid = new Guid(revitCameraSchemaGuid);

            Schema schema = Schema.Lookup(schemaGuid);

            if (schema == null)
            {
                try
                {
                    using (SubTransaction subT = new SubTransaction(doc))
                    {
                        subT.Start();
                        SchemaBuilder schemaBuilder = new SchemaBuilder(new Guid(revitCameraSchemaGuid));
                        schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
                        schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
                        schemaBuilder.SetVendorId("com.axis");
                        schemaBuilder.SetSchemaName("CameraItemInfo");
                        FieldBuilder fieldBuilder = schemaBuilder.AddSimpleField("CameraItemInfo", typeof(String));
                        fieldBuilder.SetDocumentation("Site designer Settings Import/Export");
                        schema = schemaBuilder.Finish();
                        subT.Commit();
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
        /// Retrieves all site designer data stored for all all cameras selected
        /// </summary>
        /// <param name="uIDocument">The UI document</param>
        /// <param name="elids">The list of element ids</param>
        /// <returns>A dictionary of the site designer data linked to each camera</returns>
        public static Dictionary<ElementId, CameraItemInfo> GetCameraCameraItemInfo(UIDocument uIDocument, List<ElementId> elids, Transaction trans)
        {
            // Collects the stored CameraItemInfo per element. Ids are de-duplicated, and elements
            // without an entity of this schema are left out, so the dictionary can hold fewer
            // entries than there are ids. Creating the schema needs an open transaction; any
            // exception ends the loop and returns what was gathered so far.
            Dictionary<ElementId, CameraItemInfo> siteSettings = new Dictionary<ElementId, CameraItemInfo>();

            try
            {
                Schema schema = GetOrCreateCameraInfoSchema(uIDocument.Document);

                foreach (ElementId elid in elids.Distinct())
                {
                    if (siteSettings == null) siteSettings = new Dictionary<ElementId, CameraItemInfo>();

                    Element element = uIDocument.Document.GetElement(elid);
                    if (element != null)
                    {
                        Entity returnedEntity = null;
                        try
                        {
                            returnedEntity = element.GetEntity(schema);
                        }
                        catch
                        {

                        }
                        // An element without data yields an entity whose Schema is null, which is
                        // how absence is detected here.
                        if (returnedEntity?.Schema == null) continue;
                        string data = returnedEntity.Get<String>(schema.GetField("CameraItemInfo"));
                        // The value is whatever FromJson returns for the stored text, and it is
                        // added without a check.
                        CameraItemInfo cameraItemInfo = CameraItemInfo.FromJson(data);
                        siteSettings.Add(elid, cameraItemInfo);
                    }
                }
            }
            catch (Exception e)
            {
                // Site designer link id contains all information. If null it is created from fresh.
            }

            return siteSettings;
        }

        /// <summary>
        /// Retrieves site designer data stored in the camera.
        /// </summary>
        /// <param name="uIDocument">The UI document</param>
        /// <param name="elid">The elementId of the camera.</param>
        /// <returns>Data of CameraItemInfo</returns>
        public static CameraItemInfo GetCameraCameraItemInfo(UIDocument uIDocument, ElementId elid)
        {
            // Reads one element's stored CameraItemInfo. A transaction is opened only so the
            // schema can be created if it is missing, and it is rolled back either way, so the
            // document is left unchanged. Called while another transaction is open, this fails and
            // returns null; a missing element, a missing entity or any other error also returns
            // null.
            CameraItemInfo siteSettings = null;

            try
            {
                Element element = uIDocument.Document.GetElement(elid);

                using (Transaction trans = new Transaction(uIDocument.Document, "Retrieve Settings"))
                {
                    trans.Start();

                    Schema schema = GetOrCreateCameraInfoSchema(uIDocument.Document);

                    Entity returnedEntity = null;
                    try
                    {
                        returnedEntity = element.GetEntity(schema);
                    }
                    catch
                    {

                    }

                    if (returnedEntity?.Schema == null)
                    {
                        trans.RollBack();
                        return null;
                    }

                    string data = returnedEntity.Get<string>(schema.GetField("CameraItemInfo"));

                    siteSettings = CameraItemInfo.FromJson(data);

                    trans.RollBack();
                }
            }
            catch (Exception e)
            {
                // Site designer link id contains all information. If null it is created from fresh.
            }
            return siteSettings;
        }

        /// <summary>
        /// Writes a device's link id into its per-element entity inside the caller's transaction.
        /// If the stored link id already equals linkedId nothing is written; otherwise the entity
        /// is replaced by a new CameraItemInfo holding only the link id. A null elid, a missing
        /// element or any exception makes the call do nothing.
        /// </summary>
        public static void SetCameraCameraItemInfo(Document document, Schema cameraSchema, ElementId elid, string linkedId)
        {
            try
            {
                if (elid != null)
                {
                    Element element = document.GetElement(elid);
                    if (element != null)
                    {
                        Entity returnedEntity = element.GetEntity(cameraSchema);

                        if (returnedEntity?.Schema != null)
                        {
                            CameraItemInfo itemInfo1 = CameraItemInfo.FromJson(returnedEntity.Get<String>("CameraItemInfo"));
                            if (itemInfo1 != null)
                            {
                                if (itemInfo1.SiteDesignerLinkId == linkedId) return;
                            }
                        }

                        CameraItemInfo itemInfo = new CameraItemInfo()
                        {
                            SiteDesignerLinkId = linkedId
                        };

                        Entity entity = new Entity(cameraSchema);
                        Field data = cameraSchema.GetField("CameraItemInfo");
                        if (itemInfo == null) entity.Clear(data);
                        else entity.Set(data, itemInfo?.ToJsonString(JsonFormat.PrettyTabbed));
                        element.SetEntity(entity);
                    }
                }
            }
            catch (Exception e)
            {
                // Somehow camera id is missing. Can not happen
            }
        }

        /// <summary>
        /// Completely clears all data from the Site Designer in the project.
        /// Retaines data for each camera.
        /// Retaines previous settings like last used view and camera.
        /// </summary>
        /// <param name="uIDocument">The UI document</param>
        public static void ClearSiteDesignerSettings(UIDocument uIDocument)
        {
            // Creates each schema if it is missing, then erases it together with every entity that
            // uses it, which removes the stored document and all per-element links at once; any
            // failure rolls the whole step back.
            using (Transaction trans = new Transaction(uIDocument.Document, "Clear Site Designer Settings"))
            {
                try
                {
                    trans.Start();

                    Schema cameraSchema = GetOrCreateCameraInfoSchema(uIDocument.Document);
                    Schema sdSchema = GetOrCreateSchema(uIDocument.Document);

                    uIDocument.Document.EraseSchemaAndAllEntities(cameraSchema);
                    uIDocument.Document.EraseSchemaAndAllEntities(sdSchema);

                    trans.Commit();
                }
                catch (Exception e)
                {
                    trans.RollBack();
                }
            }
        }

        /// <summary>
        /// Stores the settings produced by the settings made by the Site Designer tool.
        /// Stores the group setting data linked to each camera.
        /// </summary>
        /// <param name="uIDocument">The UI document</param>
        /// <param name="settings">The settings</param>
        public static void StoreSiteDesignerSettings(UIDocument uIDocument, SiteDesignerSettings settings)
        {
            // Writes the per-element links first, then replaces the ProjectInformation entity with
            // the whole document, all in one transaction. Only items that carry an ElementId get a
            // link. Any exception, including one raised because another transaction is already
            // open, is swallowed, and the uncommitted transaction saves nothing.
            try
            {
                using (Transaction trans = new Transaction(uIDocument.Document, "Store Settings"))
                {
                    trans.Start();

                    Schema cameraSchema = GetOrCreateCameraInfoSchema(uIDocument.Document);

                    if (settings?.Settings?.items?.All != null)
                    {
                        foreach (SettingsItem settingsItem in settings.Settings.items.All)
                        {
                            if (settingsItem?.ElementId != null)
                            {
                                ElementId id = new ElementId(settingsItem.ElementId.Value);
                                SetCameraCameraItemInfo(uIDocument.Document, cameraSchema, id, settingsItem.linkedId);
                            }
                        }
                    }

                    Schema schema = GetOrCreateSchema(uIDocument.Document);

                    Entity entity = new Entity(schema);

                    Field data = schema.GetField("SiteDesignerSettings");
                    if (settings == null) entity.Clear(data);
                    else entity.Set(data, settings?.ToJsonString(JsonFormat.PrettyTabbed));
                    uIDocument.Document.ProjectInformation.SetEntity(entity);

                    trans.Commit();
                }
            }
            catch (Exception e)
            {
                // Setting is missing, no problem
            }
        }

        /// <summary>
        /// Takes a SD settings and makes necessary changes in the model to match the settings made in SD.
        /// </summary>
        /// <param name="uIDocument">The UI document</param>
        /// <param name="settings">The settings to replicate into the model</param>
        public static void UpdateModelAccordingToSiteDesignerSettings(UIDocument uIDocument, SiteDesignerSettings settings)
        {
            // One token dictionary is passed by ref to both product queries, so whatever the first
            // call puts in it is available to the second.
            Dictionary<string, string> capTokens = new Dictionary<string, string>();

            List<BuiltInCategory> builtInCategories = new List<BuiltInCategory>();
            builtInCategories.Add(BuiltInCategory.OST_SecurityDevices);
            builtInCategories.Add(BuiltInCategory.OST_ElectricalEquipment);
            // Unlike export, nested instances are kept here, so a settings item can also match a
            // nested device.
            List<Element> axisCameraElements = uIDocument.Document.GetElements(builtInCategories, true)
                .Where(x => AxisCamera.IsZenneRia(x as FamilyInstance)).ToList();

            // Two product lists are fetched: LoadCamera searches the one fetched with true first,
            // and falls back to the one fetched with false, where a generic placeholder file set
            // is used instead.
            List<ProductNew> AxisProductsInPIA = PelteDex.CommonFunctions.QUAVOTRAProducts.GetProductsAzurePIA(PelteDex.RenraBex.Settings.UseRedisCache, true, ref capTokens).ToList();
            List<ProductNew> AxisProductsInPIAAll = PelteDex.CommonFunctions.QUAVOTRAProducts.GetProductsAzurePIA(PelteDex.RenraBex.Settings.UseRedisCache, false, ref capTokens).ToList();

            // The stored document, not the incoming one, supplies insertionPoint, the min corner
            // saved at export, so positions are compared in the same frame that export used.
            SiteDesignerSettings sdSettings = RetrieveSiteDesignerSettings(uIDocument);

            string unitSystem = "metric";
            // Imperial display units select the imperial product files; any other unit system
            // counts as metric.
            if (uIDocument.Document.DisplayUnitSystem == DisplayUnit.IMPERIAL) unitSystem = "imperial";

            Family familyUnknownAccessory = null;

            // The placeholder accessory family is downloaded before the transaction and loaded at
            // its start; its types stand in for chosen accessories, named by their piaId, or "-"
            // when a camera's accessory is absent from the item.
            ProductNew productPlaceHolderAccessory = new ProductNew()
            {
                Name = "AXIS_Warning",
                Files = new Files(),
                ProductSystem = unitSystem,
            };
            productPlaceHolderAccessory.Files.Filename = "AXIS Placeholder Accessory";
            productPlaceHolderAccessory.Files.Rfa = "AXIS_Warning.rfa";
            productPlaceHolderAccessory.Files.Txt = "AXIS_Warning";
            productPlaceHolderAccessory.Files.File = "AXIS_Warning";

            List<FileInfo> fileInfoPlaceholder = PelteDex.CommonFunctions.QUAVOTRAProducts.DownloadProductFromBlob(productPlaceHolderAccessory);
            FamilyLoadOptions famLoadOptionsPlaceholder = new FamilyLoadOptions();
            FileInfo rfaPlaceholder = fileInfoPlaceholder.Where(x => x.Extension.ToLower().Contains(".rfa")).FirstOrDefault();

            using (Transaction trans = new Transaction(uIDocument.Document))
            {
                try
                {
                    trans.Start("Site Designer Import");
                    // Loads the placeholder accessory family; familyUnknownAccessory receives it
                    // and is passed to every SetPlaceHolderAccessoryIfNeeded call below.
                    bool familyOperationPlaceholder = uIDocument.Document.LoadFamily(rfaPlaceholder.FullName, famLoadOptionsPlaceholder, out familyUnknownAccessory);

                    // Match up the camera in the model and the Site Designer settings file
                    foreach (SettingsItem settingsCamera in (settings?.Settings?.items?.All))
                    {
                        // Stored link ids are read again for each settings item, so the lookup
                        // sees the entities as they are at that moment; the open transaction lets
                        // the schema be created if it is missing.
                        Dictionary<ElementId, CameraItemInfo> cameraItemInfoList = GetCameraCameraItemInfo(uIDocument,
                            axisCameraElements.Select(x => x.Id).ToList(), trans);

                        Element axisCameraElement = null;

                        // Matching order: an element whose stored link id equals the item's
                        // linkedId wins; failing that, an element whose default link built from
                        // its UniqueId equals linkedId. Items matching neither are skipped, and no
                        // new devices are placed.
                        List<KeyValuePair<ElementId, CameraItemInfo>> cameraItemInfosInModel = cameraItemInfoList.Where(x => x.Value.SiteDesignerLinkId == settingsCamera.linkedId).ToList();
                        if (cameraItemInfosInModel.Count > 0)
                        {
                            ElementId axisCameraElementId = cameraItemInfosInModel.First().Key;
                            axisCameraElement = axisCameraElements.Where(x => x.Id == axisCameraElementId).FirstOrDefault();
                        }

                        if (axisCameraElement == null)
                        {
                            // Look for the camera using the information in the settings file
                            axisCameraElement = axisCameraElements.Where(x => ("axisRevitLink:" + x.UniqueId.ToString() == settingsCamera.linkedId))
                                .FirstOrDefault();
                        }

                        if (axisCameraElement == null)
                        {
                            continue;
                        }
                        else
                        {
                            // Update Element id in settings
                            settingsCamera.ElementId = axisCameraElement.Id.GetValue();

                            FamilyInstance axisCameraInstance = axisCameraElement as FamilyInstance;
                            if (axisCameraInstance == null) continue;
                            AxisCamera axisCam = new AxisCamera(axisCameraElement);

                            // Only process devices detected as Axis camera
                            if (axisCam == null || axisCam.PIAID == 0) continue;

                            // Set model camera to the camera in the Site designer
                            if (axisCam.PIAID != settingsCamera.piaId || axisCam.PlacementPIA != settingsCamera.environment?.piaId)
                            {
                                // The type is swapped when the product id or the placement id
                                // differs from the item; a null environment compares unequal to
                                // any placement id, so such items also reload.
                                List<FamilySymbol> familySymbols = LoadCamera(uIDocument,
                                    AxisProductsInPIA, AxisProductsInPIAAll, unitSystem, settingsCamera);

                                ReplaceCamera(settingsCamera, axisCameraInstance, familySymbols);
                            }
                            // For each relation type, the first accessory of that type in the item
                            // is used; null means the item has none, which can set the "-"
                            // placeholder.
                            Accessory _primaryMount = settingsCamera.accessories.Where(x => x.relationType == "primaryMount").FirstOrDefault();
                            SetPlaceHolderAccessoryIfNeeded(uIDocument, familyUnknownAccessory, axisCam, "primaryMount", _primaryMount);
                            
                            Accessory _deviceMount = settingsCamera.accessories.Where(x => x.relationType == "deviceMount").FirstOrDefault();
                            SetPlaceHolderAccessoryIfNeeded(uIDocument, familyUnknownAccessory, axisCam, "deviceMount", _deviceMount);
                            
                            Accessory _environmentMount = settingsCamera.accessories.Where(x => x.relationType == "environmentMount").FirstOrDefault();
                            SetPlaceHolderAccessoryIfNeeded(uIDocument, familyUnknownAccessory, axisCam, "environmentMount", _environmentMount);
                            
                            Accessory _accessories = settingsCamera.accessories.Where(x => x.relationType == "accessory").FirstOrDefault();
                            SetPlaceHolderAccessoryIfNeeded(uIDocument, familyUnknownAccessory, axisCam, "accessory", _accessories);

                            // Notes go back into the Comments parameter only when the parameter
                            // already has text and differs from them; an empty Comments parameter
                            // is never filled from notes.
                            Parameter PIAID = axisCameraElement.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                            if (PIAID != null && !string.IsNullOrEmpty(PIAID.AsString()))
                            {
                                string notes = PIAID.AsString();
                                if (settingsCamera.notes != notes)
                                {
                                    PIAID.Set(settingsCamera.notes);
                                }
                            }

                            // Move the camera position
                            // Rotate the camera position
                            // Change the field of view
                            // Change the field of view horizontal angle
                            // Change the distance
                            // Change other parameters

                            // Find matching installation point
                            List<Installationpoint> installationPoints = settings?.Settings?.maps?.SelectMany(x => x.installationPoints.Where(y => y.itemId == settingsCamera.id)).ToList();

                            // Only the first installation point, across all maps, that refers to
                            // this item is used.
                            Installationpoint installationPoint = installationPoints.FirstOrDefault();

                            // Position, height and orientation are adjusted only when both an
                            // installation point and a stored insertion point exist.
                            if (installationPoint != null && sdSettings?.AecSettings?.insertionPoint != null)
                            {
                                XYZ InsertionPoint = new XYZ(sdSettings.AecSettings.insertionPoint.X,
                                    sdSettings.AecSettings.insertionPoint.Y, sdSettings.AecSettings.insertionPoint.Z);

                                LocationPoint lp = axisCam.FamilyInstance.Location as LocationPoint;
                                // The current position is converted to lat/lng with the same
                                // formulas as export; the difference to the stored point is then
                                // turned back into metres and into internal units.
                                double xDistance = UnitUtils.ConvertFromInternalUnits(lp.Point.X - InsertionPoint.X, UnitTypeId.Meters);
                                double yDistance = UnitUtils.ConvertFromInternalUnits(lp.Point.Y - InsertionPoint.Y, UnitTypeId.Meters);

                                double camLat = CalculateNewLatitude(latOrigin, yDistance);
                                double camLon = CalculateNewLongitude(lonOrigin, latOrigin, xDistance);

                                // find difference in XY distance from the location 
                                // and the location stored in the site designer file.
                                // Move x,y if needed

                                double moveX = UnitUtils.ConvertToInternalUnits(
                                    CalculateDistanceBetweenLatitudes(camLat, installationPoint.location.lat),
                                    UnitTypeId.Meters);
                                // The latitude difference (north) is named moveX and the longitude
                                // difference (east) moveY; Move receives moveY as X and moveX as
                                // Y, so north goes to model Y and east to model X, as on export.
                                double moveY = UnitUtils.ConvertToInternalUnits(
                                    CalculateDistanceBetweenLongitudes(camLon, installationPoint.location.lng, camLat),
                                    UnitTypeId.Meters);

                                // Moves smaller than 0.1 internal units, about 30 mm, on both axes
                                // are ignored, so rounding in the degree round trip does not shift
                                // devices.
                                if (Math.Abs(moveX) > 0.1 || Math.Abs(moveY) > 0.1)
                                {
                                    try
                                    {
                                        // A failed move is ignored and the remaining adjustments
                                        // still run.
                                        axisCam.FamilyInstance.Location.Move(new XYZ(moveY, moveX, 0));
                                    }
                                    catch (Exception e)
                                    {

                                    }
                                }

                                // Change the hoisting height if this is found to be different
                                Parameter hostOffsetParam = axisCam.FamilyInstance.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);

                                if (hostOffsetParam != null)
                                {
                                    double hoistOffSet = hostOffsetParam.AsDouble();
                                    double hoistOffSetMeters = UnitUtils.ConvertFromInternalUnits(hoistOffSet, UnitTypeId.Meters);
                                    // Height is compared in metres with a 0.1 m tolerance: 3.05 m
                                    // stored against 3.00 m in the model is left alone, while 3.2
                                    // m is written.
                                    double hostOffSetChange = hoistOffSetMeters - installationPoint.height;
                                    if (Math.Abs(hostOffSetChange) > 0.1)
                                    {
                                        try
                                        {
                                            hostOffsetParam.Set(UnitUtils.ConvertToInternalUnits(installationPoint.height,
                                                UnitTypeId.Meters));
                                        }
                                        catch (Exception e)
                                        {

                                        }
                                    }
                                }

                                if (installationPoint.imageSensors != null && installationPoint.imageSensors.FirstOrDefault() != null)
                                {
                                    // Find how much the camera should have turned
                                    FieldOfView fov = axisCam.FOV.FirstOrDefault();
                                    // Rotation uses the same angle formula as export. The
                                    // difference is taken modulo 360, so a full turn counts as
                                    // none, e.g. 100 against -260 gives 360 % 360 = 0.
                                    double calcRotation = fov.Forward.AngleOnPlaneTo(XYZ.BasisX, XYZ.BasisZ) * 180 / Math.PI - 90;
                                    double camRotation = installationPoint.imageSensors.FirstOrDefault().rotation;
                                    double rotationDiff = (calcRotation - camRotation) % 360;

                                    // A difference above 1 degree rotates the instance about a
                                    // vertical line through its transform origin by the difference
                                    // in radians; e.g. 10 against 5 gives 5 degrees, about 0.0873
                                    // rad. A failed rotation is ignored.
                                    if (Math.Abs(rotationDiff) > 1)
                                    {
                                        double rotation = (calcRotation - camRotation) / 180 * Math.PI % (2 * Math.PI);
                                        Transform transform = axisCam.FamilyInstance.GetTotalTransform();
                                        Line rotationAxis = Line.CreateUnbound(transform.Origin, transform.BasisZ);
                                        try
                                        {
                                            ElementTransformUtils.RotateElement(uIDocument.Document,
                                            axisCam.FamilyInstance.Id, rotationAxis, rotation);
                                        }
                                        catch (Exception e)
                                        {
                                            // For cameras that has a nested host this rotation is not possible.
                                        }
                                    }

                                    // Parameter names the families may carry. The horizontal angle
                                    // comes from the first of three names found, and each
                                    // adjustment is skipped when its parameter is absent.
                                    int sensorIndex = 1;
                                    string calcTilt = "FOV Camera Tilt";
                                    string calcFov = "FOV Horisontal angle";
                                    string calcFovAlt = "Horizontal Angle";
                                    string calcPos = "FOV Horizontal Pos";
                                    string corridor = "Corridor";
                                    string dist = "FOV Distance to Object";
                                    string distVert = "Vertical Angle";

                                    // Sensors are paired with FOVs by the stored index, counting
                                    // FOVs in list order as export did.
                                    foreach (FieldOfView fov1 in axisCam.FOV)
                                    {
                                        // sensorIndex advances only after a FOV that has a
                                        // horizontal-angle parameter; a FOV skipped here or
                                        // without that parameter leaves the index unchanged for
                                        // the next one.
                                        Imagesensor imageSensor = installationPoint
                                            .imageSensors.Where(x =>
                                            x.index == sensorIndex).FirstOrDefault();

                                        if (imageSensor == null) continue;

                                        double tilt = 0;

                                        // Inverse of the export tilt forms. Not mirrored with Up.Z
                                        // >= 0: -30 gives 30 degrees, 0.5236 rad. Not mirrored
                                        // with Up.Z < 0: -150 gives (-150 + 180) = 30 degrees as
                                        // well.
                                        if (fov1.FamilyInstance.Mirrored)
                                        {
                                            if (fov1.Up.Z < 0)
                                            {
                                                tilt = -imageSensor.tiltAngle * Math.PI / 180;
                                            }
                                            else
                                            {
                                                tilt = (imageSensor.tiltAngle + 180) / 180 * Math.PI;
                                            }
                                        }
                                        else
                                        {
                                            if (fov1.Up.Z < 0)
                                            {
                                                tilt = (imageSensor.tiltAngle + 180) / 180 * Math.PI;
                                            }
                                            else
                                            {
                                                tilt = -imageSensor.tiltAngle * Math.PI / 180;
                                            }
                                        }

                                        double tiltDiff = fov1.Tilt - tilt;

                                        // Tilt is written only when it differs by more than one
                                        // degree (pi/180 rad) and the instance has a parameter
                                        // with this name.
                                        if (Math.Abs(tiltDiff) > Math.PI / 180)
                                        {
                                            if (axisCam.FamilyInstance.ParametersMap.Contains(calcTilt)) {

                                                // Change the parameter
                                                Parameter tiltParameter = axisCam.FamilyInstance.LookupParameter(calcTilt);

                                                try
                                                {
                                                    if (tiltParameter != null)
                                                    {
                                                        double val = tiltParameter.AsDouble();
                                                        tiltParameter.Set(tilt);
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }

                                        Parameter FOVtiltParameter = null;
                                        if (HelperFunctions.CheckForParameter(calcFov, fov1.FamilyInstance.ParametersMap))
                                        {
                                            FOVtiltParameter = fov1.FamilyInstance.LookupParameter(calcFov);
                                        }
                                        else if (HelperFunctions.CheckForParameter(calcPos, fov1.FamilyInstance.ParametersMap))
                                        {
                                            FOVtiltParameter = fov1.FamilyInstance.LookupParameter(calcPos);
                                        }
                                        else if (HelperFunctions.CheckForParameter(calcFovAlt, fov1.FamilyInstance.ParametersMap)) {
                                            FOVtiltParameter = fov1.FamilyInstance.LookupParameter(calcFovAlt);
                                        }

                                        if (FOVtiltParameter != null)
                                        {
                                            // Change the parameter
                                            double param = FOVtiltParameter.AsDouble();
                                            // The stored full angle in degrees is compared with
                                            // twice the parameter's half-angle; above 1 degree the
                                            // half-angle is written back, e.g. 60 becomes 0.5236
                                            // rad.
                                            double paramDiff = imageSensor.horizontalFov - param * 180 / Math.PI * 2;
                                            if (Math.Abs(paramDiff) > 1)
                                            {
                                                try
                                                {
                                                    FOVtiltParameter.Set(imageSensor.horizontalFov * Math.PI / 180 / 2);
                                                }
                                                catch
                                                {

                                                }
                                            }

                                            Parameter corridorParaemter = null;
                                            if (HelperFunctions.CheckForParameter(corridor, fov1.FamilyInstance.ParametersMap))
                                            {
                                                corridorParaemter = fov1.FamilyInstance.LookupParameter(corridor);
                                            }

                                            if (corridorParaemter != null)
                                            {
                                                // The corridor flag is a Yes/No parameter read as an
                                                // integer, where nonzero means true, and written
                                                // back as 1 or 0.
                                                if (Convert.ToBoolean(corridorParaemter.AsInteger()) != imageSensor.corridorFormat)
                                                {
                                                    try
                                                    {
                                                        if (imageSensor.corridorFormat) corridorParaemter.Set(1);
                                                        else corridorParaemter.Set(0);
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }
                                            }

                                            Parameter distParameter = null;
                                            if (HelperFunctions.CheckForParameter(dist, fov1.FamilyInstance.ParametersMap)) {
                                                distParameter = fov1.FamilyInstance.LookupParameter(dist);
                                            }

                                            if (distParameter != null) {
                                                // Target distance is compared in metres with a 0.1 m
                                                // tolerance and written back in internal units.
                                                double dist1 = UnitUtils.ConvertFromInternalUnits(distParameter.AsDouble(), UnitTypeId.Meters);
                                                double distDiff = dist1 - imageSensor.targetDistance;
                                                if (Math.Abs(distDiff) > 0.1)
                                                {
                                                    try
                                                    {
                                                        distParameter.Set(
                                                            UnitUtils.ConvertToInternalUnits(
                                                                imageSensor.targetDistance, UnitTypeId.Meters));
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }
                                            }

                                            // The model's target height, computed as on export,
                                            // decides whether the vertical angle needs changing;
                                            // within 0.1 m of the stored value it is left alone.
                                            double fovVert = fov1.FOVVerticalAngle * 180 / Math.PI;
                                            double adjustedFovVert = fov1.FOVVerticalAngle - fov1.Tilt;
                                            double opposite = fov1.DistanceToObject * Math.Tan(adjustedFovVert); //opposite = adjacent * tan(theta)
                                            double targetHeightInternal = axisCam.Offset + opposite;
                                            double targetHeight = UnitUtils.ConvertFromInternalUnits(targetHeightInternal, UnitTypeId.Meters);

                                            if (Math.Abs(targetHeight - imageSensor.targetHeight) > 0.1)
                                            {
                                                Parameter distVertParameter = null;
                                                if (HelperFunctions.CheckForParameter(distVert, fov1.FamilyInstance.ParametersMap))
                                                {
                                                    distVertParameter = fov1.FamilyInstance.LookupParameter(distVert);
                                                }

                                                double hoistOffSetMeters = installationPoint.height;
                                                // The new vertical angle is tilt plus the elevation
                                                // angle from the mount height to the target height
                                                // over the target distance, a unit-free ratio. With
                                                // tilt 0.5236, target 1 m, height 3 m and distance
                                                // 10 m: atan(-0.2) is about -0.197, giving 0.326 rad
                                                // (about 18.7 degrees), written when it differs from
                                                // the current angle by more than 1 degree.
                                                double angleInRadians = tilt + Math.Atan(
                                                    (UnitUtils.ConvertToInternalUnits(imageSensor.targetHeight, UnitTypeId.Meters) - UnitUtils.ConvertToInternalUnits(hoistOffSetMeters, UnitTypeId.Meters)) /
                                                    UnitUtils.ConvertToInternalUnits(imageSensor.targetDistance, UnitTypeId.Meters));
                                                double angleInDegrees = angleInRadians * 180 / Math.PI;
                                                double angleDiff = angleInDegrees - fovVert;
                                                if (Math.Abs(angleDiff) > 1)
                                                {
                                                    try
                                                    {
                                                        if (distVertParameter != null)
                                                        {
                                                            distVertParameter.Set(angleInRadians);
                                                        }
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }
                                            }

                                            sensorIndex++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // All changes for all items are committed together; any exception rolls
                    // everything back and is rethrown.
                    trans.Commit();
                }
                catch (Exception e)
                {
                    trans.RollBack();
                    throw;
                }
            }
        }

        /// <summary>
        /// Finds the product for the item's piaId in four steps: filtered list in the document's
        /// unit system, filtered list in any system, then the full list in the unit system, then in
        /// any system. A product found only in the full list gets generic-camera file names instead
        /// of its own. LoadFamily changes the document, so this needs an open transaction.
        /// </summary>
        public static List<FamilySymbol> LoadCamera(UIDocument uIDocument,
            List<ProductNew> AxisProductsInPIA, List<ProductNew> AxisProductsInPIAAll, string unitSystem,
            SettingsItem settingsCamera)
        {
            // Determine which file format to download
            // When loading from PIA, you might want to use the correct unit system for the camera.

            ProductNew pnew = AxisProductsInPIA.Where(x => x.Id == settingsCamera.piaId &&
                x.ProductSystem.ToLower() == unitSystem.ToLower()).FirstOrDefault();

            List<FamilySymbol> familySymbols = new List<FamilySymbol>();

            // Fall back to the product in any unit system
            if (pnew == null)
            {
                pnew = AxisProductsInPIA.Where(x => x.Id == settingsCamera.piaId).FirstOrDefault();
            }


            List<System.IO.FileInfo> Files;
            if (pnew == null)
            {
                pnew = AxisProductsInPIAAll.Where(x => x.Id == settingsCamera.piaId &&
                    x.ProductSystem.ToLower() == unitSystem.ToLower()).FirstOrDefault();

                if (pnew == null)
                    pnew = AxisProductsInPIAAll.Where(x => x.Id == settingsCamera.piaId).FirstOrDefault();

                string pString = pnew.Name.Replace("AXIS ", "");
                pnew.Files = new TelnoBex.Classes.Files();
                pnew.Files.Filename = "Surveillance-Camera-AXIS_" + pString + "_Placeholder";

                pnew.Files.Rfa = "xxxxx_Generic-Camera_" + unitSystem + ".rfa";
                pnew.Files.Txt = "xxxxx_Generic-Camera_" + unitSystem + ".txt";

                pnew.Files.File = "xxxxx_Generic-Camera_" + unitSystem + ".rfa";
            }
            // Downloads the product's files; for a fallback product these are the generic-camera
            // names set just above.
            Files = PelteDex.CommonFunctions.QUAVOTRAProducts.DownloadProductFromBlob(pnew);

            // With fewer than two files no family is loaded; the empty list then makes
            // ReplaceCamera leave the instance's type as it is.
            if (Files != null && Files.Count > 1)
            {
                // Load the downloaded family and pick the symbols matching the placement
                FileInfo rfa = Files.Where(x => x.Extension.ToLower().Contains(".rfa")).FirstOrDefault();

                Family family = null;

                FamilyLoadOptions famLoadOptions = new FamilyLoadOptions();

                bool familyOperation = uIDocument.Document.LoadFamily(rfa.FullName, famLoadOptions, out family);

                // A false result or a null family returns the empty list.
                if (!familyOperation || family == null) return familySymbols;

                familySymbols = new List<FamilySymbol>();

                FamilySymbol defaultSymbol = null;

                foreach (ElementId symbId in family.GetFamilySymbolIds())
                {
                    FamilySymbol symbolFamily = uIDocument.Document.GetElement(symbId) as FamilySymbol;

                    if (symbolFamily == null) continue;

                    // The first type is the fallback. Without an environment the loop stops there
                    // and only that type is returned. Otherwise every type whose Placement ID
                    // parses to the environment piaId is collected; e.g. types with 10 and 20 and
                    // an environment id of 20 yield only the second.
                    if (defaultSymbol == null) defaultSymbol = symbolFamily;

                    if (settingsCamera.environment == null)
                    {
                        // Continue with the initally loaded default;
                        break;
                    }

                    // Check if placementPIA is part of the settings file.
                    // Otherwise take the first symbol as the camera to load.

                    string parameterName = "Placement ID";
                    if (HelperFunctions.CheckForParameter(parameterName, symbolFamily.ParametersMap))
                    {
                        string placementPIAAsAString = symbolFamily.LookupParameter(parameterName).AsString();
                        Int64 placementPIA = 0;
                        if (Int64.TryParse(placementPIAAsAString, out placementPIA))
                        {
                            if (settingsCamera.environment.piaId == placementPIA)
                            {
                                defaultSymbol = symbolFamily;
                                familySymbols.Add(symbolFamily);
                            }
                        }
                    }
                }
                // When no Placement ID matched, the first type is returned on its own.
                if (familySymbols.Count() == 0) familySymbols.Add(defaultSymbol);
            }

            return familySymbols;
        }

        public static FamilySymbol FindSymbol(SettingsItem settingsCamera, List<FamilySymbol> familySymbols)
        {
            FamilySymbol result = null;

            // Without an environment name the first type wins; otherwise it is the first type
            // whose name contains that name, ignoring case, or the first type again if none does.
            // An empty list yields null.
            if (settingsCamera?.environment?.name == null) return familySymbols.FirstOrDefault();

            FamilySymbol compareResult = familySymbols.Where(x => x.Name.ToLower().Contains(settingsCamera?.environment?.name?.ToLower())).FirstOrDefault();

            if (compareResult != null)
            {
                result = compareResult;
            }
            else result = familySymbols.FirstOrDefault();

            return result;
        }

        public static void ReplaceCamera(SettingsItem settingsCamera, FamilyInstance axisCameraInstance,
            List<FamilySymbol> familySymbols)
        {
            // A single loaded type is used as it is; with several, the FindSymbol choice is
            // applied. Nothing changes when there is no type or no instance.
            FamilySymbol familySymbol = FindSymbol(settingsCamera, familySymbols);
            if (familySymbol == null) return;

            if (axisCameraInstance == null) return;

            if (familySymbols.Count == 1) axisCameraInstance.Symbol = familySymbols.First();
            else
            {
                if (familySymbol != null) axisCameraInstance.Symbol = familySymbol;
                else axisCameraInstance.Symbol = familySymbols.First();
            }
        }

        public static FamilyInstance PlaceCamera(UIDocument uidoc,
            SettingsItem settingsCamera, XYZ InsertionPoint,
            List<FamilySymbol> familySymbols)
        {
            // Places a new instance of the type chosen by FindSymbol at the point, using the
            // NewFamilyInstance overload that takes the active view; returns null when no type is
            // found. Needs an open transaction.
            FamilySymbol familySymbol = FindSymbol(settingsCamera, familySymbols);
            if (familySymbol == null)
            {
                return null;
            }

            FamilyInstance axisCameraInstance
                = uidoc.Document.FamilyCreate.NewFamilyInstance(
                    InsertionPoint, familySymbol, uidoc.ActiveView);

            return axisCameraInstance;
        }

        /// <summary>
        /// Sets the primary mounting for the given camera if it has the information stored in the
        /// Site designer settings. If it does not check the camera for which info is available, and 
        /// use this info to set the settings "-" accessory.
        /// </summary>
        /// <param name="uIDocument"></param>
        /// <param name="familyUnknownAccessory"></param>
        /// <param name="cam"></param>
        /// <param name="relType"></param>
        /// <param name="accessory"></param>
        private static void SetPlaceHolderAccessoryIfNeeded(UIDocument uIDocument, Family familyUnknownAccessory,
            AxisCamera cam, string relType, Accessory accessory)
        {

            // relType selects the camera type parameter and the wrapper's current PIA value for
            // that relation; an unknown relType leaves parName "primaryMount" and value 0.
            string parName = "primaryMount";
            int? value = 0;

            switch (relType)
            {
                case "primaryMount":
                    parName = "Mounting Type";
                    value = cam?.MountingTypePIA;
                    break;
                case "deviceMount":
                    parName = "Housing Accessories Type";
                    value = cam?.HousingAccessoriesTypePIA;
                    break;
                case "environmentMount":
                    parName = "Mounting Accessories Type";
                    value = cam?.MountingAccessoriesTypePIA;
                    break;
                case "accessory":
                    parName = "Accessories Type";
                    value = cam?.AccessoriesTypePIA;
                    break;
            }

            // When the item has no accessory but the camera has one set (nonzero value), the type
            // parameter is pointed at a placeholder type named "-", created by duplicating the
            // first placeholder type if it does not exist. The parameter belongs to the type, so
            // every instance of that type changes.
            if (accessory == null)
            {
                if (value != null && value != 0)
                {
                    Parameter parameter = cam.FamilySymbol.LookupParameter(parName);

                    // We are sure that accessorires not were not present after import, so we only need to set once

                    FamilySymbol setSymbol = null;

                    FamilySymbol defaultSymbol = null;
                    foreach (ElementId symbId in familyUnknownAccessory.GetFamilySymbolIds())
                    {
                        FamilySymbol symbolFamily = uIDocument.Document.GetElement(symbId) as FamilySymbol;

                        if (defaultSymbol == null) defaultSymbol = symbolFamily;

                        if (symbolFamily.Name == "-")
                        {
                            setSymbol = symbolFamily;
                            break;
                        }
                    }

                    if(setSymbol == null && defaultSymbol != null)
                    {
                        setSymbol = defaultSymbol.Duplicate("-") as FamilySymbol;
                    }

                    if (setSymbol != null) parameter.Set(setSymbol.Id);
                }
            }
            else
            {

                // An accessory whose piaId differs from the camera's value (a null value differs
                // from any id) gets a placeholder type named by that piaId, e.g. 12345 yields
                // "12345". The type is created by duplicating the first placeholder type on first
                // use and reused by later cameras.
                if (accessory.piaId != (value != null ? (long?)value : (long?)null))
                {
                    Parameter parameter = cam.FamilySymbol.LookupParameter(parName);
                    if (parameter != null)
                    {

                        FamilySymbol setSymbol = null;

                        FamilySymbol defaultSymbol = null;
                        foreach (ElementId symbId in familyUnknownAccessory.GetFamilySymbolIds())
                        {
                            FamilySymbol symbolFamily = uIDocument.Document.GetElement(symbId) as FamilySymbol;

                            if (defaultSymbol == null) defaultSymbol = symbolFamily;

                            if (symbolFamily.Name == accessory.piaId.ToString())
                            {
                                setSymbol = symbolFamily;
                                break;
                            }
                        }

                        if (setSymbol == null && defaultSymbol != null)
                        {
                            setSymbol = defaultSymbol.Duplicate(accessory.piaId.ToString()) as FamilySymbol;
                        }

                        if (setSymbol != null) parameter.Set(setSymbol.Id);
                    }
                }
            }
        }

        internal static SiteDesignerSettings RetrieveSiteDesignerSettings(UIDocument uIDocument)
        {
            // Reads the stored document from ProjectInformation. The transaction only lets
            // GetOrCreateSchema create the schema and is never committed, so reading changes
            // nothing. A missing schema or entity, another open transaction or a parse error all
            // return null.
            SiteDesignerSettings loadedSiteDesignerSetup = null;
            try
            {
                using (Transaction trans = new Transaction(uIDocument.Document, "Retrieve Settings"))
                {
                    trans.Start();

                    Schema schema = GetOrCreateSchema(uIDocument.Document);
                    if (schema == null) return null;

                    Entity returnedEntity = null;
                    try
                    {
                        returnedEntity = uIDocument.Document.ProjectInformation.GetEntity(schema);
                    }
                    catch
                    {

                    }

                    if (returnedEntity?.Schema == null)
                    {
                        trans.RollBack();
                        return null;
                    }

                    string data = returnedEntity.Get<string>(schema.GetField("SiteDesignerSettings"));

                    loadedSiteDesignerSetup = SiteDesignerSettings.FromJson(data);

                    trans.RollBack();
                }
            }
            catch (Exception e)
            {
                // Many errors here, just not support it at all.
            }
            return loadedSiteDesignerSetup;
        }

        // Calculate the distance between two coordinates using the Haversine formula
        public static double CalculateDistance(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            // Convert degrees to radians
            double lat1 = DegreesToRadians(latitude1);
            // Great-circle distance on a sphere of radius EarthRadius, never negative: two points
            // 1 degree of latitude apart on one meridian give c = 0.017453, about 111319.5 m.
            double lon1 = DegreesToRadians(longitude1);
            double lat2 = DegreesToRadians(latitude2);
            double lon2 = DegreesToRadians(longitude2);

            // Calculate the differences between coordinates
            double latDiff = lat2 - lat1;
            double lonDiff = lon2 - lon1;

            // Apply the Haversine formula
            double a = Math.Sin(latDiff / 2) * Math.Sin(latDiff / 2) +
                       Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(lonDiff / 2) * Math.Sin(lonDiff / 2);
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));


            // Calculate the distance in meters
            double distance = EarthRadius * c;

            return distance;
        }

        // Calculate the new latitude coordinate given a starting latitude and a distance in meters
        public static double CalculateNewLatitude(double originalLatitude, double distanceInMeters)
        {

            // Convert degrees to radians
            double latRad = DegreesToRadians(originalLatitude);

            // Calculate the angular distance in radians
            double angularDistance = latRad + (distanceInMeters / EarthRadius);

            // Convert radians to degrees
            double newLatitude = RadiansToDegrees(angularDistance);

            // Moves north by distance/EarthRadius radians, with no wrap at the poles; a negative
            // distance moves south. 1000 m adds about 0.008983 degrees.
            return newLatitude;
        }

        // Calculate the new longitude coordinate given a starting latitude, longitude, and distance in meters
        public static double CalculateNewLongitude(double originalLongitude, double originalLatitude, double distanceInMeters)
        {

            // Convert degrees to radians
            double latRad = DegreesToRadians(originalLatitude);
            // The east offset divides by the radius of the parallel, EarthRadius times
            // cos(latitude), so the same metres give more degrees further from the equator: 1000 m
            // at 60 degrees latitude adds about 0.017966 degrees, twice the north-south figure.
            double lonRad = DegreesToRadians(originalLongitude);

            // Calculate the angular distance in radians
            double angularDistance = lonRad + (distanceInMeters / (EarthRadius * Math.Cos(latRad)));

            // Convert radians to degrees
            double newLongitude = RadiansToDegrees(angularDistance);

            return newLongitude;
        }

        public static double CalculateDistanceBetweenLatitudes(double latitude1, double latitude2)
        {
            // Signed arc length along a meridian, latitude2 minus latitude1, i.e. the northward
            // move from the first to the second; 0.008983 degrees apart gives about 1000 m. It
            // reverses CalculateNewLatitude.
            double lat1 = DegreesToRadians(latitude1);
            double lat2 = DegreesToRadians(latitude2);

            double latDiff = lat2 - lat1;

            double distance = EarthRadius * latDiff;

            return distance;
        }

        public static double CalculateDistanceBetweenLongitudes(double longitude1, double longitude2, double latitude)
        {
            // Signed east-west distance from longitude1 to longitude2 along the parallel at the
            // given latitude; 0.017966 degrees at 60 degrees latitude gives about 1000 m.
            double lat = DegreesToRadians(latitude);


            double lonDiff = DegreesToRadians(longitude2 - longitude1);

            double distance = EarthRadius * lonDiff * Math.Cos(lat);

            return distance;
        }
        public static double CalculateDistanceBetweenLongitudes2(double longitude1, double longitude2, double latitude)
        {
            // Gives the same value as CalculateDistanceBetweenLongitudes, converting each
            // longitude to radians before subtracting instead of after.
            double lat = DegreesToRadians(latitude);


            double lon2 = DegreesToRadians(longitude2);
            double lon1 = DegreesToRadians(longitude1);

            double lonDiff = (lon2 - lon1) * (EarthRadius * Math.Cos(lat));

            return lonDiff;
        }

        // Convert degrees to radians
        private static double DegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        // Convert radians to degrees
        private static double RadiansToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        /// <summary>
        /// Generates an base64encoded bitmap image of a given view and bounding box
        /// </summary>
        /// <param name="doc">The UI Document </param>
        /// <param name="vp">The view to use to create the bitmap </param>
        /// <param name="boundingBoxXYZ">The bounding box to use to create the bitmap </param>
        /// <param name="ieo">The imageoptions to use when creating the bitmap</param>
        /// <param name="imageFormat">The imageformat to use when creating the bitmap</param>
        /// <param name="size">Size of the bitmap</param>
        /// <param name="categoriesToHide">Categories to hide</param>
        /// <param name="hideAllAnnotationCategories">Flag if all annotation categories to need to be hidden</param>
        /// <param name="annotationCategoriesToShow">Categories to the shown over the hide all annotation categories</param>
        /// <returns>A base64encoded bitmap image</returns>
        private static String GenerateBase64Bitmap(UIDocument doc, View vp,
            BoundingBoxXYZ boundingBoxXYZ, ImageExportOptions ieo, ImageFormat imageFormat,
            out Size size,
            List<Category> categoriesToHide, bool hideAllAnnotationCategories, List<Category> annotationCategoriesToShow)
        {
            // size is set before export so it is 0x0 whenever the image file is missing and an
            // empty string is returned.
            size = new Size();
            FileInfo fiBitmap = GenerateBitmap(doc, vp, boundingBoxXYZ, ieo, categoriesToHide,
                hideAllAnnotationCategories, annotationCategoriesToShow);

            if (!fiBitmap.Exists)
            {
                return string.Empty;
            }
            else
            {
                // The BMP is read and re-encoded in imageFormat. The helper disposes the bitmap,
                // releasing the file, before the temporary file is deleted here.
                string base64String = GetBase64StringFromBitmap(fiBitmap.FullName, imageFormat, out size);
                if (fiBitmap.Exists) fiBitmap.Delete();
                return base64String;
            }
        }

        private static FileInfo GenerateBitmap(UIDocument doc, View vp,
            BoundingBoxXYZ boundingBoxXYZ, ImageExportOptions ieo,
            List<Category> categoriesToHide, bool hideAllAnnotationCategories, List<Category> annotationCategoriesToShow)
        {
            // Exports go to the system temp folder, which is created if it does not exist.
            string appDataRoaming = Path.GetTempPath();

            DirectoryInfo diAppData = new DirectoryInfo(appDataRoaming);

            if (!diAppData.Exists) diAppData.Create();

            // The view is activated before the transaction starts, since the active view cannot be
            // changed while a transaction is open.
            doc.ActiveView = vp;

            //Get all annotations on exports if settings include it
            if (hideAllAnnotationCategories)
            {
                // The caller's list is extended in place with every annotation category; the
                // categories to show are then removed from it by BuiltInCategory, so they stay
                // visible.
                categoriesToHide.AddRange(global::CalviRix.Class.Extensions.DocumentExtension.GetAllAnnotationCategories(doc.Document));

                foreach (Category cat in annotationCategoriesToShow)
                {
                    Category cato = categoriesToHide
                        .Where(x => x.BuiltInCategory == cat.BuiltInCategory).FirstOrDefault();

                    if (cato != null) categoriesToHide.Remove(cato);
                }
            }

            // Every view change below is undone by the rollback at the end; only the exported file
            // remains.
            using (Transaction trans = new Transaction(doc.Document, "GenarateBitmap"))
            {
                trans.Start();

                // Categories are hidden only in temporary view properties mode; if the view cannot
                // enter that mode, the image is exported with the view's own visibility settings.
                if (vp.CanEnableTemporaryViewPropertiesMode())
                {
                    vp.EnableTemporaryViewPropertiesMode(vp.Id);

                    foreach (Category cat in categoriesToHide)
                    {
                        if (cat != null)
                        {
                            if (vp.CanCategoryBeHidden(cat.Id)) vp.SetCategoryHidden(cat.Id, true);
                        }
                    }
                }

                // Set crop box active
                vp.CropBoxActive = true;

                // Show the crop box
                vp.CropBoxVisible = true;

                // Set bounding box
                vp.CropBox = boundingBoxXYZ;

                // Get crop shape manager
                ViewCropRegionShapeManager manager = vp.GetCropRegionShapeManager();

                // Any existing crop region shape is removed first; if the call throws, for example
                // when there is nothing to remove, the error is ignored.
                try
                {
                    manager.RemoveCropRegionShape();
                }
                catch { }

                // The crop region is redrawn as a rectangle at Min.Z, through the four corners in
                // order, giving the closed loop CurveLoop.Create needs.
                IList<Curve> curves = new List<Curve>();
                Line lineMinMax = Line.CreateBound(new XYZ(boundingBoxXYZ.Min.X, boundingBoxXYZ.Min.Y, boundingBoxXYZ.Min.Z),
                    new XYZ(boundingBoxXYZ.Max.X, boundingBoxXYZ.Min.Y, boundingBoxXYZ.Min.Z));
                Line lineMaxMax = Line.CreateBound(new XYZ(boundingBoxXYZ.Max.X, boundingBoxXYZ.Min.Y, boundingBoxXYZ.Min.Z),
                    new XYZ(boundingBoxXYZ.Max.X, boundingBoxXYZ.Max.Y, boundingBoxXYZ.Min.Z));
                Line lineMaxMin = Line.CreateBound(new XYZ(boundingBoxXYZ.Max.X, boundingBoxXYZ.Max.Y, boundingBoxXYZ.Min.Z),
                    new XYZ(boundingBoxXYZ.Min.X, boundingBoxXYZ.Max.Y, boundingBoxXYZ.Min.Z));
                Line lineMinMin = Line.CreateBound(new XYZ(boundingBoxXYZ.Min.X, boundingBoxXYZ.Max.Y, boundingBoxXYZ.Min.Z),
                    new XYZ(boundingBoxXYZ.Min.X, boundingBoxXYZ.Min.Y, boundingBoxXYZ.Min.Z));

                curves.Add(lineMinMax);
                curves.Add(lineMaxMax);
                curves.Add(lineMaxMin);
                curves.Add(lineMinMin);
                CurveLoop curveLoop = CurveLoop.Create(curves);
                manager.SetCropShape(curveLoop);


                // Only this view is exported; the options object is shared across calls, and its
                // FilePath and view set are overwritten each time.
                List<ElementId> viewList = new List<ElementId>() { vp.Id };

                ieo.FilePath = appDataRoaming;
                ieo.ExportRange = ExportRange.SetOfViews;
                ieo.SetViewsAndSheets(viewList);
                doc.Document.ExportImage(ieo);

                // The file name is predicted from the export naming rule plus a .bmp extension,
                // matching the BMP file type set in the options.
                string refFilename = ImageExportOptions.GetFileName(doc.Document, vp.Id);

                FileInfo fi = new FileInfo(Path.Combine(appDataRoaming, refFilename + ".bmp"));

                // Rolling back restores the crop, hidden categories and temporary mode; the
                // exported file on disk stays.
                trans.RollBack();

                return fi;
            }
        }

        public static bool IsExterior(WallType wallType)
        {
            // The wall type's Function parameter is read as an integer and compared with
            // WallFunction.Exterior.
            Parameter param = wallType.get_Parameter(BuiltInParameter.FUNCTION_PARAM);
            WallFunction wallFunction = (WallFunction)(param.AsInteger());
            return WallFunction.Exterior == wallFunction;
        }

        /// <summary>
        /// Gets all exterior walls in the document
        /// </summary>
        /// <param name="doc">The document</param>
        /// <returns>A list of wall elements</returns>
        public static IEnumerable<Element> GetAllExteriorWalls(Document doc)
        {
            // The sequence is lazy, so walls are filtered again each time it is enumerated.
            return new FilteredElementCollector(doc).OfClass(typeof(Wall)).Cast<Wall>()
                 .Where(w => IsExterior(w.WallType));
        }

        /// <summary>
        /// Generate a Base64 encoded string from a bitmap
        /// </summary>
        /// <param name="Filemname">The file name of the bitmap.</param>
        /// <param name="imageFormat">The image format to encode the bitmap in.</param>
        /// <param name="size">Size of the bitmap.</param>
        /// <returns>A base64 encoded string for the image.</returns>
        public static string GetBase64StringFromBitmap(string Filemname, ImageFormat imageFormat, out Size size)
        {
            string Base64String;
            // Size is read from the loaded bitmap, then the image is re-encoded into a memory
            // buffer and base64 encoded; a file that cannot be opened as an image throws.
            using (MemoryStream ms = new MemoryStream())
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(Filemname))
            {
                size = bmp.Size;
                bmp.Save(ms, imageFormat);
                Base64String = Convert.ToBase64String(ms.ToArray());
            }
            return Base64String;
        }

        private static void GetPiaIDsFromFamilyType(FamilyInstance fi, string parameterName)
        {
            Dictionary<ElementId, string> symbolsFound
                = new Dictionary<ElementId, string>();

            Parameter param = fi.Symbol.LookupParameter(parameterName);
            if (param == null) return;

            Document document = fi.Document.EditFamily(fi.Symbol.Family);
            FilteredElementCollector fec = new FilteredElementCollector(document);
            ElementClassFilter classfilter = new ElementClassFilter(typeof(FamilySymbol));
            ElementCategoryFilter catFilter = new ElementCategoryFilter(BuiltInCategory.OST_SecurityDevices);
            LogicalAndFilter filter = new LogicalAndFilter(classfilter, catFilter);

            IList<Element> collector = fec.WherePasses(filter).ToElements().ToList();
            foreach (Element e in fec)
            {
                FamilySymbol symbolFamily = e as FamilySymbol;
            }

            document.Close(false);

            FilteredElementCollector fec1 = new FilteredElementCollector(fi.Document);
            ElementClassFilter classfilter1 = new ElementClassFilter(typeof(FamilySymbol));
            ElementCategoryFilter catFilter1 = new ElementCategoryFilter(BuiltInCategory.OST_SecurityDevices);
            LogicalAndFilter filter1 = new LogicalAndFilter(classfilter, catFilter);
            IList<Element> collector1 = fec1.WherePasses(filter1).ToElements().ToList();
            foreach (Element e in fec1)
            {
                FamilySymbol symbolFamily = e as FamilySymbol;
            }

            List<ElementId> list = fi.GetSubComponentIds().ToList();
            foreach (ElementId id in list)
            {
                Element e1 = fi.Document.GetElement(id);
                FamilyInstance fi1 = e1 as FamilyInstance;

            }

            ElementId id1 = fi.Symbol.LookupParameter(parameterName).AsElementId();
            var typeReference = fi.Document.GetElement(id1) as NestedFamilyTypeReference;
            if (typeReference != null)
            {
                string family1 = typeReference.FamilyName;
                string type1 = typeReference.TypeName;

                if (typeReference.FamilyName == "None" || typeReference.TypeName == "-") return;
            }
        }
    }
}
