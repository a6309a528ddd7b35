/*
 * Builds a body-worn camera item from a generic SettingsItem by copying its shared members one by
 * one. It adds a profile, which the constructor never sets, so profile stays null until a caller
 * assigns it.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class BodyWornCamera : SettingsItem
{
    public Profile profile { get; set; }

    public BodyWornCamera(SettingsItem baseItem)
    {
        // With a null baseItem the constructor returns at once and leaves every member at its
        // default.
        if (baseItem == null) return;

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
        this.accessories = baseItem.accessories;
        this.environment = baseItem.environment;
        this.recordingScenarioName = baseItem.recordingScenarioName;
        this.ElementId = baseItem.ElementId;
    }
}
