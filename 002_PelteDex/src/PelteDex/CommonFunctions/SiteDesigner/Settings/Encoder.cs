/*
 * Encoder is a SettingsItem subtype without extra members; its constructor takes over the id,
 * names, revision, notes, quantity, network settings, model data and piaId.
 */
#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Encoder : SettingsItem
{
	public Encoder(SettingsItem baseItem)
	{
		// A null baseItem leaves every member at its default.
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
