/*
 * Encoder entry created from a generic settings item by copying its common properties, with no
 * members of its own.
 */
using System.Text;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Encoder : SettingsItem 
    {
        public Encoder(SettingsItem baseItem) 
        {
            // Null input skips the copies, leaving each property at its default.
            if (baseItem == null)
                return;

            // Each assignment is independent, so reordering them changes nothing.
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
            // Accessories is passed by reference, so the encoder and the source share the same
            // list.
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
            this.recordingScenarioName = baseItem.recordingScenarioName;
            this.ElementId = baseItem.ElementId;
        }
    }
}
