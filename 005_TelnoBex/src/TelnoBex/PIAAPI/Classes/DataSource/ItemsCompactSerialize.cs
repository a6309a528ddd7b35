using Newtonsoft.Json;
using System.Collections.Generic;

namespace TelnoBex.PIAAPI.Classes.DataSource
{
    /// <summary>
    /// Описывает методы сериализации для ItemCompact PIA
    /// </summary>
    public static class ItemsCompactSerialize
    {
        /// <summary>
        /// Written with ApiJsonSettings, matching the single-card ToJson.
        /// </summary>
        public static string ToJson(this List<ItemCompact> self) => JsonConvert.SerializeObject(self, ApiJsonSettings.Settings);
    }
}
