/*
 * Builds a camera item from an existing SettingsItem by copying twelve of its members one by one,
 * and adds a Recording value that the constructor leaves null until it is set.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Camera : SettingsItem
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Recording recordingField;

        public Camera(SettingsItem baseItem)
        {
            // A null source is not an error: the object is still created, and the copy is skipped,
            // so its members keep their initial values.
            if (baseItem == null)
                return;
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

        public Recording recording
        {
            get
            {
                return recordingField;
            }
            set
            {
                recordingField = value;
            }
        }
    }
}
