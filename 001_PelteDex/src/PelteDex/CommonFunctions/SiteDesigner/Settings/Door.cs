/*
 * Wraps a generic SettingsItem as a door by copying its twelve shared fields, and adds two
 * DoorSide entries, one per side of the door.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Door : SettingsItem
    {
        public Door(SettingsItem baseItem)
        {
            // With a null base item the copied fields stay at their defaults; sideA and sideB are
            // never set here and start null either way.
            if (baseItem == null)
            {
                return;
            }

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
        }

        public DoorSide sideA { get; set; }

        public DoorSide sideB { get; set; }
    }
}
