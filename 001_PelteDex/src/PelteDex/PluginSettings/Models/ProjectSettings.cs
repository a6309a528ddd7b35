using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PluginSettings.Core.Enums;
using PelteDex.PluginSettings.Core.Models;
using PelteDex.PluginSettings.Core.Services;

namespace PelteDex.PluginSettings.Models
{
    /// <summary>
    /// Written from its callers (ProjectSettingsView; no copy was in the repo): the setting model
    /// of the project page. The design standard lives in the active document's project settings
    /// (ProjectSettingsStore), not in the plugin's own storage.
    /// </summary>
    public class ProjectSettings : SettingModelBase
    {
        private readonly ISettingsStorageService _storageService;
        private DesignStandard _designStandard = DesignStandard.None;

        public ProjectSettings(ISettingsStorageService storageService, ExternalCommandData commandData)
        {
            _storageService = storageService;
            CommandData = commandData;
            Load();
        }

        public override string SettingName => "ProjectSettings";

        public ExternalCommandData CommandData { get; }

        public DesignStandard DesignStandard
        {
            get => _designStandard;
            set => SetProperty(ref _designStandard, value);
        }

        public Document GetActiveDocument()
        {
            return DocumentContextService.GetActiveDocument(CommandData);
        }

        public override void Load()
        {
            // A document without stored project settings has no design standard yet.
            _designStandard = DocumentContextService.HasProjectSettings(CommandData)
                ? DocumentContextService.GetDesignStandard(GetActiveDocument())
                : DesignStandard.None;
            MarkAsUnchanged();
        }

        public override void Save()
        {
            var doc = GetActiveDocument();
            if (doc == null || doc.IsReadOnly)
                return;

            var settings = ProjectSettingsStore.LoadProjectSettings(doc);
            settings.SetDesignStandardEnum(_designStandard);
            ProjectSettingsStore.SaveProjectSettings(doc, settings);
            MarkAsUnchanged();
        }

        public override void Reset()
        {
            DesignStandard = ProjectSettingsData.GetDefault().GetDesignStandardEnum();
        }
    }
}
