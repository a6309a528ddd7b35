/*
 * Models a JSON object holding one nbrOfLocks count for Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// The initializer sets nbrOfLocks to 1, so a payload without that key deserializes to 1.
    /// </summary>
    public class Door
    {
        /// <summary>
        /// Gets or Sets NbrOfLocks
        /// </summary>
        [JsonProperty("nbrOfLocks", NullValueHandling = NullValueHandling.Ignore)]
        public int nbrOfLocks { get; set; } = 1;
    }
}
