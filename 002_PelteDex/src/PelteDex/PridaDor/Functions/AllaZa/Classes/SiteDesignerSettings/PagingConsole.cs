/*
 * Wraps a generic SettingsItem as a paging console by copying its shared properties; the class
 * adds no members of its own.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class PagingConsole : SettingsItem
{
    public PagingConsole(SettingsItem baseItem)
    {
        // With a null baseItem the constructor returns at once, so every inherited property keeps
        // its default value.
        if (baseItem == null)
        {
            return;
        }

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
