/*
 * Builds a fresh site-designer settings object for the active document and carries over
 * identifiers, the view template and schedules from any settings already stored with it. Stored
 * values win where present. Otherwise, new values are generated from a GUID or from the project's
 * unique id.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Newtonsoft.Json;

using PelteDex;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using Settings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Settings;

internal static class SettingsBuilder
{
    public static SiteDesignerSettings BuildSettings(UIDocument uiDoc)
    {
        SiteDesignerSettings existingSettings = CameraInfoLookup.LoadSettings(uiDoc);

        SiteDesignerSettings settings = new()
        {
            FileVersion = Global.FileVersion,
            FileType = Global.FileType,
            Settings = new Settings()
        };

        if (existingSettings?.AecSettings?.ViewTemplateId is not null)
            settings.AecSettings.ViewTemplateId = existingSettings.AecSettings.ViewTemplateId;

        // Once created, linkedId is kept, so repeated builds keep the same link; a new one is a
        // prefix followed by a new GUID.
        settings.Settings.linkedId = !string.IsNullOrEmpty(existingSettings?.Settings?.linkedId)
            ? existingSettings.Settings.linkedId
            : $"{StringTable.bwk(-1962647815)}{Guid.NewGuid()}";
        settings.Settings.id = string.IsNullOrEmpty(existingSettings?.Settings?.id)
            ? $"{Global.PROJECT_ID_PREFIX}{uiDoc.Document.ProjectInformation.UniqueId}"
            : existingSettings.Settings.id;
        // The global name is used only if ResolveSettingsName returns null.
        settings.Settings.name = ResolveSettingsName(uiDoc.Document) ?? Global.XmlSettingName;
        settings.Settings.notes = Global.XMLSettingNotes;
        // Local time, not UTC.
        settings.Settings.exportDate = DateTime.Now;

        // Merge schedules from the existing settings
        if (existingSettings?.Settings?.schedules is not null)
            settings.Settings.schedules.AddRange(existingSettings.Settings.schedules);

        return settings;
    }

    /// <summary>
    /// For workshared models, the name comes from the central model's file; for example, a central
    /// path ending in Site.rvt gives Site. Any exception or empty path falls back to the document
    /// title.
    /// </summary>
    private static string ResolveSettingsName(Document document)
    {
        try
        {
            if (document.IsWorkshared)
            {
                var centralModelPath = document.GetWorksharingCentralModelPath();
                if (centralModelPath != null)
                {
                    var path = ModelPathUtils.ConvertModelPathToUserVisiblePath(centralModelPath);
                    if (!string.IsNullOrEmpty(path))
                        return System.IO.Path.GetFileNameWithoutExtension(path);
                }
            }
        }
        catch { }

        return document.Title;
    }
}
