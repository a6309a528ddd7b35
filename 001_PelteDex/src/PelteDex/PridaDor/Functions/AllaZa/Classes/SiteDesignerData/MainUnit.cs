/*
 * Wraps a MainUnitFilter under the JSON key "filter". It starts null, so serialization omits the
 * key until a filter is assigned.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using RestSharp;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class MainUnit
    {
        /// <summary>
        /// All MainUnitFilter fields are nullable too, so unset criteria are also omitted.
        /// </summary>
        private MainUnitFilter filter;

        /// <summary>
        /// MainUnit filter to list only available products.
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public MainUnitFilter Filter { get => filter; set => this.filter = value; }
    }
}
