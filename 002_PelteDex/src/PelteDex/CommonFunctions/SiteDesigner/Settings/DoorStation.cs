/*
 * DoorStation adds nothing to SettingsItem; it is built by copying the shared item fields from
 * another SettingsItem instance.
 */
#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class DoorStation : SettingsItem
{
	public DoorStation(SettingsItem baseItem)
	{
		// Passing null produces an instance with only default values.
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
		}
	}
}
