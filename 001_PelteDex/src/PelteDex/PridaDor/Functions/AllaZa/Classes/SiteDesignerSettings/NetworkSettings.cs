/*
 * Turns a plain SettingsItem into device-specific subclasses by copying the shared settings fields
 * one by one. MainUnit and Physicalaccesscontroller then add a child list, sensorUnits or doors.
 * Peoplecounter, Radar and PagingConsole add nothing beyond the copy, so their value is only their
 * distinct type. Networksetting pairs a DHCP flag with IPv4 settings. Every constructor lists the
 * fields by hand, so a field added to SettingsItem must be added to each of them, or it is lost
 * when an item is converted.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

// Wrap the Basic Settings in a MainUnit class to include sensor units
public class MainUnit : SettingsItem
{
    /// <summary>
    /// Copies each listed base field onto the new instance; sensorUnits is not taken from baseItem
    /// and starts empty.
    /// </summary>
    public MainUnit(SettingsItem baseItem)
    {
        // A null source gives an instance with default field values, not an exception. The list
        // initializers have already run, so sensorUnits is still an empty list.
        if (baseItem is null) { return; }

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
        recordingScenarioName = baseItem.recordingScenarioName;
        ElementId = baseItem.ElementId;
    }

    /// <summary>
    /// Order 100 places sensorUnits after properties with a lower or default order, so nested units
    /// follow the unit's own settings in the JSON output.
    /// </summary>
    [JsonProperty(Order = 100)]
    public List<SettingsItem> sensorUnits { get; set; } = new();
}

// Create classes for each object type with constructors that copy the properties from the SettingsItem
public class Physicalaccesscontroller : SettingsItem
{
    /// <summary>
    /// Same copy as MainUnit's constructor; doors starts empty and is not filled from baseItem.
    /// </summary>
    public Physicalaccesscontroller(SettingsItem baseItem)
    {
        // Null input returns early and leaves the copied fields at their defaults.
        if (baseItem is null) { return; }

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
        recordingScenarioName = baseItem.recordingScenarioName;
        ElementId = baseItem.ElementId;
    }

    /// <summary>
    /// Order 100 places the door list after the inherited controller fields when serialized.
    /// </summary>
    [JsonProperty(Order = 100)]
    public List<Door> doors { get; set; } = new();
}

public class Peoplecounter : SettingsItem
{
    /// <summary>
    /// Copies the same base fields and adds nothing, so the result differs from baseItem only in
    /// its runtime type.
    /// </summary>
    public Peoplecounter(SettingsItem baseItem)
    {
        if (baseItem is null) { return; }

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
        recordingScenarioName = baseItem.recordingScenarioName;
        ElementId = baseItem.ElementId;
    }
}

public class Radar : SettingsItem
{
    /// <summary>
    /// Identical field copy to the other device constructors; update it whenever SettingsItem gains
    /// a field.
    /// </summary>
    public Radar(SettingsItem baseItem)
    {
        if (baseItem is null) { return; }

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
        recordingScenarioName = baseItem.recordingScenarioName;
        ElementId = baseItem.ElementId;
    }
}

public class PagingConsole : SettingsItem
{
    /// <summary>
    /// Identical field copy again; a null baseItem yields a default-valued PagingConsole.
    /// </summary>
    public PagingConsole(SettingsItem baseItem)
    {
        if (baseItem is null) { return; }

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
        recordingScenarioName = baseItem.recordingScenarioName;
        ElementId = baseItem.ElementId;
    }
}

// Create Classes for Network Settings
public class Networksetting
{
    /// <summary>
    /// Holds the DHCP flag; the IPv4 settings in ipV4 sit beside it whatever its value.
    /// </summary>
    public bool dhcp { get; set; }
    public Ipv4 ipV4 { get; set; }
}
