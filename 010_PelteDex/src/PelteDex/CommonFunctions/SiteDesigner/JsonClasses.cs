using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner
{

    /// <summary>
    /// Search criteria for a camera lookup. Every nullable scalar is left out of the JSON while
    /// unset, so only the criteria the caller fills in are sent. LightConditions and CameraTypes
    /// start as empty lists, so they are written as [] rather than omitted, and a caller wanting
    /// "both" by omission must set them to null explicitly. A JSON null read back also replaces the
    /// list with null. CameraTypes holds plain objects, so each element is serialised in whatever
    /// shape the caller puts in it. DistanceToTarget and HorizontalFov are whole numbers, while
    /// InstallationHeight and TargetHeight allow fractions, so a 2.5 m distance cannot be expressed
    /// but a 2.5 m height can.
    /// </summary>
    public class CameraFilter
    {
        /// <summary>
        /// Gets or sets a value indicating whether indodor or outdor. Null is both | Used List type in Site Designer
        /// </summary>
        [JsonProperty("lightConditions", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> LightConditions { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets a value indicating whether same as corridor. Null is both
        /// </summary>
        [JsonProperty("corridorFormat", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CorridorFormat { get; set; }

        // ReSharper disable once CommentTypo
        /// <summary>
        /// Gets or sets the distance to target in meters.
        /// </summary>
        [JsonProperty("distanceToTarget", NullValueHandling = NullValueHandling.Ignore)]
        public long? DistanceToTarget { get; set; }

        /// <summary>
        /// Gets or sets the camera types. Null is both
        /// </summary>
        [JsonProperty("cameraTypes", NullValueHandling = NullValueHandling.Ignore)]
        public List<object> CameraTypes { get; set; } = new List<object>();

        /// <summary>
        /// Gets or sets the horizontal field of view in degrees
        /// </summary>
        [JsonProperty("horizontalFov", NullValueHandling = NullValueHandling.Ignore)]
        public long? HorizontalFov { get; set; }

        /// <summary>
        /// Gets or sets the installation height in meters.
        /// </summary>
        [JsonProperty("installationHeight", NullValueHandling = NullValueHandling.Ignore)]
        public double? InstallationHeight { get; set; }

        /// <summary>
        /// Gets or sets the pixel per meter.
        /// </summary>
        [JsonProperty("pixelDensity", NullValueHandling = NullValueHandling.Ignore)]
        public int? PixelDensity { get; set; }

        /// <summary>
        /// Gets or sets the target height in meters.
        /// </summary>
        [JsonProperty("targetHeight", NullValueHandling = NullValueHandling.Ignore)]
        public double? TargetHeight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is OUTDOOR or INDOOR. Null is both
        /// </summary>
        [JsonProperty("outdoor", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Outdoor { get; set; }
    }

    public class Child
    {
        /// <summary>
        /// Gets or sets the version of this entity (for internal API versioning)
        /// </summary>
        [JsonProperty("entityVersion", Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public long? EntityVersion { get; set; }

        /// <summary>
        /// Gets or sets the type of entity, e.g., Device, Group, etc. (readonly, alwayse package)
        /// </summary>
        [JsonProperty("type", Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the path - hierarchical list of ancestor ids - first value is cloud id
        /// don't send and it'll be ignored since it can't be changed through posting
        /// </summary>
        [JsonProperty("path", Order = 3, NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Path { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the timestamp when this was created (read-only) don't send and it'll be ignored
        /// </summary>
        [JsonProperty("creationDate", Order = 4, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? CreationDate { get; set; }

        /// <summary>
        /// Gets or sets the timestamp when this was last changed (read-only) don't send and it'll be ignored
        /// </summary>
        [JsonProperty("updatedDate", Order = 5, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? UpdatedDate { get; set; }

        /// <summary>
        /// Gets or sets the human-readable display name of entity.
        /// </summary>
        [JsonProperty("name", Order = 6, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the entity description - relevant for devices and group entities.
        /// </summary>
        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the entity notes - relevant for devices and group entities.
        /// </summary>
        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets the product id.
        /// </summary>
        [JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
        public long? ProductId { get; set; }

        /// <summary>
        /// Gets or sets the properties - Depends on which type of entity.
        /// </summary>
        [JsonProperty("properties", NullValueHandling = NullValueHandling.Ignore)]
        public Properties Properties { get; set; } = new Properties();

        /// <summary>
        /// Gets or sets the number of this device, only relevent at this level if no subassemblies.
        /// </summary>
        [JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
        public long? Quantity { get; set; }

        /// <summary>
        /// Gets or sets the unique entity id (readonly) don't send and it'll be ignored
        /// </summary>
        [JsonProperty("_id", Order = 20, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the id of the parent entity, null if root in project split design (DEPRICATED but might be used in the future for projects)
        /// use id from relations entity instead.
        /// </summary>
        [JsonProperty("parentId", NullValueHandling = NullValueHandling.Ignore)]
        public string ParentId { get; set; }

        // ReSharper disable once CommentTypo
        /// <summary>
        /// Gets or sets the ids of child entities (can be projectId -> external project).
        /// </summary>
        [JsonProperty("childId", NullValueHandling = NullValueHandling.Ignore)]
        public string ChildId { get; set; }

        /// <summary>
        /// Gets or sets the relationtype
        /// </summary>
        [JsonProperty("relationType", NullValueHandling = NullValueHandling.Ignore)]
        public string RelationType { get; set; }

        /// <summary>
        /// Gets or sets the scenario. Only to be used for end-user created scenarios - Recordings will be set to null
        /// Some parameters can have context null or "All": Apply to all. null, omit or "Inherit": Apply what's set on product/quote
        /// Not that parameters not set here will be set as "inherit" in the design and use what's set on the product/quote level
        /// </summary>
        [JsonProperty("scenario", Order = 7, NullValueHandling = NullValueHandling.Ignore)]
        public Scenario Scenario { get; set; }

        /// <summary>
        /// Gets or sets the triggered recording, this can be turned first before market will be 100% clear
        /// Convert from statefull recordings profile to this
        /// </summary>
        [JsonProperty("triggeredRecording", Order = 8, NullValueHandling = NullValueHandling.Ignore)]
        public ContinuousRecording TriggeredRecording { get; set; }

        /// <summary>
        /// Gets or sets the continuous recording currently being used.
        /// </summary>
        [JsonProperty("continuousRecording", Order = 9, NullValueHandling = NullValueHandling.Ignore)]
        public ContinuousRecording ContinuousRecording { get; set; }

        /// <summary>
        /// Gets or sets the live view recording
        /// </summary>
        [JsonProperty("liveView", Order = 10, NullValueHandling = NullValueHandling.Ignore)]
        public ContinuousRecording LiveView { get; set; }

        /// <summary>
        /// Gets or sets the audio settings
        /// </summary>
        [JsonProperty("audio", Order = 11, NullValueHandling = NullValueHandling.Ignore)]
        public Audio Audio { get; set; }

        /// <summary>
        /// Gets or sets the zipstream settings
        /// </summary>
        [JsonProperty("zipstream", Order = 12, NullValueHandling = NullValueHandling.Ignore)]
        public Zipstream Zipstream { get; set; }

        /// <summary>
        /// Gets or sets the storage settings.
        /// </summary>
        [JsonProperty("storage", Order = 13, NullValueHandling = NullValueHandling.Ignore)]
        public Storage Storage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether item are marked as locked
        /// </summary>
        [JsonProperty("locked", Order = 14, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Locked { get; set; }

        /// <summary>
        /// Gets or sets the prices by part number.
        /// </summary>
        [JsonProperty("pricesByPartNumber", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices PricesByPartNumber { get; set; }

        /// <summary>
        /// Gets or sets the custom item prices.
        /// </summary>
        [JsonProperty("customItemPrices", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices CustomItemPrices { get; set; }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        [JsonProperty("header", NullValueHandling = NullValueHandling.Ignore)]
        public string Header { get; set; }

        /// <summary>
        /// Gets or sets the footer.
        /// </summary>
        [JsonProperty("footer", NullValueHandling = NullValueHandling.Ignore)]
        public string Footer { get; set; }

        /// <summary>
        /// Gets or sets the wanted margin on products, default=40
        /// </summary>
        [JsonProperty("msrpToQuoteMargin", NullValueHandling = NullValueHandling.Ignore)]
        public long? MsrpToQuoteMargin { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether whether the system is defined by reseller (SKU will be rolled up and auto-added licenses omitted)
        /// Must be set to "true" for projects delivered to 3rd party VMS.
        /// </summary>
        [JsonProperty("systemDefined", NullValueHandling = NullValueHandling.Ignore)]
        public bool? SystemDefined { get; set; }

        /// <summary>
        /// Gets or sets a value of date from when project should calculate cost
        /// </summary>
        [JsonProperty("start", NullValueHandling = NullValueHandling.Ignore)]
        public string Start { get; set; }

        /// <summary>
        /// Gets or sets a value of the date when project should end calculations of costs
        /// </summary>
        [JsonProperty("end", NullValueHandling = NullValueHandling.Ignore)]
        public string End { get; set; }

        /// <summary>
        /// Gets or sets a value of how long project should calculate cost in days
        /// </summary>
        [JsonProperty("days", NullValueHandling = NullValueHandling.Ignore)]
        public long? Days { get; set; }

        /// <summary>
        /// Gets or sets the unique id of the software - main entity uniqueSoftwareId will be used if not set on device
        /// </summary>
        [JsonProperty("uniqueSoftwareId", NullValueHandling = NullValueHandling.Ignore)]
        public string UniqueSoftwareId { get; set; }
    }

}
