/*
 * Holds token response fields that are all nullable, so a null one is left out of serialized JSON.
 */
using System;
using Newtonsoft.Json;

namespace TelnoBex
{
    public class Message
    {
        /// <summary>
        /// Typed as Guid, so an access_token value that is not in GUID form fails to deserialize.
        /// </summary>
        [JsonProperty("access_token", NullValueHandling = NullValueHandling.Ignore)]
        public Guid? AccessToken { get; set; }

        [JsonProperty("scope", NullValueHandling = NullValueHandling.Ignore)]
        public string Scope { get; set; }

        [JsonProperty("token_type", NullValueHandling = NullValueHandling.Ignore)]
        public string TokenType { get; set; }

        [JsonProperty("expires_in", NullValueHandling = NullValueHandling.Ignore)]
        public long? ExpiresIn { get; set; }
    }
}
