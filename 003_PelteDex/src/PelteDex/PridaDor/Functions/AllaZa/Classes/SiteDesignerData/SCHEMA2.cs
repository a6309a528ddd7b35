/*
 * Declares Json.NET data shapes that map to and from JSON through property-level attributes alone,
 * with no logic of their own. Child is a flat record in which every property is an unchecked
 * get/set over a private field, so a single instance can carry any mix of fields and the JSON
 * decides which are present. ContinuousRecording is a smaller settings block that Child reuses
 * under three different JSON keys. Nullable value types let an absent JSON key stay distinct from
 * a zero or false value. Child's two collection-like fields start as fresh instances, while all
 * other fields start as null.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// A single Child can carry naming, dating, product, relation, recording, pricing and
    /// scheduling fields at once, because there is no per-kind subtype and no check ties one field
    /// to another. Each property uses NullValueHandling.Ignore, so a null is left out of the output
    /// and a JSON null is skipped on read. Only the fields that hold a value are written, apart
    /// from Path and Properties, which start non-null.
    /// </summary>
    public class Child
    {
        /// <summary>
        /// Json.NET sorts properties by Order and treats a missing Order as -1, so the properties
        /// without one are written before every ordered one. For example, a Child with Type, Id and
        /// Description set writes "path" and "properties" (because both start non-null) and
        /// "description" first, then "type" at 1, then "_id" at 20. Only the relative values
        /// matter, so the gap between 14 and 20 has no effect.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("creationDate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 4)]
        public System.Nullable<System.DateTimeOffset> CreationDate
        {
            get
            {
                return this.creationDate;
            }
            set
            {
                this.creationDate = value;
            }
        }

        /// <summary>
        /// Because this is a nullable long, a missing "entityVersion" key reads back as null rather
        /// than 0, so callers can tell an absent version from version zero.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("entityVersion", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 2)]
        public System.Nullable<long> EntityVersion
        {
            get
            {
                return this.entityVersion;
            }
            set
            {
                this.entityVersion = value;
            }
        }

        /// <summary>
        /// With Order = 1 this is the first of the ordered keys, but it still comes after every key
        /// that has no Order.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("type", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 1)]
        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// The backing field starts as an empty list, so a default Child writes "path": [] even if
        /// nothing is assigned. A JSON null is ignored on read and leaves that empty list in place.
        /// Only a direct assignment of null through this setter removes the key from the output.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("path", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 3)]
        public System.Collections.Generic.List<string> Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("updatedDate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 5)]
        public System.Nullable<System.DateTimeOffset> UpdatedDate
        {
            get
            {
                return this.updatedDate;
            }
            set
            {
                this.updatedDate = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("name", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 6)]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// This has no Order, so it falls in the group written before "type", together with the
        /// other unordered keys.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("description", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("notes", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Notes
        {
            get
            {
                return this.notes;
            }
            set
            {
                this.notes = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("productId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> ProductId
        {
            get
            {
                return this.productId;
            }
            set
            {
                this.productId = value;
            }
        }

        /// <summary>
        /// The backing field is created along with the Child, so the "properties" key is written
        /// for every Child until the setter is given null. On read, Json.NET by default fills the
        /// existing instance rather than swapping in a new one.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("properties", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Properties Properties
        {
            get
            {
                return this.properties;
            }
            set
            {
                this.properties = value;
            }
        }

        /// <summary>
        /// Quantity, ProductId, Days and MsrpToQuoteMargin are whole numbers held as long, so a
        /// fractional JSON value for any of them does not fit the declared type on read.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("quantity", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> Quantity
        {
            get
            {
                return this.quantity;
            }
            set
            {
                this.quantity = value;
            }
        }

        /// <summary>
        /// The JSON key is "_id", not "id". With Order = 20, the highest in Child, it is written as
        /// the last key of the object.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 20)]
        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("parentId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParentId
        {
            get
            {
                return this.parentId;
            }
            set
            {
                this.parentId = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("childId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ChildId
        {
            get
            {
                return this.childId;
            }
            set
            {
                this.childId = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("relationType", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RelationType
        {
            get
            {
                return this.relationType;
            }
            set
            {
                this.relationType = value;
            }
        }

        /// <summary>
        /// This and the other nested settings objects are null until assigned or read from JSON, so
        /// their keys appear only when a value is present.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("scenario", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 7)]
        public Scenario Scenario
        {
            get
            {
                return this.scenario;
            }
            set
            {
                this.scenario = value;
            }
        }

        /// <summary>
        /// TriggeredRecording, ContinuousRecording and LiveView share one type, so a change to
        /// ContinuousRecording's members changes the JSON shape under all three keys:
        /// "triggeredRecording", "continuousRecording" and "liveView".
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("triggeredRecording", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 8)]
        public ContinuousRecording TriggeredRecording
        {
            get
            {
                return this.triggeredRecording;
            }
            set
            {
                this.triggeredRecording = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("continuousRecording", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 9)]
        public ContinuousRecording ContinuousRecording
        {
            get
            {
                return this.continuousRecording;
            }
            set
            {
                this.continuousRecording = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("liveView", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 10)]
        public ContinuousRecording LiveView
        {
            get
            {
                return this.liveView;
            }
            set
            {
                this.liveView = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("audio", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 11)]
        public Audio Audio
        {
            get
            {
                return this.audio;
            }
            set
            {
                this.audio = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("zipstream", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 12)]
        public Zipstream Zipstream
        {
            get
            {
                return this.zipstream;
            }
            set
            {
                this.zipstream = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("storage", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 13)]
        public Storage Storage
        {
            get
            {
                return this.storage;
            }
            set
            {
                this.storage = value;
            }
        }

        /// <summary>
        /// Being a nullable bool, Locked has three states: absent (null and omitted), false and
        /// true. Code that reads it has to choose how to treat null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("locked", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 14)]
        public System.Nullable<bool> Locked
        {
            get
            {
                return this.locked;
            }
            set
            {
                this.locked = value;
            }
        }

        /// <summary>
        /// PricesByPartNumber and CustomItemPrices have the same type but map to separate JSON
        /// keys, so each can be set independently.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("pricesByPartNumber", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CustomItemPrices PricesByPartNumber
        {
            get
            {
                return this.pricesByPartNumber;
            }
            set
            {
                this.pricesByPartNumber = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("customItemPrices", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CustomItemPrices CustomItemPrices
        {
            get
            {
                return this.customItemPrices;
            }
            set
            {
                this.customItemPrices = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("header", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Header
        {
            get
            {
                return this.header;
            }
            set
            {
                this.header = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("footer", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Footer
        {
            get
            {
                return this.footer;
            }
            set
            {
                this.footer = value;
            }
        }

        /// <summary>
        /// The value is stored exactly as read, with no scaling or range check, and no arithmetic
        /// on it takes place in this class.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("msrpToQuoteMargin", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> MsrpToQuoteMargin
        {
            get
            {
                return this.msrpToQuoteMargin;
            }
            set
            {
                this.msrpToQuoteMargin = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("systemDefined", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<bool> SystemDefined
        {
            get
            {
                return this.systemDefined;
            }
            set
            {
                this.systemDefined = value;
            }
        }

        /// <summary>
        /// Start and End are held as raw strings and not parsed into dates, so any text is accepted
        /// and sent back unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("start", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Start
        {
            get
            {
                return this.start;
            }
            set
            {
                this.start = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("end", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string End
        {
            get
            {
                return this.end;
            }
            set
            {
                this.end = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("days", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> Days
        {
            get
            {
                return this.days;
            }
            set
            {
                this.days = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("uniqueSoftwareId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UniqueSoftwareId
        {
            get
            {
                return this.uniqueSoftwareId;
            }
            set
            {
                this.uniqueSoftwareId = value;
            }
        }

        /// <summary>
        /// DebuggerBrowsable Never hides every backing field from debugger variable views, so an
        /// inspected instance shows each value once, through its property.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTimeOffset> creationDate;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<long> entityVersion;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string type;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTimeOffset> updatedDate;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string description;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string notes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<long> productId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<long> quantity;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string id;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string parentId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string childId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string relationType;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Scenario scenario;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ContinuousRecording triggeredRecording;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ContinuousRecording continuousRecording;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ContinuousRecording liveView;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Audio audio;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Zipstream zipstream;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Storage storage;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<bool> locked;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CustomItemPrices pricesByPartNumber;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CustomItemPrices customItemPrices;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string header;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string footer;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<long> msrpToQuoteMargin;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<bool> systemDefined;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string start;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string end;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<long> days;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string uniqueSoftwareId;

        /// <summary>
        /// Path is one of only two fields with an initializer. Every other field starts as null, so
        /// the output for a new Child contains only "path" and "properties".
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<string> path = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Like Path, this field gets a new instance per Child, so two Child objects never share
        /// one Properties object unless the same instance is assigned to both.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Properties properties = new Properties();
        /// <summary>
        /// Json.NET calls this public parameterless constructor when reading, and the field
        /// initializers for Path and Properties have already run by then. Reading then fills or
        /// overwrites the values that the JSON holds.
        /// </summary>
        public Child()
        {
        }
    }

    /// <summary>
    /// ContinuousRecording is a settings block used by Child under three keys. All its fields
    /// default to null, so a block with nothing set writes only "schedule".
    /// </summary>
    public class ContinuousRecording
    {
        /// <summary>
        /// FrameRate and the four numeric properties after it are nullable longs that ignore null,
        /// so each one is omitted from the output until it has a value.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("frameRate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> FrameRate
        {
            get
            {
                return this.frameRate;
            }
            set
            {
                this.frameRate = value;
            }
        }

        /// <summary>
        /// Compression is held as a whole number with no range check, and it is stored and written
        /// back exactly as given.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("compression", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> Compression
        {
            get
            {
                return this.compression;
            }
            set
            {
                this.compression = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("dayMotion", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> DayMotion
        {
            get
            {
                return this.dayMotion;
            }
            set
            {
                this.dayMotion = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("dayTriggerTime", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> DayTriggerTime
        {
            get
            {
                return this.dayTriggerTime;
            }
            set
            {
                this.dayTriggerTime = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("nightMotion", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> NightMotion
        {
            get
            {
                return this.nightMotion;
            }
            set
            {
                this.nightMotion = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("nightTriggerTime", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<long> NightTriggerTime
        {
            get
            {
                return this.nightTriggerTime;
            }
            set
            {
                this.nightTriggerTime = value;
            }
        }

        /// <summary>
        /// Schedule is the only property here without NullValueHandling. It follows the
        /// serializer's own setting, which by default writes "schedule": null, so the key stays in
        /// the output even when it is unset.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("schedule")]
        public string Schedule
        {
            get
            {
                return this.schedule;
            }
            set
            {
                this.schedule = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("videoEncoding", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VideoEncoding
        {
            get
            {
                return this.videoEncoding;
            }
            set
            {
                this.videoEncoding = value;
            }
        }

        [Newtonsoft.Json.JsonPropertyAttribute("resolution", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Resolution
        {
            get
            {
                return this.resolution;
            }
            set
            {
                this.resolution = value;
            }
        }

        /// <summary>
        /// Each backing field starts at its type's default, which is null for every field here, and
        /// is hidden from the debugger so that only the properties are listed.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<long> frameRate;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<long> compression;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<long> dayMotion;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<long> dayTriggerTime;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<long> nightMotion;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<long> nightTriggerTime;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string schedule;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string videoEncoding;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string resolution;
    }
}
