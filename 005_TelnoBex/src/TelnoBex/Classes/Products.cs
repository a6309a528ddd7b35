/*
 * Holds one untyped value that Json.NET reads and writes under the JSON key "17030".
 */
using System;
using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    [Serializable]
    public class Products
    {
        [JsonProperty("17030")]
        public object Payload
        {
            get => payload;
            set => payload = value;
        }

        /// <summary>
        /// Typed as object, so Json.NET accepts any JSON shape for this value.
        /// </summary>
        private object payload;
    }
}
