/*
 * Describes one side of a door: a flag written under the JSON key "rex", and a list of readers
 * that starts empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class DoorSide
    {
        [JsonProperty("rex")]
        public bool RexEnabled { get; set; }
        public List<SettingsItem> readers { get; set; } = new List<SettingsItem>();
    }
}
