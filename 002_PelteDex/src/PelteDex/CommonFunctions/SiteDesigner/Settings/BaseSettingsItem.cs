/*
 * A plain settings item record holding identity, revision, naming, quantity, product model fields
 * and a list of attached Accessory objects.
 */
using System.Collections.Generic;

#nullable enable
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class BaseSettingsItem
{
	public string id { get; set; }

	public string? linkedId { get; set; }

	public string? revision { get; set; }

	public string? description { get; set; }

	public string name { get; set; }

	public string? notes { get; set; }

	public int quantity { get; set; }

	/// <summary>
	/// Starts as an empty list, so callers can add to it without a null check.
	/// </summary>
	public List<Accessory> accessories { get; set; } = new List<Accessory>();

	public string? modelName { get; set; }

	public string? modelShortName { get; set; }

	public string? productVariantName { get; set; }

	public long? piaId { get; set; }
}
