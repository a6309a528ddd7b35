/*
 * Alerter is a settings item subtype built by copying the fields of an existing SettingsItem.
 * Unlike Accessory, it also carries over the accessory list and the Revit element id.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Alerter : SettingsItem
    {

        #region Constructors
        /// <summary>
        /// A null baseItem leaves every field at its default. Otherwise accessories and environment
        /// are reference assignments, so the alerter and the base item share the same instances,
        /// and changes through one show in the other.
        /// </summary>
        public Alerter(SettingsItem baseItem)
        {
            if (baseItem != null)
            {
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
                recordingScenarioName = baseItem.recordingScenarioName;
                ElementId = baseItem.ElementId;
            }
        }
        #endregion Constructors
    }
}
