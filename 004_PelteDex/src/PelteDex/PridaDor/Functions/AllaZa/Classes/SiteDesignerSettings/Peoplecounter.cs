/*
 * Settings item for a people counter, carrying just the inherited SettingsItem fields taken from
 * an existing base item.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Peoplecounter : SettingsItem
{
    /// <summary>
    /// Assigns the listed fields from baseItem one by one; a null baseItem makes the constructor
    /// return at once, so every listed field stays at its default value.
    /// </summary>
    public Peoplecounter(SettingsItem baseItem)
    {
        if (baseItem is null) return;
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
