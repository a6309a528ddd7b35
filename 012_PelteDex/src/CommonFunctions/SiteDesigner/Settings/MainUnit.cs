/*
 * A main unit settings item that adds a list of sensor units to the common SettingsItem fields.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
		public class MainUnit : SettingsItem
		{

				public List<object> sensorUnits { get; set; } = new List<object>();

				/// <summary>
				/// Copies the shared fields from an existing SettingsItem so that a generic item
				/// can become a MainUnit, while sensorUnits starts empty.
				/// </summary>
				public MainUnit(SettingsItem baseItem)
				{
						// A null baseItem leaves every copied field at its default instead of
						// throwing.
						if (baseItem == null) return;
						this.id = baseItem.id;
						this.linkedId = baseItem.linkedId;
						this.revision = baseItem.revision;
						this.description = baseItem.description;
						this.name = baseItem.name;
						this.notes = baseItem.notes;
						this.quantity = baseItem.quantity;
						this.networkSettings = baseItem.networkSettings;
						this.modelName = baseItem.modelName;
						this.modelShortName = baseItem.modelShortName;
						this.productVariantName = baseItem.productVariantName;
						this.piaId = baseItem.piaId;
				}
		}
}
