/*
 * Describes a main unit device, which carries an untyped sensorUnits list and builds itself from a
 * generic SettingsItem.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class MainUnit : SettingsItem
    {
        public List<object> sensorUnits { get; set; } = new List<object>();

        public MainUnit(SettingsItem baseItem)
        {
            // A null base still yields an object, with its inherited fields at their defaults.
            if (baseItem == null) return;
            // The twelve shared fields are copied one by one; sensorUnits keeps its empty default.
            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            this.networkSettings = baseItem.networkSettings;
            this.modelName = baseItem.modelName;
            this.modelShortName = baseItem.modelShortName;
            this.productVariantName = baseItem.productVariantName;
            this.piaId = baseItem.piaId;
        }
    }
}
