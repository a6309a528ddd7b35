/*
 * Turns a generic SettingsItem into a body-worn camera entry by copying its shared members,
 * including accessories, in the constructor. It adds a profile member that stays null until a
 * caller sets it.
 */
using PelteDex.Classes.RevitExtensions;

using Autodesk.Revit.DB;

using Newtonsoft.Json;

using ElementId = Autodesk.Revit.DB.ElementId;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class BodyWornCamera : SettingsItem
    {
        public BodyWornCamera(SettingsItem baseItem)
        {
            // With a null baseItem the constructor returns early, so the object keeps only its
            // initial values and has no profile.
            if (baseItem == null) return;

            // These assignments copy references, not contents, for reference-typed members, so
            // baseItem and this object share them afterwards. Only the members listed here are
            // taken over.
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

        /// <summary>
        /// Gets or sets the value of profile
        /// </summary>
        public Profile? profile { get; set; }
    }
}
