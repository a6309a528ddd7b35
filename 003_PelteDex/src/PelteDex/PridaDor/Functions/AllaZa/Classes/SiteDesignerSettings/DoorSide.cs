/*
 * One door side: the JSON key rex fills RequestToExit, and readers starts null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class DoorSide
    {
        [JsonProperty("rex")]
        public bool RequestToExit { get; set; }
        public List<SettingsItem> readers { get; set; }
    }
}
