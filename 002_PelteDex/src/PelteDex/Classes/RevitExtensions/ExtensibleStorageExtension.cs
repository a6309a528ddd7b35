using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using TelnoBex.Classes;

namespace PelteDex.Classes.RevitExtensions
{
    /// <summary>
    /// The Site Designer data kept in the model's extensible storage, reached from the document
    /// (used by SiteDesignerSettingsForm and ProjectSettingsView). The work is done by CameraInfoLookup, SettingsBuilder,
    /// FamilySymbolHelper and SiteDesignerHelpers.
    /// </summary>
    public static class ExtensibleStorageExtension
    {
        public static Schema GetSchema(Document doc)
        {
            return CameraInfoLookup.GetOrCreateSchema(doc);
        }

        /// <summary>Needs an open transaction; a schema not built yet is built in it.</summary>
        public static void SetSiteDesignerLinkedId(this Document doc, Schema schema, ElementId id, string linkedId)
        {
            CameraInfoLookup.WriteCameraInfo(doc, schema ?? CameraInfoLookup.GetOrCreateSchema(doc), id, linkedId);
        }

        public static Dictionary<ElementId, CameraItemInfo> GetCameraFamilyInstanceInfoAfterReset(this UIDocument uiDocument, List<ElementId> ids, Transaction transaction)
        {
            return CameraInfoLookup.ReadCameraInfos(uiDocument, ids, transaction);
        }

        /// <summary>Removes every device link and the stored settings.</summary>
        public static void ClearSiteDesignerMappings(this UIDocument uiDocument)
        {
            CameraInfoLookup.EraseSettingsSchema(uiDocument);
        }

        /// <summary>The stored settings, or null when the document holds none.</summary>
        public static SiteDesignerSettings GetSavedSiteDesignerSettings(this UIDocument uiDocument)
        {
            return CameraInfoLookup.LoadSettings(uiDocument);
        }

        /// <summary>The stored settings, or new settings for this document when it holds none.</summary>
        public static SiteDesignerSettings GetSiteDesignerSettings(this UIDocument uiDocument)
        {
            return CameraInfoLookup.LoadSettings(uiDocument) ?? SettingsBuilder.BuildSettings(uiDocument);
        }

        /// <summary>Stores the settings; null clears what the document holds.</summary>
        public static void SetSiteDesignerSettings(this UIDocument uiDocument, SiteDesignerSettings settings)
        {
            if (settings == null)
                CameraInfoLookup.EraseSettingsSchema(uiDocument);
            else
                CameraInfoLookup.SaveSettings(uiDocument, settings);
        }

        public static SiteDesignerSettings ImportSiteDesignerSettings(this UIDocument uiDocument, SiteDesignerSettings settings)
        {
            var importLog = new ImportExportLog2();
            return SiteDesignerHelpers.ImportSiteDesignerSettings(uiDocument, false, settings, ref importLog, null);
        }

        /// <summary>Loads the family of the item's product and returns its types (null or empty when it fails).</summary>
        public static List<FamilySymbol> CreateBlockAndFamilyType(this UIDocument uiDocument, List<ProductNew> products, List<ProductNew> allProducts, string productSystem, SettingsItem settingsItem)
        {
            return FamilySymbolHelper.LoadFamilySymbols(uiDocument, products, allProducts, productSystem, settingsItem, out _);
        }

        public static FamilySymbol GetCameraFamilySymbol(this SettingsItem settingsItem, List<FamilySymbol> familySymbols)
        {
            return FamilySymbolHelper.SelectSymbol(settingsItem, familySymbols);
        }
    }
}
