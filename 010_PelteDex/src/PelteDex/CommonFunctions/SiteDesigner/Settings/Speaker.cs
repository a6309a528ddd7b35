/*
 * Represents a speaker entry: a SettingsItem built by copying fields from a shared base item, plus
 * an installation height and a list of zone names.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Speaker : SettingsItem
    {
        /// <summary>
        /// Copies twelve fields from baseItem, and every other SettingsItem member keeps its
        /// default. A null baseItem gives a speaker with all inherited fields at their defaults.
        /// </summary>
        public Speaker(SettingsItem baseItem)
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

        private double _installationHeight;
        public double installationHeight
        {
            get
            {
                return _installationHeight;
            }
            set
            {
                _installationHeight = value;
            }
        }

        /// <summary>
        /// zones starts as an empty list, so a new speaker has no null zones; the setter stores
        /// whatever it is given, null included.
        /// </summary>
        private List<string> _zones = new List<string>();
        public List<string> zones
        {
            get
            {
                return _zones;
            }
            set
            {
                _zones = value;
            }
        }
    }
}
