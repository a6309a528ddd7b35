using System.Collections.Generic;
using Autodesk.Revit.UI;
using PelteDex.PluginSettings.Core.Models;
using PelteDex.PluginSettings.Core.Services;

namespace PelteDex.PluginSettings.Models
{
    /// <summary>
    /// The setting model of the collision categories page (written from its callers; no copy was
    /// in the repo): the category ids that count as obstacles and as sub-zones in the collision
    /// detection, kept in PelteDex.RenraBex.Settings (CollisionCategories,
    /// CollisionCategoriesSubZones) and stored by Save. An empty list means nothing was chosen yet.
    /// </summary>
    public class CollisionCategoriesSettings : SettingModelBase
    {
        private readonly ISettingsStorageService _storageService;

        private List<long> _obstacleCategories = new List<long>();
        private List<long> _subZoneCategories = new List<long>();

        public CollisionCategoriesSettings(ISettingsStorageService storageService, ExternalCommandData commandData)
        {
            _storageService = storageService;
            CommandData = commandData;
            Load();
        }

        public override string SettingName => "CollisionCategoriesSettings";

        public ExternalCommandData CommandData { get; }

        public List<long> ObstacleCategories
        {
            get => _obstacleCategories;
            set => SetProperty(ref _obstacleCategories, value ?? new List<long>());
        }

        public List<long> SubZoneCategories
        {
            get => _subZoneCategories;
            set => SetProperty(ref _subZoneCategories, value ?? new List<long>());
        }

        public override void Load()
        {
            _obstacleCategories = PelteDex.RenraBex.Settings.GetCollisionCategoriesList() ?? new List<long>();
            _subZoneCategories = PelteDex.RenraBex.Settings.GetCollisionCategoriesSubZonesList() ?? new List<long>();
            MarkAsUnchanged();
        }

        public override void Save()
        {
            PelteDex.RenraBex.Settings.SetCollisionCategoriesList(_obstacleCategories);
            PelteDex.RenraBex.Settings.SetCollisionCategoriesSubZonesList(_subZoneCategories);
            PelteDex.RenraBex.Settings.Save();
            MarkAsUnchanged();
        }

        /// <summary>
        /// Clears both lists, which the page shows as its default categories.
        /// </summary>
        public override void Reset()
        {
            ObstacleCategories = new List<long>();
            SubZoneCategories = new List<long>();
        }
    }
}
