/*
 * Wraps a generic SettingsItem as a camera by copying its twelve shared fields, and adds a
 * recording section for that camera.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Camera : SettingsItem
    {
        public Camera(SettingsItem baseItem)
        {
            // A null base item leaves every copied field at its default; recording is null in
            // either case, since this constructor never sets it.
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

        public Recording recording { get; set; }
    }
}
