/*
 * Defines a camera item that adds a recording setting to the shared item fields. Its constructor
 * copies those fields from an existing SettingsItem. Properties uses new Camera(null) to get a
 * blank camera for both the camera and the sensor-unit slots.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Camera : SettingsItem
    {
        /// <summary>
        /// Neither the constructor nor any default sets this, so recording stays null until a
        /// caller assigns it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Recording _recording;

        public Recording recording
        {
            get
            {
                return _recording;
            }
            set
            {
                _recording = value;
            }
        }

        /// <summary>
        /// Only the shared fields are copied from the source item; recording is not among them.
        /// </summary>
        public Camera(SettingsItem baseItem)
        {
            if (baseItem == null)
            {
                return;
            }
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
}
