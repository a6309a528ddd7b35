/*
 * Brings camera items from site-designer settings into the open Revit model inside one transaction
 * group, which is kept only if the whole run succeeds. ImportItems clears the shared SDCache and
 * loads the product lists and an accessory family. It then strips schema links whose stored
 * element id no longer matches their element. For each item it finds the linked camera, or in
 * CreateMissing mode places a new one, and brings its type, accessories, name, comments, recording
 * scenario and lens options in line with the item. Type resolution fills a list of SettingsGroup
 * entries, which are written into their family documents and reloaded only after every item is
 * done. Family, symbol and lens-map entries written to SDCache are read back later in the same
 * run, so the order of calls matters.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using DocumentExtension = PelteDex.Classes.RevitExtensions.DocumentExtension;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Holds no instance state apart from the static logger. Anything remembered between calls lives in
/// SDCache, in the settings items (item.ElementId, item.name) or in the Revit document.
/// </summary>
internal static class CameraFamilyFactory
{
    /// <summary>
    /// PromptForPlacement posts this window message with the key code below to the Revit main
    /// window. This ends the interactive placement prompt once one instance has been added.
    /// </summary>
    private const int WmKeyDown = 0x0100;
    private const int VkEscape = 0x1B;

    /// <summary>
    /// A single logger shared by every method. Its messages are built from StringTable entries plus
    /// runtime values such as item names and element ids.
    /// </summary>
    private static readonly ILogger Logger = new ProductSelectorLogger(typeof(CameraFamilyFactory));

    /// <summary>
    /// Shorthand for importing all items with ImportMode.UpdateExisting, so cameras that cannot be
    /// found in the model are skipped rather than placed.
    /// </summary>
    public static void ImportCameras(UIDocument uiDoc, SiteDesignerSettings settings, ref ImportExportLog2 log, SDProgressReporter progress, string title)
    {
        ImportCameras(uiDoc, settings, ref log, progress, ImportMode.UpdateExisting, title);
    }

    public static void ImportCameras(UIDocument uiDoc, SiteDesignerSettings settings, ref ImportExportLog2 log, SDProgressReporter progress, ImportMode mode, string title)
    {
        // The null-conditional chain hands ImportItems a null list when the settings, their
        // payload or the item collection is missing. ImportItems then treats that as an empty run
        // and still commits an empty transaction group.
        ImportItems(uiDoc, settings, settings?.Settings?.items?.All, ref log, mode, progress, null, null, title);
    }

    public static void ImportCameras(UIDocument uiDoc, SiteDesignerSettings settings, SettingsItem item, ref ImportExportLog2 log, SDProgressReporter progress, ImportMode mode, string title)
    {
        // Wraps the single item in a one-element list so the same import pipeline, including
        // stale-link cleanup and the group-family update, runs for just this item.
        var items = new List<SettingsItem> { item };
        ImportItems(uiDoc, settings, items, ref log, mode, progress, null, null, title);
    }

    /// <summary>
    /// Runs the import. The optional beforePlacement and afterPlacement callbacks are passed
    /// through to the interactive placement prompt. Every transaction opened here or in the helpers
    /// belongs to the one TransactionGroup. A cancellation or any other exception rolls the whole
    /// group back and is then rethrown to the caller.
    /// </summary>
    private static void ImportItems(UIDocument uiDoc, SiteDesignerSettings settings, IEnumerable<SettingsItem> items, ref ImportExportLog2 log, ImportMode mode, SDProgressReporter progress, Action beforePlacement, Action afterPlacement, string title)
    {
        // Clears cached family types first, so symbols resolved in an earlier run are not reused
        // against a model that may have changed since.
        SDCache.ClearFamilyTypes();
        log.AddEntry(SDImportExportLogItemType.Info, string.Concat(title, StringTable.Get(-1962670203)), 0L);
        progress?.ReportInitialization(string.Concat(title, StringTable.Get(-1962670187)), StringTable.Get(-1962672026));
        progress?.ReportInitialization(StringTable.Get(-1962672053), StringTable.Get(-1962672044));
        SDCache.GetItemCache();
        // Both product lists are taken as snapshots once per run and passed down to every
        // symbol-loading call. They can be null when the cache returns nothing.
        List<ProductNew> redisProducts = SDCache.GetRedisProducts(uiDoc?.Document)?.ToList();
        List<ProductNew> localProducts = SDCache.GetLocalProducts(uiDoc?.Document)?.ToList();
        progress?.ReportInitialization(StringTable.Get(-1962672113), StringTable.Get(-1962671897));
        // Reads the settings already stored in the document. This is a separate object from the
        // incoming settings that drive the import, and both go to UpdateExistingElement.
        SiteDesignerSettings currentSettings = SiteDesignerHelpers.LoadSettings(uiDoc);
        // The product system defaults to one StringTable value and is switched to another only
        // when the document displays metric units. It selects which variant of product files is
        // downloaded.
        string productSystem = StringTable.Get(-1962645620);
        if (uiDoc != null && uiDoc.Document.DisplayUnitSystem == DisplayUnit.METRIC)
        {
            productSystem = StringTable.Get(-1962647441);
        }
        // Cancellation is checked before the transaction group opens and again between the major
        // steps and before each item. A user cancel therefore stops at the next checkpoint and
        // rolls back everything done so far.
        progress?.CancellationToken.ThrowIfCancellationRequested();

        using (var transactionGroup = new TransactionGroup(uiDoc?.Document, title))
        {
            try
            {
                transactionGroup.Start();
                Logger.Info($"{title}{StringTable.Get(-1962671923)}{(items != null ? items.Count() : 0)}{StringTable.Get(-1962671937)}");
                // A missing accessory family is logged as an error but does not stop the import.
                // Later calls receive null for it.
                Family accessoryFamily = LoadAccessoryFamily(uiDoc, productSystem, ref log);
                if (accessoryFamily == null)
                {
                    Logger.Error(StringTable.Get(-1962671992));
                    log.AddEntry(SDImportExportLogItemType.Error, StringTable.Get(-1962671759), 0L);
                }
                progress?.CancellationToken.ThrowIfCancellationRequested();

                int index = 0;
                var groups = new List<SettingsGroup>();
                // Null entries are dropped before counting. A null items argument becomes an empty
                // list, so the loop below simply does not run.
                List<SettingsItem> validItems = items?.Where(candidate => candidate != null).ToList() ?? new List<SettingsItem>();
                // The progress total is kept at least 1 so Initialize never gets zero. For
                // example, 0 valid items gives a total of 1, and 5 items gives 5.
                int total = validItems.Count == 0 ? 1 : validItems.Count;
                progress?.Initialize(total, 0);

                var categories = new List<BuiltInCategory>
                {
                    BuiltInCategory.OST_SecurityDevices,
                    BuiltInCategory.OST_ElectricalEquipment
                };
                // The camera candidates are gathered once, before the loop, from the two
                // categories and filtered by AxisCamera.IsZenneRia. Instances placed during this
                // run are not added to this list, so later items cannot match them.
                List<Element> cameraElements = uiDoc != null
                    ? DocumentExtension.GetElements(uiDoc.Document, categories, true).Where(element => AxisCamera.IsZenneRia(element as FamilyInstance)).ToList()
                    : null;
                Schema schema = SiteDesignerHelpers.GetSchema(uiDoc?.Document);
                // Stale links are removed before any matching, so an element carrying another
                // element's link record cannot be picked up by the link-id search.
                RemoveStaleLinks(uiDoc, cameraElements, schema, ref log);

                foreach (SettingsItem item in validItems)
                {
                    progress?.CancellationToken.ThrowIfCancellationRequested();
                    index++;
                    Logger.Debug($"{StringTable.Get(-1962671815)}{index}{StringTable.Get(-1962642564)}{total}{StringTable.Get(-1962663807)}{item.name}{StringTable.Get(-1962648497)}");
                    progress?.ReportCameraProgress(index, item.name, total);

                    Element element = FindExistingElement(uiDoc, item, cameraElements, ref log, progress);
                    // A new instance is placed only in CreateMissing mode. In UpdateExisting mode
                    // an unmatched item is skipped without further logging.
                    if (element == null && mode == ImportMode.CreateMissing)
                    {
                        // The item's installation point is looked up by item id across all maps. A
                        // missing point gives height 0.
                        Installationpoint installationPoint = settings.Settings.maps
                            .SelectMany(map => map.installationPoints)
                            .FirstOrDefault(point => point.itemId == item.id);
                        // Installation heights are stored in meters and converted to Revit
                        // internal units. For example, 3 m becomes about 9.84 internal units,
                        // since those are feet.
                        double height = UnitUtils.ConvertToInternalUnits(installationPoint?.height ?? 0d, UnitTypeId.Meters);
                        element = PlaceNewInstance(uiDoc, settings, item, redisProducts, localProducts, productSystem, accessoryFamily, ref log, ref groups, beforePlacement, afterPlacement, height);
                        // Settings, child cameras and the item-with-cameras placement run only
                        // when placement actually produced a FamilyInstance. A cancelled or
                        // refused placement leaves element null and skips the update below too.
                        if (element is FamilyInstance instance)
                        {
                            SiteDesignerApplier.ApplySettings(uiDoc, item, instance, settings);
                            SiteDesignerCameraPlacer.PlaceCameras(uiDoc, item, instance, settings, redisProducts, localProducts, productSystem, accessoryFamily, ref log, ref groups);
                            SiteDesignerPlacer.PlaceItemWithCameras(uiDoc, item, instance, settings, redisProducts, localProducts, productSystem, accessoryFamily, ref log, ref groups);
                        }
                    }

                    // Existing matches and newly placed instances both pass through the same
                    // update, so a new instance also gets its type, accessories and lenses checked
                    // against the item.
                    if (element != null)
                    {
                        UpdateExistingElement(uiDoc, redisProducts, localProducts, productSystem, accessoryFamily, item, element, currentSettings, settings, ref log, progress, ref groups, mode);
                    }
                }

                progress?.CancellationToken.ThrowIfCancellationRequested();
                // Groups collected while types were being resolved are written into their family
                // documents only here, after every item has been processed.
                UpdateGroupFamilies(uiDoc, groups, ref log, progress);
                // Assimilate merges all inner transactions into one undo step named by the title.
                transactionGroup.Assimilate();
                Logger.Info($"{title}{StringTable.Get(-1962671870)}{index}{StringTable.Get(-1962671647)}");
                log.AddEntry(SDImportExportLogItemType.Info, string.Concat(title, StringTable.Get(-1962671672)), 0L);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Each catch clause rolls back the whole group before logging and rethrowing. No
                // partial result of a failed or cancelled run stays in the model.
                transactionGroup.RollBack();
                Logger.Warning(string.Concat(title, StringTable.Get(-1962671703)));
                log.AddEntry(SDImportExportLogItemType.Warning, string.Concat(title, StringTable.Get(-1962671510)), 0L);
                throw;
            }
            catch (System.OperationCanceledException)
            {
                transactionGroup.RollBack();
                Logger.Warning(string.Concat(title, StringTable.Get(-1962671510)));
                log.AddEntry(SDImportExportLogItemType.Warning, string.Concat(title, StringTable.Get(-1962671510)), 0L);
                throw;
            }
            catch (Exception ex)
            {
                transactionGroup.RollBack();
                Logger.Error(string.Concat(title, StringTable.Get(-1962671521), ex.Message, StringTable.Get(-1962671569)), ex);
                log.AddEntry(SDImportExportLogItemType.Error, string.Concat(title, StringTable.Get(-1962671521), ex.Message, StringTable.Get(-1962671569)), 0L);
                throw;
            }
        }
    }

    /// <summary>
    /// For each collected group, opens its family for editing and sets the accessory parameters of
    /// each matching family type to the stored accessory element ids, then loads the edited family
    /// back into the project. Failures are logged per group and the loop moves on, so one bad group
    /// does not stop the others.
    /// </summary>
    private static void UpdateGroupFamilies(UIDocument uiDoc, List<SettingsGroup> groups, ref ImportExportLog2 log, SDProgressReporter progress)
    {
        int index = 0;
        foreach (SettingsGroup group in groups)
        {
            index++;
            try
            {
                // The group records the id of the family element in the project. If that id no
                // longer resolves to a Family, the group is reported and skipped.
                Family family = uiDoc.Document.GetElement(group.GetGroupElementId()) as Family;
                if (family == null)
                {
                    Logger.Error(string.Concat(StringTable.Get(-1962671602), group.GetGroupName(), StringTable.Get(-1962671385)));
                    log.AddEntry(SDImportExportLogItemType.Error, string.Concat(StringTable.Get(-1962671412), group.GetGroupName()), 0L);
                    continue;
                }

                log.AddEntry(SDImportExportLogItemType.Info, string.Concat(StringTable.Get(-1962671412), family.Name), 0L);
                string message = string.Concat(StringTable.Get(-1962671412), family.Name);
                progress?.ReportCameraProgress(index, family.Name, groups.Count);
                log.AddEntry(SDImportExportLogItemType.Info, message, 0L);

                // EditFamily opens a separate family document. The transaction below belongs to
                // that document, not to the project's transaction group.
                Document familyDocument = uiDoc.Document.EditFamily(family);
                if (familyDocument == null)
                {
                    continue;
                }

                FamilyManager familyManager = familyDocument.FamilyManager;
                using (var transaction = new Transaction(familyDocument, StringTable.Get(-1962671428)))
                {
                    transaction.Start();
                    try
                    {
                        foreach (ExportRecord record in group.GetItems())
                        {
                            FamilyType familyType = null;
                            // Family types are matched to the record title case-insensitively, and
                            // the first match wins. A record with no matching type is logged, and
                            // the remaining records are still processed.
                            foreach (FamilyType type in familyManager.Types)
                            {
                                if (type.Name.Equals(record.GetTitle(), StringComparison.OrdinalIgnoreCase))
                                {
                                    familyType = type;
                                    break;
                                }
                            }

                            if (familyType == null)
                            {
                                log.AddEntry(SDImportExportLogItemType.Error, string.Concat(StringTable.Get(-1962671487), family.Name), 0L);
                            }
                            else
                            {
                                // CurrentType must be switched before Set, because
                                // FamilyManager.Set writes the value for whichever type is
                                // current.
                                familyManager.CurrentType = familyType;
                                foreach (AccessoryCacheEntry entry in record.GetItems())
                                {
                                    // Parameters are looked up by the entry's label. A label with
                                    // no parameter in the family is skipped silently.
                                    FamilyParameter parameter = familyManager.get_Parameter(entry.GetLabel());
                                    if (parameter != null)
                                    {
                                        familyManager.Set(parameter, new ElementId(entry.GetAccessoryInfo().GetAccessoryId()));
                                    }
                                }
                            }
                        }
                        // One commit covers all records of the group. Any exception while setting
                        // values rolls back every record of this group together.
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        log.AddEntry(SDImportExportLogItemType.Error, string.Concat(StringTable.Get(-1962671244), group.GetGroupName()), 0L);
                        transaction.RollBack();
                    }
                }

                // The family document is loaded back into the project after the transaction either
                // committed or rolled back. An exception from EditFamily or LoadFamily falls to
                // the outer catch for this group.
                familyDocument.LoadFamily(uiDoc.Document, new CalviRix.Class.FamilyLoadOptions());
            }
            catch (Exception)
            {
                log.AddEntry(SDImportExportLogItemType.Error, string.Concat(StringTable.Get(-1962671275), group.GetGroupName()), 0L);
            }
        }
    }

    /// <summary>
    /// Makes sure the accessory family is in the project. It builds a product descriptor from fixed
    /// StringTable values, downloads its files to the standard folder, and returns the project
    /// family of the same name if one exists. Otherwise it loads the downloaded family file in its
    /// own transaction. Returns null if no file is found or the load throws.
    /// </summary>
    private static Family LoadAccessoryFamily(UIDocument uiDoc, string productSystem, ref ImportExportLog2 log)
    {
        Family family = null;
        var product = new ProductNew();
        product.Name = StringTable.Get(-1962671347);
        product.Files = new Files();
        product.ProductSystem = productSystem;
        product.Files.Filename = StringTable.Get(-1962671342);
        product.Files.Rfa = StringTable.Get(-1962671119);
        product.Files.Txt = StringTable.Get(-1962671347);
        product.Files.File = StringTable.Get(-1962671347);

        string folder = ProductDownloader.GetStandardFolder();
        Logger.Debug(StringTable.Get(-1962671142) + folder);
        // The download runs even when the family is already in the project, because the name check
        // comes after it.
        List<FileInfo> files = ProductDownloader.DownloadProductFiles(folder, product);
        // The family file is the first downloaded file whose lower-cased extension contains the
        // StringTable marker. With no such file, familyFileInfo stays null.
        FileInfo familyFileInfo = files?.Where(file => file.Extension.ToLower().Contains(StringTable.Get(-1962642967))).FirstOrDefault();

        string familyName = product.Files.Filename;
        // The match against families already in the document is case-insensitive on the
        // descriptor's Filename.
        family = DocumentExtension.GetElements<Family>(uiDoc.Document).FirstOrDefault(candidate => candidate.Name.Equals(familyName, StringComparison.OrdinalIgnoreCase));
        if (family != null)
        {
            return family;
        }

        FileInfo familyFile = familyFileInfo != null ? new FileInfo(familyFileInfo.FullName) : null;
        var loadOptions = new CalviRix.Class.Commands.AlwaysReloadFamilyOptions();
        if (familyFile != null && familyFile.Exists)
        {
            // This transaction opens inside the caller's transaction group, so it is merged into
            // the import's single undo step or rolled back with it.
            using (var transaction = new Transaction(uiDoc.Document, StringTable.Get(-1962668936)))
            {
                transaction.Start();
                try
                {
                    uiDoc.Document.LoadFamily(familyFile.FullName, loadOptions, out family);
                }
                catch (Exception ex)
                {
                    Logger.Error(StringTable.Get(-1962668974) + ex.Message, ex);
                    log.AddEntry(SDImportExportLogItemType.Error, StringTable.Get(-1962668974) + ex.Message, 0L);
                    // Returning from inside the using block disposes the started, uncommitted
                    // transaction. Revit then rolls it back, so a failed load leaves nothing
                    // behind.
                    return null;
                }
                transaction.Commit();
            }
        }
        return family;
    }

    /// <summary>
    /// Deletes the schema entity from camera elements whose stored element id differs from their
    /// own id while still carrying a link id. Those records would otherwise let two elements answer
    /// to the same link. Nothing happens when there are no candidates, no schema, or no stale
    /// entries.
    /// </summary>
    private static void RemoveStaleLinks(UIDocument uiDoc, List<Element> elements, Schema schema, ref ImportExportLog2 log)
    {
        if (elements == null || elements.Count == 0 || schema == null)
        {
            return;
        }

        Dictionary<ElementId, CameraItemInfo> itemInfos = SiteDesignerHelpers.GetCameraItemInfos(uiDoc, elements.Select(element => element.Id).ToList(), null);
        // An entry counts as stale only if all three conditions hold. It has a stored ElementId,
        // that id differs from the element actually holding the record, and its link id is
        // non-empty. For example, a record saying element 100 that is found on element 250 with
        // link "L1" is stale.
        List<ElementId> staleIds = itemInfos
            .Where(entry => entry.Value?.ElementId != null
                && entry.Value.ElementId.Value != ElementIdExtension.GetValue(entry.Key)
                && !string.IsNullOrEmpty(entry.Value.SiteDesignerLinkId))
            .Select(entry => entry.Key)
            .ToList();
        if (staleIds.Count == 0)
        {
            return;
        }

        // All deletions share one transaction, and the count logged afterwards is the number of
        // stale ids found, including ids whose element could not be fetched.
        using (var transaction = new Transaction(uiDoc.Document, StringTable.Get(-1962652240)))
        {
            transaction.Start();
            foreach (ElementId id in staleIds)
            {
                Element element = uiDoc.Document.GetElement(id);
                if (element != null)
                {
                    // The entity is deleted only when the element really has one for this schema,
                    // so elements without stored data are left untouched.
                    Entity entity = element.GetEntity(schema);
                    if (entity?.Schema != null)
                    {
                        element.DeleteEntity(schema);
                    }
                }
                Logger.Info($"{StringTable.Get(-1962652265)}{ElementIdExtension.GetValue(id)}{StringTable.Get(-1962652068)}");
            }
            transaction.Commit();
        }

        log.AddEntry(SDImportExportLogItemType.Info, $"{StringTable.Get(-1962669031)}{staleIds.Count}{StringTable.Get(-1962668815)}", 0L);
        Logger.Info($"{StringTable.Get(-1962668698)}{staleIds.Count}{StringTable.Get(-1962668719)}");
    }

    /// <summary>
    /// Finds the model element for an item. It first looks for a schema record whose link id equals
    /// item.linkedId and whose stored element id is either absent or matches its host. If that
    /// finds nothing, it compares item.linkedId with a StringTable prefix followed by each
    /// element's UniqueId. Returns null when neither rule matches. The caller's element list must
    /// not be null.
    /// </summary>
    private static Element FindExistingElement(UIDocument uiDoc, SettingsItem item, List<Element> elements, ref ImportExportLog2 log, SDProgressReporter progress)
    {
        Logger.Debug($"{StringTable.Get(-1962668744)}{item.name}{StringTable.Get(-1962668772)}{item.linkedId ?? StringTable.Get(-1962654520)}{StringTable.Get(-1962648497)}");
        log.AddEntry(SDImportExportLogItemType.Info, StringTable.Get(-1962668569) + item.name, 0L);
        // Camera item infos are read afresh for every item, so links written by earlier placements
        // in this run are visible here, though only for elements already in the list.
        Dictionary<ElementId, CameraItemInfo> itemInfos = SiteDesignerHelpers.GetCameraItemInfos(uiDoc, elements.Select(element => element.Id).ToList(), null);

        Element found = null;
        // An empty link id is only warned about. The search below still runs with the empty value.
        if (string.IsNullOrEmpty(item.linkedId))
        {
            Logger.Warning(StringTable.Get(-1962668604) + item.name + StringTable.Get(-1962668585));
        }

        List<KeyValuePair<ElementId, CameraItemInfo>> linkedEntries = itemInfos
            .Where(entry => entry.Value.SiteDesignerLinkId == item.linkedId
                && (!entry.Value.ElementId.HasValue || entry.Value.ElementId.Value == ElementIdExtension.GetValue(entry.Key)))
            .ToList();
        if (linkedEntries.Count != 0)
        {
            // When several elements carry the same link, the first in dictionary order is used.
            ElementId linkedElementId = linkedEntries.First().Key;
            found = elements.Where(element => element.Id == linkedElementId).FirstOrDefault();
        }

        if (found == null)
        {
            // This fallback covers items whose link was built from an element's UniqueId instead
            // of a stored schema record.
            found = elements.Where(element => StringTable.Get(-1962647815) + element.UniqueId == item.linkedId).FirstOrDefault();
        }
        return found;
    }

    /// <summary>
    /// Brings one matched element in line with its settings item. It records the element id on the
    /// item. If the accessory configuration differs, it switches to a matching or newly duplicated
    /// type. It then updates comments, camera name, recording scenario and lens options in one
    /// transaction. Non-family elements and cameras with PIAID 0 are logged as warnings and left
    /// unchanged.
    /// </summary>
    private static void UpdateExistingElement(UIDocument uiDoc, List<ProductNew> redisProducts, List<ProductNew> localProducts, string productSystem, Family accessoryFamily, SettingsItem item, Element element, SiteDesignerSettings currentSettings, SiteDesignerSettings settings, ref ImportExportLog2 log, SDProgressReporter progress, ref List<SettingsGroup> groups, ImportMode mode)
    {
        log.AddEntry(SDImportExportLogItemType.Info, $"{StringTable.Get(-1962668656)}{item.name}{StringTable.Get(-1962668428)}{item.piaId}{StringTable.Get(-1962651270)}", 0L);
        // Stored on the item before any checks, so even an element that is then rejected stays
        // linked to the item's ElementId.
        item.ElementId = element.Id.Value;
        FamilyInstance instance = element as FamilyInstance;
        if (instance == null)
        {
            log.AddEntry(SDImportExportLogItemType.Warning, $"{StringTable.Get(-1962668473)}{item.ElementId}{StringTable.Get(-1962640706)}{item?.modelName}{StringTable.Get(-1962668504)}", 0L);
            return;
        }

        AxisCamera camera = new AxisCamera(element);
        if (camera == null || camera.PIAID == 0)
        {
            log.AddEntry(SDImportExportLogItemType.Warning, $"{StringTable.Get(-1962668473)}{item.ElementId}{StringTable.Get(-1962640706)}{item?.modelName}{StringTable.Get(-1962668536)}", 0L);
            return;
        }

        // AccessoryInfo is built from the item's accessory list. Match compares it with the
        // camera's current configuration, and a mismatch is what triggers the type change below.
        var accessoryInfo = new AccessoryInfo(item);
        if (!accessoryInfo.Match(camera))
        {
            string message = $"{StringTable.Get(-1962668307)}{item.name}{StringTable.Get(-1962640706)}{item.modelName}{StringTable.Get(-1962668428)}{item.piaId}{StringTable.Get(-1962651270)}";
            log.AddEntry(SDImportExportLogItemType.Info, message, 0L);
            // The returned list holds the loaded symbols after ExcludeMatchingSymbols filtered
            // them. allSymbols holds the unfiltered set, and familyInfo is the SDCache entry for
            // the product.
            List<FamilySymbol> symbols = LoadMatchingSymbols(uiDoc, redisProducts, localProducts, productSystem, item, accessoryInfo, ref log, progress, out List<FamilySymbol> allSymbols, out FamilyInfo familyInfo);
            // No symbols at all means the product's family could not be found or loaded. The type
            // cannot be changed, so the method returns before updating names or lenses.
            if (allSymbols == null || allSymbols.Count == 0)
            {
                string error = $"{StringTable.Get(-1962668352)}{item.name}{StringTable.Get(-1962640706)}{item.modelName}{StringTable.Get(-1962668402)}{item.piaId}{StringTable.Get(-1962651270)}";
                log.AddEntry(SDImportExportLogItemType.Error, error, 0L);
                return;
            }

            // An empty filtered list with a non-empty full list means no existing type fits the
            // accessory set, so a new type is created from the camera's current family.
            if (symbols == null || symbols.Count == 0)
            {
                string warning = $"{StringTable.Get(-1962668392)}{item.name}{StringTable.Get(-1962640706)}{item.modelName}{StringTable.Get(-1962668428)}{item.piaId}{StringTable.Get(-1962668211)}";
                log.AddEntry(SDImportExportLogItemType.Warning, warning, 0L);
                // Accessories are seeded into the cache entry from the camera's type only when the
                // entry has none yet.
                if (familyInfo != null && familyInfo?.GetFamilyAccessories() == null)
                {
                    familyInfo.SetFamilyAccessories(camera.GetFamilyTypeAccessories());
                }

                // ResolveCameraType commits its own transactions and may add to groups. The
                // accessory parameters are then written in a separate transaction so that a
                // failure there keeps the new type.
                FamilySymbol newSymbol = ResolveCameraType(uiDoc, camera.FamilySymbol.Family, accessoryFamily, item?.environment?.piaId, item?.modelName, accessoryInfo, ref groups);
                if (newSymbol != null)
                {
                    symbols.Add(newSymbol);
                    using (var transaction = new Transaction(uiDoc.Document, StringTable.Get(-1962668247)))
                    {
                        transaction.Start();
                        try
                        {
                            ApplyAccessoryParameters(uiDoc, item, newSymbol);
                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            string error = $"{StringTable.Get(-1962668278)}{item.name}{StringTable.Get(-1962640706)}{item.modelName}{StringTable.Get(-1962668428)}{item.piaId}{StringTable.Get(-1962651270)}";
                            Logger.Error(error + StringTable.Get(-1962649176) + ex.Message, ex);
                            log.AddEntry(SDImportExportLogItemType.Error, error, 0L);
                            transaction.RollBack();
                        }
                    }
                }
            }

            log.AddEntry(SDImportExportLogItemType.Info, StringTable.Get(-1962668052), 0L);
            // AssignSymbol picks from symbols, which may now include the new type. The assignment
            // and the housing fix share one transaction and roll back together.
            using (var transaction = new Transaction(uiDoc.Document, StringTable.Get(-1962668043)))
            {
                transaction.Start();
                try
                {
                    FamilySymbolHelper.AssignSymbol(item, instance, symbols);
                    // The housing parameter is written only on families whose lower-cased family
                    // name contains the StringTable marker, and only when its integer value
                    // differs from accessoryInfo.Housing.
                    if (instance.Symbol.FamilyName.ToLowerInvariant().Contains(StringTable.Get(-1962650984)))
                    {
                        Parameter housingParameter = instance.Symbol.LookupParameter(StringTable.Get(-1962645883));
                        if (housingParameter != null && housingParameter.AsInteger() != accessoryInfo.Housing)
                        {
                            housingParameter.Set((int)accessoryInfo.Housing);
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception)
                {
                    string error = $"{StringTable.Get(-1962668072)}{item.name}{StringTable.Get(-1962640706)}{item.modelName}{StringTable.Get(-1962668428)}{item.piaId}{StringTable.Get(-1962651270)}";
                    log.AddEntry(SDImportExportLogItemType.Error, error, 0L);
                    transaction.RollBack();
                }
            }
        }

        // The staleness check runs before the write transaction and before the cache entry exists.
        // The item is cast to the settings Camera type, so a non-camera item gives null and is
        // reported as not stale.
        bool lensesChanged = IsLensAssignmentStale(uiDoc, camera, item as PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Camera);
        if (lensesChanged)
        {
            // The lens map parsed from the camera's family formula is stored under the camera's
            // PIAID. ApplyLensAssignments reads it back from SDCache, so this must happen before
            // that call.
            SDCache.AddEntry(camera.PIAID, ReadLensIdMap(camera));
        }

        // The lens updates run inside this transaction because ApplyLensAssignments opens
        // SubTransactions, which need an open transaction on the document.
        using (var transaction = new Transaction(uiDoc.Document, StringTable.Get(-1962668101)))
        {
            transaction.Start();
            try
            {
                ApplyComments(element, item);
                ApplyCameraName(element, item);
                ApplyRecordingScenario(element, item);
                if (lensesChanged)
                {
                    ApplyLensAssignments(uiDoc, camera, item as PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Camera);
                }
                transaction.Commit();
            }
            catch (Exception)
            {
                transaction.RollBack();
                string error = $"{StringTable.Get(-1962669979)}{item.name}{StringTable.Get(-1962640706)}{item.modelName}{StringTable.Get(-1962668428)}{item.piaId}{StringTable.Get(-1962651270)}";
                log.AddEntry(SDImportExportLogItemType.Error, error, 0L);
            }
        }
    }

    /// <summary>
    /// Flattens the accessory tree depth-first, listing each parent before its children. For
    /// example, A with children B (which holds C) and D yields A, B, C, D. A null list yields
    /// nothing.
    /// </summary>
    internal static IEnumerable<Accessory> EnumerateAccessories(List<Accessory> accessories)
    {
        if (accessories == null)
        {
            yield break;
        }

        foreach (Accessory accessory in accessories)
        {
            yield return accessory;
            if (accessory.accessories != null)
            {
                foreach (Accessory child in EnumerateAccessories(accessory.accessories))
                {
                    yield return child;
                }
            }
        }
    }

    /// <summary>
    /// Writes three type parameters on the symbol: the mount model, the joined accessory model
    /// names, and the symbol's own name. Parameters that are missing or read-only are skipped. An
    /// empty mount or accessory value leaves the existing text in place. The caller must have a
    /// transaction open.
    /// </summary>
    public static void ApplyAccessoryParameters(UIDocument uiDoc, SettingsItem item, FamilySymbol symbol)
    {
        List<Accessory> accessories = EnumerateAccessories(item.accessories).ToList();

        Parameter mountParameter = symbol.LookupParameter(StringTable.Get(-1962669993));
        if (mountParameter != null && !mountParameter.IsReadOnly)
        {
            // The mount is the first accessory in tree order whose lower-cased model name contains
            // the StringTable marker. Other matches are ignored.
            string mountModel = accessories
                .Where(accessory => accessory.modelName != null && accessory.modelName.ToLowerInvariant().Contains(StringTable.Get(-1962670091)))
                .FirstOrDefault()?.modelName;
            if (!string.IsNullOrEmpty(mountModel))
            {
                mountParameter.Set(mountModel);
            }
        }

        Parameter accessoriesParameter = symbol.LookupParameter(StringTable.Get(-1962670043));
        if (accessoriesParameter != null && !accessoriesParameter.IsReadOnly)
        {
            // Blank model names are left out before joining, so no empty slots appear between
            // separators.
            string accessoryNames = string.Join(StringTable.Get(-1962640706), accessories
                .Where(accessory => !string.IsNullOrWhiteSpace(accessory.modelName))
                .Select(accessory => accessory.modelName));
            if (!string.IsNullOrEmpty(accessoryNames))
            {
                accessoriesParameter.Set(accessoryNames);
            }
        }

        Parameter typeNameParameter = symbol.LookupParameter(StringTable.Get(-1962645845));
        if (typeNameParameter != null && !typeNameParameter.IsReadOnly)
        {
            typeNameParameter.Set(symbol.Name);
        }
    }

    /// <summary>
    /// Creates a new camera type in cameraFamily for the given accessory set. The base name comes
    /// from accessoryInfo and is made unique with a numeric suffix. A template symbol is chosen and
    /// duplicated, its environment parameter is set, and accessory parameters are collected into
    /// groups. Returns null when no template exists or the duplicate fails. The name step uses the
    /// environmentId argument, while the template search reads the environment id from
    /// accessoryInfo's item.
    /// </summary>
    public static FamilySymbol ResolveCameraType(UIDocument uiDoc, Family cameraFamily, Family accessoryFamily, long? environmentId, string modelName, AccessoryInfo accessoryInfo, ref List<SettingsGroup> groups)
    {
        string baseTypeName = accessoryInfo.GetCameraTypeName(modelName, environmentId);
        var existingNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var existingSymbols = new HashSet<FamilySymbol>();
        foreach (ElementId symbolId in cameraFamily.GetFamilySymbolIds())
        {
            if (uiDoc.Document.GetElement(symbolId) is FamilySymbol existing)
            {
                existingNames.Add(existing.Name);
                existingSymbols.Add(existing);
            }
        }

        // The suffix counts up until a free name appears, compared case-insensitively. For
        // example, with "T" and "T" + separator + "1" taken, the loop yields "T" + separator +
        // "2".
        string typeName = baseTypeName;
        int suffix = 1;
        while (existingNames.Contains(typeName))
        {
            typeName = $"{baseTypeName}{StringTable.Get(-1962670069)}{suffix}";
            suffix++;
        }

        FamilySymbol newSymbol = null;
        using (var transaction = new Transaction(uiDoc.Document, StringTable.Get(-1962670078)))
        {
            FamilySymbol template = null;
            // A positive environment id first selects an existing symbol whose environment
            // parameter equals it. The parameter may be stored as an integer, a double (truncated)
            // or a string (parsed, 0 on failure).
            long environmentPiaId = accessoryInfo.SettingsItem?.environment?.piaId ?? 0L;
            if (environmentPiaId > 0L)
            {
                foreach (ElementId symbolId in cameraFamily.GetFamilySymbolIds())
                {
                    if (uiDoc.Document.GetElement(symbolId) is FamilySymbol candidate)
                    {
                        Parameter environmentParameter = candidate.LookupParameter(StringTable.Get(-1962647233));
                        if (environmentParameter != null && environmentParameter.HasValue)
                        {
                            long value = 0L;
                            if (environmentParameter.StorageType == StorageType.Integer)
                            {
                                value = environmentParameter.AsInteger();
                            }
                            else if (environmentParameter.StorageType == StorageType.Double)
                            {
                                value = (long)environmentParameter.AsDouble();
                            }
                            else if (environmentParameter.StorageType == StorageType.String)
                            {
                                long.TryParse(environmentParameter.AsString(), out value);
                            }

                            if (value == environmentPiaId)
                            {
                                template = candidate;
                                break;
                            }
                        }
                    }
                }
            }

            // Without an environment match, the fallbacks run in order. First a name ending with
            // one marker, then a name containing it, then a name containing a second marker, and
            // finally the family's first symbol.
            if (template == null)
            {
                template = existingSymbols.Where(symbol => symbol.Name.ToLowerInvariant().EndsWith(StringTable.Get(-1962670117))).FirstOrDefault();
                if (template == null)
                {
                    template = existingSymbols.Where(symbol => symbol.Name.ToLowerInvariant().Contains(StringTable.Get(-1962670117))).FirstOrDefault();
                }
                if (template == null)
                {
                    template = existingSymbols.Where(symbol => symbol.Name.ToLowerInvariant().Contains(StringTable.Get(-1962670166))).FirstOrDefault();
                }
                if (template == null)
                {
                    template = uiDoc.Document.GetElement(cameraFamily.GetFamilySymbolIds().FirstOrDefault()) as FamilySymbol;
                }
            }

            // Returning here leaves the transaction unstarted, so nothing has been changed in the
            // document.
            if (template == null)
            {
                return null;
            }

            transaction.Start();
            try
            {
                newSymbol = template.Duplicate(typeName) as FamilySymbol;
                Parameter environmentParameter = newSymbol.LookupParameter(StringTable.Get(-1962647233));
                // The parameter is rewritten only when its string value differs from the id's
                // text. An id of 0 writes a fixed StringTable value, and any other id writes its
                // decimal text.
                if (environmentParameter != null && environmentParameter.AsString() != environmentPiaId.ToString())
                {
                    if (environmentPiaId == 0L)
                    {
                        environmentParameter.Set(StringTable.Get(-1962645929));
                    }
                    else
                    {
                        environmentParameter.Set(environmentPiaId.ToString());
                    }
                }
                transaction.Commit();
            }
            catch (Exception)
            {
                transaction.RollBack();
                newSymbol = null;
            }
        }

        // Accessory parameters are collected only for a duplicate that succeeded. Regenerate is
        // called before commit so the changes are applied to the new type.
        using (var transaction = new Transaction(uiDoc.Document, StringTable.Get(-1962670058)))
        {
            if (newSymbol != null)
            {
                transaction.Start();
                AccessoryPlacer.CollectAccessoryParameters(uiDoc, newSymbol, accessoryFamily, accessoryInfo, ref groups);
                uiDoc.Document.Regenerate();
                transaction.Commit();
                // Activation happens after the commit, outside any transaction opened here, so the
                // caller's context must allow it.
                if (!newSymbol.IsActive)
                {
                    newSymbol.Activate();
                }
            }
        }
        return newSymbol;
    }

    /// <summary>
    /// Writes item.notes into the instance comments only when they differ from the current value,
    /// so unchanged elements are not modified.
    /// </summary>
    private static void ApplyComments(Element element, SettingsItem item)
    {
        Parameter commentsParameter = element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
        if (commentsParameter != null)
        {
            string currentComments = commentsParameter.AsString();
            if (item.notes != currentComments)
            {
                commentsParameter.Set(item.notes);
            }
        }
    }

    /// <summary>
    /// Sets the element's camera name from the item. When the item has no usable name it falls back
    /// to modelShortName and then modelName, and writes that fallback back into item.name. The name
    /// is applied only when it differs from the current one, is non-empty, and its trimmed text is
    /// not the StringTable placeholder. The three parameter lookups only feed diagnostics, and
    /// SiteDesignerSettings.SetCameraName does the actual write.
    /// </summary>
    private static void ApplyCameraName(Element element, SettingsItem item)
    {
        string name = SiteDesignerSettings.GetCameraName(item);
        if (string.IsNullOrWhiteSpace(name))
        {
            name = item.modelShortName ?? item.modelName ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(name))
            {
                item.name = name;
            }
        }

        string currentName = SiteDesignerSettings.GetCameraName(element);
        Logger.Debug($"{StringTable.Get(-1962669832)}{element.Name}{StringTable.Get(-1962659244)}{element.Id}{StringTable.Get(-1962651270)}");
        Logger.Debug($"{StringTable.Get(-1962669859)}{currentName}{StringTable.Get(-1962669904)}{name}{StringTable.Get(-1962648497)}");

        if (currentName != name && name.Trim() != StringTable.Get(-1962647698) && !string.IsNullOrEmpty(name))
        {
            if (element is FamilyInstance instance)
            {
                Parameter firstNameParameter = instance.LookupParameter(StringTable.Get(-1962669925));
                Parameter secondNameParameter = instance.LookupParameter(StringTable.Get(-1962669719));
                Parameter thirdNameParameter = instance.LookupParameter(StringTable.Get(-1962640715));
                Logger.Debug($"{StringTable.Get(-1962669704)}{firstNameParameter != null}{StringTable.Get(-1962669766)}{secondNameParameter != null}{StringTable.Get(-1962669811)}{thirdNameParameter != null}");
                if (firstNameParameter != null)
                {
                    Logger.Debug($"{StringTable.Get(-1962669794)}{firstNameParameter.IsReadOnly}");
                }
                else if (secondNameParameter != null)
                {
                    Logger.Debug($"{StringTable.Get(-1962669616)}{secondNameParameter.IsReadOnly}");
                }
                else if (thirdNameParameter != null)
                {
                    Logger.Debug($"{StringTable.Get(-1962669461)}{thirdNameParameter.IsReadOnly}");
                }
                else
                {
                    Logger.Warning($"{StringTable.Get(-1962669484)}{element.Id}");
                }
            }

            // SetCameraName reports whether the write succeeded, and a failure is only logged.
            // Callers have the surrounding transaction open.
            if (SiteDesignerSettings.SetCameraName(element, name))
            {
                Logger.Info($"{StringTable.Get(-1962669545)}{name}{StringTable.Get(-1962669349)}{element.Id}");
            }
            else
            {
                Logger.Warning($"{StringTable.Get(-1962669394)}{name}{StringTable.Get(-1962669349)}{element.Id}");
            }
        }
        else if (currentName == name)
        {
            Logger.Debug(StringTable.Get(-1962669411) + currentName + StringTable.Get(-1962669241));
        }
        else
        {
            Logger.Debug(StringTable.Get(-1962669218));
        }
    }

    /// <summary>
    /// Copies recordingScenarioName into the named instance parameter when it differs from the
    /// current value. Elements without the parameter are left unchanged.
    /// </summary>
    private static void ApplyRecordingScenario(Element element, SettingsItem item)
    {
        Parameter scenarioParameter = element.LookupParameter(StringTable.Get(-1962662518));
        if (scenarioParameter != null)
        {
            string currentScenario = scenarioParameter.AsString();
            if (item.recordingScenarioName != currentScenario)
            {
                scenarioParameter.Set(item.recordingScenarioName);
            }
        }
    }

    /// <summary>
    /// Sets the instance elevation from the item's installation point. The point is found by item
    /// id across all maps, and its meters are converted to internal units. A missing point or a
    /// height of 0 leaves the elevation alone, as does a missing or read-only parameter.
    /// </summary>
    private static void ApplyMountingHeight(Element element, SettingsItem item, SiteDesignerSettings settings)
    {
        Installationpoint installationPoint = settings.Settings.maps
            .SelectMany(map => map.installationPoints)
            .FirstOrDefault(point => point.itemId == item.id);
        if (installationPoint != null)
        {
            double height = UnitUtils.ConvertToInternalUnits(installationPoint?.height ?? 0d, UnitTypeId.Meters);
            if (height != 0d)
            {
                Parameter elevationParameter = element.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                if (elevationParameter != null && !elevationParameter.IsReadOnly)
                {
                    elevationParameter.Set(height);
                    Logger.Debug($"{StringTable.Get(-1962669307)}{height}");
                }
            }
        }
    }

    /// <summary>
    /// Applies name, comments, recording scenario and mounting height in that order. A null element
    /// or item makes the call do nothing. The caller must have a transaction open, and settings
    /// must carry maps for the height step.
    /// </summary>
    public static void ApplySettingsItem(Element element, SettingsItem item, SiteDesignerSettings settings)
    {
        if (element == null || item == null)
        {
            return;
        }

        ApplyCameraName(element, item);
        ApplyComments(element, item);
        ApplyRecordingScenario(element, item);
        ApplyMountingHeight(element, item, settings);
    }

    /// <summary>
    /// Parses the camera family's formula into a map from lens-option index to lens id. Each regex
    /// match supplies a key, an option number and a lens id. Keys containing the StringTable marker
    /// map to index 0, and the rest use their option number. The first entry wins for both index
    /// and lens id. For example, matches (option 2, lens 500) then (option 3, lens 500) keep only
    /// 2→500.
    /// </summary>
    internal static Dictionary<int, long> ReadLensIdMap(AxisCamera camera)
    {
        var lensIds = new Dictionary<int, long>();
        string formula = camera.GetFormulaFromFamily();
        // The preview only feeds the debug log. It is cut to 120 characters, with a different
        // closing string when the formula is longer.
        string preview = string.IsNullOrEmpty(formula)
            ? StringTable.Get(-1962669123)
            : StringTable.Get(-1962648497) + formula.Substring(0, Math.Min(120, formula.Length)) + (formula.Length > 120 ? StringTable.Get(-1962669145) : StringTable.Get(-1962648497));
        Logger.Debug($"{StringTable.Get(-1962669068)}{camera.PIAID}{StringTable.Get(-1962669097)}{preview}{StringTable.Get(-1962640326)}");

        if (string.IsNullOrEmpty(formula))
        {
            Logger.Debug($"{StringTable.Get(-1962669068)}{camera.PIAID}{StringTable.Get(-1962609586)}");
            return lensIds;
        }

        foreach (Match match in Regex.Matches(formula, StringTable.Get(-1962609639), RegexOptions.IgnoreCase))
        {
            // Matches with fewer than four groups, or whose option or lens id does not parse as a
            // number, are skipped.
            if (match.Groups.Count >= 4)
            {
                string key = match.Groups[1].Value;
                if (int.TryParse(match.Groups[2].Value, out int option) && long.TryParse(match.Groups[3].Value, out long lensId))
                {
                    int index = key.Contains(StringTable.Get(-1962609504)) ? 0 : option;
                    if (!lensIds.ContainsKey(index) && !lensIds.ContainsValue(lensId))
                    {
                        lensIds.Add(index, lensId);
                    }
                }
            }
        }

        // The fallback pattern fills index 0 only when it is still free and its lens id is not
        // already mapped, so it never overrides the main matches.
        Match fallback = Regex.Match(formula, StringTable.Get(-1962609480));
        if (fallback.Success && fallback.Groups.Count >= 3)
        {
            if (long.TryParse(fallback.Groups[2].Value, out long fallbackLensId))
            {
                if (!lensIds.ContainsKey(0) && !lensIds.ContainsValue(fallbackLensId))
                {
                    lensIds.Add(0, fallbackLensId);
                }
            }
        }

        if (lensIds.Count > 0)
        {
            string entries = string.Join(StringTable.Get(-1962640706), lensIds.Select(entry => $"{StringTable.Get(-1962670172)}{entry.Key}{StringTable.Get(-1962670158)}{entry.Value}"));
            Logger.Debug($"{StringTable.Get(-1962669068)}{camera.PIAID}{StringTable.Get(-1962609520)}{lensIds.Count}{StringTable.Get(-1962609283)}{entries}{StringTable.Get(-1962654739)}");
        }
        else
        {
            Logger.Debug($"{StringTable.Get(-1962669068)}{camera.PIAID}{StringTable.Get(-1962609343)}");
        }
        return lensIds;
    }

    /// <summary>
    /// Reports whether any lens in the settings camera differs from the lens the model camera
    /// currently uses. A single-view camera compares sensor 0 only. A multi-view camera maps each
    /// field-of-view id to a sensor from 1 to 4 by its StringTable marker and compares against the
    /// settings lens with index sensor - 1. Sensors without a settings lens are ignored, and a null
    /// settings camera gives false.
    /// </summary>
    public static bool IsLensAssignmentStale(UIDocument uiDoc, AxisCamera camera, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Camera settingsCamera)
    {
        if (settingsCamera == null)
        {
            return false;
        }

        int sensor = 1;
        if (camera.FOV.Count <= 1)
        {
            Lens lens = settingsCamera.lenses.Where(candidate => candidate.sensorIndex == 0).FirstOrDefault();
            long lensId = ImageSensorManager.GetLensId(camera, 0, out _);
            if (lens == null)
            {
                return false;
            }
            return lens.piaId != lensId;
        }

        // An FOV id matching none of the four markers keeps the sensor number from the previous
        // FOV, which starts at 1.
        foreach (FieldOfView fieldOfView in camera.FOV)
        {
            if (fieldOfView.IDFOV.Contains(StringTable.Get(-1962670852)))
            {
                sensor = 1;
            }
            else if (fieldOfView.IDFOV.Contains(StringTable.Get(-1962670860)))
            {
                sensor = 2;
            }
            else if (fieldOfView.IDFOV.Contains(StringTable.Get(-1962670900)))
            {
                sensor = 3;
            }
            else if (fieldOfView.IDFOV.Contains(StringTable.Get(-1962670908)))
            {
                sensor = 4;
            }

            Lens lens = settingsCamera.lenses.Where(candidate => candidate.sensorIndex == sensor - 1).FirstOrDefault();
            long lensId = ImageSensorManager.GetLensId(camera, sensor, out _);
            if (lens != null && lens.piaId != lensId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes lens-option parameters so each sensor uses the settings lens. Option indexes come
    /// from the map that UpdateExistingElement stored in SDCache under the camera's PIAID. A sensor
    /// without a settings lens is reset to option 0, unless its option is already 0. Every write
    /// runs in a SubTransaction, so the caller must hold an open transaction.
    /// </summary>
    public static void ApplyLensAssignments(UIDocument uiDoc, AxisCamera camera, PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Camera settingsCamera)
    {
        if (settingsCamera == null)
        {
            return;
        }

        int sensor = 1;
        if (camera.FOV.Count <= 1)
        {
            Lens lens = settingsCamera.lenses.Where(candidate => candidate.sensorIndex == 0).FirstOrDefault();
            long lensId = ImageSensorManager.GetLensId(camera, 0, out _);
            // With no settings lens and option already 0 there is nothing to change. With no
            // settings lens but a non-zero option, the option is reset to 0 below.
            if (lens == null && camera.LensOption == 0)
            {
                return;
            }

            Parameter optionParameter = camera.GetLensOptionParamater(0);
            if (optionParameter == null)
            {
                return;
            }

            if (lens == null)
            {
                optionParameter.Set(0);
                return;
            }

            // A cached map is required to turn a lens id into an option index. Without one, or
            // when the lens already matches, nothing is written.
            Dictionary<int, long> lensIds = SDCache.GetEntryData(camera.PIAID);
            if (lens.piaId == lensId || lensIds == null)
            {
                return;
            }

            // FirstOrDefault returns the pair (0, 0) when no entry holds the lens id. For example,
            // with the map {0:500, 1:700} and lens 700 the option becomes 1. With lens 900 the
            // pair is (0, 0) and the option becomes -1. With the map {0:700} the pair is (0, 700)
            // and the option becomes 0.
            KeyValuePair<int, long> entry = lensIds.FirstOrDefault(pair => pair.Value == lens.piaId);
            using (var subTransaction = new SubTransaction(camera.FamilyInstance.Document))
            {
                subTransaction.Start();
                if (entry.Key != 0 || entry.Value != 0L)
                {
                    optionParameter.Set(entry.Key);
                }
                else
                {
                    optionParameter.Set(-1);
                }
                subTransaction.Commit();
            }
            return;
        }

        foreach (FieldOfView fieldOfView in camera.FOV)
        {
            if (fieldOfView.IDFOV.Contains(StringTable.Get(-1962670852)))
            {
                sensor = 1;
            }
            else if (fieldOfView.IDFOV.Contains(StringTable.Get(-1962670860)))
            {
                sensor = 2;
            }
            else if (fieldOfView.IDFOV.Contains(StringTable.Get(-1962670900)))
            {
                sensor = 3;
            }
            else if (fieldOfView.IDFOV.Contains(StringTable.Get(-1962670908)))
            {
                sensor = 4;
            }

            Lens lens = settingsCamera.lenses.Where(candidate => candidate.sensorIndex == sensor - 1).FirstOrDefault();
            long lensId = ImageSensorManager.GetLensId(camera, sensor, out _);
            // Without a settings lens, sensors whose option number is already 0 are skipped. The
            // other sensors fall through and are reset to 0 further down.
            if (lens == null)
            {
                switch (sensor)
                {
                    case 1:
                        if (camera.LensOption1 == 0) continue;
                        break;
                    case 2:
                        if (camera.LensOption2 == 0) continue;
                        break;
                    case 3:
                        if (camera.LensOption3 == 0) continue;
                        break;
                    case 4:
                        if (camera.LensOption4 == 0) continue;
                        break;
                }
            }

            // A sensor whose settings lens equals the lens currently in use needs no write.
            if (lens != null && lens.piaId == lensId)
            {
                continue;
            }

            Parameter optionParameter = camera.GetLensOptionParamater(sensor);
            if (optionParameter == null)
            {
                continue;
            }

            if (lens == null)
            {
                optionParameter.Set(0);
                continue;
            }

            Dictionary<int, long> lensIds = SDCache.GetEntryData(camera.PIAID);
            if (lensIds == null)
            {
                continue;
            }

            KeyValuePair<int, long> entry = lensIds.FirstOrDefault(pair => pair.Value == lens.piaId);
            // In the multi-sensor case a lens id missing from the cached map leaves the option
            // unchanged instead of writing -1 as the single-sensor branch does.
            if (entry.Key != 0 || entry.Value != 0L)
            {
                using (var subTransaction = new SubTransaction(camera.FamilyInstance.Document))
                {
                    subTransaction.Start();
                    optionParameter.Set(entry.Key);
                    subTransaction.Commit();
                }
            }
        }
    }

    /// <summary>
    /// Places a new camera for the item through Revit's interactive placement prompt. It loads
    /// matching symbols and falls back to a newly resolved type when none fits. It refuses symbols
    /// hidden in the active view. After placement it applies the item's settings and saves the link
    /// record on the new instance. Returns null in offline mode, for a PIAID of 0, when no type can
    /// be found or made, or when nothing is placed.
    /// </summary>
    private static FamilyInstance PlaceNewInstance(UIDocument uiDoc, SiteDesignerSettings settings, SettingsItem item, List<ProductNew> redisProducts, List<ProductNew> localProducts, string productSystem, Family accessoryFamily, ref ImportExportLog2 log, ref List<SettingsGroup> groups, Action beforePlacement, Action afterPlacement, double height)
    {
        PelteDex.PluginSettings.Settings.Load();
        // Plugin settings are reloaded first so the offline flag is current. Offline mode returns
        // before any logging.
        if (PelteDex.RenraBex.Settings.OfflineMode)
        {
            return null;
        }

        if (item.piaId.GetValueOrDefault() == 0L)
        {
            log.AddEntry(SDImportExportLogItemType.Warning, StringTable.Get(-1962609244) + item.name + StringTable.Get(-1962646660), 0L);
            return null;
        }

        var accessoryInfo = new AccessoryInfo(item);
        List<FamilySymbol> symbols = LoadMatchingSymbols(uiDoc, redisProducts, localProducts, productSystem, item, accessoryInfo, ref log, null, out List<FamilySymbol> allSymbols, out FamilyInfo familyInfo);
        FamilySymbol symbol = FamilySymbolHelper.SelectSymbol(item, symbols);
        if (symbol == null)
        {
            string warning = $"{StringTable.Get(-1962668392)}{item.name}{StringTable.Get(-1962668428)}{item.piaId}{StringTable.Get(-1962668211)}";
            log.AddEntry(SDImportExportLogItemType.Warning, warning, 0L);

            // The family of the first unfiltered symbol serves as the base for a new type. With no
            // loaded symbols there is no family to duplicate from.
            Family cameraFamily = allSymbols?.FirstOrDefault()?.Family;
            if (cameraFamily == null)
            {
                log.AddEntry(SDImportExportLogItemType.Error, $"{StringTable.Get(-1962609278)}{item.name}{StringTable.Get(-1962668428)}{item.piaId}{StringTable.Get(-1962609034)}", 0L);
                return null;
            }

            FamilySymbol newSymbol = ResolveCameraType(uiDoc, cameraFamily, accessoryFamily, item?.environment?.piaId, item?.modelName, accessoryInfo, ref groups);
            if (newSymbol == null)
            {
                log.AddEntry(SDImportExportLogItemType.Error, $"{StringTable.Get(-1962609113)}{item.name}{StringTable.Get(-1962668428)}{item.piaId}{StringTable.Get(-1962609034)}", 0L);
                return null;
            }

            using (var transaction = new Transaction(uiDoc.Document, StringTable.Get(-1962609075)))
            {
                transaction.Start();
                try
                {
                    ApplyAccessoryParameters(uiDoc, item, newSymbol);
                    transaction.Commit();
                }
                catch (Exception)
                {
                    transaction.RollBack();
                    log.AddEntry(SDImportExportLogItemType.Error, $"{StringTable.Get(-1962668278)}{item.name}{StringTable.Get(-1962668428)}{item.piaId}{StringTable.Get(-1962609034)}", 0L);
                    return null;
                }
            }

            symbol = newSymbol;
            symbols.Add(newSymbol);
            // The new type is added to the cached family entry, once only, so later items with the
            // same product find it without duplicating another type.
            if (familyInfo != null)
            {
                if (familyInfo.GetFamilySymbols() == null)
                {
                    familyInfo.SetFamilySymbols(new List<FamilySymbol>());
                }
                if (!familyInfo.GetFamilySymbols().Contains(newSymbol))
                {
                    familyInfo.GetFamilySymbols().Add(newSymbol);
                }
            }
        }

        // A symbol hidden in the active view, by element or by any category up its parent chain,
        // is refused before prompting, and the refusal is logged as a warning.
        if (IsHiddenInView(symbol, uiDoc.ActiveView))
        {
            log.AddEntry(SDImportExportLogItemType.Warning, StringTable.Get(-1962609135) + symbol.Name + StringTable.Get(-1962608924), 0L);
            return null;
        }

        // A true stopAfterFirst ends the prompt after one instance. A user cancel with nothing
        // placed rethrows and aborts the whole import.
        FamilyInstance instance = PromptForPlacement(uiDoc, symbol, beforePlacement, afterPlacement, true);
        if (instance == null)
        {
            return null;
        }

        Logger.Debug($"{StringTable.Get(-1962608933)}{instance.Name}{StringTable.Get(-1962609021)}{instance.Id}{StringTable.Get(-1962608994)}{instance.Category?.Name}");
        using (var transaction = new Transaction(uiDoc.Document, StringTable.Get(-1962608797)))
        {
            transaction.Start();
            Logger.Debug(StringTable.Get(-1962608777));
            Logger.Debug(StringTable.Get(-1962608860));
            ApplySettingsItem(instance, item, settings);
            Logger.Debug(StringTable.Get(-1962608641));
            Schema schema = SiteDesignerHelpers.GetSchema(uiDoc.Document);
            // The link record is saved in the same transaction as the settings, so the instance is
            // findable by FindExistingElement only if both are committed.
            SiteDesignerHelpers.SaveCameraItemInfo(uiDoc.Document, schema, instance.Id, item.linkedId, item.ParentLinkId, item.ItemType);
            Logger.Debug($"{StringTable.Get(-1962608717)}{item.linkedId}{StringTable.Get(-1962610576)}{item.ParentLinkId}{StringTable.Get(-1962610599)}{item.ItemType}");
            transaction.Commit();
            Logger.Debug($"{StringTable.Get(-1962610642)}{transaction.GetStatus()}");
        }

        // The instance name is read only for the log, and a StringTable placeholder stands in when
        // the name parameter is missing or empty.
        Parameter nameParameter = instance != null ? FamilyInstanceExtension.GetNameParameter(instance) : null;
        string instanceName = nameParameter?.AsString() ?? StringTable.Get(-1962610450);
        Logger.Info($"{StringTable.Get(-1962610444)}{instanceName}{StringTable.Get(-1962610560)}{item.name}{StringTable.Get(-1962669241)}");
        Logger.Info($"{StringTable.Get(-1962610325)}{item.name}{StringTable.Get(-1962610364)}{item.recordingScenarioName}{StringTable.Get(-1962661169)}{ElementIdExtension.GetValue(instance.Id)}");
        return instance;
    }

    /// <summary>
    /// Places a camera at a given point without user interaction. View-based families go into the
    /// active view, and other families go on the level nearest to the point's Z value. Type
    /// selection follows PlaceNewInstance but without the accessory-parameter step. On success the
    /// element id is stored on the item. Any failure is logged and rolled back, and null is
    /// returned.
    /// </summary>
    internal static FamilyInstance CreateCameraInstanceAtPoint(UIDocument uiDoc, SiteDesignerSettings settings, SettingsItem item, XYZ point, List<ProductNew> redisProducts, List<ProductNew> localProducts, string productSystem, Family accessoryFamily, ref ImportExportLog2 log, ref List<SettingsGroup> groups)
    {
        PelteDex.PluginSettings.Settings.Load();
        if (PelteDex.RenraBex.Settings.OfflineMode)
        {
            return null;
        }

        if (item.piaId.GetValueOrDefault() == 0L)
        {
            log.AddEntry(SDImportExportLogItemType.Warning, StringTable.Get(-1962609244) + item.name + StringTable.Get(-1962646660), 0L);
            return null;
        }

        var accessoryInfo = new AccessoryInfo(item);
        List<FamilySymbol> symbols = LoadMatchingSymbols(uiDoc, redisProducts, localProducts, productSystem, item, accessoryInfo, ref log, null, out List<FamilySymbol> allSymbols, out FamilyInfo _);
        FamilySymbol symbol = FamilySymbolHelper.SelectSymbol(item, symbols);
        if (symbol == null)
        {
            Family cameraFamily = allSymbols?.FirstOrDefault()?.Family;
            if (cameraFamily != null)
            {
                symbol = ResolveCameraType(uiDoc, cameraFamily, accessoryFamily, item?.environment?.piaId, item?.modelName, accessoryInfo, ref groups);
            }
        }

        if (symbol == null)
        {
            log.AddEntry(SDImportExportLogItemType.Error, StringTable.Get(-1962610385) + item.name + StringTable.Get(-1962646660), 0L);
            return null;
        }

        FamilyInstance instance = null;
        using (var transaction = new Transaction(uiDoc.Document, StringTable.Get(-1962610428) + (item.name ?? item.modelShortName)))
        {
            transaction.Start();
            try
            {
                // Symbols must be active before NewFamilyInstance can use them, so activation is
                // done inside this transaction.
                if (!symbol.IsActive)
                {
                    symbol.Activate();
                }

                if (symbol.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
                {
                    instance = uiDoc.Document.Create.NewFamilyInstance(point, symbol, uiDoc.ActiveView);
                }
                else
                {
                    // With no levels in the document FindNearestLevel returns null, and the
                    // placement is abandoned and rolled back.
                    Level level = FindNearestLevel(uiDoc.Document, point.Z);
                    if (level == null)
                    {
                        log.AddEntry(SDImportExportLogItemType.Error, StringTable.Get(-1962610409) + (item.name ?? item.modelShortName) + StringTable.Get(-1962646660), 0L);
                        transaction.RollBack();
                        return null;
                    }
                    instance = uiDoc.Document.Create.NewFamilyInstance(point, symbol, level, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                }

                if (instance == null)
                {
                    transaction.RollBack();
                    return null;
                }

                ApplySettingsItem(instance, item, settings);
                Schema schema = SiteDesignerHelpers.GetSchema(uiDoc.Document);
                SiteDesignerHelpers.SaveCameraItemInfo(uiDoc.Document, schema, instance.Id, item.linkedId, item.ParentLinkId, item.ItemType);
                transaction.Commit();
                // The element id is stored on the item only after a successful commit, so a
                // rolled-back placement leaves the item unchanged.
                item.ElementId = ElementIdExtension.GetValue(instance.Id);
                Logger.Info($"{StringTable.Get(-1962610192)}{item.name}{StringTable.Get(-1962610263)}{ElementIdExtension.GetValue(instance.Id)}");
            }
            catch (Exception ex)
            {
                Logger.Error(StringTable.Get(-1962610243) + item.name + StringTable.Get(-1962657147) + ex.Message, ex);
                log.AddEntry(SDImportExportLogItemType.Error, StringTable.Get(-1962610070) + item.name + StringTable.Get(-1962649176) + ex.Message, 0L);
                transaction.RollBack();
                return null;
            }
        }
        return instance;
    }

    /// <summary>
    /// Picks the level whose elevation is closest to the given value in internal units. For
    /// example, levels at 0 and 10 with elevation 6 give the level at 10, since the distances are 6
    /// and 4. On ties OrderBy keeps the collector's order.
    /// </summary>
    private static Level FindNearestLevel(Document document, double elevation)
    {
        return new FilteredElementCollector(document)
            .OfClass(typeof(Level))
            .Cast<Level>()
            .OrderBy(level => Math.Abs(level.Elevation - elevation))
            .FirstOrDefault();
    }

    /// <summary>
    /// Starts Revit's placement prompt for the symbol and records every element id added while it
    /// runs. Returns the first added FamilyInstance of that symbol, or null when none was added.
    /// Always runs afterPlacement and unsubscribes the handler, even when the prompt throws.
    /// </summary>
    private static FamilyInstance PromptForPlacement(UIDocument uiDoc, FamilySymbol symbol, Action beforePlacement, Action afterPlacement, bool stopAfterFirst)
    {
        var addedElementIds = new List<ElementId>();
        bool cancelledAfterPlacement = false;
        // The handler sees all document changes during the prompt. With stopAfterFirst, once one
        // element has been added it sets the flag and posts the key-down message twice to the main
        // window, which ends the prompt with a cancellation.
        EventHandler<Autodesk.Revit.DB.Events.DocumentChangedEventArgs> onDocumentChanged = (sender, args) =>
        {
            addedElementIds.AddRange(args.GetAddedElementIds());
            if (stopAfterFirst && addedElementIds.Count >= 1)
            {
                cancelledAfterPlacement = true;
                if (Autodesk.Windows.ComponentManager.ApplicationWindow != IntPtr.Zero)
                {
                    WindowsMessaging.PostWindowsMessage((int)Autodesk.Windows.ComponentManager.ApplicationWindow, WmKeyDown, VkEscape, 0);
                    WindowsMessaging.PostWindowsMessage((int)Autodesk.Windows.ComponentManager.ApplicationWindow, WmKeyDown, VkEscape, 0);
                }
            }
        };

        // The handler is attached to the application rather than the document, so it must be
        // removed in the finally block to avoid staying subscribed after this call.
        uiDoc.Application.Application.DocumentChanged += onDocumentChanged;
        try
        {
            try
            {
                beforePlacement?.Invoke();
                uiDoc.PromptForFamilyInstancePlacement(symbol);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // A cancellation caused by the posted key after a successful placement is expected
                // and swallowed. Any other cancellation, such as the user escaping before placing,
                // is rethrown.
                if (!cancelledAfterPlacement)
                {
                    throw;
                }
            }
        }
        finally
        {
            afterPlacement?.Invoke();
            uiDoc.Application.Application.DocumentChanged -= onDocumentChanged;
        }

        // Added ids may include elements other than the instance. Only an instance of the
        // requested symbol is returned.
        foreach (ElementId id in addedElementIds)
        {
            if (uiDoc.Document.GetElement(id) is FamilyInstance instance && instance.Symbol.Id == symbol.Id)
            {
                return instance;
            }
        }
        return null;
    }

    /// <summary>
    /// Treats the element as hidden if it is hidden itself or if its category, or any parent of
    /// that category, is not visible in the view.
    /// </summary>
    private static bool IsHiddenInView(Element element, View view)
    {
        bool hidden = element.IsHidden(view);
        if (!hidden)
        {
            Category category = element.Category;
            while (category != null && !hidden)
            {
                hidden = !category.get_Visible(view);
                category = category.Parent;
            }
        }
        return hidden;
    }

    /// <summary>
    /// Returns the product's symbols that fit the item's accessories after ExcludeMatchingSymbols,
    /// along with the full symbol list and the cache entry. Symbols come from SDCache when the
    /// cached entry has any. Otherwise the family is loaded in a transaction that commits only when
    /// loading reports success, and the cache entry is then updated or built. A PIAID of 0 gives an
    /// empty list, and a load that finds no symbols gives null.
    /// </summary>
    private static List<FamilySymbol> LoadMatchingSymbols(UIDocument uiDoc, List<ProductNew> redisProducts, List<ProductNew> localProducts, string productSystem, SettingsItem item, AccessoryInfo accessoryInfo, ref ImportExportLog2 log, SDProgressReporter progress, out List<FamilySymbol> allSymbols, out FamilyInfo familyInfo)
    {
        allSymbols = new List<FamilySymbol>();
        familyInfo = null;
        long piaId = item.piaId.GetValueOrDefault();
        if (piaId == 0L)
        {
            log.AddEntry(SDImportExportLogItemType.Warning, $"{StringTable.Get(-1962609244)}{item.name}{StringTable.Get(-1962640706)}{item.modelName}{StringTable.Get(-1962646660)}", 0L);
            return new List<FamilySymbol>();
        }

        // The cache lookup is keyed by the item's PIAID. An entry with zero symbols is treated
        // like a missing one, so a reload is attempted.
        familyInfo = SDCache.GetFamilies().Where(info => info.GetFamilyId() == piaId).FirstOrDefault();
        if (familyInfo != null && familyInfo.GetFamilySymbols().Count > 0)
        {
            allSymbols = SDCache.GetFamilySymbols(piaId);
        }
        else
        {
            string message = $"{StringTable.Get(-1962610061)}{item.name}{StringTable.Get(-1962640706)}{item.modelName}{StringTable.Get(-1962668402)}{item.piaId}{StringTable.Get(-1962651270)}";
            log.AddEntry(SDImportExportLogItemType.Info, message, 0L);
            using (var transaction = new Transaction(uiDoc.Document, StringTable.Get(-1962610107)))
            {
                transaction.Start();
                try
                {
                    // LoadFamilySymbols may return symbols even when loaded is false. In that case
                    // the transaction is rolled back while allSymbols keeps whatever was returned.
                    allSymbols = FamilySymbolHelper.LoadFamilySymbols(uiDoc, redisProducts, localProducts, productSystem, item, out bool loaded);
                    if (loaded)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        string error = $"{StringTable.Get(-1962610133)}{item.name}{StringTable.Get(-1962640706)}{item.modelName}{StringTable.Get(-1962668402)}{item.piaId}{StringTable.Get(-1962651270)}";
                        log.AddEntry(SDImportExportLogItemType.Error, error, 0L);
                        transaction.RollBack();
                    }
                }
                catch (Exception)
                {
                    string error = $"{StringTable.Get(-1962610124)}{item.name}{StringTable.Get(-1962640706)}{item.modelName}{StringTable.Get(-1962668402)}{item.piaId}{StringTable.Get(-1962651270)}";
                    log.AddEntry(SDImportExportLogItemType.Error, error, 0L);
                    transaction.RollBack();
                }
            }

            // Returning null here differs from the empty list returned for PIAID 0, so callers
            // check allSymbols rather than the returned list.
            if (allSymbols == null || allSymbols.Count == 0)
            {
                return null;
            }

            if (familyInfo != null)
            {
                familyInfo.SetFamilySymbols(allSymbols);
            }
            else
            {
                familyInfo = SDCache.BuildFamilyInfo(allSymbols, piaId);
            }
        }
        // The filtering always runs over the full symbol set, whether it came from the cache or
        // was just loaded.
        return FamilySymbolHelper.ExcludeMatchingSymbols(accessoryInfo, allSymbols);
    }
}
