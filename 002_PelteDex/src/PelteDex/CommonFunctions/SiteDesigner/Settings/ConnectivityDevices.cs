/*
 * ConnectivityDevices wraps a SettingsItem without adding fields, copying the id, names, revision,
 * notes, quantity, network settings, model names and piaId from the given item.
 */
#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class ConnectivityDevices : SettingsItem
{
	public ConnectivityDevices(SettingsItem baseItem)
	{
		// Null input yields an item with default values.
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
