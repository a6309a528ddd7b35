/*
 * Builds a fresh site-designer settings object for a document, carrying identity fields and
 * schedules over from any saved settings so repeated exports keep the same ids. The name comes
 * from the central model's file name when workshared, otherwise from the document title.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using Settings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Settings;

static class SettingsFactory {
    public static SiteDesignerSettings BuildSettings(UIDocument doc)
    {
        var savedSettings = doc.GetSavedSiteDesignerSettings();
        SiteDesignerSettings siteDesignerSettings = new()
        {
            FileVersion = "1.0.0",
            FileType = "axis.site-designer-settings",
            Settings = new Settings()
        };
        if (savedSettings?.AecSettings?.ViewTemplateId is not null) siteDesignerSettings.AecSettings.ViewTemplateId = savedSettings.AecSettings.ViewTemplateId;
        // A new GUID is made only when the saved linkedId is missing or empty; otherwise the saved
        // one is reused.
        siteDesignerSettings.Settings.linkedId = string.IsNullOrEmpty(savedSettings?.Settings?.linkedId) ? $"{Guid.NewGuid()}": savedSettings.Settings.linkedId;
        // The fallback id is derived from the project information element, so each export of the
        // same document gets the same id.
        siteDesignerSettings.Settings.id = string.IsNullOrEmpty(savedSettings?.Settings?.id) ? "AXIS_" + doc.Document.ProjectInformation.UniqueId: savedSettings.Settings.id;

        siteDesignerSettings.Settings.name = GetTemplateFileName(doc.Document) ?? "no project name";
        siteDesignerSettings.Settings.notes = "no site notes";
        siteDesignerSettings.Settings.exportDate = DateTime.Now;
        if (savedSettings?.Settings?.schedules is not null)
        {
            siteDesignerSettings.Settings.schedules.AddRange(savedSettings.Settings.schedules);
        }
        return siteDesignerSettings;
    }
    private static string GetTemplateFileName(Document doc)
    {
        try
        {
            // A workshared file is named after its central model rather than the local copy; any
            // exception here falls through to the title.
            if (doc.IsWorkshared && doc.GetWorksharingCentralModelPath() is ModelPath centralPath && centralPath is not null)
            {
                var path = ModelPathUtils.ConvertModelPathToUserVisiblePath(centralPath);
                if (!string.IsNullOrEmpty(path))
                    return Path.GetFileNameWithoutExtension(path);
            }
        }
        catch{ }
        return doc.Title;
    }
}
