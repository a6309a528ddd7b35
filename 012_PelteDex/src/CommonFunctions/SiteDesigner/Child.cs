/*
 * Child is a Newtonsoft.Json data shape for one node of a site design. It has only plain settable
 * properties and no logic, each mapped to a camelCase JSON key except Id, which maps to "_id".
 * Every property ignores nulls, so unset values are left out of the output, and a JSON null leaves
 * the current value in place on reading. Properties with an explicit Order are written after those
 * without one, because the library sorts a missing Order as -1. The output therefore runs
 * description through uniqueSoftwareId first, then type, entityVersion, path and so on up to _id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Child
    {
        /// <summary>
        /// Order values 1 to 14 and 20 only rank this group among themselves, and gaps between them
        /// have no effect. To move one of these keys in the output, change its Order, not its place
        /// in the class.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("creationDate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 4)]
        public System.Nullable<System.DateTimeOffset> CreationDate { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("entityVersion", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 2)]
        public System.Nullable<long> EntityVersion { get; set; }

        /// <summary>
        /// Order 1 makes "type" the first of the ordered keys, though it still comes after every
        /// key that has no Order.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("type", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 1)]
        public string Type { get; set; }

        /// <summary>
        /// Because this starts as an empty list, a new Child writes "path": [] rather than omitting
        /// the key; only an explicit null drops it. On reading, the library adds items into this
        /// existing list by default.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("path", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 3)]
        public System.Collections.Generic.List<string> Path { get; set; } = new System.Collections.Generic.List<string>();

        [Newtonsoft.Json.JsonPropertyAttribute("updatedDate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 5)]
        public System.Nullable<System.DateTimeOffset> UpdatedDate { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("name", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 6)]
        public string Name { get; set; }

        /// <summary>
        /// Description and the other properties without an Order keep their declaration sequence
        /// and are all written before "type".
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("description", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("notes", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Notes { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("productId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> ProductId { get; set; }

        /// <summary>
        /// This is initialised to a new Properties, so the key is written as an object even when
        /// nothing inside it was set. Assign null to drop it from the output.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("properties", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Properties Properties { get; set; } = new Properties();

        [Newtonsoft.Json.JsonPropertyAttribute("quantity", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> Quantity { get; set; }

        /// <summary>
        /// The JSON key "_id" differs from the property name, and Order 20 puts it last in the
        /// output.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 20)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("parentId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParentId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("childId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ChildId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("relationType", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RelationType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("scenario", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 7)]
        public Scenario Scenario { get; set; }

        /// <summary>
        /// TriggeredRecording, ContinuousRecording and LiveView share the ContinuousRecording shape
        /// but are separate keys. Each stays null, and so is omitted, until it is assigned.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("triggeredRecording", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 8)]
        public ContinuousRecording TriggeredRecording { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("continuousRecording", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 9)]
        public ContinuousRecording ContinuousRecording { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("liveView", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 10)]
        public ContinuousRecording LiveView { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("audio", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 11)]
        public Audio Audio { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("zipstream", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 12)]
        public Zipstream Zipstream { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("storage", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 13)]
        public Storage Storage { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("locked", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 14)]
        public System.Nullable<bool> Locked { get; set; }

        /// <summary>
        /// PricesByPartNumber reuses the CustomItemPrices type under its own key, so it and
        /// CustomItemPrices can hold different values.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("pricesByPartNumber", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CustomItemPrices PricesByPartNumber { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("customItemPrices", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CustomItemPrices CustomItemPrices { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("header", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Header { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("footer", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Footer { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("msrpToQuoteMargin", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> MsrpToQuoteMargin { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("systemDefined", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<bool> SystemDefined { get; set; }

        /// <summary>
        /// Start and End stay raw strings with no parsing or check. CreationDate and UpdatedDate,
        /// by contrast, are read as DateTimeOffset.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("start", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Start { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("end", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string End { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("days", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> Days { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("uniqueSoftwareId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UniqueSoftwareId { get; set; }
    }
}
