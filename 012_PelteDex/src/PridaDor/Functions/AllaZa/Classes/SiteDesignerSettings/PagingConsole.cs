/*
 * Turns a SettingsItem into a PagingConsole by copying its base properties into a new instance and
 * adds no fields of its own.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class PagingConsole : SettingsItem
{
    public PagingConsole(SettingsItem baseItem)
    {
        // On null the inherited properties keep the values the SettingsItem constructor gives
        // them; a property added to SettingsItem must also be copied below.
        if (baseItem == null) return;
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

    //Has no additional variables needed to be stored here, modeled anyway for readibility.
}
