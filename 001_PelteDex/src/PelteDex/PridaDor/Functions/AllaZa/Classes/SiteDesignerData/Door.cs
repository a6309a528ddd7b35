using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;
using RestSharp;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// Serialized as a JSON object with a single "nbrOfLocks" member.
    /// </summary>
    public class Door
    {
        /// <summary>
        /// A non-nullable int, so NullValueHandling.Ignore never drops it and the value is always
        /// written, 1 if never set.
        /// </summary>
        private int numberOfLocks = 1;

        /// <summary>
        /// Indicates number of locks attached to intercom unit. Defaults to 1.
        /// </summary>
        [JsonProperty("nbrOfLocks", NullValueHandling = NullValueHandling.Ignore)]
        public int nbrOfLocks { get => numberOfLocks;set => this.numberOfLocks = value; }
    }
}
