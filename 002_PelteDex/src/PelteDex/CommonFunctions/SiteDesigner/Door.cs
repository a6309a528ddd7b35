using System;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// API documentation for external products < Custom items < Door Object
    /// </summary>
    public class Door
    {
        /// <summary>
        /// Gets or sets the number of door release locks.
        /// </summary>
        [JsonProperty("nbrOfLocks", NullValueHandling = NullValueHandling.Ignore)]
        public int nbrOfLocks { get; set; } = 1;
    }
}
