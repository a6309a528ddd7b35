/*
 * Builds site designer settings for the open Revit document from a fresh object, carrying over
 * values returned by CameraInfoLookup.LoadSettings. Saved linked id, id, view template id and
 * schedules are reused when present; name, notes and export date are always recomputed.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.IO;
using Settings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Settings;

/// <summary>
/// Creates site designer settings for the active project
/// </summary>
internal static class SiteDesignerSettingsFactory
{
    public static SiteDesignerSettings CreateSettings(UIDocument uiDocument)
    {
        SiteDesignerSettings saved = CameraInfoLookup.LoadSettings(uiDocument);

        var settings = new SiteDesignerSettings
        {
            FileVersion = "",
            FileType = "",
            Settings = new Settings()
        };

        if (saved?.AecSettings != null)
        {
            settings.AecSettings.ViewTemplateId = saved.AecSettings.ViewTemplateId;
        }

        // An empty or missing saved linkedId is replaced by a new GUID string, so the result
        // always has a linkedId.
        settings.Settings.linkedId = !string.IsNullOrEmpty(saved?.Settings?.linkedId)
            ? saved.Settings.linkedId
            : $"{""}{Guid.NewGuid()}";

        // Without a saved id, the project information's UniqueId serves as the id.
        settings.Settings.id = string.IsNullOrEmpty(saved?.Settings?.id)
            ? "" + uiDocument.Document.ProjectInformation.UniqueId
            : saved.Settings.id;

        settings.Settings.name = GetModelName(uiDocument.Document) ?? "";
        settings.Settings.notes = "";
        settings.Settings.exportDate = DateTime.Now;

        if (saved?.Settings?.schedules != null)
        {
            settings.Settings.schedules.AddRange(saved.Settings.schedules);
        }

        return settings;
    }

    private static string GetModelName(Document document)
    {
        try
        {
            // For workshared models the name comes from the central model file, e.g. Tower.rvt
            // gives Tower; any exception is swallowed and the document title is used instead.
            if (document.IsWorkshared)
            {
                ModelPath centralPath = document.GetWorksharingCentralModelPath();
                if (centralPath != null)
                {
                    string userVisiblePath = ModelPathUtils.ConvertModelPathToUserVisiblePath(centralPath);
                    if (!string.IsNullOrEmpty(userVisiblePath))
                    {
                        return Path.GetFileNameWithoutExtension(userVisiblePath);
                    }
                }
            }
        }
        catch
        {
        }

        return document.Title;
    }
}
