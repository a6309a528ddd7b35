using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using RestSharp;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
  /// <summary>
  /// Project metadata. Every member is nullable or a reference type and omitted while null, so a
  /// partly filled instance writes only its set fields.
  /// </summary>
  public class Project
    {
        /// <summary>
        /// Nullable, so an unset flag is left out rather than sent as false.
        /// </summary>
        private bool? archived;
        /// <summary>
        /// No value is checked here. Allowed values stated in the property comments below, such as
        /// those for State, PowerCalcMethod, UnitSystem and Type, are not enforced by this class.
        /// </summary>
        private string defaultProfile;
        private long? installationPiaLocationId;
        private string state;
        private string powerCalcMethod;
        private string notes;
        private string name;
        private string unitSystem;
        /// <summary>
        /// Null lists are omitted, but an empty list is still written as an empty array.
        /// </summary>
        private List<string> children;
        /// <summary>
        /// DateTimeOffset keeps the offset given in the JSON when read back.
        /// </summary>
        private DateTimeOffset? creationDate;
        /// <summary>
        /// Nullable, so leaving it unset keeps it out of the JSON.
        /// </summary>
        private long? entityVersion;
        /// <summary>
        /// An empty list is written as an empty array, while null is omitted.
        /// </summary>
        private List<string> path;
        private string type;
        private DateTimeOffset? updatedDate;
        /// <summary>
        /// Maps to the JSON key "_id", not "id", so the attribute must stay when renaming.
        /// </summary>
        private string id;
        private string uniqueSoftwareId;

        /// <summary>
        /// Property indicating wether project is archived or not.
        /// </summary>
        [JsonProperty("archived", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Archived { get => archived; set => this.archived = value; }
        /// <summary>
        /// Project default profile.
        /// </summary>
        [JsonProperty("defaultProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string DefaultProfile { get => defaultProfile; set => this.defaultProfile = value; }
        /// <summary>
        /// Location id used for local pricing.
        /// </summary>
        [JsonProperty("installationPiaLocationId", NullValueHandling = NullValueHandling.Ignore)]
        public long? InstallationPiaLocationId { get => installationPiaLocationId; set => this.installationPiaLocationId = value; }
        /// <summary>
        /// Indication wether project is client-leve; "shared" or device-level; "local".
        /// </summary>
        [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)]
        public string State { get => state; set => this.state = value; }
        /// <summary>
        /// Indication which method used to calculate power; "accurate" or "estimated".
        /// </summary>
        [JsonProperty("powerCalcMethod", NullValueHandling = NullValueHandling.Ignore)]
        public string PowerCalcMethod { get => powerCalcMethod; set => this.powerCalcMethod = value; }
        /// <summary>
        /// Project notes.
        /// </summary>
        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes { get => notes; set => this.notes = value; }
        /// <summary>
        /// Project name.
        /// </summary>
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get => name; set => this.name = value; }
        /// <summary>
        /// Project unit system. Either metric or Imperial.
        /// </summary>
        [JsonProperty("unitSystem", NullValueHandling = NullValueHandling.Ignore)]
        public string UnitSystem { get => unitSystem; set => this.unitSystem = value; }
        /// <summary>
        /// Projects sub-items.
        /// </summary>
        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Children { get => children; set => this.children = value; }
        /// <summary>
        /// Date when project was created.
        /// </summary>
        [JsonProperty("creationDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? CreationDate { get => creationDate; set => this.creationDate = value; }
        /// <summary>
        /// Property that represent revision of project and sub-items. This property should only be updated by backend.
        /// </summary>
        [JsonProperty("entityVersion", NullValueHandling = NullValueHandling.Ignore)]
        public long? EntityVersion { get => entityVersion; set => this.entityVersion = value; }
        /// <summary>
        /// Item path. Path is a collection of all projects or folders the item is nested in from where it is stored until path root.
        /// </summary>
        [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Path { get => path; set => this.path = value; }
        /// <summary>
        /// Project type. Must be "project".
        /// </summary>
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get => type; set => this.type = value; }
        /// <summary>
        /// Date when project was last updated.
        /// </summary>
        [JsonProperty("updatedDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? UpdatedDate { get => updatedDate; set => this.updatedDate = value; }
        /// <summary>
        /// Project identifier.
        /// </summary>
        [JsonProperty("_id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get => id; set => this.id = value; }
        /// <summary>
        /// Unique Id for tracking, identifying and reporting software.
        /// </summary>
        [JsonProperty("uniqueSoftwareId", NullValueHandling = NullValueHandling.Ignore)]
        public string UniqueSoftwareId { get => uniqueSoftwareId; set => this.uniqueSoftwareId = value; }
    }
}
