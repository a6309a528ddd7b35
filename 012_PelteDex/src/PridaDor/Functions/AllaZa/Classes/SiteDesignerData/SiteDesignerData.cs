/*
 * Defines two plain data classes that Newtonsoft.Json maps to and from JSON, with each property
 * backed by a private field and no logic in the accessors. Child holds one entry's scalar fields
 * plus nested objects, and three of its members share the ContinuousRecording shape. Almost every
 * property carries NullValueHandling.Ignore, so unset values are left out of the output and JSON
 * nulls leave the field at its initial value when read. Some Child properties set Order, which
 * decides where they appear in the serialized JSON.
 */
using System.Collections.Generic;
using System;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData{
    /// <summary>
    /// Value-type fields are nullable (long?, bool?, DateTimeOffset?), so a key that is absent
    /// stays null instead of becoming 0 or false. Together with NullValueHandling.Ignore, this
    /// keeps a read-then-write round trip from adding keys the input never had.
    /// </summary>
    public class Child
    {
        private DateTimeOffset? _creationDate;
        private long? _entityVersion;
        private string _type;
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add to Path without a null
        /// check and a new Child serializes "path": [] even when nothing was set. Assigning null
        /// instead drops the key from the output.
        /// </summary>
        private List<string> _path = new List<string>();
        private DateTimeOffset? _updatedDate;
        private string _name;
        private string _description;
        private string _notes;
        private long? _productId;
        /// <summary>
        /// Created up front like _path, so Properties is never null on a fresh Child and is written
        /// as an object even when untouched.
        /// </summary>
        private Properties _properties = new Properties();
        private long? _quantity;
        private string _id;
        private string _parentId;
        private string _childId;
        private string _relationType;
        private Scenario _scenario;
        private ContinuousRecording _triggeredRecording;
        private ContinuousRecording _continuousRecording;
        private ContinuousRecording _liveView;
        private Audio _audio;
        private Zipstream _zipstream;
        private Storage _storage;
        private bool? _locked;
        private CustomItemPrices _pricesByPartNumber;
        private CustomItemPrices _customItemPrices;
        private string _header;
        private string _footer;
        private long? _msrpToQuoteMargin;
        private bool? _systemDefined;
        private string _start;
        private string _end;
        private long? _days;
        private string _uniqueSoftwareId;

        /// <summary>
        /// Json.NET sorts properties by Order and places those without one ahead of all ordered
        /// ones. Description, notes, productId and the other unordered keys therefore come first,
        /// followed by type (1), entityVersion (2), path (3), creationDate (4), updatedDate (5),
        /// name (6), scenario through locked (7 to 14), and finally _id (20).
        /// </summary>
        [JsonProperty("creationDate", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public DateTimeOffset? CreationDate { get => _creationDate; set => _creationDate = value; }

        [JsonProperty("entityVersion", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public long? EntityVersion { get => _entityVersion; set => _entityVersion = value; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string Type { get => _type; set => _type = value; }

        [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public List<string> Path { get => _path; set => _path = value; }

        [JsonProperty("updatedDate", NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public DateTimeOffset? UpdatedDate { get => _updatedDate; set => _updatedDate = value; }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore, Order = 6)]
        public string Name { get => _name; set => _name = value; }

        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get => _description; set => _description = value; }

        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes { get => _notes; set => _notes = value; }

        [JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
        public long? ProductId { get => _productId; set => _productId = value; }

        [JsonProperty("properties", NullValueHandling = NullValueHandling.Ignore)]
        public Properties Properties { get => _properties; set => _properties = value; }

        [JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
        public long? Quantity { get => _quantity; set => _quantity = value; }

        /// <summary>
        /// The JSON key has a leading underscore while the C# name does not. Its Order of 20 places
        /// it after every other ordered property.
        /// </summary>
        [JsonProperty("_id", NullValueHandling = NullValueHandling.Ignore, Order = 20)]
        public string Id { get => _id; set => _id = value; }

        [JsonProperty("parentId", NullValueHandling = NullValueHandling.Ignore)]
        public string ParentId { get => _parentId; set => _parentId = value; }

        [JsonProperty("childId", NullValueHandling = NullValueHandling.Ignore)]
        public string ChildId { get => _childId; set => _childId = value; }

        [JsonProperty("relationType", NullValueHandling = NullValueHandling.Ignore)]
        public string RelationType { get => _relationType; set => _relationType = value; }

        [JsonProperty("scenario", NullValueHandling = NullValueHandling.Ignore, Order = 7)]
        public Scenario Scenario { get => _scenario; set => _scenario = value; }

        /// <summary>
        /// Uses the ContinuousRecording type, as do the next two properties, so triggered
        /// recording, continuous recording and live view share one set of frame rate, compression,
        /// motion and schedule fields. Each stays null until set and is then omitted from the
        /// output.
        /// </summary>
        [JsonProperty("triggeredRecording", NullValueHandling = NullValueHandling.Ignore, Order = 8)]
        public ContinuousRecording TriggeredRecording { get => _triggeredRecording; set => _triggeredRecording = value; }

        [JsonProperty("continuousRecording", NullValueHandling = NullValueHandling.Ignore, Order = 9)]
        public ContinuousRecording ContinuousRecording { get => _continuousRecording; set => _continuousRecording = value; }

        [JsonProperty("liveView", NullValueHandling = NullValueHandling.Ignore, Order = 10)]
        public ContinuousRecording LiveView { get => _liveView; set => _liveView = value; }

        [JsonProperty("audio", NullValueHandling = NullValueHandling.Ignore, Order = 11)]
        public Audio Audio { get => _audio; set => _audio = value; }

        [JsonProperty("zipstream", NullValueHandling = NullValueHandling.Ignore, Order = 12)]
        public Zipstream Zipstream { get => _zipstream; set => _zipstream = value; }

        [JsonProperty("storage", NullValueHandling = NullValueHandling.Ignore, Order = 13)]
        public Storage Storage { get => _storage; set => _storage = value; }

        [JsonProperty("locked", NullValueHandling = NullValueHandling.Ignore, Order = 14)]
        public bool? Locked { get => _locked; set => _locked = value; }

        /// <summary>
        /// Shares the CustomItemPrices type with the next property but maps to its own JSON key, so
        /// the two are read and written independently.
        /// </summary>
        [JsonProperty("pricesByPartNumber", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices PricesByPartNumber { get => _pricesByPartNumber; set => _pricesByPartNumber = value; }

        [JsonProperty("customItemPrices", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices CustomItemPrices { get => _customItemPrices; set => _customItemPrices = value; }

        [JsonProperty("header", NullValueHandling = NullValueHandling.Ignore)]
        public string Header { get => _header; set => _header = value; }

        [JsonProperty("footer", NullValueHandling = NullValueHandling.Ignore)]
        public string Footer { get => _footer; set => _footer = value; }

        [JsonProperty("msrpToQuoteMargin", NullValueHandling = NullValueHandling.Ignore)]
        public long? MsrpToQuoteMargin { get => _msrpToQuoteMargin; set => _msrpToQuoteMargin = value; }

        [JsonProperty("systemDefined", NullValueHandling = NullValueHandling.Ignore)]
        public bool? SystemDefined { get => _systemDefined; set => _systemDefined = value; }

        /// <summary>
        /// Start and End are kept as raw strings, so no date parsing or format check happens during
        /// deserialization. Days is a separate number, and nothing here ties it to them.
        /// </summary>
        [JsonProperty("start", NullValueHandling = NullValueHandling.Ignore)]
        public string Start { get => _start; set => _start = value; }

        [JsonProperty("end", NullValueHandling = NullValueHandling.Ignore)]
        public string End { get => _end; set => _end = value; }

        [JsonProperty("days", NullValueHandling = NullValueHandling.Ignore)]
        public long? Days { get => _days; set => _days = value; }

        [JsonProperty("uniqueSoftwareId", NullValueHandling = NullValueHandling.Ignore)]
        public string UniqueSoftwareId { get => _uniqueSoftwareId; set => _uniqueSoftwareId = value; }
    }

    /// <summary>
    /// Despite its name, this class is the settings shape for all three recording members of Child.
    /// None of its properties sets Order, so its keys are written in declaration order.
    /// </summary>
    public class ContinuousRecording
    {
        private long? _frameRate;
        private long? _compression;
        private long? _dayMotion;
        private long? _dayTriggerTime;
        private long? _nightMotion;
        private long? _nightTriggerTime;
        private string _schedule;
        private string _videoEncoding;
        private string _resolution;

        /// <summary>
        /// No range checks are applied to these numeric settings: any JSON integer that fits a long
        /// is stored as is, and a missing key leaves the value null.
        /// </summary>
        [JsonProperty("frameRate", NullValueHandling = NullValueHandling.Ignore)]
        public long? FrameRate { get => _frameRate; set => _frameRate = value; }

        [JsonProperty("compression", NullValueHandling = NullValueHandling.Ignore)]
        public long? Compression { get => _compression; set => _compression = value; }

        [JsonProperty("dayMotion", NullValueHandling = NullValueHandling.Ignore)]
        public long? DayMotion { get => _dayMotion; set => _dayMotion = value; }

        [JsonProperty("dayTriggerTime", NullValueHandling = NullValueHandling.Ignore)]
        public long? DayTriggerTime { get => _dayTriggerTime; set => _dayTriggerTime = value; }

        [JsonProperty("nightMotion", NullValueHandling = NullValueHandling.Ignore)]
        public long? NightMotion { get => _nightMotion; set => _nightMotion = value; }

        [JsonProperty("nightTriggerTime", NullValueHandling = NullValueHandling.Ignore)]
        public long? NightTriggerTime { get => _nightTriggerTime; set => _nightTriggerTime = value; }

        /// <summary>
        /// Unlike every other property in this file, Schedule has no NullValueHandling.Ignore.
        /// Under the serializer's default settings, an unset schedule is therefore written as
        /// "schedule": null instead of being left out.
        /// </summary>
        [JsonProperty("schedule")]
        public string Schedule { get => _schedule; set => _schedule = value; }

        [JsonProperty("videoEncoding", NullValueHandling = NullValueHandling.Ignore)]
        public string VideoEncoding { get => _videoEncoding; set => _videoEncoding = value; }

        [JsonProperty("resolution", NullValueHandling = NullValueHandling.Ignore)]
        public string Resolution { get => _resolution; set => _resolution = value; }
    }
}
