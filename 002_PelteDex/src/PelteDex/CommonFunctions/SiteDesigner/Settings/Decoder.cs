/*
 * Decoder is a SettingsItem subtype with no extra members; its constructor copies the twelve
 * shared fields from an existing item.
 */
#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Decoder : SettingsItem
{
	public Decoder(SettingsItem baseItem)
	{
		// If baseItem is null, all fields keep their defaults.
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
