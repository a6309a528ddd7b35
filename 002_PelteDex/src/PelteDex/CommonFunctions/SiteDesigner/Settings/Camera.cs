/*
 * Camera is a SettingsItem that also carries optional Recording settings, which the copying
 * constructor does not fill.
 */
#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Camera : SettingsItem
{
	public Recording? recording { get; set; }

	public Camera(SettingsItem baseItem)
	{
		// When baseItem is null nothing is copied and recording stays null.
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
