/*
 * Main unit device, built from a generic SettingsItem by copying its common fields and adding a
 * list of sensor units.
 */
using System;
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class MainUnit : SettingsItem
    {
        public MainUnit(SettingsItem baseItem)
        {
            // A null base item still gives a usable object, with default fields and an empty
            // sensorUnits list.
            if (baseItem == null)
            {
                return;
            }

            // A plain field copy, so the new unit shares networkSettings with the base item.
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

        /// <summary>
        /// Elements are untyped objects.
        /// </summary>
        public List<Object> sensorUnits { get; set; } = new List<Object>();
    }
}
