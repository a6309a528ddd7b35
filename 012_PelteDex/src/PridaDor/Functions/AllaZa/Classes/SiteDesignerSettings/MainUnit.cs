/*
 * Builds a MainUnit from an already filled SettingsItem by copying its base properties one by one.
 * It then adds a sensorUnits list of child SettingsItem entries, which starts empty so children
 * can be added straight away.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class MainUnit : SettingsItem
{
    private List<SettingsItem> _sensorUnits = new List<SettingsItem>();
    /// <summary>
    /// Order 100 makes Newtonsoft write sensorUnits after any property left at the default order,
    /// so the child units follow the unit's own fields in the output.
    /// </summary>
    [JsonProperty(Order = 100)]
    public List<SettingsItem> sensorUnits
    {
        get { return this._sensorUnits; }
        set { this._sensorUnits = value; }
    }

    public MainUnit(SettingsItem baseItem)
    {
        // A null baseItem leaves the inherited properties as the SettingsItem constructor set
        // them, and sensorUnits stays an empty list.
        if (baseItem == null) return;
        // Only the properties listed below are carried over, so a property added to SettingsItem
        // is dropped here unless it is also copied.
        id = baseItem.id;
        linkedId = baseItem.linkedId;
        revision = baseItem.revision;
        description = baseItem.description;
        name = baseItem.name;
        notes = baseItem.notes;
        quantity = baseItem.quantity;
        networkSettings = baseItem.networkSettings;
        modelName = baseItem.modelName;
        modelShortName = baseItem.modelShortName;
        productVariantName = baseItem.productVariantName;
        piaId = baseItem.piaId;
        accessories = baseItem.accessories;
        environment = baseItem.environment;
    }
}
