/*
 * Maps a project record to and from JSON with Newtonsoft. All sixteen members are reference types
 * or nullable value types left unset. A new Project therefore serializes to "{}", and a partly
 * filled one writes only the keys that hold values. When read, absent or null keys leave the
 * matching property null. Every property, including the lists and dates, needs a null check before
 * use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// Has no constructor logic or validation, so it holds whatever values it is given, in any
    /// combination.
    /// </summary>
    public class Project
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? archived;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string defaultProfile;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? installationPiaLocationId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string state;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string powerCalcMethod;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string notes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string unitSystem;

        /// <summary>
        /// Stays null rather than empty when absent, as does path. A serialized project contains an
        /// empty list only if one was assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> children;

        /// <summary>
        /// Typed as DateTimeOffset? so the value carries an offset as well as a time. This field
        /// and updatedDate are both null until set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTimeOffset? creationDate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? entityVersion;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> path;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTimeOffset? updatedDate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string uniqueSoftwareId;

        /// <summary>
        /// Being bool?, "not stated" stays apart from false. Null omits the key, while false is
        /// written as "archived": false.
        /// </summary>
        [JsonProperty("archived", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Archived { get => archived; set => archived = value; }

        [JsonProperty("defaultProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string DefaultProfile { get => defaultProfile; set => defaultProfile = value; }

        [JsonProperty("installationPiaLocationId", NullValueHandling = NullValueHandling.Ignore)]
        public long? InstallationPiaLocationId { get => installationPiaLocationId; set => installationPiaLocationId = value; }

        [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)]
        public string State { get => state; set => state = value; }

        [JsonProperty("powerCalcMethod", NullValueHandling = NullValueHandling.Ignore)]
        public string PowerCalcMethod { get => powerCalcMethod; set => powerCalcMethod = value; }

        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes { get => notes; set => notes = value; }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get => name; set => name = value; }

        [JsonProperty("unitSystem", NullValueHandling = NullValueHandling.Ignore)]
        public string UnitSystem { get => unitSystem; set => unitSystem = value; }

        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Children { get => children; set => children = value; }

        [JsonProperty("creationDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? CreationDate { get => creationDate; set => creationDate = value; }

        /// <summary>
        /// Nothing in Project changes this number, so it holds only what the JSON or a caller
        /// supplies.
        /// </summary>
        [JsonProperty("entityVersion", NullValueHandling = NullValueHandling.Ignore)]
        public long? EntityVersion { get => entityVersion; set => entityVersion = value; }

        [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Path { get => path; set => path = value; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get => type; set => type = value; }

        [JsonProperty("updatedDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? UpdatedDate { get => updatedDate; set => updatedDate = value; }

        /// <summary>
        /// The identifier maps to the "_id" key, not "id". A JSON object carrying only an "id" key
        /// leaves Id null, because that key matches no property here.
        /// </summary>
        [JsonProperty("_id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get => id; set => id = value; }

        [JsonProperty("uniqueSoftwareId", NullValueHandling = NullValueHandling.Ignore)]
        public string UniqueSoftwareId { get => uniqueSoftwareId; set => uniqueSoftwareId = value; }
    }
}
