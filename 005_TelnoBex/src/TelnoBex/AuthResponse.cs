/*
 * Models an authentication reply with four optional fields mapped from JSON keys, plus a static
 * FromJson that builds an instance using the shared IsoDateSettings.Settings serializer settings.
 */
using System;
using Newtonsoft.Json;

namespace TelnoBex
{
    [Serializable]
    public class AuthResponse
    {
        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Code { get; set; }

        [JsonProperty("errors", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Errors { get; set; }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public Message Message { get; set; }

        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public long? Status { get; set; }

        /// <summary>
        /// Keys missing from the input leave the matching property null, since every field here is
        /// nullable or a reference type.
        /// </summary>
        public static AuthResponse FromJson(string json) =>
            JsonConvert.DeserializeObject<AuthResponse>(json, IsoDateSettings.Settings);
    }
}
