/*
 * Imports camera settings items into a Revit document by matching each item to an existing family
 * instance, or creating one in End mode, and then updating its type, lens options and instance
 * parameters. The three public import entry points all feed CreateCameras, which wraps the whole
 * run in one TransactionGroup. That group is assimilated on success and rolled back, with the
 * exception rethrown, on cancellation or error. Inside it, each step opens its own Transaction,
 * while lens probing and lens changes use SubTransactions, which need one of those transactions
 * already open. After the item loop, the family types recorded in the shared camerasCreated list
 * are edited in their family documents and loaded back into the project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex;
using PelteDex.PridaDor;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.Classes.RevitExtensions;
using CalviRix.Class.Commands;
using TelnoBex.Classes;
using SiteDesignerCamera = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Camera;

internal static partial class ElementUpdater
{
    /// <summary>
    /// Static logger shared by every method here; it receives diagnostic output alongside the
    /// user-facing ImportExportLogger entries.
    /// </summary>
    private static readonly PelteDex.RenraBex.RenraBex.Core.Utils.ILogger _logger = new PelteDex.RenraBex.Infrastructure.Logger.ProductSelectorLogger(typeof(ElementUpdater));

    /// <summary>
    /// Imports every item with ImportMode.Begin. CreateCameras only creates new instances in End
    /// mode, so with Begin an item without a matching existing element is skipped.
    /// </summary>
    public static void ImportAllSettings(UIDocument revitIntegration, SiteDesignerSettings sdSettings, ref ImportExportLogger importLog, SDProgressReporter progress, string baseTransactionGroup)
    {
        ImportAllSettingsWithMode(revitIntegration, sdSettings, ref importLog, progress, ImportMode.Begin, baseTransactionGroup);
    }

    /// <summary>
    /// A null sdSettings, Settings, items or All yields a null item sequence, which CreateCameras
    /// turns into an empty list. The transaction group, the base family lookup and the schema
    /// cleanup still run.
    /// </summary>
    public static void ImportAllSettingsWithMode(UIDocument revitIntegration, SiteDesignerSettings sdSettings, ref ImportExportLogger importLog, SDProgressReporter progress, ImportMode importType, string baseTransactionGroup)
    {
        CreateCameras(revitIntegration, sdSettings, sdSettings?.Settings?.items?.All, ref importLog, importType, progress, null, null, baseTransactionGroup);
    }

    public static void ImportSetting(UIDocument revitIntegration, SiteDesignerSettings sdSettings, SettingsItem settingsItem, ref ImportExportLogger importLog, SDProgressReporter progress, ImportMode importType, string baseTransactionGroup)
    {
        // Wraps the single item in a list so it takes the same path as a full import; a null item
        // is filtered out later and nothing is processed.
        List<SettingsItem> settingsItems = new List<SettingsItem>() { settingsItem };
        CreateCameras(revitIntegration, sdSettings, settingsItems, ref importLog, importType, progress, null, null, baseTransactionGroup);
    }

    /// <summary>
    /// Drives an import: resets the cache, reads product lists, loads the base family, removes
    /// stale schema entities and then matches, optionally creates, and updates one element per
    /// item. preStart and postEnd are only handed on to CreateCamera. All work happens inside one
    /// TransactionGroup named by baseTransactionGroup, and that same string prefixes the log
    /// messages.
    /// </summary>
    private static void CreateCameras(UIDocument revitIntegration, SiteDesignerSettings sdSettings, IEnumerable<SettingsItem> settingsItems, ref ImportExportLogger importLog, ImportMode importType, SDProgressReporter progress, Action preStart, Action postEnd, string baseTransactionGroup)
    {
        // Init runs before ClearAll, and both run before the product lists are read, so Models and
        // Boxes are fetched from the cache after it has been cleared.
        SDCache.Init();
        importLog.AddLogItem(SDImportExportLogItemType.Info, string.Concat(baseTransactionGroup, Strings.Building_CreateCameras_Start), 0);
        progress?.ReportInitialization(string.Concat(baseTransactionGroup, Strings.Building_CreateCameras_SetupForStart), Strings.Building_CreateCameras_DeleteOldCameras);

        progress?.ReportInitialization(Strings.Import_Settings_ClearingSDCache, Strings.Import_Settings_ClearingSDCache_ClearingPersistantCache);
        SDCache.ClearAll();
        // Either list is null when there is no document. They are passed on unchanged to creation,
        // schema writing and symbol loading.
        List<ProductNew> Models = SDCache.GetCameraProducts(revitIntegration?.Document)?.ToList();
        List<ProductNew> Boxes = SDCache.GetHousingProducts(revitIntegration?.Document)?.ToList();

        progress?.ReportInitialization(Strings.Building_SetupForStart_CheckingCameraFamilies, Strings.Building_SetupForStart_Checking);

        // The settings already stored for the document, kept apart from the incoming sdSettings;
        // both are passed to the per-element update.
        SiteDesignerSettings siteDesignerSettings = SiteDesignerStore.GetBuilding(revitIntegration);
        string importItemType = Strings.Importing_SiteBuilding;
        // The metric variant of the product system text is used only when the document displays
        // metric units. The value becomes the ProductSystem of the base family product and is
        // passed to every symbol loader.
        if (revitIntegration?.Document?.DisplayUnitSystem == DisplayUnit.METRIC)
        {
            importItemType = Strings.Importing_SiteBuilding__metric;
        }

        // Cancellation is checked before the group starts, so cancelling here leaves nothing to
        // roll back.
        progress?.CancellationToken.ThrowIfCancellationRequested();

        using (TransactionGroup transactionGroup = new TransactionGroup(revitIntegration?.Document, baseTransactionGroup))
        {
            try
            {
                transactionGroup.Start();

                // The count reported here includes null items, which are only removed further
                // down.
                _logger.Info(string.Format(Strings.Building_CreateCameras_Create, baseTransactionGroup, (settingsItems != null ? settingsItems.Count() : 0)));
                // The base family is looked up or loaded in its own Transaction inside the group,
                // so it is undone if the group rolls back.
                Autodesk.Revit.DB.Family cameraFamily = GetCameraBaseFamily(revitIntegration, importItemType, ref importLog);

                // A missing base family is logged but does not stop the import; a null
                // cameraFamily is passed on to every later call.
                if (cameraFamily == null)
                {
                    _logger.Error(Strings.Building_CreateCameras_NoBaseFamilySetup);
                    importLog.AddLogItem(SDImportExportLogItemType.Error, Strings.Building_CreateCameras_BaseFamilyLoadError, 0);
                }

                progress?.CancellationToken.ThrowIfCancellationRequested();

                int newNum = 0;
                List<FamilyEntry> camerasCreated = new List<FamilyEntry>();

                // Null items are dropped. The progress total is never zero: an empty list gives
                // Initialize(1, 0) and the loop does not run.
                List<SettingsItem> items = (settingsItems?.Where(add => add != null))?.ToList() ?? new List<SettingsItem>();
                int count = items.Count == 0 ? 1 : items.Count;
                progress?.Initialize(count, 0);

                // Only instances in these two categories that AxisCamera.IsZenneRia accepts count
                // as previous cameras that items can be matched to.
                List<BuiltInCategory> acceptableCategories = new List<BuiltInCategory>();
                acceptableCategories.Add(BuiltInCategory.OST_SecurityDevices);
                acceptableCategories.Add(BuiltInCategory.OST_ElectricalEquipment);
                List<Element> previousCameras = revitIntegration != null
                    ? revitIntegration.Document.GetElements(acceptableCategories, true).Where((Element item) => { return AxisCamera.IsZenneRia(item as FamilyInstance); }).ToList()
                    : null;

                // Stale schema entities are removed once, before any item is matched, so the
                // matching below reads the cleaned data.
                Schema ModelSchema = SiteDesignerStore.GetCameraFamilyParametersSchema(revitIntegration?.Document);
                RemoveCameraParameters(revitIntegration, previousCameras, ModelSchema, ref importLog);

                foreach (SettingsItem item in items)
                {
                    progress?.CancellationToken.ThrowIfCancellationRequested();

                    // newNum counts every processed item, including those later skipped, and the
                    // completion log reports this count.
                    newNum++;
                    _logger.Debug(string.Format(Strings.Building_CreateCameras_CreatingCamera, newNum, count, item.name));

                    progress?.ReportCameraProgress(newNum, item.name, count);

                    Element element = FindElementFromSDItem(revitIntegration, item, previousCameras, ref importLog, progress);

                    // An element is created only when no match was found and the mode is End;
                    // otherwise an unmatched item falls through to the null check below.
                    bool createCamera = element == null && importType == ImportMode.End;
                    if (createCamera)
                    {
                        // The installation point is searched across all maps by item id, and the
                        // first match wins. sdSettings.Settings.maps must be non-null here.
                        Installationpoint currentPoint = sdSettings.Settings.maps.SelectMany((Map doc) => { return doc.installationPoints; }).FirstOrDefault(point => point.itemId == item.id);
                        // Heights are stored in meters and converted to Revit internal feet, for
                        // example 3.0 m becomes about 9.84 ft. A missing point gives 0.
                        double height = UnitUtils.ConvertToInternalUnits(currentPoint?.height ?? 0.0, UnitTypeId.Meters);

                        element = CreateCamera(revitIntegration, sdSettings, item, Models, Boxes, importItemType, cameraFamily, ref importLog, ref camerasCreated, preStart, postEnd, height);
                        FamilyInstance newCamera = element as FamilyInstance;

                        // The electrics, schema and placement steps run only when the created
                        // element is a FamilyInstance.
                        if (newCamera != null)
                        {
                            SiteDesignerElectrics.ProcessSettingsItem(revitIntegration, item, newCamera, sdSettings);
                            ParameterWriter.CreateOrUpdateCameraSchema(revitIntegration, item, newCamera, sdSettings, Models, Boxes, importItemType, cameraFamily, ref importLog, ref camerasCreated);
                            CameraPlacer.PlaceSiteItem(revitIntegration, item, newCamera, sdSettings, Models, Boxes, importItemType, cameraFamily, ref importLog, ref camerasCreated);
                        }
                    }

                    // Unmatched items in Begin mode, and failed creations, end here without any
                    // update.
                    if (element == null)
                    {
                        continue;
                    }
                    // Matched and newly created elements both go through the same update, which
                    // may add type specs to camerasCreated.
                    UpdateCameraPropertiesAndParameters(revitIntegration, Models, Boxes, importItemType, cameraFamily, item, element, siteDesignerSettings, sdSettings, ref importLog, progress, ref camerasCreated, importType);
                }

                progress?.CancellationToken.ThrowIfCancellationRequested();
                // Runs once after the loop, so the family edits for all items are applied in one
                // pass inside the same group.
                UpdateCreatedFamilies(revitIntegration, camerasCreated, ref importLog, progress);

                // Commit the various transactions together as one large transaction
                transactionGroup.Assimilate();
                _logger.Info(string.Format(Strings.Building_CreateCameras_Completed, baseTransactionGroup, newNum));
                importLog.AddLogItem(SDImportExportLogItemType.Info, string.Concat(baseTransactionGroup, Strings.Building_CreateCameras_CompleteSettingCreation), 0);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Revit's cancellation exception and the System one from
                // ThrowIfCancellationRequested are handled alike. The whole group is rolled back,
                // undoing every per-item transaction, and the exception is rethrown to the caller.
                transactionGroup.RollBack();
                _logger.Warning(string.Concat(baseTransactionGroup, Strings.Building_CreateCameras_SiteDesignerSettingsImportWasCanceled));
                importLog.AddLogItem(SDImportExportLogItemType.Warning, string.Concat(baseTransactionGroup, Strings.Building_CreateCameras_SiteDesignerSettingsImportCanceled), 0);

                throw;
            }
            catch (System.OperationCanceledException)
            {
                transactionGroup.RollBack();
                _logger.Warning(string.Concat(baseTransactionGroup, Strings.Building_CreateCameras_SiteDesignerSettingsImportCanceled));
                importLog.AddLogItem(SDImportExportLogItemType.Warning, string.Concat(baseTransactionGroup, Strings.Building_CreateCameras_SiteDesignerSettingsImportCanceled), 0);

                throw;
            }
            catch (Exception ex)
            {
                // Any other failure also undoes all work in the group. ex.Message is logged before
                // the original exception is rethrown.
                transactionGroup.RollBack();
                _logger.Error(string.Concat(baseTransactionGroup, Strings.Building_CreateCameras_SiteDesignerSettingsImportError, ex.Message, Strings.Building_CreateCameras_SiteDesignerSettingsImportEndedEarly), ex);
                importLog.AddLogItem(SDImportExportLogItemType.Error, string.Concat(baseTransactionGroup, Strings.Building_CreateCameras_SiteDesignerSettingsImportError, ex.Message, Strings.Building_CreateCameras_SiteDesignerSettingsImportEndedEarly), 0);

                throw;
            }
        }
    }

    /// <summary>
    /// For each recorded FamilyEntry, opens its family with EditFamily and, for each type spec,
    /// selects the matching family type. It then sets each accessory parameter to the accessory's
    /// symbol id and loads the family back into the project. Each entry's failures are logged and
    /// the loop moves on, so nothing propagates to CreateCameras. EditFamily cannot be called while
    /// the project document is modifiable, which is why this runs after all item transactions have
    /// closed.
    /// </summary>
    private static void UpdateCreatedFamilies(UIDocument revitIntegration, List<FamilyEntry> camerasCreated, ref ImportExportLogger importLog, SDProgressReporter progress)
    {
        // One-based position used for the progress report.
        int index = 0;
        foreach (FamilyEntry entry in camerasCreated)
        {
            index++;
            try
            {
                // An entry whose family id no longer resolves to a Family is logged as an error
                // and skipped.
                Autodesk.Revit.DB.Family family = revitIntegration.Document.GetElement(entry.GetFamilyId()) as Autodesk.Revit.DB.Family;
                if (family == null)
                {
                    _logger.Error(string.Concat(StringTable.Get(-510954028), entry.GetName(), StringTable.Get(-510954957)));
                    importLog.AddLogItem(SDImportExportLogItemType.Error, string.Concat(StringTable.Get(-510954986), entry.GetName()), 0);
                    continue;
                }

                importLog.AddLogItem(SDImportExportLogItemType.Info, string.Concat(StringTable.Get(-510954986), family.Name), 0);
                string msg = string.Concat(StringTable.Get(-510954986), family.Name);
                progress?.ReportCameraProgress(index, family.Name, camerasCreated.Count);
                importLog.AddLogItem(SDImportExportLogItemType.Info, msg, 0);

                // EditFamily returns a separate family document; every edit below applies to that
                // document, not to the project.
                Autodesk.Revit.DB.Document familyDocument = revitIntegration.Document.EditFamily(family);
                if (familyDocument == null)
                {
                    continue;
                }

                FamilyManager familyManager = familyDocument.FamilyManager;
                using (Transaction transaction = new Transaction(familyDocument, StringTable.Get(-510954906)))
                {
                    transaction.Start();
                    try
                    {
                        foreach (FamilyTypeSpec typeSpec in entry.GetTypes())
                        {
                            FamilyType familyType = null;
                            // Type names are matched case-insensitively and the first match wins.
                            foreach (FamilyType type in familyManager.Types)
                            {
                                if (type.Name.Equals(typeSpec.GetTypeName(), StringComparison.OrdinalIgnoreCase))
                                {
                                    familyType = type;
                                    break;
                                }
                            }

                            // A missing type is logged, and the remaining type specs of the same
                            // family are still processed.
                            if (familyType == null)
                            {
                                importLog.AddLogItem(SDImportExportLogItemType.Error, string.Concat(StringTable.Get(-510954927), family.Name), 0);
                            }
                            else
                            {
                                // Setting CurrentType is what makes the following
                                // familyManager.Set calls apply to this type only.
                                familyManager.CurrentType = familyType;
                                foreach (AccessoryInfoHolder holder in typeSpec.GetAccessories())
                                {
                                    // Parameters are looked up by the accessory label; labels with
                                    // no parameter are skipped silently.
                                    FamilyParameter parameter = familyManager.get_Parameter(holder.GetLabel());
                                    if (parameter != null)
                                    {
                                        try
                                        {
                                            // The symbol id is narrowed to int and wrapped in an
                                            // ElementId. A failure for one accessory is swallowed
                                            // and leaves that parameter as it was.
                                            int symbolId = (int)holder.GetAccessory().GetSymbolId();
                                            familyManager.Set(parameter, new ElementId(symbolId));
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                        // One commit covers all types; an exception in the outer loop rolls back
                        // every type change made in this family document.
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        string error = string.Concat(StringTable.Get(-510954850), entry.GetName());
                        importLog.AddLogItem(SDImportExportLogItemType.Error, error, 0);
                        transaction.RollBack();
                    }
                }

                // The family is loaded back even when its transaction was rolled back;
                // FamilyLoadOptions governs how the existing family in the project is treated.
                familyDocument.LoadFamily(revitIntegration.Document, new FamilyLoadOptions());
            }
            catch (Exception)
            {
                // Catches failures from EditFamily and LoadFamily for this entry.
                string error = string.Concat(StringTable.Get(-510954755), entry.GetName());
                importLog.AddLogItem(SDImportExportLogItemType.Error, error, 0);
            }
        }
    }

    /// <summary>
    /// Returns the base camera family. It builds a ProductNew description so FamilyExistenceChecker
    /// can find the extracted .rfa file, returns a family already in the document whose name equals
    /// product.Files.Filename (case-insensitive), and otherwise loads the file in its own
    /// Transaction. Returns null when no family exists and no file is found, or when loading
    /// throws.
    /// </summary>
    private static Autodesk.Revit.DB.Family GetCameraBaseFamily(UIDocument revitIntegration, string importItemType, ref ImportExportLogger importLog)
    {
        Autodesk.Revit.DB.Family camFamily = null;

        ProductNew product = new ProductNew();
        product.Name = StringTable.Get(-510954795);
        product.Files = new Files();
        product.ProductSystem = importItemType;
        product.Files.Filename = StringTable.Get(-510954816);
        product.Files.Rfa = StringTable.Get(-510954719);
        product.Files.Txt = StringTable.Get(-510954795);
        product.Files.File = StringTable.Get(-510954795);

        string filename = FamilyExistenceChecker.GetBaseFamilyName();
        _logger.Debug(Strings.Building_CreateCameraSymbols_FileLoaded + filename);

        List<FileInfo> paths = FamilyExistenceChecker.GetFamilyPathFromTheExtractedModelFolder(filename, product);
        // Takes the first path whose lower-cased extension contains ".rfa".
        FileInfo fileToLoad = paths.Where((item) => { return item.Extension.ToLower().Contains(".rfa"); }).FirstOrDefault();

        string cameraBaseName = product.Files.Filename;
        // The document is checked before any load, so an already loaded base family is reused and
        // the file is not loaded again.
        camFamily = revitIntegration.Document.GetElements<Autodesk.Revit.DB.Family>().FirstOrDefault(f => f.Name.Equals(cameraBaseName, StringComparison.OrdinalIgnoreCase));

        if (camFamily != null)
        {
            return camFamily;
        }

        // A fresh FileInfo is built so that Exists reflects the file's current state on disk
        // rather than any cached attributes.
        FileInfo file = fileToLoad != null ? new FileInfo(fileToLoad.FullName) : null;
        AlwaysReloadFamilyOptions lf = new AlwaysReloadFamilyOptions();
        if (file != null && file.Exists)
        {
            using (Transaction tran = new Transaction(revitIntegration.Document, Strings.Building_CreateCameraSymbols_LoadCameraFamily))
            {
                tran.Start();
                try
                {
                    revitIntegration.Document.LoadFamily(file.FullName, lf, out camFamily);
                }
                catch (Exception e)
                {
                    _logger.Error(Strings.Building_CreateCameraSymbols_LoadError + e.Message, e);
                    importLog.AddLogItem(SDImportExportLogItemType.Error, Strings.Building_CreateCameraSymbols_LoadError + e.Message, 0);
                    // Disposing the started but uncommitted transaction rolls back the failed load
                    // before null is returned.
                    tran.Dispose();
                    return null;
                }
                tran.Commit();
            }
        }

        return camFamily;
    }

    /// <summary>
    /// Removes the camera schema entity from previous cameras whose stored CameraItemInfo has a
    /// non-empty link id and an ElementId different from the element that carries it. For example,
    /// element 1200 holding info with ElementId 1100 loses its entity. All deletions happen in one
    /// transaction, and nothing is opened when no element qualifies.
    /// </summary>
    private static void RemoveCameraParameters(UIDocument revitIntegration, List<Element> previousCameras, Schema ModelSchema, ref ImportExportLogger importLog)
    {
        // No cameras, or no schema in the document, means there is nothing to compare against.
        if (previousCameras == null || previousCameras.Count == 0 || ModelSchema == null)
        {
            return;
        }

        Dictionary<ElementId, CameraItemInfo> dict = SiteDesignerStore.GetCameraItemInfoFromElementIds(revitIntegration, previousCameras.Select(i => i.Id).ToList(), null);

        List<ElementId> existingCamera = dict.Where(i => i.Value != null && i.Value.ElementId.HasValue && i.Value.ElementId.Value != i.Key.GetValue() &&
                                !string.IsNullOrEmpty(i.Value.SiteDesignerLinkId)).Select(i => i.Key).ToList();

        if (existingCamera.Count == 0)
        {
            return;
        }

        using (Transaction transaction = new Transaction(revitIntegration.Document, Strings.Building_CreateCameras_RemovingUnusedCameraSchemas))
        {
            transaction.Start();
            foreach (ElementId id in existingCamera)
            {
                Element camel = revitIntegration.Document.GetElement(id);
                if (camel != null)
                {
                    Entity importedentity = camel.GetEntity(ModelSchema);
                    // The entity is deleted only when the element actually holds one for this
                    // schema.
                    if (importedentity?.Schema != null) camel.DeleteEntity(ModelSchema);
                }
                // Logged for every candidate id, even when the element no longer resolves.
                _logger.Info(string.Format(Strings.Building_CreateCameras_RemovedEntityFromUnusedCamera, id.GetValue()));
            }
            transaction.Commit();
        }

        // The reported count is the number of candidates, not the number of entities actually
        // deleted.
        importLog.AddLogItem(SDImportExportLogItemType.Info, string.Format(Strings.Building_CreateCameras_RemovingUnusedCameraSchemas_RemovingUnused, existingCamera.Count), 0);
        _logger.Info(string.Format(Strings.Building_CreateCameras_RemovingUnusedCameraSchemas_RemovedUnused, existingCamera.Count));
    }

    /// <summary>
    /// Finds the element for an item. First it looks for stored CameraItemInfo whose link id equals
    /// item.linkedId and whose ElementId is absent or matches the element itself. Failing that, it
    /// falls back to the element whose UniqueId, with a fixed prefix, equals linkedId. Returns null
    /// when neither finds an element. previousCameras must be non-null.
    /// </summary>
    private static Element FindElementFromSDItem(UIDocument revitIntegration, SettingsItem item, List<Element> previousCameras, ref ImportExportLogger importLog, SDProgressReporter progress)
    {
        _logger.Debug(StringTable.Get(-510955314) + item.name + StringTable.Get(-510955222) + (item.linkedId ?? StringTable.Get(-510967931)) + "'");
        importLog.AddLogItem(SDImportExportLogItemType.Info, StringTable.Get(-510955241) + item.name, 0);

        // The info for all previous cameras is read again for every item, so schema changes made
        // while earlier items were processed are seen.
        Dictionary<ElementId, CameraItemInfo> cameraInfos = SiteDesignerStore.GetCameraItemInfoFromElementIds(revitIntegration, previousCameras.Select(e => e.Id).ToList(), null);

        Element element = null;
        // An empty linkedId only produces a warning; the comparison below still runs with that
        // value.
        if (string.IsNullOrEmpty(item.linkedId))
        {
            _logger.Warning(StringTable.Get(-510955150) + item.name + StringTable.Get(-510955161));
        }

        // The ElementId condition excludes infos that refer to a different element than the one
        // holding them.
        List<KeyValuePair<ElementId, CameraItemInfo>> linkedCameras = cameraInfos
            .Where(info => info.Value.SiteDesignerLinkId == item.linkedId
                           && (!info.Value.ElementId.HasValue || info.Value.ElementId.Value == info.Key.GetValue()))
            .ToList();

        if (linkedCameras.Count != 0)
        {
            // When several elements are linked to the item, the first one returned by the
            // dictionary is used.
            ElementId linkedId = linkedCameras.First().Key;
            element = previousCameras.Where(e => e.Id == linkedId).FirstOrDefault();
        }

        if (element == null)
        {
            element = previousCameras.Where(e => StringTable.Get(-510974685) + e.UniqueId == item.linkedId).FirstOrDefault();
        }

        return element;
    }

    /// <summary>
    /// Writes the element id back into the item and then updates the element. When its current type
    /// does not fit the item's accessory spec, it finds or clones a compatible type and switches to
    /// it. It then checks for a lens change and writes comments, name, recording scenario and lens
    /// options in one transaction. It opens its own Transactions, so no transaction may be open in
    /// the document when it is called.
    /// </summary>
    private static void UpdateCameraPropertiesAndParameters(UIDocument revitIntegration, List<ProductNew> Models, List<ProductNew> Boxes, string importItemType, Autodesk.Revit.DB.Family cameraFamily,
        SettingsItem item, Element element, SiteDesignerSettings siteDesignerSettings, SiteDesignerSettings sdSettings,
        ref ImportExportLogger importLog, SDProgressReporter progress, ref List<FamilyEntry> camerasCreated, ImportMode importType)
    {
        importLog.AddLogItem(SDImportExportLogItemType.Info, string.Format(StringTable.Get(-510955098), item.name, item.piaId), 0);
        // item.ElementId is set before the type check, so even an element that is not a
        // FamilyInstance is recorded on the item.
        item.ElementId = element.Id.Value;

        FamilyInstance instance = element as FamilyInstance;
        if (instance == null)
        {
            importLog.AddLogItem(SDImportExportLogItemType.Warning, string.Format(StringTable.Get(-510955017), item.ElementId, item?.modelName), 0);
            return;
        }

        AxisCamera camera = new AxisCamera(element);

        // With PIAID 0, only a warning is logged: no type, lens or parameter update happens for
        // this element.
        if (camera == null || camera.PIAID == 0)
        {
            importLog.AddLogItem(SDImportExportLogItemType.Warning, string.Format(Strings.Building_UpdateCameraPropertiesAndParameters_CameraDataMissing, item.ElementId, item?.modelName), 0);
        }
        else
        {
            AccessoryInfo accessoryInfo = new AccessoryInfo(item);
            // A failed match means the instance's current type does not correspond to the item's
            // accessory configuration.
            if (!accessoryInfo.Match(camera))
            {
                string msg = string.Format(Strings.Building_SetupCameraSymbol_AnotherCameraIsFoundThatMatchesTheSpec, item.name, item.modelName, item.piaId);
                importLog.AddLogItem(SDImportExportLogItemType.Info, msg, 0);

                // Returns the symbols that fit accessoryInfo, while baseFamilySymbols receives
                // every symbol known for the item's PIA id.
                List<FamilySymbol> symbols = GetCompatibleSymbols(revitIntegration, Models, Boxes, importItemType, item, accessoryInfo, ref importLog, progress, out List<FamilySymbol> baseFamilySymbols, out FamilyInfo cameraFamilyInfo);

                // Without any base symbols nothing can be selected, so the method stops before the
                // parameter step.
                if (baseFamilySymbols == null || baseFamilySymbols.Count == 0)
                {
                    msg = string.Format(Strings.Building_SetupCameraSymbol_BaseFamilyIsNotAvailable, item.name, item.modelName, item.piaId);
                    importLog.AddLogItem(SDImportExportLogItemType.Error, msg, 0);
                    return;
                }

                // No compatible symbol exists, so a new type is cloned from the instance's own
                // family and added as the only candidate.
                if (symbols == null || symbols.Count == 0)
                {
                    msg = string.Format(Strings.Building_SetupCameraSymbol_NoAccessoriesCanBeFoundThatCanBeCloned, item.name, item.modelName, item.piaId);
                    importLog.AddLogItem(SDImportExportLogItemType.Warning, msg, 0);

                    // A cached family entry without a camera family takes the family of the
                    // instance being updated.
                    if (cameraFamilyInfo != null && cameraFamilyInfo?.GetCameraFamily() == null)
                    {
                        cameraFamilyInfo.SetCameraFamily(camera.GetCameraFamily());
                    }

                    // The lens PIA id comes from the item's environment and goes into the new
                    // type's name.
                    FamilySymbol newSymbol = GetOrCreateCameraSymbol(revitIntegration, camera.FamilySymbol.Family, cameraFamily, item?.environment?.piaId, item?.modelName, accessoryInfo, ref camerasCreated);
                    if (newSymbol != null)
                    {
                        // Added before its parameters are written, so SetFamilySymbol can choose
                        // it even if the accessory parameter transaction rolls back.
                        symbols.Add(newSymbol);
                        using (Transaction transaction = new Transaction(revitIntegration.Document, StringTable.Get(-510947545)))
                        {
                            transaction.Start();
                            try
                            {
                                ApplyAccessoryParameters(revitIntegration, item, newSymbol);
                                transaction.Commit();
                            }
                            catch (Exception ex)
                            {
                                string error = string.Format(StringTable.Get(-510947578), item.name, item.modelName, item.piaId);
                                _logger.Error(error + StringTable.Get(-510947506) + ex.Message, ex);
                                importLog.AddLogItem(SDImportExportLogItemType.Error, error, 0);
                                transaction.RollBack();
                            }
                        }
                    }
                }

                importLog.AddLogItem(SDImportExportLogItemType.Info, StringTable.Get(-510947513), 0);

                // And then try to update the symbol
                using (Transaction transaction = new Transaction(revitIntegration.Document, Strings.Building_CreateCameras_SetNewSymbol))
                {
                    transaction.Start();
                    try
                    {
                        // SetFamilySymbol selects the instance's type from the candidate symbols.
                        FamilySymbolLoader.SetFamilySymbol(item, instance, symbols);
                        // For families whose name contains a fixed text, the housing type
                        // parameter is read with AsInteger and rewritten from
                        // accessoryInfo.Housing in its string form.
                        if (instance.Symbol.FamilyName.ToLowerInvariant().Contains(StringTable.Get(-510973685)))
                        {
                            Parameter housingParameter = instance.Symbol.LookupParameter(StringTable.Get(-510976814));
                            if (housingParameter != null && housingParameter.AsInteger() != accessoryInfo.Housing)
                            {
                                housingParameter.Set(accessoryInfo.Housing.ToString());
                            }
                        }
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // A failure undoes only the type switch; the lens and parameter steps
                        // below still run.
                        msg = string.Format(Strings.Building_SetupCameraSymbol_FailedToUseThe, item.name, item.modelName, item.piaId);
                        importLog.AddLogItem(SDImportExportLogItemType.Error, msg, 0);

                        transaction.RollBack();
                    }
                }
            }

            // The check runs before the parameter transaction. When a change is needed, the cache
            // entry is removed under the lens ids parsed from the camera as it is now, before
            // ApplyLensOptions alters them.
            bool modified = LensChangeRequired(revitIntegration, camera, item as SiteDesignerCamera);
            if (modified)
            {
                // Update the ID in the system in case we changed it
                SDCache.RemoveItem(camera.PIAID, ParseLensIds(camera));
            }

            // Comments, name, scenario and lens options are committed together; any exception
            // rolls all of them back.
            using (Transaction transaction = new Transaction(revitIntegration.Document, Strings.Building_SetupCameraSymbol_SetupParameters))
            {
                transaction.Start();
                try
                {
                    SetCameraParameters(element, item);
                    SetCameraName(element, item);
                    SetRecordingScenario(element, item);

                    if (modified)
                    {
                        // ApplyLensOptions opens SubTransactions, which depend on this transaction
                        // being open.
                        ApplyLensOptions(revitIntegration, camera, item as SiteDesignerCamera);
                    }

                    transaction.Commit();
                }
                catch (Exception)
                {
                    transaction.RollBack();

                    string msg = string.Format(Strings.Building_SetupCameraSymbol_FailedToSetParameters, item.name, item.modelName, item.piaId);
                    importLog.AddLogItem(SDImportExportLogItemType.Error, msg, 0);
                }
            }
        }
    }

    /// <summary>
    /// Depth-first, pre-order walk of the accessory tree: each accessory is yielded before its
    /// nested ones. For A containing B containing C, followed by D, the order is A, B, C, D. A null
    /// list yields nothing.
    /// </summary>
    internal static IEnumerable<Accessory> EnumerateAccessories(List<Accessory> data)
    {
        if (data != null)
        {
            foreach (Accessory item in data)
            {
                yield return item;

                if (item.accessories != null)
                    foreach (Accessory item2 in EnumerateAccessories(item.accessories))
                        yield return item2;
            }
        }
    }

    /// <summary>
    /// Writes three type parameters on symbol from the item's flattened accessories; each one is
    /// skipped when it is missing or read-only. Parameter.Set needs an open transaction, so callers
    /// must provide one.
    /// </summary>
    public static void ApplyAccessoryParameters(UIDocument revitIntegration, SettingsItem camera, FamilySymbol symbol)
    {
        List<Accessory> acc = EnumerateAccessories(camera.accessories).ToList();

        Parameter p = symbol.LookupParameter(AxisCamera.Axiscamera_Parameters_FamilyType);
        if (p != null && !p.IsReadOnly)
        {
            // Uses the first accessory in walk order whose lower-cased model name contains the
            // literal text, and leaves the parameter unchanged when none does.
            string name = acc.Where(item => item.modelName != null && item.modelName.ToLowerInvariant().Contains("china")).FirstOrDefault()?.modelName;
            if (!string.IsNullOrEmpty(name)) p.Set(name);
        }

        p = symbol.LookupParameter(AxisCamera.Axiscamera_Parameters_ModelName);
        if (p != null && !p.IsReadOnly)
        {
            // Joins every non-blank model name in walk order, for example "A" and "B" give "A +
            // B".
            string name = string.Join(" + ", acc.Where(item => !string.IsNullOrWhiteSpace(item.modelName)).Select(item => item.modelName));
            if (!string.IsNullOrEmpty(name)) p.Set(name);
        }

        p = symbol.LookupParameter(AxisCamera.Axiscamera_Parameters_AccessoryModelName);
        if (p != null && !p.IsReadOnly) p.Set(symbol.Name);
    }

    /// <summary>
    /// Creates a new camera type in family. It makes the type name unique, picks a source type
    /// (first by an environment PIA id stored on the type, then by name patterns, then the first
    /// type), duplicates it and sets the stored id. A second transaction then applies baseFamily
    /// parameters through FamilyParameterSetter, which may add to camerasCreated. Returns null when
    /// no source type exists or duplication fails. It opens its own Transactions, so no transaction
    /// may be open when it is called.
    /// </summary>
    public static FamilySymbol GetOrCreateCameraSymbol(UIDocument revitIntegration, Autodesk.Revit.DB.Family family, Autodesk.Revit.DB.Family baseFamily, long? lensPiaId, string modelName, AccessoryInfo accessoryInfo, ref List<FamilyEntry> camerasCreated)
    {
        string typeName = accessoryInfo.GetCameraTypeName(modelName, lensPiaId);
        // Existing type names are compared case-insensitively when the name is made unique.
        HashSet<string> existingNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        HashSet<FamilySymbol> existingSymbols = new HashSet<FamilySymbol>();
        foreach (ElementId symbolId in family.GetFamilySymbolIds())
        {
            FamilySymbol existing = revitIntegration.Document.GetElement(symbolId) as FamilySymbol;
            if (existing == null)
            {
                continue;
            }
            existingNames.Add(existing.Name);
            existingSymbols.Add(existing);
        }

        string newName = typeName;
        int suffix = 1;
        // Tries typeName first, then the formatted name with suffix 1, 2 and so on, until a name
        // unused in the family is found.
        while (existingNames.Contains(newName))
        {
            newName = string.Format(StringTable.Get(-510948170), typeName, suffix);
            suffix++;
        }

        FamilySymbol newSymbol = null;
        // The transaction is created early but started only once a source type is known; the early
        // return disposes it without it ever starting.
        using (Transaction transaction = new Transaction(revitIntegration.Document, StringTable.Get(-510948187)))
        {
            FamilySymbol sourceSymbol = null;
            // 0 when the accessory info has no settings item or the item has no environment; the
            // id-based search is then skipped.
            long environmentPiaId = accessoryInfo.SettingsItem?.environment?.piaId ?? 0;
            if (environmentPiaId > 0)
            {
                foreach (ElementId symbolId in family.GetFamilySymbolIds())
                {
                    FamilySymbol candidate = revitIntegration.Document.GetElement(symbolId) as FamilySymbol;
                    if (candidate != null)
                    {
                        Parameter p = candidate.LookupParameter(StringTable.Get(-510977176));
                        if (p != null && p.HasValue)
                        {
                            // The stored id is read by storage type: integers directly, doubles
                            // truncated (12345.9 becomes 12345), strings parsed, with a
                            // non-numeric string giving 0. A value of 0 never matches, because
                            // this block needs environmentPiaId > 0.
                            long value = 0;
                            if (p.StorageType == StorageType.Integer)
                            {
                                value = p.AsInteger();
                            }
                            else if (p.StorageType == StorageType.Double)
                            {
                                value = (long)p.AsDouble();
                            }
                            else if (p.StorageType == StorageType.String)
                            {
                                long.TryParse(p.AsString(), out value);
                            }

                            if (value == environmentPiaId)
                            {
                                sourceSymbol = candidate;
                                break;
                            }
                        }
                    }
                }
            }

            if (sourceSymbol == null)
            {
                // The fallbacks are tried in order: a name ending with one fixed text, a name
                // containing it, a name containing a second text, and finally the family's first
                // type.
                sourceSymbol = existingSymbols.Where(s => s.Name.ToLowerInvariant().EndsWith(StringTable.Get(-510953693))).FirstOrDefault();
                if (sourceSymbol == null)
                {
                    sourceSymbol = existingSymbols.Where(s => s.Name.ToLowerInvariant().Contains(StringTable.Get(-510953693))).FirstOrDefault();
                }
                if (sourceSymbol == null)
                {
                    sourceSymbol = existingSymbols.Where(s => s.Name.ToLowerInvariant().Contains(StringTable.Get(-510953716))).FirstOrDefault();
                }
                if (sourceSymbol == null)
                {
                    sourceSymbol = revitIntegration.Document.GetElement(family.GetFamilySymbolIds().FirstOrDefault()) as FamilySymbol;
                }
            }

            if (sourceSymbol == null)
            {
                return null;
            }

            transaction.Start();
            try
            {
                // The duplicate copies every type parameter value of the source type.
                newSymbol = sourceSymbol.Duplicate(newName) as FamilySymbol;
                Parameter p = newSymbol.LookupParameter(StringTable.Get(-510977176));
                // The stored id is compared as a string and rewritten only when it differs: with
                // the environment id, or with a fixed text when that id is 0.
                if (p != null && p.AsString() != environmentPiaId.ToString())
                {
                    if (environmentPiaId == 0)
                    {
                        p.Set(StringTable.Get(-510977024));
                    }
                    else
                    {
                        p.Set(environmentPiaId.ToString());
                    }
                }
                transaction.Commit();
            }
            catch (Exception)
            {
                // A failure in Duplicate or in the parameter write rolls back both.
                transaction.RollBack();
            }
        }

        // Runs only when a type was created; Regenerate runs before the commit so the new
        // parameter values take effect within this transaction.
        using (Transaction transaction = new Transaction(revitIntegration.Document, StringTable.Get(-510948207)))
        {
            if (newSymbol != null)
            {
                transaction.Start();
                FamilyParameterSetter.SetParameters(revitIntegration, newSymbol, baseFamily, accessoryInfo, ref camerasCreated);
                revitIntegration.Document.Regenerate();
                transaction.Commit();
                if (!newSymbol.IsActive)
                {
                    newSymbol.Activate();
                }
            }
        }

        return newSymbol;
    }

    /// <summary>
    /// Copies the item's notes into the instance Comments parameter, writing only when the text
    /// differs so unchanged elements are not modified.
    /// </summary>
    private static void SetCameraParameters(Element element, SettingsItem camera)
    {
        Parameter p = element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
        if (p != null)
        {
            string comment = p.AsString();
            if (camera.notes != comment)
            {
                p.Set(camera.notes);
            }
        }
    }

    /// <summary>
    /// Resolves the camera name from the settings. When it is blank, the model short name is used,
    /// then the model name, and a non-blank fallback is also written back into item.name. For
    /// example, a blank name with modelShortName null and modelName "M" gives "M". The element is
    /// renamed through SiteDesignerSettings.SetCameraName only when its current name differs and
    /// the new one is not blank. The parameter lookups before that only feed debug logging.
    /// </summary>
    private static void SetCameraName(Element element, SettingsItem camera)
    {
        string cameraName = SiteDesignerSettings.GetCameraName(camera);

        if (string.IsNullOrWhiteSpace(cameraName))
        {
            cameraName = camera.modelShortName ?? camera.modelName ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(cameraName))
            {
                camera.name = cameraName;
            }
        }

        string currentCameraName = SiteDesignerSettings.GetCameraName(element);
        _logger.Debug(string.Format("Element Information: name: {0} Id: {1}", element.Name, element.Id));
        _logger.Debug("Current Camera Name: '" + currentCameraName + "', New Camera Name: '" + cameraName + "'");
        if (currentCameraName != cameraName && cameraName.Trim() != "" && (!string.IsNullOrEmpty(cameraName)))
        {
            FamilyInstance instance = element as FamilyInstance;
            if (instance != null)
            {
                Parameter p = instance.LookupParameter(AxisCamera.Axiscamera_Parameters_name_ex);
                Parameter p2 = instance.LookupParameter(AxisCamera.Axiscamera_Parameters_name);
                Parameter p3 = instance.LookupParameter(AxisCamera.AxisCamera_Parameters_ModelName);
                _logger.Debug(string.Format("Attempted to find any Parameters: {0} {1} {2}", p != null, p2 != null, p3 != null));

                if (p != null) _logger.Debug(string.Format("Found and is Read Only: {0}", p.IsReadOnly));
                else if (p2 != null) _logger.Debug(string.Format("Found and is Read Only: {0}", p2.IsReadOnly));
                else if (p3 != null) _logger.Debug(string.Format("Found and is Read Only: {0}", p3.IsReadOnly));
                else _logger.Warning(string.Format("Failed to find any camera name parameters from ElementId({0}) instance", element.Id));
            }

            if (SiteDesignerSettings.SetCameraName(element, cameraName))
            {
                _logger.Info(string.Format("Setting working camera name to '{0}' for the selected element {1}", cameraName, element.Id));
            }
            else
            {
                _logger.Warning(string.Format("Failed to set working camera name to '{0}' for the selected element {1}", cameraName, element.Id));
            }
        }
        else if (currentCameraName == cameraName)
        {
            _logger.Debug("Working Name and Camera name were exactly the same '" + currentCameraName + "', skipping...");
        }
        else
        {
            _logger.Debug(StringTable.Get(-510948432));
        }
    }

    /// <summary>
    /// Writes the camera number only when the item has a non-empty one that differs from the
    /// element's.
    /// </summary>
    private static void SetCameraNumber(Element element, SettingsItem camera)
    {
        string cameraNumber = SiteDesignerSettings.GetCameraNumber(camera);

        if (!string.IsNullOrEmpty(cameraNumber) && SiteDesignerSettings.GetCameraNumber(element) != cameraNumber)
        {
            SiteDesignerSettings.SetCameraNumber(element, cameraNumber);
        }
    }

    /// <summary>
    /// Same write-only-on-difference rule as the comments, applied to the recording scenario
    /// parameter.
    /// </summary>
    private static void SetRecordingScenario(Element element, SettingsItem camera)
    {
        Parameter p = element.LookupParameter(AxisCamera.Axiscamera_Parameters_recordingScenario);
        if (p != null)
        {
            string comment = p.AsString();
            if (camera.recordingScenarioName != comment)
            {
                p.Set(camera.recordingScenarioName);
            }
        }
    }

    /// <summary>
    /// Sets the instance elevation from the item's installation point, converted from meters to
    /// internal units. A height of 0, or a missing point, leaves the elevation unchanged, so this
    /// method never moves an element to 0.
    /// </summary>
    private static void SetInstallationPosition(Element element, SettingsItem camera, SiteDesignerSettings settings)
    {
        Installationpoint point = settings.Settings.maps.SelectMany((Map map) => map.installationPoints).FirstOrDefault((Installationpoint p2) => p2.itemId == camera.id);

        if (point != null)
        {
            double height = UnitUtils.ConvertToInternalUnits(point?.height ?? 0.0, UnitTypeId.Meters);
            if (height != 0)
            {
                Parameter p = element.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                if (p != null && !p.IsReadOnly)
                    p.Set(height);
                _logger.Debug(string.Format(Strings.Building_SetInstallationPosition_Height, height));
            }
        }
    }

    /// <summary>
    /// Applies name, comments, scenario and elevation in that order, and does nothing when element
    /// or camera is null. Every step writes parameters, so the caller must have a transaction open.
    /// </summary>
    public static void ApplyCameraProperties(Element element, SettingsItem camera, SiteDesignerSettings settings)
    {
        if (element == null || camera == null) return;
        SetCameraName(element, camera);
        SetCameraParameters(element, camera);
        SetRecordingScenario(element, camera);
        SetInstallationPosition(element, camera, settings);
    }

    /// <summary>
    /// Parses the camera's lens id text into a map from option key to lens id. Each regex match
    /// supplies sensor text, option number and lens id; the key is 0 when the sensor text contains
    /// a fixed marker, and otherwise the option number. The first occurrence of a key or of a lens
    /// id wins. For example, (option 2, id 500) followed by (option 3, id 500) keeps only {2: 500}.
    /// A second, single pattern may then add key 0. Empty text returns an empty map.
    /// </summary>
    internal static Dictionary<int, long> ParseLensIds(AxisCamera camera)
    {
        Dictionary<int, long> lensIds = new Dictionary<int, long>();
        string lensText = camera.GetLensIdsText();
        // The logged text is cut to its first 120 characters.
        _logger.Debug(string.Format(StringTable.Get(-510948411), camera.PIAID,
            string.IsNullOrEmpty(lensText)
                ? StringTable.Get(-510949364)
                : "'" + lensText.Substring(0, Math.Min(120, lensText.Length)) + (lensText.Length > 120 ? StringTable.Get(-510949350) : "'")));

        if (string.IsNullOrEmpty(lensText))
        {
            _logger.Debug(string.Format(StringTable.Get(-510949309), camera.PIAID));
            return lensIds;
        }

        MatchCollection matches = Regex.Matches(lensText, StringTable.Get(-510949182), RegexOptions.IgnoreCase);
        foreach (Match match in matches)
        {
            // Groups.Count includes group 0, so fewer than 4 means the match lacks the three
            // captures used below.
            if (match.Groups.Count < 4)
            {
                continue;
            }

            string sensor = match.Groups[1].Value;
            if (int.TryParse(match.Groups[2].Value, out int option) && long.TryParse(match.Groups[3].Value, out long lensId))
            {
                int key = sensor.Contains(StringTable.Get(-510949013)) ? 0 : option;
                if (!lensIds.ContainsKey(key) && !lensIds.ContainsValue(lensId))
                {
                    lensIds.Add(key, lensId);
                }
            }
        }

        // The single-lens form fills key 0 only when neither that key nor its lens id is already
        // present.
        Match singleMatch = Regex.Match(lensText, StringTable.Get(-510949021));
        if (singleMatch.Success && singleMatch.Groups.Count >= 3)
        {
            if (long.TryParse(singleMatch.Groups[2].Value, out long singleId))
            {
                if (!lensIds.ContainsKey(0) && !lensIds.ContainsValue(singleId))
                {
                    lensIds.Add(0, singleId);
                }
            }
        }

        if (lensIds.Count > 0)
        {
            _logger.Debug(string.Format(StringTable.Get(-510948933), camera.PIAID, lensIds.Count,
                string.Join(" + ", lensIds.Select(x => string.Format(StringTable.Get(-510953726), x.Key, x.Value)))));
        }
        else
        {
            _logger.Debug(string.Format(StringTable.Get(-510948928), camera.PIAID));
        }

        return lensIds;
    }

    /// <summary>
    /// Parsing comes first; the slower probing of the option parameter runs only when the text
    /// gives no ids.
    /// </summary>
    private static void GetLensIds(AxisCamera camera, int sensorIndex, out Dictionary<int, long> lensIds)
    {
        lensIds = ParseLensIds(camera);
        if (lensIds == null || lensIds.Count == 0)
        {
            ProbeLensIds(camera, sensorIndex, out lensIds);
        }
    }

    /// <summary>
    /// Finds the lens ids by setting the sensor's lens option parameter to 0, 1, and so on up to 9,
    /// each inside a SubTransaction followed by Regenerate, and reading back the resulting lens id.
    /// It stops at the first -1 or repeated id, for example 0→100, 1→200, 2→100 gives {0: 100, 1:
    /// 200}. The original option is then restored. SubTransactions require an open Transaction in
    /// the caller.
    /// </summary>
    private static void ProbeLensIds(AxisCamera camera, int sensorIndex, out Dictionary<int, long> lensIds)
    {
        FamilyInfo familyInfo = SDCache.GetFamily().Where(item => item.FamilyPiaId() == camera.PIAID).FirstOrDefault();
        if (familyInfo != null && familyInfo.GetFamilySymbolIds().Count > 0)
        {
            SDCache.GetCompatibleSymbols(camera.PIAID);
        }

        lensIds = new Dictionary<int, long>();
        Parameter p = camera.GetLensOptionParamater(sensorIndex);
        if (p == null)
        {
            return;
        }

        // Saved so the loop's changes can be undone once probing ends.
        int originalOption = p.AsInteger();
        for (int option = 0; option < 10; option++)
        {
            using (SubTransaction subTransaction = new SubTransaction(camera.FamilyInstance.Document))
            {
                subTransaction.Start();
                p.Set(option);
                subTransaction.Commit();
                camera.FamilyInstance.Document.Regenerate();

                long lensId = camera.GetLensIdParamaterValue(sensorIndex);
                if (lensId != -1 && !lensIds.ContainsKey(option) && !lensIds.ContainsValue(lensId))
                {
                    lensIds.Add(option, lensId);
                }
                else
                {
                    break;
                }
            }
        }

        // The restore runs whatever the loop ended on, leaving the instance on its original
        // option.
        using (SubTransaction restore = new SubTransaction(camera.FamilyInstance.Document))
        {
            restore.Start();
            p.Set(originalOption);
            restore.Commit();
            camera.FamilyInstance.Document.Regenerate();
        }
    }

    /// <summary>
    /// Maps a field of view to sensor index 1 to 4 by marker text, checked in this order, with the
    /// first hit winning. An unrecognized field of view keeps the current index, so it reuses the
    /// previous sensor's index.
    /// </summary>
    private static int GetFovIndex(FieldOfView fov, int current)
    {
        if (fov.IDFOV.Contains(StringTable.Get(-510953422))) return 1;
        if (fov.IDFOV.Contains(StringTable.Get(-510953430))) return 2;
        if (fov.IDFOV.Contains(StringTable.Get(-510953438))) return 3;
        if (fov.IDFOV.Contains(StringTable.Get(-510953446))) return 4;
        return current;
    }

    /// <summary>
    /// Indexes 1 to 4 test the matching LensOption property; any other index counts as not zero.
    /// </summary>
    private static bool IsLensOptionZero(AxisCamera camera, int fovIndex)
    {
        switch (fovIndex)
        {
            case 1:
                return camera.LensOption1 == 0;
            case 2:
                return camera.LensOption2 == 0;
            case 3:
                return camera.LensOption3 == 0;
            case 4:
                return camera.LensOption4 == 0;
        }
        return false;
    }

    /// <summary>
    /// Reports whether any sensor's lens in the settings differs from the lens now on the element.
    /// A camera with one field of view compares the settings lens with sensorIndex 0 against
    /// GetLensId(..., 0). Otherwise field-of-view index i (1-based) is compared with the settings
    /// lens whose sensorIndex is i − 1, so index 2 uses sensorIndex 1. A sensor with no lens in the
    /// settings never counts as a change, and the first mismatch returns true.
    /// </summary>
    public static bool LensChangeRequired(UIDocument revitIntegration, AxisCamera axisCamera, SiteDesignerCamera camera)
    {
        if (camera == null)
        {
            return false;
        }

        int fovIndex = 1;
        string lensName = string.Empty;
        long lensId = -1;

        if (axisCamera.FOV.Count <= 1)
        {
            Lens lens = camera.lenses.Where(l => l.sensorIndex == 0).FirstOrDefault();
            lensId = ImageSensorManager.GetLensId(axisCamera, 0, out lensName);
            if (lens == null)
            {
                return false;
            }
            return lens.piaId != lensId;
        }

        foreach (FieldOfView fov in axisCamera.FOV)
        {
            fovIndex = GetFovIndex(fov, fovIndex);

            Lens lens = camera.lenses.Where(l => l.sensorIndex == fovIndex - 1).FirstOrDefault();
            lensId = ImageSensorManager.GetLensId(axisCamera, fovIndex, out lensName);
            if (lens == null && IsLensOptionZero(axisCamera, fovIndex))
            {
                continue;
            }

            if (lens == null || lens.piaId == lensId)
            {
                continue;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes lens option parameters so each sensor shows the lens the settings ask for. Lens
    /// choices from SDCache map option number to lens id, and the option whose id equals the wanted
    /// lens is set. A sensor with no lens in the settings is reset to option 0 unless it is already
    /// 0. Must run inside an open Transaction, because changes use SubTransactions or direct
    /// parameter writes.
    /// </summary>
    public static void ApplyLensOptions(UIDocument revitIntegration, AxisCamera axisCamera, SiteDesignerCamera camera)
    {
        if (camera == null)
        {
            return;
        }

        int sensorIndex = 1;
        string lensName = string.Empty;
        long lensId = -1;

        if (axisCamera.FOV.Count <= 1)
        {
            Lens lens = camera.lenses.Where(l => l.sensorIndex == 0).FirstOrDefault();
            lensId = ImageSensorManager.GetLensId(axisCamera, 0, out lensName);
            // No lens in the settings and option already 0 means the single sensor is already in
            // its empty state.
            if (lens == null && axisCamera.LensOption == 0)
            {
                return;
            }

            Parameter p = axisCamera.GetLensOptionParamater(0);
            if (p == null)
            {
                return;
            }

            if (lens == null)
            {
                // Written directly, not in a SubTransaction, so it relies on the caller's open
                // transaction.
                p.Set(0);
                return;
            }

            Dictionary<int, long> lensChoices = SDCache.GetLensChoices(axisCamera.PIAID);
            if (lens.piaId == lensId || lensChoices == null)
            {
                return;
            }

            // FirstOrDefault yields (0, 0) when no choice has the wanted id, so (0, 0) means "not
            // found". With choices {0: 100, 1: 200}, lens 200 sets 1, lens 100 sets 0 and lens 300
            // sets -1.
            KeyValuePair<int, long> choice = lensChoices.FirstOrDefault(c => c.Value == lens.piaId);
            using (SubTransaction t = new SubTransaction(axisCamera.FamilyInstance.Document))
            {
                t.Start();
                if (choice.Key != 0 || choice.Value != 0)
                {
                    p.Set(choice.Key);
                }
                else
                {
                    p.Set(-1);
                }
                t.Commit();
            }
            return;
        }

        foreach (FieldOfView fov in axisCamera.FOV)
        {
            sensorIndex = GetFovIndex(fov, sensorIndex);

            Lens lens = camera.lenses.Where(l => l.sensorIndex == sensorIndex - 1).FirstOrDefault();
            lensId = ImageSensorManager.GetLensId(axisCamera, sensorIndex, out lensName);
            if (lens == null && IsLensOptionZero(axisCamera, sensorIndex))
            {
                continue;
            }

            // The lens already matches, so this sensor is left alone.
            if (lens != null && lens.piaId == lensId)
            {
                continue;
            }

            Parameter p = axisCamera.GetLensOptionParamater(sensorIndex);
            if (p == null)
            {
                continue;
            }

            if (lens == null)
            {
                p.Set(0);
                continue;
            }

            Dictionary<int, long> lensChoices = SDCache.GetLensChoices(axisCamera.PIAID);
            if (lensChoices == null)
            {
                continue;
            }

            KeyValuePair<int, long> choice = lensChoices.FirstOrDefault(c => c.Value == lens.piaId);
            // Unlike the single-sensor case, a lens id with no matching choice leaves the
            // parameter unchanged instead of writing -1.
            if (choice.Key != 0 || choice.Value != 0)
            {
                using (SubTransaction t = new SubTransaction(axisCamera.FamilyInstance.Document))
                {
                    t.Start();
                    p.Set(choice.Key);
                    t.Commit();
                }
            }
        }
    }

    /// <summary>
    /// Moves the instance offset to the installation height only when the two differ by more than
    /// 0.1 m; for example, 2.95 m against 3.0 m is left as is. Write failures are swallowed.
    /// </summary>
    private static void SetElevationOffset(AxisCamera camera, Installationpoint point)
    {
        Parameter p = camera.FamilyInstance.get_Parameter(BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM);
        if (p != null)
        {
            double difference = UnitUtils.ConvertFromInternalUnits(p.AsDouble(), UnitTypeId.Meters) - point.height;
            if (Math.Abs(difference) > 0.1)
            {
                try
                {
                    p.Set(UnitUtils.ConvertToInternalUnits(point.height, UnitTypeId.Meters));
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Returns the level whose elevation is nearest installHeight, which must be in internal units
    /// like Level.Elevation. On a tie, the first in collector order wins; with no levels, the
    /// result is null.
    /// </summary>
    private static Level FindNearestLevel(Autodesk.Revit.DB.Document document, double installHeight)
    {
        return new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => Math.Abs(l.Elevation - installHeight)).FirstOrDefault();
    }

    /// <summary>
    /// Runs Revit's interactive placement for symbol and returns the placed instance.
    /// DocumentChanged collects added ids; when waitForPlacement is set, the first addition sets a
    /// flag and posts two WM_KEYDOWN/VK_ESCAPE messages to the main window so the placement tool
    /// ends after one instance. The resulting cancellation is swallowed only when that flag is set;
    /// a user cancel before anything was added is rethrown.
    /// </summary>
    private static FamilyInstance WaitForNewInstance(UIDocument revitIntegration, FamilySymbol symbol, Action preStart, Action postEnd, bool waitForPlacement)
    {
        List<ElementId> resultList = new List<ElementId>();
        bool placementCancelled = false;

        EventHandler<DocumentChangedEventArgs> OnDocumentChanged = null;

        OnDocumentChanged = (sender, args) =>
        {
            resultList.AddRange(args.GetAddedElementIds());

            if (waitForPlacement && resultList.Count >= 1)
            {
                placementCancelled = true;
                if (Autodesk.Windows.ComponentManager.ApplicationWindow != IntPtr.Zero)
                {
                    int WM_KEYDOWN = 256;
                    int VK_ESCAPE = 27;
                    WindowsMessaging.PostWindowsMessage((int)Autodesk.Windows.ComponentManager.ApplicationWindow, WM_KEYDOWN, VK_ESCAPE, 0);
                    WindowsMessaging.PostWindowsMessage((int)Autodesk.Windows.ComponentManager.ApplicationWindow, WM_KEYDOWN, VK_ESCAPE, 0);
                }
            }
        };

        revitIntegration.Application.Application.DocumentChanged += OnDocumentChanged;
        try
        {
            try
            {
                preStart?.Invoke();
                revitIntegration.PromptForFamilyInstancePlacement(symbol);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                if (!placementCancelled)
                {
                    throw;
                }
            }
        }
        finally
        {
            // postEnd always runs and the handler is always removed, even when placement throws.
            postEnd?.Invoke();
            revitIntegration.Application.Application.DocumentChanged -= OnDocumentChanged;
        }

        // Added ids can include other elements created during placement, so only an instance of
        // this symbol is returned; null when none was placed.
        foreach (ElementId id in resultList)
        {
            if (revitIntegration.Document.GetElement(id) is FamilyInstance element && element.Symbol.Id == symbol.Id)
            {
                return element;
            }
        }
        return null;
    }

    /// <summary>
    /// An element counts as hidden when it is hidden itself or when its category or any parent
    /// category is not visible in the view. For example, a visible subcategory under a hidden
    /// parent returns true.
    /// </summary>
    private static bool IsHidden(Element element, Autodesk.Revit.DB.View view)
    {
        bool result = element.IsHidden(view);
        if (false == result)
        {
            Category category = element.Category;
            while (null != category && false == result)
            {
                result = false == category.get_Visible(view);
                category = category.Parent;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the symbols for the item's PIA id that fit accesoryInfo, and gives the unfiltered
    /// list through symbols and the cached family through model. A missing or zero PIA id logs a
    /// warning and returns empty. A cached family with symbols is served from the cache; otherwise
    /// the symbols are loaded in a Transaction that commits only on success, and the cache is then
    /// refreshed or given a new entry. Returns null when loading yields nothing. The caller must
    /// not have a transaction open.
    /// </summary>
    private static List<FamilySymbol> GetCompatibleSymbols(UIDocument revitIntegration, List<ProductNew> Models, List<ProductNew> Boxes, string importItemType,
        SettingsItem camera, AccessoryInfo accesoryInfo, ref ImportExportLogger importLog, SDProgressReporter progress, out List<FamilySymbol> symbols, out FamilyInfo model)
    {
        symbols = new List<FamilySymbol>();
        model = null;
        long piaId = camera.piaId.GetValueOrDefault();

        if (piaId == 0)
        {
            importLog.AddLogItem(SDImportExportLogItemType.Warning, StringTable.Get(-510949649) + camera.name + " + " + camera.modelName + StringTable.Get(-510977749), 0);
            return new List<FamilySymbol>();
        }

        model = SDCache.GetFamily().Where(item => item.FamilyPiaId() == piaId).FirstOrDefault();
        if (model != null && model.GetFamilySymbolIds().Count > 0)
        {
            symbols = SDCache.GetCompatibleSymbols(piaId);
        }
        else
        {
            string msg = string.Format(Strings.Building_GetCameraFamilySymbol_CameraFamilyUnknown, camera.name, camera.modelName, camera.piaId);
            importLog.AddLogItem(SDImportExportLogItemType.Info, msg, 0);

            using (Transaction transaction = new Transaction(revitIntegration.Document, Strings.Building_GetCameraFamilySymbol_SetupNewCameraFamilySymbols))
            {
                transaction.Start();
                try
                {
                    bool success = true;
                    // success is overwritten by the loader's out value; only that value decides
                    // between commit and rollback.
                    symbols = FamilySymbolLoader.LoadFamilySymbols(revitIntegration, Models, Boxes, importItemType, camera, out success);
                    if (success) transaction.Commit();
                    else
                    {
                        msg = string.Format(Strings.Building_GetCameraFamilySymbol_FailedToCreateBaseFamilySymbolFor, camera.name, camera.modelName, camera.piaId);
                        importLog.AddLogItem(SDImportExportLogItemType.Error, msg, 0);
                        transaction.RollBack();
                    }
                }
                catch (Exception)
                {
                    msg = string.Format(Strings.Building_GetCameraFamilySymbol_FailedToCreateBaseFamilySymbolFor, camera.name, camera.modelName, camera.piaId);
                    importLog.AddLogItem(SDImportExportLogItemType.Error, msg, 0);

                    transaction.RollBack();
                }
            }
            if (symbols == null || symbols.Count == 0)
            {
                return null;
            }
            // A cached family that had no symbol ids is refreshed in place; otherwise a new cache
            // entry is created and returned through model.
            if (model != null)
            {
                model.RefreshSymbols(symbols);
            }
            else
            {
                model = SDCache.AddCompatibleSymbols(symbols, piaId);
            }
        }

        // Filtering happens only on the return value; the out symbols list stays unfiltered.
        return FamilySymbolLoader.FilterUnmatchedSymbols(accesoryInfo, symbols);
    }
}
