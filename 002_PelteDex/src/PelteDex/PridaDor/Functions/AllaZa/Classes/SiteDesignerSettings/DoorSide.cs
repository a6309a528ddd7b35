/*
 * Describes one side of a door. AccessRestricted is written under the JSON key rex, and readers
 * starts as null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
public class DoorSide
{
    [JsonProperty("rex")]
    public bool AccessRestricted { get; set; }

    public List<SettingsItem> readers { get; set; }
}
