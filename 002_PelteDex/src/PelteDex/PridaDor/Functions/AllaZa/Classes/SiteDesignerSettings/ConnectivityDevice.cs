/*
 * Creates a connectivity device item by copying the shared members of a generic SettingsItem. The
 * class declares no members of its own, and its only constructor takes a SettingsItem, so callers
 * must pass one, possibly null.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class ConnectivityDevice : SettingsItem
{
    public ConnectivityDevice(SettingsItem baseItem)
    {
        // A null argument makes the constructor return at once, leaving all members at their
        // defaults.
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
