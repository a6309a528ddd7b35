/*
 * Converts product cards between JSON, a full Item and the simplified ItemCompact, whose
 * Properties object has one member per classifier parameter. ItemCompactFromItem copies the header
 * fields from an Item, then uses reflection to fill each member of Properties from the Item's
 * key/value property list. Two JSON settings objects are in play: a single ItemCompact is read and
 * written with ApiJsonSettings.Settings, while lists and Item use JsonConfig.SerializerSettings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace TelnoBex.PIAAPI.Classes.DataSource
{
    /// <summary>
    /// Класс описывает класс карточки, которой пользуется ТИА, упрощен для генерирования сразу свойств из классификатора
    /// </summary>
    public class ItemCompact
    {
        private long id_ = 0;
        private string name_ = "";
        private long parentId_ = 0;
        private Properties properties_ = null;
        private List<Relation> relation_ = null;

        public long id
        {
            get => id_;
            set => id_ = value;
        }

        public string name
        {
            get => name_;
            set => name_ = value;
        }

        [JsonProperty("category")] public string Category { get; set; }

        public long parentId
        {
            get => parentId_;
            set => parentId_ = value;
        }

        /// <summary>
        /// Display label combining id and name, e.g. id 42 and name "Pump" give "42, Pump";
        /// JsonIgnore keeps it out of serialized JSON.
        /// </summary>
        [JsonIgnore] public string Lookupname => $"{id}, {name}";

        /// <summary>
        /// Все типы параметров, имена, перечень из классификаторов
        /// </summary>
        public Properties properties
        {
            get => properties_;
            set => properties_ = value;
        }

        [JsonProperty("relations")]public List<Relation> Relations
        {
            get => relation_;
            set => relation_ = value;
        }

        /// <summary>
        /// A single ItemCompact uses ApiJsonSettings, but the two readers below use JsonConfig, so
        /// one JSON text may not read the same way through each.
        /// </summary>
        public static ItemCompact FromJson(string json) => JsonConvert.DeserializeObject<ItemCompact>(json, ApiJsonSettings.Settings);
        public static List<ItemCompact> ItemsFromJson(string json) => JsonConvert.DeserializeObject<List<ItemCompact>>(json, JsonConfig.SerializerSettings);
        public static Item ItemFromJson(string json) => JsonConvert.DeserializeObject<Item>(json, JsonConfig.SerializerSettings);

        /// <summary>
        /// Меняем местами класс комплексный и упрощенный
        /// </summary>
        public static ItemCompact ItemCompactFromItem(Item item)
        {
            // Relations is assigned by reference, so the ItemCompact and the source Item share one
            // list object and changes through either are visible in both.
            ItemCompact itemCompact = new ItemCompact
            {
                id = item.Id,
                name = item.Name,
                parentId = item.ParentId,
                Category = item.Category,
                Relations = item.Relations,
                properties = new Properties()
            };

            // Lists every public instance property of Properties; each one is filled by matching
            // its name against the Item's property keys.
            var allProps = typeof(Properties).GetProperties();
            for (var i = 0; i < allProps.Length; i++)
            {
                var propinfo = allProps[i];
                     // Matching is an exact, case-sensitive comparison with the C# member name,
                     // and the first entry wins if a key repeats. A null Item.Properties also
                     // yields null here.
                     var prop = item.Properties?.FirstOrDefault(p => p.PropertyKey == propinfo.Name);
                    if (prop == null) 
                        continue;
               // SetValue throws if prop.Value cannot be assigned to the property's declared type.
               propinfo.SetValue(itemCompact.properties, prop.Value);
            }

            return itemCompact;
        }
    }

    /// <summary>
    /// Описывает методы сериализации для ItemCompact PIA
    /// </summary>
    public static class ItemCompactSerialize
    {
        /// <summary>
        /// Writes with the same ApiJsonSettings that FromJson reads with.
        /// </summary>
        public static string ToJson(this ItemCompact self) => JsonConvert.SerializeObject(self, ApiJsonSettings.Settings);
    }

    public static class ItemSerialize
    {
        /// <summary>
        /// Writes with the same JsonConfig settings that ItemFromJson reads with.
        /// </summary>
        public static string ToJson(this Item self) => JsonConvert.SerializeObject(self, JsonConfig.SerializerSettings);
    }
}
