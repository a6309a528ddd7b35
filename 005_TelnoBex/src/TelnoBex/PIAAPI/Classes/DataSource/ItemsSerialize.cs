/*
 * Serializes an Item list with the JsonConfig settings used by ItemFromJson.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace TelnoBex.PIAAPI.Classes.DataSource
{
    public static class ItemsSerialize
    {
        public static string ToJson(this List<Item> self) => JsonConvert.SerializeObject(self, JsonConfig.SerializerSettings);
    }
}
