/*
 * Speaker entry in the settings items: its constructor copies the shared fields from a
 * SettingsItem one by one, and it adds an installation height and a list of zone names.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Speaker : SettingsItem
    {
        private double _installationHeight;
        /// <summary>
        /// Starts as an empty list, and the constructor never touches it.
        /// </summary>
        private List<string> _zones = new List<string>();

        public Speaker(SettingsItem baseItem) : base()
        {
            // A null source gives a speaker with default fields rather than an exception.
            if (baseItem == null)
                return;

            id = baseItem.id;
            linkedId = baseItem.linkedId;
            revision = baseItem.revision;
            description = baseItem.description;
            name = baseItem.name;
            notes = baseItem.notes;
            quantity = baseItem.quantity;
            // Copies the list reference, so the speaker and its source share one networkSettings
            // list.
            networkSettings = baseItem.networkSettings;
            modelName = baseItem.modelName;
            modelShortName = baseItem.modelShortName;
            productVariantName = baseItem.productVariantName;
            piaId = baseItem.piaId;
        }

        public double installationHeight
        {
            get
            {
                return this._installationHeight;
            }
            set
            {
                this._installationHeight = value;
            }
        }

        public List<string> zones
        {
            get
            {
                return this._zones;
            }
            set
            {
                this._zones = value;
            }
        }
    }
}
