// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Radar : SettingsItem
{
    /// <summary>
    ///     JSON CONSTRUCTOR!
    /// </summary>
    public Radar(SettingsItem baseItem)
    {
        // A null baseItem returns at once, so the object exists but every inherited property keeps
        // its default value.
        if (baseItem == null)
            return;
        // The sixteen properties are copied by hand; a property that SettingsItem gains is not
        // carried over unless it is assigned here too.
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
