/*
 * Wraps a SettingsItem as an accessory, copying its shared fields and adding a category, a list of
 * categories and a relation type.
 */
using System.Collections.Generic;

#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Accessory : SettingsItem
{
	public string category { get; set; } = null;

	public List<string> categories { get; set; } = new List<string>();

	public string relationType { get; set; } = "requires";

	public Accessory(SettingsItem baseItem)
	{
		// A null baseItem skips the copy, so the copied members keep their defaults and the three
		// fields above stay as initialised.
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
