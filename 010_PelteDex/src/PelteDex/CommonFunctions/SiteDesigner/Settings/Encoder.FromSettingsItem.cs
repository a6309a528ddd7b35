/*
 * Re-types a generic SettingsItem as an Encoder by copying the common fields from it into the new
 * object.
 */
using System.Text;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Encoder : SettingsItem
{
    public Encoder(SettingsItem baseItem)
    {
        // An early return on null leaves the new Encoder with its initial field values.
        if (baseItem == null)
            return;
        id = baseItem.id;
        linkedId = baseItem.linkedId;
        revision = baseItem.revision;
        description = baseItem.description;
        name = baseItem.name;
        notes = baseItem.notes;
        quantity = baseItem.quantity;
        // Only the list reference is copied, so both objects share one network settings list.
        networkSettings = baseItem.networkSettings;
        modelName = baseItem.modelName;
        modelShortName = baseItem.modelShortName;
        productVariantName = baseItem.productVariantName;
        piaId = baseItem.piaId;
    }
}
