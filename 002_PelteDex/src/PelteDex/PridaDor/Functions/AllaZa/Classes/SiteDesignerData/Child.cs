/*
 * Holds one JSON node as a plain mutable record that Newtonsoft.Json reads and writes, with each
 * public property tied to a fixed JSON key. Every property is a bare get/set over a private
 * backing field, so there is no validation, no derived value and no call order to respect. Every
 * property also ignores null in both directions: a JSON null or a missing key leaves the field at
 * its starting value, and a null field is left out of the output. Nested settings such as
 * recording, audio, zipstream, storage, scenario and prices are held as separate class instances
 * that may each be null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// Json.NET sorts properties that have no Order as if their Order were -1, so every unordered
    /// key here is written before the ordered ones. The ordered keys then follow as type,
    /// entityVersion, path, creationDate, updatedDate, name, scenario, triggeredRecording,
    /// continuousRecording, liveView, audio, zipstream, storage, locked, and finally _id at 20.
    /// </summary>
    public class Child
    {
        /// <summary>
        /// Each backing field is hidden from the debugger, so inspecting a Child shows only the
        /// public properties, which hold the same values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTimeOffset? creationDate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? entityVersion;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type;

        /// <summary>
        /// Starts as an empty list. A node read from JSON with no path key, or with "path": null,
        /// still has a usable list, and it is written back as an empty array rather than omitted.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> path = new List<string>();

        /// <summary>
        /// Like creationDate, this keeps the UTC offset from the JSON text, so two nodes with equal
        /// instants but different offsets keep their own offsets.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTimeOffset? updatedDate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string notes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? productId;

        /// <summary>
        /// Starts as a new Properties instance, so when the key is absent or null in the JSON,
        /// reading code gets an object rather than null and serializing emits a properties object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Properties properties = new Properties();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? quantity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string parentId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string childId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string relationType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Scenario scenario;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ContinuousRecording triggeredRecording;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ContinuousRecording continuousRecording;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ContinuousRecording liveView;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Audio audio;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Zipstream zipstream;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Storage storage;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? locked;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices pricesByPartNumber;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices customItemPrices;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string header;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string footer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? msrpToQuoteMargin;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? systemDefined;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string start;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string end;

        /// <summary>
        /// Not computed from start and end; the three values are stored independently.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? days;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string uniqueSoftwareId;

        [JsonProperty("creationDate", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public DateTimeOffset? CreationDate
        {
            get
            {
                return creationDate;
            }
            set
            {
                creationDate = value;
            }
        }

        [JsonProperty("entityVersion", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public long? EntityVersion
        {
            get
            {
                return entityVersion;
            }
            set
            {
                entityVersion = value;
            }
        }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// The getter returns the stored list itself, so adding to it changes this node. The setter
        /// accepts null, after which the getter returns null and the key is left out of the output.
        /// </summary>
        [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public List<string> Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }

        [JsonProperty("updatedDate", NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public DateTimeOffset? UpdatedDate
        {
            get
            {
                return updatedDate;
            }
            set
            {
                updatedDate = value;
            }
        }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore, Order = 6)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes
        {
            get
            {
                return notes;
            }
            set
            {
                notes = value;
            }
        }

        [JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
        public long? ProductId
        {
            get
            {
                return productId;
            }
            set
            {
                productId = value;
            }
        }

        /// <summary>
        /// As with Path, the setter can replace the default instance with null, so callers cannot
        /// count on a non-null value after assignment.
        /// </summary>
        [JsonProperty("properties", NullValueHandling = NullValueHandling.Ignore)]
        public Properties Properties
        {
            get
            {
                return properties;
            }
            set
            {
                properties = value;
            }
        }

        [JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
        public long? Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
            }
        }

        /// <summary>
        /// The C# name differs from the JSON key "_id", so queries or payloads built by hand must
        /// use "_id". Order 20 places it after every other key.
        /// </summary>
        [JsonProperty("_id", NullValueHandling = NullValueHandling.Ignore, Order = 20)]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// ParentId, ChildId and RelationType are plain strings; this class does not resolve them
        /// or check them against any other node.
        /// </summary>
        [JsonProperty("parentId", NullValueHandling = NullValueHandling.Ignore)]
        public string ParentId
        {
            get
            {
                return parentId;
            }
            set
            {
                parentId = value;
            }
        }

        [JsonProperty("childId", NullValueHandling = NullValueHandling.Ignore)]
        public string ChildId
        {
            get
            {
                return childId;
            }
            set
            {
                childId = value;
            }
        }

        [JsonProperty("relationType", NullValueHandling = NullValueHandling.Ignore)]
        public string RelationType
        {
            get
            {
                return relationType;
            }
            set
            {
                relationType = value;
            }
        }

        [JsonProperty("scenario", NullValueHandling = NullValueHandling.Ignore, Order = 7)]
        public Scenario Scenario
        {
            get
            {
                return scenario;
            }
            set
            {
                scenario = value;
            }
        }

        /// <summary>
        /// TriggeredRecording, ContinuousRecording and LiveView share the ContinuousRecording type,
        /// so each carries the same set of settings. They are separate references, and any of them
        /// may be null.
        /// </summary>
        [JsonProperty("triggeredRecording", NullValueHandling = NullValueHandling.Ignore, Order = 8)]
        public ContinuousRecording TriggeredRecording
        {
            get
            {
                return triggeredRecording;
            }
            set
            {
                triggeredRecording = value;
            }
        }

        [JsonProperty("continuousRecording", NullValueHandling = NullValueHandling.Ignore, Order = 9)]
        public ContinuousRecording ContinuousRecording
        {
            get
            {
                return continuousRecording;
            }
            set
            {
                continuousRecording = value;
            }
        }

        [JsonProperty("liveView", NullValueHandling = NullValueHandling.Ignore, Order = 10)]
        public ContinuousRecording LiveView
        {
            get
            {
                return liveView;
            }
            set
            {
                liveView = value;
            }
        }

        [JsonProperty("audio", NullValueHandling = NullValueHandling.Ignore, Order = 11)]
        public Audio Audio
        {
            get
            {
                return audio;
            }
            set
            {
                audio = value;
            }
        }

        [JsonProperty("zipstream", NullValueHandling = NullValueHandling.Ignore, Order = 12)]
        public Zipstream Zipstream
        {
            get
            {
                return zipstream;
            }
            set
            {
                zipstream = value;
            }
        }

        [JsonProperty("storage", NullValueHandling = NullValueHandling.Ignore, Order = 13)]
        public Storage Storage
        {
            get
            {
                return storage;
            }
            set
            {
                storage = value;
            }
        }

        /// <summary>
        /// Null and false are distinct here: null is left out of the output, while false is written
        /// as "locked": false.
        /// </summary>
        [JsonProperty("locked", NullValueHandling = NullValueHandling.Ignore, Order = 14)]
        public bool? Locked
        {
            get
            {
                return locked;
            }
            set
            {
                locked = value;
            }
        }

        /// <summary>
        /// PricesByPartNumber and CustomItemPrices share the CustomItemPrices type but map to
        /// different JSON keys and are stored separately.
        /// </summary>
        [JsonProperty("pricesByPartNumber", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices PricesByPartNumber
        {
            get
            {
                return pricesByPartNumber;
            }
            set
            {
                pricesByPartNumber = value;
            }
        }

        [JsonProperty("customItemPrices", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices CustomItemPrices
        {
            get
            {
                return customItemPrices;
            }
            set
            {
                customItemPrices = value;
            }
        }

        [JsonProperty("header", NullValueHandling = NullValueHandling.Ignore)]
        public string Header
        {
            get
            {
                return header;
            }
            set
            {
                header = value;
            }
        }

        [JsonProperty("footer", NullValueHandling = NullValueHandling.Ignore)]
        public string Footer
        {
            get
            {
                return footer;
            }
            set
            {
                footer = value;
            }
        }

        /// <summary>
        /// Held as a whole number, so the JSON value is expected to have no fractional part.
        /// </summary>
        [JsonProperty("msrpToQuoteMargin", NullValueHandling = NullValueHandling.Ignore)]
        public long? MsrpToQuoteMargin
        {
            get
            {
                return msrpToQuoteMargin;
            }
            set
            {
                msrpToQuoteMargin = value;
            }
        }

        [JsonProperty("systemDefined", NullValueHandling = NullValueHandling.Ignore)]
        public bool? SystemDefined
        {
            get
            {
                return systemDefined;
            }
            set
            {
                systemDefined = value;
            }
        }

        /// <summary>
        /// Start and End are stored as raw strings; no parsing, format check or check that start
        /// comes before end happens here.
        /// </summary>
        [JsonProperty("start", NullValueHandling = NullValueHandling.Ignore)]
        public string Start
        {
            get
            {
                return start;
            }
            set
            {
                start = value;
            }
        }

        [JsonProperty("end", NullValueHandling = NullValueHandling.Ignore)]
        public string End
        {
            get
            {
                return end;
            }
            set
            {
                end = value;
            }
        }

        [JsonProperty("days", NullValueHandling = NullValueHandling.Ignore)]
        public long? Days
        {
            get
            {
                return days;
            }
            set
            {
                days = value;
            }
        }

        [JsonProperty("uniqueSoftwareId", NullValueHandling = NullValueHandling.Ignore)]
        public string UniqueSoftwareId
        {
            get
            {
                return uniqueSoftwareId;
            }
            set
            {
                uniqueSoftwareId = value;
            }
        }
    }
}
