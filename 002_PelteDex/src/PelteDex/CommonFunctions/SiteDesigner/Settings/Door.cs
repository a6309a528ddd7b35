/*
 * A door is a SettingsItem with two optional sides, A and B, each described by a DoorSide; the
 * constructor copies the shared fields but never sets the sides.
 */
#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Door : SettingsItem
{
	public DoorSide? sideA { get; set; }

	public DoorSide? sideB { get; set; }

	public Door(SettingsItem baseItem)
	{
		// Null input skips copying entirely.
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
