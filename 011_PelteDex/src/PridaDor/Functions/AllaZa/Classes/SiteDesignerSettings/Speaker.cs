/*
 * Describes a speaker as a SettingsItem plus an installation height and a list of zone names. Its
 * constructor copies each field of a base item by reference, so lists and objects are shared with
 * that item, not copied, and a null base leaves every field at its default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Speaker : SettingsItem
    {
        #region private backing fields
        private double _installationHeight;

        /// <summary>
        /// Starts empty, so a speaker built from a null base still has a non-null zones list.
        /// </summary>
        private List<string> _zones = new List<string>();
        #endregion


        #region constructor
        public Speaker(SettingsItem baseItem)
        {
            if (baseItem is null) { return; }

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
        #endregion

        #region Public Properties
        /// <summary>
        /// Orders 100 and 101 write installationHeight before zones.
        /// </summary>
        [JsonProperty(Order = 100)]
        public double installationHeight { get => _installationHeight; set => _installationHeight = value; }

        [JsonProperty(Order = 101)]
        public List<string> zones { get => _zones; set => _zones = value; }
        #endregion
    }
}
