/*
 * Plain data classes map the JSON of project and device-filter objects through Newtonsoft.Json and
 * hold no logic of their own. Every property uses NullValueHandling.Ignore. On output, a null
 * property is left out of the JSON. On input, a JSON null is skipped, so the property keeps its
 * initializer. Where a type has initializers, such as the door, encoder and lens types, those
 * values therefore apply both when a key is absent and when it is null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// Every member is nullable, so a partial JSON object leaves unset fields null and writes them
    /// back out absent, not as false or 0.
    /// </summary>
    public class Project
    {
        [JsonProperty( "archived", NullValueHandling = NullValueHandling.Ignore )]
        public bool? Archived { get; set; }

        [JsonProperty( "defaultProfile", NullValueHandling = NullValueHandling.Ignore )]
        public string DefaultProfile { get; set; }

        [JsonProperty( "installationPiaLocationId", NullValueHandling = NullValueHandling.Ignore )]
        public long? InstallationPiaLocationId { get; set; }

        [JsonProperty( "state", NullValueHandling = NullValueHandling.Ignore )]
        public string State { get; set; }

        [JsonProperty( "powerCalcMethod", NullValueHandling = NullValueHandling.Ignore )]
        public string PowerCalcMethod { get; set; }

        [JsonProperty( "notes", NullValueHandling = NullValueHandling.Ignore )]
        public string Notes { get; set; }

        [JsonProperty( "name", NullValueHandling = NullValueHandling.Ignore )]
        public string Name { get; set; }

        [JsonProperty( "unitSystem", NullValueHandling = NullValueHandling.Ignore )]
        public string UnitSystem { get; set; }

        [JsonProperty( "children", NullValueHandling = NullValueHandling.Ignore )]
        public List<string> Children { get; set; }

        [JsonProperty( "creationDate", NullValueHandling = NullValueHandling.Ignore )]
        public DateTimeOffset? CreationDate { get; set; }

        [JsonProperty( "entityVersion", NullValueHandling = NullValueHandling.Ignore )]
        public long? EntityVersion { get; set; }

        [JsonProperty( "path", NullValueHandling = NullValueHandling.Ignore )]
        public List<string> Path { get; set; }

        [JsonProperty( "type", NullValueHandling = NullValueHandling.Ignore )]
        public string Type { get; set; }

        [JsonProperty( "updatedDate", NullValueHandling = NullValueHandling.Ignore )]
        public DateTimeOffset? UpdatedDate { get; set; }

        /// <summary>
        /// The JSON key "_id" maps to Id. Renaming the property is safe, but changing the attribute
        /// string breaks round-tripping.
        /// </summary>
        [JsonProperty( "_id", NullValueHandling = NullValueHandling.Ignore )]
        public string Id { get; set; }

        [JsonProperty( "uniqueSoftwareId", NullValueHandling = NullValueHandling.Ignore )]
        public string UniqueSoftwareId { get; set; }
    }

    /// <summary>
    /// Each member stays null unless its key is present. A profile with only "storage" serializes
    /// back to just that key.
    /// </summary>
    public class ProfileOverride
    {
        [JsonProperty( "scenario", NullValueHandling = NullValueHandling.Ignore )]
        public CustomItemPrices Scenario { get; set; }

        [JsonProperty( "triggeredRecording", NullValueHandling = NullValueHandling.Ignore )]
        public CustomItemPrices TriggeredRecording { get; set; }

        [JsonProperty( "continuousRecording", NullValueHandling = NullValueHandling.Ignore )]
        public CustomItemPrices ContinuousRecording { get; set; }

        [JsonProperty( "liveView", NullValueHandling = NullValueHandling.Ignore )]
        public CustomItemPrices LiveView { get; set; }

        [JsonProperty( "storage", NullValueHandling = NullValueHandling.Ignore )]
        public CustomItemPrices Storage { get; set; }

        [JsonProperty( "audio", NullValueHandling = NullValueHandling.Ignore )]
        public CustomItemPrices Audio { get; set; }

        [JsonProperty( "zipstream", NullValueHandling = NullValueHandling.Ignore )]
        public CustomItemPrices Zipstream { get; set; }
    }

    public class Door
    {
        /// <summary>
        /// Stays 1 when the key is missing or null. A non-nullable int is never null, so this
        /// property is always written on output.
        /// </summary>
        [JsonProperty( "nbrOfLocks", NullValueHandling = NullValueHandling.Ignore )]
        public int nbrOfLocks { get; set; } = 1;
    }

    public class Encoder
    {
        /// <summary>
        /// Initialized to a fresh filter, so a new Encoder serializes with a full "filter" object
        /// of defaults. When the key is missing or null on input, that default object is kept.
        /// </summary>
        [JsonProperty( "filter", NullValueHandling = NullValueHandling.Ignore )]
        public EncoderFilter Filter { get; set; } = new EncoderFilter();
    }

    public class EncoderFilter
    {
        /// <summary>
        /// Because these are non-nullable with initializers, all four keys always appear in output.
        /// An input holding only "channels": 4 yields Channels 4 and the other three false.
        /// </summary>
        [JsonProperty( "blade", NullValueHandling = NullValueHandling.Ignore )]
        public bool Blade { get; set; } = false;

        [JsonProperty( "channels", NullValueHandling = NullValueHandling.Ignore )]
        public int Channels { get; set; } = 1;

        [JsonProperty( "twoWayAudio", NullValueHandling = NullValueHandling.Ignore )]
        public bool TwoWayAudio { get; set; } = false;

        [JsonProperty( "isChannelsActive", NullValueHandling = NullValueHandling.Ignore )]
        public bool IsChannelsActive { get; set; } = false;
    }

    public class Lens
    {
        /// <summary>
        /// Nullable but initialized to 0. A fresh Lens writes "sensorIndex": 0, and setting it to
        /// null omits the key.
        /// </summary>
        [JsonProperty( "sensorIndex", NullValueHandling = NullValueHandling.Ignore )]
        public int? SensorIndex { get; set; } = 0;
    }

    public class MainUnit
    {
        /// <summary>
        /// Unlike Encoder, this has no initializer, so callers must null-check Filter before
        /// reading it.
        /// </summary>
        [JsonProperty( "filter", NullValueHandling = NullValueHandling.Ignore )]
        public MainUnitFilter Filter { get; set; }
    }

    /// <summary>
    /// Mirrors the encoder filter keys with nullable types, so only keys actually set are emitted.
    /// </summary>
    public class MainUnitFilter
    {
        [JsonProperty( "channels", NullValueHandling = NullValueHandling.Ignore )]
        public long? Channels { get; set; }

        [JsonProperty( "twoWayAudio", NullValueHandling = NullValueHandling.Ignore )]
        public bool? TwoWayAudio { get; set; }

        /// <summary>
        /// The JSON key is spelled "WDRTechnology", capitalized unlike the other keys in this file.
        /// Input must match that spelling for the value to bind.
        /// </summary>
        [JsonProperty( "WDRTechnology", NullValueHandling = NullValueHandling.Ignore )]
        public bool? WdrTechnology { get; set; }

        [JsonProperty( "ruggedizedEN50155", NullValueHandling = NullValueHandling.Ignore )]
        public bool? RuggedizedEn50155 { get; set; }

        [JsonProperty( "alarmInputsOutputs", NullValueHandling = NullValueHandling.Ignore )]
        public bool? AlarmInputsOutputs { get; set; }

        [JsonProperty( "isChannelsActive", NullValueHandling = NullValueHandling.Ignore )]
        public bool? IsChannelsActive { get; set; }
    }
}
