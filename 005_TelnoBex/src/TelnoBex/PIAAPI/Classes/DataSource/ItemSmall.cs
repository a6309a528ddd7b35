using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace TelnoBex.PIAAPI.Classes.DataSource
{
    /// <summary>
    /// Класс со сместью полей Карточки и Элемента, с необходимыми полями для работы алгоритмов
    /// </summary>
    public class ItemSmall
    {
        /// <summary>
        /// Backing fields have no initializers, so members missing from the JSON keep null, false,
        /// 0 or default(DateTimeOffset).
        /// </summary>
        private long id_;
        private string name_;
        private TypeEnum type_;
        private string url_;
        private string category_;
        private string categories_;
        private bool external_;
        private long state_;
        private long parentId_;
        private List<Child> parents_;
        private List<Child> children_;
        private List<Relation> relations_;
        private Dictionary<string, string> properties_;
        private List<Version> versions_;
        private bool handled_;
        private DateTimeOffset created_;
        
        [Display(AutoGenerateFilter = false)]
        [JsonProperty("id")] public long Id
        {
            get => id_;
            set => id_ = value;
        }

        /// <summary>
        /// Order 2 puts Name after Category inside the "Main Parameters" group.
        /// </summary>
        [Display(GroupName = "Main Parameters", Order = 2)]
        [JsonProperty("name")] public string Name
        {
            get => name_;
            set => name_ = value;
        }

        [Display(AutoGenerateFilter = false)]
        [JsonProperty("type")] public TypeEnum Type
        {
            get => type_;
            set => type_ = value;
        }

        [Display(AutoGenerateFilter = false)]
        [JsonProperty("url")] public string Url
        {
            get => url_;
            set => url_ = value;
        }

        /// <summary>
        /// Order 1 makes Category the first field of the "Main Parameters" group.
        /// </summary>
        [Display(GroupName = "Main Parameters", Order = 1)]
        [JsonProperty("category")] public string Category
        {
            get => category_;
            set => category_ = value;
        }

        /// <summary>
        /// A single string, separate from Category; the code does not split it.
        /// </summary>
        [Display(AutoGenerateFilter = false)]
        [JsonProperty("categories")] public string Categories
        {
            get => categories_;
            set => categories_ = value;
        }

        [Display(AutoGenerateFilter = false)]
        [JsonProperty("external")] public bool External
        {
            get => external_;
            set => external_ = value;
        }

        [Display(AutoGenerateFilter = false)]
        [JsonProperty("state")] public long State
        {
            get => state_;
            set => state_ = value;
        }

        [Display(AutoGenerateFilter = false)]
        [JsonProperty("parentId")] public long ParentId
        {
            get => parentId_;
            set => parentId_ = value;
        }

        /// <summary>
        /// Parents and Children share the Child element type, and neither carries a Display
        /// attribute.
        /// </summary>
        [JsonProperty("parents")] public List<Child> Parents
        {
            get => parents_;
            set => parents_ = value;
        }

        [JsonProperty("children")] public List<Child> Children
        {
            get => children_;
            set => children_ = value;
        }

        [JsonProperty("relations")] public List<Relation> Relations
        {
            get => relations_;
            set => relations_ = value;
        }

        /// <summary>
        /// Keys are parameter names and values stay strings; nothing here converts them to typed
        /// values.
        /// </summary>
        [JsonProperty("properties")] public Dictionary<string, string> Properties
        {
            get => properties_;
            set => properties_ = value;
        }

        [JsonProperty("versions")] public List<Version> Versions
        {
            get => versions_;
            set => versions_ = value;
        }

        /// <summary>
        /// Stays false when the JSON omits it.
        /// </summary>
        [Display(AutoGenerateFilter = false)]
        [JsonProperty("handled")] public bool Handled
        {
            get => handled_;
            set => handled_ = value;
        }
        
        [Display(AutoGenerateFilter = false)]
        [JsonProperty("created")] public DateTimeOffset Created
        {
            get => created_;
            set => created_ = value;
        }

        /// <summary>
        /// Returns null for JSON text "null".
        /// </summary>
        public static List<ItemSmall> ItemListFromJson(string json) => JsonConvert.DeserializeObject<List<ItemSmall>>(json, JsonConfig.SerializerSettings);
    }
}
