/*
 * Runs a Site Designer import over a Revit document and wraps the helper classes that create
 * family symbols and instances and read or write per-level camera data and settings.
 * ImportSiteDesignerSettings builds a settings object from the document and collects the top-level
 * matching family instances. It then passes both through camera import and floor-plan export,
 * stores the settings and warns about any items reported back. The remaining methods only forward
 * their arguments to FamilySymbolHelper, CameraFamilyFactory or CameraInfoLookup. The progress
 * reporter may be null throughout, and the logger is passed by ref so callees may replace it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.Classes.RevitExtensions;
using DevExpress.XtraEditors;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using TelnoBex.Classes;
using Autodesk.Revit.DB.ExtensibleStorage;
using Properties = PelteDex.Properties;

/// <summary>
/// Stateless facade; every member delegates, and only the import method holds logic of its own.
/// </summary>
internal static class SiteDesignerHelpers
{
    /// <summary>
    /// Returns the settings object built at the start, after the importer and exporter have used it
    /// and it has been saved to the document.
    /// </summary>
    public static SiteDesignerSettings ImportSiteDesignerSettings(UIDocument uiDocument, bool createItemIfMissing, SiteDesignerSettings settings, ref ImportExportLog2 logger, SDProgressReporter progressReporter)
    {
        SiteDesignerSettings familyTypes = SettingsBuilder.BuildSettings(uiDocument);

        var categories = new List<BuiltInCategory>
        {
            BuiltInCategory.OST_SecurityDevices,
            BuiltInCategory.OST_ElectricalEquipment
        };

        var elements = uiDocument.Document.GetElements(categories, true);

        // Keeps instances accepted by AxisCamera.IsZenneRia whose SuperComponent is null, so
        // instances nested inside another family instance are not processed twice.
        var primaryElements = elements
            .Where(x => AxisCamera.IsZenneRia(x as FamilyInstance))
            .Where(x => (x as FamilyInstance).SuperComponent == null)
            .ToList();

        var blocksCount = primaryElements.Count;

        // Counts distinct levels among the primary elements, e.g. five instances on two levels
        // give 2; it is 0 when createItemIfMissing is false.
        var camerasCount = !createItemIfMissing ? 0 : primaryElements
            .GroupBy(x => x.LevelId)
            .Count();


        if (progressReporter != null)
            progressReporter.Initialize(blocksCount, camerasCount);

        if (progressReporter != null)
            progressReporter.ReportInitialization(Properties.Strings.SD_Import_Process_Title, Properties.Strings.SD_Import_R_Download_Families_Message);

        logger.AddEntry(SDImportExportLogItemType.Info, Properties.Strings.SD_Import_R_Download_Families_Message, 0);

        // The cache is read here, before import and export run.
        SDCache.GetItemCache();

        // Camera import runs before the floor-plan export, and both receive the same element list
        // and settings object.
        SiteDesignerImporter.ImportCameras(uiDocument, primaryElements, familyTypes, settings, ref logger, progressReporter);

        // The return value packs two counts, which are decoded below.
        int cameras = FloorPlanExporter.ExportFloorPlans(uiDocument, primaryElements, familyTypes, settings, createItemIfMissing, progressReporter);

        if (progressReporter != null)
            progressReporter.ReportStoringSettings(Properties.Strings.SD_Import_R_Store_Settings_Message);

        // Settings are saved before the completion report and before any warning dialog, so a
        // warning never blocks storage.
        CameraInfoLookup.SaveSettings(uiDocument, familyTypes);

        if (progressReporter != null)
            progressReporter.ReportCompleted();

        int totalMinutes = 0;
        int totalHours = 0;

        // A negative result holds both counts: the thousands go to totalHours and the remainder to
        // totalMinutes, e.g. -2005 gives totalHours 2 and totalMinutes 5. A non-negative result
        // only sets totalMinutes, e.g. 7 gives totalMinutes 7 and totalHours 0.
        if (cameras < 0)
        {
            int absoluteValueOfMinutes = Math.Abs(cameras);
            totalHours = absoluteValueOfMinutes / 1000;
            totalMinutes = absoluteValueOfMinutes % 1000;
        }
        else
        {
            totalMinutes = cameras;
        }

        // With zero on both counts no dialog is shown.
        if (totalMinutes > 0 || totalHours > 0)
        {
            // The title string opens the message body and is also used as the dialog caption.
            StringBuilder sb = new StringBuilder(Properties.Strings.SD_Import_SD_Not_Uploaded_Camera_Title);
            sb.AppendLine();
            sb.AppendLine();

            // Each section is added only when its own count is positive, so either may be left
            // out.
            if (totalMinutes > 0)
            {
                sb.AppendLine(string.Format(Properties.Strings.SD_Import_SD_Not_Uploaded_Camera_Message_Part1_after_upload, totalMinutes, Properties.Strings.SD_Import_SD_Not_Uploaded_Camera_Message_Part1_after_upload_Second));
                sb.AppendLine(Properties.Strings.SD_Import_SD_Not_Uploaded_Camera_Message_Part2_after_upload);
                sb.AppendLine();
            }

            if (totalHours > 0)
            {
                sb.AppendLine(string.Format(Properties.Strings.SD_Import_SD_Not_Uploaded_Camera_Message_Part1_after_download, totalHours));
                sb.AppendLine(Properties.Strings.SD_Import_SD_Not_Uploaded_Camera_Message_Part2_after_download);
                sb.AppendLine();
            }               

            sb.AppendLine(Properties.Strings.SD_Import_SD_Not_Uploaded_Camera_End);
            // Modal warning dialog; the method returns only after the user closes it.
            DevExpress.XtraEditors.XtraMessageBox.Show(sb.ToString(), Properties.Strings.SD_Import_SD_Not_Uploaded_Camera_Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }

        return familyTypes;
    }

    /// <summary>
    /// Overload without a single accessory; it uses the general import-process title.
    /// </summary>
    public static void ApplySettings(UIDocument uiDocument, SiteDesignerSettings familyTypes, ref ImportExportLog2 logger, SDProgressReporter progressReporter)
    {
        CameraFamilyFactory.ImportCameras(uiDocument, familyTypes, ref logger, progressReporter, Properties.Strings.SD_Import_Process_Title);
    }

    /// <summary>
    /// Overload for one accessory item; it passes the import mode and uses the update-result title.
    /// </summary>
    public static void ApplySettings(UIDocument uiDocument, SiteDesignerSettings siteDesignerSettings, SettingsItem accessory, ref ImportExportLog2 logger, SDProgressReporter progressReporter, ImportMode accessoryImportInfo)
    {
        CameraFamilyFactory.ImportCameras(uiDocument, siteDesignerSettings, accessory, ref logger, progressReporter, accessoryImportInfo, Properties.Strings.SD_Import_T_Export_result_title_update);
    }

    /// <summary>
    /// placementFailed is set by FamilySymbolHelper.LoadFamilySymbols and passed straight back to
    /// the caller.
    /// </summary>
    public static List<FamilySymbol> FilterFamilySymbols(UIDocument uiDocument, List<ProductNew> groupedForTypeCreation, List<ProductNew> productsForTypeCreation, string typeIdentityText, SettingsItem settings, out bool placementFailed)
    {
        return FamilySymbolHelper.LoadFamilySymbols(uiDocument, groupedForTypeCreation, productsForTypeCreation, typeIdentityText, settings, out placementFailed);
    }

    /// <summary>
    /// Wraps the settings item in an AccessoryInfo and lets ExcludeMatchingSymbols use it to narrow
    /// the given symbol list.
    /// </summary>
    public static List<FamilySymbol> GetAccessoryFamilySymbols(SettingsItem settingsItem, List<FamilySymbol> familySymbols)
    {
        AccessoryInfo rInfo = new AccessoryInfo(settingsItem);

        return FamilySymbolHelper.ExcludeMatchingSymbols(rInfo, familySymbols);
    }

    public static FamilySymbol GetFamilySymbol(SettingsItem settings, List<FamilySymbol> symbolsOnLevel)
    {
        return FamilySymbolHelper.SelectSymbol(settings, symbolsOnLevel);
    }

    public static void ApplyFamilySymbol(SettingsItem settings, FamilyInstance familyInstance, List<FamilySymbol> symbolsOnLevel)
    {
        FamilySymbolHelper.AssignSymbol(settings, familyInstance, symbolsOnLevel);
    }

    public static FamilyInstance CreateFamilyInstance(UIDocument uiDocument, SettingsItem settings, XYZ location, List<FamilySymbol> symbolsOnLevel)
    {
        return FamilySymbolHelper.CreateFamilyInstance(uiDocument, settings, location, symbolsOnLevel);
    }

    /// <summary>
    /// Gets the extensible-storage schema, creating it if it is not there yet.
    /// </summary>
    public static Schema GetSchema(Document doc)
    {
        return CameraInfoLookup.GetOrCreateSchema(doc);
    }

    /// <summary>
    /// The caller supplies the transaction used while the camera information is read for the given
    /// level ids.
    /// </summary>
    public static Dictionary<ElementId, CameraItemInfo> GetCameraItemInfos(UIDocument uiDocument, List<ElementId> cameraLevelIds, Transaction transaction)
    {
        return CameraInfoLookup.ReadCameraInfos(uiDocument, cameraLevelIds, transaction);
    }

    public static CameraItemInfo GetCameraItemInfo(UIDocument uiDocument, ElementId levelId)
    {
        return CameraInfoLookup.ReadCameraInfo(uiDocument, levelId);
    }

    public static void SaveCameraItemInfo(Document document, Schema schemaStore, ElementId levelId, string xmlInformation)
    {
        CameraInfoLookup.WriteCameraInfo(document, schemaStore, levelId, xmlInformation);
    }

    /// <summary>
    /// Same as the overload above, but also passes a username and password to the writer.
    /// </summary>
    public static void SaveCameraItemInfo(Document document, Schema schemaStore, ElementId levelId, string xmlInformation, string username, string password)
    {
        CameraInfoLookup.WriteCameraInfo(document, schemaStore, levelId, xmlInformation, username, password);
    }

    /// <summary>
    /// Erases the settings schema from the document.
    /// </summary>
    public static void ResetStorage(UIDocument uiDocument)
    {
        CameraInfoLookup.EraseSettingsSchema(uiDocument);
    }

    public static void StoreSettings(UIDocument uiDocument, SiteDesignerSettings settings)
    {
        CameraInfoLookup.SaveSettings(uiDocument, settings);
    }

    internal static SiteDesignerSettings LoadSettings(UIDocument uiDocument)
    {
        return CameraInfoLookup.LoadSettings(uiDocument);
    }
}
