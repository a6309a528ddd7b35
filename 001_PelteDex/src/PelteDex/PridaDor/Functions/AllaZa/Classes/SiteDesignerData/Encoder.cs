/*
 * Holds an encoder filter under the JSON key "filter", starting from a new EncoderFilter with its
 * own defaults.
 */
using System.Text;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using RestSharp;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Encoder
    {
        /// <summary>
        /// Starts non-null, so "filter" is written unless a caller assigns null.
        /// </summary>
        private EncoderFilter filter = new EncoderFilter();

        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public EncoderFilter Filter { get => filter; set => this.filter = value; }
    }
}
