/*
 * Builds an alerter settings entry by copying the shared fields of a generic settings item, and
 * defines an audio setting with separate live-view and recording flags.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Alerter : SettingsItem
    {

        public Alerter(SettingsItem baseItem)
        {
            // Returning early on null leaves every copied field of the new alerter at its default
            // value.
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
        }
    }
    public class Audio
    {
        public bool liveViewEnabled { get; set; }
        public bool recordingEnabled { get; set; }
    }
}
